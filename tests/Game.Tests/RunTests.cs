/*
 * GameScene.Build assembles the level's objects under one inactive holder, wires the fields of
 * SpriteScript, missionSystem, ground and the decor generators to each other, then activates
 * everything and moves the roots to the scene top. RunTests boots the game, waits for the title,
 * and hooks Loop.levelLoaded so that loading "Game" calls Build. The tests then drive a run
 * through input (taps, held buttons, tilt) and through physics messages they send themselves. They
 * check speed, fuel, UI texts and PlayerPrefs. Enter, Ready and Launched build on each other, and
 * every test sets its PlayerPrefs before calling them.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The "Game" scene's objects, as the scene file held them: the penguin "Sprite" on its ramp, the cameras and the
/// in-run UI, the scrolling ground, the decor's generators and the mission panel. Prefabs its fields point at are in Prefabs/Game.</summary>
public static class GameScene
{
	// The scene is put together under an inactive holder, so that every Awake runs once all of it is in place, as a scene loads.
	static Transform holder;
	/// <summary>
	/// A null parent falls back to the static holder, so each root object made during Build starts
	/// under the inactive holder; the components are added in the order given.
	/// </summary>
	static GameObject Make(string name, Transform parent, params Type[] types)
	{
		var go = new GameObject(name);
		go.transform.parent = parent ?? holder;
		foreach (Type t in types) go.AddComponent(t);
		return go;
	}
	/// <summary>
	/// A GUITexture places itself from its transform in viewport space, so x and y are screen
	/// fractions (0.05, 0.95 is near the top left) and the scale sets its size; the default is 0.08
	/// of the screen.
	/// </summary>
	static GameObject Gui(string name, Transform parent, float x, float y, float size = 0.08f)
	{
		GameObject go = Make(name, parent, typeof(GUITexture));
		go.transform.position = new Vector3(x, y, 1);
		go.transform.localScale = new Vector3(size, size, 1);
		return go;
	}
	static GUIText Text(string name, Transform parent) { return Make(name, parent, typeof(GUIText)).GetComponent<GUIText>(); }
	/// <summary>
	/// Resources.Load returns null for a missing name, so a field set from Prefab can be null
	/// without any error here.
	/// </summary>
	static GameObject Prefab(string name) { return (GameObject)Resources.Load("Prefabs/Game/" + name, typeof(GameObject)); }
	/// <summary>
	/// Each blank gets its type name plus its index, so Blanks&lt;Texture2D&gt;(3) yields
	/// Texture2D0, Texture2D1 and Texture2D2; these fill arrays that scripts only index.
	/// </summary>
	static T[] Blanks<T>(int n) where T : UnityEngine.Object, new() { return Enumerable.Range(0, n).Select(i => new T { name = typeof(T).Name + i }).ToArray(); }

	/// <summary>
	/// Fields are assigned while the holder is still inactive, so every Awake and Start that reads
	/// them sees them filled. The returned SpriteScript is the penguin's script, which the tests
	/// read throughout.
	/// </summary>
	public static SpriteScript Build()
	{
		holder = new GameObject("scene").transform;
		holder.gameObject.SetActive(false);
		Transform ui = Make("CameraUI", null, typeof(Camera)).transform;
		Gui("coin", ui, 0.05f, 0.95f).AddComponent(typeof(UIcoinEffect));
		Gui("diamondBarre", ui, 0.05f, 0.9f).AddComponent(typeof(UIcoinEffect));
		// The money text gets a child "shadow" text, and so does the diamond text two lines below.
		Make("shadow", Text("moneyText", ui).transform, typeof(GUIText));
		GUIText diamondText = Text("diamondText", ui);
		Make("shadow", diamondText.transform, typeof(GUIText));
		Transform blocUI = Make("blocUI", ui).transform;
		Transform blocHeat = Make("jaugeHeat", blocUI).transform;
		Transform blocDistance = Make("blocDistance", ui).transform;
		Transform cible = Make("objectDistance", ui).transform;
		Transform cibleur = Make("cibleur", cible).transform;
		Make("distancerText", cible, typeof(TextMesh));
		Gui("warningAltitude", ui, 0.5f, 0.5f).AddComponent(typeof(warningAltitude));
		Transform barLaunch = Make("barLaunch", ui).transform;

		var sprite = Make("Sprite", null, typeof(Rigidbody), typeof(ConstantForce), typeof(AudioSource));
		sprite.transform.position = new Vector3(-45, 40.5f, 0);
		var body = sprite.GetComponent<Rigidbody>();
		body.useGravity = false; // the run pushes its own gravity through the ConstantForce
		body.drag = 0.5f;
		// Freezing Z position and X/Y rotation keeps the penguin in the XY plane with only its Z
		// rotation free; the tests read that pitch from eulerAngles.z.
		body.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		// The tests expect the gear objects "Plane", "slider" and "missile" to end up as children
		// of this pivot.
		Transform spritePivot = Make("SpritePivot", sprite.transform, typeof(troughtThing)).transform;
		Transform missileGFX = Make("missileGFX", spritePivot).transform;
		Make("fxMissile", missileGFX);
		Transform pivot = Make("pivot", null).transform;
		Transform fixation = Make("spriteFixation", pivot).transform;
		fixation.localPosition = new Vector3(0, 0.5f, 0);

		var missions = Make("missions", ui);
		var ms = (missionSystem)Make("missionSystem", missions.transform).AddComponent(typeof(missionSystem));
		Transform msT = ms.transform;
		ms.btOpen = Gui("btMission", msT, 0.95f, 0.6f);
		ms.btOpenChallenge = Gui("btChallenge", msT, 0.95f, 0.5f);
		ms.blocMissions = Make("blocMissions", msT);
		ms.blocChallenge = Make("blocChallenge", msT);
		// Three mission blocs, each with "descr", "p" and "gainMission" children; a test reads
		// blocs[0]'s descr text, so the child names must stay.
		ms.blocs = Enumerable.Range(0, 3).Select(i => Make("bloc" + i, ms.blocMissions.transform)).ToArray();
		foreach (GameObject b in ms.blocs) { Text("descr", b.transform); Make("p", b.transform, typeof(GUITexture)); Text("gainMission", b.transform); }
		ms.jauges = Enumerable.Range(0, 3).Select(i => Make("jauge" + i, ms.blocMissions.transform)).ToArray();
		ms.blocBarreChallenge = Enumerable.Range(0, 2).Select(i => Make("barre" + i, ms.blocChallenge.transform)).ToArray();
		foreach (GameObject b in ms.blocBarreChallenge) Text("descr", b.transform);
		ms.jaugesChallenge = Enumerable.Range(0, 2).Select(i => Make("jaugeChallenge" + i, ms.blocChallenge.transform)).ToArray();
		ms.blocScale = Make("blocScale", msT);
		ms.blocCentered = Make("blocCentered", msT);
		ms.popInfo = Prefab("popInfo");
		ms.fadeIG = Gui("fadeIG", ui, 0.5f, 0.5f, 1);
		ms.bulleChallenge = Make("bulleChallenge", msT, typeof(bulleChallenge));
		ms.bulle = Make("bulle", ms.bulleChallenge.transform, typeof(GUITexture)).GetComponent<GUITexture>();
		ms.texteBulle = Text("texteBulle", ms.bulleChallenge.transform);
		ms.imgDone = new Texture2D { name = "done" };
		ms.imgNotDone = new Texture2D { name = "notDone" };

		// SpriteScript is added only after the mission system is complete, so the cross references
		// ms.main and s.missionSystemScript both point at finished objects.
		var s = (SpriteScript)sprite.AddComponent(typeof(SpriteScript));
		ms.main = s;
		s.missionSystem = ms.gameObject;
		s.missionSystemScript = ms;
		s.btMission = ms.btOpen;
		s.obJoystick = Gui("joystick", ui, 0.15f, 0.2f, 0.2f);
		s.joy = (Joystick)s.obJoystick.AddComponent(typeof(Joystick));
		s.HEART = Gui("heartRevive", ui, 0.5f, 0.5f);
		s.HEART.GetComponent<GUITexture>().enabled = false;
		s.btPause = Gui("bt_pause", Make("pauseBloc", ui).transform, 0.05f, 0.05f);
		s.btJump = Gui("bt_jump", ui, 0.9f, 0.35f);
		s.FXJump = Gui("FXJump", ui, 0.9f, 0.35f);
		s.btBoost = Gui("btBoost", ui, 0.9f, 0.15f, 0.1f);
		s.btBoostPressed = new Texture2D { name = "boostPressed" };
		s.btBoostUnpressed = new Texture2D { name = "boostUnpressed" };
		s.btPlus = Gui("btPlus", ui, 0.2f, 0.95f);
		s.btPlusDiamond = Gui("btPlusDiamond", ui, 0.2f, 0.9f);
		s.gfxPlusMoney = s.btPlus.GetComponent<GUITexture>();
		s.gfxPlusDiamond = s.btPlusDiamond.GetComponent<GUITexture>();
		s.blocDistance = blocDistance.gameObject;
		s.objectCibleur = cible.gameObject;
		s.blocPropeller = Make("blocPropeller", blocUI);
		s.propellerText = Make("propellerText", s.blocPropeller.transform, typeof(TextMesh)).GetComponent<TextMesh>();
		s.blocBoost = Make("blocBoost", blocUI);
		s.jaugeBooster = Make("jaugeBooster", s.blocBoost.transform, typeof(Renderer));
		s.blocHeat = blocHeat.gameObject;
		s.aiguilleHeat = Make("aiguilleHeat", blocHeat);
		s.materialFondHeat = Make("fondHeat", blocHeat, typeof(Renderer));
		Make("aiguilleUI", blocUI);
		Make("altimetre", blocUI);
		s.barLaunch = barLaunch.gameObject;
		s.barPower = Make("barPower", barLaunch);
		s.maxPower = Make("maxPower", barLaunch, typeof(Renderer));
		s.maxPower.GetComponent<Renderer>().enabled = false;
		s.finger = Make("finger", ui);
		s.txtTapote = Text("txtTapote", ui).gameObject;
		s.altText = Text("altText", blocDistance);
		s.speedText = Text("speedText", blocDistance);
		s.distText = Text("distText", blocDistance);
		s.diamondText = diamondText.gameObject;
		s.spritePivot = spritePivot.gameObject;
		s.gfxPuppet = Make("puppet", spritePivot, typeof(Renderer));
		s.pivot = pivot;
		s.spriteFixation = fixation;
		s.frottement = Prefab("frottement");
		s.pilierSpin = Make("pilierSpin", ui);
		s.textureBoosterIG = Blanks<Texture2D>(3);
		s.soundTab = Blanks<AudioClip>(20);
		// Fields are set by name through reflection, so each name must be a public field of
		// SpriteScript, or GetField returns null and SetValue throws. All nine popups sit at
		// viewport x -10, left of the screen.
		foreach (string n in new[] { "popupRevive", "btYesRevive", "btNoRevive", "popupReviveNoHeart", "btYesReviveNoHeart", "btNoReviveNoHeart", "popupReviveIAP", "btYesReviveIAP", "btNoReviveIAP" })
			typeof(SpriteScript).GetField(n).SetValue(s, Gui(n, ui, -10, 0.5f));
		s.reviveNb = Text("reviveNb", ui);
		s.priceRevive = Text("priceRevive", ui);
		s.priceReviveIAP = Text("priceReviveIAP", ui);

		// the ramp: the penguin slides on the tremplin's top (y 40) up to the end of the ramp
		var rampe = Make("rampe", null, typeof(rampe));
		s.rampe = rampe;
		// A box of height 1 centred at y 39.5 has its top at 40, and its width 50 around x -35
		// spans x -60 to -10; the penguin starts at x -45, y 40.5, on it.
		s.tremplin = Make("tremplin", rampe.transform, typeof(BoxCollider));
		s.tremplin.transform.position = new Vector3(-35, 39.5f, 0);
		s.tremplin.GetComponent<BoxCollider>().size = new Vector3(50, 1, 1);
		s.leftPillar = Make("leftPillar", rampe.transform);
		s.rightPillar = Make("rightPillar", rampe.transform);
		s.leftWallPillar = Make("leftWallPillar", rampe.transform, typeof(BoxCollider)).GetComponent<Collider>();
		// At x -61 the wall sits just left of the ramp's start at -60.
		s.leftWallPillar.transform.position = new Vector3(-61, 25, 0);
		// The tests wait for the penguin's x to pass -20 or -12, then send OnTriggerEnter with
		// these colliders themselves, found by name; the names must stay unique.
		foreach (string trigger in new[] { "endRampe", "jumper" })
		{
			var t = Make(trigger, rampe.transform, typeof(BoxCollider));
			t.GetComponent<Collider>().isTrigger = true;
			t.transform.position = new Vector3(trigger == "endRampe" ? -12 : -20, 40.5f, 5);
		}

		// cameras
		var scramble = Make("scrambleCamera", null);
		// The "MainCamera" tag is what Camera.main looks up.
		var cam = Make("Main Camera", null, typeof(Camera));
		cam.tag = "MainCamera";
		cam.GetComponent<Camera>().orthographic = true;
		var follow = (SmoothFollow)cam.AddComponent(typeof(SmoothFollow));
		follow.target = sprite.transform;
		follow.thirdPerson = false;
		follow.speedFX = Make("speedFX", scramble.transform);
		follow.fx1 = Make("fx1", follow.speedFX.transform, typeof(Renderer), typeof(speedLine));
		follow.fx2 = Make("fx2", follow.speedFX.transform, typeof(Renderer), typeof(speedLine));
		follow.fx3 = Make("fx3", follow.speedFX.transform, typeof(Renderer), typeof(speedLine));
		follow.overSpeedEffect = Make("overSpeedEffect", null);
		// totalCells matches the two images given to listImage.
		var speedFx = (speedEffect)Make("speedEffect", scramble.transform, typeof(Renderer)).AddComponent(typeof(speedEffect));
		speedFx.listImage = Blanks<Texture2D>(2);
		speedFx.totalCells = 2;
		speedFx.parentObject = Make("speedEffectParent", null).transform;
		var music = (musicPlayer)Make("MusicPlayer", null, typeof(AudioListener)).AddComponent(typeof(musicPlayer));
		// All seven music slots share one array of three clips; the music test expects sources 0
		// to 2 under MusicPlayer.
		music.music1 = music.music2 = music.music3 = music.music4 = music.music5 = music.music6 = music.music7 = Blanks<AudioClip>(3);
		music.speedCrossFade = 1;
		Make("cloud0", null);
		Make("cloud2", null);

		// the level: ground scrolls the blocs, the sol under them, the decor's generators
		var sol = Make("solCollider", null, typeof(BoxCollider), typeof(AudioSource));
		// The box's top is at y 0 (centre -0.5, height 1) and it spans x -50 to 50; ground later
		// receives it as g.sol.
		sol.transform.position = new Vector3(0, -0.5f, 0);
		sol.GetComponent<BoxCollider>().size = new Vector3(100, 1, 1);
		((sliding)sol.AddComponent(typeof(sliding))).sprite = body;
		var ombre = Make("ombre", null, typeof(ombre));
		var g = (ground)Make("ground", null).AddComponent(typeof(ground));
		s.Tground = g.transform;
		s.groundElement = g;
		g.sprite = s;
		g.obSprite = sprite;
		g.bloc = new[] { Prefab("bloc") };
		g.background = new[] { Prefab("background") };
		g.backgroundM = new[] { Prefab("mountains") };
		g.backgroundN = new[] { Prefab("nuages") };
		g.obstacles = new[] { Prefab("petiteMontagne") };
		// One obstacle at distance 1000, with one cible texture; obstacles, distObstacles and
		// cibleObstacles all have length 1, matching index for index.
		g.distObstacles = new[] { 1000 };
		g.cibleObstacles = Blanks<Texture2D>(1);
		g.cibleOb = Make("cibleOb", cibleur, typeof(Renderer));
		g.bidonFuel = Prefab("bidon");
		// Blocs and all three background layers share a tile width of 80.
		g.blocWidth = g.bkgWidth = g.bkgWidthM = g.bkgWidthN = 80;
		g.ombre = ombre.transform;
		g.flag = Make("flag", null);
		g.flagFlotte = Make("flagFlotte", null);
		g.sol = sol;
		var decor = Make("decor", null);
		s.decor = decor;
		((moneyGenerator)decor.AddComponent(typeof(moneyGenerator))).coin = Prefab("coin");
		((cloudGenerator)decor.AddComponent(typeof(cloudGenerator))).cloud = new[] { Prefab("cloud") };
		var mammoths = (mammouthGenerator)decor.AddComponent(typeof(mammouthGenerator));
		mammoths.obMammouth = Prefab("mammouth");
		mammoths.cibleur = Gui("cibleurMammouth", ui, 0.95f, 0.5f);
		Make("fleche", mammoths.cibleur.transform, typeof(GUITexture));
		var albatrosses = (albatrossGenerator)decor.AddComponent(typeof(albatrossGenerator));
		albatrosses.obAlbatross = Prefab("albatross");
		albatrosses.obAlbatrossDiamant = Prefab("albatrossDiamant");
		((snow)Make("snow", null, typeof(ParticleEmitter)).AddComponent(typeof(snow))).sprite = sprite;
		Make("soleil", null, typeof(soleil));
		// Activation runs every Awake. The roots are then moved to the top of the scene, so
		// destroying the holder removes only the empty holder.
		holder.gameObject.SetActive(true);
		foreach (Transform root in holder) root.parent = null;
		UnityEngine.Object.Destroy(holder.gameObject);
		return s;
	}
}

/// <summary>
/// The shared state is PlayerPrefs, Input and the Loop; tests write prefs before Enter, because the
/// scene reads them while it starts.
/// </summary>
public class RunTests : GameTest
{
	/// <summary>
	/// PlayerPrefs keys holding 1 once a help popup has been seen. Ready sets all of them to skip
	/// the popups, and the first test expects the help sequence to set them.
	/// </summary>
	static readonly string[] helps = { "firstTimeGlider", "firstTimeBoost", "firstTimeRebond", "firstTimeHeat" };

	/// <summary>From the boot to the title, then the level "Game" with this gear (a glider, a puppet, a sled, a booster).</summary>
	internal static SpriteScript Enter(string stuff = "cartonvolant,pingu,plateau,,petard", string type = "planeur")
	{
		Scenes.Boot();
		RunUntil(() => Application.loadedLevelName == "intro");
		PlayerPrefs.SetString("stuff", stuff);
		PlayerPrefs.SetString("type", type);
		// Stats are written only when absent, so a test can preset one, as the no-gear test does
		// with statLuge "0,0".
		foreach (string[] stat in new[] { new[] { "statPlaneur", "5,10,5,0" }, new[] { "statLuge", "5,5" }, new[] { "statPuppet", "5,0" }, new[] { "statBoost", "10,5,0" } })
			if (!PlayerPrefs.HasKey(stat[0])) PlayerPrefs.SetString(stat[0], stat[1]);
		SpriteScript s = null;
		// The hook runs Build when the level finishes loading and keeps its SpriteScript in s; the
		// two frames after LoadLevel let the scene start.
		Loop.levelLoaded = level => s = GameScene.Build();
		Application.LoadLevel("Game");
		Loop.Run(2);
		return s;
	}

	/// <summary>A run whose help was seen before, up to the ramp waiting for taps.</summary>
	static SpriteScript Ready()
	{
		foreach (string seen in helps) PlayerPrefs.SetInt(seen, 1);
		SpriteScript s = Enter();
		// Unity's Vector3 == is approximate, so this waits for the launch bar to reach its resting
		// spot, which marks the ramp ready for taps.
		RunUntil(() => s.barLaunch.transform.localPosition == new Vector3(0, 1, 7.2f));
		return s;
	}

	/// <summary>
	/// Ready, twenty taps, a wait until the penguin reaches x -12, the endRampe message, then a
	/// wait for the fly flag; tests start from a penguin in the air.
	/// </summary>
	static SpriteScript Launched()
	{
		SpriteScript s = Ready();
		Tap(20);
		RunUntil(() => s.transform.position.x >= -12);
		Trigger(s, "endRampe");
		RunUntil(() => s.fly);
		return s;
	}

	/// <summary>
	/// Each tap is one frame down and one frame up at the screen centre, so Tap(20) takes 40
	/// frames.
	/// </summary>
	static void Tap(int times)
	{
		Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		for (int i = 0; i < times; i++)
		{
			Input.SetMouseButton(0, true);
			Loop.Frame();
			Input.SetMouseButton(0, false);
			Loop.Frame();
		}
	}

	/// <summary>The finger goes down on the button (the boost, the joystick at its top) and stays.</summary>
	static void Hold(GameObject button, float up = 0)
	{
		Rect r = button.GetComponent<GUITexture>().GetScreenRect();
		// With up 0 the finger is at the centre. With up 1 it is one pixel below the top edge: for
		// a rect 100 pixels tall, centre.y + 49.
		Input.mousePosition = new Vector3(r.center.x, r.center.y + up * (r.height / 2 - 1), 0);
		Input.SetMouseButton(0, true);
	}

	// What the physics engine reports when the penguin meets a trigger of the scene or of an object.
	static void Trigger(SpriteScript s, string name) { s.SendMessage("OnTriggerEnter", GameObject.Find(name).GetComponent<Collider>()); }
	static void Hit(SpriteScript s, GameObject thing, string collider)
	{
		// When the collider name equals the object's own name, that object's collider is used;
		// otherwise it is a child path such as "snowmanObject/snowman".
		s.SendMessage("OnTriggerEnter", (thing.name == collider ? thing.transform : thing.transform.Find(collider)).GetComponent<Collider>());
	}

	/// <summary>The physics engine's contact with the ground: the collision message, and the body stopped at the surface.</summary>
	static void Ground(SpriteScript s, string message)
	{
		var body = s.GetComponent<Rigidbody>();
		// relativeVelocity is the negated body velocity, as when a moving body hits still ground.
		// The vertical and z velocity are then zeroed before the message, so the handler sees a
		// body stopped at the surface.
		var contact = new Collision { collider = GameObject.Find("solCollider").GetComponent<Collider>(), relativeVelocity = -body.velocity };
		body.velocity = new Vector3(body.velocity.x, 0, 0);
		s.SendMessage(message, contact);
	}

	/// <summary>An object of the level, named as ground and the generators name theirs.</summary>
	static GameObject Spawn(string prefab)
	{
		var go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Game/" + prefab));
		// Instantiate names copies with "(Clone)"; renaming to the prefab name lets handlers that
		// check names treat the copy like a level object.
		go.name = prefab;
		return go;
	}

	/// <summary>
	/// Passes only when no logged message contains "Exception".
	/// </summary>
	static void NoException() { Assert.DoesNotContain(Debug.messages, m => m.Contains("Exception")); }

	/// <summary>
	/// With 50 on both ramp powers, the expected launchPower works out to 1 + 0.2 + 2 = 3.2, and
	/// 1234 money is shown with a thousands separator.
	/// </summary>
	[Fact]
	public void StartBuildsThePenguinAndShowsTheHelpBeforeTheRun()
	{
		PlayerPrefs.SetFloat("powerRampeLeft", 50);
		PlayerPrefs.SetFloat("powerRampeRight", 50);
		PlayerPrefs.SetFloat("fuelQuantity", 40);
		PlayerPrefs.SetInt("money", 1234);
		SpriteScript s = Enter();
		Assert.Equal("planeur", s.flyType);
		foreach (string gear in new[] { "Plane", "slider", "missile" }) Assert.Equal(s.spritePivot.transform, GameObject.Find(gear).transform.parent);
		Assert.Equal(10f, s.leftPillar.transform.position.y, 3);
		Assert.Equal(1.5f, s.tremplin.transform.localScale.y, 3);
		Assert.Equal(1 + 5f / 10 / 2.5f + 0.5f * 4, s.launchPower, 3);
		Assert.Equal("1,234", GameObject.Find("moneyText").GetComponent<GUIText>().text);
		Assert.NotEqual("", GameObject.Find("tips").GetComponent<GUIText>().text);
		Assert.NotEqual("", s.missionSystemScript.blocs[0].transform.Find("descr").GetComponent<GUIText>().text);
		var help = ((parameterManager)GameObject.Find("parameterManager").GetComponent(typeof(parameterManager))).getShopData("help");
		// The popups come in this order. Each round waits for the close button, lets 30 frames
		// pass, compares the text with the shop's help entry, closes it, then waits until the
		// popup is gone or shows the next text.
		foreach (string type in new[] { "glider", "boost0", "boost1", "rebond", "boost2" })
		{
			RunUntil(() => GameObject.Find("btClose") != null);
			Loop.Run(30);
			Assert.Equal(help[type], GameObject.Find("popHelp/text").GetComponent<GUIText>().text);
			Click(GameObject.Find("btClose"));
			RunUntil(() => GameObject.Find("btClose") == null || GameObject.Find("popHelp/text").GetComponent<GUIText>().text != (string)help[type]);
		}
		RunUntil(() => s.barLaunch.transform.localPosition == new Vector3(0, 1, 7.2f));
		foreach (string seen in helps) Assert.Equal(1, PlayerPrefs.GetInt(seen));
		NoException();
	}

	/// <summary>
	/// Twenty taps are expected to give speed 5. The launch velocity is 5 * (1 + 0.04) * 1.2 =
	/// 6.24.
	/// </summary>
	[Fact]
	public void TapsBuildTheSpeedOnTheRampAndTheEndOfTheRampLaunches()
	{
		SpriteScript s = Ready();
		Tap(20);
		Assert.Equal(5f, s.speed, 3);
		Assert.Null(GameObject.Find("finger"));
		RunUntil(() => s.transform.position.x >= -12);
		Assert.Null(s.pingu.transform.parent);
		Trigger(s, "endRampe");
		Assert.Equal(5f * (1 + 1.2f / 10 / 3) * 1.2f, s.GetComponent<Rigidbody>().velocity.x, 3);
		RunUntil(() => s.fly);
		Assert.False(s.btJump.GetComponent<GUITexture>().enabled);
		NoException();
	}

	/// <summary>
	/// With powerRampeRight 100 and the jump button clicked, the expected launch is 5 * (1 + 1/6) *
	/// (1 + 0.2 + 4), about 30.33.
	/// </summary>
	[Fact]
	public void TheJumpButtonMakesTheLaunchUseTheRampPower()
	{
		PlayerPrefs.SetFloat("powerRampeRight", 100);
		SpriteScript s = Ready();
		Tap(20);
		RunUntil(() => s.transform.position.x >= -20);
		Trigger(s, "jumper");
		Click(s.btJump);
		Assert.False(s.btJump.GetComponent<GUITexture>().enabled);
		Assert.True(s.FXJump.GetComponent<GUITexture>().enabled);
		RunUntil(() => s.transform.position.x >= -12);
		Trigger(s, "endRampe");
		Assert.Equal(5f * (1 + 5f / 10 / 3) * (1 + 5f / 10 / 2.5f + 4), s.GetComponent<Rigidbody>().velocity.x, 3);
		NoException();
	}

	/// <summary>
	/// Fifty held frames are expected to add 0.15 speed each (7.5 in all) and burn 0.1 fuel each,
	/// so fuel goes from 10 to 5 and the gauge scale to 0.05.
	/// </summary>
	[Fact]
	public void TheBoostBurnsFuelTheTiltPitchesAndTheGroundScrollsTheLevel()
	{
		PlayerPrefs.SetFloat("fuelQuantity", 150);
		SpriteScript s = Launched();
		RunUntil(() => s.transform.position.x >= 15);
		float speed = s.speed, distance = s.groundElement.distanceTravelled;
		Transform bloc = GameObject.Find("cBloc").transform;
		float blocX = bloc.position.x;
		Hold(s.btBoost);
		Loop.Run(50);
		Input.SetMouseButton(0, false);
		Loop.Run(5);
		Assert.Equal(speed + 50 * 0.15f, s.speed, 2);
		Assert.Equal(10 - 50 * (1.1f - 1), s.fuelQuantity, 2);
		Assert.Equal(s.fuelQuantity / 100, s.jaugeBooster.transform.localScale.x, 3);
		// A tilt of -1 on the accelerometer's x is expected to pitch the nose up, to between 20
		// and 90 degrees.
		Input.acceleration = new Vector3(-1, 0, 0);
		Loop.Run(10);
		Assert.InRange(s.transform.eulerAngles.z, 20, 90);
		Assert.True(s.groundElement.distanceTravelled > distance);
		Assert.True(bloc.position.x < blocX);
		Assert.Equal(Mathf.Round(s.groundElement.distanceTravelled) + " M", s.distText.text);
		// The speed text is the velocity magnitude times 3, rounded: 10 units per second reads "30
		// km/h".
		Assert.Equal(Mathf.Round(s.GetComponent<Rigidbody>().velocity.magnitude * 3) + " km/h", s.speedText.text);
		Assert.Equal(Mathf.Round(s.transform.position.y).ToString(), s.altText.text);
		Assert.Contains(s.decor.transform.Cast<Transform>(), t => t.name == "coin");
		NoException();
	}

	/// <summary>
	/// Of the three requests (1, 2, 0), only the last is expected to win: after 250 frames with
	/// crossfade speed 1, source0 is at 0.6 and the others are silent.
	/// </summary>
	[Fact]
	public void TheMusicCrossFadesToTheLastTrackTheSpeedAsksFor()
	{
		Ready();
		var player = GameObject.Find("MusicPlayer");
		foreach (int id in new[] { 1, 2, 0 }) player.SendMessage("changeMusic", id);
		Loop.Run(250);
		Assert.Equal(new[] { 0.6f, 0, 0 }, new[] { 0, 1, 2 }.Select(i => GameObject.Find("MusicPlayer/source" + i).GetComponent<AudioSource>().volume));
		NoException();
	}

	/// <summary>
	/// With accelero set to 1, the untouched penguin is expected to pitch nose down (270 to 360).
	/// Holding the joystick's top brings it to 10 to 90 degrees.
	/// </summary>
	[Fact]
	public void WithTiltOffTheJoystickPitchesThePenguin()
	{
		PlayerPrefs.SetInt("accelero", 1);
		SpriteScript s = Launched();
		RunUntil(() => s.obJoystick.activeSelf && s.transform.position.x >= 15);
		Loop.Run(10);
		Assert.InRange(s.transform.eulerAngles.z, 270, 360);
		Hold(s.obJoystick, 1);
		Loop.Run(30);
		Assert.InRange(s.transform.eulerAngles.z, 10, 90);
		NoException();
	}

	/// <summary>
	/// Money goes 100, then 101 after the coin, then 151 after the fuel can, which also sets fuel
	/// to 20; after the albatross and mammoth hits and 60 frames, the saved money is 151 + 30 + 50
	/// = 231.
	/// </summary>
	[Fact]
	public void PickupsChangeMoneyFuelAndDiamondsAndTheMissionsHearOfThem()
	{
		PlayerPrefs.SetInt("money", 100);
		SpriteScript s = Launched();
		Hit(s, s.decor.transform.Cast<Transform>().First(t => t.name == "coin").gameObject, "coin");
		Assert.Equal(101, s.money);
		Assert.Equal(1, PlayerPrefs.GetInt("mission_piece_1"));
		Hit(s, Spawn("bidon"), "bidon");
		Assert.Equal(20f, s.fuelQuantity);
		Assert.Equal(1, PlayerPrefs.GetInt("mission_bidon_1"));
		Assert.Equal(101 + 50, s.money);
		Hit(s, Spawn("albatrossDiamant"), "colliderDiamant");
		Hit(s, Spawn("albatross"), "colliderCarte");
		Hit(s, Spawn("albatross"), "colliderAlbatross");
		GameObject mammoth = Spawn("mammouth");
		Hit(s, mammoth, "colliderBallon");
		Assert.NotNull(mammoth.GetComponent<Rigidbody>());
		Loop.Run(60);
		Assert.Equal(10, PlayerPrefs.GetInt("diamond"));
		Assert.Equal(2, s.nbSpinCard);
		Assert.Equal(151 + 30 + 50, PlayerPrefs.GetInt("money"));
		Assert.Equal(1, PlayerPrefs.GetInt("nbMissionDone"));
		Assert.Null(GameObject.Find("coin2D(Clone)"));
		NoException();
	}

	[Fact]
	public void LandingSlidesAndTheStopOnTheGroundHandsOverToTheEndOfTheRun()
	{
		SpriteScript s = Launched();
		// Waits at most 2000 frames for the penguin to come down to y 0.26, where the landing
		// leaves it resting.
		RunUntil(() => s.transform.position.y <= 0.26f, 2000);
		Ground(s, "OnCollisionEnter");
		Assert.Equal("none", s.flyType);
		Assert.Equal(0.26f, s.transform.position.y, 3);
		Assert.NotNull(GameObject.Find("pouf"));
		float landedAt = s.groundElement.distanceTravelled;
		// Contact is re-sent every frame, for up to 2000 frames, until the penguin is marked dead.
		for (int i = 0; i < 2000 && !s.dead; i++)
		{
			Ground(s, "OnCollisionStay");
			Loop.Frame();
		}
		Assert.True(s.dead);
		Assert.True(s.groundElement.distanceTravelled > landedAt);
		RunUntil(() => PlayerPrefs.GetInt("playedSession") == 1);
		// The saved best distance is the rounded distance travelled, and the cumulative distance
		// is expected to match it.
		Assert.Equal((int)Mathf.Round(s.groundElement.distanceTravelled), PlayerPrefs.GetInt("maxDistance"));
		Assert.Equal(PlayerPrefs.GetInt("maxDistance"), PlayerPrefs.GetInt("cumuleDistance"));
		RunUntil(() => GameObject.Find("scoreBoard(Clone)") != null);
		NoException();
	}

	[Fact]
	public void PastTheLastIceThePenguinFallsInTheWaterAndTheFlightEnds()
	{
		PlayerPrefs.SetFloat("fuelQuantity", 150);
		SpriteScript s = Launched();
		s.groundElement.distanceTravelled = 3600; // the flight is far: past the last ice (3450 m), ground takes the sol away
		Hold(s.btBoost);
		RunUntil(() => s.dead, 3000);
		Assert.NotNull(GameObject.Find("plouf(Clone)"));
		// A fall in the water is expected to leave the penguin at y 1.
		Assert.Equal(1f, s.transform.position.y, 3);
		RunUntil(() => PlayerPrefs.GetInt("playedSession") == 1);
		NoException();
	}

	/// <summary>
	/// The first hit, above speed 15, breaks the snowman and costs a third of the speed (18 becomes
	/// 12); the second snowman is expected to stop the penguin dead and stay whole.
	/// </summary>
	[Fact]
	public void AFastHitBreaksASnowmanAndASlowOneStopsThePenguin()
	{
		PlayerPrefs.SetFloat("fuelQuantity", 150);
		SpriteScript s = Launched();
		Hold(s.btBoost);
		RunUntil(() => s.speed > 15);
		Input.SetMouseButton(0, false);
		float speed = s.speed;
		GameObject[] snowmen = { Spawn("bloc"), Spawn("bloc") };
		Hit(s, snowmen[0], "snowmanObject/snowman");
		Assert.Equal("deadSnowman", snowmen[0].transform.GetChild(0).name);
		Assert.Equal(speed - speed / 3, s.speed, 3);
		Hit(s, snowmen[1], "snowmanObject/snowman");
		Assert.Equal("snowmanObject", snowmen[1].transform.GetChild(0).name);
		Assert.Equal(0f, s.speed);
		Loop.Frame();
		// One frame later the broken snowman's collider is gone, so it can't be hit twice.
		Assert.Null(snowmen[0].transform.Find("deadSnowman/snowman").GetComponent<Collider>());
		Assert.Equal(1, PlayerPrefs.GetInt("destruction1"));
		NoException();
	}

	/// <summary>
	/// No gear and statLuge "0,0" are expected to give flyType "nothing", no fuel, and a boost
	/// button moved to y 1000, off screen. Because Ready isn't used, the help keys sum to 0.
	/// </summary>
	[Fact]
	public void WithoutGearThePenguinFliesAsNothingWithoutBoost()
	{
		PlayerPrefs.SetString("statLuge", "0,0");
		SpriteScript s = Enter(",,,,", "");
		RunUntil(() => s.barLaunch.transform.localPosition == new Vector3(0, 1, 7.2f));
		Assert.Equal("nothing", s.flyType);
		Assert.Null(GameObject.Find("Plane"));
		Assert.Equal(1000f, s.btBoost.transform.position.y);
		Assert.Equal(0f, s.fuelQuantity);
		Assert.Equal(0, helps.Sum(PlayerPrefs.GetInt));
		NoException();
	}
}
