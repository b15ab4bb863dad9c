/*
 * Drives the in-run mission and challenge panel. On start it shows a random tip and an intro
 * animation, fills the mission rows from achievementManager with progress read from PlayerPrefs,
 * and fills the two challenge rows when a challenge is active and not yet recorded as completed.
 * The panel then slides between a closed x (initPos) and x = 1 through buttonAnimation, which
 * OnGUI starts after a press and release over the same button; opening sets Time.timeScale to 0.
 * updateChallenge advances the two challenge gauges and the bubble state from an event array, and
 * setMission re-reads mission progress and pays rewards when called with true. The flags
 * inAnimation and itsOpen are shared by the input handler, buttonAnimation and close.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class missionSystem : MonoBehaviour
{
    /// <summary>
    /// Supplies dead, playSound, MoneyIncrementation and startAnimation, which are used below.
    /// </summary>
    public SpriteScript main;
   
    public GameObject btOpen;
    public GameObject btOpenChallenge;
    public Texture2D txChallengeDone;

    public GameObject blocMissions;
    public GameObject blocChallenge;

    public Texture2D imgOpen;
    public Texture2D imgClose;

    /// <summary>
    /// Mission rows and their gauge bars, indexed like the mission0, mission1, ... entries;
    /// setMission expects three rows.
    /// </summary>
    public GameObject[] blocs;
    public GameObject[] jauges;

    /// <summary>
    /// Rows and gauges for the two challenge parts: index 0 follows mission1 and index 1 follows
    /// mission2.
    /// </summary>
    public GameObject[] blocBarreChallenge;
    public GameObject[] jaugesChallenge;
    public GameObject missionText;

    public Texture2D imgNotDone;
    public Texture2D imgDone;
    public GameObject blocScale;
    public GameObject blocCentered;

    /// <summary>
    /// Set on mouse-down over the matching button and consumed on mouse-up, so a click needs both
    /// the press and the release over the same button.
    /// </summary>
    private bool onBtOpen = false;
    private bool onBtOpenChallenge = false;

    /// <summary>
    /// True while the panel is slid open; buttonAnimation reads it to choose between opening and
    /// closing.
    /// </summary>
    private bool itsOpen=false;

    /// <summary>
    /// Blocks button input while true. Start sets it and never clears it, so in this class only
    /// close and buttonAnimation reset it.
    /// </summary>
    private bool inAnimation=false;

    /// <summary>
    /// Closed x position of the panel, computed in Start after the intro.
    /// </summary>
    private float initPos;
    private Vector3 initPosCentered;

    private achievementManager achievManager;
    private parameterManager paramManager;

    private Hashtable hashMissions;
    private Hashtable hashChallenge;

    private GameObject obShopIG;
    /// <summary>
    /// The popup currently on screen, if any; setPopMission waits while it exists so popups appear
    /// one at a time.
    /// </summary>
    private GameObject popInfoOb;
    public GameObject popInfo;

    private GameObject tips;private string textTips="";

    public GameObject fadeIG;

    /// <summary>
    /// Count of rewarded missions, persisted under nbMissionDone and used for analytics milestones.
    /// </summary>
    private int nbMissionDone;

    private string screen;

    /// <summary>
    /// Challenge types copied from mission1 and mission2; while activeChallenge1 is empty,
    /// updateChallenge does nothing.
    /// </summary>
    private string activeChallenge1="";
    private string activeChallenge2="";
    /// <summary>
    /// Event counts for counted challenge types; threshold types ignore them.
    /// </summary>
    private float currentProgressChallenge1=0;
    private float currentProgressChallenge2 = 0;

    private bool challenge1Done = false;
    private bool challenge2Done = false;

    /// <summary>
    /// Set when no challenge is active or the active one is already recorded as completed; the
    /// challenge button then stays hidden.
    /// </summary>
    private bool noChallenge = false;
    /// <summary>
    /// Receives the challenge codeName once both parts are done.
    /// </summary>
    public string challengeDoneToValid = "";

    public GameObject bulleChallenge;
    public Texture2D texBulle;
    public GUIText texteBulle;
    public GUITexture bulle;
    /// <summary>
    /// Bubble state: 0 while no part is done, 1 after the first part completes, 2 after both
    /// complete.
    /// </summary>
    private int etatAnimationBulle = 0;

    public void Awake()
    {
        // The bubble stays invisible until animate is sent to it.
        bulleChallenge.transform.localScale = Vector3.zero;
    }

    // Use this for initialization
    public IEnumerator Start()
    {
        // Keeps both buttons inert during the intro sequence.
        inAnimation = true;

        nbMissionDone = PlayerPrefs.GetInt("nbMissionDone");

        paramManager = (parameterManager)GameObject.Find("parameterManager").GetComponent(typeof(parameterManager));

        Hashtable hashTips = paramManager.getShopData("tips");
        int lTips = hashTips.Count;
        // Below 1000 cumulative distance the last tip is excluded. Random.Range with int arguments
        // excludes its upper bound, so 5 tips give r in 0..3. Tip keys are the index as a string.
        if (PlayerPrefs.GetInt("cumuleDistance") < 1000) lTips--;

        int r = Random.Range(0, lTips);
       string selectedTips = (string)hashTips[r + ""];

        

        // The shop appears only when playFirstTime is positive; further down, Start waits until
        // that object is gone.
        if (PlayerPrefs.GetInt("playFirstTime") > 0)
            obShopIG = (GameObject)Instantiate(Resources.Load("Prefabs/UI/shopIG", typeof(GameObject)), new Vector3(0.46f, 0.495f, 0), Quaternion.identity);

        tips = (GameObject)Instantiate(Resources.Load("Prefabs/UI/tipsZone", typeof(GameObject)), new Vector3(0.5f, 0f, 0), Quaternion.identity);
        
        foreach(Transform t in tips.transform)
        {
            if(t.name == "tips")
            {
                t.GetComponent<GUIText>().text = selectedTips;
            }
        }
        Vector3 initPosBloc = transform.parent.gameObject.transform.position;

        initPosCentered = blocCentered.transform.position;
        Vector3 initPos2 = blocScale.transform.position;
        // blocScale starts at zero size and grows during the intro.
        blocScale.transform.localScale = Vector3.zero;

        GameObject obAchievManager = GameObject.Find("achievementManager");
        achievManager = (achievementManager)obAchievManager.GetComponent(typeof(achievementManager));

        achievManager.selectMission();
        setMission(false);

        btOpen.GetComponent<GUITexture>().enabled = false;
        btOpenChallenge.GetComponent<GUITexture>().enabled = false;

        // The block is centered for the intro and returns to its recorded position after the tips.
        blocCentered.transform.position = new Vector3(0.5f, 0.55f, blocCentered.transform.position.z);

        string challengeExist = PlayerPrefs.GetString("challengeToDo");
        // With no challenge string, or with challenges inactive, the block is hidden by moving it
        // 1000 units aside.
        if (challengeExist.Length < 2 || PlayerPrefs.GetInt("challengeActif")<1)
        {
            blocChallenge.transform.localPosition = new Vector3(1000, blocChallenge.transform.localPosition.y, blocChallenge.transform.localPosition.z);
            noChallenge = true;
        }
        else
        {
            hashChallenge = achievManager.getActiveChallenge();
            print("hashChallenge = " + hashChallenge["codeName"]);
            // A positive PlayerPrefs value under the codeName marks the challenge as completed.
            // The block is hidden, but its rows are still filled.
            if (PlayerPrefs.GetInt((string)hashChallenge["codeName"]) > 0)
            {
                blocChallenge.transform.localPosition = new Vector3(1000, blocChallenge.transform.localPosition.y, blocChallenge.transform.localPosition.z); 
                noChallenge = true;
            }
            setChallenge(false);
        }

        // Relies on Unity's overloaded null check, which treats a destroyed object as null.
        while (obShopIG != null)
            yield return null;
        
        iTween.MoveTo(tips, iTween.Hash("y", -0.2f, "easeType", "linear", "time", 0.3f));
        iTween.ScaleTo(blocScale, iTween.Hash("x", 1.5f, "y", 1.5f, "easeType", "easeOutBounce", "time", 0.8f));
        
        // The tips stay up for 2 s and are then removed; the block shrinks from 1.5 to 1 and moves
        // back over 0.5 s.
        yield return new WaitForSeconds(2);

        Destroy(tips);

        iTween.ScaleTo(blocScale, iTween.Hash("x", 1, "y", 1, "easeType", "easeOutSine", "time", 0.5f));
        iTween.MoveTo(blocCentered, iTween.Hash("x", initPosCentered.x, "y", initPosCentered.y, "easeType", "easeOutSine", "time", 0.5f));
        
        yield return new WaitForSeconds(0.5f);

        // Detached from its parent; from here on, the panel's own position is tweened directly.
        transform.parent = null;

        // Closed x: with a local scale of 1 this gives 1.295, compared with x = 1 when open.
        initPos = 1 + 0.295f * transform.localScale.x;

        Vector3 initScale= btOpen.transform.localScale;

        // The button pops in from three times its size back to the size recorded in initScale.
        btOpen.transform.localScale = new Vector3(btOpen.transform.localScale.x * 3, btOpen.transform.localScale.y * 3, btOpen.transform.localScale.z);

        btOpen.GetComponent<GUITexture>().enabled = true;

        iTween.ScaleTo(btOpen, iTween.Hash("x", initScale.x, "y", initScale.y, "easeType", "easeOutBounce", "time", 0.5f));

        if (!noChallenge)
        {

            yield return new WaitForSeconds(0.4f);

            btOpenChallenge.transform.localScale = new Vector3(btOpenChallenge.transform.localScale.x * 3, btOpenChallenge.transform.localScale.y * 3, btOpenChallenge.transform.localScale.z);

            btOpenChallenge.GetComponent<GUITexture>().enabled = true;

            // The challenge button settles at btOpen's recorded scale, not at its own.
            iTween.ScaleTo(btOpenChallenge, iTween.Hash("x", initScale.x, "y", initScale.y, "easeType", "easeOutBounce", "time", 0.5f));
        }

        StartCoroutine(main.startAnimation());
    }

    /// <summary>
    /// Shows a popup with text v: it slides from x 1.35 to x 1, stays for 2.5 s, slides back and is
    /// destroyed. Waiting coroutines resume one by one, and the first to leave the loop sets
    /// popInfoOb, so the later ones keep waiting. buttonAnimation may destroy the popup meanwhile,
    /// which is why the later steps check for null.
    /// </summary>
    public IEnumerator setPopMission(string v)
    {
        while (popInfoOb != null)
            yield return null;

        popInfoOb = (GameObject)Instantiate(popInfo, new Vector3(1.35f, 0.07f, 0), Quaternion.identity);

        foreach (Transform t in popInfoOb.transform)
        {
            if (t.name == "descr")
            {
                t.GetComponent<GUIText>().text = v;
            }
        }
        if (popInfoOb != null)
            iTween.MoveTo(popInfoOb, iTween.Hash("x", 1, "easeType", "easeOutSine", "time", 0.3f));

        // WaitForSeconds runs on scaled time, so this wait does not advance while the open panel
        // holds Time.timeScale at 0.
        yield return new WaitForSeconds(2.5f);

        if (popInfoOb != null)
            iTween.MoveTo(popInfoOb, iTween.Hash("x", 1.35f, "easeType", "easeOutSine", "time", 0.3f));

        yield return new WaitForSeconds(0.3f);

        if (popInfoOb != null)
            Destroy(popInfoOb);
    }

    /// <summary>
    /// type[0] is the challenge type. For altitude, distance, speed and duration, type[1] carries
    /// the current value; for any other type, each call counts one occurrence. If both parts share
    /// a type, part 2 receives events only after part 1 is done, because of the else-if.
    /// </summary>
    public void updateChallenge(UnityScript.Lang.Array type)
    {

        if (activeChallenge1 != "")
        {
            Hashtable hashchallenge = hashChallenge;
            string challengeToCheck = (string)type[0];

            // Stops once the challenge is stored as completed.
            if (PlayerPrefs.GetInt((string)hashchallenge["codeName"]) > 0)
                return;

            if (challengeToCheck == activeChallenge1&& !challenge1Done)
            {
                float progress = 0;

               
                if (challengeToCheck != "altitude" && challengeToCheck != "distance" && challengeToCheck != "speed"&& challengeToCheck != "duration")
                {
                    // Counted type: with propertyValue1 = 5, the third call gives 100/5*3 = 60 and
                    // a gauge scale of 0.6; at the fifth call progress reaches 100 and the part is
                    // done.
                    currentProgressChallenge1 += 1;
                    float max = (int)hashchallenge["propertyValue1"];
                    progress = ((100 / max) * currentProgressChallenge1);
                    if (progress >= 100)
                    {
                        progress = 100;
                        challenge1Done = true;
                    }
                }
                else
                {
                    // Threshold type: one value at or above the target completes the part. Below
                    // the target the gauge is set to 0, not partly filled.
                    int currentValue = System.Convert.ToInt32(type[1]);
                    float max = (int)hashchallenge["propertyValue1"];
                    if (currentValue >= max)
                    {
                        progress = 100;
                        challenge1Done = true;
                    }
 
                }

                float pro = progress / 100;
                jaugesChallenge[0].transform.localScale = new Vector3(pro, jaugesChallenge[0].transform.localScale.y, jaugesChallenge[0].transform.localScale.z);
            }
            else if (challengeToCheck == activeChallenge2 && !challenge2Done)
            {
                float progress = 0;

                if (challengeToCheck != "altitude" && challengeToCheck != "distance" && challengeToCheck != "speed"&& challengeToCheck != "duration")
                {
                    currentProgressChallenge2 += 1;
                    float max = (int)hashchallenge["propertyValue2"];
                    progress = ((100 / max) * currentProgressChallenge2);
                    if (progress >= 100)
                    {
                        progress = 100;
                        challenge2Done = true;
                    }
                }
                else
                {
                    int currentValue = System.Convert.ToInt32(type[1]);
                    float max = (int)hashchallenge["propertyValue2"];
                    if (currentValue >= max)
                    {
                        progress = 100;
                        challenge2Done = true;
                    }
                }

                float pro = progress / 100;
                jaugesChallenge[1].transform.localScale = new Vector3(pro, jaugesChallenge[1].transform.localScale.y, jaugesChallenge[1].transform.localScale.z);
            }

            // When the first part completes, the bubble animates and sound 12 plays once, moving
            // the state to 1.
            if (challenge1Done && !challenge2Done && etatAnimationBulle == 0)
            {
                bulleChallenge.SendMessage("animate");
                etatAnimationBulle = 1;
                main.playSound(12);
            }
            else if (challenge2Done && !challenge1Done && etatAnimationBulle == 0)
            {
                bulleChallenge.SendMessage("animate");
                main.playSound(12);
                etatAnimationBulle = 1;
            }

            // When both parts are done, the button texture switches, the bubble shows 2/2 and
            // codeName is published; state 2 stops this from repeating. Each call completes at
            // most one part, so state 1 is always reached first.
            if (challenge1Done && challenge2Done && etatAnimationBulle == 1)
            {
                main.playSound(13);
                string activeCodeName = (string)hashchallenge["codeName"];
                btOpenChallenge.GetComponent<GUITexture>().texture = txChallengeDone;
                challengeDoneToValid = activeCodeName;

                bulle.texture = texBulle;
                texteBulle.text = "2/2";
                bulleChallenge.SendMessage("animate");

                print("CHALLENGE DONE");
                etatAnimationBulle = 2;
            }
        }
    }

    /// <summary>
    /// Loads the texts, targets and types of both challenge parts from hashChallenge, which must
    /// already be set, and resets both counts, so both gauges start empty.
    /// </summary>
    public void setChallenge(bool boolIG)
    {
        Hashtable hash = hashChallenge;

            string texteChallenge1 = (string)hash["texte1"];
            
            currentProgressChallenge1 = 0;
        
            // The table stores the target as a boxed int; the cast unboxes it before widening to
            // float, so a value boxed as any other type would throw.
            float propertyValue1 = (int)hash["propertyValue1"];
            activeChallenge1 = (string)hash["mission1"];   

            float progress1 = (100 / propertyValue1) * currentProgressChallenge1;

            foreach (Transform t in blocBarreChallenge[0].transform)
            {
                if (t.name == "descr")
                {
                    t.GetComponent<GUIText>().text = texteChallenge1;
                }
            }

            float pro = progress1 / 100; 
            jaugesChallenge[0].transform.localScale = new Vector3(pro, jaugesChallenge[0].transform.localScale.y, jaugesChallenge[0].transform.localScale.z);

            string texteChallenge2 = (string)hash["texte2"];
            currentProgressChallenge2 = 0;
            float propertyValue2 = (int)hash["propertyValue2"];
            activeChallenge2 = (string)hash["mission2"];   
            float progress2 = (100 / propertyValue2) * currentProgressChallenge2;

            foreach (Transform t in blocBarreChallenge[1].transform)
            {
                if (t.name == "descr")
                {
                    t.GetComponent<GUIText>().text = texteChallenge2;
                }
            }
            
            pro = progress1/100;
            jaugesChallenge[1].transform.localScale = new Vector3(pro, jaugesChallenge[1].transform.localScale.y, jaugesChallenge[1].transform.localScale.z);
    }

    /// <summary>
    /// Refreshes each mission row from achievementManager.getMission() and PlayerPrefs progress.
    /// With boolIG false, completed missions are only marked. With true, a completed mission whose
    /// reward text is not yet OK pays its credit, plays coins and a sound, and updates the count.
    /// </summary>
    public void setMission(bool boolIG)
    {
        
        hashMissions = achievManager.getMission();

        for (int i = 0; i < hashMissions.Count; i++)
        {
            Hashtable hash = (Hashtable)hashMissions["mission"+i];
            string texte = (string)hash["texte"];
            // Progress is the PlayerPrefs int under the mission's codeName: 3 of a target of 4
            // gives 75 and a gauge scale of 0.75.
            float currentProgress = (float)PlayerPrefs.GetInt((string)hash["codeName"]);
            float propertyValue = (int)hash["propertyValue"];
            int credit = (int)hash["credit"];

            float progress = (100 / propertyValue) * currentProgress;

            foreach (Transform t in blocs[i].transform)
            {
                if (t.name == "descr")
                {
                    t.GetComponent<GUIText>().text = texte;
                }
                else if (t.name == "p")
                {
                    if (progress >= 100)
                    {
                        // The popup is raised only when the icon changes to done, so later
                        // refreshes don't repeat it.
                        if(t.GetComponent<GUITexture>().texture!=imgDone)
                            StartCoroutine(setPopMission(texte));
                        t.GetComponent<GUITexture>().texture = imgDone;
                    }
                    else
                    {
                        t.GetComponent<GUITexture>().texture = imgNotDone;
                    }
                }
                else if (t.name == "gainMission")
                {
                    if (progress >= 100)
                    {

                        // The text OK marks a row as settled. It is written even when boolIG is
                        // false, so missions already complete at Start are not paid on later
                        // calls.
                        if (t.GetComponent<GUIText>().text != "OK")
                        {
                            if (boolIG)
                            {

                                StartCoroutine(moneyAnimation(5, t.position));
                                
                                nbMissionDone++;
                                
                                main.playSound(17);
                                main.MoneyIncrementation(credit, Vector3.zero, false);
                                // Sends analytics events at 1, 5, 10 and 15 missions through a
                                // scene object named unityAnalytics.
                                if (nbMissionDone == 1)
                                    GameObject.Find("unityAnalytics").SendMessage("customEvent", "1_mission_done");
                                else if (nbMissionDone == 5)
                                    GameObject.Find("unityAnalytics").SendMessage("customEvent", "5_missions_done");
                                else if (nbMissionDone == 10)
                                    GameObject.Find("unityAnalytics").SendMessage("customEvent", "10_missions_done");
                                else if (nbMissionDone == 15)
                                    GameObject.Find("unityAnalytics").SendMessage("customEvent", "21_missions_done");
                                    
                                // The count is saved after each reward.
                                PlayerPrefs.SetInt("nbMissionDone", nbMissionDone);
                            }
                        }

                        t.GetComponent<GUIText>().text = "OK";
                    }
                    else
                    {
                        t.GetComponent<GUIText>().text = "+" + credit;
                    }
                }
            }

            float pro = progress/100; 
            jauges[i].transform.localScale = new Vector3(pro, jauges[i].transform.localScale.y, jauges[i].transform.localScale.z);
        }

        // Unused rows are hidden: with 1 mission, blocs[1] and blocs[2] are disabled.
        if (hashMissions.Count < 3)
        {
            int nbBlocToRemove = 3 - hashMissions.Count;
            for (int i = 3 - nbBlocToRemove; i < 3; i++)
                blocs[i].SetActiveRecursively(false);
        }

    }

    /// <summary>
    /// Spawns nb coin prefabs at p, 0.05 s apart, and sends each one launch with the scene object
    /// named coin; the final 1 s wait only delays the end of the coroutine.
    /// </summary>
    public IEnumerator moneyAnimation(int nb, Vector3 p)
    {
        Vector3 pos = p;
        pos.z = 30;
        for (int i = 0; i < nb; i++)
        {
            GameObject objetCreate = (GameObject)Instantiate(Resources.Load("Prefabs/UI/coin2DShop", typeof(GameObject)), pos, Quaternion.identity);

            objetCreate.SendMessage("launch", GameObject.Find("coin"));
            yield return new WaitForSeconds(0.05f);
        }

        yield return new WaitForSeconds(1);
    }

    /// <summary>
    /// A click counts only when the press and the release land on the same button, with that
    /// button's alpha above 0.4, no animation running and main not dead. The early return on
    /// btOpen's press keeps one press from arming both buttons. Buttons dimmed to 0.3 ignore
    /// clicks; at 0.5 they respond.
    /// </summary>
    public void OnGUI()
    {
       
        if (Input.GetMouseButtonDown(0))
        {
            if (btOpen.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtOpen == false && main.dead==false)
            {
                if (btOpen.GetComponent<GUITexture>().color.a > 0.4f && inAnimation == false)
                {
                    onBtOpen = true;
                    return;
                }
                
            }
            if (btOpenChallenge.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtOpenChallenge == false && main.dead==false)
            {
                // The challenge button also needs its GUITexture enabled, which Start does only
                // when a challenge exists.
                if (btOpenChallenge.GetComponent<GUITexture>().color.a > 0.4f && btOpenChallenge.GetComponent<GUITexture>().enabled && inAnimation==false)
                    onBtOpenChallenge = true;
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if (btOpen.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtOpen == true && main.dead==false)
            {
                if (btOpen.GetComponent<GUITexture>().color.a > 0.4f && inAnimation==false)
                {
                    StartCoroutine(buttonAnimation(btOpen));
                    onBtOpen = false;
                    return;
                }
                
            }
            if (btOpenChallenge.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtOpenChallenge == true && main.dead==false)
            {
                if (btOpenChallenge.GetComponent<GUITexture>().color.a > 0.4f && btOpenChallenge.GetComponent<GUITexture>().enabled && inAnimation==false)
                {
                    StartCoroutine(buttonAnimation(btOpenChallenge));
                    onBtOpenChallenge = false;
                }
            }
    
        }
    }

    /// <summary>
    /// Color is a struct, so it is copied, its alpha changed, and the copy written back.
    /// </summary>
    void setAlpha(GameObject ob, float alpha)
    {
        Color c = ob.GetComponent<GUITexture>().color;
        c.a = alpha;
        ob.GetComponent<GUITexture>().color = c;
    }

    /// <summary>
    /// Toggles the panel. Opening moves it to x 1, fades the overlay to 0.4, shows the clicked
    /// button's block and dims the other button. Closing returns it to initPos and restores both
    /// buttons to 0.5. The tweens ignore time scale because opening pauses the game.
    /// </summary>
    public IEnumerator buttonAnimation(GameObject ob)
    {
        inAnimation = true;

        if (itsOpen == false)
        {
            if (popInfoOb != null)
                Destroy(popInfoOb);

            iTween.MoveTo(gameObject, iTween.Hash("x", 1, "easeType", "easeOutBounce", "ignoretimescale", true, "time", 0.4f));
            iTween.FadeTo(fadeIG, iTween.Hash("alpha", 0.4f, "easeType", "linear", "ignoretimescale", true, "time", 0.3f));

            // A button named btMission selects the missions block; any other button shows the
            // challenge block.
            if (ob.name == "btMission")
            {
                 btOpen.GetComponent<GUITexture>().texture = imgClose;
                blocMissions.transform.localPosition = new Vector3(0, blocMissions.transform.localPosition.y, blocMissions.transform.localPosition.z);
                blocChallenge.transform.localPosition = new Vector3(1000, blocChallenge.transform.localPosition.y, blocChallenge.transform.localPosition.z);

                setAlpha(btOpenChallenge, 0.3f);
                screen = "mission";
            }
            else
            {
                blocMissions.transform.localPosition = new Vector3(1000, blocMissions.transform.localPosition.y, blocMissions.transform.localPosition.z);
                blocChallenge.transform.localPosition = new Vector3(0, blocChallenge.transform.localPosition.y, blocChallenge.transform.localPosition.z);
                setAlpha(btOpen, 0.3f);
                screen = "challenge";
            }
            
            itsOpen = true;

        }
        else
        {
            iTween.MoveTo(gameObject, iTween.Hash("x", initPos, "easeType", "easeOutBounce", "ignoretimescale", true, "time", 0.4f));
            iTween.FadeTo(fadeIG, iTween.Hash("alpha", 0f, "easeType", "linear", "ignoretimescale", true, "time", 0.3f));
            
            if (ob.name == "btMission")
            {
                btOpen.GetComponent<GUITexture>().texture = imgOpen;
                setAlpha(btOpen, 0.5f);
                setAlpha(btOpenChallenge, 0.5f);
                blocMissions.transform.localPosition = new Vector3(0, blocMissions.transform.localPosition.y, blocMissions.transform.localPosition.z);
                blocChallenge.transform.localPosition = new Vector3(1000, blocChallenge.transform.localPosition.y, blocChallenge.transform.localPosition.z);
            }
            else
            {
                blocMissions.transform.localPosition = new Vector3(1000, blocMissions.transform.localPosition.y, blocMissions.transform.localPosition.z);
                blocChallenge.transform.localPosition = new Vector3(0, blocChallenge.transform.localPosition.y, blocChallenge.transform.localPosition.z);
                setAlpha(btOpen, 0.5f);
                setAlpha(btOpenChallenge, 0.5f);
            }
            itsOpen = false;
        }
   
        // Cleared right away, not when the tween ends.
        inAnimation = false;

        if (itsOpen == false)
            Time.timeScale = 1;
        else
        {
            // Opening pauses the game only after the current frame ends; closing restores a time
            // scale of 1.
            yield return new WaitForEndOfFrame();
            Time.timeScale = 0;
        }
    }

    /// <summary>
    /// Slides the panel back to initPos and marks it closed without changing the overlay fade, the
    /// button alphas or Time.timeScale. It clears inAnimation after 0.4 s of scaled time.
    /// </summary>
    public IEnumerator close()
    {
        iTween.MoveTo(gameObject, iTween.Hash("x", initPos, "easeType", "easeOutBounce", "ignoretimescale", true, "time", 0.4f));
        btOpen.GetComponent<GUITexture>().texture = imgOpen;
        itsOpen = false;
        yield return new WaitForSeconds(0.4f);
        inAnimation = false;
    }

    

}
