/*
 * Manages popups from one object kept across scene loads. On start it reads a saved vote flag,
 * finds the localization and parameter managers by object name, waits until the parameter manager
 * reports everything loaded, and only then creates the XML parser.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

	[System.Serializable]  
	public partial class popupManager : MonoBehaviour {
		private TextAsset popupData;
		private XMLParser parser;
		
		private string popupType;
		private GameObject popup;
		private bool popupIsActive;
		private GameObject btPopupYes;
		private GameObject btPopupNo;
		private GameObject btPopupClose;
		private bool onBtYes;
		private bool onBtNo;
		private bool onClose;
		private GameObject popupTextField;
		private bool inAnimation;
		
		private localizationManager locaManager;
		private parameterManager paramManager;
		
		private int popupChallengeType = 0;
		public int priceChallenge;
		public int gainChallenge;
		
		string codeChallenge;
		string codeVoucher = string.Empty;
		private TouchScreenKeyboard keyboard;
		
		private GameObject blocVoucher;
		private GUIText textVoucher;
		
		private GameObject btBuyInPopup;
		private bool onBtBuyInPopup;

		private GameObject btVote1;
		private GameObject btVote2;
		private bool onBtVote1;
		private bool onBtVote2;

		private int idFreeItem;

		private bool moneyInDiamond;

		private bool isVoted = false;
		
		public virtual void Awake()  {
			// Done in Awake so the object survives scene changes and Start's lookups happen once.
			DontDestroyOnLoad(gameObject);
		}
		public virtual IEnumerator Start() {
			// récupére les données pour ne pas redemander a chaque fois
			int saveVote = PlayerPrefs.GetInt("voted");
			// GetInt returns 0 for a missing key, so a first run stays unvoted; any positive value
			// counts as voted.
			if(saveVote > 0)
				isVoted = true;
			
			// trouve le scrip locaManager
			GameObject obLocaManager = GameObject.Find("localizationManager");
			locaManager = obLocaManager.GetComponent(typeof(localizationManager)) as localizationManager;
			
			// trouve le scrip parameterManager
			GameObject obParamManager = GameObject.Find("parameterManager");
			paramManager = obParamManager.GetComponent(typeof(parameterManager)) as parameterManager;
			
			// Polls once per frame, so parser stays null until allLoaded becomes true.
			while(!paramManager.allLoaded) {
				yield return null;
			}
			
			parser = new XMLParser();
		}
		
		public virtual void resetAndSetPopup(string t) {
			// setPopup runs as a coroutine, so this returns before the popup is set up.
			StartCoroutine(setPopup(t));
		}
	}
