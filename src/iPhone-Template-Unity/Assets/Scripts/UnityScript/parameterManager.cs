/*
 * Loads a game-parameter XML document, either downloaded or bundled under Resources, and turns its
 * sections into public fields and Hashtables that the rest of the game reads. The Start coroutine
 * picks the source and stores the text in strData. It then calls parseShopData once per section
 * name, in a fixed order, and sets allLoaded when every call has returned. parseShopData parses
 * the whole document again on each call and routes each section name to one branch. The nine item
 * categories share one generic branch that fills an index-keyed table and an asset-keyed table for
 * each category. checkAffordable, getShopData and getAllObjectFromCategory read those tables
 * afterwards, and textSplitter turns '|' separators in localized text into newlines.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;



		/// <summary>
		/// A persistent MonoBehaviour that acts as the parameter store; the fields below stay at
		/// their defaults until Start has finished and allLoaded is true.
		/// </summary>
		[System.Serializable]
		public class parameterManager : MonoBehaviour
		{
						/// <summary>
						/// Set in Start from the scene object named "localizationManager". Every
						/// localized string in parseShopData goes through it, so calling
						/// parseShopData before Start has set it throws a NullReferenceException.
						/// </summary>
						private localizationManager locaManager;	
						/// <summary>
						/// Raw XML text. Start always overwrites it with the downloaded or bundled
						/// document before any parsing, so a value set in the inspector is not used
						/// by the code shown.
						/// </summary>
						public string shopData;
						/// <summary>
						/// The copy of the document that parseShopData parses and getParameter
						/// returns; it is set once in Start, after the source has been chosen.
						/// </summary>
						private string strData;
			
			
						private Hashtable hashShopItem = new Hashtable ();
						/// <summary>
						/// The per-category item tables below are keyed "0", "1", … in XML item
						/// order. checkAffordable looks items up with i + string.Empty for i from 0
						/// to Count-1, so the keys must stay contiguous from zero.
						/// </summary>
						private Hashtable hashPlaneurs = new Hashtable ();
						private Hashtable hashPuppets = new Hashtable ();
						private Hashtable hashLuges = new Hashtable ();
						private Hashtable hashBonus = new Hashtable ();	
						private Hashtable hashBoosts = new Hashtable ();	
						private Hashtable hashHelps = new Hashtable ();	
						private Hashtable hashNemoA = new Hashtable ();	
						private Hashtable hashNemoB = new Hashtable ();	
						private Hashtable hashNemoC = new Hashtable ();	
						private Hashtable hashCostumes = new Hashtable ();	
						/// <summary>
						/// Filled by the "IAP" section: the key is the item index as a string and
						/// the value is the text of the matching iapID element.
						/// </summary>
						public Hashtable hashIAP = new Hashtable ();
						/// <summary>
						/// Filled by the "upsellPack" section and keyed by each upsell's iapID
						/// attribute, so two upsells with the same iapID make Hashtable.Add throw.
						/// </summary>
						public Hashtable hashUpsell = new Hashtable ();	
						private Hashtable hashTutoShop = new Hashtable ();	
						private Hashtable hashTips = new Hashtable ();	
						public String ituneID;
						
						/// <summary>
						/// DontDestroyOnLoad keeps this object, and all the data it parsed, alive
						/// across scene loads, so Start and its download run only once per object.
						/// </summary>
						public virtual void Awake ()
						   {
								UnityEngine.Object.DontDestroyOnLoad (this.gameObject);
						}
					
						
			    		/// <summary>
			    		/// b is false when the application resumes from pause, so the badge clear
			    		/// runs on each resume as well as once in Start.
			    		/// </summary>
			    		public virtual void OnApplicationPause (bool b)
					   {
								if (!b) {
									clearBadgeNotification ();
							
								}
						}
						
						
						
						/// <summary>
						/// Download is attempted only when this flag is set and the device reports
						/// some network reachability; otherwise the bundled XML is used.
						/// </summary>
						public Boolean getDataOnline;
						
						public float fuelPrice;
						public int rampeLeftPrice;
						public int rampeRightPrice;
						public int rampeDivisor;
						
						/// <summary>
						/// Filled from shop_fuel's priceMultiplicatorPerLevel inside the
						/// item-category branch of parseShopData; rampeDivisor is read from the
						/// same attribute.
						/// </summary>
						public int fuelDivisor;
						public float ratioGainDistance;
						public float ratioGainVitesse;
						public float ratioGainAltitude;
						public float ratioGainTime;
						public float ratioGainDestruction;
						public float dropratePeche;
						public float dropRateWithBonus;
						public int gamespeed;
						public int priceReviveInGame;	
						public int priceReplayMiniGame;
						public string textFacebook1;
						public string textFacebook2;
						public string inviteMessage;
						public string textFacebookPremiereConnection;
						public string textFacebookPremierPartage;
						public string textFacebookInvite;
						
						public int giftConnection;
						public int giftInvite;
						public int giftShare;
						

						public string buyText;
						public string equipText;
						public string desequipText;
						public string textTapote;
						public string textTutoFuel;
						public string textTutoRampe;
						public string textTutoPuppet;
						public string textTutoPeche;
						public string textGift;
						
						
						
						/// <summary>
						/// Becomes true only after the last parseShopData call in Start returns. If
						/// any section throws, the coroutine stops and this stays false.
						/// </summary>
						public Boolean allLoaded;
						


						public float dropRateWin;
						public float dropRateVeryGoodWin;
						public float dropRateFatWin;
						
							
										
						public float dropRateWinTicket;
						public float dropRateVeryGoodWinTicket;
						public float dropRateFatWinTicket;

						public float multiplicateurBooster1;
						public float multiplicateurBooster2;
						public float multiplicateurBooster3;
						public Boolean chartboostOn;
						/// <summary>
						/// The value at which showPub's counter wraps back to zero; it is read from
						/// the nbTriesBeforePub attribute.
						/// </summary>
						public int chartboostNbTries;
						/// <summary>
						/// Counter used only by showPub; it is incremented per counted call and
						/// reset to zero when it equals chartboostNbTries.
						/// </summary>
						private int currentTries;
						public int dailygiftMin;
						public int dailygiftMax;
						public string textIAP1;
						public string textIAP2;
						public string textIAP3;
						public string textIAP4;
						public string textIAP5;
						public string textRateMe;
						public string titleRateMe;
						public string urlNews;
						public string urlGoodies;
						public string catPlaneur;
						public string catLuge;
						public string catPuppet;
						public string catBonus;
						public string catBoost;
						public string textDistance;
						public string textVitesseMax;
						public string textAltitudeMax;
						public string textDureeVol;
						public string textDestruction;
						public string textTotal;
						public string textHautfait;
						public string textRampe;
						public string textSpinPerdu;
						public string textSpinLittleGold;
						public string textSpinMediumGold;
						public string textSpinBigGold;
						public string textSpinHeart;
						public string textShopIG;
						public string textPartageAchievement;
						/// <summary>
						/// The three tables below are filled by the "shopBoosterIG" section with
						/// keys "0", "1" and "2" only, for title, description and integer price.
						/// </summary>
						public Hashtable hashTitleShopIG = new Hashtable ();
						public Hashtable hashDescrShopIG = new Hashtable ();
						public Hashtable hashPriceShopIG = new Hashtable ();
						public int killMammouth;
						public int killMammouthWithBonus;
						public int killAlbatros;
						public int dropBidon;
						public int dropBidonBonus;
						/// <summary>
						/// The hashAll* tables are keyed by assetName rather than index. planeurs
						/// and nemo_a both write into hashAllPlaneurs, luges and nemo_b into
						/// hashAllLuges, bonus and costumes into hashAllBonus, and boosts and
						/// nemo_c into hashAllBoosts. An asset name repeated across a pair
						/// therefore makes Hashtable.Add throw.
						/// </summary>
						private Hashtable hashAllPlaneurs = new Hashtable ();
						private Hashtable hashAllPuppets = new Hashtable ();
						private Hashtable hashAllLuges = new Hashtable ();
						private Hashtable hashAllBonus = new Hashtable ();
						private Hashtable hashAllBoosts = new Hashtable ();
						/// <summary>
						/// Hotspot entries from the "map" section, keyed by hotspot name. Each
						/// value holds name, path, posInPath, posX, posY, title and descr.
						/// </summary>
						public Hashtable hashMap = new Hashtable ();
						/// <summary>
						/// String copied verbatim from the map's unlockAll attribute. The bool
						/// local with the same name inside checkAffordable hides this field there
						/// and never reads it.
						/// </summary>
						public string unlockAll;
						public string mapPathLength;
						/// <summary>
						/// Money spots from the "map" section, keyed by spot name, with name and
						/// integer gain.
						/// </summary>
						public Hashtable hashMapMoney = new Hashtable ();
						/// <summary>
						/// hashMemory, hashPickaxe and hashCasino use fixed string keys, so parsing
						/// their section a second time makes Hashtable.Add throw on the first key.
						/// </summary>
						public Hashtable hashMemory = new Hashtable ();
						public Hashtable hashPickaxe = new Hashtable ();
						public Hashtable hashCasino = new Hashtable ();
						/// <summary>
						/// Keyed "0", "1", …; each value is a two-element UnityScript Array of
						/// [price, gain] ints.
						/// </summary>
						public Hashtable hashPackPiece = new Hashtable ();
						public int dropRateRevive;
						public int dropRateAblatrosDiamond;
						public int dropRateSpinDiamond;
						public string textSpinDiamond;
						public float timerPickaxeDelay;
						public float timerShovelDelay;
						public float timerCasinoDelay;
						public float timerParentGiftDelay;
						public float timerVideoDiamondDelay;
						public int likeReward;

						/// <summary>
						/// Start is a coroutine. It resolves the localization manager, picks the
						/// XML source, and then walks the sections one by one. parseShopData runs
						/// synchronously and returns a string; yielding that string hands control
						/// back to Unity between sections instead of parsing everything in one
						/// step.
						/// </summary>
						public virtual System.Collections.IEnumerator Start ()
						{					
									// GameObject.Find returns null when no active object has this
									// name, and the GetComponent call on the next line then
									// throws, which stops the coroutine before allLoaded is set.
									GameObject obLocaManager = GameObject.Find ("localizationManager");
								
									locaManager = (localizationManager)obLocaManager.GetComponent (typeof (localizationManager));
									clearBadgeNotification ();
									// The online path needs both the getDataOnline flag and a
									// reachability other than NotReachable. Reachability only
									// reports the kind of connection, so the download can still
									// fail; that case is caught by the length check below.
									if (getDataOnline && Application.internetReachability != NetworkReachability.NotReachable) {
			
											
										
					  
											// Yielding the WWW object suspends the coroutine until
											// the request completes, successfully or not, before
											// text is read.
											var onlineParameter = new WWW ("https://www.gamedata.example/files/gameParameter.xml");
											yield return onlineParameter;
											shopData = onlineParameter.text;
											// Any response shorter than 100 characters, including
											// an empty one from a failed request, is treated as
											// unusable and replaced with the bundled
											// XML/gameParameter asset. A valid but very short
											// document would be replaced too.
											if (shopData.Length < 100) {
												TextAsset assetLost = (TextAsset)Resources.Load ("XML/gameParameter", typeof (TextAsset)); 										
												shopData = assetLost.text;
										
											}
					
			
			
											print ("ONLINE DATA GETTED");
									} else {
												// Offline or disabled path. If the XML/gameParameter
												// asset is missing, Resources.Load returns null and
												// reading .text throws.
												TextAsset asset = (TextAsset)Resources.Load ("XML/gameParameter", typeof (TextAsset)); 										
												shopData = asset.text;
									}
			
			
									// parseShopData reads strData, not shopData, so this copy must
									// happen before the first parse call.
									strData = shopData;
			
												
									//PARSING TOUTES LES DONNES DU SHOP
									yield return parseShopData ("planeurs");
									// Sections are parsed in this order, and one category's data
									// in a shared hashAll* table can collide with another's.
									// planeurs, parsed just above, and nemo_a here both add into
									// hashAllPlaneurs by asset name.
									yield return parseShopData ("nemo_a");
									yield return parseShopData ("nemo_b");
									yield return parseShopData ("nemo_c");
									yield return parseShopData ("costumes");			
									yield return parseShopData ("puppets");
									yield return parseShopData ("luges");	
									// From "rampe" onward, most names are non-item sections
									// handled by dedicated branches in parseShopData; costumes,
									// puppets, luges, bonus and boosts are the remaining item
									// categories.
									yield return parseShopData ("rampe");	
									yield return parseShopData ("bonus");		
									yield return parseShopData ("boosts");	
									yield return parseShopData ("scoreboard");	
									yield return parseShopData ("peche");	
									yield return parseShopData ("help");		
									yield return parseShopData ("shop_text");								
									yield return parseShopData ("textInGame");
									yield return parseShopData ("tutorial_shop");
									yield return parseShopData ("tutorial_fuel");
									yield return parseShopData ("tutorial_rampe");
									yield return parseShopData ("tutorial_puppet");
									yield return parseShopData ("tutorial_peche");
									yield return parseShopData ("shopBoosterIG");	
									yield return parseShopData ("spin");
									yield return parseShopData ("dailyGift");
									yield return parseShopData ("chartboost");	
									yield return parseShopData ("textIAP");											
									yield return parseShopData ("textRateMe");
									yield return parseShopData ("categorie_shop");
									yield return parseShopData ("tips");
									yield return parseShopData ("gainBonus");
									// "IAP" and "upsellPack" fill the public hashIAP and
									// hashUpsell tables, which getShopData does not expose.
									yield return parseShopData ("IAP");	
									yield return parseShopData ("upsellPack");	
									yield return parseShopData ("map");
									yield return parseShopData ("memory");
									yield return parseShopData ("pickaxe");
									yield return parseShopData ("casino");
									yield return parseShopData ("packCoin");
									yield return parseShopData ("timer");
									 
									
									
									// Set last, so a true value means every section above returned
									// without throwing.
									allLoaded=true;
									
						}
							

						/// <summary>
						/// Returns the raw XML text chosen in Start; before Start assigns it, this
						/// is null.
						/// </summary>
						public virtual string getParameter ()
						{
								return strData;
			
						}
						
						public virtual void clearBadgeNotification ()
						{
				 
										
							
							
						}
			
			
						
						/// <summary>
						/// Counts how many items in one category the player could buy right now,
						/// capped at 99. An item counts when it is not owned, can be displayed, has
						/// an id above the category's betterItem_&lt;slot&gt; pref, and the
						/// player's gold or diamond balance covers its discounted price. Unknown
						/// category names leave hashScann null and return 0.
						/// </summary>
						public virtual int checkAffordable (String t)
						{
				
								int returner = 0;
								Hashtable hashScann = null;
								int id = 0;
								bool unlockAll = false;
								
								int highScore;
			            		
			            		
			            		// Several categories share a betterItem slot number: planeurs and
			            		// nemo_a use 0, puppets 1, luges and nemo_b 2, bonus and costumes
			            		// 3, boosts and nemo_c 4.
			            		switch (t) {
			 					case "planeurs":
					 					hashScann = hashPlaneurs;
					 					id = 0;
					            		break;
					            		
					            		case "nemo_a":
					 					hashScann = hashNemoA;
					 					id = 0;
					            		break;
					            		
			 					case "puppets":
					            		hashScann = hashPuppets;
					 					id = 1;
					            		break;
					            		
					 				case "luges":
					 					hashScann = hashLuges;
					 					id = 2;
					            		break;
					 				case "nemo_b":
					 					hashScann = hashNemoB;
					 					id = 2;
					            		break;
					 				
					 				case "bonus":
					 					hashScann = hashBonus;
					 					id = 3; 
					 					// Writes -1 to betterItem_3 on every bonus check. Since
					 					// item ids start at 0, every bonus item then passes the id
					 					// test below. costumes uses the same slot but does not
					 					// reset it.
					 					PlayerPrefs.SetInt ("betterItem_" + id, -1);
					            		break;
					            		
					            	
					 				case "boosts":
					 					hashScann = hashBoosts;	
					 					id = 4;
					            		break;
					            		
					            	case "nemo_c":
					 					hashScann = hashNemoC;	
					 					id = 4;
					            		break;
					            		
					            	case "costumes":
					 					hashScann = hashCostumes;	
					 					id = 3;
					            		break;
					            		
					            	// "all" only sets the local flag, which skips the scan
					            	// entirely, so this case always returns 0.
					            	case "all":
					            	     unlockAll=true;
					            	break;
					 				
					 				
					 	 		}
					 	 if (!unlockAll) {
					 	 
					 	  
				            	 if (hashScann != null) {
				            	 	
				            	 	 // Walks keys "0".."Count-1" as filled by parseShopData. A
				            	 	 // missing key would make item null and the next line throw.
				            	 	 for (int i = 0; i < hashScann.Count; i++) {
						        
						            		Hashtable item = (Hashtable)hashScann [i + string.Empty];
						            		string saveName = (string)item ["saveName"];
						            		string asset = (string)item ["asset"];
						            		// price was stored as an int by parseShopData;
						            		// Convert.ToInt32 also accepts other numeric or string
						            		// values.
						            		int value = Convert.ToInt32(item ["price"]);
						            		// Direct unboxing cast: it works because parseShopData
						            		// stores promo as an int, and it would throw
						            		// InvalidCastException for any other boxed type.
						            		int promo = (int)item ["promo"];
						            		
						            		string diamond = (string)item ["diamond"];
						            		
							            		
							            		
							            		
							            		// promo is a whole-number percentage off. For price
							            		// 250 and promo 20: 250/100f = 2.5, × 20 = 50, floor
							            		// 50, so value becomes 200. For price 99 and promo
							            		// 15: 14.85 floors to 14, giving 85.
							            		var discount = Mathf.Floor ((value / 100f) * promo);
 												value =  (int)(value - discount);
							            		
							            		
							            		Boolean canDisplay  =true;
							            		
							            		// An item whose asset is "omega" is skipped until
							            		// the "bonus.omega" pref is at least 1. Missing
							            		// prefs read as 0, so it stays hidden by default.
							            		if (PlayerPrefs.GetInt("bonus.omega")<1 && asset =="omega")
							            				canDisplay = false;
							            		
							            		
				            	 
				            	 	
				            	 	
					            	 		// A saveName pref below 1 means the item is not owned.
					            	 		// PlayerPrefs.GetInt returns 0 for a key that was
					            	 		// never set, so new items count as unowned.
					            	 		if ((PlayerPrefs.GetInt (saveName) < 1) && canDisplay) {	
					            	 			highScore = PlayerPrefs.GetInt ("money");
					            	 			int highScoreDiamond = PlayerPrefs.GetInt ("diamond");
			
					            					
					            					var cpt = Convert.ToInt32 (item ["id"]);
			
					            					
					            					// Only items with an id above the category's stored
					            					// best id count. With betterItem_0 unset (0), a
					            					// planeur with id 0 is excluded and ids 1 and up are
					            					// considered; bonus avoids this with the -1 reset
					            					// above.
					            					if (cpt > PlayerPrefs.GetInt ("betterItem_" + id)) {

																// isDiamond is kept as the raw attribute string.
																// Exactly "false" compares against the money pref,
																// and any other value, including null, compares
																// against the diamond pref.
																if (diamond == "false") {
																		if (highScore >= value) {
																		
																			returner++;
																					}
																} else {
																	if (highScoreDiamond >= value) {	
																	returner++;
																			}	
																		} 
																	
																	
																	
													}
														
												}
				            	 			
				            	 		
				            	 	
				            	 	}
				            	 		
				            	 	}
				            	 
				            	}
								// Caps the count at 99, so a caller showing it gets at most two
								// digits.
								if (returner > 99)
										returner = 99;
			            	
								return returner;
			 
								}
						
						
					/// <summary>
					/// Parses strData from scratch and copies one section, chosen by type, into
					/// fields or tables. Names not in the long exclusion list below go to the
					/// generic shop-item branch, which reads shop_&lt;type&gt; and returns "done".
					/// Every other name goes to its own branch in the else part; rampe and
					/// scoreboard return "done" and the rest return null.
					/// </summary>
					public virtual String parseShopData (String type)
						{
								XMLParser xmlParser = new XMLParser ();  
								
  
        
      					        
       					
       							 // The whole document is parsed on every call, so the sequence in
       							 // Start parses it once per section. The paths used below step
       							 // through element names and indexes, with @name for an attribute
       							 // and _text for element text.
       							 XMLNode gRoot = xmlParser.Parse (strData);
       							 	
       							 
       							 // Every name listed here has a dedicated branch in the else part.
       							 // Anything not listed, whether one of the nine item categories or
       							 // an unknown name, takes the item branch.
       							 if (type != "timer"
       							 && type != "packCoin"
       							  && type != "casino"
       							   && type != "pickaxe"
       							    && type != "memory"       							 
       							 	 && type != "map"       							 
       							  && type != "upsellPack"
       							  
       							  
       							   
       							     && type != "IAP" 
       							     && type != "gainBonus" 
       							    && type !="tips" 
       							    && type !="categorie_shop" 
       							    && type !="textRateMe" 
       							    && type !="textIAP" 
       							    && type !="dailyGift"
       							    && type !="chartboost" 
       							     && type !="shopBoosterIG" 
       							     && type !="spin"
       							    && type!="rampe"
       							    && type!="scoreboard"
       							     && type!="peche"
       							     && type!="help"
       							     && type !="shop_text" 
       							    	
       							    	
	
							    	
								 && type !="textInGame" 
								 && type!="tutorial_shop"
       							     && type!="tutorial_fuel"
       							      && type!="tutorial_rampe"
       							       && type!="tutorial_puppet"
       							       	&& type!="tutorial_peche"
       							     ) {
       							 
       							 hashShopItem.Clear ();
	
									// These game-wide texts and values are re-read on every
									// item-category call, so they end up holding the same values
									// no matter which category was parsed last.
									textFacebook1 = (string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>textFacebook>0>@text1"));
										textFacebook2 = (string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>textFacebook>0>@text2"));
									inviteMessage = (string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>textFacebook>0>@inviteMessage"));
									textPartageAchievement = (string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>textFacebook>0>@textPartageAchievement"));
						
	
												
									textFacebookPremiereConnection = (string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>textFacebook>0>@textFirstConnection"));
						String giftConnectionStr = gRoot.GetValue ("gameParameter>0>textFacebook>0>@giftConnection");
						// The three gift amounts come from attributes on the same textFacebook
						// element as the texts above and are converted to ints here.
						giftConnection = UnityBuiltins.parseInt (giftConnectionStr);
						String giftInviteStr = gRoot.GetValue ("gameParameter>0>textFacebook>0>@giftInvite");
						giftInvite = UnityBuiltins.parseInt (giftInviteStr);
						String giftShareStr = gRoot.GetValue ("gameParameter>0>textFacebook>0>@giftShare");
						giftShare = UnityBuiltins.parseInt (giftShareStr);
						
						
									textFacebookPremierPartage = (string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>textFacebook>0>@textShare"));
									textFacebookInvite = (string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>textFacebook>0>@textInvite"));
									
					
								
					
					
					
									// Revive price, mini-game price, gamespeed and likeReward are
									// all attributes of the root gameParameter element, converted
									// to ints.
									String gamespeedString = gRoot.GetValue ("gameParameter>0>@gamespeed");
									priceReviveInGame = UnityBuiltins.parseInt (gRoot.GetValue ("gameParameter>0>@revivePrice"));
									priceReplayMiniGame = UnityBuiltins.parseInt (gRoot.GetValue ("gameParameter>0>@miniGamePrice"));
									gamespeed = UnityBuiltins.parseInt (gamespeedString);
									likeReward = UnityBuiltins.parseInt (gRoot.GetValue ("gameParameter>0>@likeReward"));
					
									urlNews = gRoot.GetValue ("gameParameter>0>@urlNews");
									urlGoodies = gRoot.GetValue ("gameParameter>0>@urlGoodies");
									
									

									
									
									
									
									
									// nb on the shop_<type> element gives the item count the loop
									// trusts; items beyond nb are ignored.
									String nbString = gRoot.GetValue ("gameParameter>0>shop_" + type + ">0>@nb");
									String typeString = gRoot.GetValue ("gameParameter>0>shop_" + type + ">0>@type");

									int nb = UnityBuiltins.parseInt (nbString);
					
				
									// Each iteration builds a fresh item Hashtable, plus a
									// statItem sub-table whose keys depend on the category. It
									// then stores the item under its index and under its
									// assetName.
									for(int i=0; i<nb; i++) { 
														 
							 					Hashtable hashInternal = new Hashtable ();
												Hashtable hashInternal2 = new Hashtable ();
												
												// Only name, description and, in other sections,
												// some texts are localized; assetName, isDiamond,
												// savedName, promo, id and price are read as raw
												// attribute values.
												string name = (string)locaManager.getTextLocalized( gRoot.GetValue ("gameParameter>0>shop_" + type + ">0>item>" + i + ">@name"));
												string assetName = gRoot.GetValue ("gameParameter>0>shop_" + type + ">0>item>" + i + ">@assetName");

												string diamond = gRoot.GetValue ("gameParameter>0>shop_" + type + ">0>item>" + i + ">@isDiamond");
												

												// The statItem branches below pair up: planeurs and
												// nemo_a read the same four floats plus a type
												// string, luges and nemo_b read projection and
												// rebond, and boosts and nemo_c read three ints.
												var t = type;
												if ( t ==  "planeurs"){
															string poidsString = gRoot.GetValue ("gameParameter>0>shop_" + type + ">0>item>" + i + ">@poids");
															float poids = UnityBuiltins.parseFloat (poidsString);
		
															string flottaisonString = gRoot.GetValue ("gameParameter>0>shop_" + type + ">0>item>" + i + ">@flottaison");
															float	flottaison = UnityBuiltins.parseFloat (flottaisonString);
		
															string vitesseString = gRoot.GetValue ("gameParameter>0>shop_" + type + ">0>item>" + i + ">@vitesse");
															float	vitesse = UnityBuiltins.parseFloat (vitesseString);
															string propulsionString = gRoot.GetValue ("gameParameter>0>shop_" + type + ">0>item>" + i + ">@propulsion");
															float	propulsion = UnityBuiltins.parseFloat (propulsionString);
		
															string typePlaneur = gRoot.GetValue ("gameParameter>0>shop_" + type + ">0>item>" + i + ">@type");
										
					
													
											
											
															hashInternal2.Add ("poids", poids);
															hashInternal2.Add ("flottaison", flottaison);
															hashInternal2.Add ("vitesse", vitesse);
															hashInternal2.Add ("propulsion", propulsion);
															hashInternal2.Add ("type", typePlaneur);
															 
															hashInternal.Add ("statItem", hashInternal2);
												} else if (t == "nemo_a") {
													
													
																string poids = gRoot.GetValue ("gameParameter>0>shop_" + type + ">0>item>" + i + ">@poids");
																float poidsFloat = UnityBuiltins.parseFloat (poids);
			
																string flotaison = gRoot.GetValue ("gameParameter>0>shop_" + type + ">0>item>" + i + ">@flottaison");
																float	flottaisonFloat = UnityBuiltins.parseFloat (flotaison);
			
																string vitesse = gRoot.GetValue ("gameParameter>0>shop_" + type + ">0>item>" + i + ">@vitesse");
																float	vitesseFloat = UnityBuiltins.parseFloat (vitesse);
																string propulsion = gRoot.GetValue ("gameParameter>0>shop_" + type + ">0>item>" + i + ">@propulsion");
																float	propulsionFloat = UnityBuiltins.parseFloat (propulsion);
			
																string typeNemo = gRoot.GetValue ("gameParameter>0>shop_" + type + ">0>item>" + i + ">@type");
										
					
													
											
											
																hashInternal2.Add ("poids", poidsFloat);
																hashInternal2.Add ("flottaison", flottaisonFloat);
																hashInternal2.Add ("vitesse", vitesseFloat);
																hashInternal2.Add ("propulsion", propulsionFloat);
																hashInternal2.Add ("type", typeNemo);
															 
																hashInternal.Add ("statItem", hashInternal2);
												} else if (t ==  "puppets"){
													
															string explosion = gRoot.GetValue ("gameParameter>0>shop_" + type + ">0>item>" + i + ">@explosion");
															float	explosionFloat = UnityBuiltins.parseFloat (explosion);
															
															hashInternal2.Add ("explosion", explosionFloat);
															hashInternal.Add ("statItem", hashInternal2);
												} else if (t ==  "luges"){
														string projection = gRoot.GetValue ("gameParameter>0>shop_" + type + ">0>item>" + i + ">@projection");
															float	projectionFloat = UnityBuiltins.parseFloat (projection);
															string rebond = gRoot.GetValue ("gameParameter>0>shop_" + type + ">0>item>" + i + ">@rebond");
															float	rebondFloat = UnityBuiltins.parseFloat (rebond);
															
															hashInternal2.Add ("projection",projectionFloat );
															hashInternal2.Add ("rebond",rebondFloat );
															hashInternal.Add ("statItem", hashInternal2);
												} else if (t ==  "nemo_b"){
														string projection = gRoot.GetValue ("gameParameter>0>shop_" + type + ">0>item>" + i + ">@projection");
															float	projectionFloat = UnityBuiltins.parseFloat (projection);
															string rebond = gRoot.GetValue ("gameParameter>0>shop_" + type + ">0>item>" + i + ">@rebond");
															float	rebondFloat = UnityBuiltins.parseFloat (rebond);
															
															hashInternal2.Add ("projection",projectionFloat );
															hashInternal2.Add ("rebond",rebondFloat );
															hashInternal.Add ("statItem", hashInternal2);
												} else if (t ==  "bonus"){
															// bonus items get an empty statItem table. costumes
															// has no branch here, so its items have no statItem
															// key at all.
															hashInternal.Add ("statItem", hashInternal2);
												} else if (t ==  "boosts"){
															string  multiplier = gRoot.GetValue ("gameParameter>0>shop_" + type + ">0>item>" + i + ">@multiplier");
															int	multiplierInt = UnityBuiltins.parseInt (multiplier);	
															string  recycle = gRoot.GetValue ("gameParameter>0>shop_" + type + ">0>item>" + i + ">@recycle");
															int	recycleInt = UnityBuiltins.parseInt (recycle);		
															string  oneshot = gRoot.GetValue ("gameParameter>0>shop_" + type + ">0>item>" + i + ">@oneshot");
															int	oneshotInt = UnityBuiltins.parseInt (oneshot);		
															hashInternal2.Add ("multiplier", multiplierInt);
															hashInternal2.Add ("recycle", recycleInt);
															hashInternal2.Add ("oneshot", oneshotInt);
															hashInternal.Add ("statItem", hashInternal2);
												} else if (t ==  "nemo_c"){
															string  multiplier = gRoot.GetValue ("gameParameter>0>shop_" + type + ">0>item>" + i + ">@multiplier");
															int	multiplierInt = UnityBuiltins.parseInt (multiplier);	
															string  recycle = gRoot.GetValue ("gameParameter>0>shop_" + type + ">0>item>" + i + ">@recycle");
															int	recycleInt = UnityBuiltins.parseInt (recycle);		
															string  oneshot = gRoot.GetValue ("gameParameter>0>shop_" + type + ">0>item>" + i + ">@oneshot");
															int	oneshotInt = UnityBuiltins.parseInt (oneshot);		
															hashInternal2.Add ("multiplier", multiplierInt);
															hashInternal2.Add ("recycle", recycleInt);
															hashInternal2.Add ("oneshot", oneshotInt);
															hashInternal.Add ("statItem", hashInternal2);
												}
													
													
												
													// The XML attribute is savedName, but it is stored
													// under the key saveName, which is the key
													// checkAffordable reads.
													string ssname =  gRoot.GetValue ("gameParameter>0>shop_" + type + ">0>item>" + i + ">@savedName");	
													string promoRequest =  gRoot.GetValue ("gameParameter>0>shop_" + type + ">0>item>" + i + ">@promo");	
															
												
													int idInt =  UnityBuiltins.parseInt(gRoot.GetValue ("gameParameter>0>shop_" + type + ">0>item>" + i + ">@id"));	
															
												hashInternal.Add ("name", name);		
												hashInternal.Add ("asset", assetName);	
												hashInternal.Add ("diamond", diamond);	
												hashInternal.Add ("saveName", ssname);	
												// promo and id are stored as ints. checkAffordable
												// unboxes promo with a direct (int) cast and
												// compares id with a betterItem pref.
												hashInternal.Add ("promo",UnityBuiltins.parseInt(promoRequest));	
												hashInternal.Add ("id",idInt );	
												
															
															
															
												string priceString = gRoot.GetValue ("gameParameter>0>shop_" + type + ">0>item>" + i + ">@price");
												int price = UnityBuiltins.parseInt (priceString);
												
												hashInternal.Add ("price", price);


												// Localized description with any '|' separators
												// turned into line breaks by textSplitter.
												string textItem = textSplitter((string)locaManager.getTextLocalized( gRoot.GetValue ("gameParameter>0>shop_" + type + ">0>item>" + i + ">description>0>_text")));
												hashInternal.Add ("description",textItem);
												
												
												
												 // Hashtable.Add throws ArgumentException on a
												 // repeated key, so parsing the same category twice,
												 // or two items sharing an assetName within a shared
												 // hashAll* table, stops parsing there.
												 switch (type) {
											 case "planeurs":
													 		hashPlaneurs.Add (i + string.Empty, hashInternal);
									 						hashAllPlaneurs.Add (assetName, hashInternal);
									 						break;
									 						
								 					case "puppets":
									 				
									 						hashPuppets.Add (i + string.Empty, hashInternal);
															hashAllPuppets.Add (assetName, hashInternal);
									 						break;
									 						
								 					case "luges":
									 						hashLuges.Add (i + string.Empty, hashInternal);
															hashAllLuges.Add (assetName, hashInternal);

									 						break;
									 				case "bonus":
									 						hashBonus.Add (i + string.Empty, hashInternal);
															hashAllBonus.Add (assetName, hashInternal);
									 						break;
									 				case "boosts":
									 						hashBoosts.Add (i + string.Empty, hashInternal);
															hashAllBoosts.Add (assetName, hashInternal);
									 						break;
									 				// nemo_a, nemo_b, nemo_c and costumes keep their own
									 				// index tables but share asset tables with planeurs,
									 				// luges, boosts and bonus. This is how
									 				// getAllObjectFromCategory can return them through
									 				// those four names.
									 				case "nemo_a":
									 						hashNemoA.Add (i + string.Empty, hashInternal);
															hashAllPlaneurs.Add (assetName, hashInternal);
									 						break;	
									 				case "nemo_b":
									 						hashNemoB.Add (i + string.Empty, hashInternal);
															hashAllLuges.Add (assetName, hashInternal);
									 						break;	
									 				case "nemo_c":
									 						hashNemoC.Add (i + string.Empty, hashInternal);
															hashAllBoosts.Add (assetName, hashInternal);
									 						break;
									 				// costumes items go into hashAllBonus and have no
									 				// statItem entry, unlike bonus items.
									 				case "costumes":
									 						hashCostumes.Add (i + string.Empty, hashInternal);
															hashAllBonus.Add (assetName, hashInternal);
									 						break;
									 						
									 						
									 		}
									
									// Read inside the item loop, so fuelPrice and fuelDivisor are
									// set again on every item and are only assigned when the
									// category has at least one item.
									String fuelPriceString = gRoot.GetValue ("gameParameter>0>shop_fuel>0>@price");
									fuelPrice =  UnityBuiltins.parseFloat(fuelPriceString);
										String fuelDivisorString =  gRoot.GetValue ("gameParameter>0>shop_fuel>0>@priceMultiplicatorPerLevel");
									fuelDivisor = UnityBuiltins.parseInt(fuelDivisorString);											
									
									}
									
								
									// Returned after the item loop for every item category.
									return "done";

					 		
			 
						 		} else {
				 
				  
		            	 			// gainBonus reads integer kill and drop values from attributes
		            	 			// of the <gainBonus> element itself; unlike the item path, no
		            	 			// shop_ prefix is used.
		            	 			if (type == "gainBonus")  {
		            	 			
		            	 			
										String killMammouthString = gRoot.GetValue ("gameParameter>0>"+type+">0>@killMammouth");
										String killMammouthWithBonusString = gRoot.GetValue ("gameParameter>0>"+type+">0>@killMammouthWithBonus");
											String killAlbatrosString = gRoot.GetValue ("gameParameter>0>"+type+">0>@killAlbatros");
											String dropBidonString = gRoot.GetValue ("gameParameter>0>"+type+">0>@dropRateBidon");
											String dropBidonBonusString = gRoot.GetValue ("gameParameter>0>"+type+">0>@dropRateBidonBonus");
											// Assigned directly from the parsed attribute; the
											// other five values go through string locals first.
											dropRateAblatrosDiamond =UnityBuiltins.parseInt(gRoot.GetValue ("gameParameter>0>"+type+">0>@dropRateAblatrosDiamond"));
												killMammouth = UnityBuiltins.parseInt (killMammouthString);	
												killMammouthWithBonus = UnityBuiltins.parseInt (killMammouthWithBonusString);	
												killAlbatros = UnityBuiltins.parseInt (killAlbatrosString);	
												dropBidon = UnityBuiltins.parseInt (dropBidonString);	
												dropBidonBonus = UnityBuiltins.parseInt (dropBidonBonusString);	
												
									} else if (type == "rampe") {
									
									
										var rampeLeftPriceString = gRoot.GetValue ("gameParameter>0>shop_"+type+">0>@priceleft");
									rampeLeftPrice = UnityBuiltins.parseInt(rampeLeftPriceString);		
											var rampeRightPriceString = gRoot.GetValue ("gameParameter>0>shop_"+type+">0>@priceright");
									rampeRightPrice = UnityBuiltins.parseInt(rampeRightPriceString);		
										// rampeDivisor is read from the shop_fuel element, not
										// shop_rampe, so it always equals fuelDivisor when both
										// come from the same document.
										var rampeDivisorString=	gRoot.GetValue ("gameParameter>0>shop_fuel>0>@priceMultiplicatorPerLevel");
										rampeDivisor =  UnityBuiltins.parseInt(rampeDivisorString);	
										
										textRampe = (string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>shop_" + type + ">0>@text"));			
					
									
									
									
									
									 // One of the two non-item branches that return "done"; the
									 // other is scoreboard.
									 return "done";
									 
									 
								} else if (type == "scoreboard") {
									
									
										// The five gain ratios are floats from attributes of
										// <scoreboard>; the six texts that follow are localized
										// from the same element.
										var ratioDistance =	gRoot.GetValue ("gameParameter>0>"+type+">0>@ratioGainDistance");
											ratioGainDistance=  UnityBuiltins.parseFloat(ratioDistance);
										var ratioVitesse = gRoot.GetValue ("gameParameter>0>"+type+">0>@ratioGainVitesse");
											ratioGainVitesse =  UnityBuiltins.parseFloat(ratioVitesse);
										var ratioAltitude = gRoot.GetValue ("gameParameter>0>"+type+">0>@ratioGainAltitude");
											ratioGainAltitude = UnityBuiltins.parseFloat(ratioAltitude);
											var ratioTime = gRoot.GetValue ("gameParameter>0>"+type+">0>@ratioGainTime");
											ratioGainTime = UnityBuiltins.parseFloat(ratioTime);
											var ratioDestruction =gRoot.GetValue ("gameParameter>0>"+type+">0>@ratioGainDestruction");
											ratioGainDestruction =UnityBuiltins.parseFloat(ratioDestruction);
						
									
									textDistance = (string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+">0>@textDistance"));			
										textVitesseMax = (string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+">0>@textVitesseMax"));	
											textAltitudeMax = (string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+">0>@textAltitudeMax"));			
											textDureeVol = (string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+">0>@textDureeVol"));			
												textDestruction = (string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+">0>@textDestruction"));			
											textTotal = (string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+">0>@textTotal"));			
									
									return "done";
								
									
                                }else if (type == "peche") {
                                    
                                   
                                    
                                        // Fishing drop rates are parsed as floats; this branch,
                                        // like the ones after it, falls through to return null.
                                        var dropratePecheString = gRoot.GetValue ("gameParameter>0>"+type+">0>@droprate");
										var dropRateWithBonusString = gRoot.GetValue ("gameParameter>0>"+type+">0>@dropRateWithBonus");

										dropratePeche = UnityBuiltins.parseFloat(dropratePecheString);
										dropRateWithBonus = UnityBuiltins.parseFloat(dropRateWithBonusString);
                                    
                                    
                                }else if (type == "shop_text") {
			
									
									// Button labels localized from the shop_text element's
									// attributes.
									buyText = (string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+">0>@buy"));		
										equipText= (string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+">0>@equip"));			
											desequipText= (string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+">0>@desequip"));			
									
								} else if (type == "categorie_shop") {						
									// One localized label per shop category, read from attributes
									// named after the category.
									catPlaneur=     (string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+">0>@planeurs"));
										catLuge =     (string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+">0>@luges"));
											catPuppet =     (string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+">0>@puppets"));
												catBonus =     (string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+">0>@bonus"));
													catBoost =     (string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+">0>@boosts"));
									
									
									
								} else if (type == "textInGame") {						
									
									// Only textTapote and textGift come from textInGame; the other
									// tutorial texts come from their own sections below.
									textTapote = (string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+">0>@textStartTap"));
									textGift = (string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+">0>@textGift"));
								} else if (type == "textIAP") {
									
									// Five purchase-status messages, each localized and then
									// passed through textSplitter so '|' becomes a newline.
									textIAP1 = textSplitter((string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+">0>@purchaseProgress")));
									textIAP2 = textSplitter((string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+">0>@purchaseFailed")));
									textIAP3 = textSplitter((string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+">0>@purchaseDone")));
									textIAP4 = textSplitter((string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+">0>@erreurGenerique")));
									textIAP5 = textSplitter((string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+">0>@annulation")));
									
				
									
								} else if (type == "help") {
									
									// The nb attribute gives how many helpText children to read.
									String HelpNbString = gRoot.GetValue ("gameParameter>0>" + type + ">0>@nb");
									int nbHelp = UnityBuiltins.parseInt (HelpNbString);
				
									for(int i=0; i<nbHelp; i++) { 
									
									
									var 	helpText= textSplitter((string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+">0>helpText>"+i+ ">_text")));
									var 	helpTextType = gRoot.GetValue ("gameParameter>0>"+type+">0>helpText>"+i+ ">@type");
										// Help texts are keyed by each element's type attribute,
										// not by index. A repeated type throws.
										hashHelps.Add(helpTextType, helpText);
									}
									
								}else if (type == "IAP") {
									
									String nbString = gRoot.GetValue ("gameParameter>0>" + type + ">0>@nb");
									int nb = UnityBuiltins.parseInt (nbString);
				
									// Stores raw iapID element text, not localized, keyed by index
									// string.
									for(int i=0; i<nb; i++) { 
									var 	iapText= gRoot.GetValue ("gameParameter>0>"+type+">0>iapID>"+i+ ">_text");
										hashIAP.Add(i + string.Empty , iapText);
									}
									
								}else if (type == "upsellPack") {
									
									String nbString = gRoot.GetValue ("gameParameter>0>" + type + ">0>@nb");
									int nb = UnityBuiltins.parseInt (nbString);
				
									for(int i=0; i<nb; i++) { 
									var 	upsellText= gRoot.GetValue ("gameParameter>0>"+type+">0>upsell>"+i+ ">_text");
									var 	iapId= gRoot.GetValue ("gameParameter>0>"+type+">0>upsell>"+i+ ">@iapID");
									var 	namePicture= gRoot.GetValue ("gameParameter>0>"+type+">0>upsell>"+i+ ">@namePicture");
									var 	items= gRoot.GetValue ("gameParameter>0>"+type+">0>upsell>"+i+ ">@items");
									var 	money= gRoot.GetValue ("gameParameter>0>"+type+">0>upsell>"+i+ ">@money");
										Hashtable hashInternal = new Hashtable ();
										hashInternal.Add("texte",upsellText );
										hashInternal.Add("id",iapId);
										hashInternal.Add("asset",namePicture );
										hashInternal.Add("item",items );
										// Only money is converted to int; text, id, asset and item
										// stay raw strings.
										hashInternal.Add("money",UnityBuiltins.parseInt(money));
										
										
										hashUpsell.Add(iapId , hashInternal);
									}
									
								}else if (type == "tips") {
									
									String nbString = gRoot.GetValue ("gameParameter>0>" + type + ">0>@nb");
									int nb = UnityBuiltins.parseInt (nbString);
				
									for(int i=0; i<nb; i++) { 
									// Tips are localized, split on '|' and keyed by index string;
									// getShopData exposes them as "tips".
									var 	tipsText= textSplitter((string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+">0>item>"+i+ ">_text")));
										hashTips.Add(i + string.Empty , tipsText);
									}
									
								}else if (type == "tutorial_shop") {
									
									String nbString = gRoot.GetValue ("gameParameter>0>" + type + ">0>@nb");
									int nb = UnityBuiltins.parseInt (nbString);
				
									// Stored in hashTutoShop, which getShopData returns for the
									// name "tutoShop", not "tutorial_shop".
									for(int i=0; i<nb; i++) { 
									var 	tutorialText= textSplitter((string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+">0>tutoText>"+i+ ">_text")));
										hashTutoShop.Add(i + string.Empty , tutorialText);
									}
									
								} else if (type == "tutorial_fuel") {
									
									
									// The four single-text tutorials read the _text of the section
									// element itself rather than a list of children.
									var 	tutorialText= textSplitter((string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+ ">0>_text")));
									textTutoFuel=tutorialText;
									
								} else if (type == "tutorial_rampe") {
									
									
									var 	tutorialText= textSplitter((string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+ ">0>_text")));
									textTutoRampe=tutorialText;
								} 
								
								else if (type == "tutorial_peche") {
									
									
									var 	tutorialText= textSplitter((string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+ ">0>_text")));
									textTutoPeche=tutorialText;
									
								}
								 else if (type == "tutorial_puppet") {
									
									
									var 	tutorialText= textSplitter((string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+ ">0>_text")));
									textTutoPuppet=tutorialText;
								} 
								
								
								
								else if (type == "textRateMe") {
									
									
									
									textRateMe = (string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+">0>@text"));
									titleRateMe = (string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+">0>@title"));
									
		  	
								} else if (type == "spin") {
									
									

									textSpinDiamond =  (string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+">0>@winDiamondText"));
									
									// The diamond and revive rates are parsed as ints, while the
									// three win rates and three ticket rates below are parsed as
									// floats.
									dropRateSpinDiamond =  UnityBuiltins.parseInt(gRoot.GetValue ("gameParameter>0>"+type+">0>@dropRateDiamond"));
									dropRateRevive =  UnityBuiltins.parseInt(gRoot.GetValue ("gameParameter>0>"+type+">0>@dropRateRevive"));
									dropRateWin = UnityBuiltins.parseFloat(gRoot.GetValue ("gameParameter>0>"+type+">0>@dropRateWin"));
									dropRateVeryGoodWin = UnityBuiltins.parseFloat(gRoot.GetValue ("gameParameter>0>"+type+">0>@dropRateVeryGoodWin"));
									dropRateFatWin = UnityBuiltins.parseFloat(gRoot.GetValue ("gameParameter>0>"+type+">0>@dropRateFatWin"));
									
									dropRateWinTicket = UnityBuiltins.parseFloat(gRoot.GetValue ("gameParameter>0>"+type+">0>@dropRateWinTicket"));
									dropRateVeryGoodWinTicket = UnityBuiltins.parseFloat(gRoot.GetValue ("gameParameter>0>"+type+">0>@dropRateVeryGoodWinTicket"));
									dropRateFatWinTicket = UnityBuiltins.parseFloat(gRoot.GetValue ("gameParameter>0>"+type+">0>@dropRateFatWinTicket"));
									
									
									textSpinPerdu = (string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+">0>@loseText"));
									textSpinLittleGold = (string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+">0>@winLittleGoldText"));
									textSpinMediumGold = (string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+">0>@winMediumGoldText"));
									textSpinBigGold = (string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+">0>@winBigGoldText"));
									textSpinHeart = (string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+">0>@winHeartText"));
		  	
										
								} else if (type == "shopBoosterIG") {
									
									
									textShopIG = (string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+">0>@titleText"));
									
									
									var multiplicateur1 = gRoot.GetValue ("gameParameter>0>"+type+">0>@multiplicateur1");
									var multiplicateur2 = gRoot.GetValue ("gameParameter>0>"+type+">0>@multiplicateur2");
									var multiplicateur3 = gRoot.GetValue ("gameParameter>0>"+type+">0>@multiplicateur3");
	
									multiplicateurBooster1= UnityBuiltins.parseFloat(multiplicateur1);
									multiplicateurBooster2= UnityBuiltins.parseFloat(multiplicateur2);
									multiplicateurBooster3= UnityBuiltins.parseFloat(multiplicateur3);
									
									// Reads exactly three items, g = 0..2, regardless of how many
									// the XML holds; keys are "0", "1" and "2".
									for (int g = 0; g<3; g++) {
											var title = (string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+">0>item>"+g+ ">@name"));	
											var price = gRoot.GetValue ("gameParameter>0>"+type+">0>item>"+g+ ">@price");
												var priceInt = UnityBuiltins.parseInt(price);
											var descr= textSplitter((string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+">0>item>"+g+ ">_text")));
									
									
										
										hashTitleShopIG.Add(string.Empty + g , title);						
										hashDescrShopIG.Add(string.Empty + g , descr);		
										hashPriceShopIG.Add(string.Empty + g , priceInt);		
									
									
									}
												
								}else if (type == "chartboost") {
									
									
									
									String activeString = gRoot.GetValue ("gameParameter>0>"+type+">0>@active");
									var nbTriesBeforePubString = gRoot.GetValue ("gameParameter>0>"+type+">0>@nbTriesBeforePub");
									chartboostNbTries =UnityBuiltins.parseInt(nbTriesBeforePubString);
									
									// Only the exact string "true" enables the flag; any other
									// value, including different casing, disables it.
									if (activeString =="true") {
										chartboostOn = true;
									} else {
										chartboostOn= false;
									}
								} else if (type == "dailyGift") {
									
									
									
								
									
								
									// The daily gift bounds are stored as ints; the order of min
									// and max is not checked here.
									var minRandString = gRoot.GetValue ("gameParameter>0>"+type+">0>@minRand");
									var maxRandString = gRoot.GetValue ("gameParameter>0>"+type+">0>@maxRand");
										dailygiftMin =UnityBuiltins.parseInt(minRandString);
										dailygiftMax =UnityBuiltins.parseInt(maxRandString);
									
									
								
								}else if (type == "map") {									
									
									// mapPathLength is kept as a raw string; unlockAll sets the
									// string field, not the bool local in checkAffordable.
									mapPathLength= gRoot.GetValue ("gameParameter>0>"+type+">0>@pathLength");
									unlockAll= gRoot.GetValue ("gameParameter>0>"+type+">0>@unlockAll");
									
									String nbHotspotString = gRoot.GetValue ("gameParameter>0>"+type+">0>listHotspot>0>@nb");
									int nbHotspot = UnityBuiltins.parseInt (nbHotspotString);
									
									
									// Hotspots come from listHotspot's nb count. Title and
									// description are localized and split on '|', while the
									// numeric attributes become int path and float positions.
									for(int i=0; i<nbHotspot; i++) { 
										Hashtable hashInternal = new Hashtable ();
										
										var name = gRoot.GetValue ("gameParameter>0>"+type+">0>listHotspot>0>hotspot>"+i+ ">@name");
										var pathString = gRoot.GetValue ("gameParameter>0>"+type+">0>listHotspot>0>hotspot>"+i+ ">@path");
										var pathInt = UnityBuiltins.parseInt(pathString);
										var posInPathString = gRoot.GetValue ("gameParameter>0>"+type+">0>listHotspot>0>hotspot>"+i+ ">@posInPath");
										var xPosString = gRoot.GetValue ("gameParameter>0>"+type+">0>listHotspot>0>hotspot>"+i+ ">@xPos");
										var yPosString = gRoot.GetValue ("gameParameter>0>"+type+">0>listHotspot>0>hotspot>"+i+ ">@yPos");
											
									
										var posInPath = UnityBuiltins.parseFloat(posInPathString);
										var xPos = UnityBuiltins.parseFloat(xPosString);
										var yPos = UnityBuiltins.parseFloat(yPosString);
									
										var title = textSplitter((string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+">0>listHotspot>0>hotspot>"+i+ ">@title")));	
										var descr= textSplitter((string)locaManager.getTextLocalized (gRoot.GetValue ("gameParameter>0>"+type+">0>listHotspot>0>hotspot>"+i+ ">@description")));
									
										
										hashInternal.Add("name",name);						
										hashInternal.Add("path",pathInt);						
										hashInternal.Add("posInPath",posInPath);						
										hashInternal.Add("posX",xPos);						
										hashInternal.Add("posY",yPos);						
										hashInternal.Add("title",title);						
										hashInternal.Add("descr",descr);						
										
										
										// Keyed by hotspot name, so two hotspots sharing a name
										// throw on Add.
										hashMap.Add(name , hashInternal);		
									
									
									}
									
									// Money spots use their own list and count and are keyed by
									// spot name in hashMapMoney.
									String nbSpotMoneyString = gRoot.GetValue ("gameParameter>0>"+type+">0>listSpotMoney>0>@nb");
									int nbSpotMoney = UnityBuiltins.parseInt (nbSpotMoneyString);
									
									for(int i=0; i<nbSpotMoney; i++) { 
									
										Hashtable hashInternal = new Hashtable ();
										
										var name = gRoot.GetValue ("gameParameter>0>"+type+">0>listSpotMoney>0>spot>"+i+ ">@name");
										
										var gain = UnityBuiltins.parseInt(gRoot.GetValue ("gameParameter>0>"+type+">0>listSpotMoney>0>spot>"+i+ ">@gain"));
										hashInternal.Add("name",name);						
										hashInternal.Add("gain",gain);						
										
										hashMapMoney.Add(name , hashInternal);										
									}
									
								}else if (type == "memory") {									
									
									
									// Four int gains and two localized texts stored under fixed
									// keys. This is why the memory section can only be parsed once
									// per object.
									var gainPiece = UnityBuiltins.parseInt(gRoot.GetValue ("gameParameter>0>"+type+">0>@gainPiece"));		
									var gainTasPiece = UnityBuiltins.parseInt(gRoot.GetValue ("gameParameter>0>"+type+">0>@gainTasPiece"));		
									var gainCoffre = UnityBuiltins.parseInt(gRoot.GetValue ("gameParameter>0>"+type+">0>@gainCoffre"));		
									var gainTicketPerRun = UnityBuiltins.parseInt(gRoot.GetValue ("gameParameter>0>"+type+">0>@gainTicket"));		
										var textWin = textSplitter((string)locaManager.getTextLocalized  (gRoot.GetValue ("gameParameter>0>"+type+">0>@textWin")));				
										var textLose = textSplitter((string)locaManager.getTextLocalized  (gRoot.GetValue ("gameParameter>0>"+type+">0>@textLose")));				
									
										
										hashMemory.Add("gainPiece",gainPiece);						
										hashMemory.Add("gainTasPiece",gainTasPiece);						
										hashMemory.Add("gainCoffre",gainCoffre);						
										hashMemory.Add("gainTicket",gainTicketPerRun);						
										hashMemory.Add("textWin",textWin);						
										hashMemory.Add("textLose",textLose);						
										
								}else if (type == "casino") {									
									
									
									// Same pattern as memory: four int gains and one localized win
									// text under fixed keys.
									var gainPiece = UnityBuiltins.parseInt(gRoot.GetValue ("gameParameter>0>"+type+">0>@gainPiece"));		
									var gainBourse = UnityBuiltins.parseInt(gRoot.GetValue ("gameParameter>0>"+type+">0>@gainBourse"));		
									var gainCoffre = UnityBuiltins.parseInt(gRoot.GetValue ("gameParameter>0>"+type+">0>@gainCoffre"));		
									var gainDiamond = UnityBuiltins.parseInt(gRoot.GetValue ("gameParameter>0>"+type+">0>@gainDiamond"));		
																					
									var textWin = textSplitter((string)locaManager.getTextLocalized  (gRoot.GetValue ("gameParameter>0>"+type+">0>@textWin")));				
									
									
										
										hashCasino.Add("gainPiece",gainPiece);						
										hashCasino.Add("gainBourse",gainBourse);						
										hashCasino.Add("gainCoffre",gainCoffre);						
										hashCasino.Add("gainDiamond",gainDiamond);						
										hashCasino.Add("textWin",textWin);						
										
								}else if (type == "pickaxe") {									
									
									
									// The gains are ints, while timer and all six drop values are
									// floats, stored alongside two localized texts.
									var gainPiece = UnityBuiltins.parseInt(gRoot.GetValue ("gameParameter>0>"+type+">0>@gainPiece"));		
									var gainCoffre = UnityBuiltins.parseInt(gRoot.GetValue ("gameParameter>0>"+type+">0>@gainCoffre"));		
										var timer = UnityBuiltins.parseFloat(gRoot.GetValue ("gameParameter>0>"+type+">0>@timer"));		
									
											var dropPiece = UnityBuiltins.parseFloat(gRoot.GetValue ("gameParameter>0>"+type+">0>@dropPiece"));		
											var dropCoffre = UnityBuiltins.parseFloat(gRoot.GetValue ("gameParameter>0>"+type+">0>@dropCoffre"));									
												var dropTicket = UnityBuiltins.parseFloat(gRoot.GetValue ("gameParameter>0>"+type+">0>@dropTicket"));									
													var dropThermo = UnityBuiltins.parseFloat(gRoot.GetValue ("gameParameter>0>"+type+">0>@dropThermo"));									
															var dropPlume = UnityBuiltins.parseFloat(gRoot.GetValue ("gameParameter>0>"+type+">0>@dropPlume"));									
																var dropSeche = UnityBuiltins.parseFloat(gRoot.GetValue ("gameParameter>0>"+type+">0>@dropSeche"));									
																
		
										var textWin = textSplitter((string)locaManager.getTextLocalized  (gRoot.GetValue ("gameParameter>0>"+type+">0>@textWin")));				
										var textLose = textSplitter((string)locaManager.getTextLocalized  (gRoot.GetValue ("gameParameter>0>"+type+">0>@textLose")));				
									
										
										hashPickaxe.Add("gainPiece",gainPiece);						
										hashPickaxe.Add("gainCoffre",gainCoffre);						
										hashPickaxe.Add("timer",timer);						
										
										hashPickaxe.Add("dropPiece",dropPiece);						
										hashPickaxe.Add("dropCoffre",dropCoffre);						
										hashPickaxe.Add("dropTicket",dropTicket);						
										hashPickaxe.Add("dropThermo",dropThermo);						
										hashPickaxe.Add("dropPlume",dropPlume);						
										hashPickaxe.Add("dropSeche",dropSeche);						
										
										hashPickaxe.Add("textWin",textWin);						
										hashPickaxe.Add("textLose",textLose);						
										
										
								}else if (type == "packCoin") {									
									
									// Each pack becomes a [price, gain] array keyed by its index
									// string.
									String nbString = gRoot.GetValue ("gameParameter>0>"+type+">0>@nb");
									int nb = UnityBuiltins.parseInt (nbString);
									for (var i = 0; i < nb; i++) {
									var price = UnityBuiltins.parseInt(gRoot.GetValue ("gameParameter>0>"+type+">0>pack>"+i+">@price"));		
									
									var gain = UnityBuiltins.parseInt(gRoot.GetValue ("gameParameter>0>"+type+">0>pack>"+i+">@gain"));		
									
										var hashGain = new UnityScript.Lang.Array (new object[] {price,gain});
										
										hashPackPiece.Add(string.Empty + i,hashGain);						
										
									}
											
										
								} else if (type == "timer") {	
									// Five float delays read from attributes of the <timer>
									// element.
									timerPickaxeDelay  =  UnityBuiltins.parseFloat(gRoot.GetValue ("gameParameter>0>"+type+">0>@pickaxe"));	
									timerShovelDelay  =  UnityBuiltins.parseFloat(gRoot.GetValue ("gameParameter>0>"+type+">0>@shovel"));	
									
									
									timerParentGiftDelay  =  UnityBuiltins.parseFloat(gRoot.GetValue ("gameParameter>0>"+type+">0>@parentGift"));	
									
										
									
									timerVideoDiamondDelay  =  UnityBuiltins.parseFloat(gRoot.GetValue ("gameParameter>0>"+type+">0>@videoDiamond"));	
									timerCasinoDelay  =  UnityBuiltins.parseFloat(gRoot.GetValue ("gameParameter>0>"+type+">0>@casino"));	
									
										
								}
								
								// Every non-item branch except rampe and scoreboard reaches this
								// null return; Start ignores the returned value.
								return null;
		            	 	}
		            	 	
		            	 	
		            	 	
		            	 	
		            	 	
				}
						
						
				  

						
						
						
						/// <summary>
						/// Returns one of the five asset-keyed tables. Because of the shared
						/// tables, "planeurs" also holds nemo_a items, "luges" nemo_b, "boosts"
						/// nemo_c and "bonus" costumes. Any other name returns null.
						/// </summary>
						public virtual Hashtable getAllObjectFromCategory (String type)
						{
				 
					 			switch (type) {
					 					case "planeurs":
					 						return hashAllPlaneurs;
					 					case "puppets":
					 						return hashAllPuppets;
					 					case "luges":
					 						return hashAllLuges;
					 					case "bonus":
					 						return hashAllBonus;
					 					case "boosts":
					 						return hashAllBoosts;
					 		}
				 				return null;
			
						}		
						
						/// <summary>
						/// Returns the live index-keyed table for a category or text group, not a
						/// copy, so callers that modify it change what checkAffordable sees. Names
						/// not listed, including "tutorial_shop" and "IAP", return null.
						/// </summary>
						public virtual Hashtable getShopData (String type)
						{
				 
					 			switch (type) {
					 					case "planeurs":
					 						return hashPlaneurs;
					 					case "puppets":
					 						return hashPuppets;
					 					case "luges":
					 						return hashLuges;
					 					case "bonus":
					 						return hashBonus;
					 					case "boosts":
					 						return hashBoosts;
					 					case "help":
					 						return hashHelps;
					 					case "tutoShop":
					 						return hashTutoShop;
					 					case "tips":
					 						return hashTips;
					 					case "nemo_a":
					 						return hashNemoA;
					 					case "nemo_b":
					 						return hashNemoB;
					 					case "nemo_c":
					 						return hashNemoC;
					 					case "costumes":
					 						return hashCostumes;
					 					
					 		}
				 				return null;
			
						}		
						
						
						
						
						/// <summary>
						/// Splits the text on '|' and rejoins the pieces with '\n'. For "a|b|c":
						/// the null start plus "a" gives "a", then "a\nb", then "a\nb\nc". Text
						/// with no '|' is returned unchanged.
						/// </summary>
						public virtual String textSplitter (String t)
						{
								
								// "|"[0] is the '|' char, so this is String.Split on a single
								// char.
								UnityScript.Lang.Array splitter = (UnityScript.Lang.Array)t.Split ("|"[0]);
								string internalText = null;
								String returner;
								if (splitter.length > 1) {
										for (int i = 0; i < splitter.length; i++) {
												string t2 = (string)splitter [i];
														
												
												if (i > 0) {
														// Every piece after the first is prefixed with a
														// newline; concatenating onto the null start in the
														// first iteration yields just the first piece.
														internalText =  internalText + ( "\n" + t2);
													
												} else {
														internalText= internalText +(t2);
								
												}
									
										}
										returner = internalText;
								} else
										returner = t;
								
								
								return returner;
			
			
						}
		
						/// <summary>
						/// Keeps a counter of counted calls while chartboostOn is set, and returns
						/// early otherwise. With chartboostNbTries = 3, calls one and two leave it
						/// at 1 and 2, and the third reaches 3 and resets to 0. If
						/// chartboostNbTries is 0 or less, the counter never equals it and keeps
						/// growing.
						/// </summary>
						public virtual void showPub (Boolean counted)
						{
			
								if (!chartboostOn)
										return;
				
									if (!counted)
										return;
				
									currentTries++;
				
								if (currentTries == chartboostNbTries)
										currentTries = 0;
				
							
				
						}
						
		 	public virtual void Main ()
						{
						}
		}
