/*
 * Stores in nameCol the name of the object this collider stays in contact with.
 */
using System;

[Serializable]
public class colliderJack : UnityEngine.MonoBehaviour
{
	public string nameCol;

	public virtual void OnCollisionStay(UnityEngine.Collision col)
	{
		bool flag = nameCol != col.gameObject.name;
		if (flag)
		{
			nameCol = col.gameObject.name;
		}
	}

	public virtual void Main()
	{
	}
}
