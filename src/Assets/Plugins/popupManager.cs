/*
 * Runs a modal popup's buttons and what each one does. OnGUI records a press on a popup button
 * and, when the mouse is released over that same button, starts buttonAnimation. buttonAnimation
 * plays a short scale pulse, then acts on the button's name and on popupType. The actions include
 * closing the popup, switching to the shops or to other levels, charging or paying diamonds and
 * coins through mapScript, redeeming voucher codes into PlayerPrefs, posting a vote, and opening a
 * follow-up popup with setPopup. The shared inAnimation flag is set when each animation starts,
 * and OnGUI ignores every click until it is cleared again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class popupManager : MonoBehaviour
{
	/// <summary>
	/// Turns each '|' separator into a line break. For example "a|b|c" becomes "a\nb\nc", and
	/// "a||b" keeps an empty line between its parts. Text with no '|' comes back unchanged. newText
	/// starts as null, but string concatenation treats null as empty, so the first word is appended
	/// cleanly.
	/// </summary>
	public virtual string textSplitter(string t)
	{
		string[] words = t.Split('|');
		string newText = null;
		if(words.Length>1)
		{
			for(int i = 0; i < words.Length; i++)
			{
				// The break goes before every word except the first, so the result has no leading
				// or trailing newline.
				if(i>0)newText +="\n"+words[i];
				else newText +=words[i];
			}
			return newText;
		}
		else
		{
			return t;
		}
	}


	/// <summary>
	/// A button only fires when it is pressed and then released over itself: the press sets its
	/// onBt flag, and the release checks that flag and then clears it. Both the press and release
	/// halves do nothing while inAnimation is set. Because the checks form an else-if chain, a
	/// single press can arm at most one button.
	/// </summary>
	public virtual void OnGUI()
	{
		if(Input.GetMouseButtonDown(0) && !inAnimation)
		{
			// Only Yes checks that its GUITexture is enabled before arming. A hidden Yes, such as
			// the one in the voucher popup before any text is typed, therefore can't be pressed.
			if(btPopupYes != null && btPopupYes.GetComponent<GUITexture>().enabled && btPopupYes.GetComponent<GUITexture>().HitTest( Input.mousePosition) && !onBtYes)
			{
				onBtYes = true;
			}
			else if(btPopupNo != null && btPopupNo.GetComponent<GUITexture>().HitTest( Input.mousePosition) && !onBtNo)
			{
				onBtNo = true;
			}
			else if(btBuyInPopup != null && btBuyInPopup.GetComponent<GUITexture>().HitTest( Input.mousePosition) && !onBtBuyInPopup)
			{
				onBtBuyInPopup = true;
			}
			else if(btPopupClose != null && btPopupClose.GetComponent<GUITexture>().HitTest( Input.mousePosition) && !onClose)
			{
				onClose = true;
			}
			else
			{
				// The vote buttons are checked only when the press missed the four popup buttons.
				// They arm only before a vote has been cast and while their alpha is above 0.4, so
				// a dimmed vote button ignores clicks.
				if(btVote1 != null && !isVoted
				&& btVote1.GetComponent<GUITexture>().color.a > 0.4f
				&& btVote1.GetComponent<GUITexture>().HitTest( Input.mousePosition) && !onBtVote1)
				{
					onBtVote1 = true;
				}
				else if(btVote2 != null && !isVoted
				&& btVote2.GetComponent<GUITexture>().color.a > 0.4f
				&& btVote2.GetComponent<GUITexture>().HitTest( Input.mousePosition) && !onBtVote2)
				{
					onBtVote2 = true;
				}
			}
		}
		else if(Input.GetMouseButtonUp(0) && !inAnimation)
		{
			if(btPopupYes != null && btPopupYes.GetComponent<GUITexture>().HitTest( Input.mousePosition) && onBtYes)
			{
				StartCoroutine(buttonAnimation(btPopupYes));
				onBtYes = false;
			}
			else if(btPopupNo != null && btPopupNo.GetComponent<GUITexture>().HitTest( Input.mousePosition) && onBtNo)
			{
				StartCoroutine(buttonAnimation(btPopupNo));
				onBtNo = false;
			}
			else if(btPopupClose != null && btPopupClose.GetComponent<GUITexture>().HitTest( Input.mousePosition) && onClose)
			{
				StartCoroutine(buttonAnimation(btPopupClose));
				onClose = false;
			}
			else if(blocVoucher != null && blocVoucher.GetComponent<GUITexture>().HitTest( Input.mousePosition))
			{	
				// A release over the voucher field needs no earlier press. It opens the touch
				// keyboard with an empty code, and it is tested before the buy and vote buttons.
				codeVoucher = string.Empty;
				keyboard = TouchScreenKeyboard.Open(codeVoucher);
			}else if(btBuyInPopup != null && btBuyInPopup.GetComponent<GUITexture>().HitTest( Input.mousePosition) && onBtBuyInPopup)
			{
				StartCoroutine(buttonAnimation(btBuyInPopup));
				onBtBuyInPopup = false;
			}
			else if(btVote1 != null && btVote1.GetComponent<GUITexture>().HitTest( Input.mousePosition) && onBtVote1)
			{
				StartCoroutine(buttonAnimation(btVote1));
				onBtVote1 = false;
			}
			else if(btVote2 != null && btVote2.GetComponent<GUITexture>().HitTest( Input.mousePosition) && onBtVote2)
			{
				StartCoroutine(buttonAnimation(btVote2));
				onBtVote2 = false;
			}
		}
		// This runs on every GUI event, not only on clicks. While a keyboard is open in the
		// voucher popup, it keeps Yes enabled and copies the typed text into textVoucher.
		if(keyboard != null && popupType == "voucherCode")
		{
			if(!btPopupYes.GetComponent<GUITexture>().enabled)btPopupYes.GetComponent<GUITexture>().enabled = true;
			codeVoucher = keyboard.text;
			textVoucher.text = codeVoucher;
		}
	}


	/// <summary>
	/// Pulses the button 10% larger, ping-ponging for 0.2 s. It then stops the tween and restores
	/// the saved scale, so repeated clicks never leave the button enlarged. Next it runs the action
	/// for the button and popupType. Time.timeScale is forced to 1 because WaitForSeconds counts
	/// scaled time and would never finish while the game is paused.
	/// </summary>
	public virtual IEnumerator buttonAnimation(GameObject ob)
	{
		Vector3 obScale = ob.transform.localScale;
		inAnimation = true;
		Time.timeScale = 1;
		iTween.ScaleTo(ob, iTween.Hash("x",ob.transform.localScale.x*1.1f, "y", ob.transform.localScale.y*1.1f, "easeType", "linear", "loopType", "pingPong", "ignoretimescale", true, "time", 0.1f));
		yield return new WaitForSeconds(0.2f);
		iTween.Stop(ob);
		ob.transform.localScale = obScale;
		
		// On clic sur btYes
		if(ob.name == "btYes")
		{
			// These three types go to the coin shop. On newMap the shop opens directly. On Game,
			// initMenu is stored and newMap is reloaded. In any other scene nothing happens except
			// the final reset of inAnimation.
			if(popupType == "moremoney" || popupType == "moremoney_game" || popupType == "noaction")
			{
				if(Application.loadedLevelName == "newMap")
				{
					Destroy(popup);
					popupIsActive = false;
					inAnimation = false;
					Camera.main.SendMessage("openShopCoin");
				}
				else if(Application.loadedLevelName == "Game")
				{
					// initMenu is read by newMap when it loads, to pick which menu to open.
					PlayerPrefs.SetString("initMenu","shopTune");
					Destroy(popup);
					Application.LoadLevel("newMap");
				}
			}
			else if(popupType == "morediamant")
			{
				if(Application.loadedLevelName == "newMap")
				{
					Destroy(popup);
					popupIsActive = false;
					inAnimation = false;
					Camera.main.SendMessage("openShopDiamond");
				}
			}
			else if(popupType == "morediamant_game")
			{
				PlayerPrefs.SetString("initMenu", "shopDiamond");
				Destroy(popup);
				Application.LoadLevel("newMap");
			}
			else if(popupType == "rateGame")
			{
				Prime31.EtceteraAndroid.askForReviewNow(paramManager.titleRateMe, paramManager.textRateMe, false);
				PlayerPrefs.SetInt("rateClicked", 1);
				Destroy(popup);
				popupIsActive = false;
				inAnimation = false;
			}
			else if(popupType == "connectFacebook")
			{
				GameObject FACEBOOK = GameObject.Find("FACEBOOK");
				facebookAPI scFacebook = FACEBOOK.GetComponent<facebookAPI>();
				bool facebookIsLogged = scFacebook.checkConnected();
				// The login call is made only when the user is not already connected. The popup
				// closes either way.
				if(!facebookIsLogged)scFacebook.connectFacebook(this.gameObject);
				Destroy(popup);
				popupIsActive = false;
				inAnimation = false;
			}
			else if(popupType == "news")
			{
				Application.OpenURL(paramManager.urlNews);
				Destroy(popup);
				popupIsActive = false;
				inAnimation = false;
			}
			else if(popupType == "goodies")
			{
				Application.OpenURL(paramManager.urlGoodies);
				Destroy(popup);
				popupIsActive = false;
				inAnimation = false;
			}
			else if(popupType == "playMemory")
			{
				mapScript mapS = Camera.main.GetComponent<mapScript>();
				// Passing a negative amount charges priceReplayMiniGame diamonds. A return of
				// "done" means the charge went through and the fade starts the mini game. Any
				// other return swaps this popup for the out-of-diamonds popup.
				string buyReturn = mapS.setDiamond(-paramManager.priceReplayMiniGame, false);
				if(buyReturn == "done")
				{
					GameObject.Find("fade").SendMessage("fadeIn", "memory");
				}
				else
				{
					Destroy(popup);
					popupIsActive = false;
					inAnimation = false;
					// Destroy takes effect at the end of the frame, so this wait lets the old
					// popup go before setPopup builds the next one.
					yield return new WaitForFixedUpdate();
					StartCoroutine(setPopup("morediamant"));
				}
			}
			else if(popupType == "playPickaxe")
			{
				mapScript mapS2 = Camera.main.GetComponent<mapScript>();
				string buyReturn2 = mapS2.setDiamond(-paramManager.priceReplayMiniGame, false);
				if(buyReturn2 == "done")
				{
					GameObject.Find("fade").SendMessage("fadeIn", "pickaxe");
				}
				else
				{
					Destroy(popup);
					popupIsActive = false;
					inAnimation = false;
					yield return new WaitForFixedUpdate();
					StartCoroutine(setPopup("morediamant"));
				}
			}
			else if(popupType == "playCasino")
			{
				mapScript mapS4 = Camera.main.GetComponent<mapScript>();
				string buyReturn4 = mapS4.setDiamond(-paramManager.priceReplayMiniGame, false);
				if(buyReturn4 == "done")
				{			
					GameObject.Find("fade").SendMessage("fadeIn", "jackpot");
				}
				else
				{
					Destroy(popup);
					popupIsActive = false;
					inAnimation = false;
					yield return new WaitForFixedUpdate();
					StartCoroutine(setPopup("morediamant"));
				}
			}
			else if(popupType == "WIP")
			{
				Destroy(popup);
				popupIsActive = false;
				inAnimation = false;
			}
			else if(popupType == "challenge")
			{
				mapScript mapS3 = Camera.main.GetComponent<mapScript>();
				// popupChallengeType 1 charges the entry price, and type 3 pays out gainChallenge.
				if(popupChallengeType == 1)
				{
					string buyReturn3;
					// moneyInDiamond chooses the currency for the charge, for the animation, and
					// for which out-of-funds popup is shown.
					if(moneyInDiamond)buyReturn3 = mapS3.setDiamond(-priceChallenge, false);
					else buyReturn3 = mapS3.setMoney(-priceChallenge,false);
					if(buyReturn3 == "done")
					{
						mapS3.playSound(12);
						
						// The popup stays open until the ten-icon animation has finished, because
						// the coroutine yields on it.
						if(moneyInDiamond)yield return StartCoroutine(diamondAnimation2(10, ob));
						else yield return StartCoroutine(moneyAnimation(10, ob));
						
						// challengeActif 1 marks a challenge as running. The payout branch sets it
						// back to 0 and clears challengeToDo.
						PlayerPrefs.SetInt("challengeActif",1);
						Destroy(popup);
						popupIsActive = false;
						inAnimation = false;
					}
					else
					{
						Destroy(popup);
						popupIsActive = false;
						inAnimation = false;
						yield return new WaitForFixedUpdate();
						if(moneyInDiamond)StartCoroutine(setPopup("morediamant"));
						else StartCoroutine(setPopup("moremoney"));
					}
				}
				else if(popupChallengeType == 2)
				{
				
				}
				else if(popupChallengeType == 3)
				{
					if(moneyInDiamond)
					{
						mapS3.setDiamond(gainChallenge, false);
						// diamondAnimation flies the icons from the button to the diamond bar,
						// matching a gain.
						yield return StartCoroutine(diamondAnimation(10, ob));
					}
					else{
						mapS3.setMoney(gainChallenge, false);
						yield return StartCoroutine(moneyAnimation2(10, ob));
					}
					
					PlayerPrefs.SetInt("challengeActif",0);
					PlayerPrefs.SetString("challengeToDo", string.Empty);
					Destroy(popup);
					// Tells the map's children to refresh their island notifications now that the
					// challenge is cleared.
					GameObject.Find("MAP").BroadcastMessage("updateIslandNotification");
					popupIsActive = false;
					inAnimation = false;
				}
			}
			
			else if(popupType == "voucherCode")
			{
				// Clearing keyboard stops OnGUI from overwriting textVoucher. textVoucher itself
				// is still read below and is nulled only at the end.
				keyboard = null;
				blocVoucher = null;
				Destroy(popup);
				popupIsActive = false;
				inAnimation = false;
				
				string txtVoucherToLower = textVoucher.text;
				// Lower-casing the text makes the code comparison case-insensitive.
				string txtVoucher = txtVoucherToLower.ToLower();
				if(txtVoucher == "ilovesuperpingu")
				{
					// The reward is granted only when bonus.super is below 1. The success popup is
					// shown in either case.
					if(PlayerPrefs.GetInt("bonus.super")<1)
					{	
						// bonusBought is a comma list. A first entry shorter than three
						// characters, such as the single empty entry from an empty string, is
						// overwritten; otherwise the bonus is appended. So "" becomes "super", and
						// "dodo" becomes "dodo,super".
						List<string> arBonusBought = new List<string>(PlayerPrefs.GetString("bonusBought").Split(','));
						string firstItemCheck = arBonusBought[0];
						if(firstItemCheck.Length<3)
						{
							arBonusBought[0]="super";
						}
						else
						{
							arBonusBought.Add("super");
						}
						PlayerPrefs.SetString("bonusBought",string.Join(",", arBonusBought.ToArray()));
						
						string[] arStuff = PlayerPrefs.GetString("stuff").Split(',');
						
						// A stuff list with fewer than three fields is treated as a fresh profile.
						// Default ids and stats are written, and stuff becomes five empty slots,
						// because ",,,," splits into five strings.
						if(arStuff.Length < 3)
						{
							if(!PlayerPrefs.HasKey("id_planeurs"))
							{
								PlayerPrefs.SetInt("id_planeurs",2);
								PlayerPrefs.SetInt("id_luges",2);
								PlayerPrefs.SetInt("id_boosts",2);
								PlayerPrefs.SetInt("id_puppets",2);
								PlayerPrefs.SetInt("id_bonus",2);
							}
							string strStatPlaneur = PlayerPrefs.GetString("statPlaneur");
							
							if(strStatPlaneur.Length < 2)
							{
								PlayerPrefs.SetString("statPlaneur","0,0,0,0");
								PlayerPrefs.SetString("statLuge","0,0");
								PlayerPrefs.SetString("statPuppet","0,0");
								PlayerPrefs.SetString("statBoost","0,0,0");
								PlayerPrefs.SetString("statBonus",string.Empty);
							}
							
							string strStuff = ",,,,";
							arStuff = strStuff.Split(',');
						}
						
						// The redeemed bonus is stored in slot 3 of stuff.
						arStuff[3] = "super";
						PlayerPrefs.SetString("stuff", string.Join(",", arStuff));
						
					}
					StartCoroutine(setPopup("voucherOK"));
				}
				else if(txtVoucher == "diamondsplease")
				{
					// Adds 3 to the stored diamond count only while voucherDiamond is below 1.
					if(PlayerPrefs.GetInt("voucherDiamond")<1)
					{
						int cDiams = PlayerPrefs.GetInt("diamond");
						cDiams += 3;
						PlayerPrefs.SetInt("diamond", cDiams);
						
					}
					StartCoroutine(setPopup("voucherOKDiamond"));
				}
				else if(txtVoucher == "darndodo")
				{
					// Same steps as the previous code, but it grants dodo and is gated on
					// bonus.dodo.
					if(PlayerPrefs.GetInt("bonus.dodo")<1)
					{	
						List<string> arBonusBoughtDodo = new List<string>(PlayerPrefs.GetString("bonusBought").Split(','));
						string firstItemCheckDodo = arBonusBoughtDodo[0];
						if(firstItemCheckDodo.Length<3)
						{
							arBonusBoughtDodo[0]="dodo";
						}
						else
						{
							arBonusBoughtDodo.Add("dodo");
						}
						PlayerPrefs.SetString("bonusBought",string.Join(",", arBonusBoughtDodo.ToArray()));
						
						string[] arStuffDodo = PlayerPrefs.GetString("stuff").Split(',');
						
						if(arStuffDodo.Length < 3)
						{
							if(!PlayerPrefs.HasKey("id_planeurs"))
							{
								PlayerPrefs.SetInt("id_planeurs",2);
								PlayerPrefs.SetInt("id_luges",2);
								PlayerPrefs.SetInt("id_boosts",2);
								PlayerPrefs.SetInt("id_puppets",2);
								PlayerPrefs.SetInt("id_bonus",2);
							}
							string strStatPlaneurDodo = PlayerPrefs.GetString("statPlaneur");
							
							if(strStatPlaneurDodo.Length < 2)
							{
								PlayerPrefs.SetString("statPlaneur","0,0,0,0");
								PlayerPrefs.SetString("statLuge","0,0");
								PlayerPrefs.SetString("statPuppet","0,0");
								PlayerPrefs.SetString("statBoost","0,0,0");
								PlayerPrefs.SetString("statBonus",string.Empty);
							}
							
							string strStuffDodo = ",,,,";
							arStuffDodo = strStuffDodo.Split(',');
						}
						
						arStuffDodo[3] = "dodo";
						PlayerPrefs.SetString("stuff", string.Join(",", arStuffDodo));
						
					}
					StartCoroutine(setPopup("voucherOKDodo"));
				}
				else
				{
					// Any text that matches no known code shows the error popup.
					StartCoroutine(setPopup("voucherERROR"));
				}
				textVoucher = null;
			}
			else if(popupType == "loterie")
			{
				string uniqueId = string.Empty;
				// Leaves the game for the contest page. yield break skips the final reset of
				// inAnimation, which this branch has already cleared.
				Application.OpenURL("http://www.contest-site.example/contest.php?udid=" + uniqueId + "&token=YOUR_CONTEST_TOKEN");
				Destroy(popup);
				popupIsActive = false;
				inAnimation = false;
				yield break;
			}
			else if(popupType == "voucherOK" || popupType == "voucherOKDiamond" || popupType == "voucherOKDodo")
			{
				Destroy(popup);
				popupIsActive = false;
				inAnimation = false;
			}
			else if(popupType == "loterieOK")
			{
				Destroy(popup);
				popupIsActive = false;
				inAnimation = false;
			}
			else if(popupType == "videoDoubleCoin")
			{
				Destroy(popup);
				popupIsActive = false;
				inAnimation = false;
				// The popup is closed before the video object is asked to play. Both video popup
				// types behave the same way.
				GameObject.Find("fyberPlugin").SendMessage("showVideo");
			}
			else if(popupType == "videoBooster")
			{
				Destroy(popup);
				popupIsActive = false;
				inAnimation = false;
				GameObject.Find("fyberPlugin").SendMessage("showVideo");
			}
			else if(popupType == "rent")
			{
				// This branch neither destroys the popup nor clears any flags, because rentStuff
				// ends by fading into Game.
				rentStuff();
			}
			else if(popupType == "rent2")
			{
				Destroy(popup);
				GameObject.Find("fade").SendMessage("fadeIn", "newMap");
			}
			else if(popupType == "tilt")
			{
				Destroy(popup);
				// Yes saves accelero as 0 and No saves it as 1. Both then notify the camera with
				// popControlClosed.
				PlayerPrefs.SetInt("accelero", 0);
				Camera.main.SendMessage("popControlClosed");
			}
		}else if(ob.name == "btNo")// On clic sur btNo
		{
			// No cancels voucher entry by dropping the keyboard and field references. Every No
			// click closes the popup.
			if(popupType == "voucherCode")
			{
				keyboard = null;
				blocVoucher = null;
				textVoucher = null;
			}
			else if(popupType == "tilt")
			{
				PlayerPrefs.SetInt("accelero", 1);
				Camera.main.SendMessage("popControlClosed");
			}
			Destroy(popup);
			popupIsActive = false;
			inAnimation = false;
		}
		else if(ob.name == "btCloseInfo")// On clic sur btClose
		{
			Destroy(popup);
			popupIsActive = false;
			inAnimation = false;
		}
		else if(ob.name == "btBuyInPopup")
		{
			// idFreeItem 0, 1 or 2 becomes the buyItem message "acheter0", "acheter1" or
			// "acheter2". Any other value sends nothing, but the popup still closes.
			if(idFreeItem == 0)
			{
				GameObject.Find("shopIG").SendMessage("buyItem", "acheter0");
			}
			else if(idFreeItem == 1)
			{
				GameObject.Find("shopIG").SendMessage("buyItem", "acheter1");
			}
			else if(idFreeItem == 2)
			{
				GameObject.Find("shopIG").SendMessage("buyItem", "acheter2");
			}
			Destroy(popup);
			popupIsActive = false;
			inAnimation = false;
		}
		else if(ob.name == "btVote1" || ob.name == "btVote2")
		{
			mapScript accountMapS = Camera.main.GetComponent<mapScript>();
			// A vote costs a fixed 10 diamonds. If the charge succeeds, the choice is posted and
			// saved in voted, and isVoted blocks further vote presses; the igloo popup follows the
			// animation. If it fails, the out-of-diamonds popup opens instead.
			string accountBuyReturn = accountMapS.setDiamond(-10, false);
			if(accountBuyReturn == "done")
			{
				accountMapS.playSound(12);
				if(ob.name == "btVote1")
				{
					StartCoroutine(vote(1));
					PlayerPrefs.SetInt("voted", 1);
					isVoted = true;
				}
				else
				{
					StartCoroutine(vote(2));
					PlayerPrefs.SetInt("voted", 2);
					isVoted = true;
				}
				
				yield return StartCoroutine(diamondAnimation2(10, ob));
				
				Destroy(popup);
				popupIsActive = false;
				yield return new WaitForFixedUpdate();
				StartCoroutine(setPopup("igloo"));	
			}
			else
			{
				Destroy(popup);
				popupIsActive = false;
				yield return new WaitForFixedUpdate();
				StartCoroutine(setPopup("morediamant"));	
			}
		}

	// This reset covers the branches that don't clear inAnimation themselves, such as a scene that
	// no coin-shop branch handles.
	inAnimation = false;
	
	}
	
	
	
	/// <summary>
	/// Posts the chosen id as the field "vote" and only prints the response or error. Game state is
	/// not affected by the result.
	/// </summary>
	public virtual IEnumerator vote(int id)
	{
		WWWForm form = new WWWForm();
		// Assign all the data that is going to be included 
		form.AddField("vote", id);

		// download la page url
		WWW download = new WWW("http://www.votes.example/l2f/l2f_votes.php", form);
		// True  : download est OK to :)
		// False : download vas chier avec son erreur :(
		yield return download;
		if(download.error!= null)  print("error "+download.error);
		else   print("sent return = "+download.data); 	
	}
	
	
	/// <summary>
	/// Equips fixed shop entries: key "12" of "planeurs", "5" of "luges" and "9" of "boosts". Their
	/// assets go into stuff slots 0, 2 and 4, and their statItem values go into statPlaneur,
	/// statLuge and statBoost. statPuppet and statBonus are reset. The saved stuff must split into
	/// at least five fields. The method finishes by fading into Game.
	/// </summary>
	public virtual void rentStuff()
	{
			string[] statTab = {"0","0","0","0"};
			
			string mem = PlayerPrefs.GetString("stuff");
			string[] arMem = mem.Split(',');
			
			Hashtable cPlaneur = paramManager.getShopData("planeurs");
			Hashtable cPlaneurItem = (Hashtable)cPlaneur["12"];
			arMem[0] = System.Convert.ToString(cPlaneurItem["asset"]);
			Hashtable cPlaneurStat = (Hashtable)cPlaneurItem["statItem"];
			// The planeur's "type" stat is stored under its own key, separately from the joined
			// numeric stats.
			PlayerPrefs.SetString("type",(string)cPlaneurStat["type"]);
			statTab[0]=System.Convert.ToString(cPlaneurStat["poids"]);
			statTab[1]=System.Convert.ToString(cPlaneurStat["flottaison"]);
			statTab[2]=System.Convert.ToString(cPlaneurStat["vitesse"]);
			statTab[3]=System.Convert.ToString(cPlaneurStat["propulsion"]);
			PlayerPrefs.SetString("statPlaneur",string.Join(",", statTab));
			
			string[] statTabLuge = {"0","0"};
			Hashtable cLuge = paramManager.getShopData("luges");
			Hashtable cLugeItem = (Hashtable)cLuge["5"];
			arMem[2]= System.Convert.ToString(cLugeItem["asset"]);
			Hashtable cLugeStat = (Hashtable)cLugeItem["statItem"];
			statTabLuge[0]=System.Convert.ToString(cLugeStat["projection"]);
			statTabLuge[1]=System.Convert.ToString(cLugeStat["rebond"]);
			PlayerPrefs.SetString("statLuge",string.Join(",", statTabLuge));
			// asset,projection,rebond
			
			string[] statTabBoost = {"0","0","0"};
			Hashtable cBoost = paramManager.getShopData("boosts");
			Hashtable cBoostItem = (Hashtable)cBoost["9"];
			arMem[4]= System.Convert.ToString(cBoostItem["asset"]);
			Hashtable cBoostStat = (Hashtable)cBoostItem["statItem"];
			statTabBoost[0]=System.Convert.ToString(cBoostStat["multiplier"]);
			statTabBoost[1]=System.Convert.ToString(cBoostStat["recycle"]);
			statTabBoost[2]=System.Convert.ToString(cBoostStat["oneshot"]);
			PlayerPrefs.SetString("statBoost",string.Join(",", statTabBoost));
			PlayerPrefs.SetString("statPuppet","0,0");
			PlayerPrefs.SetString("statBonus",string.Empty);
			string finalMem = string.Join(",", arMem);
			PlayerPrefs.SetString("stuff",finalMem);
			
			GameObject.Find("fade").SendMessage("fadeIn", "Game");
	}
	
	
	
	/// <summary>
	/// Spawns nb diamond icons at the button, one every 0.05 s, each launched toward diamondBarre.
	/// It then waits 1 s so a caller yielding on it resumes after the icons land. With nb = 10 that
	/// takes 10 × 0.05 + 1 = 1.5 s. z = 70 sets the icons' depth.
	/// </summary>
	public virtual IEnumerator diamondAnimation(int nb, GameObject ob)
	{
		Vector3 pos = ob.transform.position;
		pos.z = 70;
		
		for(int i = 0; i<nb; i++)
		{
			GameObject c = (GameObject)Instantiate(Resources.Load("Prefabs/UI/diamond2DShop", typeof(GameObject)), pos, Quaternion.identity);
			c.SendMessage("launch",GameObject.Find("diamondBarre"));
			yield return new WaitForSeconds(0.05f);
		}
		
		yield return new WaitForSeconds(1);		
	}
	
	
	/// <summary>
	/// Works like diamondAnimation in the opposite direction: icons start at diamondBarre and fly
	/// to the button, matching a spend.
	/// </summary>
	public virtual IEnumerator diamondAnimation2(int nb, GameObject ob)
	{
		GameObject coinOB = GameObject.Find("diamondBarre");
		Vector3 pos = coinOB.transform.position;
		pos.z = 70;
		
		for(int i = 0; i<nb; i++)
		{
			GameObject c = (GameObject)Instantiate(Resources.Load("Prefabs/UI/diamond2DShop", typeof(GameObject)), pos, Quaternion.identity);
			c.SendMessage("launch",ob);
			yield return new WaitForSeconds(0.05f);
		}
		
		yield return new WaitForSeconds(1);		
	}
}
