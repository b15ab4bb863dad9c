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

	static GameObject Make(string name, Transform parent, params System.Type[] types)
	{
		var go = new GameObject(name, types);
		go.transform.parent = parent;
		return go;
	}
	static GameObject Gui(string name, Transform parent, float x, float y, params System.Type[] types)
	{
		GameObject go = Make(name, parent, types.Append(typeof(GUITexture)).ToArray());
		go.transform.position = new Vector3(x, y, 0);
		go.transform.localScale = new Vector3(0.08f, 0.08f, 1);
		return go;
	}

	/// <summary>The "newMap" scene's parts that the panels use: mapScript on the main camera (kept from running its Start, the
	/// map's own arrival), the money and diamond bars, the achievement badge, the blocs that the panels move, a flag island in "MAP".</summary>
	static mapScript Map()
	{
		var cam = new GameObject("Main Camera");
		cam.SetActive(false);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		var map = (mapScript)cam.AddComponent(typeof(mapScript));
		map.enabled = false;
		map.btGamecenter = Gui("btGamecenter", null, 0.9f, 0.05f);
		map.moneyText = Make("moneyText", null, typeof(GUIText));
		map.diamondText = Make("diamondText", null, typeof(GUIText));
		Make("shadow", map.moneyText.transform, typeof(GUIText));
		Make("shadow", map.diamondText.transform, typeof(GUIText));
		Gui("coinBarre", null, 0.3f, 0.95f, typeof(UIcoinEffect));
		Gui("diamondBarre", null, 0.5f, 0.95f, typeof(UIcoinEffect));
		Transform badge = Make("containerAchievement", null).transform;
		map.btAchievement = Gui("btAchievement", badge, 0.05f, 0.5f);
		Make("shadow", Make("nb", Make("notification", badge).transform, typeof(GUIText)).transform, typeof(GUIText));
		map.blocDistance = Make("blocDistance", null);
		map.blockNav = Make("blockNav", null);
		map.btHome = Make("btHome", Make("blocHome", null).transform);
		map.btRampe = Make("btRampe", Make("blocRampe", null).transform);
		cam.SetActive(true);
		var flag = Make("ile0", Make("MAP", null).transform, typeof(Renderer));
		flag.SetActive(false);
		var island = (ile)flag.AddComponent(typeof(ile));
		island.isOnTheWay = true;
		island.obIle = flag;
		flag.SetActive(true);
		map.setMoney(PlayerPrefs.GetInt("money"), true);
		map.setDiamond(PlayerPrefs.GetInt("diamond"), true);
		return map;
	}

	static void NoErrors()
	{
		Assert.False(Debug.messages.Any(m => m.StartsWith("Error") || m.Contains("Exception:")), string.Join("\n", Debug.messages.Where(m => m.StartsWith("Error") || m.Contains("Exception:"))));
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

	[Fact]
	public void TheMapPanelListsAchievementsAndMissions()
	{
		PlayerPrefs.SetInt("altitude_1", 1);
		PlayerPrefs.SetInt("distance_2", 2);
		PlayerPrefs.SetString("activeMission", "mission_piece_1,mission_bidon_1,mission_looping_1");
		PlayerPrefs.SetInt("mission_piece_1", 5);
		Managers();
		mapScript map = Map();
		map.switchAchievement("achievement");
		Loop.Run(3);

		Assert.True(GameObject.Find("achievement/CameraOnglet").GetComponent<Camera>().enabled);
		GameObject first = GameObject.Find("plancheAchievement0");
		Assert.Equal("Altitude I", Text(first, "nom"));
		Assert.Equal("+100", Text(first, "gain"));
		Assert.Equal("Collect", Text(first, "vignette/txtCollect"));
		Assert.Equal("- ", Text(GameObject.Find("plancheAchievement1"), "gain"));
		Assert.Equal("OK", Text(GameObject.Find("plancheAchievement2"), "gain"));

		Click(GameObject.Find("achievement/blocOnglet/btMission"));
		RunUntil(() => GameObject.Find("plancheMission3") != null);
		Assert.NotNull(GameObject.Find("achievement").GetComponent<missionList>());
		Assert.Single(GameObject.FindObjectsOfType(typeof(missionList)));
		GameObject active = GameObject.Find("plancheMission2");
		Assert.Equal("Collect 20 coins.", Text(active, "nom"));
		Assert.Equal("+50", Text(active, "gain"));
		Assert.Equal(0.25f, active.transform.Find("jauge").localScale.x, 3);
		Assert.Equal("???", Text(GameObject.Find("plancheMission3"), "nom"));

		Click(GameObject.Find("achievement/blocOnglet/btMission"));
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
		Managers();
		mapScript map = Map();
		map.updateAchievementNotification();
		Assert.Equal("2", Text(GameObject.Find("notification"), "nb"));
		map.switchAchievement("achievement");
		Loop.Run(3);
		GameObject altitude = GameObject.Find("plancheAchievement0"), distance = GameObject.Find("plancheAchievement1");

		Click(altitude.transform.Find("claim").gameObject);
		Assert.Equal(2, PlayerPrefs.GetInt("altitude_1"));
		Assert.Equal(100, PlayerPrefs.GetInt("money"));
		Assert.Equal("100", map.moneyText.GetComponent<GUIText>().text);
		Assert.Equal("OK", Text(altitude, "gain"));
		Assert.Equal("1", Text(GameObject.Find("notification"), "nb"));
		Click(distance.transform.Find("claim").gameObject);
		Assert.Equal(2, PlayerPrefs.GetInt("distance_5"));
		Assert.Equal(5, PlayerPrefs.GetInt("diamond"));
		Assert.Null(GameObject.Find("notification"));
		Click(altitude.transform.Find("claim").gameObject);
		Assert.Equal(100, PlayerPrefs.GetInt("money"));
		RunUntil(() => GameObject.Find("coin2DShop(Clone)") == null && GameObject.Find("diamond2DShop(Clone)") == null);
		NoErrors();
	}

	[Fact]
	public void UnlockedEndingsReplayOnTheMapAndTheIntroVideoLoads()
	{
		PlayerPrefs.SetInt("endEarth", 1);
		Managers();
		mapScript map = Map();
		map.switchAchievement("achievement");
		Loop.Run(3);

		Click(GameObject.Find("achievement/videos/v2"));
		Loop.Run(20);
		Assert.False(map.inAnimation);
		Click(GameObject.Find("achievement/videos/v1"));
		RunUntil(() => GameObject.Find("end2(Clone)") != null);
		Assert.True(map.inAnimation);
		Object.Destroy(GameObject.Find("end2(Clone)"));
		RunUntil(() => !map.inAnimation);
		Click(GameObject.Find("achievement/videos/v0"));
		RunUntil(() => Application.loadedLevelName == "loaderVideo");
		NoErrors();
	}

	[Fact]
	public void TheDailyChallengeIsPaidForThenItsGainClaimed()
	{
		PlayerPrefs.SetInt("money", 1000);
		achievementManager manager = Managers();
		mapScript map = Map();
		map.setPopup("challenge");
		RunUntil(() => GameObject.Find("gainChallenge") != null && Text(GameObject.Find("popup"), "gainChallenge") == "500");
		System.Collections.Hashtable challenge = manager.getActiveChallenge();
		Assert.Equal(System.DateTime.Now.Day, PlayerPrefs.GetInt("challengeDay"));
		Assert.Equal(challenge["texte1"], Text(GameObject.Find("popup"), "challenge1"));
		Assert.Equal("100", Text(GameObject.Find("popup"), "prixChallenge"));
		Click(GameObject.Find("btYes"));
		RunUntil(() => GameObject.Find("popup") == null);
		Assert.Equal(1, PlayerPrefs.GetInt("challengeActif"));
		Assert.Equal(900, PlayerPrefs.GetInt("money"));

		PlayerPrefs.SetInt((string)challenge["codeName"], 1);
		map.setPopup("challenge");
		RunUntil(() => GameObject.Find("gainChallenge") != null && Text(GameObject.Find("popup"), "gainChallenge") == "500");
		Assert.Null(GameObject.Find("prixChallenge"));
		Click(GameObject.Find("btYes"));
		RunUntil(() => GameObject.Find("popup") == null);
		Assert.Equal(1400, PlayerPrefs.GetInt("money"));
		Assert.Equal(0, PlayerPrefs.GetInt("challengeActif"));
		Assert.Equal("", PlayerPrefs.GetString("challengeToDo"));
		NoErrors();
	}

	[Fact]
	public void RentedGearOrAnAchievementAlreadyDoneUnlocksNothing()
	{
		PlayerPrefs.SetInt("altitude_1", 2);
		achievementManager manager = Managers();
		manager.StartCoroutine(manager.setAchievement("altitude_1"));
		PlayerPrefs.SetInt("equipmentRent", 1);
		manager.StartCoroutine(manager.setAchievement("altitude_2"));
		Loop.Run(1);
		Assert.Null(GameObject.Find("popupAchievement"));
		Assert.Equal(2, PlayerPrefs.GetInt("altitude_1"));
		Assert.Equal(0, PlayerPrefs.GetInt("altitude_2"));
		Assert.Equal(0, PlayerPrefs.GetInt("nbAchievementDone"));
	}

	[Fact]
	public void YesterdaysUnfinishedChallengeIsDroppedAndANewOneNeedsItsPrice()
	{
		PlayerPrefs.SetInt("money", 50);
		PlayerPrefs.SetString("challengeToDo", "challenge_3a");
		PlayerPrefs.SetInt("challengeActif", 1);
		PlayerPrefs.SetInt("challengeDay", System.DateTime.Now.AddDays(-1).Day);
		Managers();
		mapScript map = Map();
		map.setPopup("challenge");
		RunUntil(() => GameObject.Find("prixChallenge") != null && Text(GameObject.Find("popup"), "prixChallenge") == "100");
		Assert.Equal(0, PlayerPrefs.GetInt("challengeActif"));
		Assert.Equal(System.DateTime.Now.Day, PlayerPrefs.GetInt("challengeDay"));
		Assert.StartsWith("challenge_1", PlayerPrefs.GetString("challengeToDo"));

		Click(GameObject.Find("btYes"));
		RunUntil(() => GameObject.Find("texte_popup_T") != null && Text(GameObject.Find("popup"), "texte_popup_T") == "You don't have enough coins.\nGet more coins?");
		Assert.Equal(0, PlayerPrefs.GetInt("challengeActif"));
		Assert.Equal(50, PlayerPrefs.GetInt("money"));
		NoErrors();
	}
}
