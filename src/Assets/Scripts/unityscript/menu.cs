/************************************************************************

	 __  __ _____ _   _ _    _ 
	|  \/  |  ___| \ | | |  | |
	| \  / | |__ |  \| | |  | |
	| |\/| |  __|| . ` | |  | |
	| |  | | |___| |\  | |__| |
	|_|  |_\____/|_| \_|\____/ 

************************************************************************/

using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

/// <summary>
/// Drives the game's main menu. Awake finds or creates the shared manager objects. Start restores
/// money and sound, then in order shows the daily gift, a first-connection reward popup and the
/// opening screen, and may start the shop tutorial or show popups based on the play count. Update
/// turns press-then-release taps into coroutines, blocking menu input while any animation,
/// tutorial, gift or reward popup is active. One sub-screen at a time is tracked through categorie.
/// </summary>
[Serializable]
public class menu : MonoBehaviour
{
	/* -------------------------------
	--
	--	Variables
	--
	------------------------------- */
	
	// general
	private parameterManager paramManager;
	
	/// <summary>
	/// Holds the achievementManager component found or created in Awake. Used for the
	/// unclaimed-achievement count and the localized collect label.
	/// </summary>
	private achievementManager achievManager;
	/// <summary>
	/// Running coin total. setMoney and setMoneyNoAnimation change it and write it back to the
	/// "money" PlayerPrefs key after each change.
	/// </summary>
	public int money;
	// buttons
	public GameObject btPlay;
	/// <summary>
	/// The four menu tab buttons. Each is tested by GUITexture.HitTest in Update, and
	/// buttonAnimation chooses its action from the button's GameObject name.
	/// </summary>
	public GameObject btClassement;
	public GameObject btAchievement;
	public GameObject btShop;
	public GameObject btShopTune;
	public GameObject btHome;
	/// <summary>
	/// Public press flag for btHome. It works like the private on* flags below.
	/// </summary>
	public bool onBtHome;
	// text
	public GameObject moneyText;
	// button control
	private bool onPlay;
	/// <summary>
	/// Press flags. Each is set on mouse-down over its button, and the action runs only if mouse-up
	/// also lands on the same button, then the flag is cleared.
	/// </summary>
	private bool onShop;
	private bool onClassement;
	private bool onAchievement;
	private bool onShopTune;
	// others control
	private bool inAnimation;
	/// <summary>
	/// Never set to true in this class, so it never blocks input here.
	/// </summary>
	private bool sureToQuit = false;
	// containers
	private GameObject fb;
	private GameObject shop;
	private GameObject achievement;
	private GameObject shopTune;
	/// <summary>
	/// Name of the sub-screen currently open ("shop", "classement", "achievement", "shopTune").
	/// killScreen reads it to tear that screen down, and Update reads it to ignore taps on the tab
	/// already open.
	/// </summary>
	private String categorie = String.Empty;
	/// <summary>
	/// Tab currently shown enlarged. menuSelectedSize keeps its scale from before it was enlarged,
	/// so the next tab change can shrink it back.
	/// </summary>
	private GameObject menuSelected;
	private Vector3 menuSelectedSize;
	public GameObject btMoreMoney;
	private bool onBtMoreMoney;
	public GameObject obShop;
	/// <summary>
	/// Tab buttons in display order, top first. menuAnimation moves the chosen one to index 0.
	/// </summary>
	public Array listBtMenu;
	/// <summary>
	/// Blocks all menu buttons while a tutorial runs. It is cleared only when a tutorial is closed
	/// in buttonClassicAnimation.
	/// </summary>
	private bool allDisable;
	private GameObject fade;
	// son
	public AudioClip soundWoosh;
	public AudioClip soundEnveloppe;
	public AudioClip playSound;
	
	// ------- TUTORIAL --------
	
	public bool inTutorial;
	/// <summary>
	/// Next shop-tutorial step. tutorialShop increments it after each step is shown.
	/// </summary>
	private int idTutorial;
	/// <summary>
	/// Shop tutorial texts, keyed by step number as a string ("0", "1", ...). Its Count is the
	/// number of steps before the tutorial ends.
	/// </summary>
	private Hashtable hashTuto;
	/// <summary>
	/// Object whose tap advances or closes the current tutorial. Usually btTuto, but btBuy during
	/// shop step 2.
	/// </summary>
	private GameObject btNextTuto;
	private bool onNextTuto;
	private GameObject popupTutorial;
	/// <summary>
	/// Which one-off tutorial is open ("rampe", "puppet", "peche", "fuel"). "no" means the
	/// multi-step shop tutorial.
	/// </summary>
	private String tutoOneShot = "no";
	
	// notification
	public GameObject[] listNotif;
	
	// ------- GIFT --------
	
	private bool inGift;	
	/// <summary>
	/// True from popTune until collectOffer finishes. Start waits on it, and it blocks menu input.
	/// </summary>
	private bool inPopupTune;
	/// <summary>
	/// True for the whole daily gift sequence. Start waits on it before going on.
	/// </summary>
	private bool giftAnimation;
	private GameObject enveloppe;
	private GameObject btCollectMonDad;
	private bool onCollect;
	/// <summary>
	/// Coins drawn for today's gift in getGift and added in collectGift.
	/// </summary>
	private int randMoneyGift;
	private bool onEnveloppe;
	public Texture2D enveloppeOpened;
	private GameObject btCollectOfferTune;
	/// <summary>
	/// Reward chosen by popTune and added by collectOffer.
	/// </summary>
	private int currentMoneyGift;
	/// <summary>
	/// Makes sure the envelope opens only once, even if it gets tapped again while getGift runs.
	/// </summary>
	private bool giftGetted;
	
	/* -------------------------------
	--														
	--	Initialization 
	--	
	------------------------------- */
	
	// Awake
	public virtual void Awake()
	{
		// Badge objects named "notification" are siblings of the shop and achievement buttons.
		// Each gets "initSize" before being hidden, so its size is stored while it is still
		// active. The update*Notification methods show them again.
		foreach(Transform child in btShop.transform.parent.gameObject.transform) if(child.name == "notification")
		{
			child.gameObject.SendMessage("initSize");
			child.gameObject.SetActiveRecursively(false);
		}
		foreach(Transform myChild in btAchievement.transform.parent.gameObject.transform) if(myChild.name == "notification")
		{
			myChild.gameObject.SendMessage("initSize");
			myChild.gameObject.SetActiveRecursively(false);
		}
		// Each shared object is looked up by name and instantiated from Resources only if absent.
		// Renaming the new object to the searched name lets later Find calls in this and other
		// scripts locate it.
		fb = GameObject.Find("FACEBOOK");
		if(!fb) fb = Instantiate(Resources.Load("prefabs/FacebookAPI/FACEBOOK"), Vector3.zero, Quaternion.identity) as GameObject;
		GameObject musicIntro = GameObject.Find("musicIntro"); if(!musicIntro){ musicIntro = Instantiate(Resources.Load("Prefabs/musicIntro"), Vector3.zero, Quaternion.identity) as GameObject; musicIntro.name = "musicIntro"; }
		GameObject localizationManager = GameObject.Find("localizationManager"); if(!localizationManager){ localizationManager = Instantiate(Resources.Load("Prefabs/UI/localizationManager"), Vector3.zero, Quaternion.identity) as GameObject; localizationManager.name = "localizationManager"; }
		GameObject popupManager = GameObject.Find("popupManager"); if(!popupManager){ popupManager = Instantiate(Resources.Load("Prefabs/UI/popupManager"), Vector3.zero, Quaternion.identity) as GameObject; popupManager.name = "popupManager"; }
		GameObject achievementManager = GameObject.Find("achievementManager"); if(!achievementManager){ achievementManager = Instantiate(Resources.Load("Prefabs/UI/achievementManager"), Vector3.zero, Quaternion.identity) as GameObject; achievementManager.name = "achievementManager"; }
		GameObject parameterManager = GameObject.Find("parameterManager"); if(!parameterManager){ parameterManager = Instantiate(Resources.Load("Prefabs/UI/parameterManager"), Vector3.zero, Quaternion.identity) as GameObject; parameterManager.name = "parameterManager"; }
		GameObject actionManager = GameObject.Find("actionManager"); if(!actionManager){ actionManager = Instantiate(Resources.Load("Prefabs/UI/actionManager"), Vector3.zero, Quaternion.identity) as GameObject; actionManager.name = "actionManager"; }
		GameObject IAPmanager = GameObject.Find("IAPmanager"); if(!IAPmanager){ IAPmanager = Instantiate(Resources.Load("Prefabs/UI/IAPmanager"), Vector3.zero, Quaternion.identity) as GameObject; IAPmanager.name = "IAPmanager"; }
		// Done last in Awake so that both the found and the new actionManager get the call.
		actionManager.SendMessage("setActive", true);
		paramManager = parameterManager.GetComponent(typeof(parameterManager)) as parameterManager;
		achievManager = achievementManager.GetComponent(typeof(achievementManager)) as achievementManager;
	}
	
	// Start
	public virtual IEnumerator Start()
	{
		var sound = PlayerPrefs.GetInt("sound");
		var generalSound = Camera.main.GetComponent(typeof(AudioListener)) as AudioListener;
		// The int saved under "sound" becomes the global listener volume, so 0 mutes the game and
		// 1 plays at full volume.
		AudioListener.volume = sound;
		this.fade = GameObject.Find("fade");
		btMoreMoney = GameObject.Find("btPlus");
		moneyText = GameObject.Find("moneyText");
		while(!paramManager.allLoaded) yield return null;
		// On a first-ever launch the play button starts 0.4 lower. When the shop tutorial ends,
		// buttonClassicAnimation slides it up to y 0.11533.
		if(PlayerPrefs.GetInt("playFirstTime") == 0) btPlay.transform.position = new Vector3(btPlay.transform.position.x, (btPlay.transform.position.y - 0.4f), btPlay.transform.position.z);
		fb.SendMessage("getScore");
		// Called with init = true, so the affordability check is skipped and the saved amount is
		// added to money. This equals the saved total when the field starts at zero.
		setMoney(PlayerPrefs.GetInt("money"), true);
		// Initial tab order used by menuAnimation.
		listBtMenu = new Array(new System.Object[]{btShop, btClassement, btAchievement, btShopTune});
		// Blocks input through the whole opening sequence. buttonAnimation for a tab, or the
		// tutorial, clears it.
		inAnimation = true;
		String initMenu = PlayerPrefs.GetString("initMenu");
		// Refreshed here, after paramManager.allLoaded is true, because both counts come from
		// manager data.
		updateShopNotification();
		updateAchievementNotification();
		if(PlayerPrefs.GetInt("playFirstTime") > 0)
		{
			DateTime dt = new DateTime();
			var day = DateTime.Now.Day;
			var savedDay = PlayerPrefs.GetInt("dailyGift");
			// Only the day-of-month number is compared. For example, saved 14 and today 15 shows
			// the gift, and the new day is stored before showing it so it appears once per day.
			if(day != savedDay)
            {
				PlayerPrefs.SetInt("dailyGift", day);
				// Waiting for the coroutine only covers the envelope's entrance. The loop that
				// follows keeps Start paused until collectGift clears giftAnimation.
				yield return StartCoroutine(dailyGift());
				while(giftAnimation) yield return null;
			}
		}
		facebookAPI fbScript = ((facebookAPI) fb.GetComponent(typeof(facebookAPI)));
		if(fbScript.logged && PlayerPrefs.GetInt("firstTimeFacebook") == 0)
		{
			// Same pattern as the gift: paused until collectOffer clears inPopupTune. popTune sets
			// "firstTimeFacebook" to 1, so this shows only once.
			yield return StartCoroutine(popTune("firstFacebook"));
			while(inPopupTune) yield return null;
		}
		// The "initMenu" key picks the opening tab, and any other value opens the shop. It is
		// reset to "default" right after, so only one menu visit is affected.
		switch(initMenu)
		{
		case "shopTune":
			menuSelected = btShopTune;
			// Called with animate = false, so the tab is enlarged instantly and its screen added.
			// menuSelected is set first so later tab changes can shrink this tab back.
			yield return StartCoroutine(buttonAnimation(btShopTune, false));
			break;
		case "achievement":
			menuSelected = btAchievement;
			yield return StartCoroutine(buttonAnimation(btAchievement, false));
			break;
		default:
			menuSelected = btShop;
			yield return StartCoroutine(buttonAnimation(btShop, false));
			break;
		}
		PlayerPrefs.SetString("initMenu", "default");
		if(PlayerPrefs.GetInt("tutorialShop") == 0)
		{
			// Tutorial texts are read before tutorialShop(0) runs, since each step looks up
			// hashTuto.
			hashTuto = paramManager.getShopData("tutoShop");
			StartCoroutine(tutorialShop(0));
			inTutorial = true;
			allDisable = true;
		}
		yield return new WaitForSeconds(0.5f);
		var nbPlay = PlayerPrefs.GetInt("nbPartie");
		// On exactly the 3rd play (the count is raised in buttonAnimation when btPlay is pressed),
		// the one-off "peche" tutorial runs once. The "tutoPecheDone" key stops it from running
		// again.
		if(nbPlay == 3 && PlayerPrefs.GetInt("tutoPecheDone") != 1)
		{
			PlayerPrefs.SetInt("tutoPecheDone", 1);
			StartCoroutine(tutorialPeche());
		}
		var nbPopFB = PlayerPrefs.GetInt("popupFacebook");
		// At those play counts the connect popup is shown, but only while the facebookAPI
		// component reports not logged and it has been shown fewer than 3 times. For example, at
		// plays 5, 8 and 12 the counter reaches 3, and later counts do nothing.
		if(nbPlay == 5 || nbPlay == 8 || nbPlay == 12 || nbPlay == 18 || nbPlay == 22 || nbPlay == 25) if(PlayerPrefs.GetInt("popupFacebook") < 3 && !fbScript.logged)
		{
			nbPopFB++;
			PlayerPrefs.SetInt("popupFacebook", nbPopFB);
			setPopup("connectFacebook");
		}
		if(nbPlay == 15 && PlayerPrefs.GetInt("popupRateMe") != 1)
		{
			PlayerPrefs.SetInt("popupRateMe", 1);
			setPopup("rateGame");
		}
	}
	
	/// <summary>
	/// Starts shop step 2 directly. Steps 1 and 2 move btTuto off-screen, so after step 1 the
	/// tutorial relies on this call to go on.
	/// </summary>
	public virtual void tutoSlideDone()
	{
		StartCoroutine(tutorialShop(2));
	}
	
	/// <summary>
	/// Shows one step of the shop tutorial. Any existing popup slides down and is destroyed, then a
	/// fresh popup is created. The step's target is highlighted with a pulsing color and a higher
	/// z, and the text for the step is written into the popup. Ending by incrementing idTutorial
	/// and clearing inAnimation lets Update accept the next tap on btNextTuto.
	/// </summary>
	public virtual IEnumerator tutorialShop(int id)
	{
		PlayerPrefs.SetInt("reactiveTuto", 0);
		Transform t = null;
		Transform p = null;
		GameObject obToHighlight = null;
		// destroy old tuto
		popupTutorial = GameObject.Find("popupTutorial");
		if(popupTutorial)
        {
			foreach(Transform myChild in popupTutorial.transform) if(myChild.name == "pop")
			{
				iTween.MoveTo(myChild.gameObject, iTween.Hash("y", (-0.4f),"easeType","linear","time", 0.3f));
				yield return new WaitForSeconds(0.3f);
			}
			Destroy(popupTutorial);
			btNextTuto = null;
		}
		popupTutorial = Instantiate(Resources.Load("Prefabs/UI/popupTutorial"), new Vector3(0.5f, 0.5f, 0), Quaternion.identity) as GameObject; popupTutorial.name = "popupTutorial";
		// The new popup's children are only found by name after a frame, so the wait comes before
		// the Find calls.
		yield return new WaitForEndOfFrame();
		btNextTuto = GameObject.Find("btTuto");
		// Moving btTuto to x = 1000 puts it outside the 0..1 screen range, so its HitTest cannot
		// succeed and Update cannot advance these steps with it.
		if(id == 1 || id == 2) 
		{
			var posButTuto = btNextTuto.transform.position;
			posButTuto.x = 1000;
			btNextTuto.transform.position = posButTuto;
		}
		// In step 2 the buy button itself becomes the next-step target. buttonClassicAnimation
		// renames it to btTuto while the tutorial runs so that its switch matches.
		if(id == 2) btNextTuto = GameObject.Find("btBuy");
		switch(id)
		{
			case 0 :
				obToHighlight = GameObject.Find("onglet0");
				// Ping-pong pulses the tab's color with no end, until step 1 calls iTween.Stop on
				// it.
				iTween.ColorTo(obToHighlight, iTween.Hash("r", 1f, "g", 1f, "b", 1f, "easeType", "linear", "loopType", "pingPong", "includechildren", false, "time", 0.3f));
				// Raising z by 15 draws the tab in front of the tutorial overlay. Step 1 subtracts
				// the same 15, so the original depth comes back.
				changeDepth(obToHighlight, 15);
				foreach(Transform myChild in popupTutorial.transform) if(myChild.name == "pop") 
				{
					StartCoroutine(popupTutoAnimation(myChild.gameObject, new Vector2(0.5f, 0.2f)));
					foreach(Transform myOtherChild in myChild) 
					{
						if(myOtherChild.name == "texte_tuto") 
						{ 
							var txt = myOtherChild.GetComponent<GUIText>();
							txt.text = (hashTuto[String.Empty+id] as string);
						}
						else if(myOtherChild.name == "bulle")
						{
							myOtherChild.GetComponent<GUITexture>().texture = Resources.Load("Images/UI/tuto_bubble/tuto_menu_02") as Texture2D;
						}
					}
				}
				break;
			case 1 :
				obToHighlight = GameObject.Find("onglet0");
				iTween.Stop(obToHighlight);
				iTween.ColorTo(obToHighlight, iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear","includechildren",false, "time", 0.2f));
				changeDepth(obToHighlight, -15);
				foreach(Transform myChild in popupTutorial.transform) if(myChild.name == "pop") 
				{
					StartCoroutine(popupTutoAnimation(myChild.gameObject, new Vector2(0.5f, 0.6f)));
					foreach(Transform myOtherChild in myChild) 
					{
						if(myOtherChild.name == "texte_tuto") 
						{ 
							var txt = myOtherChild.GetComponent<GUIText>();
							txt.text = (hashTuto[String.Empty+id] as string);
						}
						else if(myOtherChild.name == "bulle")
						{
							myOtherChild.GetComponent<GUITexture>().texture = Resources.Load("Images/UI/tuto_bubble/tuto_menu_12") as Texture2D;
						}
					}
				}
				// Shop items are raised by 20 for this step. Step 2 lowers them by the same
				// amount.
				shop.SendMessage("changeItemDepth", 20);
				break;
			case 2 :
				shop.SendMessage("changeItemDepth", -20);
				obToHighlight = GameObject.Find("btBuy");
				foreach(Transform myChild in popupTutorial.transform) if(myChild.name == "pop") 
				{
					StartCoroutine(popupTutoAnimation(myChild.gameObject, new Vector2(0.5f, 0.2f)));
					foreach(Transform myOtherChild in myChild) 
					{
						if(myOtherChild.name == "texte_tuto") 
						{ 
							var txt = myOtherChild.GetComponent<GUIText>();
							txt.text = (hashTuto[String.Empty+id] as string);
						}
						else if(myOtherChild.name == "bulle")
						{
							myOtherChild.GetComponent<GUITexture>().texture = Resources.Load("Images/UI/tuto_bubble/tuto_menu_09") as Texture2D;
						}
					}
				}
				changeDepth(obToHighlight, 20);
				iTween.ColorTo(obToHighlight, iTween.Hash("r", 1f, "g", 1f, "b", 1f, "easeType", "linear", "loopType", "pingPong", "time", 0.3f));
				break;
			case 3:
				obToHighlight = GameObject.Find("btBuy");
				iTween.Stop(obToHighlight);
				iTween.ColorTo(obToHighlight, iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear", "time", 0.2f));
				changeDepth(obToHighlight, -20);
				foreach(Transform myChild in popupTutorial.transform) if(myChild.name == "pop") 
				{
					StartCoroutine(popupTutoAnimation(myChild.gameObject, new Vector2(0.5f, 0.2f)));
					foreach(Transform myOtherChild in myChild) 
					{
						if(myOtherChild.name == "texte_tuto") 
						{ 
							var txt = myOtherChild.GetComponent<GUIText>();
							txt.text = (hashTuto[String.Empty+id] as string);
						}
						else if(myOtherChild.name == "bulle")
						{
							myOtherChild.GetComponent<GUITexture>().texture = null;
						}
					}
				}
				// Step 3 gives the starter pack through the shop and 200 coins without the
				// affordability check.
				shop.SendMessage("offerStartPack");
				setMoneyNoAnimation(200);
				break;
			case 4:
				obToHighlight = GameObject.Find("btBuy");
				iTween.Stop(obToHighlight);
				iTween.ColorTo(obToHighlight, iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear", "time", 0.2f));
				// Instead of reversing the +20 from step 2, this step sets btBuy's z to 2
				// directly.
				var posBut = obToHighlight.transform.position;
				posBut.z = 2;
				obToHighlight.transform.position = posBut;
				foreach(Transform myChild in popupTutorial.transform) if(myChild.name == "pop") 
				{
					StartCoroutine(popupTutoAnimation(myChild.gameObject, new Vector2(0.5f, 0.6f)));
					foreach(Transform myOtherChild in myChild) 
					{
						if(myOtherChild.name == "texte_tuto") 
						{ 
							var txt = myOtherChild.GetComponent<GUIText>();
							txt.text = (hashTuto[String.Empty+id] as string);
						}
						else if(myOtherChild.name == "bulle")
						{
							myOtherChild.GetComponent<GUITexture>().texture = null;
						}
					}
				}
				break;
		}
		// inAnimation stays true during this pause, so a tap cannot start the next step before the
		// popup has settled.
		yield return new WaitForSeconds(0.8f);
		idTutorial++;
		inAnimation = false;
	}
	
	/// <summary>
	/// Pop-in effect: the popup starts at twice its scale with its "bulle" child flattened to zero
	/// height. It moves to viewport point v, shrinks back over 0.2 s, then the bubble springs back
	/// to its height. A popup with no "bulle" child leaves bubble null for the last ScaleTo.
	/// </summary>
	public virtual IEnumerator popupTutoAnimation(GameObject o, Vector2 v)
	{
		var initScale = o.transform.localScale;
		o.transform.localScale = o.transform.localScale * 2;
		var scaleBubble = new Vector3();
		GameObject bubble = null;
		foreach(Transform child in o.transform)
		{
			if(child.name == "bulle")
			{
				scaleBubble = child.localScale;
				child.localScale = new Vector3(child.localScale.x, 0, child.localScale.z);
				bubble = child.gameObject;
			}
		}
		o.transform.position = new Vector3(v.x, o.transform.position.y, o.transform.position.z);
		o.transform.position = new Vector3(o.transform.position.x, v.y, o.transform.position.z);
		iTween.ScaleTo(o, iTween.Hash("x", initScale.x,"y", initScale.y, "easeType", "EaseOutSine", "time", 0.2f));
		yield return new WaitForSeconds(0.2f);
		iTween.ScaleTo(bubble, iTween.Hash("y", scaleBubble.y,"easeType", "spring", "time", 0.4f));
	}
	
	/// <summary>
	/// One-off tutorial. It sets tutoOneShot so buttonClassicAnimation closes it on the next tap
	/// instead of moving the shop steps forward. Unlike tutorialShop, the old popup is destroyed at
	/// once with no slide-out.
	/// </summary>
	public virtual IEnumerator tutorialRampe()
	{
		tutoOneShot = "rampe";
		inTutorial = true;
		allDisable = true;
		inAnimation = true;
		Transform t = null;
		Transform p = null;
		GameObject obToHighlight = null;
		// destroy old tuto
		popupTutorial = GameObject.Find("popupTutorial");
		if(popupTutorial)
        {
			Destroy(popupTutorial);
			btNextTuto = null;
		}
		popupTutorial = Instantiate(Resources.Load("Prefabs/UI/popupTutorial"), new Vector3(0.5f, 0.5f, 0), Quaternion.identity) as GameObject; popupTutorial.name = "popupTutorial";
		yield return new WaitForEndOfFrame();
		btNextTuto = GameObject.Find("btTuto");
		foreach(Transform myChild in popupTutorial.transform) if(myChild.name == "pop") 
		{
			StartCoroutine(popupTutoAnimation(myChild.gameObject, new Vector2(0.5f, 0.6f)));
			foreach(Transform myOtherChild in myChild) 
			{
				if(myOtherChild.name == "texte_tuto") 
				{ 
					var txt = myOtherChild.GetComponent<GUIText>();
					txt.text = (paramManager.textTutoRampe as string);
				}
				else if(myOtherChild.name == "bulle")
				{
					myOtherChild.GetComponent<GUITexture>().texture = Resources.Load("Images/UI/tuto_bubble/tuto_menu_05") as Texture2D;
				}
			}
		}
		inAnimation = false;
	}
	
	/// <summary>
	/// One-off tutorial with the same flow as tutorialRampe, but using the puppet text and image
	/// and a slightly lower popup position.
	/// </summary>
	public virtual IEnumerator tutorialPuppet()
	{
		tutoOneShot = "puppet";
		inTutorial = true;
		allDisable = true;
		inAnimation = true;
		Transform t = null;
		Transform p = null;
		GameObject obToHighlight = null;
		// destroy old tuto
		popupTutorial = GameObject.Find("popupTutorial");
		if(popupTutorial)
        {
			Destroy(popupTutorial);
			btNextTuto = null;
		}
		popupTutorial = Instantiate(Resources.Load("Prefabs/UI/popupTutorial"), new Vector3(0.5f, 0.5f, 0), Quaternion.identity) as GameObject; popupTutorial.name = "popupTutorial";
		yield return new WaitForEndOfFrame();
		btNextTuto = GameObject.Find("btTuto");
		foreach(Transform myChild in popupTutorial.transform) if(myChild.name == "pop") 
		{
			StartCoroutine(popupTutoAnimation(myChild.gameObject, new Vector2(0.5f, 0.55f)));
			foreach(Transform myOtherChild in myChild) 
			{
				if(myOtherChild.name == "texte_tuto") 
				{ 
					var txt = myOtherChild.GetComponent<GUIText>();
					txt.text = (paramManager.textTutoPuppet as string);
				}
				else if(myOtherChild.name == "bulle")
				{
					myOtherChild.GetComponent<GUITexture>().texture = Resources.Load("Images/UI/tuto_bubble/tuto_menu_03a") as Texture2D;
				}
			}
		}
		inAnimation = false;
	}
	
	/// <summary>
	/// One-off tutorial that also highlights "pingoopeche" with z +20 and a color pulse. The
	/// "peche" branch of buttonClassicAnimation stops the pulse and applies z -20.
	/// </summary>
	public virtual IEnumerator tutorialPeche()
	{
		tutoOneShot = "peche";
		inTutorial = true;
		allDisable = true;
		inAnimation = true;
		Transform t = null;
		Transform p = null;
		GameObject obToHighlight = null;
		// destroy old tuto
		popupTutorial = GameObject.Find("popupTutorial");
		if(popupTutorial)
        {
			Destroy(popupTutorial);
			btNextTuto = null;
		}
		popupTutorial = Instantiate(Resources.Load("Prefabs/UI/popupTutorial"), new Vector3(0.5f, 0.5f, 0), Quaternion.identity) as GameObject; popupTutorial.name = "popupTutorial";
		yield return new WaitForEndOfFrame();
		btNextTuto = GameObject.Find("btTuto");
		obToHighlight = GameObject.Find("pingoopeche");
		changeDepth(obToHighlight, 20);
		iTween.ColorTo(obToHighlight, iTween.Hash("r", 1f, "g", 1f, "b", 1f, "easeType", "linear", "loopType", "pingPong", "time", 0.3f));
		foreach(Transform myChild in popupTutorial.transform) if(myChild.name == "pop") 
		{
			StartCoroutine(popupTutoAnimation(myChild.gameObject, new Vector2(0.5f, 0.6f)));
			foreach(Transform myOtherChild in myChild) 
			{
				if(myOtherChild.name == "texte_tuto") 
				{ 
					var txt = myOtherChild.GetComponent<GUIText>();
					txt.text = (paramManager.textTutoPeche as string);
				}
				else if(myOtherChild.name == "bulle")
				{
					myOtherChild.GetComponent<GUITexture>().texture = Resources.Load("Images/UI/tuto_bubble/tuto_menu_pingupeche") as Texture2D;
				}
			}
		}
		inAnimation = false;
	}
	
	/// <summary>
	/// One-off tutorial that highlights btFuel. The "fuel" closing branch stops the pulse and
	/// lowers its z by 20.
	/// </summary>
	public virtual IEnumerator tutorialFuel()
	{
		tutoOneShot = "fuel";
		inTutorial = true;
		allDisable = true;
		inAnimation = true;
		Transform t = null;
		Transform p = null;
		GameObject obToHighlight = null;
		// destroy old tuto
		popupTutorial = GameObject.Find("popupTutorial");
		if(popupTutorial)
        {
			Destroy(popupTutorial);
			btNextTuto = null;
		}
		popupTutorial = Instantiate(Resources.Load("Prefabs/UI/popupTutorial"), new Vector3(0.5f, 0.5f, 0), Quaternion.identity) as GameObject; popupTutorial.name = "popupTutorial";
		yield return new WaitForEndOfFrame();
		btNextTuto = GameObject.Find("btTuto");
		obToHighlight = GameObject.Find("btFuel");
		changeDepth(obToHighlight, 20);
		iTween.ColorTo(obToHighlight, iTween.Hash("r", 1f, "g", 1f, "b", 1f, "easeType", "linear", "loopType", "pingPong", "time", 0.3f));
		foreach(Transform myChild in popupTutorial.transform) if(myChild.name == "pop") 
		{
			StartCoroutine(popupTutoAnimation(myChild.gameObject, new Vector2(0.5f, 0.6f)));
			foreach(Transform myOtherChild in myChild) 
			{
				if(myOtherChild.name == "texte_tuto") 
				{ 
					var txt = myOtherChild.GetComponent<GUIText>();
					txt.text = (paramManager.textTutoFuel as string);
				}
				else if(myOtherChild.name == "bulle")
				{
					myOtherChild.GetComponent<GUITexture>().texture = Resources.Load("Images/UI/tuto_bubble/tuto_menu_08") as Texture2D;
				}
			}
		}
		inAnimation = false;
	}
	
	/// <summary>
	/// Moves the object and its direct children along z by c. Grandchildren move only through their
	/// parent's transform. Calling it again with -c restores the depth.
	/// </summary>
	public virtual void changeDepth(GameObject ob, int c)
	{
		Transform t;
		ob.transform.position = new Vector3(ob.transform.position.x, ob.transform.position.y, (ob.transform.position.z + c));
		foreach(Transform child in ob.transform)
		{
			child.transform.position = new Vector3(child.transform.position.x, child.transform.position.y, (child.transform.position.z + c));
		}
	}
	
	/// <summary>
	/// Shows a coin reward popup for "firstFacebook", "share" or "invite". Any other key leaves the
	/// text null and the base reward 0. A positive "bonus.social" adds 50 to the reward, so a base
	/// of 100 becomes 150. The total is stored in currentMoneyGift for collectOffer.
	/// </summary>
	public virtual IEnumerator popTune(String t)
	{
		inPopupTune = true;
		String textePopup = null;
		var tune = new int();
		if(t == "firstFacebook")
        {
			textePopup = (paramManager.textFacebookPremiereConnection as string);
			tune = paramManager.giftConnection;
			PlayerPrefs.SetInt("firstTimeFacebook", 1);
		}
		else if(t == "share")
        {
			textePopup = (paramManager.textFacebookPremierPartage as string);
			tune = paramManager.giftShare;
		}
		else if(t == "invite")
        {
			textePopup = (paramManager.textFacebookInvite as string);
			tune = paramManager.giftInvite;
		}
		if(PlayerPrefs.GetInt("bonus.social") > 0) tune += 50;
		currentMoneyGift = tune;
		GameObject fadeUI = GameObject.Find("fadeUI");
		// Created off-screen at zero scale, then placed at the screen center (0.5, 0.5) and scaled
		// up. It is named so collectOffer can find it again.
		GameObject myPopup = Instantiate(Resources.Load("Prefabs/UI/popupInfoTune"), new Vector3(100, 100, 45), Quaternion.identity) as GameObject; myPopup.name = "popupTuneOffer";
		foreach(Transform c in myPopup.transform)
		{
			if(c.name == "vignette_collect") foreach(Transform mybut in c) 
			{
				var tu = mybut as Transform;
				tu.GetComponent<GUIText>().text = achievManager.txtCollecter;
			} else if(c.name == "texte_popup")
			{
				c.GetComponent<GUIText>().text = (textePopup as string);
			}
			else if(c.name == "moneyTextGift")
			{
				// The "+amount" label is copied into each child text of moneyTextGift.
				c.GetComponent<GUIText>().text = "+"+tune;
				foreach(Transform child in c) 
				{
					var child2 = child as Transform;
					child2.GetComponent<GUIText>().text = c.GetComponent<GUIText>().text;
				}
			}
		}
		var initSize = myPopup.transform.localScale;
		// Found after the popup is created. Update treats a non-null btCollectOfferTune as a live
		// collect button.
		btCollectOfferTune = GameObject.Find("btCollecteOfferTune");
		myPopup.transform.localScale = Vector3.zero;
		myPopup.transform.position = new Vector3(myPopup.transform.position.x, 0.5f, myPopup.transform.position.z);
		myPopup.transform.position = new Vector3(0.5f, myPopup.transform.position.y, myPopup.transform.position.z);
		iTween.ScaleTo(myPopup, iTween.Hash("x", initSize.x,"y", initSize.y, "easeType", "easeOutSine", "time", 0.3f));
		fadeUI.SendMessage("fadeInMiddle");
		yield return new WaitForSeconds(0.3f);
	}
	
	/// <summary>
	/// Opens the daily gift. The envelope scales in at the screen center behind a fade. inGift is
	/// set only after the 0.5 s entrance, so taps during the animation are ignored.
	/// </summary>
	public virtual IEnumerator dailyGift()
	{
		giftAnimation = true;
		GameObject fadeUI = GameObject.Find("fadeUI");
		enveloppe = Instantiate(Resources.Load("Prefabs/UI/enveloppe"), new Vector3(100, 100, 45), Quaternion.identity) as GameObject;
		var initSize = enveloppe.transform.localScale;
		enveloppe.transform.localScale = Vector3.zero;
		enveloppe.transform.position = new Vector3(enveloppe.transform.position.x, 0.5f, enveloppe.transform.position.z);
		enveloppe.transform.position = new Vector3(0.5f, enveloppe.transform.position.y, enveloppe.transform.position.z);
		iTween.ScaleTo(enveloppe, iTween.Hash("x", initSize.x,"y", initSize.y, "easeType", "easeOutSine", "time", 0.5f));
		fadeUI.SendMessage("fadeInMiddle");
		yield return new WaitForSeconds(0.5f);
		inGift = true;
	}
	
	/// <summary>
	/// Runs after a tap on the envelope. The envelope's children switch to the opened texture, the
	/// envelope shrinks away, and a reward popup bounces up from below the screen.
	/// </summary>
	public virtual IEnumerator getGift()
	{
		inAnimation = true;
		GameObject fadeUI = GameObject.Find("fadeUI");
		GetComponent<AudioSource>().PlayOneShot(soundEnveloppe);
		foreach(Transform child in enveloppe.transform) 
		{
			var myEnveloppe = child as Transform;
			myEnveloppe.GetComponent<GUITexture>().texture = enveloppeOpened;
		}
		yield return new WaitForSeconds(0.7f);
		iTween.ScaleTo(enveloppe, iTween.Hash("x", 0, "y", 0, "easeType", "easeOutSine", "time", 0.5f));
		GameObject popupGift = Instantiate(Resources.Load("Prefabs/UI/monAndDad"), new Vector3(100, 100, 0), Quaternion.identity) as GameObject; popupGift.name = "popupGift";
		popupGift.transform.position = new Vector3(0.5f, -0.5f, 0);
		// UnityEngine.Random.Range on ints never returns the max. For example, a min of 50 and a
		// max of 100 gives 50 to 99.
		randMoneyGift = UnityEngine.Random.Range(paramManager.dailygiftMin, paramManager.dailygiftMax);
		foreach(Transform child in popupGift.transform)
		{
			var tr = child as Transform;
			if(tr.name == "moneyTextGift")
			{
				tr.GetComponent<GUIText>().text = "+"+randMoneyGift;
				foreach(Transform child2 in tr) 
				{
					var tr2 = child2 as Transform;
					tr2.GetComponent<GUIText>().text = tr.GetComponent<GUIText>().text;
				}
			} else if(tr.name == "title")
			{
				tr.GetComponent<GUIText>().text = (paramManager.textGift as string);
			}
			else if(tr.name == "vignette_collect") foreach(Transform mybut in tr) 
			{
				var tu = mybut as Transform;
				tu.GetComponent<GUIText>().text = achievManager.txtCollecter;
			}
		}
		// Found before the envelope is destroyed. Update only tests this button once enveloppe is
		// null, which happens after the one-second wait.
		btCollectMonDad = GameObject.Find("btCollecteMomAndDad");
		iTween.MoveTo(popupGift, iTween.Hash("y", 0.5f, "easeType", "easeOutBounce", "time", 0.8f));
		yield return new WaitForSeconds(1);
		Destroy(enveloppe);
	}
	
	/// <summary>
	/// Pays out the daily gift. It clears inGift first so that later taps are ignored. It hides the
	/// collect label, sends 5 coins to the coin bar, adds randMoneyGift, then slides the popup off
	/// the top. Clearing giftAnimation last lets Start go on.
	/// </summary>
	public virtual IEnumerator collectGift()
	{
		inGift = false;
		GameObject fadeUI = GameObject.Find("fadeUI");
		GameObject popupGift = GameObject.Find("popupGift");
		foreach(Transform child in popupGift.transform)
		{
			var tr = child as Transform;
			if(tr.name == "vignette_collect")
			{
				foreach(Transform mybut in tr) 
				{
					var tu = mybut as Transform;
					tu.GetComponent<GUIText>().text = String.Empty;
				}
				tr.GetComponent<GUITexture>().enabled = false;
			}
		}
		// moneyTextGift is found by name across the scene, so this relies on the gift popup being
		// the only object with that name.
		StartCoroutine(moneyAnimation(5, GameObject.Find("moneyTextGift")));
		setMoney(randMoneyGift, true);
		yield return new WaitForSeconds(1.5f);
		iTween.MoveTo(popupGift, iTween.Hash("y", 1.6f, "easeType", "linear", "time", 0.4f));
		yield return new WaitForSeconds(0.4f);
		fadeUI.SendMessage("fadeOut");
		Destroy(popupGift);
		inAnimation = false;
		giftAnimation = false;
	}
	
	/// <summary>
	/// Pays out the popTune reward. It follows the same steps as collectGift and ends by clearing
	/// inPopupTune so Start can go on.
	/// </summary>
	public virtual IEnumerator collectOffer()
	{
		inAnimation = true;
		// Cleared at once so that further taps reach no button while this coroutine runs, which
		// stops a second payout.
		btCollectOfferTune = null;
		GameObject fadeUI = GameObject.Find("fadeUI");
		GameObject popup = GameObject.Find("popupTuneOffer");
		foreach(Transform child in popup.transform)
		{
			var tr = child as Transform;
			if(tr.name == "vignette_collect")
			{
				foreach(Transform mybut in tr) 
				{
					var tu = mybut as Transform;
					tu.GetComponent<GUIText>().text = String.Empty;
				}
				tr.GetComponent<GUITexture>().enabled = false;
			}
		}
		StartCoroutine(moneyAnimation(5, GameObject.Find("moneyTextGift")));
		setMoney(currentMoneyGift, true);
		yield return new WaitForSeconds(1.5f);
		iTween.MoveTo(popup, iTween.Hash("y", 1.6f, "easeType", "linear", "time", 0.4f));
		yield return new WaitForSeconds(0.4f);
		fadeUI.SendMessage("fadeOut");
		Destroy(popup);
		inPopupTune = false;
		inAnimation = false;
	}
	
	/// <summary>
	/// Spawns nb coins at ob's position, one every 0.05 s. For example, 5 coins take 0.25 s, and
	/// each is sent "launch" with coinBarre as the target. Setting z to 60 draws the coins in front
	/// of the popups.
	/// </summary>
	public virtual IEnumerator moneyAnimation(int nb, GameObject ob)
	{
		Vector3 pos = ob.transform.position;
		pos.z = 60;
		for(var i = 0; i < nb; i++)
		{
			GameObject coin = Instantiate(Resources.Load("Prefabs/UI/coin2DShop"), pos, Quaternion.identity) as GameObject;
			coin.SendMessage("launch", GameObject.Find("coinBarre"));
			yield return new WaitForSeconds(0.05f);
		}
		yield return new WaitForSeconds(1);
	}
	
	/// <summary>
	/// Adds howMany, which may be negative, and returns "done". Unless init is true, it returns
	/// "notEnough" and changes nothing when money is below the size of the amount. For example,
	/// money 50 with -80 is refused, while money 100 with -80 leaves 20. The total is clamped at 0,
	/// formatted, shown in moneyText and its child texts, and saved.
	/// </summary>
	public virtual String setMoney(int howMany, bool init)
	{
		if(!init && money < Mathf.Abs(howMany)) return "notEnough";
		money += howMany;
		if(money < 0) money = 0;
		var moneyString = arrangeNumber(money+String.Empty);
		moneyText.GetComponent<GUIText>().text = moneyString;
		foreach(Transform child in moneyText.transform) 
		{
			var tr = child as Transform;
			tr.GetComponent<GUIText>().text = moneyText.GetComponent<GUIText>().text;
		}
		PlayerPrefs.SetInt("money", money);
		return "done";
	}
	
	/// <summary>
	/// Same as setMoney without the enough-money check or the clamp at zero.
	/// </summary>
	public virtual String setMoneyNoAnimation(int howMany)
	{
		money += howMany;
		var moneyString = arrangeNumber(money+String.Empty);
		moneyText.GetComponent<GUIText>().text = moneyString;
		foreach(Transform child in moneyText.transform) 
		{
			var tr = child as Transform;
			tr.GetComponent<GUIText>().text = moneyText.GetComponent<GUIText>().text;
		}
		PlayerPrefs.SetInt("money", money);
		return "done";
	}
	
	public virtual void setInAnimation(bool b)
	{
		inAnimation = b;
	}
	
	public virtual bool getInAnimation()
	{
		return inAnimation;
	}
	
	/// <summary>
	/// Counts items from paramManager.checkAffordable("all"). A positive count shows the badge,
	/// writes the number into its text children and grandchildren, and sends "launch". A zero count
	/// hides the badge.
	/// </summary>
	public virtual void updateShopNotification()
	{
		var notifCount = paramManager.checkAffordable("all");
		foreach(Transform child in btShop.transform.parent.gameObject.transform)
		{
			if(child.name == "notification") if(notifCount > 0) 
			{
				if(!child.gameObject.active) child.gameObject.SetActiveRecursively(true);
				foreach(Transform myChild in child) 
				{
					myChild.GetComponent<GUIText>().text = notifCount+String.Empty;
					foreach(Transform myOtherChild in myChild) 
					{
						myOtherChild.GetComponent<GUIText>().text = notifCount+String.Empty;
					}
				}
				child.gameObject.SendMessage("launch", SendMessageOptions.DontRequireReceiver);
			} 
			else
			{
				child.gameObject.SetActiveRecursively(false);
			}
		}
	}
	
	public virtual void updateAchievementNotification()
	{
		// Works like updateShopNotification but counts unclaimed achievements. It refreshes the
		// shop badge too, so one call updates both.
		var notifCount = achievManager.checkUnclaimAchievement();
		foreach(Transform child in btAchievement.transform.parent.gameObject.transform)
		{
			if(child.name == "notification") if(notifCount > 0) 
			{
				if(!child.gameObject.active) child.gameObject.SetActiveRecursively(true);
				foreach(Transform myChild in child) 
				{
					myChild.GetComponent<GUIText>().text = notifCount+String.Empty;
					foreach(Transform myOtherChild in myChild) 
					{
						myOtherChild.GetComponent<GUIText>().text = notifCount+String.Empty;
					}
				}
				child.gameObject.SendMessage("launch", SendMessageOptions.DontRequireReceiver);
			} 
			else
			{
				child.gameObject.SetActiveRecursively(false);
			}
		}
		updateShopNotification();
	}
	
	// Update
	public virtual void Update()
	{
		// Gift input comes first. While the envelope exists only it responds to taps. After
		// getGift destroys it, the collect button takes over. In both cases a press and a release
		// must both land on it.
		if(inGift)
        {
			if(Input.GetMouseButtonDown(0)) 
			{
				if(enveloppe != null) foreach(Transform child in enveloppe.transform) 
				{
					var myEnveloppe = child as Transform;
					if(myEnveloppe.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onEnveloppe) onEnveloppe = true;
				}
				else if(btCollectMonDad != null && btCollectMonDad.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onCollect) onCollect = true;
			}
			else if(Input.GetMouseButtonUp(0))
			{
				if(enveloppe != null) foreach(Transform child in enveloppe.transform) 
				{
					var myEnveloppe = child as Transform;
					if(myEnveloppe.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onEnveloppe)
					{
						onEnveloppe = false;
						if(!giftGetted)
                        {
							giftGetted = true;
							StartCoroutine(getGift());
						}
					}
				}
				else if(btCollectMonDad != null && btCollectMonDad.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onCollect)
				{
					onCollect = false;
					StartCoroutine(collectGift());
				}
			}
		}
		// This acts on mouse-down, with no press-release pair like the other buttons.
		if(inPopupTune) if(Input.GetMouseButtonDown(0) && btCollectOfferTune != null && btCollectOfferTune.GetComponent<GUITexture>().HitTest(Input.mousePosition))
			StartCoroutine(collectOffer());
		// The tutorial button is checked before the general guard below, because allDisable blocks
		// menu buttons but not this one.
		if(inTutorial && !inAnimation) 
		{
			if(Input.GetMouseButtonDown(0))
			{
				if(btNextTuto.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onNextTuto) onNextTuto = true;
			}
			else if(Input.GetMouseButtonUp(0) && btNextTuto.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onNextTuto)
			{
				StartCoroutine(buttonClassicAnimation(btNextTuto));
				onNextTuto = false;
			}
		}
		
		// Menu buttons respond only when nothing else is in progress and the game is not paused
		// (timeScale above 0).
		if(!inAnimation && !sureToQuit && !allDisable && !(Time.timeScale <= 0) && !inGift && !inPopupTune) 
		{
			if(Input.GetMouseButtonDown(0))
			{
				// The else-if chain means one press flags at most one button. A tab whose screen
				// is already open cannot be flagged.
				if(btPlay.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onPlay) onPlay = true;					
				else if(btClassement.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onClassement && categorie != "classement") onClassement = true;					
				else if(btShop.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onShop && categorie != "shop") onShop = true;
				else if(btShopTune.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onShopTune && categorie != "shopTune") onShopTune = true;	
				else if(btMoreMoney.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBtMoreMoney && categorie != "shopTune") onBtMoreMoney = true;
				else if(btAchievement.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onAchievement && categorie != "achievement") onAchievement = true;
				else if(btHome.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBtHome) onBtHome = true;
			}
			else if(Input.GetMouseButtonUp(0)) 
			{		
				if(btPlay.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onPlay) 
				{
					GetComponent<AudioSource>().PlayOneShot(playSound);
					StartCoroutine(buttonAnimation(btPlay, true));
					onPlay = false;
				}						
				else if(btClassement.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onClassement)
				{
					GetComponent<AudioSource>().PlayOneShot(soundWoosh);
					StartCoroutine(buttonAnimation(btClassement, true));
					onClassement = false;
				}					
				else if(btShop.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onShop)
				{
					GetComponent<AudioSource>().PlayOneShot(soundWoosh);
					StartCoroutine(buttonAnimation(btShop, true));
					onShop = false;
				}						
				else if(btShopTune.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onShopTune)
				{
					GetComponent<AudioSource>().PlayOneShot(soundWoosh);
					StartCoroutine(buttonAnimation(btShopTune, true));
					onShopTune = false;
				}	
				else if(btMoreMoney.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtMoreMoney)
				{
					// The plus button opens the same screen as btShopTune after bouncing its
					// parent.
					btMoreMoney.transform.parent.gameObject.SendMessage("bounce");
					StartCoroutine(buttonAnimation(btShopTune, true));
					onBtMoreMoney = false;
				}	
				else if(btAchievement.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onAchievement)
				{
					GetComponent<AudioSource>().PlayOneShot(soundWoosh);
					StartCoroutine(buttonAnimation(btAchievement, true));
					onAchievement = false;
				}
				else if(btHome.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtHome)
				{
					StartCoroutine(buttonAnimation(btHome, true));
					onBtHome = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Hands the popup key to popupManager through SendMessage. The popup itself is built there.
	/// </summary>
	public virtual void setPopup(String t)
	{
		var popupManager = GameObject.Find("popupManager");
		popupManager.SendMessage("setPopup", t);
	}
	
	/// <summary>
	/// Adds thousands separators by string length, for numbers up to 7 digits. For example, "1234"
	/// becomes "1,234", "123456" becomes "123,456", and "1234567" becomes "1,234567" and then
	/// "1,234,567". Shorter or longer strings are returned unchanged.
	/// </summary>
	public virtual String arrangeNumber(String str)
	{
		if(str.Length == 4) str = str.Insert(1, ",");
		else if(str.Length == 5) str = str.Insert(2, ",");
		else if(str.Length == 6) str = str.Insert(3, ",");
		else if(str.Length == 7 ) 
		{
			str = str.Insert(1, ",");
			str = str.Insert(5, ",");
		}
		return str;
	}
	
	/// <summary>
	/// Moves a tapped tab to the top of the menu. Its slot comes from the parent's y: the index is
	/// the rounded absolute value of y/0.18 − 5. For example, y = 0.9 gives 0, so nothing happens,
	/// and y = 0.54 gives 2. The list must already be in that slot order for the RemoveAt to remove
	/// the right entry.
	/// </summary>
	public virtual IEnumerator menuAnimation(GameObject ob)
	{
		var id = Mathf.Abs(Mathf.RoundToInt((ob.transform.parent.gameObject.transform.position.y/0.18f) - 5));
		if(id == 0) yield break;
		iTween.MoveTo(ob.transform.parent.gameObject, iTween.Hash("x", -0.15f, "easeType", "linear", "time", 0.1f));
		yield return new WaitForSeconds(0.1f);
		Array tempAr = new Array(new System.Object[]{ob});
		listBtMenu.RemoveAt(id);
		for(var i = 0; i < listBtMenu.length; i++)
		{
			tempAr.Push(listBtMenu[i]);
		}
		listBtMenu.Clear();
		listBtMenu = tempAr;
		for(var j = listBtMenu.length -1; j > 0 ;j--)
		{
			// The other tabs go from the bottom up to y = 0.87 − 0.16·j. For example, j = 1, 2 and
			// 3 give 0.71, 0.55 and 0.39. The chosen tab then snaps to y 0.9.
			var posY = 0.87f - (0.16f * j);
			var o = listBtMenu[j] as GameObject;
			iTween.MoveTo(o.transform.parent.gameObject, iTween.Hash("x", -0.01f, "y", posY, "easeType", "linear", "time", 0.05f));
			yield return new WaitForSeconds(0.05f);
		}
		ob.transform.parent.gameObject.transform.position = new Vector3(ob.transform.parent.gameObject.transform.position.x, 0.9f, ob.transform.parent.gameObject.transform.position.z);
		iTween.MoveTo(ob.transform.parent.gameObject, iTween.Hash("x", -0.005f, "easeType", "linear", "time", 0.1f));
		yield return new WaitForSeconds(0.1f);
	}
	
	/// <summary>
	/// Pulses a button (ping-pong at 1.1x, one up-and-down over 0.2 s), then restores its exact
	/// scale. Only btTuto does anything after that. It either advances the shop tutorial or closes
	/// the current one-off tutorial.
	/// </summary>
	public virtual IEnumerator buttonClassicAnimation(GameObject ob)
	{
		var obScale = ob.transform.localScale;
		inAnimation = true;
		iTween.ScaleTo(ob, iTween.Hash("x", (ob.transform.localScale.x * 1.1f), "y", (ob.transform.localScale.y * 1.1f), "easeType", "linear", "loopType", "pingPong", "time", 0.1f));
		yield return new WaitForSeconds(0.2f);
		iTween.Stop(ob);
		ob.transform.localScale = obScale;
		bool isNameChange = new bool();
		// The temporary rename lets btBuy use the btTuto case during the tutorial. The original
		// name is put back first thing inside that case.
		if(inTutorial && ob.name == "btBuy") 
		{
			ob.name = "btTuto";
			isNameChange = true;
		}
		switch(ob.name)
		{
			case "btTuto" :
				if(isNameChange) ob.name = "btBuy";
				// The shop tutorial ends when idTutorial reaches the number of texts. Finishing it
				// saves "tutorialShop" and "playFirstTime" as 1, so Start neither starts it again
				// nor lowers the play button.
				if(tutoOneShot == "no") if(idTutorial >= hashTuto.Count) 
				{
					foreach(Transform myChild in popupTutorial.transform) if(myChild.name == "pop")
					{
						iTween.MoveTo(myChild.gameObject, iTween.Hash("y", (-0.4f),"easeType","linear","time", 0.3f));
						yield return new WaitForSeconds(0.3f);
					}
					Destroy(popupTutorial);
					inTutorial = false;
					inAnimation = false;
					allDisable = false;
					PlayerPrefs.SetInt("tutorialShop", 1);
					PlayerPrefs.SetInt("playFirstTime", 1);
					iTween.MoveTo(btPlay, iTween.Hash("y", 0.11533f, "easeType", "EaseOutSine", "time", 0.4f));
					shop.SendMessage("setIconeStuff");
				}
				else
				{
					// A player whose "playFirstTime" is already 1 skips step 4 and moves straight
					// to 5.
					if(PlayerPrefs.GetInt("playFirstTime") == 1 && idTutorial == 4) idTutorial = 5;
					StartCoroutine(tutorialShop(idTutorial));
				}
				else if(tutoOneShot == "fuel") 
				{
					foreach(Transform myChild in popupTutorial.transform) if(myChild.name == "pop")
					{
						iTween.MoveTo(myChild.gameObject, iTween.Hash("y", (-0.4f),"easeType","linear","time", 0.3f));
						yield return new WaitForSeconds(0.3f);
					}
					Destroy(popupTutorial);
					inTutorial = false;
					inAnimation = false;
					allDisable = false;
					GameObject obToHighlight = GameObject.Find("btFuel");
					iTween.Stop(obToHighlight);
					iTween.ColorTo(obToHighlight, iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear", "time", 0.2f));
					changeDepth(obToHighlight, -20);
					tutoOneShot = "no";
				}
				else if(tutoOneShot == "rampe") 
				{
					foreach(Transform myChild in popupTutorial.transform) if(myChild.name == "pop")
					{
						iTween.MoveTo(myChild.gameObject, iTween.Hash("y", (-0.4f),"easeType","linear","time", 0.3f));
						yield return new WaitForSeconds(0.3f);
					}
					Destroy(popupTutorial);
					inTutorial = false;
					inAnimation = false;
					allDisable = false;
					tutoOneShot = "no";
				}
				else if(tutoOneShot == "peche") 
				{
					foreach(Transform myChild in popupTutorial.transform) if(myChild.name == "pop")
					{
						iTween.MoveTo(myChild.gameObject, iTween.Hash("y", (-0.4f),"easeType","linear","time", 0.3f));
						yield return new WaitForSeconds(0.3f);
					}
					Destroy(popupTutorial);
					inTutorial = false;
					inAnimation = false;
					allDisable = false;
					GameObject obToHighlightPeche = GameObject.Find("pingoopeche");
					iTween.Stop(obToHighlightPeche);
					iTween.ColorTo(obToHighlightPeche, iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear", "time", 0.2f));
					changeDepth(obToHighlightPeche, -20);
					tutoOneShot = "no";
				}
				else if(tutoOneShot == "puppet") 
				{
					foreach(Transform myChild in popupTutorial.transform) if(myChild.name == "pop")
					{
						iTween.MoveTo(myChild.gameObject, iTween.Hash("y", (-0.4f),"easeType","linear","time", 0.3f));
						yield return new WaitForSeconds(0.3f);
					}
					Destroy(popupTutorial);
					inTutorial = false;
					inAnimation = false;
					allDisable = false;
					tutoOneShot = "no";
				}
			break;
		}
	}
	
	/// <summary>
	/// Handles a tab, play or home button. With animate, a tab shrinks the old selected tab back
	/// and grows the new one by 1.3x1.2. Play and home pulse at 1.1x. Without animate, the tab is
	/// set to 1.3x at once. Tab cases then swap the sub-screen and clear inAnimation.
	/// </summary>
	public virtual IEnumerator buttonAnimation(GameObject ob, bool animate)
	{
		var obScale = ob.transform.localScale;
		inAnimation = true;
		if(animate)
		{
			if(ob.name != "btPlay" && ob.name != "btHome") iTween.ScaleTo(menuSelected, iTween.Hash("x", menuSelectedSize.x, "y", menuSelectedSize.y, "z", menuSelectedSize.z, "easeType", "linear", "time", 0.15f));
			if(ob.name != "btPlay" && ob.name != "btHome") iTween.ScaleTo(ob, iTween.Hash("x", (ob.transform.localScale.x * 1.3f), "y", (ob.transform.localScale.y * 1.2f), "easeType", "linear", "time", 0.15f));
			else iTween.ScaleTo(ob, iTween.Hash("x", (ob.transform.localScale.x * 1.1f), "y", (ob.transform.localScale.y * 1.1f), "easeType", "linear", "time", 0.15f));
			yield return new WaitForSeconds(0.15f);
			iTween.Stop(ob);
		}
		else
		{
			// The instant path sets z scale to 1. This is the path Start uses to show the opening
			// tab.
			ob.transform.localScale = new Vector3(ob.transform.localScale.x * 1.3f, ob.transform.localScale.y, ob.transform.localScale.z);
			ob.transform.localScale = new Vector3(ob.transform.localScale.x, ob.transform.localScale.y * 1.3f, ob.transform.localScale.z);
			ob.transform.localScale = new Vector3(ob.transform.localScale.x, ob.transform.localScale.y, 1);
		}
		switch(ob.name)
		{
			case "btPlay" :
				// Play and home leave inAnimation true, so menu input stays blocked while the
				// scene fades out.
				killScreen();
				var nbPlay = PlayerPrefs.GetInt("nbPartie");
				nbPlay++;
				// Counting the play here is what Start later checks against 3, 5, 15 and the other
				// thresholds.
				PlayerPrefs.SetInt("nbPartie", nbPlay);
				Destroy(GameObject.Find("musicIntro"));
				this.fade.SendMessage("fadeIn", "Game");
			break;
			case "btHome" :
				killScreen();
				this.fade.SendMessage("fadeIn", "intro");
			break;
			case "btClassement" :
				killScreen();
				// The scale saved before the enlargement is kept, so the next tab change returns
				// this tab to normal size.
				menuSelectedSize = obScale;
				menuSelected = ob;
				addScreen("classement");
				inAnimation = false;
			break;
			case "btShop" :
				killScreen();
				menuSelectedSize = obScale;
				menuSelected = ob;
				addScreen("shop");
				inAnimation = false;
			break;
			case "btShopTune" :
				killScreen();
				menuSelectedSize = obScale;
				menuSelected = ob;
				addScreen("shopTune");
				inAnimation = false;
			break;
			case "btAchievement" :
				killScreen();
				menuSelectedSize = obScale;
				menuSelected = ob;
				addScreen("achievement");
				inAnimation = false;
			break;
		}
	}
	
	/// <summary>
	/// Closes whatever screen categorie names. The shop, achievement and shopTune objects are
	/// destroyed, while "classement" is closed through a message. An empty categorie does nothing.
	/// </summary>
	public virtual void killScreen()
	{
		switch(categorie)
		{
			case "shop":
				Destroy(this.shop);
			break;
			case "classement":
				fb.SendMessage("closeFacebook");
			break;
			case "achievement":
				Destroy(achievement);
			break;
			case "shopTune":
				Destroy(shopTune);
			break;
		}
	}
	
	/// <summary>
	/// Sets categorie before building, so killScreen and Update see the new screen. Unused assets
	/// are released first to free the last screen's memory.
	/// </summary>
	public virtual void addScreen(String s)
	{
		categorie = s;
		Resources.UnloadUnusedAssets();
		switch(categorie)
		{
			case "shop":
				shop = Instantiate(obShop, Vector3.zero, Quaternion.identity) as GameObject; shop.name = "shop";
			break;
			case "classement":
				fb.SendMessage("launchFacebook", false);
			break;
			case "achievement":
				achievement = Instantiate(Resources.Load("Prefabs/UI/achievement"), Vector3.zero, Quaternion.identity) as GameObject; achievement.name = "achievement";
			break;
			case "shopTune":
				shopTune = Instantiate(Resources.Load("Prefabs/UI/realMoney"), new Vector3(0.55f, 0.54f, 0), Quaternion.identity) as GameObject;	shopTune.name = "shopTune";
			break;
		}
	}
	
	/// <summary>
	/// Only "shopTune" is handled. Other keys do nothing.
	/// </summary>
	public virtual void gotoScreen(String t)
	{
		switch(t)
		{
			case "shopTune":
				StartCoroutine(buttonAnimation(btShopTune, true));
			break;
		}
	}
	
	public virtual void Main()
	{
	}
}
