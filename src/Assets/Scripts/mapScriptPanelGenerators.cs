/*
 * Coroutine state machines run the map screen's panels: the coin shop, the category shops and
 * mini-game entries, button taps and the ramp tutorial popup. Each enumerator keeps a resume
 * number in _state. Yield stores that number with the instruction to wait on, and the next
 * MoveNext call jumps to the branch for that number. YieldDefault(1) followed by return false ends
 * the run. All of them read and write shared mapScript fields such as inscreenName, shopOpen, shop
 * and inAnimation, so what is on screen depends on which coroutine ran last. Tap handling starts
 * the shop coroutines through mapScript methods such as openShop, openShopCoin and
 * openShopDiamond.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using System;

public partial class mapScript : MonoBehaviour
{
	internal sealed partial class gg : GenericGenerator<WaitForEndOfFrame>
	{
		internal sealed partial class gh : GenericGeneratorEnumerator<WaitForEndOfFrame>, System.Collections.IEnumerator
		{
			/// <summary>
			/// State 1 is finished. States 2 and 3 resume after the one-frame wait spent closing
			/// the achievement or score panel. State 4 resumes after an old shop object was
			/// destroyed. Any other state is a fresh start: it plays the sound, switches off the
			/// diamond plus texture and closes whichever side panel is showing.
			/// </summary>
			public override bool MoveNext()
			{
				int state = this._state;
				if (state == 1)
				{
					return false;
				}
				if (state == 2 || state == 3)
				{
					return this.showCoinShop();
				}
				if (state == 4)
				{
					return this.createCoinShop();
				}
				this.axc.playSound(11);
				this.axc.plusDiamant.texture = this.axc.plusOff;
				// From the achievement screen, the close and GC containers slide to local x -0.2
				// and the achievement container to -0.014 over 0.2 s. The achievement object is
				// destroyed, and the shop opens only after one frame (state 2).
				if (this.axc.inscreenName == "achievement")
				{
					iTween.MoveTo(this.axc.containerClose, iTween.Hash(new object[]
					{
						"x",
						-0.2f,
						"easeType",
						"linear",
						"islocal",
						true,
						"time",
						0.2f
					}));
					iTween.MoveTo(this.axc.containerGC, iTween.Hash(new object[]
					{
						"x",
						-0.2f,
						"easeType",
						"linear",
						"islocal",
						true,
						"time",
						0.2f
					}));
					iTween.MoveTo(this.axc.containerAchievement, iTween.Hash(new object[]
					{
						"x",
						-0.014f,
						"easeType",
						"linear",
						"islocal",
						true,
						"time",
						0.2f
					}));
					UnityEngine.Object.Destroy(GameObject.Find("achievement"));
					// The screen name changes before the wait, so code running during that frame
					// already sees "coinShop".
					this.axc.inscreenName = "coinShop";
					return this.Yield(2, new WaitForEndOfFrame());
				}
				// The score screen gets the same three slides, but a launchFacebook message with
				// true replaces the destroy, and the wait resumes as state 3.
				if (this.axc.inscreenName == "score")
				{
					iTween.MoveTo(this.axc.containerClose, iTween.Hash(new object[]
					{
						"x",
						-0.2f,
						"easeType",
						"linear",
						"islocal",
						true,
						"time",
						0.2f
					}));
					iTween.MoveTo(this.axc.containerGC, iTween.Hash(new object[]
					{
						"x",
						-0.2f,
						"easeType",
						"linear",
						"islocal",
						true,
						"time",
						0.2f
					}));
					iTween.MoveTo(this.axc.containerAchievement, iTween.Hash(new object[]
					{
						"x",
						-0.014f,
						"easeType",
						"linear",
						"islocal",
						true,
						"time",
						0.2f
					}));
					GameObject.Find("FACEBOOK").SendMessage("launchFacebook", true);
					this.axc.inscreenName = "coinShop";
					return this.Yield(3, new WaitForEndOfFrame());
				}
				// Any other screen goes straight to the shop with no frame wait.
				this.axc.inscreenName = "coinShop";
				return this.showCoinShop();
			}
			
			/// <summary>
			/// Slides the distance block down to y -0.2, and the nav block and the parents of
			/// btHome and btRampe to x -0.2, in world space because islocal is not set. If a shop
			/// is already open it is destroyed and creation waits a frame (state 4), which gives
			/// Unity's deferred Destroy time to finish before the replacement appears.
			/// </summary>
			private bool showCoinShop()
			{
				iTween.MoveTo(this.axc.blocDistance, iTween.Hash(new object[]
				{
					"y",
					-0.2f,
					"easeType",
					"linear",
					"time",
					0.2f
				}));
				iTween.MoveTo(this.axc.blockNav, iTween.Hash(new object[]
				{
					"x",
					-0.2f,
					"easeType",
					"linear",
					"time",
					0.2f
				}));
				iTween.MoveTo(this.axc.btHome.transform.parent.gameObject, iTween.Hash(new object[]
				{
					"x",
					-0.2f,
					"easeType",
					"linear",
					"time",
					0.2f
				}));
				iTween.MoveTo(this.axc.btRampe.transform.parent.gameObject, iTween.Hash(new object[]
				{
					"x",
					-0.2f,
					"easeType",
					"linear",
					"time",
					0.2f
				}));
				if (this.axc.shopOpen)
				{
					UnityEngine.Object.Destroy(this.axc.shop);
					return this.Yield(4, new WaitForEndOfFrame());
				}
				return this.createCoinShop();
			}
			
			/// <summary>
			/// Instantiates the goldMoney prefab at (0.45, 0.52, 0) and stores it in the shared
			/// shop field. Setting shopOpen is what lets showCoinShop destroy this object on the
			/// next open.
			/// </summary>
			private bool createCoinShop()
			{
				this.axc.shop = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)((GameObject)Resources.Load("Prefabs/UI/goldMoney", typeof(GameObject))), new Vector3(0.45f, 0.52f, 0f), Quaternion.identity);
				this.axc.shop.name = "coinShop";
				this.axc.shopOpen = true;
				// The coin plus button turns on here, while the diamond plus button was switched
				// off at the start.
				this.axc.plusMoney.texture = this.axc.plusOn;
				// The tutorial advances only while the tutorial is running and its current
				// one-shot step is "diamond1". tutorialDiamond2 runs as a separate coroutine on
				// mapScript, so this one ends without waiting for it.
				if (this.axc.tutoOneShot == "diamond1" && this.axc.inTutorial)
				{
					this.axc.StartCoroutine(this.axc.tutorialDiamond2());
				}
				// Marks the run finished; returning false tells Unity's coroutine runner there is
				// nothing more to wait for.
				this.YieldDefault(1);
				return false;
			}
		}
	}
	
	/// <summary>
	/// Keeps the four shop arguments and the owner. Each GetEnumerator call builds a new
	/// OpenShopEnumerator from them, so every start begins at the first state.
	/// </summary>
	[System.Serializable]
	internal sealed class OpenShopGenerator : GenericGenerator<WaitForEndOfFrame>
	{
		internal string type;
		
		internal string type2;
		
		internal bool boolStuff;
		
		internal string shopContent;
		
		internal mapScript self_;
		
		public OpenShopGenerator(string type, string type2, bool boolStuff, string shopContent, mapScript self_)
		{
			this.type = type;
			this.type2 = type2;
			this.boolStuff = boolStuff;
			this.shopContent = shopContent;
			this.self_ = self_;
		}
		
		public override IEnumerator<WaitForEndOfFrame> GetEnumerator()
		{
			return new OpenShopEnumerator(this.type, this.type2, this.boolStuff, this.shopContent, this.self_);
		}
		
		[System.Serializable]
		internal sealed class OpenShopEnumerator : GenericGeneratorEnumerator<WaitForEndOfFrame>, System.Collections.IEnumerator
		{
			/// <summary>
			/// Holds the PlayerPrefs string read for the chosen category; if it is empty the shop
			/// is not opened.
			/// </summary>
			internal string planeursBought;
			
			internal string lugesBought;
			
			internal string puppetsBought;
			
			internal string bonusBought;
			
			internal string boostsBought;
			
			/// <summary>
			/// Looked up by name on each run. It supplies the updateObjectDate coroutines for the
			/// memory, mammuth and casino branches.
			/// </summary>
			internal timeManager timer;
			
			/// <summary>
			/// Passed to initShop as one Array holding type, type2, boolStuff and shopContent in
			/// that order; reopenArgs carries the same contents when an open shop is replaced.
			/// </summary>
			internal UnityScript.Lang.Array shopArgs;
			
			internal UnityScript.Lang.Array reopenArgs;
			
			internal string type;
			
			internal string type2;
			
			internal bool boolStuff;
			
			internal string shopContent;
			
			internal mapScript self_;
			
			public OpenShopEnumerator(string type, string type2, bool boolStuff, string shopContent, mapScript self_)
			{
				this.type = type;
				this.type2 = type2;
				this.boolStuff = boolStuff;
				this.shopContent = shopContent;
				this.self_ = self_;
			}
			
			/// <summary>
			/// Closes the achievement or score panel the same way as the coin shop path, but names
			/// the screen "shop". States 2 and 3 resume in openContent after the one-frame wait.
			/// </summary>
			public override bool MoveNext()
			{
				int state = this._state;
				if (state == 1)
				{
					return false;
				}
				if (state == 2 || state == 3)
				{
					return this.openContent();
				}
				if (this.self_.inscreenName == "achievement")
				{
					iTween.MoveTo(this.self_.containerClose, iTween.Hash(new object[]
					{
						"x",
						-0.2f,
						"easeType",
						"linear",
						"islocal",
						true,
						"time",
						0.2f
					}));
					iTween.MoveTo(this.self_.containerGC, iTween.Hash(new object[]
					{
						"x",
						-0.2f,
						"easeType",
						"linear",
						"islocal",
						true,
						"time",
						0.2f
					}));
					iTween.MoveTo(this.self_.containerAchievement, iTween.Hash(new object[]
					{
						"x",
						-0.014f,
						"easeType",
						"linear",
						"islocal",
						true,
						"time",
						0.2f
					}));
					UnityEngine.Object.Destroy(GameObject.Find("achievement"));
					this.self_.inscreenName = "shop";
					return this.Yield(2, new WaitForEndOfFrame());
				}
				else if (this.self_.inscreenName == "score")
				{
					iTween.MoveTo(this.self_.containerClose, iTween.Hash(new object[]
					{
						"x",
						-0.2f,
						"easeType",
						"linear",
						"islocal",
						true,
						"time",
						0.2f
					}));
					iTween.MoveTo(this.self_.containerGC, iTween.Hash(new object[]
					{
						"x",
						-0.2f,
						"easeType",
						"linear",
						"islocal",
						true,
						"time",
						0.2f
					}));
					iTween.MoveTo(this.self_.containerAchievement, iTween.Hash(new object[]
					{
						"x",
						-0.014f,
						"easeType",
						"linear",
						"islocal",
						true,
						"time",
						0.2f
					}));
					GameObject.Find("FACEBOOK").SendMessage("launchFacebook", true);
					this.self_.inscreenName = "shop";
					return this.Yield(3, new WaitForEndOfFrame());
				}
				else
				{
					this.self_.inscreenName = "shop";
				}
				return this.openContent();
			}
			
			/// <summary>
			/// Works in two stages. When boolStuff is true, type selects a stuff slot: planeurs 0,
			/// puppets 1, luges 2, bonus 3, boosts 4, the same order as the slot0 to slot4 buttons.
			/// Then type routes to a mini-game, a tutorial, a popup or the leaderboard. Anything
			/// unmatched, including a category that passed the check, falls to the final else and
			/// opens the shop panel.
			/// </summary>
			private bool openContent()
			{
				if (this.boolStuff)
				{
					if (this.type == "planeurs")
					{
						this.planeursBought = PlayerPrefs.GetString("planeursBought");
						// PlayerPrefs.GetString returns an empty string for a missing key, so a
						// category never saved also stops here. The run ends with shopOpen false
						// and no panel opened.
						if (this.planeursBought.Length < 1)
						{
							this.self_.shopOpen = false;
							return false;
						}
						this.self_.selectStuff(0, false);
					}
					else if (this.type == "luges")
					{
						this.lugesBought = PlayerPrefs.GetString("lugesBought");
						if (this.lugesBought.Length < 1)
						{
							this.self_.shopOpen = false;
							return false;
						}
						this.self_.selectStuff(2, false);
					}
					else if (this.type == "puppets")
					{
						this.puppetsBought = PlayerPrefs.GetString("puppetsBought");
						if (this.puppetsBought.Length < 1)
						{
							this.self_.shopOpen = false;
							return false;
						}
						this.self_.selectStuff(1, false);
					}
					else if (this.type == "bonus")
					{
						this.bonusBought = PlayerPrefs.GetString("bonusBought");
						if (this.bonusBought.Length < 1)
						{
							this.self_.shopOpen = false;
							return false;
						}
						this.self_.selectStuff(3, false);
					}
					else if (this.type == "boosts")
					{
						this.boostsBought = PlayerPrefs.GetString("boostsBought");
						if (this.boostsBought.Length < 1)
						{
							this.self_.shopOpen = false;
							return false;
						}
						this.self_.selectStuff(4, false);
					}
				}
				this.timer = (timeManager)GameObject.Find("timeManager").GetComponent(typeof(timeManager));
				// tutoMinigame at 0, which is also the value for a missing key, shows the tutorial
				// once and stores 1. Later visits record memoryDay, schedule a notification after
				// timerShovelDelay and send fadeIn with "memory".
				if (this.type == "memory")
				{
					if (PlayerPrefs.GetInt("tutoMinigame") == 0)
					{
						this.self_.StartCoroutine(this.self_.tutorialMinigame());
						PlayerPrefs.SetInt("tutoMinigame", 1);
					}
					else
					{
						this.self_.StartCoroutine(this.timer.updateObjectDate("memoryDay"));
						this.self_.prepareNotification(this.self_.paramManager.timerShovelDelay, "localization_428");
						this.self_.fade.SendMessage("fadeIn", "memory");
					}
				}
				else if (this.type == "mammuth")
				{
					// Records mammuthDay, schedules a notification after timerPickaxeDelay and
					// fades with "pickaxe". There is no tutorial gate.
					this.self_.StartCoroutine(this.timer.updateObjectDate("mammuthDay"));
					this.self_.prepareNotification(this.self_.paramManager.timerPickaxeDelay, "localization_429");
					this.self_.fade.SendMessage("fadeIn", "pickaxe");
				}
				else if (this.type == "social")
				{
					// Same one-time tutorial pattern as memory, keyed on tutoSocial; afterwards it
					// opens the leaderboard through openClassement.
					if (PlayerPrefs.GetInt("tutoSocial") == 0)
					{
						this.self_.StartCoroutine(this.self_.tutorialSocial());
						PlayerPrefs.SetInt("tutoSocial", 1);
					}
					else
					{
						this.self_.StartCoroutine(this.self_.openClassement());
					}
				}
				else if (this.type == "social2")
				{
					this.self_.StartCoroutine(this.self_.openClassement2());
				}
				else if (this.type == "news")
				{
					this.self_.playSound(3);
					this.self_.setPopup("news");
				}
				else if (this.type == "goodies")
				{
					this.self_.playSound(3);
					this.self_.setPopup("goodies");
				}
				else if (this.type == "casino")
				{
					// Records casinoDay, schedules a notification after timerCasinoDelay and fades
					// with "jackpot".
					this.self_.StartCoroutine(this.timer.updateObjectDate("casinoDay"));
					this.self_.prepareNotification(this.self_.paramManager.timerCasinoDelay, "localization_455");
					this.self_.fade.SendMessage("fadeIn", "jackpot");
				}
				else if (this.type == "challenge")
				{
					this.self_.playSound(4);
					// The challenge tutorial runs once, gated by tutoChallenge; later taps show
					// the challenge popup.
					if (PlayerPrefs.GetInt("tutoChallenge") == 0)
					{
						this.self_.StartCoroutine(this.self_.tutorialChallenge1());
						PlayerPrefs.SetInt("tutoChallenge", 1);
					}
					else
					{
						this.self_.setPopup("challenge");
					}
				}
				else if (this.type == "zallatro")
				{
					this.self_.playSound(3);
					this.self_.setPopup("igloo");
				}
				else
				{
					// Hides the same four map widgets as the coin shop path before the panel
					// appears.
					iTween.MoveTo(this.self_.blocDistance, iTween.Hash(new object[]
					{
						"y",
						-0.2f,
						"easeType",
						"linear",
						"time",
						0.2f
					}));
					iTween.MoveTo(this.self_.blockNav, iTween.Hash(new object[]
					{
						"x",
						-0.2f,
						"easeType",
						"linear",
						"time",
						0.2f
					}));
					iTween.MoveTo(this.self_.btHome.transform.parent.gameObject, iTween.Hash(new object[]
					{
						"x",
						-0.2f,
						"easeType",
						"linear",
						"time",
						0.2f
					}));
					iTween.MoveTo(this.self_.btRampe.transform.parent.gameObject, iTween.Hash(new object[]
					{
						"x",
						-0.2f,
						"easeType",
						"linear",
						"time",
						0.2f
					}));
					// With no shop open, obShop is instantiated at the origin and initialised.
					// With one open, the old object is destroyed and replaced in the same frame,
					// without the one-frame wait the coin shop path uses.
					if (!this.self_.shopOpen)
					{
						this.self_.shop = (GameObject)UnityEngine.Object.Instantiate(this.self_.obShop, Vector3.zero, Quaternion.identity);
						this.self_.shop.name = "shop";
						this.shopArgs = new UnityScript.Lang.Array(new object[]
						{
							this.type,
							this.type2,
							this.boolStuff,
							this.shopContent
						});
						this.self_.shop.SendMessage("initShop", this.shopArgs);
						this.self_.shopOpen = true;
					}
					else
					{
						UnityEngine.Object.Destroy(this.self_.shop);
						this.self_.shop = (GameObject)UnityEngine.Object.Instantiate(this.self_.obShop, Vector3.zero, Quaternion.identity);
						this.self_.shop.name = "shop";
						this.reopenArgs = new UnityScript.Lang.Array(new object[]
						{
							this.type,
							this.type2,
							this.boolStuff,
							this.shopContent
						});
						this.self_.shop.SendMessage("initShop", this.reopenArgs);
						this.self_.shopOpen = true;
					}
					this.self_.playSound(0);
					this.YieldDefault(1);
				}
				return false;
			}
		}
	}
	
	/// <summary>
	/// Plays a press animation on the tapped button, then acts on the button's name. The generator
	/// stores the button and the owner, and each GetEnumerator call starts a fresh enumerator.
	/// </summary>
	[System.Serializable]
	internal sealed class ClickButtonGenerator : GenericGenerator<YieldInstruction>
	{
		internal GameObject button;
		
		internal mapScript self_;
		
		public ClickButtonGenerator(GameObject ob, mapScript self_)
		{
			this.button = ob;
			this.self_ = self_;
		}
		
		public override IEnumerator<YieldInstruction> GetEnumerator()
		{
			return new ClickButtonEnumerator(this.button, this.self_);
		}
		
		[System.Serializable]
		internal sealed class ClickButtonEnumerator : GenericGeneratorEnumerator<YieldInstruction>, System.Collections.IEnumerator
		{
			/// <summary>
			/// Scale before the press pop. It is restored after the wait, so repeated taps do not
			/// compound the growth: a (1,1,1) button tweens toward (1.3,1.2,1) and snaps back to
			/// (1,1,1).
			/// </summary>
			internal Vector3 initialScale;
			
			internal string buttonName;
			
			internal GameObject achievementScreen;
			
			internal GameObject button;
			
			internal mapScript self_;
			
			public ClickButtonEnumerator(GameObject ob, mapScript self_)
			{
				this.button = ob;
				this.self_ = self_;
			}
			
			/// <summary>
			/// State 2 resumes after the press pop. States 3 and 4 resume after the side containers
			/// slid out from the achievement or score screen. State 5 resumes after the achievement
			/// screen slid in. States 6 to 10 resume after a camera move, and 10 (the DISTANCE
			/// button) may also open the social2 panel.
			/// </summary>
			public override bool MoveNext()
			{
				int state = this._state;
				if (state == 1)
				{
					return false;
				}
				if (state == 2)
				{
					return this.handleButton();
				}
				if (state == 3)
				{
					// Once the 0.2 s slide-out has ended, the achievement container returns to
					// -0.014, closeAchievement runs, and closePanel unlocks input.
					iTween.MoveTo(this.self_.containerAchievement, iTween.Hash(new object[]
					{
						"x",
						-0.014f,
						"easeType",
						"linear",
						"islocal",
						true,
						"time",
						0.2f
					}));
					this.self_.closeAchievement();
					return this.closePanel();
				}
				if (state == 4)
				{
					iTween.MoveTo(this.self_.containerAchievement, iTween.Hash(new object[]
					{
						"x",
						-0.014f,
						"easeType",
						"linear",
						"islocal",
						true,
						"time",
						0.2f
					}));
					this.self_.closeClassement();
					return this.closePanel();
				}
				if (state == 5)
				{
					return this.showCloseButtons();
				}
				if (state >= 6 && state <= 10)
				{
					return this.afterCameraMove(state == 10);
				}
				this.initialScale = this.button.transform.localScale;
				// Set while the tap is handled. Most branches below clear it when their work ends;
				// btPlay, btHome and unknown names leave it set.
				this.self_.inAnimation = true;
				iTween.ScaleTo(this.button, iTween.Hash(new object[]
				{
					"x",
					this.button.transform.localScale.x * 1.3f,
					"y",
					this.button.transform.localScale.y * 1.2f,
					"easeType",
					"linear",
					"time",
					0.15f
				}));
				// The 0.15 s wait matches the tween time, so the pop is complete before the
				// button's action runs.
				return this.Yield(2, new WaitForSeconds(0.15f));
			}
			
			private bool handleButton()
			{
				// Stops any remaining tween on the button before the scale reset, so the tween
				// cannot overwrite the restored scale.
				iTween.Stop(this.button);
				this.button.transform.localScale = this.initialScale;
				this.buttonName = this.button.name;
				// btClose slides the close and GC containers out first on the achievement or score
				// screen and finishes after 0.2 s (state 3 or 4). Only the achievement path plays
				// a sound. Any other screen closes at once.
				if (this.buttonName == "btClose")
				{
					if (this.self_.inscreenName == "achievement")
					{
						iTween.MoveTo(this.self_.containerClose, iTween.Hash(new object[]
						{
							"x",
							-0.2f,
							"easeType",
							"linear",
							"islocal",
							true,
							"time",
							0.2f
						}));
						iTween.MoveTo(this.self_.containerGC, iTween.Hash(new object[]
						{
							"x",
							-0.2f,
							"easeType",
							"linear",
							"islocal",
							true,
							"time",
							0.2f
						}));
						this.self_.playSound(1);
						return this.Yield(3, new WaitForSeconds(0.2f));
					}
					if (this.self_.inscreenName == "score")
					{
						iTween.MoveTo(this.self_.containerClose, iTween.Hash(new object[]
						{
							"x",
							-0.2f,
							"easeType",
							"linear",
							"islocal",
							true,
							"time",
							0.2f
						}));
						iTween.MoveTo(this.self_.containerGC, iTween.Hash(new object[]
						{
							"x",
							-0.2f,
							"easeType",
							"linear",
							"islocal",
							true,
							"time",
							0.2f
						}));
						return this.Yield(4, new WaitForSeconds(0.2f));
					}
					return this.closePanel();
				}
				else if (this.buttonName == "btGamecenter")
				{
					// Shows achievements or a leaderboard, depending on the current screen. On
					// other screens it only unlocks input.
					if (this.self_.inscreenName == "achievement")
					{
						GameObject.Find("googlePlay").SendMessage("showAchievementGoogle");
					}
					else if (this.self_.inscreenName == "score")
					{
						GameObject.Find("googlePlay").SendMessage("showLeaderboardGoogle", "YOUR_LEADERBOARD_ID");
					}
					this.self_.inAnimation = false;
				}
				else if (this.buttonName == "btPlay")
				{
					// On the score screen the launchFacebook message is sent before the fade to
					// the Game scene.
					this.self_.playSound(8);
					GameObject.Find("unityAnalytics").SendMessage("customEvent", "click_on_play");
					if (this.self_.inscreenName == "score")
					{
						GameObject.Find("FACEBOOK").SendMessage("launchFacebook", true);
					}
					this.self_.fade.SendMessage("fadeIn", "Game");
				}
				else if (this.buttonName == "btHome")
				{
					this.self_.playSound(6);
					this.self_.fade.SendMessage("fadeIn", "intro");
				}
				else if (this.buttonName == "btClassement")
				{
					this.self_.inAnimation = false;
				}
				else if (this.buttonName == "btRampe")
				{
					// boolStuff is false, so openContent skips the bought-items check and lands in
					// its final shop branch.
					this.self_.StartCoroutine(this.self_.openShop("rampe", "rampe", false, "rampe"));
					this.self_.inAnimation = false;
				}
				else if (this.buttonName == "btAchievement")
				{
					// Requests the mission list, resets the stuff selection, disables scrolling
					// and builds the achievement screen. The distance block, the btHome and
					// btRampe parents and the achievement container slide out, and after 0.2 s
					// state 5 slides the close buttons in.
					GameObject.Find("achievementManager").SendMessage("getAllMissions");
					this.self_.selectStuff(0, true);
					this.self_.enableScroll(false);
					this.self_.playSound(7);
					this.self_.inscreenName = "achievement";
					this.achievementScreen = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)((GameObject)Resources.Load("Prefabs/UI/achievement", typeof(GameObject))), Vector3.zero, Quaternion.identity);
					this.achievementScreen.name = "achievement";
					iTween.MoveTo(this.self_.blocDistance, iTween.Hash(new object[]
					{
						"y",
						-0.2f,
						"easeType",
						"linear",
						"time",
						0.2f
					}));
					iTween.MoveTo(this.self_.containerAchievement, iTween.Hash(new object[]
					{
						"x",
						-0.2f,
						"easeType",
						"linear",
						"islocal",
						true,
						"time",
						0.2f
					}));
					iTween.MoveTo(this.self_.btHome.transform.parent.gameObject, iTween.Hash(new object[]
					{
						"x",
						-0.2f,
						"easeType",
						"linear",
						"time",
						0.2f
					}));
					iTween.MoveTo(this.self_.btRampe.transform.parent.gameObject, iTween.Hash(new object[]
					{
						"x",
						-0.2f,
						"easeType",
						"linear",
						"time",
						0.2f
					}));
					return this.Yield(5, new WaitForSeconds(0.2f));
				}
				else if (this.buttonName == "slot0")
				{
					// Slot numbers match the selectStuff indices used in openContent, so slot0
					// opens planeurs with index 0.
					this.self_.StartCoroutine(this.self_.openShop("planeurs", "planeurs", true, "planeurs"));
					this.self_.inAnimation = false;
				}
				else if (this.buttonName == "slot1")
				{
					this.self_.StartCoroutine(this.self_.openShop("puppets", "puppets", true, "puppets"));
					this.self_.inAnimation = false;
				}
				else if (this.buttonName == "slot2")
				{
					this.self_.StartCoroutine(this.self_.openShop("luges", "luges", true, "luges"));
					this.self_.inAnimation = false;
				}
				else if (this.buttonName == "slot3")
				{
					this.self_.StartCoroutine(this.self_.openShop("bonus", "bonus", true, "bonus"));
					this.self_.inAnimation = false;
				}
				else if (this.buttonName == "slot4")
				{
					this.self_.StartCoroutine(this.self_.openShop("boosts", "boosts", true, "boosts"));
					this.self_.inAnimation = false;
				}
				else if (this.buttonName == "shortcut0")
				{
					// The wait is on moveCamTo's Coroutine itself, so the enumerator resumes only
					// when the camera has arrived. Shortcuts 0 to 3 use states 6 to 9, and all of
					// them resume the same way.
					return this.Yield(6, this.self_.StartCoroutine(this.self_.moveCamTo(new Vector2(2.357f, 1.24f))));
				}
				else if (this.buttonName == "shortcut1")
				{
					return this.Yield(7, this.self_.StartCoroutine(this.self_.moveCamTo(new Vector2(9.45f, 1.96f))));
				}
				else if (this.buttonName == "shortcut2")
				{
					return this.Yield(8, this.self_.StartCoroutine(this.self_.moveCamTo(new Vector2(6.89f, 6.6f))));
				}
				else if (this.buttonName == "shortcut3")
				{
					return this.Yield(9, this.self_.StartCoroutine(this.self_.moveCamTo(new Vector2(15.737f, 3.68f))));
				}
				else if (this.buttonName == "DISTANCE")
				{
					// The player's world x and z become the Vector2 target, so z is passed in the
					// y slot.
					return this.Yield(10, this.self_.StartCoroutine(this.self_.moveCamTo(new Vector2(this.self_.pingu.transform.position.x, this.self_.pingu.transform.position.z))));
				}
				else if (this.buttonName == "btPlusDiamond")
				{
					this.self_.StartCoroutine(this.self_.openShopDiamond());
					this.self_.inAnimation = false;
				}
				else if (this.buttonName == "btPlus")
				{
					this.self_.StartCoroutine(this.self_.openShopCoin());
					this.self_.inAnimation = false;
				}
				// Names not matched above also end here after the pop animation.
				this.YieldDefault(1);
				return false;
			}
			
			/// <summary>
			/// Resets the stuff selection to slot 0 and unlocks input, ending the tap.
			/// </summary>
			private bool closePanel()
			{
				this.self_.selectStuff(0, true);
				this.self_.inAnimation = false;
				this.YieldDefault(1);
				return false;
			}
			
			/// <summary>
			/// The close container slides to local x 0. The GC container follows only when
			/// GP.authenticated is true, so it stays hidden otherwise.
			/// </summary>
			private bool showCloseButtons()
			{
				iTween.MoveTo(this.self_.containerClose, iTween.Hash(new object[]
				{
					"x",
					0,
					"easeType",
					"linear",
					"islocal",
					true,
					"time",
					0.2f
				}));
				if (this.self_.GP.authenticated)
				{
					iTween.MoveTo(this.self_.containerGC, iTween.Hash(new object[]
					{
						"x",
						0,
						"easeType",
						"linear",
						"islocal",
						true,
						"time",
						0.2f
					}));
				}
				this.self_.inAnimation = false;
				this.YieldDefault(1);
				return false;
			}
			
			/// <summary>
			/// Plays the arrival sound. Only a DISTANCE move (toPlayer) made while gameFinish is
			/// set goes on to open the social2 panel.
			/// </summary>
			private bool afterCameraMove(bool toPlayer)
			{
				this.self_.playSound(5);
				if (toPlayer && this.self_.gameFinish)
				{
					this.self_.StartCoroutine(this.self_.openShop("social2", "social2", false, "social2"));
				}
				this.self_.inAnimation = false;
				this.YieldDefault(1);
				return false;
			}
		}
	}
	
	/// <summary>
	/// Opens the ramp tutorial popup. The generator passes the owner to a new
	/// TutorialRampeEnumerator on each GetEnumerator call.
	/// </summary>
	[System.Serializable]
	internal sealed class TutorialRampeGenerator : GenericGenerator<WaitForEndOfFrame>
	{
		internal mapScript self_;
		
		public TutorialRampeGenerator(mapScript self_)
		{
			this.self_ = self_;
		}
		
		public override IEnumerator<WaitForEndOfFrame> GetEnumerator()
		{
			return new TutorialRampeEnumerator(this.self_);
		}
		
		[System.Serializable]
		internal sealed class TutorialRampeEnumerator : GenericGeneratorEnumerator<WaitForEndOfFrame>, System.Collections.IEnumerator
		{
			internal Transform child;
			
			internal Transform subChild;
			
			internal GameObject tutoObject;
			
			internal IEnumerator subEnumerator;
			
			internal IEnumerator childEnumerator;
			
			internal mapScript self_;
			
			public TutorialRampeEnumerator(mapScript self_)
			{
				this.self_ = self_;
			}
			
			public override bool MoveNext()
			{
				int state = this._state;
				if (state == 1)
				{
					return false;
				}
				if (state == 2)
				{
					return this.fillPopup();
				}
				// Sets the tutorial flags and locks input before any popup work, so taps are
				// ignored while the popup is rebuilt.
				this.self_.tutoOneShot = "rampe";
				this.self_.inTutorial = true;
				this.self_.allDisable = true;
				this.self_.inAnimation = true;
				this.child = null;
				this.subChild = null;
				this.tutoObject = null;
				// A leftover popup found by name is destroyed and btNextTuto cleared. The fresh
				// popup is placed at (0.5, 0.5, 0), and the one-frame wait (state 2) lets the old
				// popup's deferred destruction complete before btTuto is looked up.
				this.self_.popupTutorial = GameObject.Find("popupTutorial");
				if (this.self_.popupTutorial)
				{
					UnityEngine.Object.Destroy(this.self_.popupTutorial);
					this.self_.btNextTuto = null;
				}
				this.self_.popupTutorial = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)((GameObject)Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject))), new Vector3(0.5f, 0.5f, 0f), Quaternion.identity);
				this.self_.popupTutorial.name = "popupTutorial";
				return this.Yield(2, new WaitForEndOfFrame());
			}
			
			/// <summary>
			/// Looks two levels into the popup. For the child named "pop" it starts
			/// popupTutoAnimation toward (0.5, 0.6), then sets the texte_tuto grandchild's text and
			/// the bulle grandchild's texture.
			/// </summary>
			private bool fillPopup()
			{
				this.self_.btNextTuto = GameObject.Find("btTuto");
				this.childEnumerator = UnityRuntimeServices.GetEnumerator(this.self_.popupTutorial.transform);
				while (this.childEnumerator.MoveNext())
				{
					object current = this.childEnumerator.Current;
					if (!(current is Transform))
					{
						// Elements that are not already a Transform go through the Boo runtime's
						// Coerce before the cast.
						current = RuntimeServices.Coerce(current, typeof(Transform));
					}
					this.child = (Transform)current;
					if (this.child.name == "pop")
					{
						this.self_.StartCoroutine(this.self_.popupTutoAnimation(this.child.gameObject, new Vector2(0.5f, 0.6f)));
						UnityRuntimeServices.Update(this.childEnumerator, this.child);
						this.subEnumerator = UnityRuntimeServices.GetEnumerator(this.child);
						UnityRuntimeServices.Update(this.childEnumerator, this.child);
						while (this.subEnumerator.MoveNext())
						{
							object current2 = this.subEnumerator.Current;
							if (!(current2 is Transform))
							{
								current2 = RuntimeServices.Coerce(current2, typeof(Transform));
							}
							this.subChild = (Transform)current2;
							if (this.subChild.name == "texte_tuto")
							{
								// The tutorial text comes from paramManager.textTutoRampe, so
								// changing that parameter changes the popup wording.
								this.subChild.GetComponent<GUIText>().text = this.self_.paramManager.textTutoRampe;
								UnityRuntimeServices.Update(this.subEnumerator, this.subChild);
							}
							else if (this.subChild.name == "bulle")
							{
								this.subChild.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("Images/UI/tuto_bubble/tuto_menu_05", typeof(Texture2D));
								UnityRuntimeServices.Update(this.subEnumerator, this.subChild);
							}
						}
					}
				}
				// Input is unlocked only after the whole popup is filled.
				this.self_.inAnimation = false;
				this.YieldDefault(1);
				return false;
			}
		}
	}
	
	[System.Serializable]
	internal sealed partial class gt : GenericGenerator<WaitForEndOfFrame>
	{
		internal mapScript self_;
		
		public gt(mapScript self_)
		{
			this.self_ = self_;
		}
		
		/// <summary>
		/// Passes the stored owner to a new gu on each call, so each enumeration starts with its
		/// own state.
		/// </summary>
		public override IEnumerator<WaitForEndOfFrame> GetEnumerator()
		{
			return new gu(this.self_);
		}
		
		[System.Serializable]
		internal sealed partial class gu : GenericGeneratorEnumerator<WaitForEndOfFrame>, System.Collections.IEnumerator
		{
			/// <summary>
			/// Same field set as TutorialRampeEnumerator: the current child and grandchild
			/// transforms, a popup object and the two enumerators that walk them.
			/// </summary>
			internal Transform child;
			
			internal Transform subChild;
			
			internal GameObject tutoObject;
			
			internal IEnumerator subEnumerator;
			
			internal IEnumerator childEnumerator;
			
			internal mapScript self_;
			
			public gu(mapScript self_)
			{
				this.self_ = self_;
			}
		}
	}
}
