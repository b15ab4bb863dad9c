/*
 * Pulses a pressed popup button, then carries out that button's action according to its name and
 * the manager's popupType. The actions include closing the popup, opening a shop, spending or
 * granting currency, redeeming voucher codes, starting mini-games and chaining into a follow-up
 * popup. All branches work on shared popupManager state: the popup object, popupIsActive,
 * inAnimation and popupType. Whenever a new popup replaces the current one, the current one is
 * destroyed first, then one fixed update is awaited, and only then is setPopup started.
 */
using System;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

public partial class popupManager : MonoBehaviour
{
	/// <summary>
	/// Hand-written generator whose GetEnumerator yields YieldInstructions, the form Unity's
	/// coroutine runner steps through. Each instance captures one button press.
	/// </summary>
	[Serializable]
	internal sealed class ButtonPressGenerator : GenericGenerator<YieldInstruction>
	{
		/// <summary>
		/// The pressed button; its name selects the action branch, and it is the object that gets
		/// scaled and passed to the currency animations.
		/// </summary>
		internal GameObject button;

		/// <summary>
		/// The owning popupManager, whose popup, flags and settings every branch reads or resets.
		/// </summary>
		internal popupManager manager;

		/// <summary>
		/// Only stores the references; nothing runs until the generator is enumerated.
		/// </summary>
		public ButtonPressGenerator(GameObject ob, popupManager self_)
		{
			button = ob;
			manager = self_;
		}

		public override IEnumerator<YieldInstruction> GetEnumerator()
		{
			// Captured before the tween so the exact size can be restored after stopping it.
			Vector3 initialScale = button.transform.localScale;
			manager.inAnimation = true;
			// Forces normal time scale so the scaled-time WaitForSeconds below still elapses if
			// the game was paused.
			Time.timeScale = 1f;
			// Scales the button to 1.1 times its size and back with pingPong over 0.1 s, ignoring
			// time scale. For example, an x scale of 2 goes to 2.2 and returns, and the 0.2 s wait
			// covers about one full up-and-back cycle.
			iTween.ScaleTo(button, iTween.Hash("x", button.transform.localScale.x * 1.1f, "y", button.transform.localScale.y * 1.1f, "easeType", "linear", "loopType", "pingPong", "ignoretimescale", true, "time", 0.1f));
			yield return new WaitForSeconds(0.2f);
			// Stopping may leave the button mid-tween, so the saved scale is written back to
			// remove any leftover enlargement.
			iTween.Stop(button);
			button.transform.localScale = initialScale;
			string buttonName = button.name;
			if (buttonName == "btYes")
			{
				// On the map level the shop opens directly. In the Game level, initMenu is stored
				// and newMap is loaded so the map can open the shop on arrival. In any other level
				// nothing happens.
				if (manager.popupType == "moremoney" || manager.popupType == "moremoney_game" || manager.popupType == "noaction")
				{
					if (Application.loadedLevelName == "newMap")
					{
						UnityEngine.Object.Destroy(manager.popup);
						manager.popupIsActive = false;
						manager.inAnimation = false;
						Camera.main.SendMessage("openShopCoin");
					}
					else if (Application.loadedLevelName == "Game")
					{
						PlayerPrefs.SetString("initMenu", "shopTune");
						UnityEngine.Object.Destroy(manager.popup);
						Application.LoadLevel("newMap");
					}
				}
				else if (manager.popupType == "morediamant")
				{
					if (Application.loadedLevelName == "newMap")
					{
						UnityEngine.Object.Destroy(manager.popup);
						manager.popupIsActive = false;
						manager.inAnimation = false;
						Camera.main.SendMessage("openShopDiamond");
					}
				}
				else if (manager.popupType == "morediamant_game")
				{
					PlayerPrefs.SetString("initMenu", "shopDiamond");
					UnityEngine.Object.Destroy(manager.popup);
					Application.LoadLevel("newMap");
				}
				else if (manager.popupType == "rateGame")
				{
					// Requests the native review prompt and records rateClicked = 1 in
					// preferences.
					Prime31.EtceteraAndroid.askForReviewNow(manager.paramManager.titleRateMe, manager.paramManager.textRateMe, false);
					PlayerPrefs.SetInt("rateClicked", 1);
					UnityEngine.Object.Destroy(manager.popup);
					manager.popupIsActive = false;
					manager.inAnimation = false;
				}
				else if (manager.popupType == "connectFacebook")
				{
					GameObject facebookObject = GameObject.Find("FACEBOOK");
					facebookAPI facebook = (facebookAPI)facebookObject.GetComponent(typeof(facebookAPI));
					// Connects only when not already connected; the popup is closed either way.
					bool connected = facebook.checkConnected();
					if (!connected)
					{
						facebook.connectFacebook(manager.gameObject);
					}
					UnityEngine.Object.Destroy(manager.popup);
					manager.popupIsActive = false;
					manager.inAnimation = false;
				}
				else if (manager.popupType == "news")
				{
					Application.OpenURL(manager.paramManager.urlNews);
					UnityEngine.Object.Destroy(manager.popup);
					manager.popupIsActive = false;
					manager.inAnimation = false;
				}
				else if (manager.popupType == "goodies")
				{
					Application.OpenURL(manager.paramManager.urlGoodies);
					UnityEngine.Object.Destroy(manager.popup);
					manager.popupIsActive = false;
					manager.inAnimation = false;
				}
				else if (manager.popupType == "playMemory")
				{
					mapScript map = (mapScript)Camera.main.GetComponent(typeof(mapScript));
					// Tries to charge the replay price as a negative diamond change. A "done"
					// result means the charge went through and the fade object starts the
					// mini-game transition. Any other result closes this popup and offers the
					// "morediamant" popup instead.
					string result = map.setDiamond(-manager.paramManager.priceReplayMiniGame, false);
					if (result == "done")
					{
						GameObject.Find("fade").SendMessage("fadeIn", "memory");
					}
					else
					{
						UnityEngine.Object.Destroy(manager.popup);
						manager.popupIsActive = false;
						manager.inAnimation = false;
						// Waiting one fixed update gives the deferred Destroy of the current popup
						// time to take effect before setPopup builds the next one.
						yield return new WaitForFixedUpdate();
						manager.StartCoroutine(manager.setPopup("morediamant"));
					}
				}
				else if (manager.popupType == "playPickaxe")
				{
					mapScript map = (mapScript)Camera.main.GetComponent(typeof(mapScript));
					string result = map.setDiamond(-manager.paramManager.priceReplayMiniGame, false);
					if (result == "done")
					{
						GameObject.Find("fade").SendMessage("fadeIn", "pickaxe");
					}
					else
					{
						UnityEngine.Object.Destroy(manager.popup);
						manager.popupIsActive = false;
						manager.inAnimation = false;
						yield return new WaitForFixedUpdate();
						manager.StartCoroutine(manager.setPopup("morediamant"));
					}
				}
				else if (manager.popupType == "playCasino")
				{
					mapScript map = (mapScript)Camera.main.GetComponent(typeof(mapScript));
					string result = map.setDiamond(-manager.paramManager.priceReplayMiniGame, false);
					if (result == "done")
					{
						GameObject.Find("fade").SendMessage("fadeIn", "jackpot");
					}
					else
					{
						UnityEngine.Object.Destroy(manager.popup);
						manager.popupIsActive = false;
						manager.inAnimation = false;
						yield return new WaitForFixedUpdate();
						manager.StartCoroutine(manager.setPopup("morediamant"));
					}
				}
				else if (manager.popupType == "WIP")
				{
					UnityEngine.Object.Destroy(manager.popup);
					manager.popupIsActive = false;
					manager.inAnimation = false;
				}
				else if (manager.popupType == "challenge")
				{
					mapScript map = (mapScript)Camera.main.GetComponent(typeof(mapScript));
					// Type 1 charges the challenge entry price, type 3 pays out its gain, and any
					// other type leaves the popup open, with only inAnimation reset at the end.
					if (manager.popupChallengeType == 1)
					{
						string result = null;
						if (manager.moneyInDiamond)
						{
							// moneyInDiamond chooses the currency for both the charge and the
							// out-of-funds follow-up popup.
							result = map.setDiamond(-manager.priceChallenge, false);
						}
						else
						{
							result = map.setMoney(-manager.priceChallenge, false);
						}
						if (result == "done")
						{
							map.playSound(12);
							if (manager.moneyInDiamond)
							{
								// The coroutine waits for the currency animation to finish before
								// marking the challenge active and closing.
								yield return manager.StartCoroutine(manager.diamondAnimation2(10, button));
							}
							else
							{
								yield return manager.StartCoroutine(manager.moneyAnimation(10, button));
							}
							PlayerPrefs.SetInt("challengeActif", 1);
							UnityEngine.Object.Destroy(manager.popup);
							manager.popupIsActive = false;
							manager.inAnimation = false;
						}
						else
						{
							UnityEngine.Object.Destroy(manager.popup);
							manager.popupIsActive = false;
							manager.inAnimation = false;
							yield return new WaitForFixedUpdate();
							if (manager.moneyInDiamond)
							{
								manager.StartCoroutine(manager.setPopup("morediamant"));
							}
							else
							{
								manager.StartCoroutine(manager.setPopup("moremoney"));
							}
						}
					}
					else if (manager.popupChallengeType == 3)
					{
						// The payout is applied without checking the result. The matching
						// animation runs before challengeActif and challengeToDo are cleared and
						// the island notifications are refreshed.
						if (manager.moneyInDiamond)
						{
							map.setDiamond(manager.gainChallenge, false);
							yield return manager.StartCoroutine(manager.diamondAnimation(10, button));
						}
						else
						{
							map.setMoney(manager.gainChallenge, false);
							yield return manager.StartCoroutine(manager.moneyAnimation2(10, button));
						}
						PlayerPrefs.SetInt("challengeActif", 0);
						PlayerPrefs.SetString("challengeToDo", string.Empty);
						UnityEngine.Object.Destroy(manager.popup);
						GameObject.Find("MAP").BroadcastMessage("updateIslandNotification");
						manager.popupIsActive = false;
						manager.inAnimation = false;
					}
				}
				else if (manager.popupType == "voucherCode")
				{
					// The popup is destroyed before textVoucher.text is read. This works because
					// Unity defers Destroy to the end of the frame. The keyboard references are
					// dropped first.
					manager.keyboard = null;
					manager.blocVoucher = null;
					UnityEngine.Object.Destroy(manager.popup);
					manager.popupIsActive = false;
					manager.inAnimation = false;
					string voucher = manager.textVoucher.text;
					string code = voucher.ToLower();
					// Codes are compared in lower case, so case is ignored.
					if (code == "ilovesuperpingu")
					{
						if (PlayerPrefs.GetInt("bonus.super") < 1)
						{
							// An empty preference splits to one empty element, and any first entry
							// shorter than 3 characters counts as a vacant slot. It is overwritten
							// rather than appended to, so "" becomes "super" instead of ",super".
							UnityScript.Lang.Array bonusBought = (UnityScript.Lang.Array)PlayerPrefs.GetString("bonusBought").Split(',');
							string firstBonus = (string)RuntimeServices.Coerce(bonusBought[0], typeof(string));
							if (firstBonus.Length < 3)
							{
								bonusBought[0] = "super";
							}
							else
							{
								bonusBought.Push("super");
							}
							PlayerPrefs.SetString("bonusBought", bonusBought.Join(","));
							UnityScript.Lang.Array stuff = (UnityScript.Lang.Array)PlayerPrefs.GetString("stuff").Split(',');
							// Fewer than 3 entries is treated as uninitialised equipment. Default
							// ids and stats are seeded if absent, and stuff is reset to the five
							// empty slots of ",,,,". Writing slot 3 then gives ",,,super,".
							if (stuff.length < 3)
							{
								if (!PlayerPrefs.HasKey("id_planeurs"))
								{
									PlayerPrefs.SetInt("id_planeurs", 2);
									PlayerPrefs.SetInt("id_luges", 2);
									PlayerPrefs.SetInt("id_boosts", 2);
									PlayerPrefs.SetInt("id_puppets", 2);
									PlayerPrefs.SetInt("id_bonus", 2);
								}
								string statPlaneur = PlayerPrefs.GetString("statPlaneur");
								if (statPlaneur.Length < 2)
								{
									PlayerPrefs.SetString("statPlaneur", "0,0,0,0");
									PlayerPrefs.SetString("statLuge", "0,0");
									PlayerPrefs.SetString("statPuppet", "0,0");
									PlayerPrefs.SetString("statBoost", "0,0,0");
									PlayerPrefs.SetString("statBonus", string.Empty);
								}
								string emptyStuff = ",,,,";
								stuff = (UnityScript.Lang.Array)emptyStuff.Split(',');
							}
							stuff[3] = "super";
							PlayerPrefs.SetString("stuff", stuff.Join(","));
						}
						manager.StartCoroutine(manager.setPopup("voucherOK"));
					}
					else if (code == "diamondsplease")
					{
						// Adds 3 to the stored diamond count only while voucherDiamond is below 1.
						// The confirmation popup is shown in either case.
						if (PlayerPrefs.GetInt("voucherDiamond") < 1)
						{
							int diamonds = PlayerPrefs.GetInt("diamond");
							diamonds += 3;
							PlayerPrefs.SetInt("diamond", diamonds);
						}
						manager.StartCoroutine(manager.setPopup("voucherOKDiamond"));
					}
					else if (code == "darndodo")
					{
						if (PlayerPrefs.GetInt("bonus.dodo") < 1)
						{
							UnityScript.Lang.Array bonusBought = (UnityScript.Lang.Array)PlayerPrefs.GetString("bonusBought").Split(',');
							string firstBonus = (string)RuntimeServices.Coerce(bonusBought[0], typeof(string));
							if (firstBonus.Length < 3)
							{
								bonusBought[0] = "dodo";
							}
							else
							{
								bonusBought.Push("dodo");
							}
							PlayerPrefs.SetString("bonusBought", bonusBought.Join(","));
							UnityScript.Lang.Array stuff = (UnityScript.Lang.Array)PlayerPrefs.GetString("stuff").Split(',');
							if (stuff.length < 3)
							{
								if (!PlayerPrefs.HasKey("id_planeurs"))
								{
									PlayerPrefs.SetInt("id_planeurs", 2);
									PlayerPrefs.SetInt("id_luges", 2);
									PlayerPrefs.SetInt("id_boosts", 2);
									PlayerPrefs.SetInt("id_puppets", 2);
									PlayerPrefs.SetInt("id_bonus", 2);
								}
								string statPlaneur = PlayerPrefs.GetString("statPlaneur");
								if (statPlaneur.Length < 2)
								{
									PlayerPrefs.SetString("statPlaneur", "0,0,0,0");
									PlayerPrefs.SetString("statLuge", "0,0");
									PlayerPrefs.SetString("statPuppet", "0,0");
									PlayerPrefs.SetString("statBoost", "0,0,0");
									PlayerPrefs.SetString("statBonus", string.Empty);
								}
								string emptyStuff = ",,,,";
								stuff = (UnityScript.Lang.Array)emptyStuff.Split(',');
							}
							stuff[3] = "dodo";
							PlayerPrefs.SetString("stuff", stuff.Join(","));
						}
						manager.StartCoroutine(manager.setPopup("voucherOKDodo"));
					}
					else
					{
						manager.StartCoroutine(manager.setPopup("voucherERROR"));
					}
					// Cleared after every code path, including the error popup, so the next
					// voucher popup starts without a stale field.
					manager.textVoucher = null;
				}
				else if (manager.popupType == "loterie")
				{
					string udid = string.Empty;
					Application.OpenURL("http://contest.example/contest.php?udid=" + udid + "&token=YOUR_CONTEST_TOKEN");
					UnityEngine.Object.Destroy(manager.popup);
					manager.popupIsActive = false;
					manager.inAnimation = false;
					// Ends the coroutine here, skipping the final inAnimation reset, which this
					// branch has already done.
					yield break;
				}
				else if (manager.popupType == "voucherOK" || manager.popupType == "voucherOKDiamond" || manager.popupType == "voucherOKDodo")
				{
					UnityEngine.Object.Destroy(manager.popup);
					manager.popupIsActive = false;
					manager.inAnimation = false;
				}
				else if (manager.popupType == "loterieOK")
				{
					UnityEngine.Object.Destroy(manager.popup);
					manager.popupIsActive = false;
					manager.inAnimation = false;
				}
				else if (manager.popupType == "videoDoubleCoin")
				{
					UnityEngine.Object.Destroy(manager.popup);
					manager.popupIsActive = false;
					manager.inAnimation = false;
					GameObject.Find("fyberPlugin").SendMessage("showVideo");
				}
				else if (manager.popupType == "videoBooster")
				{
					UnityEngine.Object.Destroy(manager.popup);
					manager.popupIsActive = false;
					manager.inAnimation = false;
					GameObject.Find("fyberPlugin").SendMessage("showVideo");
				}
				else if (manager.popupType == "rent")
				{
					// The popup is not closed here; rentStuff is left to handle it.
					manager.rentStuff();
				}
				else if (manager.popupType == "rent2")
				{
					UnityEngine.Object.Destroy(manager.popup);
					// Destroys the popup and fades to the map without clearing popupIsActive here.
					GameObject.Find("fade").SendMessage("fadeIn", "newMap");
				}
				else if (manager.popupType == "tilt")
				{
					UnityEngine.Object.Destroy(manager.popup);
					PlayerPrefs.SetInt("accelero", 0);
					Camera.main.SendMessage("popControlClosed");
				}
			}
			else if (buttonName == "btNo")
			{
				// Declining still closes the popup like every btNo press. For tilt it stores
				// accelero = 1, the opposite of btYes.
				if (manager.popupType == "voucherCode")
				{
					manager.keyboard = null;
					manager.blocVoucher = null;
					manager.textVoucher = null;
				}
				else if (manager.popupType == "tilt")
				{
					PlayerPrefs.SetInt("accelero", 1);
					Camera.main.SendMessage("popControlClosed");
				}
				UnityEngine.Object.Destroy(manager.popup);
				manager.popupIsActive = false;
				manager.inAnimation = false;
			}
			else if (buttonName == "btCloseInfo")
			{
				UnityEngine.Object.Destroy(manager.popup);
				manager.popupIsActive = false;
				manager.inAnimation = false;
			}
			else if (buttonName == "btBuyInPopup")
			{
				// Maps idFreeItem 0, 1 and 2 to the shop's "acheter" messages. Any other value
				// sends nothing, but the popup still closes.
				if (manager.idFreeItem == 0)
				{
					GameObject.Find("shopIG").SendMessage("buyItem", "acheter0");
				}
				else if (manager.idFreeItem == 1)
				{
					GameObject.Find("shopIG").SendMessage("buyItem", "acheter1");
				}
				else if (manager.idFreeItem == 2)
				{
					GameObject.Find("shopIG").SendMessage("buyItem", "acheter2");
				}
				UnityEngine.Object.Destroy(manager.popup);
				manager.popupIsActive = false;
				manager.inAnimation = false;
			}
			else if (buttonName == "btVote1")
			{
				mapScript map = (mapScript)Camera.main.GetComponent(typeof(mapScript));
				// Each vote costs a fixed 10 diamonds and goes through the same "done" check as
				// the other purchases.
				string result = map.setDiamond(-10, false);
				if (result == "done")
				{
					map.playSound(12);
					// vote runs on its own and is not awaited; the diamond animation is what the
					// coroutine waits for before opening the igloo popup.
					manager.StartCoroutine(manager.vote(1));
					PlayerPrefs.SetInt("voted", 1);
					manager.isVoted = true;
					yield return manager.StartCoroutine(manager.diamondAnimation2(10, button));
					UnityEngine.Object.Destroy(manager.popup);
					manager.popupIsActive = false;
					yield return new WaitForFixedUpdate();
					manager.StartCoroutine(manager.setPopup("igloo"));
				}
				else
				{
					UnityEngine.Object.Destroy(manager.popup);
					manager.popupIsActive = false;
					yield return new WaitForFixedUpdate();
					manager.StartCoroutine(manager.setPopup("morediamant"));
				}
			}
			else if (buttonName == "btVote2")
			{
				mapScript map = (mapScript)Camera.main.GetComponent(typeof(mapScript));
				string result = map.setDiamond(-10, false);
				if (result == "done")
				{
					map.playSound(12);
					manager.StartCoroutine(manager.vote(2));
					PlayerPrefs.SetInt("voted", 2);
					manager.isVoted = true;
					yield return manager.StartCoroutine(manager.diamondAnimation2(10, button));
					UnityEngine.Object.Destroy(manager.popup);
					manager.popupIsActive = false;
					yield return new WaitForFixedUpdate();
					manager.StartCoroutine(manager.setPopup("igloo"));
				}
				else
				{
					UnityEngine.Object.Destroy(manager.popup);
					manager.popupIsActive = false;
					yield return new WaitForFixedUpdate();
					manager.StartCoroutine(manager.setPopup("morediamant"));
				}
			}
			// Covers branches that never clear inAnimation themselves, such as rent, tilt and the
			// vote paths, so input is not left blocked.
			manager.inAnimation = false;
			yield return null;
		}
	}
}
