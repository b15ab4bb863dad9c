/*
 * Runs the map screen's panels: the item shop, the diamond and coin shops, the score panel, the
 * achievement panel, plus button presses and camera following. Most control enters through
 * buttonAnimation, which pulses the pressed object and then branches on its name to start
 * openShop, openShopDiamond, openShopCoin, camera moves or scene fades. These routines share
 * fields on this class: inscreenName records which panel is up ("achievement", "score", "shop",
 * "diamondShop", "coinShop" or empty), shopOpen marks that a panel occupies the screen, and shop
 * holds the spawned panel object. Opening a panel slides the HUD pieces to -0.2 with iTween, and
 * the close methods slide them back to 0 and reset inscreenName, inAnimation and scrollEnable.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class mapScript : MonoBehaviour
{

    /// <summary>
    /// Adds howMany to money (a negative value subtracts), shows the formatted total on moneyText
    /// and its children, and saves it. For example, money 1200 with howMany -200 gives 1000,
    /// displays arrangeNumber("1000") and stores 1000 under "money". The return value is always the
    /// constant "done".
    /// </summary>
    public new virtual string setMoneyNoAnimation(int howMany)
    {
        money += howMany;
        // Adding the empty string turns money into its decimal text, so 1000 becomes "1000" before
        // arrangeNumber formats it.
        string lastMoney = arrangeNumber(RuntimeServices.op_Addition((object)money, string.Empty));
        moneyText.GetComponent<GUIText>().text = lastMoney;
        Transform i;
        // Enumerating a Transform visits its direct children only. Each child must carry a
        // GUIText, because its text is overwritten so every copy shows the same figure.
        System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator((object)moneyText.transform);
        while (enumerator.MoveNext())
        {
            i = (Transform)enumerator.Current;
            i.GetComponent<GUIText>().text = moneyText.GetComponent<GUIText>().text;
            UnityRuntimeServices.Update(enumerator, (object)i);
        }
        // The value is saved only after the display is updated, so the stored and shown amounts
        // match when this returns.
        PlayerPrefs.SetInt("money", money);
        return "done";
    }

    /// <summary>
    /// Disabling scroll also forces scrollManuel to false. Enabling leaves scrollManuel as it was.
    /// </summary>
    public new virtual void enableScroll(bool b)
    {
		scrollEnable = b;
        if (!b) 
			scrollManuel = false;
    }

    /// <summary>
    /// Opens the diamond shop. It first clears any achievement or score panel, then hides the HUD
    /// and spawns the "realMoney" prefab as shop. The coin plus button is set to plusOff at the
    /// start and the diamond one to plusOn at the end, so only the open shop's button is lit.
    /// </summary>
    public new virtual System.Collections.IEnumerator openShopDiamond()
    {
        playSound(11);
        plusMoney.texture = plusOff;
		if (inscreenName == "achievement")
		{
			// Closing the achievement panel slides the close and GC containers off and returns
			// containerAchievement to its resting -0.014, the same values buttonAnimation uses for
			// btClose.
			iTween.MoveTo(containerClose, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f));
			iTween.MoveTo(containerGC, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f));
			iTween.MoveTo(containerAchievement, iTween.Hash("x", -0.014f, "easeType", "linear", "islocal", true, "time", 0.2f));
			// Object.Destroy takes effect at the end of the frame, so the next yield lets the
			// achievement object be removed before the shop appears.
			UnityEngine.Object.Destroy(GameObject.Find("achievement"));
			inscreenName = "diamondShop";
            yield return new WaitForEndOfFrame();
		}
		else if (inscreenName == "score")
		{
			iTween.MoveTo(containerClose, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f));
			iTween.MoveTo(containerGC, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f));
			iTween.MoveTo(containerAchievement, iTween.Hash("x", -0.014f, "easeType", "linear", "islocal", true, "time", 0.2f));
        	// Leaving the score panel sends launchFacebook true, which closeClassement also sends
        	// when that panel closes.
        	GameObject.Find("FACEBOOK").SendMessage("launchFacebook", true);
			inscreenName = "diamondShop";
            yield return new WaitForEndOfFrame();
		}
        else
        {
            inscreenName = "diamondShop";
        }
        iTween.MoveTo(blocDistance, iTween.Hash("y", -0.2f, "easeType", "linear", "time", 0.2f));
        iTween.MoveTo(blockNav, iTween.Hash("x", -0.2f, "easeType", "linear", "time", 0.2f));
        iTween.MoveTo(btHome.transform.parent.gameObject, iTween.Hash("x", -0.2f, "easeType", "linear", "time", 0.2f));
        iTween.MoveTo(btRampe.transform.parent.gameObject, iTween.Hash("x", -0.2f, "easeType", "linear", "time", 0.2f));
        // If a shop is already up, the old object is destroyed and one frame passes before the new
        // one is spawned, so both never exist at once under the same name.
        if (!shopOpen)
        {
            shop = Instantiate((GameObject)Resources.Load("Prefabs/UI/realMoney", typeof(GameObject)), new Vector3(0.45f, 0.52f, 0), Quaternion.identity);
            shop.name = "diamondShop";
            shopOpen = true;
        }
        else
        {
			UnityEngine.Object.Destroy(this.shop);
            yield return new WaitForEndOfFrame();
            shop = Instantiate((GameObject)Resources.Load("Prefabs/UI/realMoney", typeof(GameObject)), new Vector3(0.45f, 0.52f, 0), Quaternion.identity);
            shop.name = "diamondShop";
            shopOpen = true;
        }
        plusDiamant.texture = plusOn;
    }

    /// <summary>
    /// Closes the score panel and restores the HUD. The ramp button only slides back when
    /// PlayerPrefs "hotspot_ramps" is 1; otherwise it stays at -0.2. containerClose and containerGC
    /// are not moved here; buttonAnimation slides them off before calling this.
    /// </summary>
    public new virtual void closeClassement()
    {
		GameObject.Find("FACEBOOK").SendMessage("launchFacebook", true);
        inscreenName = string.Empty;
        iTween.MoveTo(blocDistance, iTween.Hash("y", 0, "easeType", "linear", "time", 0.2f));
        iTween.MoveTo(blockNav, iTween.Hash("x", 0, "easeType", "linear", "time", 0.2f));
        iTween.MoveTo(btHome.transform.parent.gameObject, iTween.Hash("x", 0, "easeType", "linear", "time", 0.2f));
        if (PlayerPrefs.GetInt("hotspot_ramps") == 1)
            iTween.MoveTo(btRampe.transform.parent.gameObject, iTween.Hash("x", 0, "easeType", "linear", "time", 0.2f));
        shopOpen = false;
        inAnimation = false;
        scrollEnable = true;
    }

    /// <summary>
    /// Same sequence as openClassement, but it sends launchFacebookEnd instead of launchFacebook.
    /// It is reached through openShop("social2"), which the DISTANCE button starts once gameFinish
    /// is set.
    /// </summary>
    public new virtual System.Collections.IEnumerator openClassement2()
    {
        GameObject.Find("FACEBOOK").SendMessage("launchFacebookEnd", false);
        inscreenName = "score";
        enableScroll(false);
        //HIDE OTHER INTERFACE
        iTween.MoveTo(blocDistance, iTween.Hash("y", -0.2f, "easeType", "linear", "time", 0.2f));
        iTween.MoveTo(containerAchievement, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f));
        iTween.MoveTo(btHome.transform.parent.gameObject, iTween.Hash("x", -0.2f, "easeType", "linear", "time", 0.2f));
        iTween.MoveTo(btRampe.transform.parent.gameObject, iTween.Hash("x", -0.2f, "easeType", "linear", "time", 0.2f));
        // The 0.2 second wait equals the hide tween time, so the close button only slides in after
        // the HUD has left.
        yield return new WaitForSeconds(0.2f);

        //SHOW THIS INTERFACE
        iTween.MoveTo(containerClose, iTween.Hash("x", 0, "easeType", "linear", "islocal", true, "time", 0.2f));
        // The GC container only appears when GP.authenticated is true; otherwise it stays where it
        // was.
        if (GP.authenticated)
            iTween.MoveTo(containerGC, iTween.Hash("x", 0, "easeType", "linear", "islocal", true, "time", 0.2f));
        shopOpen = true;
    }

    /// <summary>
    /// Opens the score panel: it sets inscreenName to "score", locks scrolling, hides the HUD, then
    /// shows the close button and, when signed in, the GC container. openShop("social") calls this
    /// once the social tutorial has been seen.
    /// </summary>
    public new virtual System.Collections.IEnumerator openClassement() 
    {
        GameObject.Find("FACEBOOK").SendMessage("launchFacebook", false);
        inscreenName = "score";
        enableScroll(false);
        //HIDE OTHER INTERFACE
        iTween.MoveTo(blocDistance, iTween.Hash("y", -0.2f, "easeType", "linear", "time", 0.2f));
        iTween.MoveTo(containerAchievement, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f));
        iTween.MoveTo(btHome.transform.parent.gameObject, iTween.Hash("x", -0.2f, "easeType", "linear", "time", 0.2f));
        iTween.MoveTo(btRampe.transform.parent.gameObject, iTween.Hash("x", -0.2f, "easeType", "linear", "time", 0.2f));
        yield return new WaitForSeconds(0.2f);

        //SHOW THIS INTERFACE
        iTween.MoveTo(containerClose, iTween.Hash("x", 0, "easeType", "linear", "islocal", true, "time", 0.2f));
        if (GP.authenticated)
            iTween.MoveTo(containerGC, iTween.Hash("x", 0, "easeType", "linear", "islocal", true, "time", 0.2f));
        shopOpen = true;
    }

    /// <summary>
    /// Mirrors openShopDiamond for the coin shop, spawning "goldMoney" named "coinShop" and
    /// lighting plusMoney. It also advances the tutorial: when tutoOneShot is "diamond1" and
    /// inTutorial is set, tutorialDiamond2 starts after the shop is shown.
    /// </summary>
    public new virtual System.Collections.IEnumerator openShopCoin()
    {
        playSound(11);
        plusDiamant.texture = plusOff;
		if (inscreenName == "achievement")
		{
			iTween.MoveTo(containerClose, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f));
			iTween.MoveTo(containerGC, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f));
			iTween.MoveTo(containerAchievement, iTween.Hash("x", -0.014f, "easeType", "linear", "islocal", true, "time", 0.2f));
			UnityEngine.Object.Destroy(GameObject.Find("achievement"));
			inscreenName = "coinShop";
            yield return new WaitForEndOfFrame();
		}
		else if (inscreenName == "score")
		{
			iTween.MoveTo(containerClose, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f));
			iTween.MoveTo(containerGC, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f));
			iTween.MoveTo(containerAchievement, iTween.Hash("x", -0.014f, "easeType", "linear", "islocal", true, "time", 0.2f));
        	GameObject.Find("FACEBOOK").SendMessage("launchFacebook", true);
			inscreenName = "coinShop";
            yield return new WaitForEndOfFrame();
		}
        else
        {
            inscreenName = "coinShop";
        }
        iTween.MoveTo(blocDistance, iTween.Hash("y", -0.2f, "easeType", "linear", "time", 0.2f));
        iTween.MoveTo(blockNav, iTween.Hash("x", -0.2f, "easeType", "linear", "time", 0.2f));
        iTween.MoveTo(btHome.transform.parent.gameObject, iTween.Hash("x", -0.2f, "easeType", "linear", "time", 0.2f));
        iTween.MoveTo(btRampe.transform.parent.gameObject, iTween.Hash("x", -0.2f, "easeType", "linear", "time", 0.2f));
        if (!shopOpen)
        {
            shop = Instantiate((GameObject)Resources.Load("Prefabs/UI/goldMoney", typeof(GameObject)), new Vector3(0.45f, 0.52f, 0), Quaternion.identity);
            shop.name = "coinShop";
            shopOpen = true;
        }
        else
        {
			UnityEngine.Object.Destroy(this.shop);
            yield return new WaitForEndOfFrame();
            shop = Instantiate((GameObject)Resources.Load("Prefabs/UI/goldMoney", typeof(GameObject)), new Vector3(0.45f, 0.52f, 0), Quaternion.identity);
            shop.name = "coinShop";
            shopOpen = true;
        }
        plusMoney.texture = plusOn;
        if (tutoOneShot == "diamond1" && inTutorial)
            StartCoroutine(tutorialDiamond2());
    }

    /// <summary>
    /// Opens a shop or special feature chosen by type. Stuff categories (boolStuff true) abort if
    /// nothing was bought in them. Special types (memory, mammuth, social, social2, news, goodies,
    /// casino, challenge, igloolab) run their own action and exit. Any other type, such as "rampe"
    /// or a stuff category, hides the HUD and spawns obShop with all four arguments.
    /// </summary>
    public new virtual System.Collections.IEnumerator openShop(string type, string type2, bool boolStuff, string shopContent)
    {
		if (inscreenName == "achievement")
		{
			iTween.MoveTo(containerClose, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f));
			iTween.MoveTo(containerGC, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f));
			iTween.MoveTo(containerAchievement, iTween.Hash("x", -0.014f, "easeType", "linear", "islocal", true, "time", 0.2f));
			UnityEngine.Object.Destroy(GameObject.Find("achievement"));
			inscreenName = "shop";
			yield return new WaitForEndOfFrame();
		}
		else if (inscreenName == "score")
		{
			iTween.MoveTo(containerClose, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f));
			iTween.MoveTo(containerGC, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f));
			iTween.MoveTo(containerAchievement, iTween.Hash("x", -0.014f, "easeType", "linear", "islocal", true, "time", 0.2f));
        	GameObject.Find("FACEBOOK").SendMessage("launchFacebook", true);
			inscreenName = "shop";
			yield return new WaitForEndOfFrame();
		}
        else
        {
            inscreenName = "shop";
        }
        // The category check runs after inscreenName is already "shop" and any achievement or
        // score panel has been removed. An abort therefore leaves that state set and only clears
        // shopOpen.
        if (boolStuff)
		{
			if (type == "planeurs")
			{
				string strPlaneursBought = PlayerPrefs.GetString("planeursBought");
				// An empty "...Bought" string means nothing owned in the category, so no shop
				// opens. Otherwise the matching slot is highlighted: planeurs 0, puppets 1, luges
				// 2, bonus 3, boosts 4, the same indexes as slot0 to slot4 in buttonAnimation.
				if (strPlaneursBought.Length < 1)
				{
					shopOpen = false;
					yield break;
				}
				selectStuff(0, false);
			}
			else if (type == "luges")
			{
				string strLugesBought = PlayerPrefs.GetString("lugesBought");
				if (strLugesBought.Length < 1)
				{
					shopOpen = false;
					yield break;
				}
				selectStuff(2, false);
			}
			else if (type == "puppets")
			{
				string strPuppetsBought = PlayerPrefs.GetString("puppetsBought");
				if (strPuppetsBought.Length < 1)
				{
					shopOpen = false;
					yield break;
				}
				selectStuff(1, false);
			}
			else if (type == "bonus")
			{
				string strBonusBought = PlayerPrefs.GetString("bonusBought");
				if (strBonusBought.Length < 1)
				{
					shopOpen = false;
					yield break;
				}
				selectStuff(3, false);
			}
			else if (type == "boosts")
			{
				string strBoostsBought = PlayerPrefs.GetString("boostsBought");
				if (strBoostsBought.Length < 1)
				{
					shopOpen = false;
					yield break;
				}
				selectStuff(4, false);
			}
		}
			
		// This lookup runs for every type that reaches this point, including ones that never use
		// scTime. A "timeManager" object with that component must exist in the scene, or
		// GetComponent on the null result throws.
		timeManager scTime = (timeManager)GameObject.Find("timeManager").GetComponent(typeof(timeManager));

        //SPECIAL SHOP
		if (type == "memory") 
		{
            // PlayerPrefs.GetInt returns 0 for a missing key, so the first visit runs the tutorial
            // and stores 1. Later visits go straight to the feature.
            if (PlayerPrefs.GetInt("tutoMinigame") == 0)
            {
                StartCoroutine(tutorialMinigame());
                PlayerPrefs.SetInt("tutoMinigame", 1);
            }
            else
            {
				// The memory, mammuth and casino branches follow one pattern: record a date under
				// their own key, queue a notification with their paramManager delay and text key,
				// then fade to their scene.
				StartCoroutine(scTime.updateObjectDate("memoryDay"));
				prepareNotification(paramManager.timerShovelDelay, "localization_428");
				fade.SendMessage("fadeIn", "memory");
            }
            yield break;
		}
        else if (type == "mammuth")
        {
			StartCoroutine(scTime.updateObjectDate("mammuthDay"));
			prepareNotification(paramManager.timerPickaxeDelay, "localization_429");
			fade.SendMessage("fadeIn", "pickaxe");
            yield break;
        }
        else if (type == "social")
        {
            // The social branch shows its tutorial once, then opens the score panel on later
            // visits.
            if (PlayerPrefs.GetInt("tutoSocial") == 0)
            {
                StartCoroutine(tutorialSocial());
                PlayerPrefs.SetInt("tutoSocial", 1);
            }
            else
                StartCoroutine(openClassement());
            yield break;
        }
		else if (type == "social2") 
		{
			// social2 always opens the score panel directly, with no tutorial check.
			StartCoroutine(openClassement2());
			yield break;
		}
        else if (type == "news")
        {
            // news, goodies and igloolab only play a sound and show a popup, leaving shop and the
            // HUD untouched.
            playSound(3);
            setPopup("news");
            yield break;
        }
        else if (type == "goodies")
        {
            playSound(3);
            setPopup("goodies");
            yield break;
        }
		else if (type == "casino")
		{
			StartCoroutine(scTime.updateObjectDate("casinoDay"));
			prepareNotification(paramManager.timerCasinoDelay, "localization_455");
			fade.SendMessage("fadeIn", "jackpot");
            yield break;
		}
        else if (type == "challenge")
        {
            // challenge plays its sound before the tutorial check, so both the first and later
            // visits hear it.
            playSound(4);
            if (PlayerPrefs.GetInt("tutoChallenge") == 0)
            {
                StartCoroutine(tutorialChallenge1());
                PlayerPrefs.SetInt("tutoChallenge", 1);
            }
            else 
                setPopup("challenge");
            yield break;
        }
        else if (type == "igloolab")
        {
            playSound(3);
            setPopup("igloo");
            yield break;
        }
        // Only generic shops reach here, so only they hide the HUD.
        iTween.MoveTo(blocDistance, iTween.Hash("y", -0.2f, "easeType", "linear", "time", 0.2f));
        iTween.MoveTo(blockNav, iTween.Hash("x", -0.2f, "easeType", "linear", "time", 0.2f));
        iTween.MoveTo(btHome.transform.parent.gameObject, iTween.Hash("x", -0.2f, "easeType", "linear", "time", 0.2f));
        iTween.MoveTo(btRampe.transform.parent.gameObject, iTween.Hash("x", -0.2f, "easeType", "linear", "time", 0.2f));
		UnityScript.Lang.Array tempAr;
        if (!shopOpen)
        {
			// obShop is spawned at the origin and receives initShop with a UnityScript Array of
			// type, type2, boolStuff and shopContent in that order. The receiver must read them in
			// this order.
			shop = Instantiate(obShop, Vector3.zero, Quaternion.identity);
			shop.name = "shop";
			tempAr = new UnityScript.Lang.Array(new object[] { type, type2, boolStuff, shopContent });
			shop.SendMessage("initShop", tempAr);
            shopOpen = true;
        }
        else
        {
			// Unlike the currency shops, there is no frame wait between Destroy and Instantiate,
			// so the old and new "shop" objects exist together until the frame ends.
			UnityEngine.Object.Destroy(this.shop);
			shop = Instantiate(obShop, Vector3.zero, Quaternion.identity);
			shop.name = "shop";
			tempAr = new UnityScript.Lang.Array(new object[] { type, type2, boolStuff, shopContent });
			shop.SendMessage("initShop", tempAr);
            shopOpen = true;
        }
        playSound(0);
    }

    /// <summary>
    /// Closes a generic shop: it clears the slot highlight, hides containerClose and resets
    /// containerAchievement at once (time 0), restores the HUD over 0.2 seconds, resets the shared
    /// flags and destroys shop. The ramp button only returns when "hotspot_ramps" is 1.
    /// </summary>
    public new virtual void closeShop()
    {
        selectStuff(0, true);
        shopOpen = false;
        playSound(1);
        iTween.MoveTo(containerClose, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0));
        iTween.MoveTo(containerAchievement, iTween.Hash("x", -0.014f, "easeType", "linear", "islocal", true, "time", 0));
        iTween.MoveTo(blocDistance, iTween.Hash("y", 0, "easeType", "linear", "time", 0.2f));
        iTween.MoveTo(blockNav, iTween.Hash("x", 0, "easeType", "linear", "time", 0.2f));
        iTween.MoveTo(btHome.transform.parent.gameObject, iTween.Hash("x", 0, "easeType", "linear", "time", 0.2f));
        if (PlayerPrefs.GetInt("hotspot_ramps") == 1)
            iTween.MoveTo(btRampe.transform.parent.gameObject, iTween.Hash("x", 0, "easeType", "linear", "time", 0.2f));
        inscreenName = string.Empty;
        inAnimation = false;
        scrollEnable = true;
        UnityEngine.Object.Destroy(this.shop);
    }

    /// <summary>
    /// Clears both notification text fields and deactivates the notifVideo object.
    /// </summary>
    public new virtual void hideNotificationVideo()
    {
        txtNotifVideo.text = string.Empty;
        txtOmbreNotifVideo.text = string.Empty;
        notifVideo.SetActive(false);
    }

    /// <summary>
    /// Like closeShop, but it also resets the diamond plus button, and it does not play a sound or
    /// clear the slot highlight.
    /// </summary>
    public new virtual void closeShopDiamond()
    {
        plusDiamant.texture = plusOff;
        shopOpen = false;
        iTween.MoveTo(containerClose, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0));
        iTween.MoveTo(containerAchievement, iTween.Hash("x", -0.014f, "easeType", "linear", "islocal", true, "time", 0));
        iTween.MoveTo(blocDistance, iTween.Hash("y", 0, "easeType", "linear", "time", 0.2f));
        iTween.MoveTo(blockNav, iTween.Hash("x", 0, "easeType", "linear", "time", 0.2f));
        iTween.MoveTo(btHome.transform.parent.gameObject, iTween.Hash("x", 0, "easeType", "linear", "time", 0.2f));
        if (PlayerPrefs.GetInt("hotspot_ramps") == 1)
            iTween.MoveTo(btRampe.transform.parent.gameObject, iTween.Hash("x", 0, "easeType", "linear", "time", 0.2f));
        inscreenName = string.Empty;
        inAnimation = false;
        scrollEnable = true;
        UnityEngine.Object.Destroy(this.shop);       
    }

    /// <summary>
    /// Like closeShopDiamond, but it resets the coin plus button.
    /// </summary>
    public new virtual void closeShopCoin()
    {
        plusMoney.texture = plusOff;
        shopOpen = false;
        iTween.MoveTo(containerClose, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0));
        iTween.MoveTo(containerAchievement, iTween.Hash("x", -0.014f, "easeType", "linear", "islocal", true, "time", 0));
        iTween.MoveTo(blocDistance, iTween.Hash("y", 0, "easeType", "linear", "time", 0.2f));
        iTween.MoveTo(blockNav, iTween.Hash("x", 0, "easeType", "linear", "time", 0.2f));
        iTween.MoveTo(btHome.transform.parent.gameObject, iTween.Hash("x", 0, "easeType", "linear", "time", 0.2f));
        if (PlayerPrefs.GetInt("hotspot_ramps") == 1)
            iTween.MoveTo(btRampe.transform.parent.gameObject, iTween.Hash("x", 0, "easeType", "linear", "time", 0.2f));
        inscreenName = string.Empty;
        inAnimation = false;
        scrollEnable = true;
        UnityEngine.Object.Destroy(this.shop);
    }

    /// <summary>
    /// Handles a button press. It sets inAnimation, scales ob to 1.3 times its width and 1.2 times
    /// its height over 0.15 seconds, then stops the tween and restores the saved scale, so repeated
    /// presses never compound. For example, a scale of (1,1,1) grows toward (1.3,1.2,1) and snaps
    /// back. It then branches on ob.name. btPlay and btHome leave inAnimation true while their
    /// scene fades, and a name matching no branch also leaves it true.
    /// </summary>
    public new virtual System.Collections.IEnumerator buttonAnimation(GameObject ob)
    {
        // The scale is saved before the tween, because ob.transform.localScale changes while the
        // tween runs.
        Vector3 obScale = ob.transform.localScale;
        inAnimation = true;
        iTween.ScaleTo(ob, iTween.Hash("x", ob.transform.localScale.x * 1.3f, "y", ob.transform.localScale.y * 1.2f, "easeType", "linear", "time", 0.15f));
        yield return new WaitForSeconds(0.15f);
        iTween.Stop(ob);
        ob.transform.localScale = obScale;
        string reason = ob.name;
        // For btClose, the achievement and score cases wait 0.2 seconds for the close and GC
        // containers to leave before sliding containerAchievement back and closing the panel. With
        // any other panel, only the slot highlight is cleared.
        if (reason == "btClose")
        {
		if (inscreenName == "achievement")
		{
			iTween.MoveTo(containerClose, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f));
			iTween.MoveTo(containerGC, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f));
			playSound(1);
			yield return new WaitForSeconds(0.2f);
			iTween.MoveTo(containerAchievement, iTween.Hash("x", -0.014f, "easeType", "linear", "islocal", true, "time", 0.2f));
            closeAchievement();
		}
		else if (inscreenName == "score")
		{
			iTween.MoveTo(containerClose, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f));
			iTween.MoveTo(containerGC, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f));
			yield return new WaitForSeconds(0.2f);
			iTween.MoveTo(containerAchievement, iTween.Hash("x", -0.014f, "easeType", "linear", "islocal", true, "time", 0.2f));
            closeClassement();
		}

        //DESELECT SHOP ITEM
        selectStuff(0, true);
            inAnimation = false;
        }
        else if (reason == "btGamecenter")
        {
            if (inscreenName == "achievement")
                GameObject.Find("googlePlay").SendMessage("showAchievementGoogle");
            else if (inscreenName == "score")
                GameObject.Find("googlePlay").SendMessage("showLeaderboardGoogle", "LEADERBOARD_ID");
            inAnimation = false;
        }
        else if (reason == "btPlay")
        {
            playSound(8);
            // The analytics event and the optional launchFacebook message are sent before the fade
            // to "Game" starts.
            GameObject.Find("unityAnalytics").SendMessage("customEvent", "click_on_play");
            if (inscreenName == "score")
                GameObject.Find("FACEBOOK").SendMessage("launchFacebook", true);
            fade.SendMessage("fadeIn", "Game");
        }
        else if (reason == "btHome")
        {
            playSound(6);
            fade.SendMessage("fadeIn", "intro");
        }
        else if (reason == "btClassement")
        {
            // btClassement only clears inAnimation here.
            inAnimation = false;
        }
        else if (reason == "btRampe")
        {
            // "rampe" matches no category or special type in openShop, so it opens the generic
            // obShop panel.
            StartCoroutine(openShop("rampe", "rampe", false, "rampe"));
            inAnimation = false;
        }
        else if (reason == "btAchievement")
        {
			// The achievement panel is spawned with the name "achievement", which the three shop
			// openers look up to destroy it. It then uses the same hide, wait 0.2 seconds, show
			// sequence as openClassement.
			GameObject.Find("achievementManager").SendMessage("getAllMissions");
            selectStuff(0, true);
			enableScroll(false);
            playSound(7);
            inscreenName = "achievement";
            GameObject achievement = Instantiate((GameObject)Resources.Load("Prefabs/UI/achievement", typeof(GameObject)), Vector3.zero, Quaternion.identity);
            achievement.name = "achievement";
                //HIDE OTHER INTERFACE
            iTween.MoveTo(blocDistance, iTween.Hash("y", -0.2f, "easeType", "linear", "time", 0.2f));
            iTween.MoveTo(containerAchievement, iTween.Hash("x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f));
            iTween.MoveTo(btHome.transform.parent.gameObject, iTween.Hash("x", -0.2f, "easeType", "linear", "time", 0.2f));
            iTween.MoveTo(btRampe.transform.parent.gameObject, iTween.Hash("x", -0.2f, "easeType", "linear", "time", 0.2f));
            yield return new WaitForSeconds(0.2f);

                //SHOW THIS INTERFACE
            iTween.MoveTo(containerClose, iTween.Hash("x", 0, "easeType", "linear", "islocal", true, "time", 0.2f));
            if (GP.authenticated)
                iTween.MoveTo(containerGC, iTween.Hash("x", 0, "easeType", "linear", "islocal", true, "time", 0.2f));
            inAnimation = false;
        }
        else if (reason == "slot0")
        {
            // Each slot starts openShop with its category name in all three string arguments and
            // boolStuff true, so openShop checks ownership and highlights that slot.
            StartCoroutine(openShop("planeurs", "planeurs", true, "planeurs"));
            inAnimation = false;
        }
        else if (reason == "slot1")
        {
            StartCoroutine(openShop("puppets", "puppets", true, "puppets"));
            inAnimation = false;
        }
        else if (reason == "slot2")
        {
            StartCoroutine(openShop("luges", "luges", true, "luges"));
            inAnimation = false;
        }
        else if (reason == "slot3")
        {
            StartCoroutine(openShop("bonus", "bonus", true, "bonus"));
            inAnimation = false;
        }
        else if (reason == "slot4")
        {
            StartCoroutine(openShop("boosts", "boosts", true, "boosts"));
            inAnimation = false;
        }
        else if (reason == "shortcut0")
        {
            // Each shortcut waits for moveCamTo to finish before playing the sound and clearing
            // inAnimation, so no other press is handled mid-move.
            yield return StartCoroutine(moveCamTo(new Vector2(2.357f, 1.24f)));
            playSound(5);
            inAnimation = false;
        }   
        else if (reason == "shortcut1")
        {
            yield return StartCoroutine(moveCamTo(new Vector2(9.45f, 1.96f)));
            playSound(5);
            inAnimation = false;
        }
        else if (reason == "shortcut2")
        {
            yield return StartCoroutine(moveCamTo(new Vector2(6.89f, 6.6f)));
            playSound(5);
            inAnimation = false;
        }
        else if (reason == "shortcut3")
        {
            yield return StartCoroutine(moveCamTo(new Vector2(15.737f, 3.68f)));
            playSound(5);
            inAnimation = false;
        }
        else if (reason == "DISTANCE")
        {
            // The camera target uses the pingu's world x and z, the same mapping followPingu uses.
            // After a finished game, the score panel then opens through openShop("social2").
            yield return StartCoroutine(moveCamTo(new Vector2(pingu.transform.position.x, pingu.transform.position.z)));
            playSound(5);
			if (gameFinish)
				StartCoroutine(openShop("social2", "social2", false, "social2"));
            inAnimation = false;
        }
        else if (reason == "btPlusDiamond")
        {
            StartCoroutine(openShopDiamond());
            inAnimation = false;
        }
        else if (reason == "btPlus")
        {
            StartCoroutine(openShopCoin());
            inAnimation = false;
        }
    }

    /// <summary>
    /// Resets every category slot to unselectedStuff, then highlights slot id unless deselect is
    /// true. id must lie between 0 and listCategorieStuff.Length minus 1 when deselect is false.
    /// For example, selectStuff(2, false) lights slot 2 only, and selectStuff(0, true) lights none.
    /// </summary>
    public new virtual void selectStuff(int id, bool deselect)
    {
        for (int i = 0; i < listCategorieStuff.Length; i++)
            listCategorieStuff[i].GetComponent<GUITexture>().texture = unselectedStuff;
        if (!deselect)
            listCategorieStuff[id].GetComponent<GUITexture>().texture = selectedStuff;
    }

    /// <summary>
    /// Places this object on the pingu: local x takes the pingu's world x and local y takes its
    /// world z, so the map plane's y follows world depth. Each axis is a separate read, modify and
    /// write because localPosition returns a copy. The result is then stored in lissageMap.
    /// </summary>
    public new virtual void followPingu()
    {
        float xPos = pingu.transform.position.x;
        Vector3 localPosition = transform.localPosition;
        localPosition.x = xPos;
        transform.localPosition = localPosition;
        float zPos = pingu.transform.position.z;
        Vector3 localPosition2 = transform.localPosition;
        localPosition2.y = zPos;
        transform.localPosition = localPosition2;
        lissageMap = transform.localPosition;
    }
}
