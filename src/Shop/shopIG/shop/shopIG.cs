/*
 * Runs an in-game booster shop for three boosters, scaling prices by the player's cumulative
 * distance and saving ownership in PlayerPrefs. Start builds the panel from parameterManager data,
 * marks boosters already owned, then waits for the video plugin to answer through videoAvalaible
 * before possibly offering one unowned booster for a video. Update turns a press and release over
 * the same button into a buttonAnimation coroutine, which pulses the button and then buys, opens a
 * popup, leaves or goes to the gold screen. The inAnimation flag blocks all input while a
 * coroutine runs, and videoDone grants the free booster.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class shopIG : MonoBehaviour
{
	
	private parameterManager paramManager;
	private SpriteScript main;
	private localizationManager locaManager;
	private GameObject missionSystem;
	
	/// <summary>
	/// These three tables are replaced in Start by the parameterManager tables themselves, so
	/// writes to hashPrice reach that shared table.
	/// </summary>
	private Hashtable hashTitle = new Hashtable();
	private Hashtable hashPrice = new Hashtable();
	private Hashtable hashDescr = new Hashtable();
	
	public GameObject[] tabTitle;
	public GameObject[] tabPrice;
	public GameObject[] tabDescr;
	
	/// <summary>
	/// Per-booster marks shown once the booster is owned.
	/// </summary>
	public GameObject[] tabTilde;
	/// <summary>
	/// Per-booster coin icons beside the prices; hidden for the free-video booster.
	/// </summary>
	public GameObject[] tabPiece;
	
	public GameObject[] btBuy;
	public GameObject btAchatGold;
	public GameObject btNext;
	
	public GUIText textTitle;
	
	/// <summary>
	/// The on* flags remember a press on a button so that only a release that follows it acts; onBt
	/// is shared by all buy buttons.
	/// </summary>
	private bool onNext;
	private bool inAnimation;
	private bool onBt;
	private bool onAchatgold;
	
	private int haveBooster0;
	private int haveBooster1;
	private int haveBooster2;
	
	
	public AudioClip sonBuy;
	
	private int nbBoostBought;
	
	/// <summary>
	/// Overwritten in Start from cumuleDistance, so the inspector value has no lasting effect.
	/// </summary>
	public int multiplicateur = 1;
	
	public GUITexture imgBooster1;
	public GUITexture imgBooster2;
	public GUITexture imgBooster3;
	
	public Texture2D[] tabBooster1;
	public Texture2D[] tabBooster2;
	public Texture2D[] tabBooster3;
	
	private int currentLaunch;
	
	/// <summary>
	/// Index of the booster offered for a video, or -1 when none is offered.
	/// </summary>
	public int randFreeItem = -1;
	
	public Texture2D videoTex;
	
	/// <summary>
	/// Multiplied prices in booster order, filled once per Start.
	/// </summary>
	public UnityScript.Lang.Array tabPriceRectified = new UnityScript.Lang.Array();
	
	/// <summary>
	/// Set by videoAvalaible; checkVideo releases the wait in Start.
	/// </summary>
	public bool videoIsAvalaible;
	public bool checkVideo;
	
	public IEnumerator Start()
	{
		gameObject.name = "shopIG";
		

		locaManager = (GameObject.Find("localizationManager").GetComponent(typeof(localizationManager)) as localizationManager);
		
		
		// Tiers: below 5000 gives 1, 5000 to 49999 gives 2, 50000 or more gives 3; the tier minus
		// one indexes the texture arrays, so each needs at least three entries.
		int myDist = PlayerPrefs.GetInt("cumuleDistance");
		if(myDist < 5000) multiplicateur = 1;
		else if(myDist >= 5000 && myDist < 50000) multiplicateur = 2;
		else multiplicateur = 3;
		
		imgBooster1.texture = tabBooster1[multiplicateur-1];
		imgBooster2.texture = tabBooster2[multiplicateur-1];
		imgBooster3.texture = tabBooster3[multiplicateur-1];
		
		// The panel's height is saved and collapsed to zero so the spring tween at the end can
		// grow it back to full size.
		float sizeY = transform.localScale.y;
		
		Vector3 scale = transform.localScale;
		scale.y = 0;
		transform.localScale = scale;
		
		main = (GameObject.Find("Sprite").GetComponent(typeof(SpriteScript)) as SpriteScript);
		
		GameObject obParamManager = GameObject.Find("parameterManager");
		paramManager = (obParamManager.GetComponent(typeof(parameterManager)) as parameterManager);
		
		missionSystem = GameObject.Find("missionSystem");
		
		textTitle.text = paramManager.textShopIG;
		hashTitle = paramManager.hashTitleShopIG;
		hashPrice = paramManager.hashPriceShopIG;
		hashDescr = paramManager.hashDescrShopIG;
		
		
		for(int i = 0;i<3;i++){
			GameObject obTitle = tabTitle[i];
			GameObject obPrice = tabPrice[i];
			GameObject obDescr = tabDescr[i];
			
			// Base prices come in under string keys "0" to "2", while the multiplied price is
			// stored under the int key; Hashtable treats these as different keys, so the base
			// entries stay and the buy code reads the int ones. Example: a base of 150 at tier 2
			// shows and charges 300.
			int priceRectified = Convert.ToInt32(hashPrice[""+i]);
			int priceRectifiedMulti = priceRectified*multiplicateur;
			tabPriceRectified.Push(priceRectifiedMulti);
			hashPrice[i] = priceRectifiedMulti;
			
			obTitle.GetComponent<GUIText>().text = (string)hashTitle[""+i];
			obPrice.GetComponent<GUIText>().text = ""+priceRectifiedMulti;
			obDescr.GetComponent<GUIText>().text = (string)hashDescr[""+i];
		}
		
		
		// Any value above zero counts as owned; an owned booster gets its mark shown and its buy
		// button hidden, which also removes it from Update's hit tests.
		haveBooster0 = PlayerPrefs.GetInt("haveBooster0");
		haveBooster1 = PlayerPrefs.GetInt("haveBooster1");
		haveBooster2 = PlayerPrefs.GetInt("haveBooster2");
		
		List<int> arDispoBooster = new List<int>();
		
		if(haveBooster0 > 0) {
			tabTilde[0].GetComponent<GUITexture>().enabled = true;
			btBuy[0].GetComponent<GUITexture>().enabled = false;
		}
		else arDispoBooster.Add(0);
		if(haveBooster1 > 0) {
			tabTilde[1].GetComponent<GUITexture>().enabled = true;
			btBuy[1].GetComponent<GUITexture>().enabled = false;
		}
		else arDispoBooster.Add(1);
		if(haveBooster2 > 0) {
			tabTilde[2].GetComponent<GUITexture>().enabled = true;
			btBuy[2].GetComponent<GUITexture>().enabled = false;
		}
		else arDispoBooster.Add(2);
		
		
		// Start halts here until the plugin calls videoAvalaible; if it never does, the panel
		// stays collapsed.
		GameObject.Find("fyberPlugin").SendMessage("haveVideo",gameObject);
		while(checkVideo == false){
			yield return null;
		}
		
		// nbLaunch counts shop openings: 0 becomes 1, 1 becomes 2, and at 2 or more with a video
		// available it resets to 0 and one unowned booster is picked. Without a video the count
		// keeps rising, so the offer comes on the first later opening that has one.
		currentLaunch = PlayerPrefs.GetInt("nbLaunch");
		if(currentLaunch >= 2 && videoIsAvalaible==true){
			currentLaunch = 0;
			PlayerPrefs.SetInt("nbLaunch", 0);
			
			if(arDispoBooster.Count > 0){
				int rand = UnityEngine.Random.Range(0,arDispoBooster.Count);
				randFreeItem = arDispoBooster[rand];
			}
		}
		else {
			currentLaunch++;
			PlayerPrefs.SetInt("nbLaunch", currentLaunch);		
		}
		
		if(randFreeItem != -1){
			// The chosen booster shows the video texture and a localized label instead of a price.
			btBuy[randFreeItem].GetComponent<GUITexture>().texture = videoTex;
			tabPrice[randFreeItem].GetComponent<GUIText>().text = textSplitter((string)locaManager.getTextLocalized("localization_425"));
			tabPiece[randFreeItem].GetComponent<GUITexture>().enabled = false;
		}
		
	
		yield return new WaitForSeconds(0.5f);
		
		
		
		iTween.ScaleTo(gameObject, iTween.Hash("y", sizeY, "easeType", "spring", "time", 0.3f));
	
	}

	public void Update () {

		// A press only arms a flag; the action happens on release over the same button, and
		// nothing responds while inAnimation is set.
		if(Input.GetMouseButtonDown(0) && inAnimation == false){
			
			if(btNext.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onNext == false) {
				onNext = true;
			}
			else if(btAchatGold.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onAchatgold == false) {
				onAchatgold = true;
			}
			
			// This loop runs even when Next or gold was hit, but buy buttons do not overlap those
			// in normal layouts.
			for(int i = 0;i<btBuy.Length;i++){
				if(btBuy[i].GetComponent<GUITexture>().enabled == true && btBuy[i].GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBt == false) {
					onBt = true;
				}
			}
		}
		
		else if(Input.GetMouseButtonUp(0) && inAnimation == false){
			
			if(btNext.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onNext==true) {
				StartCoroutine(buttonAnimation(btNext));
				onNext = false;
			}
			else if(btAchatGold.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onAchatgold==true) {
				StartCoroutine(buttonAnimation(btAchatGold));
				onAchatgold = false;
			}
			
			// Because onBt is shared, a press on one buy button and a release on another enabled
			// one starts the second.
			for(int j = 0;j<btBuy.Length;j++){
				if(btBuy[j].GetComponent<GUITexture>().enabled == true && btBuy[j].GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBt==true) {
					StartCoroutine(buttonAnimation(btBuy[j]));
					onBt = false;
				}
			}
		}
		
	}
	
	public void setPopup(string t){
		// A popup is only requested when no object named "popup" exists, so a second one is never
		// stacked.
		if(GameObject.Find("popup")){}
		else{
			GameObject obPopupManager = GameObject.Find("popupManager");
			obPopupManager.SendMessage("setPopup",t);
		}
	}

	/// <summary>
	/// Buys the booster named by t, using the same int-keyed multiplied price as buttonAnimation.
	/// inAnimation is cleared whether or not the player can pay, and nothing happens when t matches
	/// no case.
	/// </summary>
	public IEnumerator buyItem(string t){		
		int price;
		
		switch (t) {
			case "acheter0":
				price = Convert.ToInt32(hashPrice[0]);
				if(main.money >= price){
					nbBoostBought++;
					
					GameObject.Find("unityAnalytics").SendMessage("customEvent","buy_boost_1");
					
					StartCoroutine(moneyAnimation(5,btBuy[0]));
					
					main.MoneyIncrementation((-1*price),new Vector3(0,0,0),false);
					
					PlayerPrefs.SetInt("haveBooster0",1);
					
					GetComponent<AudioSource>().PlayOneShot(sonBuy);
					
					// Shows the price again and the coin icon, in case the slot had shown the
					// video label.
					tabPrice[0].GetComponent<GUIText>().text = ""+price;
					tabPiece[0].GetComponent<GUITexture>().enabled = true;
					
					// The button stays visible for one second while the coins fly toward it, then
					// gets swapped for the owned mark.
					yield return new WaitForSeconds(1);
					
					btBuy[0].GetComponent<GUITexture>().enabled = false;
					tabTilde[0].GetComponent<GUITexture>().enabled = true;
				}
				inAnimation = false;
				
			break;
			case "acheter1":
				price = Convert.ToInt32(hashPrice[1]);
				if(main.money >= price){
					nbBoostBought++;
					
					GameObject.Find("unityAnalytics").SendMessage("customEvent","buy_boost_2");
					
					StartCoroutine(moneyAnimation(5,btBuy[1]));
					
					main.MoneyIncrementation((-1*price),new Vector3(0,0,0),false);
					
					PlayerPrefs.SetInt("haveBooster1",1);
					
					GetComponent<AudioSource>().PlayOneShot(sonBuy);
					
					tabPrice[1].GetComponent<GUIText>().text = ""+price;
					tabPiece[1].GetComponent<GUITexture>().enabled = true;
					
					
					yield return new WaitForSeconds(1);
					
					btBuy[1].GetComponent<GUITexture>().enabled = false;
					tabTilde[1].GetComponent<GUITexture>().enabled = true;
				}
				inAnimation = false;
			break;
			case "acheter2":
				price = Convert.ToInt32(hashPrice[2]);
				if(main.money >= price){
					nbBoostBought++;
					
					GameObject.Find("unityAnalytics").SendMessage("customEvent","buy_boost_3");
					
					StartCoroutine(moneyAnimation(5,btBuy[2]));
					
					main.MoneyIncrementation((-1*price),new Vector3(0,0,0),false);
					
					PlayerPrefs.SetInt("haveBooster2",1);
					
					GetComponent<AudioSource>().PlayOneShot(sonBuy);
					
					tabPrice[2].GetComponent<GUIText>().text = ""+price;
					tabPiece[2].GetComponent<GUITexture>().enabled = true;
					
					
					yield return new WaitForSeconds(1);
					
					btBuy[2].GetComponent<GUITexture>().enabled = false;
					tabTilde[2].GetComponent<GUITexture>().enabled = true;
				}
				inAnimation = false;
			break;
		}
		
		


	}

	/// <summary>
	/// Pulses the button to 110% for 0.2 s, restores its exact prior scale, and then acts on the
	/// button's object name, so those names must match the cases below.
	/// </summary>
	public IEnumerator buttonAnimation(GameObject ob){
		Vector3 obScale = ob.transform.localScale;
		
		inAnimation = true;
		
		iTween.ScaleTo(ob, iTween.Hash("x", ob.transform.localScale.x*1.1f , "y", ob.transform.localScale.y*1.1f, "easeType", "linear", "loopType", "pingPong", "time", 0.1f));
		
		yield return new WaitForSeconds(0.2f);
		
		iTween.Stop(ob);
		ob.transform.localScale = obScale;
		int price;
		switch (ob.name) {
			case "acheter0":
				// The free-video slot never charges money; it asks for the video popup, and the
				// booster is granted later in videoDone.
				if(randFreeItem == 0){
					//JOUER VIDEO
					
					setPopup("videoBooster");
				}
				else{
					
					price = Convert.ToInt32(hashPrice[0]);
					if(main.money >= price){
						nbBoostBought++;
						
						GameObject.Find("unityAnalytics").SendMessage("customEvent","buy_boost_1");
						
						StartCoroutine(moneyAnimation(5,ob));
						// Money is deducted at once; the coin animation runs alongside it and is
						// visual only.
						main.MoneyIncrementation((-1*price),new Vector3(0,0,0),false);
						PlayerPrefs.SetInt("haveBooster0",1);
						GetComponent<AudioSource>().PlayOneShot(sonBuy);
						
						yield return new WaitForSeconds(1);
						
						ob.GetComponent<GUITexture>().enabled = false;
						tabTilde[0].GetComponent<GUITexture>().enabled = true;
					}
					else setPopup("moremoney");
				}
				inAnimation = false;
			break;
			case "acheter1":
				if(randFreeItem == 1){
					//JOUER VIDEO
					
					setPopup("videoBooster");
				}
				else{
					price = Convert.ToInt32(hashPrice[1]);
					if(main.money >= price){
						nbBoostBought++;
						
						GameObject.Find("unityAnalytics").SendMessage("customEvent","buy_boost_2");
						
						StartCoroutine(moneyAnimation(5,ob));
						main.MoneyIncrementation((-1*price),new Vector3(0,0,0),false);
						PlayerPrefs.SetInt("haveBooster1",1);
						GetComponent<AudioSource>().PlayOneShot(sonBuy);
						
						yield return new WaitForSeconds(1);
						
						ob.GetComponent<GUITexture>().enabled = false;
						tabTilde[1].GetComponent<GUITexture>().enabled = true;
					}
					else setPopup("moremoney");
				}
				inAnimation = false;
			break;
			case "acheter2":
				if(randFreeItem == 2){
					//JOUER VIDEO
					
					setPopup("videoBooster");
				}
				else{
					price = Convert.ToInt32(hashPrice[2]);
					if(main.money >= price){
						nbBoostBought++;
						
						GameObject.Find("unityAnalytics").SendMessage("customEvent","buy_boost_3");
						
						StartCoroutine(moneyAnimation(5,ob));
						main.MoneyIncrementation((-1*price),new Vector3(0,0,0),false);
						PlayerPrefs.SetInt("haveBooster2",1);
						GetComponent<AudioSource>().PlayOneShot(sonBuy);
						
						yield return new WaitForSeconds(1);
						
						ob.GetComponent<GUITexture>().enabled = false;
						tabTilde[2].GetComponent<GUITexture>().enabled = true;
					}
					else setPopup("moremoney");
				}
				inAnimation = false;
			break;
			// inAnimation is left set because the shop object is destroyed after the slide out;
			// the purchase count is reported only for one to three boosters.
			case "nextShopIG":
				iTween.MoveTo(gameObject, iTween.Hash("y", 1.5f, "easeType", "easeOutSine", "time", 0.3f));
				
				if(nbBoostBought == 1) GameObject.Find("unityAnalytics").SendMessage("customEvent","buy_1_boost");
				else if(nbBoostBought == 2) GameObject.Find("unityAnalytics").SendMessage("customEvent","buy_2_boost");
				else if(nbBoostBought == 3) GameObject.Find("unityAnalytics").SendMessage("customEvent","buy_3_boost");
				
				yield return new WaitForSeconds(0.5f);
				Destroy(gameObject);
			break;
			// Hands over to the real-money screen and unlocks input straight away.
			case "achatGold":
				main.goToRealMoney();
				inAnimation = false;
			break;
		}
	}

	/// <summary>
	/// Spawns nb coins at the "coin" object's position with z forced to 30, 0.05 s apart, each told
	/// to fly to ob. Example: nb 5 takes 0.25 s plus the final one-second wait.
	/// </summary>
	public IEnumerator moneyAnimation(int nb, GameObject ob){
		Vector3 pos = GameObject.Find("coin").transform.position;
		pos.z = 30;
		
		for(int i = 0;i<nb;i++){
			GameObject c = (GameObject)Instantiate(Resources.Load("Prefabs/UI/coin2DShop", typeof(GameObject)), pos, Quaternion.identity);
			c.SendMessage("launch",ob);
			yield return new WaitForSeconds(0.05f);
		}
		
		yield return new WaitForSeconds(1);
	}
	
	//FYBER
	public void videoAvalaible(bool b){
		videoIsAvalaible = b;
		checkVideo = true;
	}
	
	/// <summary>
	/// Grants whichever booster was offered for the video, without charging, and updates its slot
	/// as a purchase does; with randFreeItem at -1 nothing changes.
	/// </summary>
	public void videoDone(){
		print("VIDEO DONE");
		
		if(randFreeItem == 0){
			PlayerPrefs.SetInt("haveBooster0",1);
			GetComponent<AudioSource>().PlayOneShot(sonBuy);
			btBuy[0].GetComponent<GUITexture>().enabled = false;
			tabTilde[0].GetComponent<GUITexture>().enabled = true;
		}
		else if(randFreeItem == 1){
			PlayerPrefs.SetInt("haveBooster1",1);
			GetComponent<AudioSource>().PlayOneShot(sonBuy);
			btBuy[1].GetComponent<GUITexture>().enabled = false;
			tabTilde[1].GetComponent<GUITexture>().enabled = true;
		}
		else if(randFreeItem == 2){
			PlayerPrefs.SetInt("haveBooster2",1);
			GetComponent<AudioSource>().PlayOneShot(sonBuy);
			btBuy[2].GetComponent<GUITexture>().enabled = false;
			tabTilde[2].GetComponent<GUITexture>().enabled = true;
		}

	}
	
	/// <summary>
	/// A failed video only logs; the slot keeps its video offer.
	/// </summary>
	public void videoFailed(){
		print("VIDEO FAILED");
	}
	
	/// <summary>
	/// Turns '|' separators into line breaks, for example "Watch|video" becomes "Watch\nvideo". The
	/// first piece is added to null, which C# concatenates as empty, and text without '|' comes
	/// back unchanged.
	/// </summary>
	public string textSplitter(string t){
		string[] ar = t.Split('|');
		string text = null;
		if(ar.Length > 1){
			for(int i=0; i < ar.Length;i++){
				string arText = ar[i];
				if(i>0) text = text + "\n" + arText;
				else text = text + arText;
			}
			return text;
		}
		else return t;		
	}
}
