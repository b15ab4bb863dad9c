/*
 * Briefly pulses the object by scaling it ten percent up and back with an iTween ping-pong loop.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class bounceMoneyBar : MonoBehaviour {

	public IEnumerator bounce ()
	{
		Vector3 obScale = transform.localScale;
		iTween.ScaleTo(gameObject, iTween.Hash("x", this.transform.localScale.x * 1.1f, "y", this.transform.localScale.y * 1.1f, "easeType","linear","loopType","pingPong", "time", 0.1f));
		yield return new WaitForSeconds (0.2f);
		// Stopping the tween before resetting keeps it from overwriting the restored scale.
		iTween.Stop(gameObject);
		transform.localScale = obScale;
	}
	
	public void Main () {
	
	}
}
