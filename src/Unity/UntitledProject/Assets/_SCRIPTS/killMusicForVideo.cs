/*
 * Destroys the intro music object, if it exists, and init then loads the full-screen demo scene.
 */
using System;
using System.Collections;

[Serializable]
public class killMusicForVideo : UnityEngine.MonoBehaviour
{
	public IEnumerator init()
	{
		UnityEngine.GameObject music = UnityEngine.GameObject.Find("musicIntro");
		if ((bool)music)
		{
			UnityEngine.Object.Destroy((UnityEngine.Object)music);
		}
		// The scene load waits for the end of the frame, after the Destroy call.
		yield return new UnityEngine.WaitForEndOfFrame();
		UnityEngine.Application.LoadLevel("Demo_FullScreen");
	}

	/// <summary>
	/// Removes the music in the same way, without loading a scene.
	/// </summary>
	public virtual void killMusic()
	{
		UnityEngine.GameObject music = UnityEngine.GameObject.Find("musicIntro");
		if ((bool)music)
		{
			UnityEngine.Object.Destroy((UnityEngine.Object)music);
		}
	}
}
