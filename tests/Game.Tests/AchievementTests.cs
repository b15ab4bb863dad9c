/*
 * Tests the achievement and mission features by seeding PlayerPrefs before the game starts, then
 * driving it through coroutines, clicks and simulated frames, and asserting on the GUIText texts
 * and the saved PlayerPrefs values that result. In the seeded values, an achievement or mission
 * stored as 1 has been reached but not claimed, and 2 has been claimed. The Managers and Text
 * helpers are shared by every test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>achievementManager's achievements, missions and daily challenge; the achievements and missions panels on the map;
/// missionSystem's missions and challenge in the run.</summary>
public class AchievementTests : MapTest
{
	/// <summary>The boot's persistent managers, up to the title screen; returns the achievementManager.</summary>
	static achievementManager Managers()
	{
		Scenes.Boot();
		RunUntil(() => Application.loadedLevelName == "intro");
		return (achievementManager)GameObject.Find("achievementManager").GetComponent(typeof(achievementManager));
	}

	/// <summary>
	/// Transform.Find also accepts a slash path, such as "vignette/txtCollect", to reach a
	/// grandchild; a missing child ends in a NullReferenceException rather than a null text.
	/// </summary>
	static string Text(GameObject parent, string child) { return parent.transform.Find(child).GetComponent<GUIText>().text; }

	[Fact]
	public void ReachingAGoalUnlocksTheAchievementAndShowsItsPopup()
	{
		achievementManager manager = Managers();
		// Four unlocks are started in the same frame, with distance_1 asked for twice, so the
		// manager has to queue them and skip the repeat.
		manager.StartCoroutine(manager.setAchievement("altitude_1"));
		manager.StartCoroutine(manager.setAchievement("distance_1"));
		manager.StartCoroutine(manager.setAchievement("distance_1"));
		manager.StartCoroutine(manager.setAchievement("altitude_2"));

		GameObject popup = GameObject.Find("popupAchievement");
		// Right after the calls, only altitude_1 is shown and saved, while distance_1 still reads
		// 0, which shows the unlocks are handled one at a time.
		Assert.Equal("Altitude I", Text(popup, "title"));
		Assert.Equal("Achievement unlocked!", Text(popup, "txt"));
		Assert.Equal(1, PlayerPrefs.GetInt("altitude_1"));
		Assert.Equal(0, PlayerPrefs.GetInt("distance_1"));
		RunUntil(() => PlayerPrefs.GetInt("distance_1") == 1);
		Assert.Equal("Distance I", Text(GameObject.Find("popupAchievement"), "title"));
		// The count is 2 and not 3, because the second distance_1 call does not count again.
		Assert.Equal(2, PlayerPrefs.GetInt("nbAchievementDone"));
		Assert.Equal(new[] { "1_achievement_done" }, GameObject.Find("unityAnalytics").GetComponent<unityAnalytics>().events);
		Assert.Empty(GameObject.Find("googlePlay").GetComponent<googlePlayServices>().requests);
		// the repeat of distance_1 is passed over and the queue goes on
		RunUntil(() => PlayerPrefs.GetInt("altitude_2") == 1);
		RunUntil(() => GameObject.Find("popupAchievement") == null);
		NoErrors();
	}

	[Fact]
	public void RentedGearOrAnAchievementAlreadyDoneUnlocksNothing()
	{
		// A value of 2 marks altitude_1 as already claimed, so unlocking it again must leave it at
		// 2.
		PlayerPrefs.SetInt("altitude_1", 2);
		achievementManager manager = Managers();
		manager.StartCoroutine(manager.setAchievement("altitude_1"));
		// Rented gear is switched on between the two calls, so only the altitude_2 call runs while
		// gear is rented.
		PlayerPrefs.SetInt("equipmentRent", 1);
		manager.StartCoroutine(manager.setAchievement("altitude_2"));
		Loop.Run(1);
		Assert.Null(GameObject.Find("popupAchievement"));
		Assert.Equal(2, PlayerPrefs.GetInt("altitude_1"));
		Assert.Equal(0, PlayerPrefs.GetInt("altitude_2"));
		Assert.Equal(0, PlayerPrefs.GetInt("nbAchievementDone"));
	}

	[Fact]
	public void TheMapPanelListsAchievementsAndMissions()
	{
		// The seed is altitude_1 reached but unclaimed, distance_2 claimed, three active missions,
		// and 5 coins of progress on mission_piece_1.
		PlayerPrefs.SetInt("altitude_1", 1);
		PlayerPrefs.SetInt("distance_2", 2);
		PlayerPrefs.SetString("activeMission", "mission_piece_1,mission_bidon_1,mission_looping_1");
		PlayerPrefs.SetInt("mission_piece_1", 5);
		mapScript map = Map(0, 0);
		map.switchAchievement("achievement");
		Loop.Run(3);

		Assert.True(GameObject.Find("achievement/CameraOnglet").GetComponent<Camera>().enabled);
		GameObject first = GameObject.Find("plancheAchievement0");
		Assert.Equal("Altitude I", Text(first, "nom"));
		Assert.Equal("+100", Text(first, "gain"));
		Assert.Equal("Collect", Text(first, "vignette/txtCollect"));
		// A row's gain text reads "- " when the goal is not reached and "OK" once it is claimed.
		Assert.Equal("- ", Text(GameObject.Find("plancheAchievement1"), "gain"));
		Assert.Equal("OK", Text(GameObject.Find("plancheAchievement2"), "gain"));

		Click(GameObject.Find("achievement/blocOnglet/btMission"));
		RunUntil(() => GameObject.Find("plancheMission3") != null);
		Assert.NotNull(GameObject.Find("achievement").GetComponent<missionList>());
		// Switching tabs must replace the list component rather than add a second one.
		Assert.Single(GameObject.FindObjectsOfType(typeof(missionList)));
		GameObject active = GameObject.Find("plancheMission2");
		Assert.Equal("Collect 20 coins.", Text(active, "nom"));
		Assert.Equal("+50", Text(active, "gain"));
		// A gauge scale of 0.25 comes from the 5 coins seeded at 749 out of the 20 asked for.
		Assert.Equal(0.25f, active.transform.Find("jauge").localScale.x, 3);
		Assert.Equal("???", Text(GameObject.Find("plancheMission3"), "nom"));

		Click(GameObject.Find("achievement/blocOnglet/btMission"));
		// A second click on the same tab button switches back to the achievement list.
		RunUntil(() => GameObject.Find("achievement").GetComponent<achievementList>() != null);
		Loop.Run(3);
		Click(GameObject.Find("achievement/btClose"));
		RunUntil(() => GameObject.Find("achievement") == null);
		NoErrors();
	}

	[Fact]
	public void ClaimingPaysTheAchievementOnce()
	{
		PlayerPrefs.SetInt("distance_5", 1);
		PlayerPrefs.SetInt("altitude_1", 1);
		mapScript map = Map(0, 0);
		map.updateAchievementNotification();
		// Two achievements are reached and unclaimed, so the badge shows 2. It drops to 1 after
		// the first claim and disappears after the second.
		Assert.Equal("2", Text(GameObject.Find("notification"), "nb"));
		map.switchAchievement("achievement");
		Loop.Run(3);
		GameObject altitude = GameObject.Find("plancheAchievement0"), distance = GameObject.Find("plancheAchievement1");

		Click(altitude.transform.Find("claim").gameObject);
		Assert.Equal(2, PlayerPrefs.GetInt("altitude_1"));
		// Claiming altitude_1 pays its +100 in money, while distance_5 pays 5 diamonds.
		Assert.Equal(100, PlayerPrefs.GetInt("money"));
		Assert.Equal("100", map.moneyText.GetComponent<GUIText>().text);
		Assert.Equal("OK", Text(altitude, "gain"));
		Assert.Equal("1", Text(GameObject.Find("notification"), "nb"));
		Click(distance.transform.Find("claim").gameObject);
		Assert.Equal(2, PlayerPrefs.GetInt("distance_5"));
		Assert.Equal(5, PlayerPrefs.GetInt("diamond"));
		Assert.Null(GameObject.Find("notification"));
		// A second claim of the row that is already claimed leaves the money at 100.
		Click(altitude.transform.Find("claim").gameObject);
		Assert.Equal(100, PlayerPrefs.GetInt("money"));
		RunUntil(() => GameObject.Find("coin2DShop(Clone)") == null && GameObject.Find("diamond2DShop(Clone)") == null);
		NoErrors();
	}

	[Fact]
	public void UnlockedEndingsReplayOnTheMapAndTheIntroVideoLoads()
	{
		PlayerPrefs.SetInt("endEarth", 1);
		mapScript map = Map(0, 0);
		map.switchAchievement("achievement");
		Loop.Run(3);

		// Clicking v2 is expected to start no animation, even after 20 frames.
		Click(GameObject.Find("achievement/videos/v2"));
		Loop.Run(20);
		Assert.False(map.inAnimation);
		Click(GameObject.Find("achievement/videos/v1"));
		RunUntil(() => GameObject.Find("end2(Clone)") != null);
		Assert.True(map.inAnimation);
		// The test destroys the ending clip itself, so that inAnimation can be seen returning to
		// false.
		Object.Destroy(GameObject.Find("end2(Clone)"));
		RunUntil(() => !map.inAnimation);
		// Without videoDownloaded, the intro video button leads to the loader scene. The next test
		// shows that once the video is downloaded, it goes straight to the movie scene instead.
		Click(GameObject.Find("achievement/videos/v0"));
		RunUntil(() => Application.loadedLevelName == "loaderVideo");
		NoErrors();
	}

	[Fact]
	public void TheIntroVideoButtonGoesStraightToTheMovieOnceItIsDownloaded()
	{
		PlayerPrefs.SetInt("videoDownloaded", 1);
		mapScript map = Map(0, 0);
		map.switchAchievement("achievement");
		Loop.Run(3);
		Click(GameObject.Find("achievement/videos/v0"));
		RunUntil(() => Application.loadedLevelName == "Demo_FullScreen");
		NoErrors();
	}

	[Fact]
	public void YesterdaysUnfinishedChallengeMakesWayForANewOne()
	{
		PlayerPrefs.SetString("challengeToDo", "challenge_3a");
		PlayerPrefs.SetInt("challengeActif", 1);
		// DateTime.Day is the day of the month, so yesterday's value differs from today's. The
		// stored challenge therefore looks stale, is deactivated and is replaced by a challenge_1
		// one.
		PlayerPrefs.SetInt("challengeDay", System.DateTime.Now.AddDays(-1).Day);
		mapScript map = Map(0, 0);
		map.setPopup("challenge");
		RunUntil(() => GameObject.Find("prixChallenge") != null && Text(GameObject.Find("popup"), "prixChallenge") == "100");
		Assert.Equal(0, PlayerPrefs.GetInt("challengeActif"));
		Assert.Equal(System.DateTime.Now.Day, PlayerPrefs.GetInt("challengeDay"));
		Assert.StartsWith("challenge_1", PlayerPrefs.GetString("challengeToDo"));
		NoErrors();
	}

	[Fact]
	public void ARunKeepsTheUnfinishedMissionsTakesANewOneAndPaysWhenDone()
	{
		PlayerPrefs.SetString("activeMission", "mission_looping_1,mission_piece_1,mission_bidon_1");
		// A value of 20 finishes mission_piece_1, so entering a run drops it and appends a new
		// mission at the end, keeping the order of the other two.
		PlayerPrefs.SetInt("mission_piece_1", 20);
		SpriteScript s = RunTests.Enter();
		Assert.Equal("mission_looping_1,mission_bidon_1,mission_mammouth_1", PlayerPrefs.GetString("activeMission"));
		GameObject mammoth = s.missionSystemScript.blocs[2];
		Assert.Equal("Hit a mammoth.", Text(mammoth, "descr"));
		Assert.Equal("+50", Text(mammoth, "gainMission"));

		// A single mammoth hit completes the mission, which pays its +50 and counts as one mission
		// done.
		s.achievManager.setMissionProgress("mission_mammouth_1");
		Assert.Equal(1, PlayerPrefs.GetInt("mission_mammouth_1"));
		Assert.Equal("OK", Text(mammoth, "gainMission"));
		Assert.Equal(1, PlayerPrefs.GetInt("nbMissionDone"));
		Assert.Equal(50, PlayerPrefs.GetInt("money"));
		Loop.Run(20);
		Assert.Equal("Hit a mammoth.", Text(GameObject.Find("popInfo(Clone)"), "descr"));
		NoErrors();
	}

	[Fact]
	public void TheDaysChallengeIsDoneInTheRunAndTheScoreBoardValidatesIt()
	{
		PlayerPrefs.SetString("challengeToDo", "challenge_2b");
		PlayerPrefs.SetInt("challengeActif", 1);
		SpriteScript s = RunTests.Enter();
		missionSystem missions = s.missionSystemScript;
		Assert.Equal("Reach 150 km/h.", Text(missions.blocBarreChallenge[0], "descr"));
		Assert.Equal("Hit 2 mammoths.", Text(missions.blocBarreChallenge[1], "descr"));

		// The progress argument is given both as a UnityScript Array and as an object[]; the
		// object[] reaches the Array type through its implicit conversion from a built-in array.
		missions.updateChallenge(new UnityScript.Lang.Array("speed", 120f));
		missions.updateChallenge(new object[] { "mammuth", 0 });
		// A speed of 120 leaves the speed gauge at 0, while one mammoth hit out of 2 gives 0.5.
		Assert.Equal(new[] { 0f, 0.5f }, missions.jaugesChallenge.Select(j => j.transform.localScale.x));
		missions.updateChallenge(new UnityScript.Lang.Array("speed", 150f));
		missions.updateChallenge(new object[] { "mammuth", 0 });
		Assert.Equal("challenge_2b", missions.challengeDoneToValid);
		Assert.Equal("2/2", missions.texteBulle.text);
		s.StartCoroutine(s.gotoScoreBoard());
		// The challenge is saved as done only once the score board coroutine runs, not when both
		// goals are reached.
		Assert.Equal(1, PlayerPrefs.GetInt("challenge_2b"));
		NoErrors();
	}
}
