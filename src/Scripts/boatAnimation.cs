/*
 * Cycles a Renderer's main texture through the frames of one of ten Inspector-assigned texture
 * arrays at a set frame rate. Awake packs the arrays into listAnimation in order, so ids 0 to 9
 * pick animation1 to animation10. setAnimation switches the array, shows its first frame and
 * resets the clock. Update then derives the current frame each tick from the time elapsed since
 * that reset.
 */
using System;
using UnityEngine;
using Array = UnityScript.Lang.Array;

[Serializable]
public class boatAnimation : MonoBehaviour
{
	public int fps;

	public int totalCells;

	private Array selectedAnimation;

	private float oldTime;

	private int currentIndex;

	public bool loopMode;

	public bool invert;

	private Vector3 scaleOrigine;

	public Texture[] animation1;

	public Texture[] animation2;

	public Texture[] animation3;

	public Texture[] animation4;

	public Texture[] animation5;

	public Texture[] animation6;

	public Texture[] animation7;

	public Texture[] animation8;

	public Texture[] animation9;

	public Texture[] animation10;

	/// <summary>
	/// Filled in Awake, so it is empty until then and setAnimation must not be called earlier.
	/// </summary>
	public Array listAnimation;

	private int lastId;

	private float randTimer;

	public boatAnimation()
	{
		fps = 10;
		loopMode = true;
		listAnimation = new Array();
	}

	public virtual void Awake()
	{
		listAnimation.Push(animation1);
		listAnimation.Push(animation2);
		listAnimation.Push(animation3);
		listAnimation.Push(animation4);
		listAnimation.Push(animation5);
		listAnimation.Push(animation6);
		listAnimation.Push(animation7);
		listAnimation.Push(animation8);
		listAnimation.Push(animation9);
		listAnimation.Push(animation10);
		// Starts on animation1 without touching the texture or the clock; only setAnimation resets
		// oldTime.
		selectedAnimation = (Array)(System.Array)animation1;
		totalCells = selectedAnimation.length;
		// When animation10 has frames, it replaces animation1 as the starting animation.
		if (animation10.Length > 0)
		{
			setAnimation(9);
		}
	}

	public virtual void Update()
	{
		SetSpriteAnimation(selectedAnimation, fps);
	}

	public virtual void setFPS(int nb)
	{
		fps = nb;
	}

	public virtual void setAnimation(int id)
	{
		lastId = id;
		object obj = listAnimation[id];
		// Entries are Texture arrays, so the coercion wraps them as an Array. The id must be 0 to
		// 9, and the chosen array must be non-empty because frame 0 is read next.
		selectedAnimation = (Array)(((obj as Array) != null) ? (obj as Array) : Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(Array)));
		object obj2 = selectedAnimation[0];
		// Shows the first frame at once, before Update computes the next one.
		gameObject.GetComponent<Renderer>().material.mainTexture = (Texture)(((obj2 as Texture) != null) ? (obj2 as Texture) : Boo.Lang.Runtime.RuntimeServices.Coerce(obj2, typeof(Texture)));
		totalCells = selectedAnimation.length;
		// Restarting the clock makes frame counting begin at zero for the new animation.
		oldTime = Time.time;
	}

	public virtual void setLoopMode(bool @bool)
	{
		loopMode = @bool;
	}

	public virtual void setInvert(bool @bool)
	{
		// True sets x scale to 1 and false to -1, replacing the magnitude rather than keeping it;
		// a negative x mirrors the sprite horizontally.
		if (@bool)
		{
			Vector3 localScale = transform.localScale;
			localScale.x = 1;
			transform.localScale = localScale;
		}
		else
		{
			Vector3 localScale2 = transform.localScale;
			localScale2.x = -1;
			transform.localScale = localScale2;
		}
	}

	public virtual void SetSpriteAnimation(Array selectedAnimation, int fps)
	{
		// Elapsed seconds times fps, truncated: at fps 10 and 0.73 s, num is 7.
		int num = (int)((Time.time - oldTime) * fps);
		if (loopMode)
		{
			// Looping wraps the index; with 5 cells, 7 becomes 2.
			num %= totalCells;
		}
		else
		{
			// Without looping the index holds at the last cell, so 7 with 5 cells gives 4 and
			// stays there.
			num = ((num >= totalCells) ? (totalCells - 1) : (num % totalCells));
		}
		object obj = selectedAnimation[num];
		Texture val = (Texture)((obj as Texture) ?? Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(Texture)));
		gameObject.GetComponent<Renderer>().material.mainTexture = val;
	}

	public virtual void Main()
	{
	}
}
