/*
 * On Start, plays a movie file full screen over black, and any input cancels it.
 */
using System;
using UnityEngine;

[Serializable]
public class introVideo : MonoBehaviour
{
	public float duration;

	private GameObject obVideo;

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
		Handheld.PlayFullScreenMovie("story_L2F.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
	}

	public virtual void Main()
	{
	}
}
