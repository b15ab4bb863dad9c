/*
 * Tests the intro screen's buttons and panels after a real boot. On every "intro" load, IntroScene
 * builds the objects that intro expects: buttons as GUITextures with viewport positions, option
 * and social panels, the fade, the decor and the records ticker. That load also stores the new
 * intro in screen, so a test that reloads the level can tell the new instance from the old one.
 * Tests press buttons through GameTest's Click, wait for the press animation, then check saved
 * values, textures, the log and level names.
 */
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

public class IntroTests : GameTest
{
	/// <summary>
	/// Reassigned on each intro load; only the latest instance is kept.
	/// </summary>
	private intro screen;

	/// <summary>Boots to "intro"; each time "intro" loads its scene's objects are put in place. Waits for the social bar to open.</summary>
	private intro OpenIntro()
	{
		// Assigned with =, which replaces any handler an earlier test left in place.
		Loop.levelLoaded = level => { if (level == "intro") screen = IntroScene(); };
		Scenes.Boot();
		RunUntil(() => screen != null);
		Loop.RunSeconds(2f);
		return screen;
	}

	private static GameObject Ui(string name, float x, float y, GameObject parent = null)
	{
		var go = new GameObject(name);
		// Without a parent, the given x and y are viewport coordinates of the button's own
		// position.
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		go.transform.localScale = new Vector3(0.08f, 0.08f, 1);
		go.AddComponent<GUITexture>();
		return go;
	}

	/// <summary>The intro scene: intro on the main camera, its buttons and bars, the fade, the decor and the records ticker.</summary>
	private static intro IntroScene()
	{
		var fadeObject = new GameObject("fade");
		// The fade starts opaque.
		fadeObject.AddComponent<GUITexture>().color = new Color(0, 0, 0, 1);
		fadeObject.AddComponent(typeof(fade));
		var cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioListener>();
		cam.AddComponent<AudioSource>();
		var s = (intro)cam.AddComponent(typeof(intro));
		// Each texture carries its field's name, and Assert.Same compares instances, so each
		// toggle check knows exactly which texture is shown.
		foreach (string t in new[] { "sonOn", "sonOff", "tutoOn", "tutoOff", "acceleroOn", "acceleroOff" })
			typeof(intro).GetField(t).SetValue(s, new Texture2D { name = t });
		s.btPlay = Ui("btPlay", .5f, .3f);
		s.btSocial = Ui("btSocial", .1f, .1f);
		s.btOption = Ui("btOption", .9f, .1f);
		s.btClear = Ui("bt_clear", .1f, .9f);
		s.btCheat = Ui("bt_cheat", .3f, .9f);
		s.btRateMe = Ui("btCoeur", .5f, .9f);
		s.btVoucher = Ui("BTvoucher", .7f, .9f);
		s.btLoterie = Ui("BTloterie", .9f, .9f);
		s.btLike = Ui("btPouce", .3f, .1f);
		s.uiSocial = new GameObject("uiSocial");
		Ui("bg_socialbar", .1f, .3f, s.uiSocial);
		s.listBtSocial = new[] { Ui("btFacebook", .1f, .25f, s.uiSocial) };
		s.uiOption = new GameObject("uiOption");
		Ui("bg_option", .9f, .4f, s.uiOption);
		s.listBtOption = new[] { Ui("btSon", .9f, .25f, s.uiOption), Ui("btAccelero", .9f, .4f, s.uiOption), Ui("btTuto", .9f, .55f, s.uiOption) };
		s.txtCheat = new GameObject("txtCheat").AddComponent<GUIText>();
		s.bulleLike = new GameObject("bulleLike");
		s.txtBulleLike = new GameObject("txtBulleLike").AddComponent<GUIText>();
		s.txtBulleLike.transform.parent = s.bulleLike.transform;
		s.diamondLike = Ui("diamondLike", .35f, .15f, s.bulleLike).GetComponent<GUITexture>();
		// The decor is bare: no built script of the scene is known to answer its "launch" broadcast (logged as unanswered).
		new GameObject("DECOR");
		// The ticker exists in every build; NoRecordsNoTicker shows it is removed when no record
		// is saved.
		new GameObject("scrollingText", typeof(GUIText), typeof(scrollingText));
		return s;
	}

	/// <summary>A click on an intro button, then the time its press animation takes.</summary>
	private static void Press(GameObject button)
	{
		Click(button);
		Loop.RunSeconds(0.5f);
	}

	private static void NoException()
	{
		Assert.DoesNotContain(Debug.messages, m => m.Contains("Exception"));
	}

	[Fact]
	public void FirstPlayWritesTheDefaultGearAsksForTiltThenPlaysTheVideo()
	{
		intro s = OpenIntro();
		// The handler below is added with +=, so OpenIntro's handler still runs; the two flags
		// record whether the intro music is alive when each level loads.
		bool musicPlaysOn = false, musicEnded = false;
		// "loaderVideo": the downloader's object; "Demo_FullScreen": the movie's.
		Loop.levelLoaded += level =>
		{
			if (level == "loaderVideo")
			{
				// The music must still play when the video downloader's level loads.
				musicPlaysOn = GameObject.Find("musicIntro") != null;
				new GameObject("downloader", typeof(downloaderInitializer), typeof(obbDownloader), typeof(killMusicForVideo));
			}
			if (level != "Demo_FullScreen") return;
			// By the movie's level the music object is gone.
			musicEnded = GameObject.Find("musicIntro") == null;
			new GameObject("video", typeof(introVideo), typeof(video));
		};
		Press(s.btPlay);

		// A first Play writes the empty default gear and the default starting values.
		Assert.Equal(",,,,", PlayerPrefs.GetString("stuff"));
		Assert.Equal("0,0,0,0", PlayerPrefs.GetString("statPlaneur"));
		Assert.Equal(2, PlayerPrefs.GetInt("id_luges"));
		Assert.Equal(-1, PlayerPrefs.GetInt("betterItem_4"));
		Assert.Equal("default", PlayerPrefs.GetString("initMenu"));
		// The popup's first button asks about tilt; only its first four letters are compared.
		Assert.Equal("Tilt", GameObject.Find("popup/texte_bt1").GetComponent<GUIText>().text.Substring(0, 4));
		// One more second still leaves the player on intro: nothing moves on until the popup is
		// answered.
		Loop.RunSeconds(1f);
		Assert.Equal("intro", Application.loadedLevelName);
		// Choosing No sets accelero to 1, as checked below.
		Click(GameObject.Find("popup/btNo"));
		RunUntil(() => Application.loadedLevelName == "loaderVideo");
		Assert.Equal(1, PlayerPrefs.GetInt("accelero"));
		// Waits until a movie has been handed to the device player.
		RunUntil(() => Handheld.lastMovie != null);
		Assert.Equal("story_L2F.mp4", Handheld.lastMovie);
		Assert.Equal("Demo_FullScreen", Application.loadedLevelName);
		Assert.True(musicPlaysOn && musicEnded);
		Assert.Equal(1, PlayerPrefs.GetInt("videoDownloaded"));
		NoException();
	}

	[Fact]
	public void LaterPlayGoesToTheMapOnARealClickOnly()
	{
		PlayerPrefs.SetInt("playFirstTime", 1);
		intro s = OpenIntro();
		// The press begins on Play's centre.
		Rect r = s.btPlay.GetComponent<GUITexture>().GetScreenRect();
		Input.mousePosition = new Vector3(r.center.x, r.center.y, 0);
		Input.SetMouseButton(0, true);
		Loop.Frame();
		// The release happens at (1, 1), away from the button, so no click is counted.
		Input.mousePosition = new Vector3(1, 1, 0);
		Input.SetMouseButton(0, false);
		Loop.RunSeconds(1f);
		// Nothing is written without a real click.
		Assert.False(PlayerPrefs.HasKey("initMenu"));

		Press(s.btPlay);
		RunUntil(() => Application.loadedLevelName == "newMap");
		Assert.Equal("default", PlayerPrefs.GetString("initMenu"));
		Assert.NotNull(GameObject.Find("musicIntro"));
		// Later plays leave the gear unwritten.
		Assert.False(PlayerPrefs.HasKey("stuff"));
		NoException();
	}

	[Fact]
	public void OptionsSwitchSoundTiltAndTutorials()
	{
		PlayerPrefs.SetInt("playFirstTime", 1);
		intro s = OpenIntro();
		Assert.Equal(1f, AudioListener.volume);
		// The extra second lets the option panel open before its buttons are pressed.
		Press(s.btOption);
		Loop.RunSeconds(1f);
		GameObject son = s.listBtOption[0], accelero = s.listBtOption[1], tuto = s.listBtOption[2];
		Press(son);
		Press(accelero);
		Press(tuto);

		// Each button is pressed once: sound off, tilt set to 1 with its off texture, tutorials
		// switched back on.
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.Equal(0f, AudioListener.volume);
		Assert.Same(s.sonOff, son.GetComponent<GUITexture>().texture);
		Assert.Equal(1, PlayerPrefs.GetInt("accelero"));
		Assert.Same(s.acceleroOff, accelero.GetComponent<GUITexture>().texture);
		Assert.Equal(1, PlayerPrefs.GetInt("reactiveTuto"));
		// A default of -1 tells a written 0 apart from a missing key.
		Assert.Equal(0, PlayerPrefs.GetInt("firstTimeGlider", -1));
		Assert.Equal(0, PlayerPrefs.GetInt("tutorialShop", -1));
		Assert.Same(s.tutoOn, tuto.GetComponent<GUITexture>().texture);
		NoException();
	}

	[Fact]
	public void TutorialsStayGreyedBeforeTheFirstPlay()
	{
		intro s = OpenIntro();
		Press(s.btOption);
		Loop.RunSeconds(1f);
		Press(s.listBtOption[2]);
		// Before the first play the tutorial button does nothing, so the key stays absent.
		Assert.False(PlayerPrefs.HasKey("reactiveTuto"));
	}

	[Fact]
	public void ClearEmptiesTheSavedValuesKeepsTheSoundOnAndRestartsIntro()
	{
		// Written before the boot, so intro starts muted with money and a finished lottery.
		PlayerPrefs.SetInt("sound", 0);
		PlayerPrefs.SetInt("money", 5);
		PlayerPrefs.SetInt("loterieDone", 1);
		intro first = OpenIntro();
		Assert.Equal(0f, AudioListener.volume);
		Press(first.btClear);
		// A different intro instance shows that the level was loaded again.
		RunUntil(() => screen != first);
		Loop.Run(5);

		Assert.Equal("intro", Application.loadedLevelName);
		Assert.False(PlayerPrefs.HasKey("money"));
		// Clearing saves sound back to 1 and unmutes.
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.Equal(1f, AudioListener.volume);
		// With loterieDone gone, the lottery button sits at x 100, outside the 0 to 1 range Click
		// accepts.
		Assert.Equal(100f, screen.btLoterie.transform.position.x);
		NoException();
	}

	[Fact]
	public void CheatGivesMoneyAndDiamondsAndSwitchesBack()
	{
		intro s = OpenIntro();
		Assert.Equal("cheat OFF", s.txtCheat.text);
		Press(s.btCheat);
		Assert.Equal("cheat ON", s.txtCheat.text);
		Assert.Equal(1, PlayerPrefs.GetInt("cheatMode"));
		Assert.Equal(100000, PlayerPrefs.GetInt("money"));
		Assert.Equal(100, PlayerPrefs.GetInt("diamond"));
		Press(s.btCheat);
		Assert.Equal("cheat OFF", s.txtCheat.text);
		Assert.Equal(0, PlayerPrefs.GetInt("cheatMode"));
	}

	[Fact]
	public void VoucherAndLotteryOpenTheirPopups()
	{
		PlayerPrefs.SetInt("loterieDone", 1);
		intro s = OpenIntro();
		Press(s.btVoucher);
		Assert.Equal("Enter your voucher code.", GameObject.Find("popup/texte_popup_T").GetComponent<GUIText>().text);
		Press(GameObject.Find("popup/btNo"));
		// No closes the popup and destroys its object.
		Assert.Null(GameObject.Find("popup"));

		Press(s.btLoterie);
		Assert.Equal("Contest", GameObject.Find("popup/texte_popup_Titre").GetComponent<GUIText>().text);
		Assert.StartsWith("Take part", GameObject.Find("popup/texte_popup_T").GetComponent<GUIText>().text);
		NoException();
	}

	[Fact]
	public void LotteryOnceAnsweredOpensNothing()
	{
		// A value of 1 opens the contest popup, as in the test above; 2 opens nothing.
		PlayerPrefs.SetInt("loterieDone", 2);
		intro s = OpenIntro();
		Press(s.btLoterie);
		Assert.Null(GameObject.Find("popup"));
	}

	[Fact]
	public void RateAsksTheDeviceForAReview()
	{
		intro s = OpenIntro();
		// Compared with the count taken before the press.
		int before = EtceteraAndroid.reviewPrompts.Count;
		Press(s.btRateMe);
		Assert.Equal(before + 1, EtceteraAndroid.reviewPrompts.Count);
		Assert.Equal("Rate the game", EtceteraAndroid.reviewPrompts.Last().title);
		Assert.Equal(1, PlayerPrefs.GetInt("rateClicked"));
		NoException();
	}

	[Fact]
	public void SocialButtonsRunTheirNotSignedInPaths()
	{
		intro s = OpenIntro();
		Assert.Equal("Like our page and win diamonds!", s.txtBulleLike.text);
		// The social bar is open after OpenIntro's two seconds.
		Assert.Equal(0f, s.uiSocial.transform.position.x, 3);
		Press(s.listBtSocial[0]);
		Press(s.btLike);
		// One failure comes from the Facebook button and one from the like button.
		Assert.Equal(2, Debug.messages.Count(m => m == "Facebook: sign-in failed (not signed in)"));

		// A second press on the social button closes the bar: it moves to x -0.35 and its buttons
		// shrink to zero.
		Press(s.btSocial);
		Loop.RunSeconds(1f);
		Assert.Equal(-0.35f, s.uiSocial.transform.position.x, 3);
		Assert.Equal(0f, s.listBtSocial[0].transform.localScale.x);
		NoException();
	}

	[Fact]
	public void ALikeAlreadyRewardedGreysTheLikeButton()
	{
		PlayerPrefs.SetInt("gainLike", 1);
		intro s = OpenIntro();
		// A like already rewarded hides the bubble and dims the button to alpha 0.3.
		Assert.False(s.bulleLike.activeSelf);
		Assert.Equal(0.3f, s.btLike.GetComponent<GUITexture>().color.a, 3);
		Press(s.btLike);
		Assert.DoesNotContain("pouce", Debug.messages);
	}

	[Fact]
	public void EscapeQuits()
	{
		OpenIntro();
		Input.PressKey(KeyCode.Escape);
		Loop.Frame();
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void TickerScrollsThePlayersRecords()
	{
		PlayerPrefs.SetInt("maxDistance", 1234);
		PlayerPrefs.SetInt("maxAltitude", 56);
		PlayerPrefs.SetInt("maxVol", 7);
		PlayerPrefs.SetInt("maxDestruction", 8);
		PlayerPrefs.SetInt("maxVitesse", 90);
		OpenIntro();
		GameObject ticker = GameObject.Find("scrollingText");
		string records = ((scrollingText)ticker.GetComponent(typeof(scrollingText))).text;
		// The saved records are joined into one looping line.
		Assert.Equal("Records - Distance: 1234 m - Altitude: 56 m - Flight time: 7 s - Destruction: 8 - Speed: 90 km/h - ", records);
		string shown = ticker.GetComponent<GUIText>().text;
		Assert.Equal(24, shown.Length);
		// The 24 visible characters are a window of the line repeated twice, so the window can
		// wrap past its end.
		Assert.Contains(shown, records + records);
		Loop.RunSeconds(1f);
		// After a second the window has moved.
		Assert.NotEqual(shown, ticker.GetComponent<GUIText>().text);
	}

	[Fact]
	public void NoRecordsNoTicker()
	{
		OpenIntro();
		Assert.Null(GameObject.Find("scrollingText"));
	}

	[Fact]
	public void SizeHelpersFitTheScreenTheHostSets()
	{
		// Saved so the finally block restores the screen size for the other tests.
		int width = Screen.width, height = Screen.height;
		Screen.width = 1600;
		Screen.height = 1200;
		try
		{
			OpenIntro();
			var logo = new GameObject("logo");
			logo.AddComponent<GUITexture>().texture = new Texture2D(200, 100);
			logo.transform.localScale = new Vector3(0.5f, 0.2f, 1);
			logo.AddComponent(typeof(guiAutoSize));
			var stick = new GameObject("stick", typeof(GUITexture), typeof(joystickSize));
			var wide = new GameObject("wide", typeof(GameObjectSize));
			var video = new GameObject("video");
			video.SetActive(false);
			((videoSizing)video.AddComponent(typeof(videoSizing))).cam = Camera.main;
			video.SetActive(true);
			var title = new GameObject("title", typeof(TextMesh), typeof(getLocalizedText3D));
			((getLocalizedText3D)title.GetComponent(typeof(getLocalizedText3D))).id = 509;
			var shade = new GameObject("shade");
			shade.AddComponent<GUITexture>().color = new Color(1, 1, 1, 0);
			shade.AddComponent(typeof(fadeIn));
			Loop.RunSeconds(0.5f);

			Assert.Equal(0.3f, logo.transform.localScale.x, 3);
			// The inset is centred on the object: it starts at minus half of its 171-pixel side.
			Assert.Equal(new Rect(-85.5f, -85.5f, 171, 171), stick.GetComponent<GUITexture>().pixelInset);
			Assert.Equal(1.111f, wide.transform.localScale.x, 3);
			Assert.Equal(new Vector3(7.9f, -5.9f, 1), video.transform.localScale);
			Assert.Equal("Two pieces of cardboard and a lot of hope.\nBetter than nothing!", title.GetComponent<TextMesh>().text);
			// fadeIn brings the alpha from 0 to 1 within half a second.
			Assert.Equal(1f, shade.GetComponent<GUITexture>().color.a, 3);
			NoException();
		}
		finally
		{
			Screen.width = width;
			Screen.height = height;
		}
	}
}
