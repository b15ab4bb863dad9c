/*
 * Pops the object in with a half-second bouncing scale up to 1, then hides it again by zeroing its
 * scale.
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
public class bulleChallenge : MonoBehaviour {
	public virtual IEnumerator  animate (){
		iTween.ScaleTo(gameObject, iTween.Hash("x", 1, "y", 1, "easeType", "easeOutBounce", "islocal", true, "time", 0.5f));
		// The wait counts from the start of the tween, so the bubble stays at full size for about
		// 2 s.
		yield return new WaitForSeconds (2.5f);
		transform.localScale = Vector3.zero;
	}

	public virtual void Main (){
	}

}
