using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Pickaxe minigame. The player taps the cube until it breaks before the countdown ends. The prize
/// is chosen in Start, before play begins.
/// </summary>
[System.Serializable]
public class pickaxeScript : MonoBehaviour{
    //paramManager allows to link with the parameterManager and to get all parameters (currency, frequencies)
    private parameterManager  paramManager;
    //loaManager allows to link with the localizationManager and to get all traductiosn (features buttons ... and words)
    private localizationManager locaManager;

    //the message that allow to countdown the time
    public GUIText timerText;
    public GUIText timerOmbreText;
    //all parameters for this gameModule (chance of drop items, etc)
    public Hashtable hashPickaxe;
    //the position where the item to win camera will appear
    public GameObject objectPlacement;

    //the diamond amount and the message attached
    public GUIText diamondText;
    int diamond;
    //the money amount and the message attached
    public GUIText moneyText;
    int money;

    //the different cube texture
    public Texture2D[] etatCube;
    //if the time finish or not
    bool gameReady;
    //the cube
    public GameObject BLOC;
    //the cube shadow
    public GameObject ombreCube;
    //the jump force
    float speedInc = (0.35f );
    float speed;
    //the CUBEXPLODE
    public GameObject cubeExplode;

    //the time elapse since the begining of the game
    float time;

    //the animation of witdh grow at the begining of the game
    float initTime;
    //the game time
    float timeTotal;
    //if the user has to touch the screen to begin the game or not
    bool tapToStart;

    //the item name to win
    string objectName;

    //the camera of the item won
    GameObject objectToWin;

    //the time left
    int timeLeft;
    //the different sound
    public AudioClip[] tabSound;
    //the idCrack correspond to which state the cube really is (=> which sound to play)
    int idCrack;

	/// <summary>
	/// Creates each shared manager only if no object with its name exists yet, then links the
	/// parameter and localization managers.
	/// </summary>
	public virtual void  Awake (){
		//the intro music stops here
		GameObject musicIntro = GameObject.Find("musicIntro");
		if (musicIntro) Destroy(musicIntro);

		//singleton managers (=> we have to create each manager only ONE time in the game)
		GameObject popupManager = GameObject.Find("popupManager");
		if (!popupManager) {
			popupManager = Instantiate(Resources.Load("Prefabs/UI/popupManager", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
			// Instantiate adds "(Clone)" to the name, so renaming is needed for later
			// GameObject.Find calls to match it.
			popupManager.name = "popupManager";
		}
		GameObject achievementManager = GameObject.Find("achievementManager");
		if (!achievementManager) {
			achievementManager = Instantiate(Resources.Load("Prefabs/UI/achievementManager", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
			achievementManager.name = "achievementManager";
		}
		GameObject parameterManagerObject = GameObject.Find("parameterManager");
		if (!parameterManagerObject) {
			parameterManagerObject = Instantiate(Resources.Load("Prefabs/UI/parameterManager", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
			parameterManagerObject.name = "parameterManager";
		}
		GameObject actionManager = GameObject.Find("actionManager");
		if (!actionManager) {
			actionManager = Instantiate(Resources.Load("Prefabs/UI/actionManager", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
			actionManager.name = "actionManager";
		}

		//singleton package Facebook (=> we have to create the package only ONE time in the game)
		GameObject facebook = GameObject.Find("FACEBOOK");
		if (!facebook) {
			facebook = Instantiate(Resources.Load("prefabs/FacebookAPI/FACEBOOK", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
		}

		GameObject iapManager = GameObject.Find("IAPmanager");
		if (!iapManager) {
			iapManager = Instantiate(Resources.Load("Prefabs/UI/IAPmanager", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
			iapManager.name = "IAPmanager";
		}

		// Load parameterManager and localizationManager (if we want to use them, we have to instanciante it ... Awake method)
		paramManager=(parameterManager) GameObject.Find("parameterManager").GetComponent(typeof(parameterManager));
		locaManager=(localizationManager) GameObject.Find("localizationManager").GetComponent(typeof(localizationManager));

		// Get current time
		GameObject.Find("timeManager").SendMessage("getTime");
    }



    public virtual void  playSound ( int id  ){
        // PlayerPrefs.GetInt returns 0 for a missing key, so there is no sound until "sound" is
        // saved as positive.
        if (PlayerPrefs.GetInt("sound")>0)
		GetComponent<AudioSource>().PlayOneShot(tabSound[id]);
    }

    public virtual IEnumerator  Start (){
        //the sound of the piece => play only when the game begin by using the minigame icon
        if (PlayerPrefs.GetInt("sound")>0){
            GameObject music = Instantiate(Resources.Load("Prefabs/musicMinigame", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
            music.name = "musicMinigame";
        }

        //adding money (parameter init => the signe exception does not appear, we are in the init situation)
        setMoney ( PlayerPrefs.GetInt("money"),true  );
        //adding diamond
        setDiamond ( PlayerPrefs.GetInt("diamond")  );

        //wait the end on loading the parameters
        while (! paramManager.allLoaded) {
			// Waits one frame per check. Nothing below may read hashPickaxe before allLoaded is
			// set.
			yield return null;
		}

        //hash with all the parameters of the gameModules
        hashPickaxe = paramManager.hashPickaxe;
		// Adding one second to leave time for the message "3, 2, 1, Go!" (1 sec per word)
        timeTotal = System.Convert.ToSingle(hashPickaxe["timer"]) + ( 1 );
        timerText.text = ((string)locaManager.getTextLocalized("localization_412"));
        timerOmbreText.text = timerText.text;
        //choice of the item at the end of the game(but not visible)
        setItem ();

        // Update ignores taps until this point, when the parameters are loaded and the item has
        // been chosen.
        tapToStart = true;
    }

    //message explain how to play ... with animation
    public virtual IEnumerator  startMessage (){
        //wait the user to read the message
        timerText.text = ((string)locaManager.getTextLocalized("localization_413"));
        timerOmbreText.text = timerText.text;
        yield return new WaitForSeconds (1.5f);

        timerText.text = "Go!";
        timerOmbreText.text = timerText.text;
        //wait the display of the "go!" message (1 sec)
        playSound ( 6 );
        yield return new WaitForSeconds ( 1 );

        //the game can start
        gameReady = true;
        //calcul the time used for the beginning animation
        initTime = Time.time;
    }

    //count down
    public virtual void  countdown (){
        //time left
        int time = (int)(timeTotal - (Time.time - initTime));
        // The cast drops the fraction, so with 0.9 s left time is already 0 and the game ends on
        // this frame. The clamp only keeps the display from showing a negative value.
        if (time < 0)  time = 0;
		// With a timer parameter of 30, timeTotal is 31, so the first frame after "Go!" shows 31s.
		timerText.text =  time + "s";
        timerOmbreText.text = time + "s";

        //if the game is finish, go to the end game screen
        if (time <= 0){
            // gameReady is cleared before endGame starts, so countdown stops being called and
            // endGame is started only once. timeLeft keeps the last value above zero.
            gameReady = false;
            StartCoroutine ( endGame ( string.Empty ) );
        }else
            //time left when the user touch the cube (to calculate the price of the item won)
            timeLeft = time;
    }

    //message EndGame
    public virtual IEnumerator  endGame (string item ){
        //wait one second (to see the time ticking)
        yield return new WaitForSeconds ( 1 );
        //popup upfated with the item won
        GameObject popup = Instantiate(Resources.Load("prefabs/UI/popup_pickaxe", typeof(GameObject)), new Vector3 ( 0.5f, 0.5f, 10 ), Quaternion.identity) as GameObject;
        // A timeout passes string.Empty as the item, while the explosion passes objectName.
        popupPickaxe scPopup = (popupPickaxe) popup.GetComponent(typeof(popupPickaxe));
        //message endgame
        StartCoroutine (scPopup.init( item , timeLeft));
    }

    /// <summary>
    /// Runs in two states. While gameReady is true it counts down and handles taps on the cube.
    /// Before that, while tapToStart is true, one tap starts the intro message.
    /// </summary>
    public virtual void  Update (){
        //if it is the end of the game, the user can stop touching the screen
        if (gameReady){
            //countdown method (decrease the remaining time)
            countdown();

            //Touch the cube ...
            if (Input.GetMouseButtonUp (0)) {
			    Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			    RaycastHit hit = new RaycastHit ();
			    if (Physics.Raycast (ray, out hit, 100)) {
                    // Each tap on BLOC adds speedInc (0.35) to speed, so the crack stages start at
                    // the 9th tap (3.15), the 18th (6.30) and the 32nd (11.20), and the 46th tap
                    // (16.10) makes the cube explode.
                    if (hit.collider.name == "BLOC"){
                        //increase the jump force
                        speed = speed + speedInc;
                        //state1 => no cracks
                        if (speed>=3 && speed<6){
                            //slightly cracks
					        BLOC.GetComponent<Renderer>().material.mainTexture = etatCube[0];
                            //one time we play the first crack sound
                            if (idCrack==0){
                                // idCrack only moves forward 0, 1, 2, 3, 4, so each crack sound
                                // plays once per game even though every tap inside a speed range
                                // enters that branch again.
                                playSound ( idCrack );
                                //next crack sound => should be the second sound
                                idCrack = 1;
                            }
                            //PickAxe touches the cube => cracks, shake ...
					        iTween.ShakePosition(BLOC, iTween.Hash("x", 0.1f, "y", 0.1f, "time", 0.5f));
                        }else if (speed>=6 && speed<11){
                            //medium cracks
					        BLOC.GetComponent<Renderer>().material.mainTexture = etatCube[1];
                            //one time we play the second crack sound
                            if (idCrack==1){
                                playSound ( idCrack );
                                //next crack sound => should be the third sound
                                idCrack = 2;
                            }
                            //PickAxe touches the cube => cracks, shake ...
					        iTween.ShakePosition(BLOC, iTween.Hash("x", 0.1f, "y", 0.1f, "time", 0.5f));
                        }else if (speed>=11 && speed<16){
                            //big cracks
					        BLOC.GetComponent<Renderer>().material.mainTexture = etatCube[2];
                            //one time we play the third crack sound
                            if (idCrack==2){
                                playSound ( idCrack );
                                //next crack sound => should be the fourth sound
                                idCrack = 3;
                            }
                            //PickAxe touches the cube => cracks, shake ...
					        iTween.ShakePosition(BLOC, iTween.Hash("x", 0.1f, "y", 0.1f, "time", 0.5f));
                        }else if (speed>16 && gameReady){
                            //no more time
                            gameReady = false;
                            //explode : Instantiate the cube explode ( particle animation )
                            GameObject cubeE = Instantiate(cubeExplode, new Vector3 ( -0.21f, ( -0.85f ), -3.4f ), Quaternion.identity) as GameObject;
                              //one time we play the fourth crack sound
                            if (idCrack==3){
                                playSound ( idCrack );
                                idCrack = 4;
                            }
                            //shadow disabled
                            ombreCube.GetComponent<Renderer>().enabled = false;
                            //cube disapear
                            BLOC.GetComponent<Renderer>().enabled = false;
                            //endgame message
                            StartCoroutine ( endGame ( objectName ) );
			            }
                    }
				}
            }
        }else if (tapToStart) 
        //the user has to touch the screen to begin the game
        if (Input.GetMouseButtonUp (0)) {
            // Cleared at once so startMessage runs only once. gameReady stays false during the
            // message, so taps on the cube do nothing until "Go!" has been shown.
            tapToStart = false;
            //the game can start
            StartCoroutine( startMessage () );
        }
    }
	
    //method calculing the item won regarding the drop frequencies
    public virtual void  setItem (){
        //randow number between 0 and 100 
        float hazard = Random.Range ( 0f, 100f );
        //proba du bid ( chance of each item)
        float piece = System.Convert.ToSingle(hashPickaxe["dropPiece"]);
        // These drop values are used on the same 0 to 100 scale as hazard.
        float coffre = System.Convert.ToSingle(hashPickaxe["dropCoffre"]);
        float billet = System.Convert.ToSingle(hashPickaxe["dropTicket"]);
        float thermo = System.Convert.ToSingle(hashPickaxe["dropThermo"]);
        float plume = System.Convert.ToSingle(hashPickaxe["dropPlume"]);
        float seche = System.Convert.ToSingle(hashPickaxe["dropSeche"]);

        //if hazard <= piece => the camera of the item won is going to be a piece (etc)
        if (hazard <= piece){
            objectName = "piece";
        }else if (hazard > piece && hazard <= piece + coffre){
            // The drop values are stacked into ranges on the 0 to 100 scale of hazard. With
            // dropPiece 40 and dropCoffre 20, a hazard of 50 falls in (40, 60] and gives coffre.
            objectName = "coffre";
        }else if (hazard > piece+coffre &&  hazard <= piece + coffre + billet){
            objectName = "ticket";
        }else if (hazard > piece+coffre+billet && hazard <= piece + coffre + billet + thermo){
            objectName = "thermo";
        }else if (hazard > piece+coffre+billet+thermo  && hazard <= piece + coffre + billet + thermo + plume){
            objectName = "plume";
        }else if (hazard > piece+coffre+billet+thermo+plume  && hazard <= piece + coffre + billet + thermo + plume + seche){
            objectName = "seche";
        }

        //go to resources and get the camera corresponding to the item won
        objectToWin = Instantiate(Resources.Load("prefabs/PICKAXE/" + objectName, typeof(GameObject)), objectPlacement.transform.position, Quaternion.identity) as GameObject;

    }

    //add/remove some diamonds and refresh the counter
    public virtual string setDiamond ( int howMany  ){
        // diamond starts at 0, so the call from Start sets it to the saved count and later calls
        // add to it.
        diamond += howMany;
        //cant be negative
        if (diamond<0) diamond = 0;
        //refresh text
        string numText = (diamond+string.Empty);
        diamondText.GetComponent<GUIText>().text = numText;
        //Text shadows
		foreach(Transform child in diamondText.transform) {
			// Each child holds a shadow copy of the counter and must show the same text.
			child.GetComponent<GUIText>().text = diamondText.GetComponent<GUIText>().text;
		}
        //save new score
        PlayerPrefs.SetInt("diamond",diamond);
        return "done";
    }

    //add/remove some money and refresh the counter
    public virtual string setMoney ( int howMany , bool init ){
        //not enought
        if (!init && howMany < 0 && money < Mathf.Abs(howMany) ){
            // Returns without changing money. For example, with money 50 a call with -80 is
            // refused. init skips this check, which is what lets Start load the saved amount.
            return "notEnough";
        }
            money += howMany;
            //cant be negative
            if (money<0) money = 0;
            //refresh text
            string texte = arrangeNumber(money+string.Empty);
            moneyText.GetComponent<GUIText>().text = texte;
            //Text shadows
		    foreach(Transform child in moneyText.transform) {
			    child.GetComponent<GUIText>().text = moneyText.GetComponent<GUIText>().text;
		    }
            //save new score
            PlayerPrefs.SetInt("money",money);
            return "done";
    }

    //1000 => 1,000 ; 1000000 => 1,000,000 ...
    public virtual string arrangeNumber ( string str  ){
        // Only strings of 4 to 7 characters get commas. Shorter or longer ones come back
        // unchanged, so 12345678 is shown without separators.
        if (str.Length == 4)
            str = str.Insert(1, ",");
        else if (str.Length == 5)
            str = str.Insert(2, ",");
        else if (str.Length == 6)
            str = str.Insert(3, ",");
        else if (str.Length == 7){
            str = str.Insert(1, ",");
            // Index 5 counts the comma inserted on the line above: 1234567 becomes 1,234567 and
            // then 1,234,567.
            str = str.Insert(5, ",");
        }
        return str;
    }

	 public virtual void Main (){}
}
