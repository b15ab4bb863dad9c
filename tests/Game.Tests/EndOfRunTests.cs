/*
 * Drives whole runs in the "Game" scene without real input. It boots to intro, writes a returning
 * player's saved values, then builds the scene's objects by hand each time "Game" loads, through
 * Loop.levelLoaded. Launch, death and the score board are reached by calling SpriteScript's
 * coroutines and moving the body directly. Tests then wait on saved values, object names or flags
 * rather than fixed times. The fields sprite and level are reassigned on every build, so after a
 * reload they point at the new scene. The field loads counts the levels loaded since the "Game"
 * load that Run requests.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The end of a run in the "Game" scene: death and revive, spin wheel, score board and records, endings, pause.</summary>
public class EndOfRunTests : GameTest
{
	/// <summary>
	/// Replaced by BuildGame on each "Game" load; tests that reload read the new instance.
	/// </summary>
	private SpriteScript sprite;
	private ground level;
	/// <summary>
	/// Counts only loads after the handler is set in Run: the first "Game" load makes it 1, so 2
	/// means the next level has loaded.
	/// </summary>
	private int loads;

	// A player who has played before, with the default gear.
	private void Player(int revival, int diamond, int spinTicket, string puppet)
	{
		// Marking every help as seen keeps tutorial popups from opening during the run.
		foreach (string help in new[] { "firstTimeGlider", "firstTimeBoost", "firstTimeRebond" }) PlayerPrefs.SetInt(help, 1);
		PlayerPrefs.SetInt("playFirstTime", 1);
		PlayerPrefs.SetString("stuff", ",,,,");
		PlayerPrefs.SetString("statPlaneur", "0,0,0,0");
		PlayerPrefs.SetString("statLuge", "0,0");
		PlayerPrefs.SetString("statPuppet", puppet);
		PlayerPrefs.SetString("statBoost", "0,0,0");
		PlayerPrefs.SetInt("revival", revival);
		PlayerPrefs.SetInt("diamond", diamond);
		PlayerPrefs.SetInt("spinTicket", spinTicket);
	}

	// Boot, then the "Game" scene (built again each time the level loads), its Start, and the run started as missionSystem
	// starts it (startAnimation).
	private void Run(int revival = 0, int diamond = 0, int spinTicket = 0, string puppet = "0,0")
	{
		Scenes.Boot();
		RunUntil(() => Application.loadedLevelName == "intro");
		Player(revival, diamond, spinTicket, puppet);
		// Set after intro is reached, so the boot's own loads are not counted.
		Loop.levelLoaded = l => { loads++; if (l == "Game") BuildGame(); };
		Application.LoadLevel("Game");
		Loop.Run(2);
		StartRun();
	}
	private void StartRun()
	{
		// Started as a coroutine on the sprite itself, so it runs with the object's frames; 2.5 s
		// leaves the start sequence time to finish.
		sprite.StartCoroutine(sprite.startAnimation());
		Loop.RunSeconds(2.5f);
	}
	// The penguin leaves the ramp (the trigger "endRampe", delivered as the physics engine would) and flies.
	private void Launch()
	{
		// A plain collider named like the scene's ramp end; the sprite reacts to the name it
		// receives.
		var endRampe = new GameObject("endRampe").AddComponent<BoxCollider>();
		endRampe.transform.position = new Vector3(0, -50, 0);
		sprite.StartCoroutine(sprite.OnTriggerEnter(endRampe));
		RunUntil(() => sprite.fly);
	}
	// The run ends: a crash, as the collisions and the water end it.
	private void Die()
	{
		sprite.StartCoroutine(sprite.die());
	}

	private static GameObject Ui(string name, float x, float y, Transform parent = null)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		go.transform.localScale = new Vector3(0.08f, 0.08f, 1);
		go.AddComponent<GUITexture>();
		return go;
	}
	private static GameObject Obj(string name, params Type[] types) { return new GameObject(name, types); }
	// A component whose Awake reads its fields: added while the object is inactive, as a scene loads it.
	private static T Comp<T>(GameObject go, Action<T> init) where T : Component
	{
		// While the object is inactive, Awake waits until SetActive(true), so init's field values
		// are already in place when Awake reads them.
		go.SetActive(false);
		T c = go.AddComponent<T>();
		init(c);
		go.SetActive(true);
		return c;
	}
	private static GUIText Text(string name, Transform parent = null)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		return go.AddComponent<GUIText>();
	}

	/// <summary>The "Game" scene's objects that SpriteScript and the end of the run find by name or read through fields.</summary>
	private void BuildGame()
	{
		// The fade starts fully transparent.
		new GameObject("fade").AddComponent<GUITexture>().color = new Color(0, 0, 0, 0);
		GameObject.Find("fade").AddComponent(typeof(fade));
		Obj("MusicPlayer", typeof(AudioListener));
		Obj("CameraUI");
		Obj("scrambleCamera");
		Obj("speedEffect");
		Obj("aiguilleUI");
		Obj("blocUI");
		Obj("altimetre");
		Obj("warningAltitude", typeof(GUITexture), typeof(warningAltitude));
		Obj("cloud0");
		Obj("cloud2");
		Obj("coinTotal");
		Obj("cBloc");
		Obj("ombre");
		Obj("missileGFX");
		Comp<UIcoinEffect>(Ui("coin", 0.1f, 0.95f), c => { });
		Text("moneyText");
		GameObject spinBloc = Obj("blocSpin");
		spinBloc.transform.position = new Vector3(0, -0.28f, 0);
		Ui("bt_spin", 0.5f, 0, spinBloc.transform);
		Text("nbSpin", spinBloc.transform);

		// Added in one call so the Rigidbody, AudioSource and ConstantForce exist before any later
		// component looks them up.
		GameObject spriteOb = Obj("Sprite", typeof(Rigidbody), typeof(AudioSource), typeof(ConstantForce));
		spriteOb.transform.position = new Vector3(-20, 30, 0);
		spriteOb.GetComponent<Rigidbody>().isKinematic = true; // the tests move the body by hand: the physics step leaves it alone
		GameObject pivotSprite = Obj("SpritePivot");
		pivotSprite.transform.parent = spriteOb.transform;
		var sol = Obj("solCollider", typeof(AudioSource), typeof(BoxCollider));
		sol.transform.position = new Vector3(-40, -100, 0);
		Comp<sliding>(sol, s => s.sprite = spriteOb.GetComponent<Rigidbody>());
		var decor = Obj("decor", typeof(ParticleEmitter));
		Comp<snow>(decor, s => s.sprite = spriteOb);
		// Disabled at creation so ground's own update does not run; tests write distanceTravelled
		// directly.
		level = Comp<ground>(Obj("ground"), g => g.enabled = false);

		var cam = Obj("Main Camera", typeof(Camera));
		cam.tag = "MainCamera";
		cam.GetComponent<Camera>().orthographic = true;
		Comp<SmoothFollow>(cam, f =>
		{
			f.target = spriteOb.transform;
			f.speedFX = Obj("speedFX");
			f.overSpeedEffect = Obj("overSpeedEffect");
			f.fx1 = f.fx2 = f.fx3 = Obj("fx", typeof(Renderer), typeof(speedLine));
		});

		GameObject pauseBloc = Obj("blocPause");
		GameObject popupRevive = Obj("popupRevive"), popupNoHeart = Obj("popupReviveNoHeart"), popupIAP = Obj("popupReviveIAP");
		// All three offers start at x -10, off the screen, so Click's on-screen check fails until
		// the code moves one into view.
		foreach (GameObject p in new[] { popupRevive, popupNoHeart, popupIAP }) p.transform.position = new Vector3(-10, 0.5f, 0);
		var missionOb = Obj("missionSystem");
		var missions = Comp<missionSystem>(missionOb, m =>
		{
			m.enabled = false; // its Start (tips and missions before the run) is the run's part
			m.bulleChallenge = Obj("bulleChallenge");
			m.btOpen = Ui("btMissionOpen", 0.9f, 0.3f);
		});
		// missionSystem is built first because the sprite's init stores it; missions.main is set
		// afterwards, once the sprite exists.
		sprite = Comp<SpriteScript>(spriteOb, s =>
		{
			s.obJoystick = Obj("joystick");
			s.HEART = Ui("heartRevive", 0.5f, 0.5f);
			s.HEART.GetComponent<GUITexture>().enabled = false;
			s.missionSystem = missionOb;
			s.missionSystemScript = missions;
			s.btMission = Ui("btMission", 0.95f, 0.5f);
			s.btPause = Ui("bt_pause", 0.05f, 0.85f, pauseBloc.transform);
			s.btJump = Ui("bt_jump", 0.9f, 0.1f);
			s.FXJump = Ui("FXJump", 0.9f, 0.1f);
			s.btBoost = Ui("btBoost", 0.8f, 0.1f);
			s.btPlus = Ui("btPlus", 0.3f, 0.95f);
			s.btPlusDiamond = Ui("btPlusDiamond", 0.4f, 0.95f);
			s.gfxPlusMoney = Ui("gfxPlusMoney", 0.3f, 0.95f).GetComponent<GUITexture>();
			s.gfxPlusDiamond = Ui("gfxPlusDiamond", 0.4f, 0.95f).GetComponent<GUITexture>();
			foreach (string n in new[] { "blocDistance", "objectCibleur", "blocPropeller", "blocBoost", "blocHeat", "barLaunch", "jaugeBooster", "leftPillar", "rightPillar", "tremplin", "pilierSpin" })
				typeof(SpriteScript).GetField(n).SetValue(s, Obj(n));
			s.gfxPuppet = Obj("gfxPuppet", typeof(Renderer));
			s.materialFondHeat = Obj("fondHeat", typeof(Renderer));
			s.aiguilleHeat = Obj("aiguilleHeat");
			s.spritePivot = pivotSprite;
			s.groundElement = level;
			s.decor = decor;
			s.pivot = Obj("pivot").transform;
			s.spriteFixation = Obj("spriteFixation").transform;
			s.diamondText = Text("diamondText").gameObject;
			s.txtTapote = Text("txtTapote").gameObject;
			s.soundTab = new AudioClip[20];
			s.speedText = Text("speedText");
			s.altText = Text("altText");
			s.distText = Text("distText");
			s.popupRevive = popupRevive;
			s.btYesRevive = Ui("btYesRevive", -0.1f, -0.15f, popupRevive.transform);
			s.btNoRevive = Ui("btNoRevive", 0.1f, -0.15f, popupRevive.transform);
			s.reviveNb = Text("reviveNb", popupRevive.transform);
			s.popupReviveNoHeart = popupNoHeart;
			s.btYesReviveNoHeart = Ui("btYesReviveNoHeart", -0.1f, -0.15f, popupNoHeart.transform);
			s.btNoReviveNoHeart = Ui("btNoReviveNoHeart", 0.1f, -0.15f, popupNoHeart.transform);
			s.priceRevive = Text("priceRevive", popupNoHeart.transform);
			s.popupReviveIAP = popupIAP;
			s.btYesReviveIAP = Ui("btYesReviveIAP", -0.1f, -0.15f, popupIAP.transform);
			s.btNoReviveIAP = Ui("btNoReviveIAP", 0.1f, -0.15f, popupIAP.transform);
			s.priceReviveIAP = Text("priceReviveIAP", popupIAP.transform);
		});
		missions.main = sprite;
	}

	private static void NoException()
	{
		// A test fails on any logged line containing "Exception", and the whole log is printed
		// with the failure.
		var thrown = Debug.messages.FindAll(m => m.Contains("Exception"));
		Assert.True(thrown.Count == 0, string.Join("\n", Debug.messages));
	}

	private static GameObject Find(string name) { return GameObject.Find(name); }
	/// <summary>
	/// Looked up on each use, so it reads whichever parameterManager object currently has that
	/// name.
	/// </summary>
	private static parameterManager Params { get { return (parameterManager)Find("parameterManager").GetComponent(typeof(parameterManager)); } }

	// The heart comes up after the death; a click on it opens the revive offer that the player's cards and diamonds allow.
	private void ClickHeart()
	{
		Die();
		// HEART is created disabled in BuildGame, so this waits for the death to show it.
		RunUntil(() => sprite.HEART.GetComponent<GUITexture>().enabled);
		Click(sprite.HEART);
		Loop.Run(2);
	}

	[Fact]
	public void ReviveCardRelaunchesThePenguin()
	{
		Run(revival: 1);
		Launch();
		ClickHeart();
		// One revival card is shown as "x1".
		Assert.Equal("x1", sprite.reviveNb.text);
		sprite.withBooster = true; // a booster with half its tank left
		sprite.fuelQuantity = 50;
		Click(sprite.btYesRevive);
		RunUntil(() => !sprite.dead);
		// The card is spent: 1 becomes 0.
		Assert.Equal(0, PlayerPrefs.GetInt("revival"));
		Assert.True(sprite.fly);
		Assert.Equal(100f, sprite.fuelQuantity); // the revive adds half a tank, up to a full one
		Assert.Contains("Analytics: revive_used", Debug.messages);
		NoException();
	}

	[Fact]
	public void ReviveWithDiamondsPaysThePrice()
	{
		Run(diamond: 5);
		Launch();
		ClickHeart();
		// With five diamonds and no card, the diamond offer opens priced at 2.
		Assert.Equal("2x", sprite.priceRevive.text);
		// The offer moved from x -10 to the middle of the screen.
		Assert.Equal(0.5f, sprite.popupReviveNoHeart.transform.position.x);
		Click(sprite.btYesReviveNoHeart);
		RunUntil(() => !sprite.dead);
		// 5 − 2 = 3, and the on-screen counter shows the same value.
		Assert.Equal(3, PlayerPrefs.GetInt("diamond"));
		Assert.Equal("3", sprite.diamondText.GetComponent<GUIText>().text);
		NoException();
	}

	[Fact]
	public void DiamondPackIsNotPaidSoTheRunEnds()
	{
		// One diamond is below the price of 2, so the purchase offer opens instead.
		Run(diamond: 1);
		Launch();
		ClickHeart();
		Click(sprite.btYesReviveIAP);
		string failed = Params.textIAP2;
		// The null-conditional makes the condition false, not a crash, while the popup does not
		// exist yet.
		RunUntil(() => Find("popup/texte_popup_T")?.GetComponent<GUIText>().text == failed);
		Assert.Equal("purchaseProduct diamond_pack_5", GoogleIAB.requests[GoogleIAB.requests.Count - 1]);
		// Time stays stopped while the failure message is open.
		Assert.Equal(0f, Time.timeScale);
		Click(Find("btCloseInfo"));
		Loop.RunSeconds(0.3f);
		Click(sprite.btNoReviveIAP);
		RunUntil(() => Find("scoreBoard(Clone)") != null);
		Assert.True(sprite.dead);
		// A refused offer leaves the balance at its starting 1.
		Assert.Equal(1, PlayerPrefs.GetInt("diamond"));
		NoException();
	}

	[Fact]
	public void PaidDiamondPackRevives()
	{
		// A static flag: the finally block puts it back so later tests see unpaid answers.
		GoogleIAB.testAnswersPaid = true;
		try
		{
			Run(diamond: 1);
			Launch();
			ClickHeart();
			Click(sprite.btYesReviveIAP);
			string bought = Params.textIAP3;
			RunUntil(() => Find("popup/texte_popup_T")?.GetComponent<GUIText>().text == bought);
			Click(Find("btCloseInfo"));
			RunUntil(() => !sprite.dead);
			// Start at 1, add the purchase credit, then subtract the revive price of 2 that the
			// five-diamond test also takes.
			Assert.Equal(1 + 10 - 2, PlayerPrefs.GetInt("diamond"));
			Assert.Equal(1, PlayerPrefs.GetInt("somethingBuy"));
			NoException();
		}
		finally { GoogleIAB.testAnswersPaid = false; }
	}

	[Theory]
	[InlineData(13)] // the draws on which the wheel stops on the small bag of coins
	[InlineData(86)] // the same small win with the diamond on the wheel: the win's rank picks the item, not its place
	public void SpinWheelPaysThenShowsTheScoreBoard(int seed)
	{
		Run(spinTicket: 1);
		Launch();
		// Seeded after Launch and just before the death, so the wheel's draws depend only on this
		// seed; otherwise the constructor's seed of 1 would apply.
		UnityEngine.Random.InitState(seed);
		Die();
		RunUntil(() => Find("spin(Clone)") != null, 300);
		Loop.RunSeconds(1f);
		Click(Find("bt_spin"));
		// The wheel's spin and payout take longer than the default wait, hence 2000 frames.
		RunUntil(() => Find("scoreBoard(Clone)") != null, 2000);
		var wheel = (spin)Find("spin(Clone)").GetComponent(typeof(spin));
		Assert.Equal(0, PlayerPrefs.GetInt("spinTicket"));
		Assert.Equal(Params.textSpinLittleGold, wheel.textWin.text);
		Assert.Equal(100, PlayerPrefs.GetInt("money"));
		NoException();
	}

	[Fact]
	public void ScoreBoardPaysTheGainsAndWritesTheRecords()
	{
		Run();
		Launch();
		// a flight of a second at 60 m and 150 km/h, 1200 m far, two targets destroyed, that ends in the sea
		level.distanceTravelled = 1200;
		sprite.transform.position = new Vector3(-20, 60, 0);
		sprite.GetComponent<Rigidbody>().velocity = new Vector3(50, 0, 0);
		// Indices 0 and 3 mark two destroyed targets, which gives the 20 coins and maxDestruction
		// 2.
		sprite.setArDestruction(0);
		sprite.setArDestruction(3);
		Loop.RunSeconds(1.2f);
		// y -1 is below the surface, which sends the run into the water.
		sprite.transform.position = new Vector3(-20, -1, 0);
		Loop.Run(2);
		sprite.transform.position = new Vector3(-20, 1, 0); // back up at the surface, where it sinks (dieInWater)
		RunUntil(() => Find("scoreBoard(Clone)") != null, 300);
		// The gains are counted up over time; this counter is written once the board has finished.
		RunUntil(() => PlayerPrefs.GetInt("nbLaunchDoubleCoin") == 1, 2000);
		// 0.1 by metre, 1 by km/h, 0.2 by metre of altitude, 2 by second, 10 by destroyed target
		Assert.Equal(120 + 150 + 12 + 2 + 20, PlayerPrefs.GetInt("money"));
		// 1200 m × 0.1 = 120, shown as the distance line's gain.
		Assert.Equal("+120", Find("scoreBoard(Clone)/blocDistance/gain").GetComponent<GUIText>().text);
		Assert.Equal(1200, PlayerPrefs.GetInt("cumuleDistance"));
		Assert.Equal(1200, PlayerPrefs.GetInt("localHighScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("nbLaunchPingu"));
		// Read in the order the names are listed: distance, altitude, flight time, speed,
		// destruction.
		Assert.Equal(new[] { 1200, 60, 1, 150, 2 }, Array.ConvertAll(new[] { "maxDistance", "maxAltitude", "maxVol", "maxVitesse", "maxDestruction" }, PlayerPrefs.GetInt));
		Assert.False(Find("bt_video").GetComponent<GUITexture>().enabled); // no video to double the gains
		NoException();
	}

	[Theory]
	[InlineData("btHome", "newMap")]
	[InlineData("bt_replay", "Game")]
	[InlineData("bt_menu", "intro")]
	public void ScoreBoardButtonsLoadTheirLevel(string button, string levelName)
	{
		Run();
		Launch();
		Die();
		// The button must also have come up below y 0.3 before a click can reach it.
		RunUntil(() => PlayerPrefs.GetInt("nbLaunchPingu") == 1 && Find(button).transform.position.y < 0.3f, 2000);
		Loop.RunSeconds(1f);
		Click(Find(button));
		// loads == 2 is needed for bt_replay, whose level has the same name as the current one.
		RunUntil(() => loads == 2 && Application.loadedLevelName == levelName);
		NoException();
	}

	[Fact]
	public void FifthSessionLendsTheBestGearForOneRun()
	{
		Run();
		// Written after Run's start but before this run's death, which is the point where the
		// session count is read.
		PlayerPrefs.SetInt("playedSession", 5);
		Launch();
		Die();
		RunUntil(() => Find("popup/texte_popup_T")?.GetComponent<GUIText>().text.Contains("rented") == true, 500);
		Assert.Equal(1, PlayerPrefs.GetInt("equipmentRent"));
		// The player's own gear from Player() is saved aside before the lent gear replaces it.
		Assert.Equal(",,,,", PlayerPrefs.GetString("saved_stuff"));
		Assert.Equal("0,0,0,0", PlayerPrefs.GetString("saved_statPlaneur"));
		Click(Find("btYes"));
		RunUntil(() => loads == 2);
		// The lent gear is in place for the next run.
		Assert.NotEqual(",,,,", PlayerPrefs.GetString("stuff"));
		// The reload rebuilt the scene through the handler; this run starts without Launch and
		// ends at once.
		Loop.Run(2);
		StartRun();
		Die();
		RunUntil(() => Find("popup/texte_popup_T")?.GetComponent<GUIText>().text.Contains("goes back") == true, 500);
		// After the lent run the gear returns to the saved values and the counters move on to 2
		// and 6.
		Assert.Equal(2, PlayerPrefs.GetInt("equipmentRent"));
		Assert.Equal(6, PlayerPrefs.GetInt("playedSession"));
		Assert.Equal(",,,,", PlayerPrefs.GetString("stuff"));
		Assert.Equal("0,0,0,0", PlayerPrefs.GetString("statPlaneur"));
		NoException();
	}

	[Theory]
	[InlineData("distance", "endDistance", "end4")]
	[InlineData("atlantide", "endAtlantide", "end1")]
	[InlineData("earth", "endEarth", "end2")]
	[InlineData("destruction", "endDestruction", "end3")]
	public void EndingShowsItsStoryThenTheScoreBoard(string ending, string key, string story)
	{
		Run(puppet: "100,0");
		Launch();
		switch (ending)
		{
			case "distance": // past 8500 m
				level.distanceTravelled = 9000;
				break;
			case "atlantide": // into the sea and down to its floor
				sprite.transform.position = new Vector3(-20, -70, 0);
				break;
			case "earth": // nose first into the ground, hard
				sprite.transform.eulerAngles = new Vector3(0, 0, 270);
				// The collision is built by hand and passed in as the physics engine would, with a
				// downward speed of 100.
				sprite.OnCollisionEnter(new Collision { collider = Find("solCollider").GetComponent<Collider>(), relativeVelocity = new Vector3(0, -100, 0) });
				break;
			case "destruction": // through the great iceberg, fast, with the explosive puppet
				sprite.speed = 80;
				PlayerPrefs.SetInt("destruction5", 1); // its achievement was won before (achievements are not this test's)
				var iceberg = new GameObject("grandIceberg");
				// Placed 2 units ahead on x so the flying sprite meets it.
				iceberg.transform.position = sprite.transform.position + new Vector3(2, 0, 0);
				var obstacle = new GameObject("obstacle", typeof(BoxCollider), typeof(SimpleFracture));
				obstacle.transform.parent = iceberg.transform;
				obstacle.transform.localPosition = Vector3.zero;
				break;
		}
		// Each ending's story object appears first, under its own name.
		RunUntil(() => Find(story + "(Clone)") != null, 300);
		// The ending is recorded as seen under its key.
		Assert.Equal(1, PlayerPrefs.GetInt(key));
		RunUntil(() => Find("scoreBoard(Clone)") != null, 500);
		Assert.Null(Find(story + "(Clone)"));
		// After an ending the revive heart is not offered.
		Assert.False(sprite.HEART.GetComponent<GUITexture>().enabled);
		NoException();
	}

	[Fact]
	public void PauseButtonStopsTimeSoundToggleAndPlayResumes()
	{
		Run();
		// Two frames are enough: the pause acts in the click itself.
		Click(sprite.btPause);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(sprite.inPause);
		// The sound button is looked up inside the pause object created by the click.
		Click(Find("PAUSE(Clone)/bt_son"));
		RunUntil(() => PlayerPrefs.GetInt("sound") == 1);
		Assert.Equal(1f, AudioListener.volume);
		Click(Find("PAUSE(Clone)/bt_play"));
		// Both conditions: time running again and the pause object gone.
		RunUntil(() => Time.timeScale == 1f && Find("PAUSE(Clone)") == null);
		Assert.False(sprite.inPause);
		NoException();
	}

	[Fact]
	public void EscapePausesAndHomeGoesToTheMap()
	{
		Run();
		Launch();
		// One frame with the key down is enough to pause.
		Input.PressKey(KeyCode.Escape);
		Loop.Frame();
		Assert.Equal(0f, Time.timeScale);
		Click(Find("PAUSE(Clone)/bt_home"));
		RunUntil(() => Application.loadedLevelName == "newMap");
		// On the way to the map, initMenu is set to "default" and time is restored.
		Assert.Equal("default", PlayerPrefs.GetString("initMenu"));
		Assert.Equal(1f, Time.timeScale);
		NoException();
	}

	[Fact]
	public void LeavingTheAppPausesAndRestartReloadsTheRun()
	{
		Run();
		Launch();
		// The same message the engine sends when the app goes to the background.
		Find("Sprite").SendMessage("OnApplicationPause", true);
		Assert.Equal(0f, Time.timeScale);
		Click(Find("PAUSE(Clone)/bt_restart"));
		// A second load of "Game" shows the restart reloaded the scene.
		RunUntil(() => loads == 2 && Application.loadedLevelName == "Game");
		NoException();
	}
}
