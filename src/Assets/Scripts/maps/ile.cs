/*
 * Manages a map marker that is either a shop island or a flag along the path. It locks and unlocks
 * the marker as the map's progress changes, and it opens a shop or mini-game popup when tapped.
 * Awake finds the mapScript on the main camera. Start waits for the map's allLoaded flag, reads
 * placement or reward data from that map, then sets its own allLoaded so LateUpdate starts
 * comparing idWorld and Pourcent_position with mainMap.currentLevel and percentMove. Lock changes
 * run through activeIsland, which swaps path nodes, the cover object and child renderers, then
 * refreshes the badge. State is shared with mainMap and with PlayerPrefs keys that persist
 * first-seen, reward and cooldown flags.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ile : MonoBehaviour {
    /// <summary>
    /// Assigned only in Start, after mainMap has loaded, so OnApplicationPause tests it for null
    /// before using it.
    /// </summary>
    private parameterManager paramManager;
    /// <summary>
    /// For shop islands Start overwrites this with the hashMap "path" entry. For flag markers the
    /// inspector value is kept, and 0 skips all reward setup.
    /// </summary>
    public int idWorld = 0;
    public bool enableShop = true;
    /// <summary>
    /// Selects the behaviour. When false, this is a shop island placed from hashMap and unlocked by
    /// percentMove. When true, this is a flag marker with a coin reward, a distance label and a red
    /// or green flag texture.
    /// </summary>
    public bool isOnTheWay = false;
    /// <summary>
    /// Position along the path named "path" + idWorld, passed to iTween.PutOnPath and compared
    /// against mainMap.percentMove. At zero or below, no path node is spawned.
    /// </summary>
    public float Pourcent_position;

    public GameObject obIle;
    /// <summary>
    /// Resource name under map/island/ applied in Awake. It is also a PlayerPrefs key set to 1 once
    /// the unlock reveal has played. The value "hotspot_gliders" marks the only island that reacts
    /// during the tutorial.
    /// </summary>
    public string textureName = "bonus";
    private mapScript mainMap;
    ///
    /// Variable lockkage de la map
    /// 
    public bool locked = true;
    /// <summary>
    /// Passed to mainMap.openShop together with typeShop. typeShop is also the key into
    /// mainMap.hashMap and the argument to checkAffordable.
    /// </summary>
    public string linkShop = string.Empty;
    public string typeShop = string.Empty;
    /// <summary>
    /// Chooses the badge logic. The values "bonus", "rampe" and "challenge" get special cases; the
    /// timed mini-games "memory", "mammuth" and "casino" also get cooldown checks and play popups.
    /// </summary>
    public string shopContent;
    /// <summary>
    /// Set at the end of Start; LateUpdate returns early until then, so no lock change happens
    /// before paramManager and the position data exist.
    /// </summary>
    private bool allLoaded = false;
    /// <summary>
    /// Path marker owned by this island: the NODE prefab while locked, the NODE_UNLOCK prefab once
    /// unlocked.
    /// </summary>
    private GameObject myNode;
    /// <summary>
    /// Scale captured in Awake, before any tween, and restored by animationDone.
    /// </summary>
    private Vector3 initSize;
    public GameObject bulle;
    public TextMesh textPrice;
    public TextMesh textPriceOmbre;
    public TextMesh txtDistance;
    public GameObject piece;
    /// <summary>
    /// Coin reward read from hashMapMoney in Start and credited once by gainTuneAnimation.
    /// </summary>
    private int gainTune;
    ///Notification sprite
    ///
    public TextMesh notifText;
    public TextMesh notifOmbreText;
    public GameObject notification;
    public GameObject notificationExlamation;
    public GameObject notificationHorloge;
    /// <summary>
    /// Cover object shown over a locked island; created and removed only by anonymousIsland.
    /// </summary>
    private GameObject myAnonymous;
    /// <summary>
    /// For timed mini-games, whether the cooldown has elapsed. It starts true and is changed only
    /// for those three contents, so every other shop always opens directly.
    /// </summary>
    private bool gamePlayable = true;
    ///
    /// New spr
    /// 
    public GameObject obNew;
    public TextMesh txtNew;
    /// <summary>
    /// Localized text for the NEW badge, loaded in Start and written by activeIsland.
    /// </summary>
    private string locaNew;

    void Awake () {
        Camera camera = Camera.main;
        // Every other method reads mainMap state, so the main camera must carry a mapScript before
        // Start runs.
        mainMap = (mapScript)camera.GetComponent(typeof(mapScript));
        if(notification!=null)
        {
        // Clears the badge; the shadow text is always assigned as a copy of notifText so the two
        // stay identical.
        notifText.text = string.Empty;
        notifOmbreText.text = notifText.text;
        }

		setTexture (textureName);
        // Recorded here so later elastic scale tweens return to the editor scale.
        initSize = transform.localScale;
	}
    //
    /// Update le sprite notification
    /// 
    public virtual void updateIslandNotification()
    {
        if (!isOnTheWay)
        {
            int howMany = 0;
            // Queried only when unlocked; locked islands keep 0 and never show a count. Start
            // assigns paramManager before starting activeIsland, which calls this method.
            if(!locked) howMany = paramManager.checkAffordable(typeShop);
            // Every content other than these three, including the timed mini-games, takes this
            // count branch.
            if (shopContent != "bonus" && shopContent != "rampe" && shopContent != "challenge")
            {
                if (howMany > 0 && !locked)
                {
                    if(notification!=null){
                    if (!notification.activeSelf) notification.SetActive(true);
                    notifText.text = howMany + string.Empty;
                    notifOmbreText.text = notifText.text;
                    }
                }
                else if(notification!=null) notification.SetActive(false);
            }
			else if(shopContent == "rampe")
            {
                bool rampeTotalMakeUp = false;
                float currentPowerRampeLeft = PlayerPrefs.GetFloat("powerRampeLeft");
                float currentPowerRampeRight = PlayerPrefs.GetFloat("powerRampeRight");
                // When both stored ramp powers are at least 100, the ramps are complete and no
                // badge shows even if money suffices.
                if(currentPowerRampeLeft>= 100 && currentPowerRampeRight >= 100) rampeTotalMakeUp = true;
                int leftPrice = paramManager.rampeLeftPrice;
                int rightPrice = paramManager.rampeRightPrice;
                // Each price scales with its power as price × (power / rampeDivisor + 1),
                // truncated to int. For example, a base of 200 with power 50 and divisor 100 gives
                // 200 × 1.5 = 300.
                int newLeftPrice = (int)(leftPrice *((currentPowerRampeLeft/paramManager.rampeDivisor)+1));
                int newRightPrice = (int)(rightPrice *((currentPowerRampeRight/paramManager.rampeDivisor)+1));
                int mG = PlayerPrefs.GetInt("money");
                // One affordable side, compared with the stored "money", is enough for the badge.
                if(newLeftPrice <= mG || newRightPrice <= mG)
                {
                    if (!locked && !rampeTotalMakeUp)
                    {
                        notification.SetActive(true);
                        notifText.text =  "!";
                        notifOmbreText.text = notifText.text;
                    }
                    else {
                        notifText.text = string.Empty;
                        notifOmbreText.text =notifText.text;
                        notification.SetActive(false);
                    }
                }
                else 
                {

                    notifText.text = string.Empty;
                    notifOmbreText.text =notifText.text;
                    notification.SetActive(false);

                }

            }      
			else if(shopContent == "bonus")
            {
                if (howMany > 0 && !locked)
                {
                    if(notification!=null){
                    if (!notification.activeSelf) notification.SetActive(true);
                    notifText.text =  "!";
                    notifOmbreText.text = notifText.text;
                    }
                }
                else if(notification!=null) notification.SetActive(false);
            }
			else if(shopContent == "challenge")
            {
               
                if(locked) {
                		notifText.text = string.Empty;
                    	notifOmbreText.text =notifText.text;
                    	notification.SetActive(false);
                }
                else {
                // The achievementManager is looked up by object name on every call; a null active
                // challenge clears the badge below.
                achievementManager achManager = (achievementManager)GameObject.Find("achievementManager").GetComponent(typeof(achievementManager));
                Hashtable hashCurrent =  achManager.getActiveChallenge();
                if(hashCurrent != null){
                	string currentCode = (string)hashCurrent["codeName"];
                	// The stored value under the challenge's own codeName must be positive, and
                	// challengeActif must be positive, for "!" to appear.
                	int doneChallenge = PlayerPrefs.GetInt(currentCode);
                	if(PlayerPrefs.GetInt("challengeActif")>0 && doneChallenge>0){

                		notification.SetActive(true);
                        notifText.text =  "!";
                        notifOmbreText.text = notifText.text;

                	}else{
                		notifText.text = string.Empty;
                    	notifOmbreText.text =notifText.text;
                    	notification.SetActive(false);
                	}
                }else{
                	notifText.text = string.Empty;
                    	notifOmbreText.text =notifText.text;
                    	notification.SetActive(false);
                }
                }

            }

        }
    }
    /// <summary>
    /// True when an active object named "popup" exists (GameObject.Find skips inactive ones).
    /// clickMe uses it so a release over an open popup does not open a shop.
    /// </summary>
    public virtual bool popupExist()
    {
        GameObject obPopup = GameObject.Find("popup");
        return (obPopup != null);
    }
    
	public virtual IEnumerator  Start() {

        while (!mainMap.allLoaded) yield return null;
        // The NEW badge is hidden at start; activeIsland decides later whether to show it.
        if(obNew!= null){
        	localizationManager loca = (localizationManager)GameObject.Find("localizationManager").GetComponent(typeof(localizationManager));
        	locaNew = (string) loca.getTextLocalized("localization_400");
        	txtNew.GetComponent<Renderer>().enabled = false;
			obNew.GetComponent<Renderer>().enabled = false;
        }
        paramManager = (parameterManager)GameObject.Find("parameterManager").GetComponent(typeof(parameterManager));
        if (!isOnTheWay)
        {

            // The typeShop entry must hold an int "path" and float "posInPath", "posX" and "posY".
            // Unboxing from a Hashtable throws if the stored type differs.
            Hashtable myHash = (Hashtable)mainMap.hashMap[typeShop];
            idWorld = (int) myHash["path"];
            Pourcent_position = (float) myHash["posInPath"];
            // X and y are replaced one at a time; z keeps its scene value.
            transform.localPosition = new Vector3((float) myHash["posX"],transform.localPosition.y,transform.localPosition.z);
            transform.localPosition = new Vector3(transform.localPosition.x, (float) myHash["posY"], transform.localPosition.z);
            int howMany = paramManager.checkAffordable(typeShop);
            // Shop islands always begin in the locked look with a NODE on the path; LateUpdate
            // unlocks them on a later frame.
            StartCoroutine(activeIsland(false));

        }
        else
        {
            // Flag markers with idWorld 0 get no price, distance or bubble handling.
            if (idWorld > 0)
            {
                

                    // The reward comes from the "ile" + idWorld entry and is shown with a plus
                    // sign and thousands separators.
                    Hashtable myHashMoney = (Hashtable)mainMap.hashMapMoney["ile" + idWorld];
                    gainTune = (int)myHashMoney["gain"];
                textPrice.text = "+"+ arrangeNumber(gainTune + "");
                textPriceOmbre.text = "+" + arrangeNumber(gainTune + "");
                // Distance is the sum of listDistance entries 0 to idWorld − 1. For example,
                // idWorld 3 with 500, 800 and 1200 gives 2500, shown as "2,500 M".
                int mydistTotal = 0;
                for (int i = 0; i < idWorld; i++)
                {
                    mydistTotal += (int)mainMap.listDistance[i];
                }
                txtDistance.text=(arrangeNumber(mydistTotal + "")) + " M";
                // The reward bubble is hidden when the marker is more than one level ahead or its
                // reward was already collected (ileTune flag = 1).
                if (mainMap.currentLevel < idWorld - 1 || PlayerPrefs.GetInt("ileTune" + idWorld).Equals(1))
                    bulle.SetActive(false);

            }
        }
        // Once the game is finished, no reward bubble shows on any marker.
        if (mainMap.gameFinish)
        {
            if(bulle!=null)	bulle.SetActive(false);
        }
        allLoaded = true;
	}
	
    /// <summary>
    /// Reads this frame's mouse state. On press over this unlocked island, map scrolling is
    /// disabled. On release over it with no popup, it clears the NEW badge, then either shows the
    /// mini-game play popup while gamePlayable is false or opens the shop through mainMap.openShop.
    /// </summary>
    public virtual IEnumerator  clickMe() {
		// Ignored while a shop is already open, the shop is disabled, onEquip holds a value other
		// than -1, or the achievement screen is shown.
		if ((mainMap).shopOpen || !enableShop || (mainMap).onEquip != -1 || (mainMap).inscreenName == "achievement")
             yield break;
        bool possible = true;
        bool isTuto = false;
        // While tutoOneShot is not "no", only the hotspot_gliders island responds, and its tap
        // counts as the tutorial step.
        if((mainMap).tutoOneShot != "no"){
          if(textureName != "hotspot_gliders") possible = false;
          else isTuto = true;
        }
        if(!possible)  yield break;
        if (Input.GetMouseButtonDown(0))
        {
            
            if (!locked)
            {
                Ray rayDown = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hitDown = new RaycastHit();
                // The ray reaches 20 units and the hit is matched by collider name against this
                // object's name, so marker names must differ from each other.
                if (Physics.Raycast(rayDown, out hitDown, 20))
                {
                    if (hitDown.collider.name == name)
                    {
                        mainMap.enableScroll(false);
                    }
                }
            }

        }
        else if (Input.GetMouseButtonUp(0))
        {
            
            if (!locked)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit = new RaycastHit();
                if(Physics.Raycast(ray, out hit,20)){
                    if (hit.collider.name == name && !popupExist())
                    {
                        
                        // The NEW flag is stored per object name, so the badge stays cleared
                        // across sessions once tapped.
                        if(PlayerPrefs.GetInt(gameObject.name + "NEW") <1){
                		 if(obNew!=null)
                		 {
                			txtNew.GetComponent<Renderer>().enabled = false;
							obNew.GetComponent<Renderer>().enabled = false;
							PlayerPrefs.SetInt(gameObject.name + "NEW", 1);
                		 }
                		}
                        // False only for a timed mini-game whose cooldown has not elapsed or with
                        // no network; the popup replaces opening the shop.
                        if(!gamePlayable){
                        if(shopContent =="memory") {
                            mainMap.playSound(2);
                            mainMap.setPopup("playMemory");
                        }
                        else if(shopContent =="mammuth") { 
                         mainMap.playSound(2);
                        mainMap.setPopup("playPickaxe");
                        }
                         else if(shopContent =="casino") { 
                         mainMap.playSound(2);
                        mainMap.setPopup("playCasino");
                        }

                        }else{
                        if(isTuto){
                			mainMap.closeTutoMap();
                			// Waits one fixed-update tick after closing the tutorial before the
                			// shop opens.
                			yield return new WaitForFixedUpdate();
               			 }
                        if(shopContent =="memory" || shopContent =="mammuth" || shopContent =="casino") mainMap.playSound(2);
                        StartCoroutine(mainMap.openShop(linkShop, typeShop, false, shopContent));
                        }

                    }
                    
                }
                // Runs on every release while unlocked, hit or not, undoing the
                // enableScroll(false) from the press.
                mainMap.enableScroll(true);
            }
        }
	}

	public virtual void LateUpdate() {
        if (!allLoaded) return;
        if (!isOnTheWay)
        {
            // When unlockAllMap is 0, progress drives locking; any other value unlocks every shop
            // island once.
            if (mainMap.unlockAllMap == 0)
            {
                    // For example, with idWorld 2, currentLevel 2 and Pourcent_position 0.4, the
                    // island unlocks once percentMove reaches 0.4 and relocks if percentMove drops
                    // below it. Islands of earlier levels unlock and those of later levels lock.
                    if (locked && idWorld == mainMap.currentLevel && mainMap.percentMove>= Pourcent_position)
                    {
                        locked = false;
                        StartCoroutine(activeIsland(true));
                    }

                    else if (locked && idWorld < mainMap.currentLevel)
                    {
                        locked = false;
                        StartCoroutine(activeIsland(true));
                    }
                    else if (!locked && idWorld == mainMap.currentLevel && mainMap.percentMove < Pourcent_position)
                    {
                        locked = true;
                        StartCoroutine(activeIsland(false));
                    }
                    else if (!locked && idWorld > mainMap.currentLevel)
                    {
                        locked = true;
                        StartCoroutine(activeIsland(false));
                    }
            }
            else
            {
                if (locked)
                {
                    StartCoroutine(activeIsland(true));
                    locked = false;
                }
            }
        }
        else
        {
            // The reward bubble appears on the flag one level ahead of the current level while it
            // is locked and the game is not finished.
            if (mainMap.currentLevel == (idWorld-1) && !bulle.active && !mainMap.gameFinish && locked)
            {
                
                    bulle.SetActive(true);
            }

            // && binds tighter than ||. This reads as (locked, current level and idWorld below 9)
            // or (level 8 path fully travelled, idWorld 9 and locked). Flag 9 therefore opens only
            // at the end of level 8.
            if (locked && idWorld == mainMap.currentLevel && idWorld<9 || mainMap.currentLevel == 8 && mainMap.percentMove >= 1 && idWorld == 9 && locked)
            {
                locked = false;
                if(idWorld == 9) {
                    // The loterie popup opens when flag 9 opens and loterieDone is 0.
                    if(PlayerPrefs.GetInt("loterieDone") == 0) mainMap.setPopup("loterie");
                    setTexture("other/triple_island_finish");
                }
                else setTexture("other/green_flag");
                // The coin reward is paid only while ileTune + idWorld is still 0.
                if (PlayerPrefs.GetInt("ileTune" + idWorld).Equals(0))
                {
                    StartCoroutine(gainTuneAnimation());
                }
            }
            else if (!locked && idWorld > mainMap.currentLevel && idWorld<9)
            {
                locked = true;
                setTexture("other/red_flag");
            }

        }
	}
   /// <summary>
   /// Sets the ileTune flag first so the reward is recorded even if the coroutine stops early. It
   /// then launches five coins from piece and credits gainTune through setMoney. After 1.1 seconds
   /// it sends a per-flag analytics event, hides the bubble and broadcasts updateIslandNotification
   /// so badges reflect the new money.
   /// </summary>
   public virtual IEnumerator gainTuneAnimation()
    {
        if (idWorld > 0)
        {
            PlayerPrefs.SetInt("ileTune" + idWorld, 1);
            StartCoroutine(moneyAnimation(5, piece));
            mainMap.setMoney(gainTune,true);
            yield return new WaitForSeconds(1.1f);
			if(idWorld == 1){
				// The event name follows flag_N_reached for idWorld N from 1 to 9; other values
				// send nothing.
				GameObject.Find("unityAnalytics").SendMessage("customEvent","flag_1_reached");
			}else if(idWorld == 2){
				GameObject.Find("unityAnalytics").SendMessage("customEvent","flag_2_reached");
			}else if(idWorld == 3){
				GameObject.Find("unityAnalytics").SendMessage("customEvent","flag_3_reached");
			}else if(idWorld == 4){
				GameObject.Find("unityAnalytics").SendMessage("customEvent","flag_4_reached");
			}else if(idWorld == 5){
				GameObject.Find("unityAnalytics").SendMessage("customEvent","flag_5_reached");
			}else if(idWorld == 6){
				GameObject.Find("unityAnalytics").SendMessage("customEvent","flag_6_reached");
			}else if(idWorld == 7){
				GameObject.Find("unityAnalytics").SendMessage("customEvent","flag_7_reached");
			}else if(idWorld == 8){
				GameObject.Find("unityAnalytics").SendMessage("customEvent","flag_8_reached");
			}else if(idWorld == 9){
				GameObject.Find("unityAnalytics").SendMessage("customEvent","flag_9_reached");
			}
           bulle.SetActive(false);
           // BroadcastMessage reaches every component under MAP, including the other islands.
           GameObject.Find("MAP").BroadcastMessage("updateIslandNotification");

        }
    }
	/// <summary>
	/// Loads map/island/ + tex as a Texture2D. Reading .material gives this renderer its own
	/// material instance, and a missing resource yields a null texture.
	/// </summary>
	public virtual void setTexture(string tex) {
		obIle.GetComponent<Renderer>().material.mainTexture= (Texture2D)Resources.Load("map/island/" + tex, typeof(Texture2D));


	}

	
    /// <summary>
    /// b true reveals the island: it removes the cover, places or replaces the unlocked node, plays
    /// the first-time reveal, shows the NEW badge, evaluates mini-game cooldowns and refreshes the
    /// badge. b false places a locked node and adds the cover. Both paths then show or hide the
    /// child renderers to match b.
    /// </summary>
    public virtual IEnumerator  activeIsland(bool b) {
		if (b) {
            // destroy = true removes the cover at once, without the change effect.
            StartCoroutine(anonymousIsland(false, true));
            // With no node yet, only the unlocked node is placed, without sound, effect or
            // first-time handling.
            if (myNode == null)
            {
                if (Pourcent_position > 0)
                {
                    // Spawned far away at (1000, 0, 1000), moved onto the path at
                    // Pourcent_position, then lowered to y = −0.1.
                    myNode = (GameObject)Instantiate(Resources.Load("prefabs/map/NODE_UNLOCK", typeof(GameObject)), new Vector3(1000f, 0f, 1000f), Quaternion.identity);
                    iTween.PutOnPath(myNode, iTweenPath.GetPath("path" + idWorld), Pourcent_position);
                    myNode.transform.position = new Vector3(myNode.transform.position.x, -0.1f, myNode.transform.position.z);
                }
            }
            else
            {
                // Destroy takes effect at the end of the frame, so waiting here ensures the old
                // node is gone before the new one is placed.
                Destroy(myNode);
                yield return new WaitForEndOfFrame();
                if (Pourcent_position > 0)
                {
                    myNode = (GameObject)Instantiate(Resources.Load("prefabs/map/NODE_UNLOCK", typeof(GameObject)), new Vector3(1000f, 0f, 1000f), Quaternion.identity);
                    iTween.PutOnPath(myNode, iTweenPath.GetPath("path" + idWorld), Pourcent_position);
                    myNode.transform.position = new Vector3(myNode.transform.position.x, -0.1f, myNode.transform.position.z);
                    // First reveal per textureName key plays sound 9, starts the tutorial for
                    // hotspot_gliders, waits for the 1.7 s change effect, then shows NEW and
                    // stores 1.
                    if (PlayerPrefs.GetInt(textureName) == 0)
                    {
                        mainMap.playSound(9);
                        if(textureName == "hotspot_gliders") StartCoroutine(mainMap.tutorialMap());
                        yield return StartCoroutine(anonymousIsland(false, false));
                        if(obNew!=null){
                        	txtNew.GetComponent<Renderer>().enabled=true;
                        	obNew.GetComponent<Renderer>().enabled=true;
                        	txtNew.text = locaNew; 
                    	}
                        PlayerPrefs.SetInt(textureName, 1);
                    }
                }
            }
            // Shows the NEW badge on every unlock until the island has been tapped, including
            // sessions where the first-time block above is skipped.
            if(PlayerPrefs.GetInt(gameObject.name + "NEW") <1){
                if(obNew!=null && !txtNew.GetComponent<Renderer>().enabled){
					txtNew.GetComponent<Renderer>().enabled=true;
					obNew.GetComponent<Renderer>().enabled=true;
					txtNew.text = locaNew;
                }
            }
            // Cooldown rule: no network means not playable, and a stored mammuthDay of three
            // characters or fewer means playable. Otherwise it is playable once checkInterval
            // reaches timerPickaxeDelay; for example, a delay of 3600 with an interval of 1200 is
            // not playable.
            if(shopContent =="mammuth") { 
                float tMammuth = paramManager.timerPickaxeDelay;
                float currentTPickaxe = 0.0f;
                
                timeManager scTime = (timeManager)GameObject.Find("timeManager").GetComponent(typeof(timeManager));
                string tMam = PlayerPrefs.GetString("mammuthDay");
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    if (tMam.Length > 3)
                    {
                        currentTPickaxe = scTime.checkInterval("mammuthDay");
                        print("timer pickaxe = " + currentTPickaxe);
                        if (currentTPickaxe >= tMammuth) gamePlayable = true;
                        else gamePlayable = false;
                    }else gamePlayable = true;
                }else gamePlayable = false;
                // Playable hides the clock icon and shows "!"; otherwise the exclamation icon is
                // hidden. Neither icon is activated here.
                if(gamePlayable){
                    notifText.text = "!";
                    notifOmbreText.text = "!";
                    notificationHorloge.SetActive(false);
                }else {
                    notifText.text = string.Empty;
                    notifOmbreText.text = string.Empty;
                    notificationExlamation.SetActive(false);
                }
                
            }
            else if(shopContent =="memory") { 
                // Same cooldown rule, using the memoryDay key and timerShovelDelay.
                float tMemory = paramManager.timerShovelDelay;
                float currentTMemory = 0.0f;
                
                timeManager scTime = (timeManager)GameObject.Find("timeManager").GetComponent(typeof(timeManager));
                string tMemo = PlayerPrefs.GetString("memoryDay");
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    if (tMemo.Length > 3)
                    {
                        currentTMemory = scTime.checkInterval("memoryDay");
                        print("timer memory = " + currentTMemory);
                        if (currentTMemory >= tMemory) gamePlayable = true;
                        else gamePlayable = false;
                    }else gamePlayable = true;
                }else gamePlayable = false;
                if(gamePlayable){
                    notifText.text = "!";
                    notifOmbreText.text = "!";
                    notificationHorloge.SetActive(false);
                    
                }else {
                    notifText.text = string.Empty;
                    notifOmbreText.text = string.Empty;
                    notificationExlamation.SetActive(false);
                }
                
            }
            else if(shopContent =="casino") { 
                // Same cooldown rule, using the casinoDay key and timerCasinoDelay.
                float tCasino = paramManager.timerCasinoDelay;
                float currentTCasino = 0.0f;
                
                timeManager scTime = (timeManager)GameObject.Find("timeManager").GetComponent(typeof(timeManager));
                string tCas = PlayerPrefs.GetString("casinoDay");
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    if (tCas.Length > 3)
                    {
                        currentTCasino = scTime.checkInterval("casinoDay");
                        print("timer casino = " + currentTCasino);
                        if (currentTCasino >= tCasino) gamePlayable = true;
                        else gamePlayable = false;
                    }else gamePlayable = true;
                }else gamePlayable = false;
                if(gamePlayable){
                    notifText.text = "!";
                    notifOmbreText.text = "!";
                    notificationHorloge.SetActive(false);
                    
                }else {
                    notifText.text = string.Empty;
                    notifOmbreText.text = string.Empty;
                    notificationExlamation.SetActive(false);
                }
                
            }
            // Runs after the cooldown texts, so for timed mini-games the count branch of
            // updateIslandNotification sets the final badge text.
            updateIslandNotification();
		}
		else {
            // Locked: places the NODE prefab on the path in the same way and covers the island.
            if (Pourcent_position > 0)
            {
                myNode = (GameObject)Instantiate(Resources.Load("prefabs/map/NODE", typeof(GameObject)), new Vector3(1000f, 0f, 1000f), Quaternion.identity);
                iTween.PutOnPath(myNode, iTweenPath.GetPath("path" + idWorld), Pourcent_position);
                myNode.transform.position = new Vector3(myNode.transform.position.x, -0.1f, myNode.transform.position.z);
            }
            StartCoroutine(anonymousIsland(true,false));
		}

		// Each direct child except one named NEW has its renderer shown when unlocked and hidden
		// when locked; the NEW badge keeps its own state.
		foreach (Transform element in transform) {
            if (element.name != "NEW")
            {
                element.GetComponent<Renderer>().enabled = b;
            }
		}
	}

   /// <summary>
   /// On resume (b false), re-evaluates the mini-game cooldown with the same rule as activeIsland,
   /// whether locked or not. "!" shows only once textureName is flagged 1 (already revealed);
   /// otherwise both icons are hidden.
   /// </summary>
   public virtual void OnApplicationPause(bool b){
        if (!b && paramManager != null)
        {
            if (shopContent == "mammuth")
            {
                float tMammuth = paramManager.timerPickaxeDelay;
                float currentTPickaxe = 0.0f;

                timeManager scTime = (timeManager)GameObject.Find("timeManager").GetComponent(typeof(timeManager));
                string tMam = PlayerPrefs.GetString("mammuthDay");
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    if (tMam.Length > 3)
                    {
                        currentTPickaxe = scTime.checkInterval("mammuthDay");
                        print("timer pickaxe = " + currentTPickaxe);
                        if (currentTPickaxe >= tMammuth) gamePlayable = true;
                        else gamePlayable = false;
                    }
                    else gamePlayable = true;
                }
                else gamePlayable = false;
                if (gamePlayable)
                {
                    if (PlayerPrefs.GetInt(textureName) == 1)
                    {
                        notifText.text = "!";
                        notifOmbreText.text = "!";
                        notificationHorloge.SetActive(false);
                    }
                    else
                    {
                        notifText.text = string.Empty;
                        notifOmbreText.text = string.Empty;
                        notificationExlamation.SetActive(false);
                        notificationHorloge.SetActive(false);
                    }
                  
                }
                else
                {
                    notifText.text = string.Empty;
                    notifOmbreText.text = string.Empty;
                    notificationExlamation.SetActive(false);
                }

            }
            else if (shopContent == "memory")
            {
                float tMemory = paramManager.timerShovelDelay;
                float currentTMemory = 0.0f;

                timeManager scTime = (timeManager)GameObject.Find("timeManager").GetComponent(typeof(timeManager));
                string tMemo = PlayerPrefs.GetString("memoryDay");
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    if (tMemo.Length > 3)
                    {
                        currentTMemory = scTime.checkInterval("memoryDay");
                        print("timer memory = " + currentTMemory);
                        if (currentTMemory >= tMemory) gamePlayable = true;
                        else gamePlayable = false;
                    }
                    else gamePlayable = true;
                }
                else gamePlayable = false;
                if (gamePlayable)
                {
                    if (PlayerPrefs.GetInt(textureName) == 1)
                    {
                        notifText.text = "!";
                        notifOmbreText.text = "!";
                        notificationHorloge.SetActive(false);
                    }
                    else
                    {
                        notifText.text = string.Empty;
                        notifOmbreText.text = string.Empty;
                        notificationExlamation.SetActive(false);
                        notificationHorloge.SetActive(false);
                    }

                }
                else
                {
                    notifText.text = string.Empty;
                    notifOmbreText.text = string.Empty;
                    notificationExlamation.SetActive(false);
                }

            }
            else if (shopContent == "casino")
            {
                float tCasino = paramManager.timerCasinoDelay;
                float currentTCasino = 0.0f;

                timeManager scTime = (timeManager)GameObject.Find("timeManager").GetComponent(typeof(timeManager));
                string tCas = PlayerPrefs.GetString("casinoDay");
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    if (tCas.Length > 3)
                    {
                        currentTCasino = scTime.checkInterval("casinoDay");
                        print("timer casino = " + currentTCasino);
                        if (currentTCasino >= tCasino) gamePlayable = true;

                        else gamePlayable = false;
                    }
                    else gamePlayable = true;
                }
                else gamePlayable = false;
                if (gamePlayable)
                {
                    
                    if (PlayerPrefs.GetInt(textureName) == 1)
                    {
                        
                        notifText.text = "!";
                        notifOmbreText.text = "!";
                        notificationHorloge.SetActive(false);
                    }
                    else
                    {

                        notifText.text = string.Empty;
                        notifOmbreText.text = string.Empty;
                        notificationExlamation.SetActive(false);
                        notificationHorloge.SetActive(false);

                    }

                }
                else
                {
                    notifText.text = string.Empty;
                    notifOmbreText.text = string.Empty;
                    notificationExlamation.SetActive(false);
                }

            }
        }
    }
   /// <summary>
   /// Forwards to the cover object; it animates only when asked and the island belongs to the
   /// current level.
   /// </summary>
   public virtual void  playAnimationAnonymous(bool b){
        if (myAnonymous != null)
        {
            if (b && idWorld == mainMap.currentLevel) myAnonymous.SendMessage("playAnimation",true);
            else myAnonymous.SendMessage("playAnimation", false);
        }
   }
   /// <summary>
   /// With b true and no cover, creates the cover at the island, turned 90° on x and animated on
   /// the current level. Otherwise, unless destroy is set, it shows the change effect, removes the
   /// cover and clears the effect after 1.7 s. With destroy set, it only removes the cover.
   /// </summary>
   public virtual IEnumerator anonymousIsland(bool b, bool destroy){
        
        if (b && myAnonymous == null)
        {
            myAnonymous = (GameObject)Instantiate(Resources.Load("prefabs/map/ob_ile_anonymous", typeof(GameObject)), new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.identity);
            Vector3 anonymousAngles = myAnonymous.transform.localEulerAngles;
            anonymousAngles.x = 90;
            myAnonymous.transform.localEulerAngles = anonymousAngles;
            if (idWorld == mainMap.currentLevel) myAnonymous.SendMessage("playAnimation", true);
            else myAnonymous.SendMessage("playAnimation", false);
        }
        else if(!destroy){
            GameObject myAnonymous2 = (GameObject)Instantiate(Resources.Load("prefabs/map/ob_ile_anonymousChange", typeof(GameObject)), new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.identity);
            Vector3 changeAngles = myAnonymous2.transform.localEulerAngles;
            changeAngles.x = 90;
            myAnonymous2.transform.localEulerAngles = changeAngles;
            Destroy(myAnonymous);
            yield return new WaitForSeconds(1.7f);
            Destroy(myAnonymous2);

        }
        else Destroy(myAnonymous);
   }
   public virtual void  animationDone() {
        // Elastic tween back to the recorded x and y scale in local space over 0.7 s; z is left as
        // is.
        iTween.ScaleTo(gameObject, iTween.Hash("x", initSize.x, "y", initSize.y, "easeType", "easeOutElastic", "islocal", true, "time", 0.7F));
    }
    /// <summary>
    /// Adds thousands separators by length for 4 to 7 characters; other lengths return unchanged.
    /// "2500" becomes "2,500", and "1234567" becomes "1,234567" after the first insert, then
    /// "1,234,567" after the second, at index 5.
    /// </summary>
    public virtual string arrangeNumber(string str){

        if (str.Length == 4) str = str.Insert(1, ",");
        else if (str.Length == 5) str = str.Insert(2, ",");
        else if (str.Length == 6) str = str.Insert(3, ",");
        else if (str.Length == 7)
        {
            str = str.Insert(1, ",");
            str = str.Insert(5, ",");
        }
        return str;
    }
    /// <summary>
    /// Converts the object's position to viewport coordinates with z fixed at 52. It then spawns nb
    /// coin prefabs 0.05 s apart, each sent "launch" with the coinBarre object, and waits one more
    /// second at the end.
    /// </summary>
    public virtual IEnumerator  moneyAnimation(int nb, GameObject ob) {
        Vector3 pos = Camera.main.WorldToViewportPoint(ob.transform.position);
        pos.z = 52;
        for (int i = 0; i < nb; i++)
        {
            GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/UI/coin2DShop", typeof(GameObject)),pos, Quaternion.identity);
            go.SendMessage("launch", GameObject.Find("coinBarre"));
            yield return new WaitForSeconds(0.05f);

        }
        yield return new WaitForSeconds(1);
    }
}
