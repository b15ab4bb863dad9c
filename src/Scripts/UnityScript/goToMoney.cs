/*
 * Sends an item to the object named coin. It makes a short random pop outward with 1.5 times
 * growth, then flies onto the target while shrinking to a quarter of that size. After that the
 * target receives animate and this object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using System;
using Boo.Lang;
#pragma warning disable 0168
#pragma warning disable 0219
#pragma warning disable 0414
#pragma warning disable 0649
[System.Serializable]
public class goToMoney : MonoBehaviour {
	public virtual IEnumerator Start (){
		GameObject goIn = GameObject.Find("coin");
		GameObject game = GameObject.Find("gameContainer");
		float rS = UnityEngine.Random.Range(0.1f,0.3f);
		Vector2 randCourbe = new Vector2 (transform.position.x + UnityEngine.Random.Range(-0.3f,0.3f), transform.position.y + UnityEngine.Random.Range(-0.3f,0.3f));
		iTween.MoveTo(gameObject,iTween.Hash("x", randCourbe.x, "y", randCourbe.y, "time", rS, "EaseType","easeOutCirc"));
		iTween.ScaleTo(gameObject,iTween.Hash("x",transform.localScale.x*1.5f, "y",transform.localScale.y*1.5f, "time",rS, "EaseType","easeOutCirc"));
		
		yield return new WaitForSeconds(rS);
		
		float r = UnityEngine.Random.Range(0.2f,0.5f);
		iTween.MoveTo(gameObject,iTween.Hash("x",goIn.transform.position.x, "y",goIn.transform.position.y, "time",r, "EaseType","easeOutCirc"));
		iTween.ScaleTo(gameObject,iTween.Hash("x",transform.localScale.x/4, "y",transform.localScale.y/4, "time",r, "EaseType","easeOutCirc"));
		yield return new WaitForSeconds(r);
		// The message goes out only after the second wait, so the target reacts on arrival,
		// because each wait matches its tween time, rS and then r.
		goIn.SendMessage("animate");
		Destroy (gameObject);
	}

	public virtual void Main (){
	}

}
