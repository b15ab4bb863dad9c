/*
 * Moves the object down by amplitude in local space and back, linearly and endlessly, over timer
 * seconds per leg.
 */
using UnityEngine;

[System.Serializable]
public class arrowAnimation : MonoBehaviour{
	public float amplitude;
	public float timer = 0.300f;
	public int type = 0;
	
	public virtual void Start()
	{
		iTween.MoveTo(this.gameObject, iTween.Hash("y", this.transform.localPosition.y - amplitude, "easeType", "linear", "loopType", "pingPong", 
							"islocal", true, "time", timer));
	}
}
