/*
 * Runs the shop tutorial, the coin fly-to-bar effects and the map scene's startup.
 * tutorialShop(id) slides out and destroys any existing tutorial popup, then spawns a new one. It
 * highlights one shop element per step, fills the bubble text from hashTuto and advances
 * idTutorial, keeping inAnimation true throughout. moneyAnimation and moneyAnimationCoordinate
 * spawn coin prefabs that are sent toward the object named coinBarre. StartLayer waits for
 * paramManager.allLoaded, turns saved distances into a position along the current zone's path,
 * places the character and centers the map on it, then handles the daily gift, shop opening and
 * tutorial triggers.
 */
using UnityEngine;
using System;
using System.Collections;

public partial class mapScript : MonoBehaviour
{
    /// <summary>
    /// Steps 0 to 4 each have a case. Any other id still rebuilds the popup and increments
    /// idTutorial, but changes nothing else. idTutorial always goes up by one rather than being set
    /// from id.
    /// </summary>
    public virtual IEnumerator tutorialShop(int id)
    {
        PlayerPrefs.SetInt("reactiveTuto", 0);
        // Stays true until the final 0.8 s wait ends, covering the slide-out of the old popup, the
        // rebuild and the new popup's animation start.
        inAnimation = true;
        Transform t = null;
        Transform p = null;
        GameObject obToHighlight = null;

        popupTutorial = GameObject.Find("popupTutorial");
        // The Play button is dimmed to alpha 0.3 while the tutorial runs; nothing in this method
        // restores it.
        Color c = btPlay.GetComponent<GUITexture>().color;
        c.a = 0.3f;
        btPlay.GetComponent<GUITexture>().color = c;  
        if (popupTutorial)
        {
            // Each child named "pop" slides to y -0.4 over 0.3 s, and the loop waits out that time
            // before the whole popup is destroyed.
            foreach (Transform tt in popupTutorial.transform)
            {
                t = tt;
                if (t.name == "pop")
                {
                    iTween.MoveTo(t.gameObject, iTween.Hash("y", -0.4f, "easeType", "linear", "time", 0.3f));
                    yield return new WaitForSeconds(0.3f);
                }
            }
            Destroy(popupTutorial);
            btNextTuto = null;
        }
        // GUITexture and GUIText children use viewport coordinates, so 0.5, 0.5 is screen center.
        // The name is reset so the next call's GameObject.Find("popupTutorial") finds this
        // instance.
        popupTutorial = (GameObject)Instantiate(Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)), new Vector3(0.5f,0.5f,0), Quaternion.identity);
        popupTutorial.name = "popupTutorial";
        yield return new WaitForEndOfFrame();
        btNextTuto = GameObject.Find("btTuto");
        
        // Steps 1 and 2 move the next-step button to x 1000, far outside the 0 to 1 viewport
        // range, so the player must act on the highlighted item instead. Step 2 then points
        // btNextTuto at the buy button.
        if(id == 1 || id == 2)
        {
            btNextTuto.transform.position = new Vector3(1000,btNextTuto.transform.position.y,btNextTuto.transform.position.z);
        }

        if (id == 2)
            btNextTuto = GameObject.Find("btBuy");

        // Every case follows one pattern: adjust the highlight, animate "pop" toward a viewport
        // target, set texte_tuto from hashTuto keyed by the id as a string (id 3 gives key "3"),
        // and set or clear the bubble image.
        switch (id)
        {
            case 0:
                obToHighlight = GameObject.Find("onglet0");
                // Depth changes come in pairs across steps: the +15 here is undone by -15 in step
                // 1, step 1's +20 on shop items is undone in step 2, and step 2's +20 on btBuy is
                // undone in step 3.
                changeDepth(obToHighlight, 15);
                foreach (Transform tt in popupTutorial.transform)
                {
                    t = tt;
                    if (t.name == "pop")
                    {
                        StartCoroutine(popupTutoAnimation(t.gameObject,new Vector2(0.5f,0.2f)));
                        foreach (Transform tt2 in t)
                        {
                            p = tt2;
                            if (p.name == "texte_tuto")
                            {
                                p.GetComponent<GUIText>().text = (string)hashTuto[string.Empty + id];
                            }
                            else if (p.name == "bulle")
                            {
                                p.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("Images/UI/tuto_bubble/tuto_menu_02", typeof(Texture2D));
                            }
                        }
                    }
                }
            break;
            case 1:
                obToHighlight = GameObject.Find("onglet0");
                changeDepth(obToHighlight, -15);
                foreach (Transform tt in popupTutorial.transform)
                {
                    t = tt;
                    if (t.name == "pop")
                    {
                        StartCoroutine(popupTutoAnimation(t.gameObject, new Vector2(0.5f, 0.6f)));
                        foreach (Transform tt2 in t)
                        {
                            p = tt2;
                            if (p.name == "texte_tuto")
                            {
                                p.GetComponent<GUIText>().text = (string)hashTuto[string.Empty + id];
                            }
                            else if (p.name == "bulle")
                            {
                                p.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("Images/UI/tuto_bubble/tuto_menu_12", typeof(Texture2D));
                            }
                        }
                    }
                }
                // Raises the shop items above the tutorial overlay for this step only; step 2
                // lowers them by the same 20.
                shop.SendMessage("changeItemDepth", 20);
            break;
            case 2:
                shop.SendMessage("changeItemDepth", -20);
                obToHighlight = GameObject.Find("btBuy");
                foreach (Transform tt in popupTutorial.transform)
                {
                    t = tt;
                    if (t.name == "pop")
                    {
                        StartCoroutine(popupTutoAnimation(t.gameObject, new Vector2(0.35f, 0.2f)));
                        foreach (Transform tt2 in t)
                        {
                            p = tt2;
                            if (p.name == "texte_tuto")
                            {
                                p.GetComponent<GUIText>().text = (string)hashTuto[string.Empty + id];
                            }
                            else if (p.name == "bulle")
                            {
                                p.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("Images/UI/tuto_bubble/tuto_menu_09", typeof(Texture2D));
                            }
                        }
                    }
                }
                
                changeDepth(obToHighlight, 20);
                // The ping-pong loop makes btBuy pulse with no end; steps 3 and 4 stop it with
                // iTween.Stop before greying it.
                iTween.ColorTo(obToHighlight, iTween.Hash("r", 1, "g", 1, "b", 1, "easeType", "linear", "loopType", "pingPong", "time", 0.3f));
            break;
            case 3:
                obToHighlight = GameObject.Find("btBuy");
                iTween.Stop(obToHighlight);
                // Fades btBuy to half grey over 0.2 s once the pulse is stopped.
                iTween.ColorTo(obToHighlight, iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear", "time", 0.2f));
                changeDepth(obToHighlight, -20);
                foreach (Transform tt in popupTutorial.transform)
                {
                    t = tt;
                    if (t.name == "pop")
                    {
                        StartCoroutine(popupTutoAnimation(t.gameObject, new Vector2(0.5f, 0.2f)));
                        foreach (Transform tt2 in t)
                        {
                            p = tt2;
                            if (p.name == "texte_tuto")
                            {
                                p.GetComponent<GUIText>().text = (string)hashTuto[string.Empty + id];
                            }
                            else if (p.name == "bulle")
                            {
                                // A null texture leaves the bubble without an image for the last
                                // two steps.
                                p.GetComponent<GUITexture>().texture = null;
                            }
                        }
                    }
                }
                // Asks the shop to show its starter pack and sets money to 200 without the coin
                // animation.
                shop.SendMessage("offerStartPack");
                setMoneyNoAnimation(200);
            break;
            case 4:
                obToHighlight = GameObject.Find("btBuy");
                iTween.Stop(obToHighlight);
                iTween.ColorTo(obToHighlight, iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear", "time", 0.2f));
                // Step 4 moves btBuy back by setting its z to 2 instead of calling changeDepth.
                obToHighlight.transform.position = new Vector3(obToHighlight.transform.position.x, obToHighlight.transform.position.y,2);
                
                foreach (Transform tt in popupTutorial.transform)
                {
                    t = tt;
                    if (t.name == "pop")
                    {
                        StartCoroutine(popupTutoAnimation(t.gameObject, new Vector2(0.5f, 0.6f)));
                        foreach (Transform tt2 in t)
                        {
                            p = tt2;
                            if (p.name == "texte_tuto")
                            {
                                p.GetComponent<GUIText>().text = (string)hashTuto[string.Empty + id];
                            }
                            else if (p.name == "bulle")
                            {
                                p.GetComponent<GUITexture>().texture = null;
                            }
                        }
                    }
                }
            break;
        }

        // Keeps inAnimation true for 0.8 s after the popup animation starts, then releases it.
        yield return new WaitForSeconds(0.8f);
        idTutorial++;
        inAnimation = false;
    }

    /// <summary>
    /// Always spawns exactly five coins from pos, 0.05 s apart, then waits 1 s more, so a caller
    /// that yields on it resumes about 1.25 s later.
    /// </summary>
    public virtual IEnumerator moneyAnimationCoordinate(Vector3 pos){
        int i = 0;
        while(i < 5){
            GameObject o = (GameObject)Instantiate(Resources.Load("Prefabs/UI/coin2DShop", typeof(GameObject)), pos, Quaternion.identity);
            // Each coin gets the coin bar object as its launch target; the bar is looked up again
            // for every coin.
            o.SendMessage("launch",GameObject.Find("coinBarre"));                
            yield return new WaitForSeconds(0.05f);
            i++;
        }
        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// Spawns nb coins from ob's position with z forced to 60. For example, nb 10 takes 0.5 s to
    /// spawn plus a 1 s tail. With nb 0 or less, no coins spawn but the 1 s wait still runs.
    /// </summary>
    public virtual IEnumerator moneyAnimation(int nb, GameObject ob){
        Vector3 pos = ob.transform.position;
        pos.z = 60;
        int i = 0;
        while(i < nb){
            GameObject o = (GameObject)Instantiate(Resources.Load("Prefabs/UI/coin2DShop", typeof(GameObject)), pos, Quaternion.identity);
            o.SendMessage("launch",GameObject.Find("coinBarre"));                
            yield return new WaitForSeconds(0.05f);
            i++;
        }
        yield return new WaitForSeconds(1f);
    }
    
    public virtual void Main()
    {

    }

    /// <summary>
    /// Startup coroutine for the map. Its order matters: manager data must be loaded before
    /// distances are parsed, and distances must be settled before the character is placed or the
    /// gift and tutorial flows begin.
    /// </summary>
    IEnumerator StartLayer() // repeat of Start in Assets/Scripts/mapScript.cs, kept under another name
    {
        // Requests a video from the plugin object; the last line reports availability back to it
        // with this gameObject.
        GameObject.Find("fyberPlugin").SendMessage("getVideo");

        txtNotifVideo.text = string.Empty;
        txtOmbreNotifVideo.text = string.Empty;
        notifVideo.SetActive(false);

        string name = PlayerPrefs.GetString("challengeToDo");
        DateTime lastDate, nowDate;
        //vide l'achievement a chaque jour
        int nowDay = System.DateTime.Now.Day;
        int yesterday = PlayerPrefs.GetInt("challengeDay");
        // Clears the daily challenge only when the stored day differs from today, the challenge
        // name is longer than 4 characters, and that challenge's own PlayerPrefs value is still 0.
        // challengeDay is updated only inside this branch.
        if (nowDay != yesterday && name.Length > 4 && PlayerPrefs.GetInt(name) == 0)
        {
            PlayerPrefs.SetString("challengeToDo", string.Empty);
            PlayerPrefs.SetInt("challengeActif", 0);
            PlayerPrefs.SetInt("challengeDay", nowDay);
        }
        if (PlayerPrefs.GetInt("sound") > 0)
        {
            //*Audio*
            GameObject music = (GameObject)Instantiate(Resources.Load("Prefabs/musicMap", typeof(GameObject)), Vector3.zero, Quaternion.identity);
            music.name = "musicMap";
        }
        GameObject fb = GameObject.Find("FACEBOOK");
        scFacebook = (facebookAPI)fb.GetComponent(typeof(facebookAPI));

        setMoney(PlayerPrefs.GetInt("money"), true);
        setDiamond(PlayerPrefs.GetInt("diamond"), true);

        // Polls once per frame; everything below reads paramManager fields that are valid only
        // after allLoaded.
        while (!paramManager.allLoaded)
            yield return new WaitForEndOfFrame();

        // Read and cleared at once, so the shop-opening request near the end is honored only on
        // this entry.
        string fromHome = PlayerPrefs.GetString("initMenu");
        PlayerPrefs.SetString("initMenu", string.Empty);
        //liste des distance des zone de la map contenues dans le manager
        //et on la convertie en liste de float de distance de zone
        string sMapDist = paramManager.mapPathLength;
        // Splits the comma list and parses each entry into listDistance by index. For example,
        // "1000,2000" gives [0]=1000 and [1]=2000. listDistance must have a slot for every entry.
        UnityScript.Lang.Array ar = sMapDist.Split("," [0]);
        for (int i = 0; i < ar.length; i++)
        {
            string s = (string)ar[i];
            float f = UnityScript.Lang.UnityBuiltins.parseFloat(s);
            listDistance[i] = f;
        }

        unlockAllMap = PlayerPrefs.GetInt("cheatMode");

        hashMap = paramManager.hashMap;
        hashMapMoney = paramManager.hashMapMoney;

        allLoaded = true;

        string s2 = PlayerPrefs.GetString("stuff");
        // A stuff string shorter than 6 characters is replaced by ",,,,", which splits into five
        // empty entries.
        if (s2.Length < 6)
        {
            s2 = ",,,,";
        }
        arStuff = s2.Split("," [0]);
        setIconeStuff();

        //on recupere l'ancienne dist
        oldDist = PlayerPrefs.GetInt("cumuleOldDistance");
        myDist = PlayerPrefs.GetInt("cumuleDistance");

        if (oldDist < 15 && myDist >= 15)
            SCROLLOFF = true;

        txtDistance.text = arrangeNumber(oldDist + string.Empty) + " M";
        txtDistanceOmbre.text = txtDistance.text;
        txtDistance.text = arrangeNumber(myDist + string.Empty) + " M";
        txtDistanceOmbre.text = txtDistance.text;

        //si la dist venant du manager est egal ou inf a l'ancienne on change l'ancienne

        if (myDist < oldDist)
        {
            myDist = oldDist;
            PlayerPrefs.SetInt("cumuleDistance", myDist);
        }

        // Keeps the full total before the per-zone subtraction that may follow.
        myDistNoRectified = myDist;

        //save in last cumuleOldDistance so the animation is playing in Map
        PlayerPrefs.SetInt("cumuleOldDistance", myDist);
        currentLevel = PlayerPrefs.GetInt("currentSaveWorld");
        currentLevelAtStart = currentLevel;
        lastPositionOnMap = PlayerPrefs.GetFloat("lastPositionOnMap");

        // currentDistanceTotal first equals oldDist, then drops by each completed zone's length.
        // For example, with zones 1000 and 2000, level 1 and oldDist 1500, it becomes 500 into
        // zone 1.
        distanceToMake = myDist - oldDist;
        currentDistanceTotal = myDist - distanceToMake;

        if (currentLevel >= 1)
        {
            for (int i = 0; i < currentLevel; i++)
            {
                currentDistanceTotal -= listDistance[i];
            }
        }

        //on met les dist a 0 si l'ombre depasse la zone 8
        if (oldDist >= 1500000)
        {
            distanceToMake = 0;
            oldDist = 1500000;
            currentLevel = 8;
            percentMove = 1;
            txtDistance.text = arrangeNumber(myDist + string.Empty) + " M";
            txtDistanceOmbre.text = txtDistance.text;

            gameFinish = true;
        }

        // When there is no distance to animate, myDist is reduced to an offset within its zone and
        // the character is placed directly.
        if (distanceToMake <= 0)
        {
            if (currentLevel >= 1)
            {
                for (int i = 0; i < currentLevel; i++)
                {
                    myDist = (int)(myDist - listDistance[i]);
                }
            }
            noMove = true;

            if (!gameFinish)
                percentMove = 100.0f / listDistance[currentLevel] * currentDistanceTotal / 100.0f;

            // Path names are "path" followed by the level number, for example "path1".
            iTween.PutOnPath(pingu, iTweenPath.GetPath("path" + currentLevel), percentMove);
            //on centre la map sur pingu
            transform.localPosition = new Vector3(pingu.transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
            transform.localPosition = new Vector3(transform.localPosition.x, pingu.transform.localPosition.z, transform.localPosition.z);
        }
        else
        {
            percentMove = 100.0f / listDistance[currentLevel] * currentDistanceTotal / 100.0f;

            iTween.PutOnPath(pingu, iTweenPath.GetPath("path" + currentLevel), percentMove);

            //on centre la map sur pingu
            transform.localPosition = new Vector3(pingu.transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
            transform.localPosition = new Vector3(transform.localPosition.x, pingu.transform.localPosition.z, transform.localPosition.z);
            //on calcul le nbr d'incrementation pour l'animation de la map
            incSpeedMap = Mathf.Floor(distanceToMake / 150f);
            if (!(incSpeedMap >= 1))
                incSpeedMap = 1;
            else if (!(incSpeedMap <= 60))
                incSpeedMap = 60;
        }

        // The map's smoothing target starts at the centered position.
        lissageMap = transform.localPosition;

        //sauvegarde de la positino du curseur a chaque zone pour savoir pour devoiler la prochaine zone si il y en a une.
        if (myDistNoRectified > 0)
        {
            int cumul = 0;
            for (int i = 0; i < listDistance.Length; i++)
            {
                if (myDistNoRectified >= cumul)
                {
                    cumul = (int)(cumul + listDistance[i]);
                    if (cumul >= myDistNoRectified)
                    {
                        PlayerPrefs.SetInt("currentSaveWorld", i);
                        break;
                    }
                }
            }
        }

        // Each saver's scene scale is kept in saverSize0 to saverSize3 before it is shrunk to
        // zero.
        saverSize0 = saver0.transform.localScale;
        saverSize1 = saver1.transform.localScale;
        saverSize2 = saver2.transform.localScale;
        saverSize3 = saver3.transform.localScale;

        saver0.transform.localScale = new Vector3(0, 0, 0);
        saver1.transform.localScale = new Vector3(0, 0, 0);
        saver2.transform.localScale = new Vector3(0, 0, 0);
        saver3.transform.localScale = new Vector3(0, 0, 0);

        updatePin();

        StartCoroutine(addBallon());

        //on ajoute l'effet sur pingu si on a plus de magnet ou de jetpack
        addBonusEffect();

        //on regarde si on a du recupere la rampe
        //si oui on l'active
        activeBtRampe();

        //on active la petite notif de rep a un challenge
        updateAchievementNotification();

        fade = GameObject.Find("fade");

        // The gift flow is skipped on the very first visit, because playFirstTime is set to 1 only
        // below. An empty or short dailyGift date gives the gift at once and records the date.
        // Otherwise the gift is given only when the elapsed interval reaches timerParentGiftDelay.
        if (PlayerPrefs.GetInt("playFirstTime") > 0)
        {
            bool gift = false;

            float timerMax = paramManager.timerParentGiftDelay;
            float timer = 0;
            timeManager tm = (timeManager)GameObject.Find("timeManager").GetComponent(typeof(timeManager));
            string s3 = PlayerPrefs.GetString("dailyGift");

            if (s3.Length > 3)
            {
                timer = tm.checkInterval("dailyGift");
                print("timer gift = " + timer);
                if (timer >= timerMax)
                {

                    StartCoroutine(tm.updateObjectDate("dailyGift"));

                    // The analytics event is sent only on the timed path, not for the first gift.
                    GameObject.Find("unityAnalytics").SendMessage("customEvent", "daily_reward_displayed");
                    yield return StartCoroutine(dailyGift());

                    // Waits until the gift animation finishes before scheduling the next gift
                    // notification.
                    while (giftAnimation)
                        yield return new WaitForEndOfFrame();

                    gift = true;
                }
            }
            else
            {
                StartCoroutine(tm.updateObjectDate("dailyGift"));

                yield return StartCoroutine(dailyGift());

                while (giftAnimation)
                    yield return new WaitForEndOfFrame();

                gift = true;
            }

            // Schedules a local notification for when the next gift becomes available, using the
            // same delay.
            if (gift)
                prepareNotification(paramManager.timerParentGiftDelay, "localization_427");
        }
        if (PlayerPrefs.GetInt("playFirstTime") == 0)
            PlayerPrefs.SetInt("playFirstTime", 1);

        // The values come from the initMenu string read earlier: "shopTune" opens the coin shop
        // and "shopDiamond" opens the diamond shop.
        if (fromHome == "shopTune")
            StartCoroutine(openShopCoin());
        else if (fromHome == "shopDiamond")
            StartCoroutine(openShopDiamond());

        // Water layer 5 pulses its alpha toward 0.2 and back, 5 s each way.
        iTween.ColorTo(water5, iTween.Hash("a", 0.2f, "easeType", "linear", "loopType", "pingPong", "time", 5 ));
        //test tutorial
        if (PlayerPrefs.GetInt("distance_1") == 2 && PlayerPrefs.GetInt("tutoDiamond") < 1)
        {
            PlayerPrefs.SetInt("tutoDiamond", 1);
            StartCoroutine(tutorialDiamond1());
        }

        GameObject.Find("fyberPlugin").SendMessage("haveVideoForMap", gameObject);
    }
}
