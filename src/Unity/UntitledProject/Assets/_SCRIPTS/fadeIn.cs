/*
 * Tweens this object to full opacity over 0.4 seconds when it starts.
 */
using System;

[Serializable]
public class fadeIn : UnityEngine.MonoBehaviour
{
	public void Start()
	{
		iTween.FadeTo(((UnityEngine.Component)this).gameObject, iTween.Hash(new object[]
		{
			"alpha", 
			1, 
			"easeType", 
			"linear", 
			"time", 
			0.4f
		}));
	}
}
