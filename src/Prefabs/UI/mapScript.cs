/*
 * Runs the map screen's coroutines: the daily gift popup, Facebook user balloons, and the moves
 * into the shop, ranking and achievement screens. Start checks whether the gift is due and runs
 * dailyGift, which shows a popup with a random money amount. Start then polls giftAnimation each
 * frame until dailyGiftEnd credits randMoneyGift, removes the popup and clears the flag. The
 * screen transitions share inscreenName and shopOpen and slide the same containers with iTween, so
 * the current screen name decides which panels are moved back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class mapScript : MonoBehaviour
{
    public virtual IEnumerator Start(bool skip)
    {
        // With skip set the coroutine ends at once, so neither the gift nor the closing video
        // message runs.
        if (skip)
        {
            yield break;
        }
        // The gift is considered only when no screen name is set and playFirstTime is positive.
        if ((inscreenName == String.Empty)
            && (PlayerPrefs.GetInt("playFirstTime") > 0))
        {
            bool showGift = default(bool);
            // offlineDelay is the interval required between gifts; physicalDelay is what
            // timeManager reports as elapsed for the "dailyGift" key.
            float offlineDelay = paramManager.timerParentGiftDelay;
            float physicalDelay = default(float);
            timeManager tmpManager = (timeManager)GameObject.Find("timeManager").GetComponent(typeof(timeManager));
            string existVar = PlayerPrefs.GetString("dailyGift");
            // A stored value longer than three characters counts as an existing date; shorter or
            // empty means no record, and the gift is given without a timer check.
            if (existVar.Length > 3)
            {
                physicalDelay = tmpManager.checkInterval("dailyGift");
                print("timer gift = " + physicalDelay);
                // Example: with a required delay of 100 and a measured 120 the gift runs; at 80 it
                // is skipped and showGift stays false, so no notification is scheduled.
                if (physicalDelay >= offlineDelay)
                {
                    // The date update is started but not awaited, so it proceeds alongside the
                    // gift animation.
                    StartCoroutine(tmpManager.updateObjectDate("dailyGift"));
                    yield return StartCoroutine(dailyGift());
                    // Holds Start until giftAnimation is false, which dailyGiftEnd sets as its
                    // final step.
                    while (giftAnimation == true)
                    {
                        yield return null;
                    }
                    showGift = true;
                }
            }
            else
            {
                StartCoroutine(tmpManager.updateObjectDate("dailyGift"));
                yield return StartCoroutine(dailyGift());
                while (true == giftAnimation)
                {
                    yield return null;
                }
                showGift = true;
            }
            if (showGift)
            {
                // Schedules the next reminder using the same delay that gates the gift, with a
                // localization key for its text.
                prepareNotification(paramManager.timerParentGiftDelay, 
                    "localization_427");
            }
        }
        // Runs on every call that was not skipped, whether or not a gift was shown, and passes
        // this game object.
        GameObject.Find("fyberPlugin").SendMessage("haveVideoForMap", 
            (object)(gameObject));
    }
    
    /// <summary>
    /// Opens the envelope and shows the popup with the rolled amount; the money is credited later,
    /// in dailyGiftEnd.
    /// </summary>
    public virtual IEnumerator dailyGift()
    {
        // inAnimation stays true until dailyGiftEnd resets it.
        inAnimation = true;
        playSound(13);
        // Every child of enveloppe must carry a GUITexture, since each one is given the opened
        // texture.
        foreach (Transform v in enveloppe.transform)
        {
            GUITexture guiTexture = ((GUITexture)((Component)v).GetComponent<GUITexture>());
            guiTexture.texture = ((Texture)enveloppeOpened);
        }
        yield return new WaitForSeconds(0.7f);
        iTween.ScaleTo(enveloppe, iTween.Hash(new object[] { "x", 0, "y", 0, "easeType", "easeOutSine", "time", 0.5f }));
        // Created off to the side and then placed at y -0.5, below the visible GUI area, so the
        // later move to y 0.5 brings it up with a bounce.
        GameObject popupGift = UnityEngine.Object.Instantiate((GameObject)Resources.Load("Prefabs/UI/monAndDad", typeof(GameObject)), new Vector3((float)100, (float)100, (float)0), Quaternion.identity);
        popupGift.name = "popupGift";
        popupGift.transform.position = new Vector3(0.5f, -0.5f, (float)0);
        int cumule = PlayerPrefs.GetInt("cumuleDistance");
        int multiplier = default(int);
        // Multiplier by total distance: under 5000 gives 1, 5000 to 49999 gives 2, and 50000 or
        // more gives 3.
        if ((cumule < 5000))
        {
            multiplier = 1;
        }
        else
        {
            if ((cumule >= 5000)
                && (cumule < 50000))
            {
                multiplier = 2;
            }
            else
            {
                multiplier = 3;
            }
        }
        // The roll is scaled before the int cast, so a fractional result is truncated; for example
        // 15.7 times 2 becomes 31.
        randMoneyGift = (int)(UnityEngine.Random.Range(paramManager.dailygiftMin, 
                    paramManager.dailygiftMax) * multiplier);
        foreach (Transform item in popupGift.transform)
        {
            if ((item.name == "moneyTextGift"))
            {
                GUIText gUIText = ((GUIText)((Component)item).GetComponent<GUIText>());
                gUIText.text = ("+") + randMoneyGift;
                // Each child of moneyTextGift gets the same "+amount" text as its parent label.
                foreach (Transform item2 in item)
                {
                    GUIText gUIText2 = ((GUIText)((Component)item2).GetComponent<GUIText>());
                    gUIText2.text = ((GUIText)((Component)item).GetComponent<GUIText>()).text;
                }
            }
            else
            {
                if ((item.name == "title"))
                {
                    GUIText gUIText3 = ((GUIText)((Component)item).GetComponent<GUIText>());
                    gUIText3.text = paramManager.textGift;
                }
                else
                {
                    if ((item.name == "vignette_collect"))
                    {
                        foreach (Transform item3 in item)
                        {
                            GUIText gUIText4 = ((GUIText)((Component)item3).GetComponent<GUIText>());
                            gUIText4.text = achievManager.txtCollecter;
                        }
                    }
                }
            }
        }
        // GameObject.Find returns the first active object with this name, which is expected to be
        // the button inside the new popup.
        btCollectMonDad = GameObject.Find("btCollecteMomAndDad");
        iTween.MoveTo(popupGift, iTween.Hash(new object[] { "y", 0.5f, "easeType", "easeOutBounce", "time", 0.8f }));
        // The envelope is destroyed only after this wait, once its 0.5 second shrink has finished.
        yield return new WaitForSeconds((float)1);
        UnityEngine.GameObject.Destroy((UnityEngine.Object)(enveloppe));
    }
    
    /// <summary>
    /// Finishes the gift: hides the collect label, animates and credits the money, slides the popup
    /// away and releases the flags Start waits on.
    /// </summary>
    public virtual IEnumerator dailyGiftEnd()
    {
        inGift = false;
        // Depends on the name given in dailyGift; if the popup is missing, Find returns null and
        // the loop throws.
        GameObject popupGift = GameObject.Find("popupGift");
        foreach (Transform item in popupGift.transform)
        {
            if ((item.name == "vignette_collect"))
            {
                foreach (Transform item2 in item)
                {
                    GUIText gUIText = ((GUIText)((Component)item2).GetComponent<GUIText>());
                    gUIText.text = String.Empty;
                }
                GUITexture gUITexture = ((GUITexture)((Component)item).GetComponent<GUITexture>());
                gUITexture.enabled = false;
            }
        }
        // moneyAnimation runs alongside while setMoney credits the amount rolled in dailyGift.
        StartCoroutine(moneyAnimation(5, 
            GameObject.Find("moneyTextGift")));
        setMoney(randMoneyGift, true);
        yield return new WaitForSeconds(1.5f);
        // The popup moves to y 1.6, above the screen, in 0.4 seconds; the next wait matches that
        // time, so it is destroyed only once out of view.
        iTween.MoveTo(popupGift, iTween.Hash(new object[] { "y", 1.6f, "easeType", "linear", "time", 0.4f }));
        yield return new WaitForSeconds(0.4f);
        fadeUI.SendMessage("fadeOut");
        UnityEngine.GameObject.Destroy((UnityEngine.Object)(popupGift));
        inAnimation = false;
        // Cleared last so Start continues only after the popup is gone.
        giftAnimation = false;
    }
    
    /// <summary>
    /// Rebuilds containerBallon and, when Facebook reports a login, creates a balloon for each user
    /// that passes the filter.
    /// </summary>
    public virtual IEnumerator spawnBallon()
    {
        // Destroy takes effect at the end of the frame, so the code waits for that before making
        // the replacement container.
        if (ballonCreated)
        {
            UnityEngine.Object.Destroy((UnityEngine.Object)(containerBallon));
            yield return new WaitForEndOfFrame();
            containerBallon = new GameObject();
            containerBallon.name = "containerBallon";
            containerBallon.transform.position = Vector3.zero;
        }
        else
        {
            containerBallon = new GameObject();
            containerBallon.name = "containerBallon";
            containerBallon.transform.position = Vector3.zero;
        }
        if (scFacebook.logged)
        {
            arPhotoFacebook = scFacebook.arrayPictureFacebook;
            arPublicUserFacebook = scFacebook.listPublicFacebook;
            if ((arPhotoFacebook.length > 0))
            {
                for (int i = 0; (i < arPhotoFacebook.length); i++)
                {
                    // The user table is keyed by the index as a string, so entry i pairs with
                    // photo i; each entry holds an id at 0 and a friend flag at 1.
                    UnityScript.Lang.Array tmpUserId = (UnityScript.Lang.Array)arPublicUserFacebook[((i) + (string.Empty))];
                    int tmpMyId = ((int)RuntimeServices.UnboxInt32(tmpUserId[0]));
                    bool tmpFriend = ((bool)RuntimeServices.UnboxBoolean(tmpUserId[1]));
                    // Only ids from 2 to 1499999 with the flag false get a balloon; ids 1 and
                    // 1500000 are skipped.
                    if (((tmpMyId > 1) 
                                && ((tmpMyId < 1500000) 
                                && (tmpFriend == false))))
                    {
                        // placement builds the balloon from the id; the photo is set on the
                        // renderer of the "photo" child under "contentBallon".
                        GameObject ballon = placement(tmpMyId);
                        ballon.AddComponent(typeof(clickOnBallon));
                        foreach (Transform item in ballon.transform)
                        {
                            if ((item.name == "contentBallon"))
                            {
                                foreach (Transform item2 in item)
                                {
                                    if ((item2.name == "photo"))
                                    {
                                        Texture text = (Texture)arPhotoFacebook[i];
                                        item2.GetComponent<Renderer>().material.mainTexture = text;
                                    }
                                }
                            }
                        }
                    }
                }
                // Set whenever the photo list is not empty, even if no user passed the filter.
                ballonCreated = true;
            }
        }
    }
    
    /// <summary>
    /// Switches to the diamond shop; what is closed first depends on inscreenName.
    /// </summary>
    public virtual IEnumerator openShop()
    {
        playSound(11);
        plusMoney.texture = ((Texture)plusOff);
        // From achievement or score the close, game center and achievement containers slide back;
        // achievement also destroys its screen, while score sends launchFacebook with true.
        if ((inscreenName == "achievement"))
        {
            iTween.MoveTo(containerClose, iTween.Hash(new object[] { "x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f }));
            iTween.MoveTo(containerGC, iTween.Hash(new object[] { "x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f }));
            iTween.MoveTo(containerAchievement, iTween.Hash(new object[] { "x", -0.014f, "easeType", "linear", "islocal", true, "time", 0.2f }));
            UnityEngine.GameObject.Destroy(((UnityEngine.Object)(UnityEngine.GameObject.Find("achievement"))));
            inscreenName = "diamondShop";
            yield return new WaitForEndOfFrame();
        }
        else
        {
            if ((inscreenName == "score"))
            {
                iTween.MoveTo(containerClose, iTween.Hash(new object[] { "x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f }));
                iTween.MoveTo(containerGC, iTween.Hash(new object[] { "x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f }));
                iTween.MoveTo(containerAchievement, iTween.Hash(new object[] { "x", -0.014f, "easeType", "linear", "islocal", true, "time", 0.2f }));
                GameObject.Find("FACEBOOK").SendMessage("launchFacebook", true);
                inscreenName = "diamondShop";
                yield return new WaitForEndOfFrame();
            }
            else
            {
                inscreenName = "diamondShop";
            }
        }
        // These slides run from every source screen and move the distance block, navigation and
        // button parents off screen.
        iTween.MoveTo(blocDistance, iTween.Hash(new object[] { "y", -0.2f, "easeType", "linear", "time", 0.2f }));
        iTween.MoveTo(blockNav, iTween.Hash(new object[] { "x", -0.2f, "easeType", "linear", "time", 0.2f }));
        iTween.MoveTo(((GameObject)(((Component)(btHome.transform.parent)).gameObject)), iTween.Hash(new object[] { "x", -0.2f, "easeType", "linear", "time", 0.2f }));
        iTween.MoveTo(((GameObject)(((Component)(btRampe.transform.parent)).gameObject)), iTween.Hash(new object[] { "x", -0.2f, "easeType", "linear", "time", 0.2f }));
        // An open shop is destroyed and created again after a frame, so the field holds a fresh
        // instance rather than a second copy.
        if (!shopOpen)
        {
            shop = UnityEngine.Object.Instantiate((GameObject)Resources.Load("Prefabs/UI/realMoney", typeof(GameObject)), new Vector3(0.45f, 0.52f, (float)0), Quaternion.identity);
            shop.name = "diamondShop";
            shopOpen = true;
        }
        else
        {
            UnityEngine.Object.Destroy(((UnityEngine.Object)(shop)));
            yield return new WaitForEndOfFrame();
            shop = UnityEngine.Object.Instantiate((GameObject)Resources.Load("Prefabs/UI/realMoney", typeof(GameObject)), new Vector3(0.45f, 0.52f, (float)0), Quaternion.identity);
            shop.name = "diamondShop";
            shopOpen = true;
        }
        // The plus icons swap state: money off, diamond on.
        plusDiamant.texture = ((Texture)plusOn);
    }
    
    /// <summary>
    /// Shows the ranking screen: hides the distance block, achievements and navigation, waits for
    /// the 0.2 second slide, then brings in the close container and, if GP.authenticated, the game
    /// center container.
    /// </summary>
    public virtual IEnumerator openClassement()
    {
        // This message differs from openAchievement, which sends launchFacebook instead.
        UnityEngine.GameObject.Find("FACEBOOK").SendMessage("launchFacebookEnd", false);
        inscreenName = "score";
        enableScroll(false);
        iTween.MoveTo(blocDistance, iTween.Hash(new object[] { "y", -0.2f, "easeType", "linear", "time", 0.2f }));
        iTween.MoveTo(containerAchievement, iTween.Hash(new object[] { "x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f }));
        iTween.MoveTo(((GameObject)(((Component)(btHome.transform.parent)).gameObject)), iTween.Hash(new object[] { "x", -0.2f, "easeType", "linear", "time", 0.2f }));
        iTween.MoveTo(((GameObject)(((Component)(btRampe.transform.parent)).gameObject)), iTween.Hash(new object[] { "x", -0.2f, "easeType", "linear", "time", 0.2f }));
        yield return new WaitForSeconds(0.2f);
        iTween.MoveTo(containerClose, iTween.Hash(new object[] { "x", 0, "easeType", "linear", "islocal", true, "time", 0.2f }));
        if (GP.authenticated)
        {
            iTween.MoveTo(containerGC, iTween.Hash(new object[] { "x", 0, "easeType", "linear", "islocal", true, "time", 0.2f }));
        }
        // Setting shopOpen here means a following openShop takes its destroy-and-recreate branch.
        shopOpen = true;
    }
    
    /// <summary>
    /// Same sequence as openClassement, and it also sets inscreenName to "score"; only the Facebook
    /// message differs.
    /// </summary>
    public virtual IEnumerator openAchievement()
    {
        UnityEngine.GameObject.Find("FACEBOOK").SendMessage("launchFacebook", false);
        inscreenName = "score";
        enableScroll(false);
        iTween.MoveTo(blocDistance, iTween.Hash(new object[] { "y", -0.2f, "easeType", "linear", "time", 0.2f }));
        iTween.MoveTo(containerAchievement, iTween.Hash(new object[] { "x", -0.2f, "easeType", "linear", "islocal", true, "time", 0.2f }));
        iTween.MoveTo(((GameObject)(((Component)(btHome.transform.parent)).gameObject)), iTween.Hash(new object[] { "x", -0.2f, "easeType", "linear", "time", 0.2f }));
        iTween.MoveTo(((GameObject)(((Component)(btRampe.transform.parent)).gameObject)), iTween.Hash(new object[] { "x", -0.2f, "easeType", "linear", "time", 0.2f }));
        yield return new WaitForSeconds(0.2f);
        iTween.MoveTo(containerClose, iTween.Hash(new object[] { "x", 0, "easeType", "linear", "islocal", true, "time", 0.2f }));
        if (GP.authenticated)
        {
            iTween.MoveTo(containerGC, iTween.Hash(new object[] { "x", 0, "easeType", "linear", "islocal", true, "time", 0.2f }));
        }
        shopOpen = true;
    }
}
