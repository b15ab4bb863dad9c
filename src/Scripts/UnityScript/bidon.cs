/*
 * Makes the object bob 0.3 units up and back down in local space, as a 3 second sine-eased iTween
 * that ping-pongs forever.
 */
using UnityEngine;
using UnityScript.Lang;
using System;
using Boo.Lang;
#pragma warning disable 0168
#pragma warning disable 0219
#pragma warning disable 0414
#pragma warning disable 0649
[System.Serializable]
public class bidon : MonoBehaviour {
	public virtual void  Start (){
		iTween.MoveTo(gameObject, iTween.Hash("y", transform.localPosition.y + 0.3f, "easeType", "easeInOutSine", "islocal", true, "loopType", "pingPong", "time", 3));
	}

	public virtual void Main (){
	}

}
