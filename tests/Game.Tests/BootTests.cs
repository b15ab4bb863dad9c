using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void BootLoadsTheManagersAndFadesToIntro()
	{
		loadingScreen screen = Scenes.Boot();
		GUITexture fadeTexture = GameObject.Find("fade").GetComponent<GUITexture>();
		RunUntil(() => Application.loadedLevelName == "intro");

		Assert.Contains("LANGUAGE SELECTED : English", Debug.messages);
		foreach (string name in new[] { "localizationManager", "popupManager", "parameterManager", "achievementManager", "actionManager", "IAPmanager", "FACEBOOK", "timeManager" })
			Assert.True(GameObject.Find(name) != null, name + string.Join("\n", Debug.messages));
		Assert.True(((localizationManager)GameObject.Find("localizationManager").GetComponent(typeof(localizationManager))).loaded);
		var param = (parameterManager)GameObject.Find("parameterManager").GetComponent(typeof(parameterManager));
		Assert.True(param.allLoaded);
		for (int i = 0; i < 5; i++) Assert.Equal(-1, PlayerPrefs.GetInt("betterItem_" + i));
		Assert.Equal(0f, screen.transform.localScale.x + screen.transform.localScale.y);
		Assert.Equal(1f, fadeTexture.color.a, 3);
		Assert.Null(GameObject.Find("loading"));
	}
}
