/*
 * Fades the GameObject this is on, which has a GUITexture, in and out with iTween alpha tweens,
 * for transitions between scenes. Awake switches the GUITexture on, and Start fades it out if its
 * alpha is above 0.2. fadeIn makes it opaque, waits for the tween, moves an object named "loading"
 * to x = 0 if one exists, and then starts an asynchronous load of the named scene. The timed
 * versions take the tween length as an argument and wait that long. Every tween ignores the time
 * scale, so it runs even when the game is paused.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class fade : UnityEngine.MonoBehaviour
{
	private float progress;

	private bool inLoad;

	private UnityEngine.AsyncOperation async;

	public void Awake()
	{
		((UnityEngine.Behaviour)((UnityEngine.Component)this).GetComponent<UnityEngine.GUITexture>()).enabled = true;
	}

	public void Start()
	{
		if (((UnityEngine.Component)this).GetComponent<UnityEngine.GUITexture>().color.a > 0.2f)
		{
			this.fadeOut();
		}
	}

	public virtual System.Collections.IEnumerator fadeIn(string goTo)
	{
		iTween.FadeTo(((UnityEngine.Component)this).gameObject, iTween.Hash(new object[]
		{
			"alpha", 
			1, 
			"easeType", 
			"linear", 
			"time", 
			0.4f, 
			"ignoretimescale", 
			true
		}));
		// The wait matches the 0.4 s tween, so the scene load begins only after the texture is
		// fully opaque.
		yield return new UnityEngine.WaitForSeconds(0.4f);
		UnityEngine.GameObject loading = UnityEngine.GameObject.Find("loading");
		if ((bool)loading)
		{
			UnityEngine.Vector3 position = loading.transform.position;
			position.x = 0;
			loading.transform.position = position;
		}
		this.async = UnityEngine.Application.LoadLevelAsync(goTo);
	}

	public virtual void fadeInMiddle()
	{
		// This sets a partial dim at alpha 0.3 instead of full cover.
		iTween.FadeTo(((UnityEngine.Component)this).gameObject, iTween.Hash(new object[]
		{
			"alpha", 
			0.3f, 
			"easeType", 
			"linear", 
			"time", 
			0.3f, 
			"ignoretimescale", 
			true
		}));
	}

	public virtual void fadeOut()
	{
		iTween.FadeTo(((UnityEngine.Component)this).gameObject, iTween.Hash(new object[]
		{
			"alpha", 
			0, 
			"easeType", 
			"linear", 
			"time", 
			0.4f, 
			"ignoretimescale", 
			true
		}));
	}

	public virtual System.Collections.IEnumerator fadeInTimed(float t)
	{
		iTween.FadeTo(((UnityEngine.Component)this).gameObject, iTween.Hash(new object[]
		{
			"alpha", 
			1, 
			"easeType", 
			"linear", 
			"time", 
			t, 
			"ignoretimescale", 
			true
		}));
		// A caller that yields on this coroutine resumes once the fade is over.
		yield return new UnityEngine.WaitForSeconds(t);
	}

	public virtual System.Collections.IEnumerator fadeOutTimed(float t)
	{
		iTween.FadeTo(((UnityEngine.Component)this).gameObject, iTween.Hash(new object[]
		{
			"alpha", 
			0, 
			"easeType", 
			"linear", 
			"time", 
			t, 
			"ignoretimescale", 
			true
		}));
		yield return new UnityEngine.WaitForSeconds(t);
	}
}
