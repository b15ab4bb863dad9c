/*
 * Runs the world-map screen. Awake finds or creates the shared manager objects and caches their
 * components. Start waits for the parameter manager to finish loading, then reads saved progress
 * from PlayerPrefs and turns the cumulative distance into a level index and a fraction along that
 * level's iTween path, where it places the character and the map. If distance was gained since the
 * last visit it sets distanceToMake and a speed step; otherwise it sets noMove. Start and the
 * resume handler both run the daily-gift check and schedule an Android local notification, and
 * videoAvalaible switches the "!" video badge.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System.Collections;
using UnityScript;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public partial class mapScript : MonoBehaviour
{
	/// <summary>
	/// Manager components cached once. paramManager and the others are set in Awake, and scFacebook
	/// is set in Start.
	/// </summary>
	private parameterManager paramManager;
	private achievementManager achievManager;
	private localizationManager locaManager;
	private popupManager popManager;
	private facebookAPI scFacebook;
	private gameCenter GC;
	private googlePlayInfo GP;

	private Hashtable arPublicUserFacebook = new Hashtable();
	private UnityScript.Lang.Array arPhotoFacebook = new UnityScript.Lang.Array();
	public GameObject ballonFB;

	public GUITexture btDistance;

	private bool onDistance;
	public Texture2D unselectedStuff;
	public Texture2D selectedStuff;

	/// <summary>
	/// Loaded from the "cheatMode" pref in Start.
	/// </summary>
	public int unlockAllMap;

	public GameObject btPlay;
	public GameObject blockNav;

	private bool onPlay;
	public GameObject btHome;

	private bool onHome;
	public GameObject btRampe;

	private bool onRampe = false;
	public GameObject btClose;
	public GameObject containerClose;

	private bool onClose;
	public Texture2D texGooglePlay;
	public GameObject btGamecenter;
	public GameObject containerGC;

	private bool onGamecenter;

	public GameObject pin0;
	public GameObject pin1;
	public GameObject pin2;
	public GameObject pin3;

	public GameObject saver0;
	public GameObject saver1;
	public GameObject saver2;
	public GameObject saver3;

	public bool onPin0;
	public bool onPin1;
	public bool onPin2;
	public bool onPin3;

	public GameObject btClassement;
	public GameObject btAchievement;
	public GameObject containerAchievement;

	public new GUIText txtDistance;

	public new GUIText txtDistanceOmbre;

	public GameObject blocDistance;
	private bool onClassement;
	private bool onAchievement;
	private GameObject fade;
	public GameObject water5;
	public GameObject obShop;

	public int money;
	public GameObject moneyText;

	public int diamond;
	public GameObject diamondText;

	public GameObject[] listCategorieStuff;

	public int onEquip = -1;
	private Vector2 waterScrollVector = new Vector2(0.05f, -0.01f);

	private Vector2 offsetWater;

	private Vector3 lissageMap;

	private Vector3 offset;

	private float magnitude;

	private Vector3 init;
	private bool scrollManuel;

	private Vector3 velocity;

	private float maxScrollProgressionX = 20f;

	private float lengthScrollX = 20f;
	private float maxScrollProgressionY = 10f;

	private float lengthScrollY = 10f;
	public GameObject pingu;

	/// <summary>
	/// Fraction from 0 to 1 along the current level's path, passed to iTween.PutOnPath. It is
	/// forced to 1 once the game is finished.
	/// </summary>
	public float percentMove;

	public int currentLevel;

	public float currentDistanceTotal;

	/// <summary>
	/// Length of each level. Start fills it from the comma-separated mapPathLength, so the array
	/// must already hold at least as many entries as that string has values, or the assignment
	/// throws.
	/// </summary>
	public float[] listDistance;

	private GameObject shop;

	/// <summary>
	/// oldDist is the cumulative distance saved at the previous map visit. myDist is the current
	/// cumulative distance, which Start may later reduce to the distance inside the current level.
	/// </summary>
	private int oldDist;
	private int myDist;

	private int currentSaveWorld;

	private float lastPositionOnMap;

	/// <summary>
	/// Distance gained since the last visit (myDist minus oldDist), or 0 when the game is finished.
	/// </summary>
	private float distanceToMake;

	private bool scrollEnable = true;

	public bool inAnimation;

	public bool inTutorial;

	public bool shopOpen;

	private bool noMove;
	private UnityScript.Lang.Array arStuff = new UnityScript.Lang.Array();
	public Hashtable hashMap;

	public Hashtable hashMapMoney;

	public bool allLoaded;

	public string inscreenName = string.Empty;

	/// <summary>
	/// Speed step derived from distanceToMake in Start, kept between 1 and 60.
	/// </summary>
	private float incSpeedMap;

	private float toAdd;
	public bool gameFinish;

	public GameObject btPlusDiamond;
	public GameObject btPlusMoney;

	private bool onBtPlusDiamond;
	private bool onBtPlusMoney;

	public GUITexture plusMoney;

	public GUITexture plusDiamant;

	public Texture2D plusOn;

	public Texture2D plusOff;

	public bool allDisable;

	public GameObject notifVideo;
	public new GUIText txtNotifVideo;
	public new GUIText txtOmbreNotifVideo;

	private int idTutorial;
	private Hashtable hashTuto;

	private GameObject btNextTuto;
	private bool onNextTuto;

	private GameObject popupTutorial;

	public string tutoOneShot = "no";

	private bool ballonCreated;

	private GameObject containerBallon;

	public Texture2D[] textureBoosterIG;

	/// <summary>
	/// Set when this visit is the one that crosses the 15 m mark: oldDist is below 15 and myDist is
	/// at least 15.
	/// </summary>
	private bool SCROLLOFF;

	public AudioClip[] tabSound;

	private bool giftAnimation;

	private GameObject enveloppe;

	private GameObject btCollectMonDad;

	private bool onCollect;

	private int randMoneyGift;

	private bool onEnveloppe;

	public Texture2D enveloppeOpened;

	private bool inGift;

	private bool giftGetted;

	private GameObject fadeUI;

	private bool camFollow = true;

	/// <summary>
	/// Inspector scales of the four saver objects, stored before Start shrinks them to zero.
	/// </summary>
	private Vector3 saverSize0;
	private Vector3 saverSize1;
	private Vector3 saverSize2;
	private Vector3 saverSize3;

	/// <summary>
	/// Cumulative distance before the completed levels are subtracted. It is used to work out which
	/// level to save.
	/// </summary>
	private int myDistNoRectified;

	/// <summary>
	/// Level index read at startup, kept even if currentLevel is later forced to 8.
	/// </summary>
	private int currentLevelAtStart;

	public virtual void Awake()
	{
		// Removes the intro music object if it is still alive when the map loads.
		GameObject go = GameObject.Find("musicIntro");
		if ((bool)go) Destroy(go);

		// Find-or-create: each manager is reused if it already exists, or instantiated from
		// Resources. The clone is renamed because Instantiate appends "(Clone)", and later
		// GameObject.Find calls, including those at the end of Awake, look it up by its plain
		// name.
		GameObject localizationManager = GameObject.Find("localizationManager");
		if (!localizationManager)
		{
			localizationManager = Instantiate(
				Resources.Load("Prefabs/UI/localizationManager") as GameObject,
				Vector3.zero, Quaternion.identity) as GameObject;
			localizationManager.name = "localizationManager";
		}

		GameObject popupManager = GameObject.Find("popupManager");
		if (!popupManager)
		{
			popupManager =
				Instantiate(Resources.Load("Prefabs/UI/popupManager") as GameObject, Vector3.zero, Quaternion.identity) as
					GameObject;
			popupManager.name = "popupManager";
		}

		GameObject achievementManager = GameObject.Find("achievementManager");
		if (!achievementManager)
		{
			achievementManager =
				Instantiate(Resources.Load("Prefabs/UI/achievementManager") as GameObject, Vector3.zero, Quaternion.identity) as
				GameObject;
			achievementManager.name = "achievementManager";
		}

		GameObject parameterManager = GameObject.Find("parameterManager");
		if (!parameterManager)
		{
			parameterManager =
				Instantiate(Resources.Load("Prefabs/UI/parameterManager") as GameObject, Vector3.zero, Quaternion.identity) as
					GameObject;
			parameterManager.name = "parameterManager";
		}

		GameObject actionManager = GameObject.Find("actionManager");
		if (!actionManager)
		{
			actionManager =
				Instantiate(Resources.Load("Prefabs/UI/actionManager") as GameObject, Vector3.zero, Quaternion.identity) as
					GameObject;
			actionManager.name = "actionManager";
		}

		GameObject facebook = GameObject.Find("FACEBOOK");
		if (!facebook)
			facebook =
				Instantiate(Resources.Load("prefabs/FacebookAPI/FACEBOOK") as GameObject, Vector3.zero, Quaternion.identity) as
					GameObject;
		GameObject IAP = GameObject.Find("IAPmanager");
		if (!IAP)
		{
			IAP = Instantiate(Resources.Load("Prefabs/UI/IAPmanager") as GameObject, Vector3.zero, Quaternion.identity) as
				GameObject;
			IAP.name = "IAPmanager";
		}

		paramManager = (parameterManager) parameterManager.GetComponent(typeof (parameterManager));

		achievManager = (achievementManager) achievementManager.GetComponent(typeof (achievementManager));

		// Tutorial data for the shop, read from the parameter manager.
		hashTuto = paramManager.getShopData("tutoShop");

		popManager = (popupManager) GameObject.Find("popupManager").GetComponent(typeof (popupManager));

		locaManager = (localizationManager) GameObject.Find("localizationManager").GetComponent(typeof (localizationManager));

		// Unlike the managers above, "gamecenter" and "googlePlay" are not created here. They must
		// already be in the scene, or Find returns null and GetComponent throws.
		GC = (gameCenter) GameObject.Find("gamecenter").GetComponent(typeof (gameCenter));

		GP = (googlePlayInfo) GameObject.Find("googlePlay").GetComponent(typeof (googlePlayInfo));

		// The leaderboard button always shows the Google Play texture.
		btGamecenter.GetComponent<GUITexture>().texture = texGooglePlay;

		fadeUI = GameObject.Find("fadeMomAndDad");
	}

	#region GOLDEN FUNCTION

	//play sound
	public virtual void playSound(int id)
	{
		// Plays only when the "sound" pref is above 0. id indexes tabSound, so it must be within
		// that array.
		if (PlayerPrefs.GetInt("sound") > 0)
			GetComponent<AudioSource>().PlayOneShot(tabSound[id]);
	}

	#endregion

	#region START

	public virtual IEnumerator Start()
	{
		// Asks the video plugin to fetch a video by SendMessage, which needs an object named
		// "fyberPlugin".
		GameObject.Find("fyberPlugin").SendMessage("getVideo");
		txtNotifVideo.text = string.Empty;
		txtOmbreNotifVideo.text = string.Empty;
		notifVideo.SetActive(false);
		string challengeExist = PlayerPrefs.GetString("challengeToDo");
		DateTime dt = new DateTime();
		int day = DateTime.Now.Day;
		int savedDay = PlayerPrefs.GetInt("challengeDay");
		// Clears the pending daily challenge when the day of the month differs from the saved one,
		// the challenge key is longer than 4 characters, and that key's own pref is 0. Only the
		// day number is compared, so the 5th of two different months counts as the same day.
		if (day != savedDay && challengeExist.Length > 4 && PlayerPrefs.GetInt(challengeExist) == 0)
		{
			PlayerPrefs.SetString("challengeToDo", string.Empty);
			PlayerPrefs.SetInt("challengeActif", 0);
			PlayerPrefs.SetInt("challengeDay", day);
		}

		if (PlayerPrefs.GetInt("sound") > 0)
		{
			GameObject music = Instantiate(Resources.Load("Prefabs/musicMap") as GameObject, Vector3.zero, Quaternion.identity) as
				GameObject;
			music.name = "musicMap";
		}

		GameObject face = GameObject.Find("FACEBOOK");
		scFacebook = (facebookAPI) face.GetComponent(typeof (facebookAPI));

		setMoney(PlayerPrefs.GetInt("money"), true);
		setDiamond(PlayerPrefs.GetInt("diamond"), true);
		// Waits one frame at a time until the parameter manager has loaded. Everything below reads
		// its data.
		while (!paramManager.allLoaded)
			yield return null;

		string initMenu = PlayerPrefs.GetString("initMenu");
		// initMenu is used once: it is read and then cleared, so the requested shop opens only on
		// this entry.
		PlayerPrefs.SetString("initMenu", string.Empty);
		string strArPath = paramManager.mapPathLength;
		// ","[0] is the comma character used as the split separator.
		UnityScript.Lang.Array arPath = (UnityScript.Lang.Array) strArPath.Split(","[0]);
		for (int j = 0; j < arPath.length; j++)
		{
			var tStr = (string) arPath[j];
			var floatStr = UnityBuiltins.parseFloat(tStr);
			listDistance[j] = floatStr;
		}

		unlockAllMap = PlayerPrefs.GetInt("cheatMode");
		hashMap = paramManager.hashMap;
		hashMapMoney = paramManager.hashMapMoney;
		allLoaded = true;

		string strStuff = PlayerPrefs.GetString("stuff");

		// Any saved string shorter than 6 characters is replaced by ",,,,", which gives five empty
		// equipment slots.
		if (strStuff.Length < 6) strStuff = ",,,,";

		arStuff = (UnityScript.Lang.Array) strStuff.Split(","[0]);

		setIconeStuff();

		oldDist = PlayerPrefs.GetInt("cumuleOldDistance");
		myDist = PlayerPrefs.GetInt("cumuleDistance");

		if (oldDist < 15 && myDist >= 15)
			SCROLLOFF = true;

		txtDistance.text = arrangeNumber(oldDist + string.Empty) + " M";
		txtDistanceOmbre.text = txtDistance.text;
		txtDistance.text = arrangeNumber(myDist + string.Empty) + " M";
		txtDistanceOmbre.text = txtDistance.text;
		// Keeps the current distance from ever being below the previous one, and saves the
		// corrected value.
		if (myDist < oldDist)
		{
			myDist = oldDist;
			PlayerPrefs.SetInt("cumuleDistance", myDist);
		}
		myDistNoRectified = myDist;
		// Saves the current distance as the new baseline, so the next visit measures its gain from
		// here.
		PlayerPrefs.SetInt("cumuleOldDistance", myDist);

		currentLevel = PlayerPrefs.GetInt("currentSaveWorld");
		currentLevelAtStart = currentLevel;
		lastPositionOnMap = PlayerPrefs.GetFloat("lastPositionOnMap");
		// Example: listDistance [1000, 2000], currentLevel 1, oldDist 1500, myDist 1800.
		// distanceToMake is 300, and currentDistanceTotal starts at 1500, then drops to 500 after
		// subtracting level 0. That 500 is how far into level 1 the previous visit stood.
		distanceToMake = (myDist - oldDist);
		currentDistanceTotal = myDist - distanceToMake;
		if (currentLevel >= 1)
		{
			for (int g = 0; g < currentLevel; g++)
				currentDistanceTotal -= listDistance[g];
		}

		// At 1,500,000 m or more, progress is locked to level 8 at the end of its path, with
		// nothing left to move.
		if (oldDist >= 1500000)
		{
			distanceToMake = 0;
			oldDist = 1500000;
			currentLevel = 8;

			percentMove = 1;
			txtDistance.text = arrangeNumber(myDist + string.Empty) + " M";
			txtDistanceOmbre.text = txtDistance.text;
			gameFinish = true;
		}

		// With no new distance, myDist becomes the distance inside the current level, and
		// percentMove is that distance divided by the level length. In the example, 500 / 2000
		// gives 0.25. listDistance is float, so the division is not truncated.
		if (distanceToMake <= 0)
		{
			if (currentLevel >= 1)
			{
				for (int i = 0; i < currentLevel; i++)
					myDist = (int) (myDist - listDistance[i]);
			}
			noMove = true;
			if (!gameFinish)
				percentMove = ((100 / listDistance[currentLevel]) * currentDistanceTotal / 100);
			// Paths are named "path" plus the level index. The map takes the character's x, and
			// its z goes into the map's y.
			iTween.PutOnPath(pingu, iTweenPath.GetPath("path" + currentLevel), percentMove);
			transform.localPosition = new Vector3(pingu.transform.localPosition.x, pingu.transform.localPosition.z, transform.localPosition.z);
		}
		else
		{
			percentMove = ((100 / listDistance[currentLevel]) * currentDistanceTotal / 100);
			iTween.PutOnPath(pingu, iTweenPath.GetPath("path" + currentLevel), percentMove);
			transform.localPosition = new Vector3(pingu.transform.localPosition.x, pingu.transform.localPosition.z, transform.localPosition.z);
			// Example: 300 m gained gives floor(300/150) = 2. 100 m gives 0, which is raised to 1.
			// 12000 m gives 80, which is capped at 60.
			incSpeedMap = Mathf.Floor((distanceToMake / 150));
			if (incSpeedMap >= 1)
			{
				if (incSpeedMap > 60)
					incSpeedMap = 60;
			}
			else
				incSpeedMap = 1;
		}

		lissageMap = transform.localPosition;
		// Finds the level to save by adding up level lengths until they reach the uncorrected
		// distance. With [1000, 2000], 1500 saves 1 and exactly 1000 saves 0. A distance beyond
		// the sum of all lengths saves nothing, and currentLevel for this visit is left unchanged.
		if (myDistNoRectified > 0)
		{
			int cumul = 0;

			for (int k = 0; k < listDistance.Length; k++)
			{
				if (myDistNoRectified >= cumul)
				{
					cumul = (int) (cumul + listDistance[k]);
					if (cumul >= myDistNoRectified)
					{
						PlayerPrefs.SetInt("currentSaveWorld", k);
						break;
					}
				}
			}
		}

		// Stores the inspector scales, then hides the savers by scaling them to zero.
		saverSize0 = saver0.transform.localScale;
		saverSize1 = saver1.transform.localScale;
		saverSize2 = saver2.transform.localScale;
		saverSize3 = saver3.transform.localScale;
		saver0.transform.localScale = Vector3.zero;
		saver1.transform.localScale = Vector3.zero;
		saver2.transform.localScale = Vector3.zero;
		saver3.transform.localScale = Vector3.zero;

		updatePin();
		StartCoroutine(addBallon());

		addBonusEffect();

		activeBtRampe();

		updateAchievementNotification();

		fade = GameObject.Find("fade");
		// The daily gift is offered only after the first play. If the gift date has been stored
		// (more than 3 characters), the gift plays once the elapsed interval reaches
		// timerParentGiftDelay. If not, the first gift plays at once. In both cases Start waits
		// for the gift coroutine and then for giftAnimation to end.
		if (PlayerPrefs.GetInt("playFirstTime") > 0)
		{
			bool giftPlayed = false;

			float tParent = paramManager.timerParentGiftDelay;
			float currentTParent = 0;

			timeManager scTime =
				(timeManager)
					GameObject.Find("timeManager").GetComponent(typeof (timeManager));
			string tGift = PlayerPrefs.GetString("dailyGift");
			if (tGift.Length > 3)
			{
				currentTParent = scTime.checkInterval("dailyGift");
				print("timer gift = " + currentTParent);

				if (currentTParent >= tParent)
				{
					StartCoroutine(scTime.updateObjectDate("dailyGift"));
					GameObject.Find("unityAnalytics").SendMessage("customEvent", "daily_reward_displayed");

					yield return StartCoroutine(dailyGift());
					while (giftAnimation)
						yield return null;

					giftPlayed = true;
				}
			}
			else
			{
				StartCoroutine(scTime.updateObjectDate("dailyGift"));
				yield return StartCoroutine(dailyGift());
				while (giftAnimation)
					yield return null;

				giftPlayed = true;
			}

			if (giftPlayed)
				prepareNotification(paramManager.timerParentGiftDelay, "localization_427");
		}

		// Marks the first visit, so the gift check runs from the next one on.
		if (PlayerPrefs.GetInt("playFirstTime") == 0)
			PlayerPrefs.SetInt("playFirstTime", 1);

		if (initMenu == "shopTune")
			StartCoroutine(openShopCoin());
		else if (initMenu == "shopDiamond")
			StartCoroutine(openShopDiamond());

		// Makes the water layer's alpha loop back and forth toward 0.2, every 5 seconds.
		iTween.ColorTo(water5, iTween.Hash("a", 0.2f, "easeType", "linear", "loopType", "pingPong", "time", 5));

		// The flag is set before the coroutine starts, so the diamond tutorial plays once, and
		// only when "distance_1" equals 2.
		if (PlayerPrefs.GetInt("distance_1") == 2 && PlayerPrefs.GetInt("tutoDiamond") < 1)
		{
			PlayerPrefs.SetInt("tutoDiamond", 1);
			StartCoroutine(tutorialDiamond1());
		}


		// Asks the plugin whether a map video is available and passes this object along.
		GameObject.Find("fyberPlugin").SendMessage("haveVideoForMap",gameObject);
		
	}

	#endregion

	#region VIDEO

	public virtual void activeBtRampe()
	{
		// When the ramps hotspot is on and no screen is open, slides the button's parent to x 0 in
		// 0.2 s. Otherwise it places the parent at x -0.2 straight away.
		if (PlayerPrefs.GetInt("hotspot_ramps") == 1)
		{
			if (inscreenName == string.Empty)
				iTween.MoveTo(btRampe.transform.parent.gameObject,
					iTween.Hash("x", 0, "easeType", "linear", "time", 0.2f));
		}
		else
		{
			float xPos = -0.2f;
			btRampe.transform.parent.gameObject.transform.position = new Vector3(xPos,
				btRampe.transform.parent.gameObject.transform.position.y, btRampe.transform.parent.gameObject.transform.position.z);
		}
	}

	private bool videoIsAvalaible;
	private bool checkVideo;
	/// <summary>
	/// Controls the "!" badge. With a video available and the video date stored, the badge shows
	/// only once timerVideoDiamondDelay has passed. With no stored date, it shows only after the
	/// diamond tutorial pref is non-zero. In every branch checkVideo ends up true.
	/// </summary>
	public virtual void videoAvalaible(bool b)
	{
		videoIsAvalaible = b;
		if (videoIsAvalaible)
		{
			timeManager scTime =
					(timeManager)
						GameObject.Find("timeManager").GetComponent(typeof(timeManager));
				string t = PlayerPrefs.GetString("videoDiamondDay");
				if (t.Length > 3)
				{
					scTime = (timeManager)
						GameObject.Find("timeManager").GetComponent(typeof(timeManager));
					float tParent = paramManager.timerVideoDiamondDelay;
					float currentTParent = scTime.checkInterval("videoDiamondDay");
					if (currentTParent >= tParent)
					{
						notifVideo.SetActive(true);
						txtNotifVideo.text = "!";
						txtOmbreNotifVideo.text = "!";
					}
					else
					{
						txtNotifVideo.text = string.Empty;
						txtOmbreNotifVideo.text = string.Empty;
						notifVideo.SetActive(false);
					}
				}
				else{
					if(PlayerPrefs.GetInt("tutoDiamond")!=0){
						notifVideo.SetActive(true);
						txtNotifVideo.text = "!";
						txtOmbreNotifVideo.text = "!";
					}
					else{
						txtNotifVideo.text = string.Empty;
						txtOmbreNotifVideo.text = string.Empty;
						notifVideo.SetActive(false);	
					}
				}
		}
		else
		{
			txtNotifVideo.text = string.Empty;
			txtOmbreNotifVideo.text = string.Empty;
			notifVideo.SetActive(false);
		}
		checkVideo = true;
	}

	public virtual IEnumerator OnApplicationPause(bool b)
	{
		// Unity passes false when the app resumes. The gift check runs again only when no screen
		// is open and the player has played before, and unlike Start it sends no analytics event.
		if (b == false)
		{
			if (inscreenName == string.Empty && PlayerPrefs.GetInt("playFirstTime") > 0)
			{
				bool giftPlayed = false;

				float tParent = paramManager.timerParentGiftDelay;
				float currentTParent = 0;

				timeManager scTime =
					(timeManager)
						GameObject.Find("timeManager").GetComponent(typeof (timeManager));
				string tGift = PlayerPrefs.GetString("dailyGift");
				if (tGift.Length > 3)
				{
					currentTParent = scTime.checkInterval("dailyGift");
					print("timer gift = " + currentTParent);

					if (currentTParent >= tParent)
					{
						StartCoroutine(scTime.updateObjectDate("dailyGift"));
						yield return StartCoroutine(dailyGift());
						while (giftAnimation)
							yield return null;

						giftPlayed = true;
					}
				}
				else
				{
					StartCoroutine(scTime.updateObjectDate("dailyGift"));
					yield return StartCoroutine(dailyGift());
					while (giftAnimation)
						yield return null;

					giftPlayed = true;
				}

				if (giftPlayed)
					prepareNotification(paramManager.timerParentGiftDelay, "localization_427");
			}

			
            // Asks the plugin about map videos again on every resume, whether or not a gift was
            // shown.
            GameObject.Find("fyberPlugin").SendMessage("haveVideoForMap", gameObject);
		}
	}

	#endregion

	#region NOTIF leaderBoard/gift

	public virtual void prepareNotification(float timer, string txt)
	{
		// For the two reminder keys, the previously scheduled notification is cancelled using its
		// stored id, so a new schedule replaces the old one instead of adding a second. Other
		// texts, such as the gift reminder, are not cancelled here.
		if (txt == "localization_428")
		{
			int idNorif = PlayerPrefs.GetInt("notifMemo");
			Prime31.EtceteraAndroid.cancelNotification(idNorif);
		}
		else if (txt == "localization_429")
		{
			int idNorif = PlayerPrefs.GetInt("notifIceblock");
			Prime31.EtceteraAndroid.cancelNotification(idNorif);
		}

		// timer is in hours and is converted to seconds, for example 24 becomes 86400.
		float t = timer * 3600;
		string s = locaManager.getTextLocalized(txt) as string;
		print("SET ANDROID NOTIFICATION : " + t + "   " + s);
		int notifId = Prime31.androidLocalNotif.setNotification((long) t, s);

		// Stores the new id so the next call for the same key can cancel it.
		if (txt == "localization_428") PlayerPrefs.SetInt("notifMemo", notifId);
		else if (txt == "localization_429") PlayerPrefs.SetInt("notifIceblock", notifId);
	}

	#endregion
}
