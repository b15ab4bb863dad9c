using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a fresh player: an empty scene, time at zero, no saved values.</summary>
public abstract class GameTest
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every test.
	/// </summary>
	protected GameTest()
	{
		Loop.Reset();
		PlayerPrefs.DeleteAll();
		// A fixed seed makes the random draws repeat from run to run. Tests that depend on a draw
		// reseed later.
		Random.InitState(1);
	}

	/// <summary>Runs frames until the condition holds (or fails after the given number of frames).</summary>
	protected static void RunUntil(System.Func<bool> condition, int frames = 1000)
	{
		for (int i = 0; i < frames && !condition(); i++) Loop.Frame();
		// Checked again after the loop, so reaching the limit fails with the whole log in the
		// message.
		Assert.True(condition(), "condition not reached; log:\n" + string.Join("\n", Debug.messages));
	}

	/// <summary>A click: press on the object's GUITexture, a frame, release, a frame. Only a point on the screen can be pressed.</summary>
	protected static void Click(GameObject button)
	{
		Rect r = button.GetComponent<GUITexture>().GetScreenRect();
		// A press can only land on the screen, so the button's centre must lie inside it.
		Assert.True(new Rect(0, 0, Screen.width, Screen.height).Contains(r.center), button.name + " is off the screen at " + r.center);
		Input.mousePosition = new Vector3(r.center.x, r.center.y, 0);
		Input.SetMouseButton(0, true);
		Loop.Frame();
		Input.SetMouseButton(0, false);
		Loop.Frame();
	}
}
