/*
 * Checks the story video: adding introVideo and video plays story_L2F.mp4 and mutes musicIntro,
 * and videoSizing stretches the screen object at 1024 pixels wide but leaves it at scale one at
 * 1280.
 */
using UnityEngine;
using Xunit;

public class VideoTests : GameTest
{
	[Fact]
	public void StoryVideoPlaysWhileTheMenuMusicIsMuted()
	{
		var scene = new GameObject("video");
		scene.AddComponent(typeof(introVideo));
		scene.AddComponent(typeof(video));
		Loop.Frame();
		Assert.Equal("story_L2F.mp4", Handheld.lastMovie);
		Assert.Equal(0f, GameObject.Find("musicIntro").GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void VideoScreenStretchesOnlyOnNarrowScreens()
	{
		var cam = new GameObject("cam").AddComponent<Camera>();
		foreach (int width in new[] { 1024, 1280 })
		{
			Screen.width = width;
			var screen = new GameObject("screen");
			// The object stays inactive until cam is assigned, so the sizing that runs on
			// activation already sees the camera.
			screen.SetActive(false);
			((videoSizing)screen.AddComponent(typeof(videoSizing))).cam = cam;
			screen.SetActive(true);
			Assert.Equal(width == 1024 ? new Vector3(7.9f, -5.9f, 1) : Vector3.one, screen.transform.localScale);
		}
		// Screen.width is restored to 1024 for the tests that follow.
		Screen.width = 1024;
	}
}
