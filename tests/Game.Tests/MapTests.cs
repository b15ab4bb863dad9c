/*
 * Drives the map scene through its own scripts. NewMap rebuilds the scene object by object: HUD
 * objects are wired to mapScript's public fields by reflection, and islands with their ile parts
 * sit under a MAP root that is laid flat, with nine iTweenPaths and the decorations. Progress
 * writes the saved PlayerPrefs before NewMap, because the map reads them when it starts. Each test
 * then waits for the map, acts through Click, Tap, key presses or messages, and reads results from
 * PlayerPrefs, HUD texts, positions, and the private fields of popupManager and shopMap. Every
 * test ends with NoErrors.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MapTests : MapTest
{
	// HUD objects: mapScript's field, and the object's name where the scene named it otherwise.
	private static readonly string[] buttons = { "btPlay", "btHome", "btRampe", "btClassement", "btAchievement", "btClose", "btGamecenter",
		"pin0:shortcut0", "pin1:shortcut1", "pin2:shortcut2", "pin3:shortcut3", "btDistance:DISTANCE", "btPlusDiamond", "btPlusMoney:btPlus",
		"plusMoney:plus", "plusDiamant:plusD", "slot0", "slot1", "slot2", "slot3", "slot4", "moneybarFond", "diamondbarFond" };
	/// <summary>
	/// An entry "field:name" is split on the colon. The first part is looked up as a mapScript
	/// field and used as the objects key, and the last part names the GameObject, so
	/// "btPlusMoney:btPlus" makes an object named "btPlus" stored as objects["btPlusMoney"].
	/// Entries here get a GUIText when they start with "txt" or end with "Text", and a Renderer
	/// otherwise.
	/// </summary>
	private static readonly string[] others = { "blockNav", "blocDistance", "containerClose", "containerGC", "containerAchievement", "homeBar",
		"rampeBar", "saver0", "saver1", "saver2", "saver3", "notifVideo", "bonusIG", "pingu", "water5", "txtDistance", "txtDistanceOmbre",
		"moneyText", "diamondText", "txtNotifVideo", "txtOmbreNotifVideo" };
	// Islands: object name, then the shop (hotspot) it links to; the flag islands ile1..ile9 stand at the ends of path0..path8.
	private static readonly string[] islands = { "planeurs", "memory", "pickaxe:mammuth", "casino", "challenge", "igloo:igloolab", "news",
		"goodies", "leaderboard:social", "ile1", "ile2", "ile3", "ile4", "ile5", "ile6", "ile7", "ile8", "ile9" };

	/// <summary>
	/// Set by NewMap; a second NewMap in the same test replaces it with the new scene's mapScript.
	/// </summary>
	private mapScript map;
	/// <summary>
	/// Keyed by each spec's first part and by each decoration's type name; a later NewMap
	/// overwrites the entries, so after a reload they point into the new scene.
	/// </summary>
	private readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();

	/// <summary>The scene "newMap" as its file held it: the boot's service objects, the HUD (GUITextures in two rows), the map
	/// root lying flat with the main camera (mapScript) and the islands, the penguin and the paths path0..path8.</summary>
	private void NewMap()
	{
		if (!PlayerPrefs.HasKey("sound")) PlayerPrefs.SetInt("sound", 1); // as the title sets it
		Application.LoadLevel("newMap");
		Loop.Frame();
		// Services are built only when no earlier boot left a timeManager, so a second NewMap in
		// one test finds the existing ones.
		if (GameObject.Find("timeManager") == null) Scenes.Services();
		GameObject.Find("timeManager").SendMessage("getTime");
		// Color.clear has alpha 0, so neither fade covers the screen at the start.
		foreach (string name in new[] { "fade", "fadeMomAndDad" }) new GameObject(name, typeof(GUITexture), typeof(fade)).GetComponent<GUITexture>().color = Color.clear;
		new GameObject("coinBarre", typeof(GUITexture), typeof(UIcoinEffect));
		var root = new GameObject("MAP");
		// The root stays inactive until every field below is set, because Unity runs no Awake or
		// Start for components on inactive objects; mapScript, the ile scripts and the decorations
		// start only when the root is activated at the end.
		root.SetActive(false);
		var cam = new GameObject("Main Camera", typeof(Camera), typeof(AudioSource)) { tag = "MainCamera" };
		cam.transform.parent = root.transform;
		cam.transform.localPosition = new Vector3(0, 0, -10);
		cam.camera.orthographic = true;
		map = (mapScript)cam.AddComponent(typeof(mapScript));
		map.obShop = Resources.Load<GameObject>("Prefabs/UI/shop");
		// One pass covers both lists: indices below buttons.Length read buttons and get a
		// GUITexture, and the rest read others.
		for (int i = 0; i < buttons.Length + others.Length; i++)
		{
			string[] names = (i < buttons.Length ? buttons[i] : others[i - buttons.Length]).Split(':');
			var go = new GameObject(names[names.Length - 1], i < buttons.Length ? typeof(GUITexture) : names[0].StartsWith("txt") || names[0].EndsWith("Text") ? typeof(GUIText) : typeof(Renderer));
			// The first 11 entries fill the bottom row at y 0.04 and all later ones go in the top
			// row at 0.96, with x stepping by 0.09 through every run of 11; for example, i 12
			// lands at (0.14, 0.96).
			go.transform.position = new Vector3(0.05f + 0.09f * (i % 11), i < 11 ? 0.04f : 0.96f, 0);
			go.transform.localScale = new Vector3(0.06f, 0.06f, 1);
			objects[names[0]] = go;
			// Only names that match a public mapScript field are assigned. A GameObject field
			// takes the object, and any other field type takes the component of that type, as
			// plusMoney takes the GUITexture. Names without a matching field are kept only in
			// objects.
			FieldInfo f = typeof(mapScript).GetField(names[0]);
			if (f != null) f.SetValue(map, f.FieldType == typeof(GameObject) ? go : (object)go.GetComponent(f.FieldType));
		}
		map.listCategorieStuff = new GameObject[5];
		// Each slot becomes listCategorieStuff[i] and gets an "img" GUITexture child; the slot
		// keeps its own GUITexture from the buttons list, so it can be clicked.
		for (int i = 0; i < 5; i++) Child(map.listCategorieStuff[i] = objects["slot" + i], "img", typeof(GUITexture));
		// The arrival test reads this shadow child through GetChild(0) and expects it to mirror
		// the counter.
		foreach (string text in new[] { "moneyText", "diamondText" }) Child(objects[text], "shadow", typeof(GUIText));
		// Builds containerAchievement/notification/count/shadow; the arrival test reads the path
		// "notification/count".
		Child(Child(Child(objects["containerAchievement"], "notification", typeof(notificationAnimation)), "count", typeof(GUIText)), "shadow", typeof(GUIText));
		// Reparenting runs after the loop because every object in a pair must already exist; both
		// video notification texts go under notifVideo.
		foreach (string[] pair in new[] { new[] { "btHome", "homeBar" }, new[] { "btRampe", "rampeBar" }, new[] { "btAchievement", "containerAchievement" },
			new[] { "btClose", "containerClose" }, new[] { "btGamecenter", "containerGC" }, new[] { "txtNotifVideo", "notifVideo" }, new[] { "txtOmbreNotifVideo", "notifVideo" } })
			objects[pair[0]].transform.parent = objects[pair[1]].transform;
		objects["btRampe"].transform.localPosition = new Vector3(0.1f, 0, 0); // in its bar, which slides in to x 0 once the ramps are reached
		// Fields the map indexes get arrays of fixed size; their elements are blank textures and
		// clips.
		map.textureBoosterIG = new Texture2D[] { new Texture2D(), new Texture2D(), new Texture2D() };
		map.listDistance = new float[9];
		map.tabSound = Enumerable.Range(0, 14).Select(i => new AudioClip()).ToArray();
		// Path k runs along x from 4k to 4k + 4 through three nodes, so path 1 spans x 4 to 8 and
		// ends where path 2 begins. The paths are not parented to the root, so these coordinates
		// are world coordinates.
		for (int k = 0; k < 9; k++)
		{
			var path = (iTweenPath)new GameObject("path" + k).AddComponent(typeof(iTweenPath));
			path.pathName = "path" + k;
			path.nodes = new List<Vector3> { new Vector3(4 * k, 0, 0), new Vector3(4 * k + 2, 0, 0), new Vector3(4 * k + 4, 0, 0) };
		}
		foreach (string spec in islands)
		{
			string[] names = spec.Split(':');
			var island = Child(root, names[0], typeof(BoxCollider));
			var scene = (ile)island.AddComponent(typeof(ile));
			// Shop type, link and content all take the spec's last part: "pickaxe:mammuth" gives
			// "mammuth", and a plain "memory" gives "memory".
			scene.typeShop = scene.linkShop = scene.shopContent = names[names.Length - 1];
			scene.textureName = names[0] == "planeurs" ? "hotspot_gliders" : "hotspot_" + names[0];
			// Flag islands take their id from the digits after "ile" (ile7 gives 7) and stand at x
			// 4·id, so ile1 sits at x 4, the end of path 0. Every other island has id 0, which
			// puts all the hotspots at x 0.
			scene.isOnTheWay = names[0].StartsWith("ile");
			scene.idWorld = scene.isOnTheWay ? int.Parse(names[0].Substring(3)) : 0;
			island.transform.localPosition = new Vector3(4 * scene.idWorld, 0.5f, 0);
			// Every public GameObject or TextMesh field of ile gets its own child holding a
			// Renderer and a TextMesh. The child is named after the field, except obNew, whose
			// child is "NEW"; TextMesh fields receive the component itself.
			foreach (FieldInfo f in typeof(ile).GetFields())
				if (f.FieldType == typeof(GameObject) || f.FieldType == typeof(TextMesh))
				{
					var part = Child(island, f.Name == "obNew" ? "NEW" : f.Name, typeof(Renderer), typeof(TextMesh));
					f.SetValue(scene, f.FieldType == typeof(GameObject) ? part : (object)part.GetComponent<TextMesh>());
				}
			objects[names[0]] = island;
		}
		// Each decoration type sits on its own root child named after the type, with a Renderer
		// and a boatAnimation added first; each Texture[] field of the boatAnimation holds one
		// texture.
		foreach (System.Type type in new[] { typeof(requin), typeof(yoyoOcean), typeof(zoomInElastic), typeof(shinyRotate), typeof(arrowAnimation),
			typeof(ballonAnimation), typeof(nuage), typeof(nuageLeave), typeof(shinySea), typeof(rendererOrNot) })
		{
			var decoration = Child(root, type.Name);
			decoration.AddComponent<Renderer>();
			var boat = (boatAnimation)decoration.AddComponent(typeof(boatAnimation));
			foreach (FieldInfo f in typeof(boatAnimation).GetFields()) if (f.FieldType == typeof(Texture[])) f.SetValue(boat, new Texture[] { new Texture2D() });
			decoration.AddComponent(type);
			objects[type.Name] = decoration;
		}
		// A 90° turn about x maps local (x, y, z) to world (x, -z, y). The camera at local z -10
		// therefore sits 10 above the map looking down, and an island at local (8, 0.5, 0) lies at
		// world (8, 0, 0.5).
		root.transform.rotation = Quaternion.Euler(90, 0, 0);
		root.SetActive(true);
	}

	/// <summary>
	/// Returns the new child so calls can be nested, as in the notification chain under
	/// containerAchievement.
	/// </summary>
	private static GameObject Child(GameObject parent, string name, params System.Type[] types)
	{
		var go = new GameObject(name, types);
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>The player's progress as the last runs and the last map visit saved it (the map's tutorial was seen then).</summary>
	private static void Progress(int oldDistance, int distance, int level)
	{
		// Marks the gliders hotspot as seen; the tutorial test resets it to 0 to trigger the
		// gliders tutorial.
		PlayerPrefs.SetInt("hotspot_gliders", 1);
		// The two totals can differ: Progress(4000, 17000, 0) leaves a walk for the map to show,
		// and the walk test then expects cumuleOldDistance to be raised to 17,000.
		PlayerPrefs.SetInt("cumuleOldDistance", oldDistance);
		PlayerPrefs.SetInt("cumuleDistance", distance);
		PlayerPrefs.SetInt("currentSaveWorld", level);
	}

	/// <summary>Runs the map's Start and the islands' first animations.</summary>
	private void Arrive() { RunUntil(() => map.allLoaded); Loop.Run(100); }

	/// <summary>
	/// Uses local time; the first 13 characters stop at the hour, which is what the hidden-gift
	/// test compares.
	/// </summary>
	private static string HoursAgo(int hours) { return System.DateTime.Now.AddHours(-hours).ToString("yyyy-MM-dd HH:mm:ss"); }

	/// <summary>Scrolls the camera over the island (as a drag would) and taps it.</summary>
	private void Tap(string island)
	{
		Vector3 p = objects[island].transform.position;
		// Undoes the root's turn: an island's world z is its local y. (p.x, p.z) is therefore its
		// spot in the map plane, and -10 keeps the camera's height.
		map.transform.localPosition = new Vector3(p.x, p.z, -10);
		// A tap at the screen centre aims at the point the camera was just moved over.
		Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		// The press and the release fall in separate frames, so the map sees a frame with the
		// button down and a later one with it up.
		Input.SetMouseButton(0, true);
		Loop.Frame();
		Input.SetMouseButton(0, false);
		Loop.Frame();
	}

	/// <summary>The popup the map asked popupManager for (popupManager's own work is tested in PopupTests).</summary>
	private static string Popup()
	{
		// popupType is private, so it is read by reflection; the locked memory case expects it to
		// still be null.
		var manager = GameObject.Find("popupManager").GetComponent(typeof(popupManager));
		return (string)typeof(popupManager).GetField("popupType", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(manager);
	}

	/// <summary>What the shop that the map opened was given (shopMap keeps it private).</summary>
	private static object Shop(string field)
	{
		// GameObject.Find returns null when no active "shop" exists, and GetComponent then throws,
		// which fails the test.
		return typeof(shopMap).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(GameObject.Find("shop").GetComponent<shopMap>());
	}

	[Fact]
	public void ArrivalCreatesTheManagersAndShowsTheSavedProgress()
	{
		Progress(10000, 10000, 1);
		// Boosters 0 and 2 are owned, so two bonusIG children are expected below.
		foreach (string key in new[] { "ileTune1", "haveBooster0", "haveBooster2", "hotspot_ramps", "distance_2" }) PlayerPrefs.SetInt(key, 1);
		PlayerPrefs.SetInt("money", 1234);
		PlayerPrefs.SetInt("diamond", 7);
		NewMap();
		Arrive();
		foreach (string name in new[] { "localizationManager", "popupManager", "parameterManager", "achievementManager", "actionManager", "IAPmanager", "FACEBOOK" })
			Assert.True(GameObject.Find(name) != null, name);
		// Counts are expected with thousands separators, and the shadow must show the same text.
		Assert.Equal("1,234", map.moneyText.guiText.text);
		Assert.Equal("1,234", map.moneyText.transform.GetChild(0).guiText.text);
		Assert.Equal("7", map.diamondText.guiText.text);
		Assert.Equal("10,000 M", map.txtDistance.text);
		// Path 1 spans x 4 to 8, so pingu is expected a third of the way along it, at 4 + 4/3.
		Assert.Equal(4 + 4 / 3f, map.pingu.transform.position.x, 3);
		Assert.Equal(new[] { 0.5f, 0.5f, 0.5f, 0f }, new[] { map.pin0, map.pin1, map.pin2, map.pin3 }.Select(p => p.guiTexture.color.a));
		Assert.Equal(2, GameObject.Find("bonusIG").transform.childCount);
		Assert.Equal(0f, objects["rampeBar"].transform.position.x);
		Assert.Equal("1", objects["containerAchievement"].transform.Find("notification/count").guiText.text);
		NoErrors();
	}

	[Fact]
	public void DragAndShortcutsMoveTheCamera()
	{
		Progress(10000, 10000, 1);
		NewMap();
		Arrive();
		Click(map.pin0);
		Loop.Run(40);
		Assert.Equal(new Vector3(2.357f, 1.24f, -10), map.transform.localPosition);
		Input.mousePosition = new Vector3(512, 384, 0);
		Input.SetMouseButton(0, true);
		// Twenty frames, each moving the pointer 10 pixels left, drag 200 pixels in all; the
		// camera must end more than one unit right of the pin0 spot.
		for (int i = 0; i < 20; i++) { Loop.Frame(); Input.mousePosition += new Vector3(-10, 0, 0); }
		Input.SetMouseButton(0, false);
		Loop.Run(20);
		Assert.True(map.transform.localPosition.x > 3.357f, "dragged to " + map.transform.localPosition);
		NoErrors();
	}

	[Theory]
	[InlineData("btPlay", "Game")]
	[InlineData("btHome", "intro")]
	[InlineData(null, "intro")]
	public void ButtonsAndEscapeLeaveTheMap(string button, string level)
	{
		NewMap();
		Arrive();
		// Escape is the null case and is expected to return to intro, as btHome does.
		if (button == null) Input.PressKey(KeyCode.Escape);
		else Click(objects[button]);
		RunUntil(() => Application.loadedLevelName == level, 100);
		NoErrors();
	}

	[Fact]
	public void EquipmentSlotsOpenTheShopOnTheirCategory()
	{
		PlayerPrefs.SetString("planeursBought", "parapluie");
		NewMap();
		Arrive();
		// Only gliders are bought, so slot 2 must leave the shop shut, while slot 0 opens it on
		// the gliders as the player's own stuff.
		Click(map.listCategorieStuff[2]);
		Loop.Run(20);
		Assert.False(map.shopOpen);
		Click(map.listCategorieStuff[0]);
		Loop.Run(20);
		Assert.Equal(new object[] { "planeurs", true, "planeurs" }, new[] { Shop("typeShop"), Shop("isMyStuff"), Shop("shopContent") });
		Assert.Same(map.selectedStuff, map.listCategorieStuff[0].guiTexture.texture);
		NoErrors();
	}

	[Theory]
	[InlineData("btPlusMoney", "", "coinShop")]
	[InlineData("btPlusDiamond", "", "diamondShop")]
	[InlineData(null, "shopTune", "coinShop")]
	[InlineData(null, "shopDiamond", "diamondShop")]
	public void PlusButtonsAndInitMenuOpenTheMoneyShops(string button, string initMenu, string shop)
	{
		// An empty initMenu leaves the choice to the button; with no button, "shopTune" or
		// "shopDiamond" alone must open the shop on arrival.
		PlayerPrefs.SetString("initMenu", initMenu);
		NewMap();
		Arrive();
		if (button != null) Click(objects[button]);
		Loop.Run(20);
		Assert.True(GameObject.Find(shop) != null);
		Assert.Equal(shop, map.inscreenName);
		NoErrors();
	}

	[Theory]
	[InlineData("memory", "memory")]
	[InlineData("pickaxe", "pickaxe")]
	[InlineData("casino", "jackpot")]
	[InlineData("challenge", "challenge")]
	[InlineData("igloo", "igloo")]
	[InlineData("news", "news")]
	[InlineData("goodies", "goodies")]
	[InlineData("leaderboard", "score")]
	[InlineData("planeurs", "shop")]
	public void IslandsOpenTheirShopOrMinigame(string island, string opened)
	{
		// Level 4 at 190,000 m, with the island tutorials marked seen, so each tap goes straight
		// to the island's own screen.
		Progress(190000, 190000, 4);
		foreach (string key in new[] { "tutoMinigame", "tutoSocial", "tutoChallenge", "ileTune1" }) PlayerPrefs.SetInt(key, 1);
		NewMap();
		Arrive();
		Tap(island);
		// A destination can show up as a loaded level, a popup request or the map's inscreenName;
		// any of the three ends the wait.
		RunUntil(() => Application.loadedLevelName == opened || Popup() == opened || map.inscreenName == opened, 100);
		if (opened == "shop") Assert.Equal(new object[] { "planeurs", false }, new[] { Shop("typeShop"), Shop("isMyStuff") });
		NoErrors();
	}

	// The challenge island stands on path 1: it opens before 20,000 m, where the challenges are of level 1.
	[Fact]
	public void TheChallengeIslandOffersALevelOneChallengeBeforeTwentyThousandMetres()
	{
		Progress(15000, 15000, 1);
		PlayerPrefs.SetInt("tutoChallenge", 1);
		NewMap();
		Arrive();
		Tap("challenge");
		RunUntil(() => Popup() == "challenge", 100);
		Assert.StartsWith("challenge_1", PlayerPrefs.GetString("challengeToDo"));
		NoErrors();
	}

	[Theory]
	[InlineData(10000, 1, 0)]
	[InlineData(190000, 4, 1)]
	public void LockedOrRestingIslandsDoNotOpen(int distance, int level, int hoursSincePlayed)
	{
		Progress(distance, distance, level);
		PlayerPrefs.SetInt("tutoMinigame", 1);
		// Memory played an hour ago must stay shut and make the map request the "playMemory" popup
		// instead; the first case instead expects no popup at 10,000 m.
		if (hoursSincePlayed > 0) PlayerPrefs.SetString("memoryDay", HoursAgo(hoursSincePlayed));
		NewMap();
		Arrive();
		Tap("memory");
		Loop.Run(60);
		Assert.Equal("newMap", Application.loadedLevelName);
		Assert.Equal(hoursSincePlayed > 0 ? "playMemory" : null, Popup());
		NoErrors();
	}

	[Fact]
	public void WalkUnlocksIslandsAndTheFlagPaysOnce()
	{
		// From 4,000 to 17,000 m at level 0, the map is expected to walk pingu to level 1, ending
		// 12,000 of 15,000 along path 1, which is x 4 + 3.2 = 7.2.
		Progress(4000, 17000, 0);
		NewMap();
		var memory = (ile)objects["memory"].GetComponent(typeof(ile));
		RunUntil(() => map.allLoaded);
		Loop.Run(5);
		Assert.True(memory.locked);
		// btPlay is expected dimmed to 0.3 during the walk and back at 0.5 once it ends.
		Assert.Equal(0.3f, map.btPlay.guiTexture.color.a);
		RunUntil(() => map.btPlay.guiTexture.color.a == 0.5f);
		Loop.Run(100);
		Assert.Equal(1, map.currentLevel);
		Assert.Equal(4 + 4 * 12000 / 15000f, map.pingu.transform.position.x, 1);
		Assert.Equal("17,000 M", map.txtDistance.text);
		Assert.Equal(17000, PlayerPrefs.GetInt("cumuleOldDistance"));
		Assert.False(memory.locked);
		Assert.True(memory.obNew.renderer.enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("hotspot_memory"));
		// The flag pays 500 coins; the revisit below must leave money at 500 and pingu where the
		// walk left it.
		Assert.Equal(500, PlayerPrefs.GetInt("money"));
		Assert.Equal(1, PlayerPrefs.GetInt("ileTune1"));
		NoErrors();
		// The revisit rebuilds the scene, replacing map and every objects entry; the services from
		// the first visit are kept.
		NewMap();
		Arrive();
		Assert.Equal(500, PlayerPrefs.GetInt("money"));
		Assert.Equal(4 + 4 * 12000 / 15000f, map.pingu.transform.position.x, 3);
		NoErrors();
	}

	[Fact]
	public void DailyGiftIsCollectedAndTheReminderScheduled()
	{
		Progress(10000, 10000, 1);
		PlayerPrefs.SetInt("playFirstTime", 1);
		PlayerPrefs.SetInt("ileTune1", 1);
		PlayerPrefs.SetString("dailyGift", HoursAgo(25));
		// The count before the visit marks where the new reminder will appear in the list.
		var notifications = Prime31.androidLocalNotif.notifications;
		int count = notifications.Count;
		NewMap();
		RunUntil(() => GameObject.Find("enveloppe(Clone)") != null);
		Loop.Run(30);
		Click(GameObject.Find("enveloppe(Clone)").transform.GetChild(0).gameObject);
		RunUntil(() => GameObject.Find("enveloppe(Clone)") == null);
		Loop.Run(30);
		Click(GameObject.Find("btCollecteMomAndDad"));
		RunUntil(() => notifications.Count > count);
		int gift = PlayerPrefs.GetInt("money");
		// The gift is expected to fall between 100 and 300 coins, and the HUD must show exactly
		// the stored amount.
		Assert.InRange(gift, 2 * 50, 2 * 150);
		Assert.Equal(gift.ToString(), map.moneyText.guiText.text);
		// 24 × 3600 is one day in seconds.
		Assert.Equal(24 * 3600, notifications[count].secondsFromNow);
		Assert.Equal(System.DateTime.Now.Date, System.DateTime.Parse(PlayerPrefs.GetString("dailyGift")).Date);
		Assert.Null(GameObject.Find("popupGift"));
		NoErrors();
	}

	[Theory]
	[InlineData(false, 25)]
	[InlineData(true, 1)]
	public void DailyGiftStaysHiddenOfflineOrBeforeItsDelay(bool online, int hoursSinceLast)
	{
		Progress(10000, 10000, 1);
		PlayerPrefs.SetInt("playFirstTime", 1);
		PlayerPrefs.SetString("dailyGift", HoursAgo(hoursSinceLast));
		if (!online) Application.internetReachability = NetworkReachability.NotReachable;
		NewMap();
		Arrive();
		Assert.Null(GameObject.Find("enveloppe(Clone)"));
		// Only the part up to the hour is compared, which shows the visit left the stored gift
		// time unchanged.
		Assert.Equal(HoursAgo(hoursSinceLast).Substring(0, 13), PlayerPrefs.GetString("dailyGift").Substring(0, 13));
		NoErrors();
	}

	[Fact]
	public void ResumeChecksTheGiftAgainAndTheVideoButton()
	{
		Progress(10000, 10000, 1);
		PlayerPrefs.SetInt("playFirstTime", 1);
		PlayerPrefs.SetInt("tutoDiamond", 1);
		PlayerPrefs.SetString("dailyGift", HoursAgo(1));
		NewMap();
		Arrive();
		// "videoAvalaible" with true must show the video notification marked "!".
		map.SendMessage("videoAvalaible", true);
		Assert.True(map.notifVideo.activeSelf);
		Assert.Equal("!", map.txtNotifVideo.text);
		GameObject root = map.transform.parent.gameObject;
		// BroadcastMessage from the root reaches mapScript and every island. The first resume must
		// hide the video notification, and after the gift time is pushed 25 hours back a second
		// resume must bring up the envelope.
		root.BroadcastMessage("OnApplicationPause", false);
		Assert.False(map.notifVideo.activeSelf);
		PlayerPrefs.SetString("dailyGift", HoursAgo(25));
		root.BroadcastMessage("OnApplicationPause", false);
		RunUntil(() => GameObject.Find("enveloppe(Clone)") != null);
		NoErrors();
	}

	[Theory]
	[InlineData("memory", "tutoMinigame", "404", "memory")]
	[InlineData("challenge", "tutoChallenge", "405 406", "challenge")]
	[InlineData("leaderboard", "tutoSocial", "408", "score")]
	[InlineData("planeurs", "hotspot_gliders", "402", "shop")]
	[InlineData(null, "tutoDiamond", "418 419 420", "coinShop")]
	[InlineData("btRampe", "firstTimeInRampe", "675", "shop")]
	[InlineData("slot0", "firstTimeStuff", "403", "shop")]
	[InlineData("tutorialPuppet", null, "676", null)]
	public void TutorialsShowTheirPopupsOnFirstVisits(string trigger, string key, string texts, string opened)
	{
		Progress(190000, 190000, 4);
		foreach (string seen in new[] { "hotspot_ramps", "tutoMinigame", "tutoSocial", "tutoChallenge", "tutoDiamond", "tutorialShop", "firstTimeStuff", "firstTimeInRampe" })
			PlayerPrefs.SetInt(seen, 1);
		PlayerPrefs.SetString("planeursBought", "parapluie");
		// Every tutorial flag is first set to 1, then only the one under test is reset to 0; the
		// puppet case has no key.
		if (key != null) PlayerPrefs.SetInt(key, 0);
		PlayerPrefs.SetInt("distance_1", 2);
		NewMap();
		Arrive();
		if (trigger == null || trigger == "planeurs") { }
		else if (trigger.StartsWith("tutorial")) map.StartCoroutine(trigger); // as the shop starts it
		else if (objects[trigger].guiTexture != null) Click(objects[trigger]);
		else Tap(trigger);
		var loca = (localizationManager)GameObject.Find("localizationManager").GetComponent(typeof(localizationManager));
		string[] steps = texts.Split(' ');
		for (int i = 0; i < steps.Length; i++)
		{
			// Waits until texte_tuto shows the step's text, localized by id and passed through
			// map.textSplitter; the ?. keeps the wait going while no tutorial text exists.
			RunUntil(() => GameObject.Find("texte_tuto")?.guiText.text == map.textSplitter((string)loca.getTextLocalized("localization_" + steps[i])), 100);
			// The flag must already be saved as 1 while the first step is showing.
			if (key != null) Assert.Equal(1, PlayerPrefs.GetInt(key));
			// Gliders steps advance by tapping the island again, the diamond tutorial's first step
			// by btPlusMoney, and every other step by btTuto.
			if (trigger == "planeurs") Tap(trigger);
			else Click(i == 0 && trigger == null ? map.btPlusMoney : GameObject.Find("btTuto"));
		}
		RunUntil(() => opened == null || Application.loadedLevelName == opened || Popup() == opened || map.inscreenName == opened, 100);
		// All but the memory case also wait for the map to leave inTutorial.
		RunUntil(() => !map.inTutorial || opened == "memory", 100);
		NoErrors();
	}

	[Fact]
	public void DecorationsAnimate()
	{
		NewMap();
		Arrive();
		// The shark, the ocean wobble and the cloud pulse must each have moved from where NewMap
		// put them, while zoomInElastic must settle at scale 1.
		Assert.True(objects["requin"].transform.position.x < 0);
		Assert.NotEqual(0f, objects["yoyoOcean"].transform.localEulerAngles.x);
		Assert.Equal(Vector2.one, (Vector2)objects["zoomInElastic"].transform.localScale);
		Assert.NotNull(objects["requin"].renderer.material.mainTexture);
		Assert.NotEqual(1f, objects["nuage"].transform.localScale.y); // a cloud in view pulses
		NoErrors();
	}
}
