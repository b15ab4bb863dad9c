using System.Linq;
using UnityEngine;
using Xunit;

public class AchievementTests : GameTest
{
	/// <summary>The boot's persistent managers, up to the title screen; returns the achievementManager.</summary>
	static achievementManager Managers()
	{
		Scenes.Boot();
		RunUntil(() => Application.loadedLevelName == "intro");
		return (achievementManager)GameObject.Find("achievementManager").GetComponent(typeof(achievementManager));
	}

	static void NoErrors()
	{
		Assert.DoesNotContain(Debug.messages, m => m.StartsWith("Error") || m.Contains("Exception:"));
	}

	static string Text(GameObject parent, string child) { return parent.transform.Find(child).GetComponent<GUIText>().text; }

	[Fact]
	public void ReachingAGoalUnlocksTheAchievementAndShowsItsPopup()
	{
		achievementManager manager = Managers();
		manager.StartCoroutine(manager.setAchievement("altitude_1"));
		manager.StartCoroutine(manager.setAchievement("distance_1"));

		GameObject popup = GameObject.Find("popupAchievement");
		Assert.Equal("Altitude I", Text(popup, "title"));
		Assert.Equal("Achievement unlocked!", Text(popup, "txt"));
		Assert.Equal(1, PlayerPrefs.GetInt("altitude_1"));
		Assert.Equal(0, PlayerPrefs.GetInt("distance_1"));
		RunUntil(() => PlayerPrefs.GetInt("distance_1") == 1);
		Assert.Equal("Distance I", Text(GameObject.Find("popupAchievement"), "title"));
		Assert.Equal(2, PlayerPrefs.GetInt("nbAchievementDone"));
		Assert.Equal(new[] { "1_achievement_done" }, GameObject.Find("unityAnalytics").GetComponent<unityAnalytics>().events);
		Assert.Empty(GameObject.Find("googlePlay").GetComponent<googlePlayServices>().requests);
		RunUntil(() => GameObject.Find("popupAchievement") == null);
		NoErrors();
	}
}
