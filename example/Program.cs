// The start: does the Unity player's part for the boot scene and no more. It puts the boot scene's objects in place
// (the loading animation, "fade", and the scene-resident objects that other scripts find by name), runs frames on the
// stand-in loop and prints what the game logs and which level it loads.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Debug.echo = true;
		Loop.levelLoaded = level => Console.WriteLine("== level " + level);
		Scenes.Boot();
		for (int i = 0; i < 2000 && Application.loadedLevelName != "intro"; i++) Loop.Frame();
		Console.WriteLine("== loaded level: " + Application.loadedLevelName + " after " + Time.frameCount + " frames");
		PlayerPrefs.Save();
	}
}

/// <summary>The scenes' objects that no script creates, as the Unity scene files held them.</summary>
public static class Scenes
{
	public static loadingScreen Boot()
	{
		var loading = new GameObject("loading");
		loading.AddComponent<Renderer>();
		var screen = (loadingScreen)loading.AddComponent(typeof(loadingScreen));
		screen.totalCells = 10;
		screen.listImage = new Texture2D[screen.totalCells];
		for (int i = 0; i < screen.totalCells; i++) screen.listImage[i] = new Texture2D { name = "loading_" + i };
		screen.play = true;
		screen.loop = false;
		var fadeObject = new GameObject("fade");
		fadeObject.AddComponent<GUITexture>().color = new Color(0, 0, 0, 1);
		fadeObject.AddComponent(typeof(fade));
		Services();
		return screen;
	}

	/// <summary>The boot scene's service objects that live on through every scene (DontDestroyOnLoad).</summary>
	public static void Services()
	{
		new GameObject("timeManager").AddComponent(typeof(timeManager));
		new GameObject("fyberPlugin").AddComponent(typeof(fyberPlugin));
		new GameObject("unityAnalytics").AddComponent(typeof(unityAnalytics));
		var googlePlay = new GameObject("googlePlay");
		googlePlay.AddComponent(typeof(googlePlayInfo));
		googlePlay.AddComponent(typeof(googlePlayServices));
		new GameObject("gamecenter").AddComponent(typeof(gameCenter));
	}
}
