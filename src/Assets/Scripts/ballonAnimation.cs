/*
 * Floats the object forward along local z by amplitude and back, eased and looping endlessly,
 * timer seconds per leg.
 */
using UnityEngine;

[System.Serializable]
public class ballonAnimation : MonoBehaviour{
	public float amplitude;
	public float timer = 0.300f;
	public int type = 0;
	
	public virtual void Start()
	{
		Vector3 r = this.transform.localPosition;
		iTween.MoveTo(this.gameObject, iTween.Hash("z", r.z + amplitude, "easeType", "EaseInOutSine", "loopType", "pingPong", 
							"islocal", true, "time", timer));
	}
}
