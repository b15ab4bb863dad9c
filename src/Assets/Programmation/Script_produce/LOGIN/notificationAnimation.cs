/*
 * Makes an object pulse. launch ping-pongs its scale 10% above the size recorded in Awake for 4 s
 * and then restores it. standBy then waits 8 to 16 whole seconds and calls launch again, looping.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class notificationAnimation : MonoBehaviour
{
	public Vector3 s;
	
	void Awake()
	{
		s = transform.localScale;
	}
	
	void initSize()
	{
		transform.localScale = s;
	}
	
	IEnumerator launch()
	{
		iTween.Stop(gameObject);
		transform.localScale = s;
		
		iTween.ScaleTo(gameObject, iTween.Hash("x", transform.localScale.x * 1.1f, "y", transform.localScale.y * 1.1f, "easeType", "linear", "loopType", "pingPong", "time", 0.1f));
		yield return new WaitForSeconds(4);
		iTween.Stop(gameObject);
		transform.localScale = s;
		
		StartCoroutine(standBy());
	}
	
	IEnumerator standBy()
	{
		int r = UnityEngine.Random.Range(8, 17);
		yield return new WaitForSeconds(r);
		relaunch();
	}
	
	void relaunch()
	{
		StartCoroutine(launch());
	}
}
