/*
 * Makes a GUITexture pulse: animate swells it 40% and tweens it to white for 0.1 s, then restores
 * the Start scale.
 */
using UnityEngine;
using System.Collections;

public class UIcoinEffect : MonoBehaviour
{
	Vector3 size;

	// Use this for initialization
	public virtual void  Start()
	{
		size = transform.localScale;
	}
	
	public virtual System.Collections.IEnumerator  animate()
	{	
		iTween.ScaleTo(gameObject, iTween.Hash("x", transform.localScale.x*1.4f, "y", transform.localScale.y*1.4f, "easeType", "linear", "time", 0.1f));
		iTween.ColorTo(gameObject, iTween.Hash("r", 1, "g", 1, "b", 1, "easeType", "linear", "time", 0.1f));
		
		yield return new WaitForSeconds(0.1f);
	
		iTween.Stop(gameObject);
		
		// Grey 0.5 is the GUITexture's neutral tint, showing the image unchanged.
		Color color = GetComponent<GUITexture>().color;
		color.b = 0.5f;
		color.g = 0.5f;
		color.r = 0.5f;
		GetComponent<GUITexture>().color = color;
	
		transform.localScale = size;
	}
	
	public virtual void  Main()
	{	
	}
}
