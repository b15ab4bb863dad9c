/*
 * Waits 1.5 seconds after Start, then removes the assigned collider and this object's Rigidbody.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class destroyCollider : MonoBehaviour
{
	public Collider col;

	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(1.5f);
		Destroy(col);
		Destroy(gameObject.GetComponent<Rigidbody>());
	}

	public virtual void Main()
	{
	}
}
