/*
 * Runs the title menu. Start restores saved PlayerPrefs settings into the button textures, finds
 * or creates the shared manager objects, waits for localization and parameters to finish loading,
 * and collapses the social and option bars so only their backgrounds show. Update turns a mouse
 * press followed by a release over the same GUITexture into a call to buttonAnimation, which
 * pulses the button and then acts according to the GameObject's name. The inAnimation, sureToQuit
 * and inChecking flags block all input while any of them is set. The Facebook like check and its
 * diamond reward run from Start, when the app resumes, and from the like button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using Prime31;
using UnityEngine;
using UnityScript.Lang;
/// <summary>
/// Holds the scene references set in the Inspector and the private press flags. Each on* flag
/// records that a press began on one button, so only a release over that same button triggers it.
/// </summary>
[Serializable]
public class intro : MonoBehaviour {
	public GameObject uiSocial;
	public GameObject btSocial;
	public GameObject uiOption;
	public GameObject btOption;
	public Texture2D sonOn;
	public Texture2D sonOff;
	public Texture2D tutoOn;
	public Texture2D tutoOff;
	public Texture2D acceleroOn;
	public Texture2D acceleroOff;
	public GameObject btRateMe;
	public GameObject btLike;
	private bool onRateMe;
	private bool onLike;
	private bool onOption;
	private bool inOption;
	/// <summary>
	/// Index of the option-bar button last pressed; it is read on release together with onBt.
	/// </summary>
	private int idBtOption;
	public GameObject[] listBtOption;
	/// <summary>
	/// Original local scales of listBtOption in index order. Start captures them before the buttons
	/// are shrunk to zero, so showUIoption can grow them back.
	/// </summary>
	private UnityScript.Lang.Array arSizeOption;
	public GameObject btPlay;
	public GameObject btClear;
	public GameObject btCheat;
	public GUIText txtCheat;
	public GameObject btVoucher;
	public GameObject btLoterie;
	private bool onLoterie;
	private bool onVoucher;
	private bool onCheat;
	/// <summary>
	/// While true, Update ignores all input. buttonAnimation sets it; the action it runs or the bar
	/// animations clear it.
	/// </summary>
	private bool inAnimation;
	private bool sureToQuit;
	private bool onClear;
	private bool onPlay;
	private bool onSocial;
	private bool inSocial;
	/// <summary>
	/// One flag shared by the social and option button lists, so at most one bar button is held at
	/// a time.
	/// </summary>
	private bool onBt;
	/// <summary>
	/// Original local scales of listBtSocial in index order, used by showUIsocial to reopen the
	/// bar.
	/// </summary>
	private UnityScript.Lang.Array arSize;
	public GameObject[] listBtSocial;
	private int idBtSocial;
	private GameObject fb;
	private GameObject fade;
	private parameterManager paramScript;
	private facebookAPI scFacebook;
	public localizationManager locaScript;
	public AudioClip soundPlay;
	public string idItunes;
	/// <summary>
	/// True while checklikePosted waits for the server reply; it also blocks input in Update.
	/// </summary>
	private bool inChecking;
	public GameObject bulleLike;
	public GUIText txtBulleLike;
	public GUITexture diamondLike;
	/// <summary>
	/// Set before the first-play popup and cleared by popControlClosed; buttonAnimation polls it
	/// every frame.
	/// </summary>
	private bool popControl;
	/// <summary>
	/// The arrays are created here so they exist before Start pushes the saved scales into them.
	/// </summary>
	public intro() {
		arSizeOption = new UnityScript.Lang.Array();
		arSize = new UnityScript.Lang.Array();
	}
	public virtual IEnumerator Start() {
		// A stored 0, which is also the value when the key is missing, moves the loterie button to
		// x = 100. GUITexture positions use a 0 to 1 screen range, so this puts the button far off
		// screen.
		if (PlayerPrefs.GetInt("loterieDone") == 0) {
			Vector3 loteriePos = btLoterie.transform.position;
			loteriePos.x = 100;
			btLoterie.transform.position = loteriePos;
		}
		if (PlayerPrefs.GetInt("cheatMode") == 1) {
			txtCheat.text = "cheat ON";
		}
		else {
			txtCheat.text = "cheat OFF";
		}
		GameObject.Find("timeManager").SendMessage("getTime");
		fade = GameObject.Find("fade");
		// -1 is SleepTimeout.NeverSleep, so the screen stays on while the menu is open.
		Screen.sleepTimeout = -1;
		Application.targetFrameRate = 60;
		if (!PlayerPrefs.HasKey("sound")) {
			PlayerPrefs.SetInt("sound", 1);
		}
		if (!PlayerPrefs.HasKey("nbLaunchPingu")) {
			PlayerPrefs.SetInt("nbLaunchPingu", 0);
		}
		int sound = PlayerPrefs.GetInt("sound");
		AudioListener generalSound = (AudioListener)Camera.main.GetComponent(typeof(AudioListener));
		// sound is 0 or 1, so this either mutes all audio or restores it to full volume.
		AudioListener.volume = sound;
		GameObject soundButton = GameObject.Find("btSon");
		if (sound == 0) {
			soundButton.GetComponent<GUITexture>().texture = sonOff;
		}
		else {
			soundButton.GetComponent<GUITexture>().texture = sonOn;
		}
		GameObject btAcc = GameObject.Find("btAccelero");
		int acc = PlayerPrefs.GetInt("accelero");
		// A stored 0 means the accelerometer is on, so 0 shows acceleroOn and 1 shows acceleroOff.
		if (acc == 0) {
			btAcc.GetComponent<GUITexture>().texture = acceleroOn;
		}
		else {
			btAcc.GetComponent<GUITexture>().texture = acceleroOff;
		}
		GameObject tutoButton = GameObject.Find("btTuto");
		int reactiveTuto = PlayerPrefs.GetInt("reactiveTuto");
		if (reactiveTuto == 1) {
			tutoButton.GetComponent<GUITexture>().texture = tutoOn;
		}
		else {
			tutoButton.GetComponent<GUITexture>().texture = tutoOff;
		}
		// Before the first game the tutorial button is drawn at alpha 0.3. If it is one of
		// listBtOption, Update ignores presses on it because its alpha is at most 0.4.
		if (PlayerPrefs.GetInt("playFirstTime") == 0) {
			Color tutoColor = tutoButton.GetComponent<GUITexture>().color;
			tutoColor.a = 0.3f;
			tutoButton.GetComponent<GUITexture>().color = tutoColor;
		}
		// Each shared manager is looked up by name and instantiated from Resources only if it is
		// absent. The rename removes the "(Clone)" suffix that Instantiate adds, so later Find
		// calls by name succeed.
		GameObject music = GameObject.Find("musicIntro");
		if (!music) {
			music = ((GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("Prefabs/musicIntro", typeof(GameObject)), Vector3.zero, Quaternion.identity));
			music.name = "musicIntro";
		}
		// The bars start off to the left; showUIsocial and showUIoption slide them to x = 0 when
		// opened.
		Vector3 socialPos = uiSocial.transform.position;
		socialPos.x = -0.5f;
		uiSocial.transform.position = socialPos;
		Vector3 optionPos = uiOption.transform.position;
		optionPos.x = -0.25f;
		uiOption.transform.position = optionPos;
		GameObject facebookObject = GameObject.Find("FACEBOOK");
		if (!facebookObject) {
			facebookObject = ((GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("prefabs/FacebookAPI/FACEBOOK", typeof(GameObject)), Vector3.zero, Quaternion.identity));
		}
		scFacebook = (facebookAPI)(facebookObject.GetComponent(typeof(facebookAPI)));
		GameObject locaManager = GameObject.Find("localizationManager");
		if (!locaManager) {
			locaManager = ((GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("Prefabs/UI/localizationManager", typeof(GameObject)), Vector3.zero, Quaternion.identity));
			locaManager.name = "localizationManager";
		}
		locaScript = (localizationManager)(locaManager.GetComponent(typeof(localizationManager)));
		// Localized text is needed below for the like bubble, so the coroutine yields one frame at
		// a time until the manager reports loaded.
		while (!locaScript.loaded) {
			yield return null;
		}
		GameObject popupManager = GameObject.Find("popupManager");
		if (!popupManager) {
			popupManager = ((GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("Prefabs/UI/popupManager", typeof(GameObject)), Vector3.zero, Quaternion.identity));
			popupManager.name = "popupManager";
		}
		GameObject paramManager = GameObject.Find("parameterManager");
		if (!paramManager) {
			paramManager = ((GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("Prefabs/UI/parameterManager", typeof(GameObject)), Vector3.zero, Quaternion.identity));
			paramManager.name = "parameterManager";
		}
		paramScript = (parameterManager)(paramManager.GetComponent(typeof(parameterManager)));
		// Later actions read parameterManager values such as the rate-me texts and likeReward, so
		// setup waits for allLoaded before creating the remaining managers.
		while (!paramScript.allLoaded) {
			yield return null;
		}
		GameObject achievementManager = GameObject.Find("achievementManager");
		if (!achievementManager) {
			achievementManager = ((GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("Prefabs/UI/achievementManager", typeof(GameObject)), Vector3.zero, Quaternion.identity));
			achievementManager.name = "achievementManager";
		}
		GameObject actionManager = GameObject.Find("actionManager");
		if (!actionManager) {
			actionManager = ((GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("Prefabs/UI/actionManager", typeof(GameObject)), Vector3.zero, Quaternion.identity));
			actionManager.name = "actionManager";
		}
		GameObject inAppManager = GameObject.Find("IAPmanager");
		if (!inAppManager) {
			inAppManager = ((GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("Prefabs/UI/IAPmanager", typeof(GameObject)), Vector3.zero, Quaternion.identity));
			inAppManager.name = "IAPmanager";
		}
		// Parts of the localized string separated by '|' are shown on separate lines.
		txtBulleLike.text = textSplitter((string)locaScript.getTextLocalized("localization_410"));
		// Once the like reward has been granted the bubble is hidden; otherwise it is placed at
		// local y = -0.013.
		if (PlayerPrefs.GetInt("gainLike") > 0) {
			bulleLike.SetActiveRecursively(false);
		}
		else {
			Vector3 bulletPos = bulleLike.transform.localPosition;
			bulletPos.y = -0.013f;
			bulleLike.transform.localPosition = bulletPos;
		}
		// Seeds the five betterItem slots with -1 only on the first launch. Play resets the same
		// keys again when it seeds the starting equipment.
		if (!PlayerPrefs.HasKey("betterItem_0")) {
			PlayerPrefs.SetInt("betterItem_0", -1);
			PlayerPrefs.SetInt("betterItem_1", -1);
			PlayerPrefs.SetInt("betterItem_2", -1);
			PlayerPrefs.SetInt("betterItem_3", -1);
			PlayerPrefs.SetInt("betterItem_4", -1);
		}
		// Scales must be recorded before the loop below zeroes them; otherwise the bar would
		// reopen with its buttons at zero size.
		for (int i = 0; i < listBtSocial.Length; i++) {
			arSize.Push(listBtSocial[i].transform.localScale);
		}
		// Every child except the bar background shrinks to zero, so a closed bar shows only its
		// background.
		IEnumerator socialChildren = UnityRuntimeServices.GetEnumerator(uiSocial.transform);
		while (socialChildren.MoveNext()) {
			Transform child = (Transform)RuntimeServices.Coerce(socialChildren.Current, typeof(Transform));
			if (child.name != "bg_socialbar") {
				child.localScale = Vector3.zero;
				UnityRuntimeServices.Update(socialChildren, child);
			}
		}
		// Same capture-then-shrink order for the option bar, keeping bg_option visible.
		for (int j = 0; j < listBtOption.Length; j++) {
			arSizeOption.Push(listBtOption[j].transform.localScale);
		}
		IEnumerator optionChildren = UnityRuntimeServices.GetEnumerator(uiOption.transform);
		while (optionChildren.MoveNext()) {
			Transform child2 = (Transform)RuntimeServices.Coerce(optionChildren.Current, typeof(Transform));
			if (child2.name != "bg_option") {
				child2.localScale = Vector3.zero;
				UnityRuntimeServices.Update(optionChildren, child2);
			}
		}
		GameObject decor = GameObject.Find("DECOR");
		decor.BroadcastMessage("launch");
		// The login state decides whether the like status is checked right away.
		bool facebookIsLogged = scFacebook.checkConnected();
		// A like that was already rewarded dims the like button to alpha 0.3, and Update ignores
		// presses at alpha 0.4 or less.
		if (PlayerPrefs.GetInt("gainLike") == 1) {
			Color likeColor = btLike.GetComponent<GUITexture>().color;
			likeColor.a = 0.3f;
			btLike.GetComponent<GUITexture>().color = likeColor;
		}
		if (facebookIsLogged) {
			StartCoroutine(checklikePosted());
		}
		// After a 0.6 s pause the social button pulses. buttonAnimation acts by name, so if this
		// object is named "btSocial" the social bar also opens at startup.
		yield return new WaitForSeconds(0.6f);
		StartCoroutine(buttonAnimation(btSocial));
	}
	/// <summary>
	/// Toggles the social bar. Closing slides it to x = -0.35 and shrinks the buttons to zero from
	/// index 0 upward, 0.1 s apart. Opening slides it to x = 0 with a bounce and grows the buttons
	/// back to their saved scales from the last index down, 0.15 s apart. With four buttons,
	/// opening runs indices 3, 2, 1, 0 and takes about 0.1 + 4 × 0.15 = 0.7 s, and input stays
	/// blocked until inAnimation is cleared at the end.
	/// </summary>
	public virtual IEnumerator showUIsocial() {
		int idx = default(int);
		if (inSocial) {
			idx = 0;
			iTween.MoveTo(uiSocial, iTween.Hash("x", -0.35f, "easeType", "linear", "time", 0.4f));
			for (int i = 0; i < listBtSocial.Length; i++) {
				iTween.ScaleTo(listBtSocial[idx], iTween.Hash("x", 0, "y", 0, "easeType", "linear", "time", 0.06f));
				idx++;
				yield return new WaitForSeconds(0.1f);
			}
			inSocial = false;
		}
		else {
			// The start index comes from arSize while the loop count comes from listBtSocial. They
			// match because Start pushes one arSize entry per listBtSocial element.
			idx = arSize.length - 1;
			iTween.MoveTo(uiSocial, iTween.Hash("x", 0, "easeType", "easeOutBounce", "time", 0.4f));
			yield return new WaitForSeconds(0.1f);
			for (int j = 0; j < listBtSocial.Length; j++) {
				Vector3 vector = (Vector3)arSize[idx];
				iTween.ScaleTo(listBtSocial[idx], iTween.Hash("x", vector.x, "y", vector.y, "easeType", "spring", "time", 0.1f));
				idx--;
				yield return new WaitForSeconds(0.15f);
			}
			inSocial = true;
		}
		inAnimation = false;
	}
	/// <summary>
	/// Works like showUIsocial for the option bar: a 0.3 s slide back to x = -0.25, where Start
	/// placed it, and a 0.6 s bounce when opening.
	/// </summary>
	public virtual IEnumerator showUIoption() {
		int idx = default(int);
		if (inOption) {
			idx = 0;
			iTween.MoveTo(uiOption, iTween.Hash("x", -0.25f, "easeType", "linear", "time", 0.3f));
			for (int i = 0; i < listBtOption.Length; i++) {
				iTween.ScaleTo(listBtOption[idx], iTween.Hash("x", 0, "y", 0, "easeType", "linear", "time", 0.06f));
				idx++;
				yield return new WaitForSeconds(0.1f);
			}
			inOption = false;
		}
		else {
			idx = arSizeOption.length - 1;
			iTween.MoveTo(uiOption, iTween.Hash("x", 0, "easeType", "easeOutBounce", "time", 0.6f));
			yield return new WaitForSeconds(0.1f);
			for (int j = 0; j < listBtOption.Length; j++) {
				Vector3 vector = (Vector3)arSizeOption[idx];
				iTween.ScaleTo(listBtOption[idx], iTween.Hash("x", vector.x, "y", vector.y, "easeType", "spring", "time", 0.1f));
				idx--;
				yield return new WaitForSeconds(0.15f);
			}
			inOption = true;
		}
		inAnimation = false;
	}
	public virtual void Update() {
		// Presses, releases and Escape are read only when no animation, quit prompt or like check
		// is in progress.
		if (!inAnimation && !sureToQuit && !inChecking) {
			// On press, the else-if chain picks at most one main button in the order shown and
			// sets its on* flag. The bar lists are scanned separately, so one press can mark both
			// a main button and a bar button.
			if (Input.GetMouseButtonDown(0)) {
				if (btPlay.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onPlay) 
					onPlay = true;
				else if (btSocial.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onSocial) 
					onSocial = true;
				else if (btOption.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onOption) 
					onOption = true;
				else if (btClear.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onClear) 
					onClear = true;
				else if (btCheat.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onCheat) 
					onCheat = true;
				else if (btRateMe.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onRateMe) 
					onRateMe = true;
				else if (btVoucher.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onVoucher) 
					onVoucher = true;
				else if (btLoterie.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onLoterie) 
					onLoterie = true;
				else if (btLike.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onLike) {
					// A like button dimmed to alpha 0.4 or less, as happens after the reward,
					// ignores presses.
					if (btLike.GetComponent<GUITexture>().color.a <= 0.4f) 
					;	
					else 
						onLike = true;
				}
				// The first bar button under the pointer that is not dimmed is stored by its
				// index; onBt keeps a second one from being taken.
				for (int i = 0; i < listBtSocial.Length; i++) {
					if (listBtSocial[i].GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBt) {
						if (listBtSocial[i].GetComponent<GUITexture>().color.a <= 0.4f) 
						;	
						else {
							idBtSocial = i;
							onBt = true;
							break;
						}
					}
				}
				for (int j = 0; j < listBtOption.Length; j++) {
					if (listBtOption[j].GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBt) {
						if (listBtOption[j].GetComponent<GUITexture>().color.a <= 0.4f) 
						;	
						else {
							idBtOption = j;
							onBt = true;
							break;
						}
					}
				}
			}
			else if (Input.GetMouseButtonUp(0)) {
				// On release, a button fires only if a press set its flag and the pointer is still
				// over it; the flag is then cleared. A flag whose release happened elsewhere stays
				// set until a later release over that button.
				if (btPlay.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onPlay) {
					StartCoroutine(buttonAnimation(btPlay));
					onPlay = false;
				}
				else if (btSocial.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onSocial) {
					StartCoroutine(buttonAnimation(btSocial));
					onSocial = false;
				}
				else if (btOption.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onOption) {
					StartCoroutine(buttonAnimation(btOption));
					onOption = false;
				}
				else if (btRateMe.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onRateMe) {
					StartCoroutine(buttonAnimation(btRateMe));
					onRateMe = false;
				}
				else if (btClear.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onClear) {
					StartCoroutine(buttonAnimation(btClear));
					onClear = false;
				}
				else if (btCheat.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onCheat) {
					StartCoroutine(buttonAnimation(btCheat));
					onCheat = false;
				}
				else if (btVoucher.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onVoucher) {
					StartCoroutine(buttonAnimation(btVoucher));
					onVoucher = false;
				}
				else if (btLoterie.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onLoterie) {
					StartCoroutine(buttonAnimation(btLoterie));
					onLoterie = false;
				}
				else if (btLike.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onLike) {
					if (btLike.GetComponent<GUITexture>().color.a <= 0.4f) 
					;	
					else {
						StartCoroutine(buttonAnimation(btLike));
						onLike = false;
					}
				}
				// Bar buttons are checked through the stored index. idBtSocial and idBtOption
				// start at 0 and keep their last value between presses.
				if (listBtSocial[idBtSocial].GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBt) {
					StartCoroutine(buttonAnimation(listBtSocial[idBtSocial]));
					onBt = false;
				}
				if (listBtOption[idBtOption].GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBt) {
					StartCoroutine(buttonAnimation(listBtOption[idBtOption]));
					onBt = false;
				}
			}
			if (Input.GetKeyDown(KeyCode.Escape)) {
				Application.Quit();
			}
		}
	}
	/// <summary>
	/// Pulses ob to 110% of its scale and back, 0.1 s each way in ping-pong. After 0.2 s it stops
	/// the tween and restores the saved scale, so repeated taps cannot change the button's size. It
	/// then dispatches on ob.name, so each scene object's name must match one of the strings below
	/// exactly. A name that matches none leaves inAnimation set, and input stays blocked.
	/// </summary>
	public virtual IEnumerator buttonAnimation(GameObject ob) {
		Vector3 obScale = ob.transform.localScale;
		inAnimation = true;
		iTween.ScaleTo(ob, iTween.Hash("x", ob.transform.localScale.x * 1.1f, "y", ob.transform.localScale.y * 1.1f, "easeType", "linear", "loopType", "pingPong", "time", 0.1f));
		yield return new WaitForSeconds(0.2f);
		iTween.Stop(ob);
		ob.transform.localScale = obScale;
		string buttonName = ob.name;
		if (buttonName == "btPlay") {
			GetComponent<AudioSource>().PlayOneShot(soundPlay);
			PlayerPrefs.SetString("initMenu", "default");
			// If playFirstTime is 0 and no "stuff" key exists yet, it seeds starting equipment
			// ids, stat strings, five empty stuff slots and the betterItem slots.
			if (PlayerPrefs.GetInt("playFirstTime") == 0) {
				if (!PlayerPrefs.HasKey("stuff")) {
					PlayerPrefs.SetInt("id_planeurs", 2);
					PlayerPrefs.SetInt("id_luges", 2);
					PlayerPrefs.SetInt("id_boosts", 2);
					PlayerPrefs.SetInt("id_puppets", 2);
					PlayerPrefs.SetInt("id_bonus", 2);
					PlayerPrefs.SetString("statPlaneur", "0,0,0,0");
					PlayerPrefs.SetString("statLuge", "0,0");
					PlayerPrefs.SetString("statPuppet", "0,0");
					PlayerPrefs.SetString("statBoost", "0,0,0");
					PlayerPrefs.SetString("statBonus", string.Empty);
					string strStuff = (string)",,,,";
					PlayerPrefs.SetString("stuff", strStuff);
					PlayerPrefs.SetInt("betterItem_0", -1);
					PlayerPrefs.SetInt("betterItem_1", -1);
					PlayerPrefs.SetInt("betterItem_2", -1);
					PlayerPrefs.SetInt("betterItem_3", -1);
					PlayerPrefs.SetInt("betterItem_4", -1);
				}
				// Shows the tilt popup and polls every frame until popControlClosed clears
				// popControl, then fades to "loaderVideo". Later plays go straight to "newMap".
				// inAnimation stays set, so input is blocked during the fade.
				GameObject.Find("popupManager").SendMessage("setPopup", "tilt");
				popControl = true;
				while (popControl) { yield return null; }
				fade.SendMessage("fadeIn", "loaderVideo");
			}
			else {
				fade.SendMessage("fadeIn", "newMap");
			}
		}
		else if (buttonName == "btCoeur") {
			// Opens the review prompt with texts from parameterManager and records that it was
			// used.
			EtceteraAndroid.askForReviewNow(paramScript.titleRateMe, paramScript.textRateMe, false);
			PlayerPrefs.SetInt("rateClicked", 1);
			inAnimation = false;
		}
		else if (buttonName == "btOption") {
			// The bar toggles clear inAnimation themselves when their animation ends.
			StartCoroutine(showUIoption());
		}
		else if (buttonName == "btSocial") {
			StartCoroutine(showUIsocial());
		}
		else if (buttonName == "btGamecenter") {
			// These three buttons only unblock input.
			inAnimation = false;
		}
		else if (buttonName == "btNews") {
			inAnimation = false;
		}
		else if (buttonName == "btTwitter") {
			inAnimation = false;
		}
		else if (buttonName == "btFacebook") {
			// Asks the Facebook object to connect and then unblocks input.
			GameObject facebookObject = GameObject.Find("FACEBOOK");
			facebookObject.SendMessage("connexion");
			inAnimation = false;
		}
		else if (buttonName == "bt_clear") {
			// DeleteAll removes every saved key, including "sound", so the check below always
			// turns sound back on before the menu reloads.
			PlayerPrefs.DeleteAll();
			if (!PlayerPrefs.HasKey("sound")) {
				PlayerPrefs.SetInt("sound", 1);
			}
			fade.SendMessage("fadeIn", "intro");
		}
		else if (buttonName == "bt_cheat") {
			// Enabling sets money to 100000 and diamond to 100, replacing the old amounts rather
			// than adding to them; disabling only flips the flag and the label.
			if (PlayerPrefs.GetInt("cheatMode") == 0) {
				PlayerPrefs.SetInt("cheatMode", 1);
				txtCheat.text = "cheat ON";
				PlayerPrefs.SetInt("money", 100000);
				PlayerPrefs.SetInt("diamond", 100);
			}
			else {
				PlayerPrefs.SetInt("cheatMode", 0);
				txtCheat.text = "cheat OFF";
			}
			inAnimation = false;
		}
		else if (buttonName == "BTvoucher") {
			GameObject.Find("popupManager").SendMessage("setPopup", "voucherCode");
			inAnimation = false;
		}
		else if (buttonName == "BTloterie") {
			// Opens the loterie popup only when loterieDone is 1; otherwise the tap just ends the
			// animation.
			if (PlayerPrefs.GetInt("loterieDone") == 1) {
				GameObject.Find("popupManager").SendMessage("setPopup", "loterie");
			}
			inAnimation = false;
		}
		else if (buttonName == "btSon") {
			// Flips the stored 0/1 sound value, swaps the texture and applies the new value as the
			// global volume.
			int sound = PlayerPrefs.GetInt("sound");
			if (sound == 0) {
				ob.GetComponent<GUITexture>().texture = sonOn;
				sound = 1;
				PlayerPrefs.SetInt("sound", sound);
			}
			else {
				ob.GetComponent<GUITexture>().texture = sonOff;
				sound = 0;
				PlayerPrefs.SetInt("sound", sound);
			}
			AudioListener generalSound = (AudioListener)Camera.main.GetComponent(typeof(AudioListener));
			AudioListener.volume = sound;
			inAnimation = false;
		}
		else if (buttonName == "btTuto") {
			// Toggles reactiveTuto between 1 and 0. The seven tutorial keys receive the value
			// reactiveTuto had before the toggle: a stored 1 writes 1 to each key and then stores
			// 0.
			int reactiveTuto = PlayerPrefs.GetInt("reactiveTuto");
			if (reactiveTuto == 1) {
				PlayerPrefs.SetInt("tutorialShop", 1);
				PlayerPrefs.SetInt("firstTimeGlider", 1);
				PlayerPrefs.SetInt("firstTimeInRampe", 1);
				PlayerPrefs.SetInt("firstTimeBoost", 1);
				PlayerPrefs.SetInt("firstTimePuppet", 1);
				PlayerPrefs.SetInt("firstTimeRebond", 1);
				PlayerPrefs.SetInt("firstTimeInFuel", 1);
				ob.GetComponent<GUITexture>().texture = tutoOff;
				reactiveTuto = 0;
				PlayerPrefs.SetInt("reactiveTuto", reactiveTuto);
			}
			else {
				PlayerPrefs.SetInt("tutorialShop", 0);
				PlayerPrefs.SetInt("firstTimeGlider", 0);
				PlayerPrefs.SetInt("firstTimeBoost", 0);
				PlayerPrefs.SetInt("firstTimeRebond", 0);
				PlayerPrefs.SetInt("firstTimePuppet", 0);
				PlayerPrefs.SetInt("firstTimeInRampe", 0);
				PlayerPrefs.SetInt("firstTimeInFuel", 0);
				reactiveTuto = 1;
				ob.GetComponent<GUITexture>().texture = tutoOn;
				PlayerPrefs.SetInt("reactiveTuto", reactiveTuto);
			}
			inAnimation = false;
		}
		else if (buttonName == "btAccelero") {
			// Toggles accelero; as in Start, 1 shows acceleroOff and 0 shows acceleroOn.
			int acc = PlayerPrefs.GetInt("accelero");
			if (acc == 0) {
				ob.GetComponent<GUITexture>().texture = acceleroOff;
				acc = 1;
				PlayerPrefs.SetInt("accelero", acc);
			}
			else {
				ob.GetComponent<GUITexture>().texture = acceleroOn;
				acc = 0;
				PlayerPrefs.SetInt("accelero", acc);
			}
			inAnimation = false;
		}
		else if (buttonName == "btPouce") {
			print("pouce");
			bool facebookIsLogged = scFacebook.checkConnected();
			// When the device is offline, the tap ends at once and input is unblocked.
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				inAnimation = false;
				yield break;
			}
			if (facebookIsLogged) {
				// The server returns the like status as text. "0" opens the Facebook page in a web
				// view, "1" grants the reward once, and any other answer changes nothing.
				WWW w = new WWW((string)RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("http://www.game-studio.example/files/monkey/LearnToFlyTemp/test_like.php?user_token=", scFacebook.getToken()), "&fb_id="), scFacebook.idFacebook));
				print((string)RuntimeServices.op_Addition("http://www.game-studio.example/files/monkey/LearnToFlyTemp/test_like.php?fb_id=", scFacebook.idFacebook));
				yield return w;
				string isLiked = (string)RuntimeServices.op_Addition(w.text, string.Empty);
				print((string)RuntimeServices.op_Addition("LIKED = ", isLiked));
				if (isLiked == "0") {
					EtceteraAndroid.showWebView("https://www.facebook.com/examplegamepage");
				}
				else if (isLiked == "1" && !PlayerPrefs.HasKey("gainLike")) {
					PlayerPrefs.SetInt("gainLike", 1);
					diamondLike.enabled = false;
					Vector3 bubbleTextPos = txtBulleLike.transform.localPosition;
					bubbleTextPos.x = 0;
					txtBulleLike.transform.localPosition = bubbleTextPos;
					txtBulleLike.alignment = TextAlignment.Center;
					txtBulleLike.anchor = TextAnchor.MiddleCenter;
					txtBulleLike.text = textSplitter((string)locaScript.getTextLocalized("localization_411"));
					int nbDiams = PlayerPrefs.GetInt("diamond");
					nbDiams += 3;
					PlayerPrefs.SetInt("diamond", nbDiams);
				}
			}
			else {
				// When the user is not logged in, the Facebook connection starts with this button
				// passed along.
				scFacebook.connectFacebook(ob);
			}
			inAnimation = false;
		}
	}
	/// <summary>
	/// On resume (pauseStatus false), a player who is online and not yet rewarded is checked again,
	/// for example after returning from the like page web view.
	/// </summary>
	public virtual void OnApplicationPause(bool pauseStatus) {
		if (!pauseStatus&&!PlayerPrefs.HasKey("gainLike")&&Application.internetReachability != NetworkReachability.NotReachable) {
			StartCoroutine(checklikePosted());
		}
	}
	/// <summary>
	/// Asks the server whether the user liked the page. Only one request runs at a time because of
	/// inChecking, and only while gainLike has never been set. A "1" reply stores gainLike, hides
	/// the diamond, centres and replaces the bubble text, and adds paramScript.likeReward diamonds.
	/// Afterwards the like button is dimmed whenever gainLike is 1, even if no request was made.
	/// </summary>
	public virtual IEnumerator checklikePosted() {
		if (!PlayerPrefs.HasKey("gainLike")&&!inChecking) {
			inChecking = true;
			WWW w = new WWW((string)RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("http://www.game-studio.example/files/monkey/LearnToFlyTemp/test_like.php?user_token=", scFacebook.getToken()), "&fb_id="), scFacebook.idFacebook));
			print((string)RuntimeServices.op_Addition("CHECKING http://www.game-studio.example/files/monkey/LearnToFlyTemp/test_like.php?fb_id=", scFacebook.idFacebook));
			yield return w;
			// Appending an empty string turns the reply into a string for the comparisons below.
			string isLiked = (string)RuntimeServices.op_Addition(w.text, string.Empty);
			print((string)RuntimeServices.op_Addition("LIKED = ", isLiked));
			if (isLiked == "1") {
				PlayerPrefs.SetInt("gainLike", 1);
				diamondLike.enabled = false;
				Vector3 bubbleTextPos = txtBulleLike.transform.localPosition;
				bubbleTextPos.x = 0;
				txtBulleLike.transform.localPosition = bubbleTextPos;
				txtBulleLike.alignment = TextAlignment.Center;
				txtBulleLike.anchor = TextAnchor.MiddleCenter;
				txtBulleLike.text = textSplitter((string)locaScript.getTextLocalized("localization_411"));
				int nbDiams = PlayerPrefs.GetInt("diamond");
				nbDiams += paramScript.likeReward;
				PlayerPrefs.SetInt("diamond", nbDiams);
			}
			inChecking = false;
		}
		if (PlayerPrefs.GetInt("gainLike") == 1) {
			Color likeColor = btLike.GetComponent<GUITexture>().color;
			likeColor.a = 0.3f;
			btLike.GetComponent<GUITexture>().color = likeColor;
		}
	}
	public virtual void connectionOK() {
	}
	/// <summary>
	/// Ends the wait in the first-play path of buttonAnimation.
	/// </summary>
	public virtual void popControlClosed() {
		popControl = false;
	}
	/// <summary>
	/// Turns '|' separators into line breaks, so "a|b|c" becomes "a\nb\nc". A string without '|'
	/// splits into a single part and is returned unchanged.
	/// </summary>
	public virtual string textSplitter(string t) {
		// ("|")[0] is the character '|', which is passed to Split as the separator.
		UnityScript.Lang.Array parts = ((UnityScript.Lang.Array)(t.Split(("|")[0])));
		string joined = null;
		string result;
		if (parts.length > 1) {
			for (int i = 0; i < parts.length; i++) {
				string part = (string)RuntimeServices.Coerce(parts[i], typeof(string));
				if (i > 0) 
					joined = (string)RuntimeServices.op_Addition(joined, RuntimeServices.op_Addition("\n", part));
				else 
					joined = (string)RuntimeServices.op_Addition(joined, part);
			}
			result = joined;
		}
		else {
			result = t;
		}
		return result;
	}
	public virtual void Main() {
	}
}
