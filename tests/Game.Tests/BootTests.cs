/*
 * Boots the game once per system language and checks the result after the intro scene loads. It
 * checks that the managers the boot creates exist, that localization and parameters finished
 * loading, and that the player's starting values were written. It also checks that the loading
 * screen and its object are gone, with the fade left opaque.
 */
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	// French has no localization file: the code falls back to the English one.
	[Theory]
	[InlineData(SystemLanguage.English)]
	[InlineData(SystemLanguage.French)]
	public void BootLoadsTheManagersAndFadesToIntro(SystemLanguage language)
	{
		// Set before Boot so the language chosen at start-up follows it.
		Application.systemLanguage = language;
		loadingScreen screen = Scenes.Boot();
		GUITexture fadeTexture = GameObject.Find("fade").GetComponent<GUITexture>();
		// The intro scene loading marks the end of the boot sequence.
		RunUntil(() => Application.loadedLevelName == "intro");

		Assert.Contains("LANGUAGE SELECTED : " + language, Debug.messages);
		Assert.DoesNotContain(Debug.messages, m => m.Contains("Exception"));
		// Each name must resolve to a live object; on failure the message carries the whole log.
		foreach (string name in new[] { "localizationManager", "popupManager", "parameterManager", "achievementManager", "actionManager", "IAPmanager", "FACEBOOK", "timeManager" })
			Assert.True(GameObject.Find(name) != null, name + string.Join("\n", Debug.messages));
		var loca = (localizationManager)GameObject.Find("localizationManager").GetComponent(typeof(localizationManager));
		Assert.True(loca.loaded);
		// The same English string in both cases, because French reads the English file.
		Assert.Equal("Loading...", loca.getTextLocalized("localization_453"));
		var param = (parameterManager)GameObject.Find("parameterManager").GetComponent(typeof(parameterManager));
		Assert.True(param.allLoaded);
		// Slots 0 to 4 all read -1 on a fresh player; 0 would mean no value was written.
		for (int i = 0; i < 5; i++) Assert.Equal(-1, PlayerPrefs.GetInt("betterItem_" + i));
		Assert.Equal(0f, screen.transform.localScale.x + screen.transform.localScale.y);
		Assert.Equal(1f, fadeTexture.color.a, 3);
		Assert.Null(GameObject.Find("loading"));
	}
}
