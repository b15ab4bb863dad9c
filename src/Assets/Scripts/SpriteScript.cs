/*
 * Turns saved player upgrades and purchases into flight tuning and keeps the on-screen coin and
 * diamond counters in step with PlayerPrefs. applyStatItem reads four comma-separated stat strings
 * and derives speed, braking, gravity, propulsion, launch and booster values. addBonusEffect then
 * scales several of those same fields, so it must run after applyStatItem, because applyStatItem
 * assigns them outright and would wipe the bonus. setFuel depends on isOneshotBooster, which only
 * applyStatItem sets. Each currency method changes its counter, rewrites the GUIText and every
 * child GUIText, then writes the total back to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public partial class SpriteScript : MonoBehaviour
{
    public GameObject obJoystick;
    public Joystick joy;
    int maxDistance = 0;
    bool maxDistanceRecord;
    
    int maxVitesse = 0;
    bool maxVitesseRecord;
    
    int maxAltitude = 0;
    bool maxAltitudeRecord;
    
    int maxDestruction = 0;
    bool maxDestructionRecord;

    int maxVol = 0;
    bool maxVolRecord;

    //System de sauvegarde destruction
    UnityScript.Lang.Array arDestruction = new UnityScript.Lang.Array(new object[] { 0, 0, 0, 0, 0 });
    
    int currentMaxDistance;
    int currentMaxAltitude;
    int currentMaxVitesse;
    int currentTime;

    public bool accelerometre;
    bool onRampe = true;
    
    troughtThing trought;
    
    bool inAnimation;
    public GameObject HEART;
    public GameObject missionSystem;
    public missionSystem missionSystemScript;
    public GameObject btMission;
    public GameObject btPause;
    public GameObject btJump;
    public GameObject FXJump;
    public GameObject btBoost;
    public Texture2D btBoostUnpressed;
    public Texture2D btBoostPressed;
    bool onJump;
    bool bonusLaunch;
    public GameObject btPlus;
    bool onPlus;
    public GameObject btPlusDiamond;
    bool onPlusDiamond;
    public GameObject blocDistance;
    public GameObject objectCibleur;
    public GameObject blocPropeller;
    public GameObject blocBoost;
    GameObject UIaiguille;
    GameObject blocUI;
    GameObject altimetre;
    GameObject warningAltitude;
    public GameObject barLaunch;
    public GameObject barPower;
    public GameObject maxPower;
    public GameObject blocHeat;
    public GameObject aiguilleHeat;
    public GameObject materialFondHeat;
    public GameObject finger;
    public GameObject pingu;
    public string currentVector = "right";
    public Transform Tground;
    public GameObject decor;
    public ground groundElement;
    public GameObject spritePivot;
    public bool fly;
    public bool dead;
    bool fixeSprite;
    public GameObject rampe;
    public Transform pivot;
    public Transform spriteFixation;
    public float speed;
    public float slideVirtualSpeed;
    float speedXpropulseur;
    /// <summary>
    /// Starting value only; applyStatItem replaces it with 75 plus half of statVitesse, and owning
    /// the first booster then multiplies the result.
    /// </summary>
    public float maxSpeed = 150;
    public float altitude;
    float verticalSpeed;
    float startTimeInFly;
    float timeInFly;
    float pauseTimeInFly;
    /// <summary>
    /// freinageVertical, accelerationVertical and freinageConstant are defaults that applyStatItem
    /// overwrites from the saved stats.
    /// </summary>
    float rotationFactor = 0.3f;
    float freinageVertical = 2.618f;
    float accelerationVertical = 3.14159f;
    float freinageConstant = 0.01f;
    /// <summary>
    /// Negative means downward pull; applyStatItem sets it to -8 minus statPoids/10, and the dodo
    /// costume and second booster then divide it, which shrinks its magnitude.
    /// </summary>
    public float gravity = -8;
    bool onGround;
    bool onPreGround;
    bool onMyBack;
    public GameObject plane;
    public GameObject boosterObject;
    public GameObject bonusObject;
    UnityScript.Lang.Array boosterFxObject = new UnityScript.Lang.Array();
    public GameObject slider;
    public string flyType = "planeur";
    public string oldFlyType;
    public bool withBooster = true;
    public bool withSlider = true;
    /// <summary>
    /// sliderPower, boosterPower, propellerPower and launchPower below are also recomputed by
    /// applyStatItem, so these initial values only matter if it never runs.
    /// </summary>
    public float sliderPower = 2;
    public float boosterPower = 0.2f;
    public float fuelQuantity = 10;
    public float fuelComsuption = 0.5f;
    public GameObject jaugeBooster;
    public float propellerQuantity = 100;
    public float propellerPower = 1.6f;
    public string propellerSide = "up";
    public float launchPower = 1.5f;
    public Transform speedFX;
    bool useBooster;
    float addMore;

    //monnaie
    public int money;
    /// <summary>
    /// setDiamond and setDiamondNoAnimation clamp this at zero after adding;
    /// diamantIncrementationPack adds without clamping.
    /// </summary>
    public int diamond;
    public GameObject diamondText;
	public GameObject compteurMoney;
	GameObject moneyText;
    public TextMesh propellerText;
    public GUIText altText;
    public GUIText speedText;
    public GUIText distText;

    //rampe
    public GameObject leftPillar;
    public Collider leftWallPillar;
    public GameObject rightPillar;
    public GameObject tremplin;
    public float leftPillarHeight;
    public float rightPillarHeight;
    public float rampeSize = 0;
    
    //smoke
	GameObject smokePouf;
	bool inWater;

    //pause statut
    public bool inPause;
    GameObject pauseScreen;
    bool onPause;

    //récup de données
    UnityScript.Lang.Array arStuff = new UnityScript.Lang.Array();
    
    //achiev
    public GameObject gfxPuppet;
    
    public GameObject achievementManagerOB;
    public achievementManager achievManager;
    
    /// <summary>
    /// statExplosion and statRebond start at zero and are increased by applyStatItem, not assigned.
    /// </summary>
    float statExplosion;
    float statRebond;

    //startSlide
    public int startSlideDistance;
    public int endSlideDistance;

    //détecteur rotation booster
    int rotateSide;
    int currentRotation;

    //callBack
    int nbFlip;
    int nbBackFlip;
    
    //ActionManager
    GameObject actionManager;
    
    //parameterManager
    parameterManager paramManager;
    
    //popupManager
    popupManager popManager;

    //IAPmanager
    IAPmanager inAppManager;

    //help Screen
    bool inHelpScreen;
    string activeHelp;
    UnityScript.Lang.Array arListHelp = new UnityScript.Lang.Array();
    bool helpInClose;
    bool onCloseHelp;
    GameObject btCloseHelp;
    
    sliding slidingFX;
    
    //hint système
    public GameObject txtTapote;

    //système de chaleur
    float boosterHeat;
    float maxHeat = 100;
    float heatPower = 1;
    /// <summary>
    /// statOneshot is assigned from the fourth saved boost field; any value above zero switches
    /// isOneshotBooster on for the run.
    /// </summary>
    float statRecycle;
    int statOneshot;
    float oneshotTimer;
    bool isOneshotBooster;
    
    //frottement
    int fuelAddedPerBidon = 10;
    public GameObject frottement;
    GameObject objFrottement;
    public int nbSpinCard = 0;
	float missionSystemPosX;
    float btPausePosY;
    float blocDistanceY;
    float blocUIX;
    Vector3 btBoostPos;
	bool waitingLaunchTime;
    
    
    string sideSlide;
    
    public GameObject pilierSpin;
    int helpBoostPart;
    
    int haveBooster0;
    int haveBooster1;
    int haveBooster2;
    
    public Texture2D[] textureBoosterIG;
    
    /// <summary>
    /// Counts booster icons already placed; addBonusEffect uses it as the slot index and never
    /// resets it, so a second call would keep counting.
    /// </summary>
    int currentBonus = 0;
    
    
    
    
    
    /// <summary>
    /// These stat fields start at zero and applyStatItem adds the parsed values to them, so calling
    /// it twice doubles every stat except statOneshot.
    /// </summary>
    float statPoids;
    float statFlottaison;
    float statVitesse;
    float statPropulsion;
    float statRadioactivite;
    float statProjection;
    float statMultiplier;
    
    GameObject obSol;
    
    public virtual void Awake()
    {
    }
    /// <summary>
    /// Flags slot id as done; the array starts with five zero slots, so ids 0 to 4 address existing
    /// entries.
    /// </summary>
    public virtual void setArDestruction(int id){ arDestruction[id] = 1; }
    public virtual void applyStatItem()
    {
	    	// Each saved string must hold enough comma-separated fields for the indexes read
	    	// below, otherwise the array access throws IndexOutOfRangeException.
	    	string loadStat = PlayerPrefs.GetString("statPlaneur");
	    	string[] arSplit = loadStat.Split(new char[] { ',' });
	    	string statP = arSplit[0];
	    	string statF = arSplit[1];
	    	string statV = arSplit[2];
	    	string statRo = arSplit[3];
	    	
	    	statPoids += UnityBuiltins.parseFloat(statP);
	    	statFlottaison += UnityBuiltins.parseFloat(statF);
	    	statVitesse += UnityBuiltins.parseFloat(statV);
	    	statPropulsion += UnityBuiltins.parseFloat(statRo);
	    	
	    	//puppet
	    	string loadStat2 = PlayerPrefs.GetString("statPuppet");
	    	string[] arSplit2 = loadStat2.Split(new char[] { ',' });
	    	string statE = arSplit2[0];
	    	
	    	statExplosion += UnityBuiltins.parseFloat(statE);
	    	
	    	//luge
	    	string loadStat3 = PlayerPrefs.GetString("statLuge");
	    	string[] arSplit3 = loadStat3.Split(new char[] { ',' });
	    	string statR = arSplit3[0];
	    	string statProj = arSplit3[1];
	    	
	    	// The first luge field feeds statProjection, which drives sliderPower, and the second
	    	// feeds statRebond, which drives launchPower.
	    	statProjection += UnityBuiltins.parseFloat(statR);
	    	statRebond += UnityBuiltins.parseFloat(statProj);
	    	
	    	print("stat rebond = "+statRebond+" statProjection = "+statProjection);
	    	
	    	//boost
	    	string loadStat4 = PlayerPrefs.GetString("statBoost");
	    	string[] arSplit4 = loadStat4.Split(new char[] { ',' });
	    	string statM = arSplit4[0];
	    	string statReC = arSplit4[1];
	    	string statOne = arSplit4[2];
	    	
	    	statMultiplier += UnityBuiltins.parseFloat(statM);
	    	statRecycle += UnityBuiltins.parseFloat(statReC);
	    	// Assigned, not accumulated, unlike the other stats.
	    	statOneshot = UnityBuiltins.parseInt(statOne);
	    	if(statOneshot >0)isOneshotBooster = true;
	    	
	    	
	    	// Example with statVitesse 50: maxSpeed becomes 75 + 25 = 100, and
	    	// accelerationVertical below becomes 5 - (5 / 2.1), about 2.62.
	    	maxSpeed = 75 + (statVitesse/2);
	    	
			// Example with statFlottaison 25: freinageVertical is 1 + 2.5 / 2.5 = 2, and
			// freinageConstant is 0.025 - 25/16000 = 0.0234375.
			freinageVertical = 1 + (statFlottaison/10/2.5f);
			accelerationVertical = 5-((statVitesse/10)/2.1f);
			freinageConstant = 0.025f - (statFlottaison/16000);
			
			// Example with statPoids 20 gives gravity -10; statPropulsion 40 gives propellerPower
			// 0.3 + 4/20 = 0.5.
			gravity = -8 -(statPoids/10);
			propellerPower = 0.3f + ((statPropulsion/10)/20);
			sliderPower= 1 + (statProjection/10/2.5f);
			
			// rampeSize weighs four times as much as the stat term; statRebond 25 with rampeSize
			// 0.5 gives 1 + 1 + 2 = 4.
			launchPower = 1 + ((statRebond/10/2.5f)+(rampeSize*4));
			
			// Example with statMultiplier 30: 0.05 + 0.3 = 0.35.
			boosterPower = 0.05f + ((statMultiplier/10/10));
			
			// A one-shot booster takes the raw multiplier as its power, and the boost and heat
			// blocks are moved to local x -1000, far from their usual place.
			if(isOneshotBooster)
			{
				boosterPower = statMultiplier;
				Vector3 blocBoostPos = blocBoost.transform.localPosition;
				blocBoostPos.x = -1000;
				blocBoost.transform.localPosition = blocBoostPos;
				Vector3 blocHeatPos = blocHeat.transform.localPosition;
				blocHeatPos.x = -1000;
				blocHeat.transform.localPosition = blocHeatPos;
			}
    }
    
    
    public virtual void setFuel()
    {
    	// Order matters: withBooster false is checked second, so it zeroes fuel even for a
    	// one-shot booster.
    	if(isOneshotBooster)fuelQuantity = 100;
    	if(withBooster == false)fuelQuantity = 0;
    	
    	// With zero fuel and no one-shot, the button shows the unpressed texture at alpha 0.2. Any
    	// positive fuel, including the one-shot 100, gets alpha 0.5. A one-shot with booster
    	// disabled, or negative fuel, leaves the button untouched.
    	if(fuelQuantity == 0 && !isOneshotBooster)
    	{
    		btBoost.GetComponent<GUITexture>().texture = btBoostUnpressed;
    		var alpha = 0.2f;
		    var guiTextureColor = btBoost.GetComponent<GUITexture>().color;
		    guiTextureColor.a = alpha;
		    btBoost.GetComponent<GUITexture>().color = guiTextureColor;
    	}
    	else if(fuelQuantity > 0)
    	{
    		var alpha = 0.5f;
		    var guiTextureColor = btBoost.GetComponent<GUITexture>().color;
		    guiTextureColor.a = alpha;
		    btBoost.GetComponent<GUITexture>().color = guiTextureColor;
    	}
    	if(!isOneshotBooster)
    	{
    		Vector3 jaugeScale = jaugeBooster.transform.localScale;
    		// Gauge width is the fuel as a fraction of 100, so 10 units shows a 0.1-wide bar;
    		// one-shot boosters always show an empty gauge.
    		jaugeScale.x = fuelQuantity/100;
    		jaugeBooster.transform.localScale = jaugeScale;
    	}else
    	{
    		Vector3 jaugeScale = jaugeBooster.transform.localScale;
    		jaugeScale.x = 0;
    		jaugeBooster.transform.localScale = jaugeScale;
    	}
    }
    public virtual void MoneyIncrementation(int n, Vector3 pos, bool generate) // incrémente l'argent du joueur
    {
    	if(generate)
    	{
	    	// The world position is converted to viewport coordinates, 0 to 1 across the screen,
	    	// so the coin prefab appears over the spot where the coin was earned.
	    	Vector3 pos2D = Camera.main.WorldToViewportPoint(pos);
	    	GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/UI/coin2D", typeof(GameObject)), pos2D, Quaternion.identity);
    	}
        // No lower bound is applied, so a negative n can take money below zero.
        money += n;
        
		string strArranged = arrangeNumber(""+money);
		moneyText.GetComponent<GUIText>().text = strArranged;
		
        // Every child under moneyText must carry a GUIText, otherwise GetComponent returns null
        // and the assignment throws.
        foreach(Transform child in moneyText.transform)
        {
        	child.GetComponent<GUIText>().text = strArranged;
        }
        
        PlayerPrefs.SetInt("money", money);
    }
    public virtual void setDiamond(int howMany)
    {
    	diamond += howMany;
    	if(diamond < 0) diamond = 0;
    	// Diamonds are shown without the thousands commas that arrangeNumber gives money.
    	string strT = "" + diamond;
    	diamondText.GetComponent<GUIText>().text = strT;
    	
    	foreach(Transform child in diamondText.transform)
        {
        	child.GetComponent<GUIText>().text = diamondText.GetComponent<GUIText>().text;
        }
    	PlayerPrefs.SetInt("diamond", diamond);
    }
    public virtual IEnumerator setDiamondNoAnimation(int howMany)
    {
    	// Must be started with StartCoroutine. The purchased amount is credited first, then the
    	// in-game revive price is taken by setDiamond below. Example: 3 diamonds, howMany 50,
    	// price 10 gives 53, then 43.
    	diamond += howMany;
    	if(diamond < 0)diamond = 0;
    	string strTune = "" + diamond;
    	diamondText.GetComponent<GUIText>().text = strTune;
    	foreach(Transform child in diamondText.transform)
        {
        	child.GetComponent<GUIText>().text = diamondText.GetComponent<GUIText>().text;
        }
    	PlayerPrefs.SetInt("diamond", diamond);
        yield return new WaitForSeconds(0.2f);
        playSound(15);
        reviveUsed = true;
        reviveAnimation = true;
        popupReviveHere = false;
        // Moving the IAP popup to (-10, -10) takes it out of the 0 to 1 viewport range used by the
        // GUI elements.
        popupReviveIAP.transform.position = new Vector3(-10, -10, popupReviveIAP.transform.position.z);
        // Requires a scene object named unityAnalytics; GameObject.Find returns null otherwise and
        // SendMessage would throw.
        GameObject.Find("unityAnalytics").SendMessage("customEvent", "revive_quick_buy");
        
        setDiamond(-paramManager.priceReviveInGame);
    	// The revive flight restarts only after the price has been deducted and the revive flags
    	// set.
    	StartCoroutine(reDecollage());
    }
    public virtual IEnumerator MoneyIncrementationPack(int n, Vector3 pos, bool generate)
    {
    	if(generate)
    	{
	    	Vector3 pos2D = Camera.main.WorldToViewportPoint(pos);
	    	// Five coin sprites are spawned, one per physics step, before the whole amount n is
	    	// credited at once.
	    	for (int nb = 0 ; nb < 5 ; nb++)
	    	{
		    	GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/UI/coin2D", typeof(GameObject)), pos2D, Quaternion.identity);
		    	yield return new WaitForFixedUpdate();
	    	}
    	}
    	// Waits one more frame after the coins, or right away when generate is false, before
    	// crediting.
    	yield return null;
    	money += n;
        
		string strArranged = arrangeNumber(""+money);
		moneyText.GetComponent<GUIText>().text = strArranged;
		
        foreach(Transform child in moneyText.transform)
        {
        	child.GetComponent<GUIText>().text = strArranged;
        }
        
        PlayerPrefs.SetInt("money", money);
    }
    public virtual IEnumerator diamantIncrementationPack(int n, Vector3 pos, bool generate)
    {
    	if(generate)
    	{
    		Vector3 pos2D = Camera.main.WorldToViewportPoint(pos);
	    	for (int nb = 0 ; nb < 5 ; nb++)
	    	{
		    	// Same five-step spawn as the coin pack but with the diamond prefab; the credit
		    	// follows straight after, with no extra frame wait.
		    	GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/UI/diamant2D", typeof(GameObject)), pos2D, Quaternion.identity);
		    	yield return new WaitForFixedUpdate();
	    	}
    	}
    	
    	diamond += n;
    	string strArranged = ""+diamond;
    	diamondText.GetComponent<GUIText>().text = strArranged;
    	foreach(Transform child in diamondText.transform)
        {
        	child.GetComponent<GUIText>().text = strArranged;
        }
    	PlayerPrefs.SetInt("diamond", diamond);
    }
    public virtual string arrangeNumber(string str)
    {
    	// Inserts thousands commas by string length: "1234" gives "1,234", "12345" gives "12,345"
    	// and "123456" gives "123,456". Strings shorter than 4 or longer than 7 characters are
    	// returned unchanged.
    	if(str.Length == 4) str = str.Insert(1,",");
        else if(str.Length == 5) str = str.Insert(2,",");
    	else if(str.Length == 6) str = str.Insert(3,",");
        else if(str.Length == 7)
        {
        	// For seven digits the second insert index counts the first comma: "1234567" becomes
        	// "1,234567", then "1,234,567".
        	str = str.Insert(1,",");
        	str = str.Insert(5,",");
        }
        return str;
    }
    //system bonus
    public virtual void addBonusEffect()
    {
    	// Gravity is negative, so dividing shrinks the pull: -8 becomes about -7.48.
    	if(costumeDodo) gravity/=1.07f;
    	
    	haveBooster0 = PlayerPrefs.GetInt("haveBooster0");
    	haveBooster1 = PlayerPrefs.GetInt("haveBooster1");
    	haveBooster2 = PlayerPrefs.GetInt("haveBooster2");
    	
    	// This local shadows the bonusObject field and is looked up by the scene name bonusIG; the
    	// icons are parented to it.
    	GameObject bonusObject = GameObject.Find("bonusIG");
    	GameObject oneBonus = null;
    	// Each owned booster, flagged 1 in PlayerPrefs, spawns its icon far off at (1000, 1000),
    	// parents it, then places it at 0.055 times its slot. Owned icons therefore sit at x 0,
    	// 0.055 and 0.11 in booster order.
    	if(haveBooster0 == 1)
    	{
    		oneBonus = (GameObject)Instantiate(Resources.Load("Prefabs/UI/boosterIG", typeof(GameObject)), new Vector3(1000, 1000, 2), Quaternion.identity);
    		oneBonus.GetComponent<GUITexture>().texture = textureBoosterIG[0];
    		oneBonus.transform.parent = bonusObject.transform;
    		oneBonus.transform.localPosition = new Vector3(0.055f*currentBonus, 0, 2);
    		
    		// The first booster raises top speed and divides both braking terms by the same
    		// multiplier.
    		maxSpeed*=paramManager.multiplicateurBooster1;
		    freinageVertical /=paramManager.multiplicateurBooster1;
		    freinageConstant /=paramManager.multiplicateurBooster1;
    		
    		currentBonus++;
    	}
    	if(haveBooster1 == 1)
    	{
    		oneBonus = (GameObject)Instantiate(Resources.Load("Prefabs/UI/boosterIG", typeof(GameObject)), new Vector3(1000, 1000, 2), Quaternion.identity);
    		oneBonus.GetComponent<GUITexture>().texture = textureBoosterIG[1];
    		oneBonus.transform.parent = bonusObject.transform;
    		oneBonus.transform.localPosition = new Vector3(0.055f*currentBonus, 0, 2);
    		
    		// The second booster weakens gravity by the parameter manager's multiplier.
    		gravity /=paramManager.multiplicateurBooster2;
    		
    		currentBonus++;
    	}
    	if(haveBooster2 == 1)
    	{
    		oneBonus = (GameObject)Instantiate(Resources.Load("Prefabs/UI/boosterIG", typeof(GameObject)), new Vector3(1000, 1000, 2), Quaternion.identity);
    		oneBonus.GetComponent<GUITexture>().texture = textureBoosterIG[2];
    		oneBonus.transform.parent = bonusObject.transform;
    		oneBonus.transform.localPosition = new Vector3(0.055f*currentBonus, 0, 2);
    		
    		// The third booster lowers fuel burn per use by dividing consumption.
    		fuelComsuption/=paramManager.multiplicateurBooster3;
    		
    		currentBonus++;
    	}
    	
    	// The icon row shifts right by 0.055 for one icon and 0.0275 for two; with three or none
    	// it stays where it is.
    	if(currentBonus == 1)
    	{
    		Vector3 bonusPos = bonusObject.transform.localPosition;
    		bonusPos.x += 0.055f;
    		bonusObject.transform.localPosition = bonusPos;
    	}
    	else if(currentBonus == 2)
    	{
    		Vector3 bonusPos = bonusObject.transform.localPosition;
    		bonusPos.x += 0.0275f;
    		bonusObject.transform.localPosition = bonusPos;
    	}
    }
    public virtual void setMoneyClikable(bool b)
    {
		if(!b)
		{
			// The tweens ignore time scale, so the counters slide over 0.2 seconds even while the
			// game is paused. Hiding the plus icons moves the texts to x 0.07 and 0.0575; showing
			// them moves the texts left to 0.0357 and 0.024.
			iTween.MoveTo(moneyText, iTween.Hash ("x", 0.07f, "easeType", "EaseOutSine", "islocal", true, "ignoretimescale", true, "time", 0.2f));
			iTween.MoveTo(diamondText, iTween.Hash ("x", 0.0575f, "easeType", "EaseOutSine", "islocal", true, "ignoretimescale", true, "time", 0.2f));
			gfxPlusMoney.enabled = false;
			gfxPlusDiamond.enabled = false;
		}
		else
		{
			iTween.MoveTo(moneyText, iTween.Hash ("x", 0.0357f, "easeType", "EaseOutSine", "islocal", true, "ignoretimescale", true, "time", 0.2f));
			iTween.MoveTo(diamondText, iTween.Hash ("x", 0.024f, "easeType", "EaseOutSine", "islocal", true, "ignoretimescale", true, "time", 0.2f));
			gfxPlusMoney.enabled = true;
			gfxPlusDiamond.enabled = true;
		}
    }
    
    string deathType;
    GameObject endStory;
    int slideUpdating;
	public bool magnetGold;
	public bool doubleGold;
	public bool moreAlbatros;
	public bool lessMammouth;
	public bool mammouthCash;
	public bool swimmingMoney;
	public bool moreFuel;
	public bool tripleCoinDestruction;
	
	public bool goldenTicket;

	public bool panicButton;
	public bool costumePanda;
	public bool costumeTroll;
	public bool costumePig;
	public bool costumeSuper;
	public bool costumeDodo;

	float depthSwim;

	/// <summary>
	/// Set by setDiamondNoAnimation when a revive is bought with diamonds, together with
	/// reviveAnimation, while popupReviveHere is cleared.
	/// </summary>
	bool reviveUsed;
	public AudioClip[] soundTab;

	UnityScript.Lang.Array distanceAchievementFly = new UnityScript.Lang.Array();
	UnityScript.Lang.Array distanceAchievementFlyInvert = new UnityScript.Lang.Array();
	UnityScript.Lang.Array distanceAchievementSlide = new UnityScript.Lang.Array();
	UnityScript.Lang.Array distanceAchievementSlideInvert = new UnityScript.Lang.Array();
	bool popupReviveHere;
	public GameObject popupRevive;
	public GameObject btYesRevive;
	public GameObject btNoRevive;
	public GUIText reviveNb;
	
	public GameObject popupReviveNoHeart;
	public GameObject btYesReviveNoHeart;
	public GameObject btNoReviveNoHeart;
	public GUIText priceRevive;
	
	
	bool onBtYesReviveNoHeart;
	bool onBtNoReviveNoHeart;

	/// <summary>
	/// This IAP revive popup is hidden by setDiamondNoAnimation after a quick diamond purchase,
	/// which then pays for the revive.
	/// </summary>
	public GameObject popupReviveIAP;
	public GameObject btYesReviveIAP;
	public GameObject btNoReviveIAP;
	public GUIText priceReviveIAP;
	
	bool onBtYesReviveIAP;
	bool onBtNoReviveIAP;
	bool onBtYesRevive;
	bool onBtNoRevive;
	
	bool reviveAnimation;
	
	float timerRevive = 3;
	float initTimerRevive;
	public int dropRateAblatrosDiamond;
	public GUITexture gfxPlusMoney;
	public GUITexture gfxPlusDiamond;
	
	//achiev alti
	int achievAlti1;
	int achievAlti2;
	int achievAlti3;
	int achievAlti4;
	int achievAlti5;
	
	bool haveExplosed;
}
