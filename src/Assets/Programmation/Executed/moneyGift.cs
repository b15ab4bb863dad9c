/*
 * Runs a diamond shop screen. Start finds the shared manager objects and asks the purchase manager
 * for its item list if it has none. It starts setPrice to copy prices onto the buttons. It also
 * decides from the time since the last video, stored under "videoDiamondDay", whether the fifth
 * button, a rewarded video, can be used. Update turns a press and release on the same button into
 * a short pulse, after which buttonAnimation acts by object name: a purchase, the video plugin, or
 * closing the shop. Replies from the video plugin arrive through videoAvalaible, videoDone and
 * videoFailed.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class moneyGift : MonoBehaviour
{
	private parameterManager paramManager;
	private localizationManager locaManager;
	private mapScript mainScript;
	public GameObject[] btIAP;
	public GameObject btClose;
	/// <summary>
	/// Each flag is set when a press starts on its button and checked on release, so an action
	/// needs press and release on the same button.
	/// </summary>
	private bool onClose = false;
	private bool onIAP1 = false;
	private bool onIAP2 = false;
	private bool onIAP3 = false;
	private bool onIAP4 = false;
	private bool onIAP5 = false;
	/// <summary>
	/// True while buttonAnimation runs; Update ignores all clicks then.
	/// </summary>
	private bool inAnimation = false;
	private GameObject inAppManager;
	private IAPmanager scIAP;
	private Hashtable list;
	/// <summary>
	/// Copied from the purchase manager once in Start; it gates the purchase buttons in Update and
	/// the wait loop in setPrice.
	/// </summary>
	private bool haveList;
	public GameObject obAlpha;
	
	public bool videoIsAvalaible;
	public bool checkVideo;
	public GameObject notificationVideo;
	public GUIText priceVideo;

	void Start ()
	{
		mainScript = (mapScript)Camera.main.GetComponent(typeof(mapScript));
		GameObject ob = GameObject.Find("parameterManager");
		paramManager = (parameterManager)ob.GetComponent(typeof(parameterManager));
		inAppManager = GameObject.Find("IAPmanager");
		scIAP = (IAPmanager)inAppManager.GetComponent(typeof(IAPmanager));
		locaManager = (localizationManager)GameObject.Find("localizationManager").GetComponent(typeof(localizationManager));
		
		// With no list yet, a request is made here and setPrice waits for the result.
		if(!scIAP.haveList)
		{
			haveList = false;
			scIAP.getItemList();
		}
		else
		{
			haveList = true;
		}
		
		StartCoroutine(setPrice());
		
		GameObject.Find("unityAnalytics").SendMessage("customEvent", "open_diamond_page");
		
		// Delay that the elapsed interval since the last video must reach before the video button
		// is offered.
		float timerVideo = paramManager.timerVideoDiamondDelay;
		
		
		//CHECK VIDEO FOR DIAMOND
		float timer = 0;
		
		timeManager timeManagerSC = (timeManager)GameObject.Find("timeManager").GetComponent(typeof(timeManager));
		
		string dateNotif = PlayerPrefs.GetString("videoDiamondDay");
		
		// A stored value under four characters counts as no previous video, so the overlay stays
		// hidden and the button usable.
		if(dateNotif.Length > 3)
		{
			timer = timeManagerSC.checkInterval("videoDiamondDay");
			
			print("timer video for diamond = "+timer);
			// Past the delay the overlay is hidden and button 5 dimmed to alpha 0.5; before it the
			// overlay shows and the button drops to 0.3, which Update treats as locked.
			if(timer >= timerVideo)
			{
				notificationVideo.GetComponent<GUITexture>().enabled = false;
				
				float alphaBt6 = .5f;
				Color colorBt6 = btIAP[4].GetComponent<GUITexture>().color;
				colorBt6.a = alphaBt6;
				btIAP[4].GetComponent<GUITexture>().color = colorBt6;
			}
			else
			{
				notificationVideo.GetComponent<GUITexture>().enabled = true;
				
				float alpha = .3f;
				Color color = btIAP[4].GetComponent<GUITexture>().color;
				color.a = alpha;
				btIAP[4].GetComponent<GUITexture>().color = color;
			}
		}
		else
		{
			notificationVideo.GetComponent<GUITexture>().enabled = false;
			
			float alphaBt = .5f;
			Color colorBt = btIAP[4].GetComponent<GUITexture>().color;
			colorBt.a = alphaBt;
			btIAP[4].GetComponent<GUITexture>().color = colorBt;
		}
		
		// The plugin is asked for a video only while the overlay is hidden, and is passed this
		// object.
		if(!notificationVideo.GetComponent<GUITexture>().enabled)
		{
			GameObject.Find("fyberPlugin").SendMessage("haveVideo", gameObject);
		}
		
		
		//FADE
		iTween.FadeTo(obAlpha, iTween.Hash("alpha", .5f, "easeType", "linear", "time", 0.3f));
	}
	
	/// <summary>
	/// Without a video the overlay is shown, which blocks button 5 in Update, and its price reads
	/// "-"; with one the price shows a localized label. checkVideo records that an answer came.
	/// </summary>
	void videoAvalaible(bool b)
	{
		videoIsAvalaible = b;
		
		if(!videoIsAvalaible)
		{
			notificationVideo.GetComponent<GUITexture>().enabled = true;
			
			float alpha = .3f;
			Color color = btIAP[4].GetComponent<GUITexture>().color;
			color.a = alpha;
			btIAP[4].GetComponent<GUITexture>().color = color;
			
			priceVideo.text = "-";
		}
		else
		{
			priceVideo.text = (string)locaManager.getTextLocalized("localization_425");
		}
		
		checkVideo = true;
	}
	
	/// <summary>
	/// Grants 3 diamonds with three flying icons from tinyDiamond, then shows the overlay again to
	/// lock the button. It hands the videoDiamondDay key to the time manager and schedules a
	/// notification after the same delay Start checks.
	/// </summary>
	void videoDone()
	{
		print("VIDEO DONE");
		
		Camera.main.SendMessage("setDiamondNoAnimation", 3);
		StartCoroutine( diamondAnimation(3, GameObject.Find("tinyDiamond")));
		
		notificationVideo.GetComponent<GUITexture>().enabled = true;
		
		//setDate for video
		timeManager timeManagerSC = (timeManager)GameObject.Find("timeManager").GetComponent(typeof(timeManager));
		StartCoroutine(timeManagerSC.updateObjectDate("videoDiamondDay"));
		
		Camera.main.SendMessage("hideNotificationVideo");
		
		mainScript.prepareNotification(paramManager.timerVideoDiamondDelay, "localization_426");
	}
	
	void videoFailed()
	{
		print("VIDEO FAILED");
	}

	IEnumerator setPrice()
	{
		// Polls once per frame until haveList is true or the manager reports no shop.
		while(!haveList)
		{
			if(scIAP.noShop)
			{
				break;
			}
			yield return null;
		}
		
		// stop the coroutine if no shop
		if(scIAP.noShop)
			yield break;
		
		list = scIAP.getHashItem();
		
		if(list != null)
		{
			// Button i takes the price keyed by productIdentifiers[i] into its child named
			// "price"; the last button is skipped, so with five buttons only indices 0 to 3 get
			// prices.
			for(int i = 0; i < btIAP.Length-1; i++)
			{
				GameObject ob = btIAP[i];
				foreach(Transform t in ob.transform)
				{
					if(t.name == "price")
					{
						string idName = scIAP.productIdentifiers[i];
						t.GetComponent<GUIText>().text = (string)list[idName];	
					}
				}
			}
		}
	}
	
	/// <summary>
	/// GameObject.Find returns only active objects, so any active object named "popup" blocks new
	/// presses.
	/// </summary>
	bool checkIfPopup()
	{
		GameObject ob = GameObject.Find("popup");
		if(ob != null)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	void Update ()
	{
		// Purchase buttons also need haveList; the video button needs the overlay hidden.
		if(Input.GetMouseButtonDown(0) && !inAnimation)
		{
			if(btIAP[0].GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onIAP1 && !checkIfPopup() && haveList)
			{
				onIAP1 = true;
			}
			else if(btIAP[1].GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onIAP2 && !checkIfPopup() && haveList)
			{
				onIAP2 = true;
			}
			else if(btIAP[2].GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onIAP3 && !checkIfPopup() && haveList)
			{
				onIAP3 = true;
			}
			else if(btIAP[3].GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onIAP4 && !checkIfPopup() && haveList)
			{
				onIAP4 = true;
			}
			else if(btIAP[4].GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onIAP5 && !checkIfPopup() && !notificationVideo.GetComponent<GUITexture>().enabled)
			{
				onIAP5 = true;
			}
			else if(btClose.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onClose && !checkIfPopup())
			{
				onClose = true;
			}
		}
		else if(Input.GetMouseButtonUp(0) && !inAnimation)
		{
			// Release skips the popup check and relies only on the flag armed at press.
			if(btIAP[0].GetComponent<GUITexture>().HitTest(Input.mousePosition) && onIAP1)
			{
				StartCoroutine(buttonAnimation(btIAP[0]));
				onIAP1 = false;
			}
			else if(btIAP[1].GetComponent<GUITexture>().HitTest(Input.mousePosition) && onIAP2)
			{
				StartCoroutine(buttonAnimation(btIAP[1]));
				onIAP2 = false;
			}
			else if(btIAP[2].GetComponent<GUITexture>().HitTest(Input.mousePosition) && onIAP3)
			{
				StartCoroutine(buttonAnimation(btIAP[2]));
				onIAP3 = false;
			}
			else if(btIAP[3].GetComponent<GUITexture>().HitTest(Input.mousePosition) && onIAP4)
			{
				StartCoroutine(buttonAnimation(btIAP[3]));
				onIAP4 = false;
			}
			else if(btIAP[4].GetComponent<GUITexture>().HitTest(Input.mousePosition) && onIAP5)
			{
				StartCoroutine(buttonAnimation(btIAP[4]));
				onIAP5 = false;
			}
			else if(btClose.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onClose)
			{
				StartCoroutine(buttonAnimation(btClose));
				onClose = false;
			}
		}
	}
	
	/// <summary>
	/// Pulses the button to 110% for 0.2 s (two 0.1 s ping-pong legs), then dispatches by name.
	/// Every branch except btClose clears inAnimation.
	/// </summary>
	IEnumerator buttonAnimation(GameObject ob)
	{
		// Saved first because iTween.Stop leaves the scale wherever the tween was.
		Vector3 obScale = ob.transform.localScale;
		
		inAnimation = true;
		
		iTween.ScaleTo(ob, iTween.Hash("x", ob.transform.localScale.x * 1.1f, "y", ob.transform.localScale.y * 1.1f, "easeType", "linear", "loopType", "pingPong", "time", 0.1f));
		yield return new WaitForSeconds(0.2f);
		iTween.Stop(ob);
		ob.transform.localScale = obScale;
		
		switch(ob.name)
		{
			case "bt1":
				inAppManager.SendMessage("buyItem", "diamond_pack_1");
				inAnimation = false;
				break;
			case "bt2":
				inAppManager.SendMessage("buyItem", "diamond_pack_2");
				inAnimation = false;
				break;
			case "bt3":
				inAppManager.SendMessage("buyItem", "diamond_pack_3");
				inAnimation = false;
				break;
			case "bt4":
				inAppManager.SendMessage("buyItem", "diamond_pack_4");
				inAnimation = false;
				break;
			case "bt5":
				GameObject.Find("fyberPlugin").SendMessage("showVideo");
				inAnimation = false;
				break;
			case "btClose":
				Camera.main.SendMessage("closeShopDiamond");
				break;
		}
	}
	
	/// <summary>
	/// Spawns nb diamonds 0.05 s apart at ob's position with z set to 60, each sent toward
	/// diamondBarre; for nb = 3 spawning spans about 0.1 s before the final 1 s wait.
	/// </summary>
	IEnumerator diamondAnimation(int nb, GameObject ob)
	{
		Vector3 pos = ob.transform.position;
		pos.z = 60;
		
		for (int i = 0; i < nb; i++)
		{
			GameObject diamond = (GameObject)Instantiate (Resources.Load ("Prefabs/UI/diamond2DShop", typeof(GameObject)), pos, Quaternion.identity);
			diamond.SendMessage("launch", GameObject.Find("diamondBarre"));
			
			yield return new WaitForSeconds(0.05f);
		}
		
		yield return new WaitForSeconds(1);
	}
	
	//ANIMATION//
	IEnumerator moneyAnimation(int nb, GameObject ob)
	{
		// Coins always start at the object named "coin" with z 30 and fly to ob, the reverse of
		// diamondAnimation, where ob is the start.
		Vector3 pos = GameObject.Find("coin").transform.position;
		pos.z = 30;
		
		for (int i = 0; i < nb; i++)
		{
			GameObject money = (GameObject)Instantiate (Resources.Load ("Prefabs/UI/coin2DShop", typeof(GameObject)), pos, Quaternion.identity);
			money.SendMessage("launch", ob);
			
			yield return new WaitForSeconds(0.05f);
		}
		
		yield return new WaitForSeconds(1);
	}
}
