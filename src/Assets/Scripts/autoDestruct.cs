/*
 * Waits timer seconds after the object starts, then destroys its GameObject.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class autoDestruct : MonoBehaviour{
	public float timer;
	
	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds (timer);
		Destroy(this.gameObject);
	}
}
