/*
 * Drives the end-of-run score screen. Awake caches scene objects and the gain ratios from the
 * parameter manager; Start fills the labels and hides the targets. An external call to launch then
 * updates the saved launch counters and high score, posts the cumulative distance to the signed-in
 * services, and reveals each result block one after another while counting its coin gain up. After
 * that it credits the total and asks the video plugin whether a video can be offered, waiting for
 * the videoAvalaible callback before raising the buttons. Update and buttonAnimation turn a
 * press-and-release on a button into a scene change or a popup; videoDone credits the same total a
 * second time.
 */
using UnityEngine;
using System.Collections;

using System;

[System.Serializable]
public class scoreBoard : MonoBehaviour {
	private SpriteScript spriteSc;
	private gameCenter GC;
	private googlePlayInfo GP;
	/// <summary>
	/// Duration in seconds each per-block gain count-up takes to reach its final value.
	/// </summary>
	public float timerIncremente;
	
	public GameObject pingu;
	
	public GUIText distance;
	public GUIText txt_vitesse;
	public GUIText txt_altitude;
	public GUIText txt_vol;
	public GUIText txt_destruction;
	public GUIText txt_total;
	
	public GUIText valeur_vitesse;
	public GUIText valeur_altitude;
	public GUIText valeur_vol;
	public GUIText valeur_destruction;
	
	public GUIText gain_vitesse;
	public GUIText gain_altitude;
	public GUIText gain_vol;
	public GUIText gain_destruction;
	public GUIText total_gain;

	/// <summary>
	/// One GUITexture per destruction target; index i matches entry i of the destruction array
	/// passed to launch.
	/// </summary>
	public GUITexture[] listCible;
	public Texture2D tildeCible;
	/// <summary>
	/// Full scale of the targets, read from element 0 in Start before all targets are shrunk to
	/// zero, so listCible needs at least one element.
	/// </summary>
	private Vector3 sizeCible;
	
	public Texture2D textureFondRecord;
	public GUIText textTotal;
	public GameObject blocDistance;
	public GameObject blocVitesse;
	public GameObject blocAltitude;
	public GameObject blocTime;
	public GameObject blocDestruction;
	public GameObject blocTotalDistance;
	public GameObject blocTotalVitesse;
	public GameObject blocTotalAltitude;
	public GameObject blocTotalTime;
	public GameObject blocTotalDestruction;
	
	public float ratioGainDistance;
	public float ratioGainVitesse;
	public float ratioGainAltitude;
	public float ratioGainTime;
	public float ratioGainDestruction;
	
	/// <summary>
	/// Coin gains for the current run, each floor(ratio × measured value), computed in launch.
	/// </summary>
	private float GainDistance;
	private float GainVitesse;
	private float GainAltitude;
	private float GainTime;
	private float GainDestruction;
	
	private GameObject btHome;
	/// <summary>
	/// Each on* flag records that a press began over that button; the action fires only if the
	/// release is also over it.
	/// </summary>
	private bool onHome;
	private GameObject btReplay;
	private bool onReplay;
	private GameObject btVideoOptin;
	private bool onVideoOptin;
	private GameObject btMenu;
	private bool onMenu;
	/// <summary>
	/// While true, Update ignores all clicks; set by buttonAnimation and cleared only by the video
	/// and Facebook branches, so a scene-changing button keeps input blocked.
	/// </summary>
	private bool inAnimation;
	private GameObject fade;
	private GameObject btFacebook;
	private GameObject btTwitter;
	private bool onFacebook;
	private int score;
	public GameObject btVideo;
	public GameObject txtVideo;
	
	private localizationManager locaManager;
	private parameterManager paramManager;
	private achievementManager achievManager;
	
	private bool facebookIsLogged;
	private facebookAPI scFacebook;
	/// <summary>
	/// Read from the "playFirstTime" preference; the button and video-offer block at the end of
	/// launch only runs when it equals 1.
	/// </summary>
	private int firstTime;
	private bool newRecord;
	
	/// <summary>
	/// checkVideo becomes true only when videoAvalaible is received, which releases the wait in
	/// launch; videoIsAvalaible holds the answer.
	/// </summary>
	private bool checkVideo;
	private bool videoIsAvalaible;
	/// <summary>
	/// Total coins of the run, kept so videoDone can credit the same amount again.
	/// </summary>
	private int totalPiece;
	
	/// <summary>
	/// Looks every dependency up by its scene object name, so each named object must exist or the
	/// lookups that follow fail. The ratios are copied here so launch can use them without reading
	/// the parameter manager again.
	/// </summary>
	public void Awake(){
		GameObject findSprite = GameObject.Find("Sprite");
		fade = GameObject.Find("fade");
		spriteSc = findSprite.GetComponent(typeof(SpriteScript)) as SpriteScript;
		GP = GameObject.Find("googlePlay").GetComponent(typeof(googlePlayInfo)) as googlePlayInfo;
		btHome = GameObject.Find("btHome");
		btReplay = GameObject.Find("bt_replay");
		btMenu = GameObject.Find("bt_menu");
		btVideoOptin = GameObject.Find("bt_video");
		btFacebook = GameObject.Find("btFacebook");
		btTwitter = GameObject.Find("btTwitter");
		
		GameObject findLanguageManager = GameObject.Find("localizationManager");
		locaManager = findLanguageManager.GetComponent(typeof(localizationManager)) as localizationManager;
		
		GameObject findParameterManager = GameObject.Find("parameterManager");
		paramManager = findParameterManager.GetComponent(typeof(parameterManager)) as parameterManager;
		
		GameObject findAchievementManager = GameObject.Find("achievementManager");
		achievManager = findAchievementManager.GetComponent(typeof(achievementManager)) as achievementManager;
		
		GC = GameObject.Find("gamecenter").GetComponent(typeof(gameCenter)) as gameCenter;
		
		ratioGainDistance = paramManager.ratioGainDistance;
		ratioGainVitesse = paramManager.ratioGainVitesse;
		ratioGainAltitude = paramManager.ratioGainAltitude;
		ratioGainTime = paramManager.ratioGainTime;
		ratioGainDestruction = paramManager.ratioGainDestruction;
		
		GameObject findFacebook = GameObject.Find("FACEBOOK");
		scFacebook = findFacebook.GetComponent(typeof(facebookAPI)) as facebookAPI;
		facebookIsLogged = scFacebook.checkConnected();
		
		firstTime = PlayerPrefs.GetInt("playFirstTime");

	}
	
	public void Start(){
		distance.text = paramManager.textDistance;
		textTotal.text = paramManager.textTotal;
		
		txt_vitesse.text = paramManager.textVitesseMax;
		txt_altitude.text = paramManager.textAltitudeMax;
		txt_vol.text = paramManager.textDureeVol;
		txt_destruction.text = paramManager.textDestruction;
		// on stock la taille de départ
		sizeCible = listCible[0].transform.localScale;
		// cache cibles
		for(int i = 0; i < listCible.Length; i++){
			listCible[i].transform.localScale = Vector3.zero;
		}
		// affichage des cadeaux sur le bouton home
		int totalCadeau = 0;
		// Sum of affordable items and unclaimed achievements; any positive total turns on every
		// child GUITexture of the home button as a gift indicator.
		totalCadeau += paramManager.checkAffordable("all");
		totalCadeau += achievManager.checkUnclaimAchievement();
		if(totalCadeau > 0){
			foreach(Transform t in btHome.transform){
				t.GetComponent<GUITexture>().enabled = true;
			}
		}
	}
	
	/// <summary>
	/// Moves the character into place over 1.2 s, then starts an endless vertical ping-pong loop
	/// that keeps running until something stops it.
	/// </summary>
	public IEnumerator animPingu(){
		iTween.MoveTo(pingu,iTween.Hash("x",0.35f,"y",0.15f,"easeType","easeInOutSine","islocal",true,"time",1.2f));
		yield return new WaitForSeconds(1.2f);
		iTween.MoveTo(pingu,iTween.Hash("y",0.6f,"easeType","easeInOutSine","loopType","pingPong","time",3));
  	}	
	
	public void postOnGC(bool b){
		print("post on GC done");
	}
	
	/// <summary>
	/// Called once per run with that run's results. The blocks are revealed in order: distance,
	/// speed, altitude, time, then destruction, and each one waits for its gain count-up. Only
	/// after that are the total, the coin burst and the video check handled.
	/// </summary>
	public IEnumerator launch (int dist, int vitesse, float time, int altitude, UnityScript.Lang.Array destruction, bool recordDist, bool recordVitesse, bool recordTime, bool recordAltitude, bool recordDestruction){
		
		
		// The cumulative distance is only read here, never updated, and it is the value sent to
		// Facebook and to the Google leaderboard.
		int cumulDistance = PlayerPrefs.GetInt("cumuleDistance");
		int nbLaunchPingu = PlayerPrefs.GetInt("nbLaunchPingu");
		int nbLaunchPinguTotal = PlayerPrefs.GetInt("nbLaunchPinguTotal");
		
		nbLaunchPingu ++;
		nbLaunchPinguTotal ++;
		
		PlayerPrefs.SetInt("nbLaunchPingu", nbLaunchPingu);
		PlayerPrefs.SetInt("nbLaunchPinguTotal", nbLaunchPinguTotal);
		
		// facebook
		if(facebookIsLogged){
			GameObject FACEBOOK = GameObject.Find("FACEBOOK");
			FACEBOOK.SendMessage("postScoreFacebook", cumulDistance);
			
			PlayerPrefs.SetInt("myBestScoreFacebook", cumulDistance);
		}
		
		// Only the raw distance counts for the local high score; newRecord later triggers the
		// analytics event.
		if(dist > PlayerPrefs.GetInt("localHighScore")){
			PlayerPrefs.SetInt("localHighScore", dist);
			newRecord = true;
		}
		// GP		
		
		if (GP.authenticated) {
			Hashtable tHash = new Hashtable();
			tHash.Add("id", "LEADERBOARD_ID_PLACEHOLDER");
			tHash.Add("score", cumulDistance);
			GameObject.Find("googlePlay").SendMessage("ReportScoreGoogle", tHash);
		}
		
		// animation
		StartCoroutine(animPingu());
		
		

		
		// Counts targets whose destruction entry equals 1. Indexing runs over listCible.Length, so
		// the array must have at least that many entries.
		int nbDestru = 0;
		for(int i = 0 ; i< listCible.Length;i++){
			if(Boo.Lang.Runtime.RuntimeServices.EqualityOperator(destruction[i], 1)){
				nbDestru += 1;
			}
		}
		// Example: ratio 0.5 and 125 m give floor(62.5) = 62 coins.
		GainDistance = Mathf.Floor(ratioGainDistance * dist);
		
		GainVitesse = Mathf.Floor(ratioGainVitesse * vitesse);
		GainAltitude = Mathf.Floor(ratioGainAltitude * altitude);
		GainTime = Mathf.Floor(ratioGainTime * time);
		
		// With the triple-coin flag, 4 destroyed targets at ratio 10 give 120 instead of 40.
		if(spriteSc.tripleCoinDestruction){
			GainDestruction = Mathf.Floor(ratioGainDestruction * nbDestru * 3);
		}else{
			GainDestruction = Mathf.Floor(ratioGainDestruction * nbDestru);
		}
		
		
		Transform t = null;
		// Children are handled in hierarchy order and the "gain" child suspends the loop during
		// its count-up, so children after it (bloc, record) only react once counting ends. The
		// record background and star run without waiting.
		foreach(Transform tr in blocTotalDistance.transform){
			t = tr;
			if(t.name == "coin"){
			}else if(t.name == "valeur"){
				t.GetComponent<GUIText>().text = dist + " m";
			}else if(t.name == "label"){
			}
			else if(t.name == "gain"){
				yield return StartCoroutine(coroutineAnimator(GainDistance,timerIncremente, "+", t.GetComponent<GUIText>()));
			}else if(t.name == "bloc"){
				if(recordDist){
					StartCoroutine(setBlocRecord(t.gameObject));
				}
			}else if(t.name == "record"){
				if(recordDist){
					setStar(t.gameObject);
				}
			}
			score = dist;
		}
		foreach(Transform tr in blocTotalVitesse.transform){
			t = tr;
			if(t.name == "coin"){
			}else if(t.name == "valeur"){
				t.GetComponent<GUIText>().text = vitesse + " km/h";
			}else if(t.name == "label") continue;
			else if(t.name == "gain"){
				yield return StartCoroutine(coroutineAnimator(GainVitesse,timerIncremente,"+", t.GetComponent<GUIText>()));
			}else if(t.name == "bloc"){
				if(recordVitesse){
					StartCoroutine(setBlocRecord(t.gameObject));
				}
			}else if(t.name == "record"){
				if(recordVitesse){
					setStar(t.gameObject);
				}
			}
		}
		
		foreach(Transform tr in blocTotalAltitude.transform){
			t = tr;
			if(t.name == "coin"){
			}else if(t.name == "valeur"){
				t.GetComponent<GUIText>().text = altitude + " m";
			}else if(t.name == "label") continue;
			else if(t.name == "gain"){
				yield return StartCoroutine(coroutineAnimator(GainAltitude,timerIncremente,"+", t.GetComponent<GUIText>()));
			}else if(t.name == "bloc"){
				if(recordAltitude){
					StartCoroutine(setBlocRecord(t.gameObject));
				}
			}else if(t.name == "record"){
				if(recordAltitude){
					setStar(t.gameObject);
				}
			}
		}
		
		foreach(Transform tr in blocTotalTime.transform){
			t = tr;
			if(t.name == "coin"){
			}else if(t.name == "valeur"){
				t.GetComponent<GUIText>().text = time + " s";
			}else if(t.name == "label") continue;
			else if(t.name == "gain"){
				yield return StartCoroutine(coroutineAnimator(GainTime,timerIncremente,"+", t.GetComponent<GUIText>()));
			}else if(t.name == "bloc"){
				if(recordTime){
					StartCoroutine(setBlocRecord(t.gameObject));
				}
			}else if(t.name == "record"){
				if(recordTime){
					setStar(t.gameObject);
				}
			}
		}
		
		// Targets are popped in one by one before the destruction block is counted.
		yield return StartCoroutine(setDestruction(destruction));
		
		foreach(Transform tr in blocTotalDestruction.transform){
			t = tr;
			if(t.name == "coin"){
			}else if(t.name == "valeur"){
				t.GetComponent<GUIText>().text = nbDestru+"";
			}else if(t.name == "label") continue;
			else if(t.name == "gain"){
				yield return StartCoroutine(coroutineAnimator(GainDestruction,timerIncremente,"+", t.GetComponent<GUIText>()));
			}else if(t.name == "bloc"){
				if(recordDestruction){
					StartCoroutine(setBlocRecord(t.gameObject));
				}
			}else if(t.name == "record"){
				if(recordDestruction){
					setStar(t.gameObject);
				}
			}
		}
		
		float tot = GainVitesse + GainDistance + GainAltitude + GainTime + GainDestruction;
		// The total counts up over 1 second, while the same truncated total is credited to the
		// player's money at once.
		StartCoroutine(coroutineAnimator(tot,1,"+", total_gain));
		StartCoroutine(moneyAnimation(10, GameObject.Find("coin")));
		spriteSc.MoneyIncrementation((int)tot, Vector3.zero, false);
		totalPiece = (int)Mathf.Floor(tot);
		
		// The plugin is given this object so it can answer with videoAvalaible; without that reply
		// the coroutine never gets past the wait below.
		GameObject.Find("fyberPlugin").SendMessage("haveVideo", gameObject);
		
		while(!checkVideo) yield return null;
		
		
		iTween.MoveTo(btHome, iTween.Hash("y", 0.125f, "easeType", "easeOutBounce", "time", 0.5f));
		
		if(firstTime == 1){
			iTween.MoveTo(btHome, iTween.Hash("y", 0.125f, "easeType", "easeOutBounce", "time", 0.5f));
			
			int currentLaunchDoubleCoin = PlayerPrefs.GetInt("nbLaunchDoubleCoin");
			
			
			
			
			// A record offers the video whenever the counter is non-negative. Otherwise the
			// counter must reach 2: from 0, two runs without a record raise it to 2, and the third
			// one offers the video. Offering resets it to 0.
			if(recordDist){
				if(videoIsAvalaible && currentLaunchDoubleCoin >= 0){
					// The replay button moves right to 0.57 so the video button fits at 0.43;
					// without a video it stays centred at 0.5.
					float btReplayPos = 0.57f;
					Vector3 vecTempr = btReplay.transform.position;
					vecTempr.x = btReplayPos;
					btReplay.transform.position = vecTempr;
					
					btVideoOptin.GetComponent<GUITexture>().enabled = true;
					
					float btVideoOptinPos = 0.43f;
					vecTempr = btVideoOptin.transform.position;
					vecTempr.x = btVideoOptinPos;
					btVideoOptin.transform.position = vecTempr;
					
					PlayerPrefs.SetInt("nbLaunchDoubleCoin", 0);
				}else{
					float btReplayPos = 0.5f;
					Vector3 vecTempr = btReplay.transform.position;
					vecTempr.x = btReplayPos;
					btReplay.transform.position = vecTempr;
					currentLaunchDoubleCoin ++;
					PlayerPrefs.SetInt("nbLaunchDoubleCoin", currentLaunchDoubleCoin);
				}
			}else{
				
				if(videoIsAvalaible && currentLaunchDoubleCoin >= 2){
					float btReplayPos = 0.57f;
					Vector3 vecTempr = btReplay.transform.position;
					vecTempr.x = btReplayPos;
					btReplay.transform.position = vecTempr;
					
					btVideoOptin.GetComponent<GUITexture>().enabled = true;
					
					float btVideoOptinPos = 0.43f;
					vecTempr = btVideoOptin.transform.position;
					vecTempr.x = btVideoOptinPos;
					btVideoOptin.transform.position = vecTempr;
					
					PlayerPrefs.SetInt("nbLaunchDoubleCoin", 0);
				}else{
					float btReplayPos = 0.5f;
					Vector3 vecTempr = btReplay.transform.position;
					vecTempr.x = btReplayPos;
					btReplay.transform.position = vecTempr;
					currentLaunchDoubleCoin ++;
					PlayerPrefs.SetInt("nbLaunchDoubleCoin", currentLaunchDoubleCoin);
				}
				
				
			}
			
			// Raises the parent of the replay button, which carries the whole button row, into
			// view.
			iTween.MoveTo(btReplay.transform.parent.gameObject, iTween.Hash("y", 0.085f, "easeType", "easeOutBounce", "time", 0.5f));
			
		}
		 
		
		 // UA
		if(newRecord) GameObject.Find("unityAnalytics").SendMessage("customEvent", "new_highscore");
		
	}
	
	/// <summary>
	/// Spawns nb coin prefabs at the total-gain text, one every 0.05 s, each told to fly toward ob;
	/// z 30 places them in front in GUI layering.
	/// </summary>
	public IEnumerator moneyAnimation(int nb, GameObject ob){
		GameObject coinTotal = GameObject.Find("coinTotal");
		Vector3 pos = total_gain.gameObject.transform.position;
		pos.z = 30;
		for(int i = 0; i < nb; i++){
			GameObject c = Instantiate(Resources.Load("Prefabs/UI/coin2DShop", typeof(GameObject)), pos, Quaternion.identity) as GameObject;
			c.SendMessage("launch", ob);
			yield return new WaitForSeconds(0.05f);
		}
		yield return new WaitForSeconds(1);
	}
	
	public void Update(){
		if(!inAnimation){
			if(Input.GetMouseButtonDown(0)){
				// Only the first matching button in the else-if chain reacts to a click. The video
				// button also needs its texture enabled, so it cannot be pressed while hidden.
				if(btHome.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onHome){
					onHome = true;
				}else if(btReplay.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onReplay){
					onReplay = true;
				}else if(btMenu.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onMenu){
					onMenu = true;
				}else if(btFacebook.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onFacebook){
					onFacebook = true;
				}else if(btVideoOptin.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onVideoOptin && btVideoOptin.GetComponent<GUITexture>().enabled){
					onVideoOptin = true;
				}
			}else if(Input.GetMouseButtonUp(0)){
				if(btHome.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onHome){
					StartCoroutine(buttonAnimation(btHome));
					onHome = false;
				}else if(btReplay.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onReplay){
					StartCoroutine(buttonAnimation(btReplay));
					onReplay = false;
				}else if(btMenu.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onMenu){
					StartCoroutine(buttonAnimation(btMenu));
					onMenu = false;
				}else if(btFacebook.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onFacebook){
					StartCoroutine(buttonAnimation(btFacebook));
					onFacebook = false;
				}else if(btVideoOptin.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onVideoOptin && btVideoOptin.GetComponent<GUITexture>().enabled){
					StartCoroutine(buttonAnimation(btVideoOptin));
					onVideoOptin = false;
				}
			}
		}
	}
	
	/// <summary>
	/// For each hit target, every child is dimmed to half alpha, given the tilde texture and plays
	/// a sound. Each target then springs from zero scale to sizeCible, 0.2 s apart.
	/// </summary>
	public IEnumerator setDestruction(UnityScript.Lang.Array ar){
		for(int i = 0; i < listCible.Length; i++){
			if(Boo.Lang.Runtime.RuntimeServices.EqualityOperator(ar[i], 1)){
				foreach(Transform t in listCible[i].transform){
					Color cibleColor = t.GetComponent<GUITexture>().color;
					cibleColor.a = 0.5f;
					t.GetComponent<GUITexture>().color = cibleColor;
					t.GetComponent<GUITexture>().texture = tildeCible;
					spriteSc.playSound(18);
				}
			}
			iTween.ScaleTo(listCible[i].gameObject, iTween.Hash("x", sizeCible.x, "y",sizeCible.y, "easeType", "spring", "time", 0.3f));
			yield return new WaitForSeconds(0.2f);
		}
	}
	
	/// <summary>
	/// Squashes the block to zero height over 0.15 s, swaps in the record background while it is
	/// invisible, then restores the original height.
	/// </summary>
	public IEnumerator setBlocRecord(GameObject ob){
		float initY = ob.transform.localScale.y;
		iTween.ScaleTo(ob, iTween.Hash("y", 0, "easeType", "linear", "time", 0.15f));
		yield return new WaitForSeconds(0.15f);
		ob.GetComponent<GUITexture>().texture = textureFondRecord;
		spriteSc.playSound(19);
		iTween.ScaleTo(ob, iTween.Hash("y",initY, "easeType", "linear", "time", 0.1f));
	}
	
	/// <summary>
	/// The star is made fully transparent before being enabled, so it is not visible until its own
	/// launch handler acts on it.
	/// </summary>
	public void setStar(GameObject ob){
		int a = 0;
		Color starColor = ob.GetComponent<GUITexture>().color;
		starColor.a = a;
		ob.GetComponent<GUITexture>().color = starColor;
		ob.GetComponent<GUITexture>().enabled = true;
		ob.SendMessage("launch");
	}
	
	/// <summary>
	/// Counts from 0 to d at d/t per second, clamping at d so the last frame shows exactly
	/// floor(d). Example: d = 62, t = 2 gives 31 per second. If d is 0 or less the loop never runs
	/// and the text is left unchanged.
	/// </summary>
	public IEnumerator coroutineAnimator (float d, float t, string txtToAdd, GUIText textField) {
		float current = 0;
		float incrementPerSecond = d / t;
		while (current < d) {
			current += incrementPerSecond * Time.deltaTime;
			if (current > d) 
				current = d;
			textField.text = txtToAdd + "" + Mathf.Floor(current);
			yield return new WaitForFixedUpdate();
		}
	}
	
	/// <summary>
	/// Pulses the button at 1.1× for 0.2 s, then stops the tween and restores the saved scale, so
	/// repeated taps do not leave it enlarged. The button's object name then selects the action.
	/// </summary>
	public IEnumerator buttonAnimation (GameObject ob) {
		Vector3 obScale = ob.transform.localScale;
		inAnimation = true;
		iTween.ScaleTo(ob, iTween.Hash("x", ob.transform.localScale.x * 1.1f, "y",ob.transform.localScale.y * 1.1f, "easeType", "linear", "loopType","pingPong","time", 0.1f));
		
		yield return new WaitForSeconds(0.2f);
		
		iTween.Stop(ob);
		
		ob.transform.localScale = obScale;
		
		Resources.UnloadUnusedAssets();
		
		string namBut = ob.name;
		if(namBut == "btHome"){
				// Time scale is reset to 1 before fading, so a paused or slowed game does not
				// carry into the next scene.
				Time.timeScale = 1;
				fade.SendMessage("fadeIn", "newMap");
		}else if(namBut == "bt_replay"){
				Time.timeScale = 1;
				fade.SendMessage("fadeIn", "Game");
		}else if(namBut == "bt_menu"){
				Time.timeScale = 1;
				fade.SendMessage("fadeIn", "intro");
		}else if(namBut == "bt_video"){
				GameObject.Find("popupManager").SendMessage("setPopup", "videoDoubleCoin");
				inAnimation = false;
		}else if(namBut == "btFacebook"){
					inAnimation = false;
		}
	}
	
	public void connectionOK(){
	}
	
	public void postOnWall(){
		
	}
	
	
	
		public void postedOnWall(string error, object l){
		print("post on wall FB done");
	}
	public void facebookDone(bool b){
		print("post score FB done");
	}
	
	/// <summary>
	/// Reply from the video plugin. Setting checkVideo lets launch continue to the button layout.
	/// </summary>
	public void videoAvalaible(bool b){
		print("VIDEO DISPO, MESSAGE RECU "+b);
		videoIsAvalaible = b;
		checkVideo = true;
	}
	
	/// <summary>
	/// Recentres replay, hides the video button and credits totalPiece again with a coin burst,
	/// doubling the run's earnings.
	/// </summary>
	public void videoDone(){
		print("VIDEO DONE");
		float btReplayPos = 0.5f;
		Vector3 vecTempr = btReplay.transform.position;
		vecTempr.x = btReplayPos;
		btReplay.transform.position = vecTempr;
		
		btVideoOptin.GetComponent<GUITexture>().enabled = false;
		
		StartCoroutine(moneyAnimation(10, GameObject.Find("coin")));
		spriteSc.MoneyIncrementation(totalPiece, Vector3.zero, false);
	}
	
	public void videoFailed(){
		print("VIDEO FAILED");
	}

}
