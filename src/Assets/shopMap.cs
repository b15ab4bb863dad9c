/*
 * Runs a shop and inventory panel built from legacy GUITexture and GUIText objects. initShop takes
 * a four-part array, loads item tables from parameterManager and then either builds a horizontally
 * scrolling row of item prefabs or shows a ramp-upgrade panel. Update turns mouse presses into
 * drag scrolling with inertia and snapping, and into press-then-release clicks that run
 * buttonAnimation, which carries out buying, equipping, unequipping, fuel refills and ramp
 * upgrades. Purchases and equipment persist in PlayerPrefs as integer flags and comma-joined
 * strings, with arStuff holding the equipped asset per category index idShop. The inAnimation
 * flag, mirrored on the map or menu camera script, blocks input while tweens and coroutines run.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class shopMap : MonoBehaviour
{
	/// <summary>
	/// Awake assigns only one of this and mainMapScript, chosen by whether the loaded level is
	/// named newMap, so most branches below test the level name again before choosing which script
	/// to call.
	/// </summary>
	private menu mainMenuScript;
	private mapScript mainMapScript;
	private localizationManager locaManager;
	
	/// <summary>
	/// Header icon of the panel, loaded from Resources by shop type, or the inventory icon in
	/// inventory mode; set to null when the texture is not found.
	/// </summary>
	public GUITexture icon;
	public GUIText titleText , titleOmbreText, descrText;
	/// <summary>
	/// Horizontal step between item prefabs in the container's local x, and also the snapping unit
	/// of the scroll. With 0.2, item i sits at local x 0.2*i-0.1, so item 3 is at 0.5.
	/// </summary>
	public float spaceBetweenItem = 0.2f;
	public GameObject obAlpha,containerItem,btClose;
	/// <summary>
	/// Each on... flag is set when the mouse goes down over its button and is required again on
	/// release, so a click fires only when both press and release land on the same button.
	/// </summary>
	private bool onClose;

	/// <summary>
	/// Captured in initShop; shopRampe(false) restores the container's y from it after the ramp
	/// panel pushed the items off screen.
	/// </summary>
	private Vector3 initPosContainerItem;
	/// <summary>
	/// Instantiated item prefabs in build order, so the list index equals the item's key in
	/// hashShopItem.
	/// </summary>
	private UnityScript.Lang.Array itemList = new UnityScript.Lang.Array();
	private GameObject coinBarre;
	/// <summary>
	/// Shop category key: used as the hashMap key for titles, for the id_ PlayerPrefs key read in
	/// buildItemList, and rewritten by switchShop.
	/// </summary>
	private string typeShop = "planeurs";
	/// <summary>
	/// Category index 0 to 4 that setIconeStuff derives from shopContent; it indexes arStuff and
	/// forms the betterItem_ PlayerPrefs keys.
	/// </summary>
	private int idShop;
	/// <summary>
	/// Item table keyed by decimal strings "0", "1", ...; buildItemList, setFiche and the scroll
	/// clamp all count on these keys being consecutive from zero.
	/// </summary>
	private Hashtable hashShopItem = new Hashtable();
	/// <summary>
	/// Entry shown on the detail card, set by setFiche; the buy button handler and equipeStuff read
	/// price, saveName, asset and stats from it.
	/// </summary>
	private Hashtable hashCurrentItem;
	
	public GameObject containerRampe,containerFiche;
	public GUIText btBuyText,itemName,categorie,itemDescr,itemPrice;
	public GUITexture bigItem;
	public Texture2D imgBtBuy,imgBtEquipped,imgBtDesequipped;
	public GameObject btBuy;
	/// <summary>
	/// Press flag of the buy/equip button; see onClose.
	/// </summary>
	private bool onBtBuy;
	
	public GUITexture imgCoin,imgPromo;
	public Texture2D texDiamond,texCoin;
	public GUIText promoPrice;
	
	//scroll items
	private int selectedItem;
	private Vector3 initClicVector = Vector3.zero;
	private float magnitude;
	/// <summary>
	/// Leftmost container x allowed is -lengthScroll; set in buildItemList from the number of shown
	/// items.
	/// </summary>
	private float lengthScroll;
	/// <summary>
	/// Rightmost container x allowed while dragging; resetShop sets it to 0.5.
	/// </summary>
	private float startContainerPosX;
	
	private Vector3 scrollPositionText = Vector3.zero;
	private bool scrolling;
	private float scrollPositionTextDelta;
	private float initScrollX;
	/// <summary>
	/// Smoothed container x that SmoothDamp moves each frame. After every tween the coroutines copy
	/// the real container x back into it, otherwise the next scroll frame would jump back to a
	/// stale value.
	/// </summary>
	private float lissage;
	/// <summary>
	/// SmoothDamp velocity shared by all scroll calls; it carries momentum from one frame to the
	/// next.
	/// </summary>
	private float zVelocity = 0.0F;
	private float oldPosX;
	/// <summary>
	/// Nearest item index with the sign flipped: container x 0.5 gives 0 (item 0 centered) and x
	/// 0.1 gives (0.1-0.5)/0.2 = -2 (item 2 centered).
	/// </summary>
	private int prox;
	/// <summary>
	/// Starts true, so Update ignores input until buildItemList or the ramp path of getHashShop
	/// clears it.
	/// </summary>
	private bool inAnimation = true;
	/// <summary>
	/// Pointer viewport position of the previous scroll frame, used to derive the fling speed.
	/// </summary>
	private Vector3 posEnd;
	
	public GameObject[] listCategorieShop;
	public GameObject[] listCategorieStuff;
	public GameObject iconCategory;
	private int currentCat;
	public Texture2D ongletSelected,ongletUnselected;
	/// <summary>
	/// Index of the last category tab hit on mouse down.
	/// </summary>
	private int onBtn;
	
	private TextAsset shopData;
	
	/// <summary>
	/// Base ramp prices come from parameterManager; the current prices grow with the ramp power in
	/// setRampeSize.
	/// </summary>
	private int rampeLeftPrice,rampeRightPrice,baseRampeLeftPrice,baseRampeRightPrice;
	/// <summary>
	/// Ramp power from 0 to 100, raised by 10 per purchase, capped and saved in setRampeSize.
	/// </summary>
	private float powerRampeLeft,powerRampeRight;
	public GameObject jaugeRampeLeft,jaugeRampeRight;
	public GameObject priceRampeLeft,priceRampeRight;
	public GameObject btBuyRampeLeft,btBuyRampeRight;
	private bool onBtRampeLeft,onBtRampeRight;
	
	public float baseFuelPrice ;
	public GameObject btFuel;
	public GameObject blocPriceFuel,jaugeFuel;
	private bool onBtFuel;
	/// <summary>
	/// Fuel level from 0 to 100, raised by 10 per refill, capped and saved in setFuelSize.
	/// </summary>
	private float fuelQuantity;
	private float fuelPrice;
	public GameObject containerJauge;
	
	/// <summary>
	/// Equipped asset name per category index (0 planeurs, 1 puppets, 2 luges, 3 bonus, 4 boosts),
	/// saved as the comma-joined "stuff" key; an empty entry means nothing equipped.
	/// </summary>
	private UnityScript.Lang.Array arStuff = new UnityScript.Lang.Array();
	/// <summary>
	/// Working copies of the equipped item's stats, joined with commas into the stat PlayerPrefs
	/// strings; glider order is poids, flottaison, vitesse, propulsion.
	/// </summary>
	private UnityScript.Lang.Array arStatsPlaneur = new UnityScript.Lang.Array(new object[]{0,0,0,0});
	private UnityScript.Lang.Array arStatsLuge = new UnityScript.Lang.Array(new object[]{0,0});
	private UnityScript.Lang.Array arStatsPuppet = new UnityScript.Lang.Array(new object[]{0});
	private UnityScript.Lang.Array arStatsBoost = new UnityScript.Lang.Array(new object[]{0,0,0});
	private UnityScript.Lang.Array arStatsBonus = new UnityScript.Lang.Array(new object[]{0,0});
	private parameterManager paramManager;
	
	public GameObject obItemShop;
	public AudioClip soundCash;
	public AudioClip soundEquip;
	public AudioClip soundDesequip;
	/// <summary>
	/// scrollable and inTuto are both set by changeItemDepth; while a tutorial runs, scrolling is
	/// allowed only when scrollable is true.
	/// </summary>
	private bool scrollable;
	public GameObject gazFiche;
	private bool inTuto; 
	
	
	//myStuff
	private UnityScript.Lang.Array listPlaneursBought = new UnityScript.Lang.Array() ;
	/// <summary>
	/// The bought lists hold the asset names bought in each category, rebuilt from their
	/// PlayerPrefs strings in Awake and extended on each purchase; buildHashMyObject turns them
	/// into the inventory table.
	/// </summary>
	private UnityScript.Lang.Array listLugesBought = new UnityScript.Lang.Array();
	private UnityScript.Lang.Array listPuppetsBought = new UnityScript.Lang.Array();
	private UnityScript.Lang.Array listBoostsBought = new UnityScript.Lang.Array();
	private UnityScript.Lang.Array listBonusBought = new UnityScript.Lang.Array();
	/// <summary>
	/// True when the panel lists the player's own items instead of the store; then items come from
	/// the bought lists and the equipped index starts at 0.
	/// </summary>
	private bool isMyStuff;
	/// <summary>
	/// Category key used in item image paths, persistence and stat switches; set from the fourth
	/// element of the initShop array and separate from typeShop.
	/// </summary>
	private string shopContent;
	public GameObject lien1,lien2;
	public GUITexture imgLien1,imgLien2;
	private bool onLien1,onLien2;
	/// <summary>
	/// Shop names opened by the two link buttons in inventory mode; the matching typeLien value is
	/// passed to openShop as the content key.
	/// </summary>
	private string activeLien1;
	private string activeLien2;
	private string typeLien1;
	private string typeLien2;
	public GameObject notif1,notif2;
	public GUIText notifText1,notifTextOmbre1,notifText2,notifTextOmbre2;
	public GameObject pompeObject;
	
	
	public virtual void Awake()
	{
		// Restores normal time because Update returns early whenever timeScale is 0.
		Time.timeScale = 1 ;
		// First run: every category gets equipped index 2, the same value desequipeStuff writes,
		// so 2 is the default for all id_ keys.
		if (!PlayerPrefs.HasKey("id_planeurs")) 
		{
			PlayerPrefs.SetInt("id_planeurs",2);
			PlayerPrefs.SetInt("id_luges",2);
			PlayerPrefs.SetInt("id_boosts",2);
			PlayerPrefs.SetInt("id_puppets",2);
			PlayerPrefs.SetInt("id_bonus",2);
		}		
		
		string stat0 = PlayerPrefs.GetString("statPlaneur");
		string stat1 = PlayerPrefs.GetString("statLuge");
		string stat2 = PlayerPrefs.GetString("statPuppet");
		string stat3 = PlayerPrefs.GetString("statBoost");
		string stat4 = PlayerPrefs.GetString("statBonus");
				
		// A glider stat string shorter than 3 characters counts as never initialised, and all five
		// stat keys are reset together; "0,0,0,0" has 7 characters and is kept.
		if (stat0.Length<3)
		{
			PlayerPrefs.SetString("statPlaneur","0,0,0,0");
			PlayerPrefs.SetString("statLuge","0,0");
			PlayerPrefs.SetString("statPuppet","0");
			PlayerPrefs.SetString("statBoost","0,0");
			PlayerPrefs.SetString("statBonus","");
		}
		
		string stuff = PlayerPrefs.GetString("stuff");
		// A stored "stuff" shorter than 6 characters is replaced by four commas, which split into
		// five empty entries, one per category index 0 to 4.
		if (stuff.Length<6) stuff = ",,,,";
		arStuff = new UnityScript.Lang.Array(stuff.Split(','));
				
		// The camera script is chosen by scene name; callers of the map-only members further down
		// depend on the newMap branch having run.
		if (Application.loadedLevelName == "newMap") mainMapScript = Camera.main.GetComponent<mapScript>() ;
		else mainMenuScript = Camera.main.GetComponent<menu>();
	
		//remove news		
		for (int i=0;i<listCategorieShop.Length;i++)
		{
			GameObject catShop = listCategorieShop[i];
			foreach (Transform tr in catShop.transform)
			{
				if (tr.name == "notification")
				{
					tr.gameObject.SetActiveRecursively(false);
				
				}
			}
		}

		//update my stuff
		string puppetsBought = PlayerPrefs.GetString("planeursBought");
		// An empty stored string keeps the list empty rather than splitting it into a single empty
		// entry.
		if (puppetsBought.Length >=1) listPlaneursBought = new UnityScript.Lang.Array(puppetsBought.Split(','));
		
		string lugesBought = PlayerPrefs.GetString("lugesBought");
		if (lugesBought.Length >=1) listLugesBought = new UnityScript.Lang.Array(lugesBought.Split(','));

		string puppetBought = PlayerPrefs.GetString("puppetsBought");
		if (puppetBought.Length >=1) listPuppetsBought = new UnityScript.Lang.Array(puppetBought.Split(','));				
		
		string bonusBought = PlayerPrefs.GetString("bonusBought");
		if (bonusBought.Length >=1) listBonusBought = new UnityScript.Lang.Array(bonusBought.Split(','));
		
		string boostsBought = PlayerPrefs.GetString("boostsBought");
		if (boostsBought.Length >=1) listBoostsBought = new UnityScript.Lang.Array(boostsBought.Split(','));

		
	}

	/// <summary>
	/// Updates the badges on the two link buttons. Each name longer than 3 characters is passed to
	/// checkAffordable; a positive result is shown on the text and its shadow, and anything else
	/// hides the badge. A null or short name leaves its badge as it was.
	/// </summary>
	public virtual void updateNotification ( string t1 , string t2 )
	{
		int needMoney;
		if ( t1 != null && t1.Length > 3)
		{
			
			needMoney = paramManager.checkAffordable( t1 );
			
			if ( needMoney > 0 )
			{
				notif1.SetActiveRecursively( true );
				notifText1.text = ""+needMoney;
				notifTextOmbre1.text = ""+needMoney;
			}
			else
			{
				notif1.SetActiveRecursively( false) ;
			}				
		}
		
		if ( t2 != null && t2.Length > 3)
		{
			
			needMoney = paramManager.checkAffordable( t2 );
			
			if ( needMoney > 0 )
			{
				notif2.SetActiveRecursively( true );
				notifText2.text = ""+needMoney;
				notifTextOmbre2.text = ""+needMoney;
			}
			else
			{
				notif2.SetActiveRecursively( false) ;
			}				
		}
		
		
	}
	
	public virtual void initShop ( UnityScript.Lang.Array ar )
	{
		// Expected layout: [content string, shop type string, inventory flag bool, shopContent
		// string]; the casts throw if an element has another type.
		string content = (string)ar[0];
		typeShop = (string)ar[1];
		isMyStuff = (bool)ar[2];
		shopContent = (string)ar[3];
		
		
		// The managers are found by object name, so objects named localizationManager and
		// parameterManager must exist in the scene before this runs.
		GameObject lm = GameObject.Find("localizationManager");
		locaManager = lm.GetComponent<localizationManager>();
		
		GameObject pr = GameObject.Find("parameterManager");
		paramManager = pr.GetComponent<parameterManager>();
		
		coinBarre = GameObject.Find("coinBarre");
		
		
		
		// Persisted fuel and ramp values are loaded before setFuelSize, setRampeSize and the fuel
		// price formula use them.
		fuelQuantity = PlayerPrefs.GetFloat("fuelQuantity");
		powerRampeLeft = PlayerPrefs.GetFloat("powerRampeLeft");
		powerRampeRight = PlayerPrefs.GetFloat("powerRampeRight");
		// The ramp panel starts hidden; getHashShop("rampe") shows it through shopRampe(true).
		containerRampe.SetActiveRecursively(false);
		
		// Records the container's start position; its y is restored by shopRampe(false) and its x
		// seeds the scroll smoothing.
		initPosContainerItem = containerItem.transform.position;
		startContainerPosX = containerItem.transform.position.x;
		lissage = startContainerPosX;
		
		
		Texture2D tex;
		
		// Must run before the item list is built: it sets idShop from shopContent, and
		// buildItemList and setFiche index arStuff with it.
		setIconeStuff();
		
				
		// Store mode takes its title and description from the map script's hashMap entry for
		// typeShop, so this branch dereferences mainMapScript, which Awake sets only in the newMap
		// level.
		if (!isMyStuff)
		{ 
			Hashtable hardData = (Hashtable)mainMapScript.hashMap[typeShop];
			titleText.text = hardData["title"]+"";
			titleOmbreText.text = titleText.text ; 
			descrText.text = hardData["descr"]+"";
			tex = Resources.Load<Texture2D>("map/iconsShop/icon_"+typeShop);
			if (tex != null) icon.texture = tex;
			else icon.texture = null;			
			
			// Loads the category table and rebuilds the item row, or for "rampe" shows the ramp
			// panel instead.
			getHashShop ( content );
			
			// The first visit to the glider store starts its tutorial and locks the map; the
			// tutorialShop key is not written here.
			if (PlayerPrefs.GetInt("tutorialShop") == 0 && typeShop =="planeurs")
			{
				StartCoroutine(mainMapScript.tutorialShop(0));
				mainMapScript.inTutorial = true;
				mainMapScript.allDisable = true;
			}
			
			// The puppet tutorial runs once: the key is set right after the coroutine starts.
			if (PlayerPrefs.GetInt("firstTimePuppet") == 0 && typeShop =="puppets") {
				StartCoroutine(mainMapScript.tutorialPuppet());
				PlayerPrefs.SetInt("firstTimePuppet",1);
			}
						
		}
		else 
		{
			
			// Inventory mode: the one-time inventory tutorial, then a localized title and up to
			// two link buttons per category.
			if (PlayerPrefs.GetInt("firstTimeStuff")==0) {
				StartCoroutine( mainMapScript.tutorialMyStuff() );
				PlayerPrefs.SetInt("firstTimeStuff",1);
			}
			
			tex = Resources.Load<Texture2D>("map/iconsShop/icon_myinventory");
			if (tex != null) icon.texture = tex;
			else icon.texture = null;
			
			float nYPos;
			Vector3 pos;
			
			if (typeShop == "planeurs")
			{
				
				// Localized strings may contain '|' separators, which textSplitter turns into line
				// breaks.
				titleText.text = textSplitter((string)locaManager.getTextLocalized("localization_332")) ;
				descrText.text = textSplitter((string)locaManager.getTextLocalized("localization_337"));
				
				titleOmbreText.text = titleText.text;
				
				// A link button moves to local y 0.208 only when its hotspot counter in
				// PlayerPrefs is above 0; activeLien names the shop to open and typeLien its
				// content key.
				if (PlayerPrefs.GetInt("hotspot_gliders")>0)
				{
					imgLien1.texture = Resources.Load<Texture2D>("map/iconsShop/icon_planeurs");
					nYPos = 0.208f;
					pos = lien1.transform.localPosition;
					pos.y = nYPos; 
					lien1.transform.localPosition = pos;
					
					activeLien1 = "planeurs";
					typeLien1 = "planeurs";
				
				}
				
				if (PlayerPrefs.GetInt("hotspot_nemo3")>0)
				{
					imgLien2.texture = Resources.Load<Texture2D>("map/iconsShop/icon_nemo_a");
					nYPos = 0.208f;
					pos = lien2.transform.localPosition;
					pos.y = nYPos; 
					lien2.transform.localPosition = pos;
					
					activeLien2 = "nemo_a";
					typeLien2 = "planeurs";
				}	
			}
			else if (typeShop == "luges")
			{
				
				titleText.text = textSplitter((string)locaManager.getTextLocalized("localization_334")) ;
				descrText.text = textSplitter((string)locaManager.getTextLocalized("localization_339"));
				
				titleOmbreText.text = titleText.text;
				
				if (PlayerPrefs.GetInt("hotspot_sledges")>0)
				{
					imgLien1.texture = Resources.Load<Texture2D>("map/iconsShop/icon_luges");
					nYPos = 0.208f;
					pos = lien1.transform.localPosition;
					pos.y = nYPos; 
					lien1.transform.localPosition = pos;
					
					activeLien1 = "luges";
					typeLien1 = "luges";
				
				}		
				
				if (PlayerPrefs.GetInt("hotspot_nemo2")>0)
				{
					imgLien2.texture = Resources.Load<Texture2D>("map/iconsShop/icon_nemo_b");
					nYPos = 0.208f;
					pos = lien2.transform.localPosition;
					pos.y = nYPos; 
					lien2.transform.localPosition = pos;
					
					activeLien2 = "nemo_b";
					typeLien2 = "luges";
				}							
			}
			else if (typeShop == "puppets")
			{
				
				titleText.text = textSplitter((string)locaManager.getTextLocalized("localization_333"));
				descrText.text = textSplitter((string)locaManager.getTextLocalized("localization_338"));
				
				titleOmbreText.text = titleText.text;
				
				
				if (PlayerPrefs.GetInt("hotspot_puppets")>0)
				{
					imgLien1.texture = Resources.Load<Texture2D>("map/iconsShop/icon_puppets");
					nYPos = 0.208f;
					pos = lien1.transform.localPosition;
					pos.y = nYPos; 
					lien1.transform.localPosition = pos;
					
					activeLien1 = "puppets";
					typeLien1 = "puppets";
				
				}							
			}
			else if (typeShop == "bonus")
			{
				
				titleText.text = textSplitter((string)locaManager.getTextLocalized("localization_335"));
				descrText.text = textSplitter((string)locaManager.getTextLocalized("localization_340"));
				
				titleOmbreText.text = titleText.text;
				
				
				if (PlayerPrefs.GetInt("hotspot_bonus")>0)
				{
					imgLien1.texture = Resources.Load<Texture2D>("map/iconsShop/icon_bonus");
					nYPos = 0.208f;
					pos = lien1.transform.localPosition;
					pos.y = nYPos; 
					lien1.transform.localPosition = pos;
					
					activeLien1 = "bonus";
					typeLien1 = "bonus";
				
				}							
				
				if (PlayerPrefs.GetInt("hotspot_costume")>0)
				{
					imgLien2.texture = Resources.Load<Texture2D>("map/iconsShop/icon_costumes");
					nYPos = 0.208f;
					pos = lien2.transform.localPosition;
					pos.y = nYPos; 
					lien2.transform.localPosition = pos;
					
					activeLien2 = "costumes";
					typeLien2 = "bonus";
				}							
			}
			else if (typeShop == "boosts")
			{
				
				titleText.text = textSplitter((string)locaManager.getTextLocalized("localization_336"));
				descrText.text = textSplitter((string)locaManager.getTextLocalized("localization_341"));
				
				titleOmbreText.text = titleText.text;
				
				
				if (PlayerPrefs.GetInt("hotspot_rockets") > 0)
				{
					imgLien1.texture = Resources.Load<Texture2D>("map/iconsShop/icon_boosts");
					nYPos = 0.208f;
					pos = lien1.transform.localPosition;
					pos.y = nYPos; 
					lien1.transform.localPosition = pos;
					
					activeLien1 = "boosts";
					typeLien1 = "boosts";
				
				}							
				
				if (PlayerPrefs.GetInt("hotspot_nemo1")>0)
				{
					imgLien2.texture = Resources.Load<Texture2D>("map/iconsShop/icon_nemo_c");
					nYPos = 0.208f;
					pos = lien2.transform.localPosition;
					pos.y = nYPos; 
					lien2.transform.localPosition = pos;
					
					activeLien2 = "nemo_c";
					typeLien2 = "boosts";
				}							
			}
	
			// Builds the inventory table from the bought list of this category; it rebuilds the
			// row only when at least one bought item is found.
			buildHashMyObject ( content );
		}
		
		// Refreshes the fuel gauge and price, then places the pump without the tutorial animation.
		setFuelSize();
		pompeFuel(false);
		// Link names left null skip their badge.
		updateNotification( activeLien1 , activeLien2 );
		// Fades the backdrop to half opacity over 0.3 s.
		iTween.FadeTo(obAlpha, iTween.Hash("alpha",0.5f,"easeType","linear", "time",0.3f));
	}
	
	/// <summary>
	/// Shows or hides the fuel pump. It is hidden for inventory mode, for most non-boost contents
	/// and when betterItem_4 is -1, by moving it 5 units right in local x. When animate is true and
	/// the pump is currently shifted out (x above 1), it tweens back 5 units left, e.g. from 5.3 to
	/// 0.3.
	/// </summary>
	public virtual void pompeFuel(bool animate)
	{
		inAnimation = true;
		GameObject pompe = pompeObject;
		float xPos = pompe.transform.localPosition.x;
		Vector3 pompePos;
		
		// Each hidden call adds another 5 to x, and the fuel card gazFiche is hidden with the
		// pump.
		if ( PlayerPrefs.GetInt("betterItem_4") == -1 || isMyStuff || shopContent == "rampe" 
			|| shopContent == "planeurs" || shopContent == "luges" || shopContent == "bonus" || shopContent == "puppets")
		{
			pompePos = pompe.transform.localPosition;
			pompePos.x = pompe.transform.localPosition.x + 5 ;
			pompe.transform.localPosition = pompePos;
			inAnimation = false;
			gazFiche.SetActiveRecursively(false);
		}
		else
		{
		
			if (animate && pompe.transform.localPosition.x > 1)
			{
				// This path returns with inAnimation still true; buttonAnimation, which calls
				// pompeFuel(true) after a boost purchase, clears it when it ends.
				iTween.MoveTo(pompe,iTween.Hash("x",(xPos-5),"easeType","easeOutSine","islocal",true,"time",0.6f));
				// Records that the fuel introduction was shown and starts its tutorial coroutine
				// on the map script.
				PlayerPrefs.SetInt("firstTimeInFuel",1);
				gazFiche.SetActiveRecursively(true);
				StartCoroutine (mainMapScript.tutorialFuel());
				return;
			}
			
			// Without animation the pump keeps its current x, the fuel card is shown and input is
			// re-enabled; the inventory and store cases do the same.
			if (!animate && isMyStuff) 
			{
				pompePos = pompe.transform.localPosition;
				pompePos.x = xPos ;
				pompe.transform.localPosition = pompePos;
				gazFiche.SetActiveRecursively(true);
				inAnimation = false;
			}
			else 
			{
				pompePos = pompe.transform.localPosition;
				pompePos.x = xPos;
				pompe.transform.localPosition = pompePos;
				gazFiche.SetActiveRecursively(true);
				inAnimation = false;
			}
		}
	}
	
	/// <summary>
	/// Moves every item prefab and each of its direct children by d in z. A positive d also
	/// switches on tutorial mode (inTuto and scrollable), and zero or a negative d switches it off,
	/// so calls are expected in raise/lower pairs with opposite signs.
	/// </summary>
	public virtual void changeItemDepth ( int d)
	{
		for (int i=0;i<itemList.length;i++)
		{
			GameObject item = (GameObject)itemList[i];
			Vector3 itemPos = item.transform.position;
			itemPos.z = item.transform.position.z + d ; 
			item.transform.position = itemPos;
			
			foreach (Transform tr in item.transform)
			{
				Vector3 trPos = tr.position;
				trPos.z = tr.position.z + d ; 
				tr.position = trPos;
			}
		}
		
		if (d>0) 
		{
			inTuto = true;
			scrollable = true;
		}
		else
		{
			inTuto = false;
			scrollable = false;
		}
	}
	
	/// <summary>
	/// Coroutine that builds one prefab per item, selects the equipped one and slides the row in
	/// over 0.6 s, then clears both animation flags.
	/// </summary>
	public virtual IEnumerator buildItemList ( string t )
	{
		inAnimation = true;
		
		// Reads the equipped index from the id_ key of the category. Inventory indices don't match
		// store indices, so inventory mode always starts at item 0.
		int idEquipedItem = PlayerPrefs.GetInt("id_"+t);
		if (isMyStuff) idEquipedItem = 0;
		
		Resources.UnloadUnusedAssets();
		itemList.Clear();
		
		// Store mode can hide trailing items. A last item "omega" is dropped unless bonus.omega is
		// at least 1, and only for the planeurs, luges and boosts contents. A last item "dodo"
		// drops the last two, e.g. 10 entries with "dodo" last show keys 0 to 7.
		int end = hashShopItem.Count;
		Hashtable lastItemHash = (Hashtable)hashShopItem[end -1 +""];
		string nameLastObject = (string)lastItemHash["asset"];
		if ( PlayerPrefs.GetInt("bonus.omega") < 1 && nameLastObject == "omega" ) 
			if(shopContent == "planeurs" || shopContent == "luges" || shopContent == "boosts")
				if (!isMyStuff) end--;
		
		if (nameLastObject == "dodo" && !isMyStuff ) end -= 2;
		
		for ( int i = 0; i<end ; i++)
		{
			Hashtable hashItem = (Hashtable)hashShopItem[""+i];
			string assetName = (string)hashItem["asset"];
			
			// The z of 1 sits in local space. Example with spacing 0.2: item 0 sits at x -0.1 and
			// item 1 at 0.1.
			Vector3 pos = new Vector3(spaceBetweenItem*i - 0.1f , 0 , 1);
			GameObject item ;
			
			
			// Instantiated far off screen, then parented and placed, so the new prefab is never
			// drawn at the origin.
			item = Instantiate( obItemShop,new Vector3( 100,100,0 ), Quaternion.identity) ;
			
			foreach (Transform tr in item.transform)
			{
				if (tr.name == "image")
				{
					// Item art is loaded as Images/items_shop_HD/item_<shopContent>_<asset>; a
					// missing texture leaves the image empty.
					tr.GetComponent<GUITexture>().texture = Resources.Load<Texture2D>("Images/items_shop_HD/item_"+shopContent+"_"+hashItem["asset"]);
				}
			}
						
			item.name = "item_"+i;
						
			item.transform.parent = containerItem.transform ;
			item.transform.localPosition = pos ;
			
			// Each prefab is expected to handle the init, select and myData messages; item 0 is
			// selected first and then cleared by the unselect broadcast below.
			item.SendMessage("init",i);
			if (i==0) item.SendMessage("select");
			item.SendMessage("myData",hashItem);
			
			itemList.Push(item);

		}
			
	
		// All items are cleared, then updateEtat receives [money, arStuff, idShop] so each item
		// can work out its own state before the equipped one is selected.
		containerItem.BroadcastMessage("unselect");

		int cMoney ;
		if (Application.loadedLevelName == "newMap") cMoney = mainMapScript.money ;
		else cMoney = mainMenuScript.money ;

		
		UnityScript.Lang.Array arTemp = new UnityScript.Lang.Array( cMoney , arStuff, idShop);
		containerItem.BroadcastMessage("updateEtat", arTemp);
		
		GameObject itemToSelect = (GameObject)itemList[idEquipedItem];
		itemToSelect.SendMessage("select");
		
		// Resynced because the equipped selection and setFiche come before the slide-in.
		lissage = containerItem.transform.position.x;
		
		setFiche(idEquipedItem);
		
		// Left scroll limit. With 8 shown items, spacing 0.2 and a start x of 0.5: 0.2*7-0.5 =
		// 0.9, so x may go down to -0.9, exactly where item 7 is centered.
		lengthScroll = spaceBetweenItem * (end-1)-startContainerPosX;
		
		// The row starts at x 1.5 and tweens to the snap point of the equipped item,
		// -id*spacing+0.5 (id 2 gives 0.1). After the wait, x is set again so the exact snap value
		// is kept whatever the tween ended on.
		float posInit = 1.5f;
		Vector3 containerPos = containerItem.transform.position;
		containerPos.x = posInit;
		containerItem.transform.position = containerPos;
		iTween.MoveTo(containerItem,iTween.Hash("x",(-idEquipedItem*spaceBetweenItem+0.5f),"easeType","easeOutSine","time",0.6f));
		yield return new WaitForSeconds(0.6f);
		float newPos = -idEquipedItem*spaceBetweenItem+0.5f;
		containerPos = containerItem.transform.position;
		containerPos.x = newPos;
		containerItem.transform.position = containerPos;
		
		lissage = containerItem.transform.position.x;
		
		if (Application.loadedLevelName == "newMap") mainMapScript.setInAnimation (false);
		else mainMenuScript.setInAnimation (false);	
		inAnimation = false;
		
	}
	
	/// <summary>
	/// Slides the row to a neighbour of the selected item over 0.2 s; any other id is ignored. It
	/// does not change selectedItem itself: Update's snapping sees the new prox and selects the
	/// item.
	/// </summary>
	public virtual IEnumerator clicMove(int id)
	{
		if (id == (selectedItem+1) || id == (selectedItem-1))
		{
			scrolling = false;
			inAnimation = true;
			
			iTween.MoveTo(containerItem,iTween.Hash("x",(-id*spaceBetweenItem+0.5f),"easeType","easeOutSine","time",0.2f));
		
			yield return new WaitForSeconds(0.2f);

			float newPos = -id*spaceBetweenItem+0.5f;
			Vector3 containerPos = containerItem.transform.position;
			containerPos.x = newPos;
			containerItem.transform.position = containerPos;
			lissage = containerItem.transform.position.x ;
			inAnimation = false;
		}
	}
	
	/// <summary>
	/// Destroys the current prefabs, resets the container x to 0.5, which also becomes the right
	/// scroll limit, and starts a rebuild for typeShop.
	/// </summary>
	public virtual void resetShop()
	{
		for (int i=0;i<itemList.length;i++)
		{
			Object ob = (Object)itemList[i];
			Destroy(ob);
		}
		itemList.Clear();	
		
		
		Vector3 containerPos = containerItem.transform.position;
		containerPos.x = 0.5f;
		containerItem.transform.position = containerPos;
	
		startContainerPosX = containerItem.transform.position.x;
		
		StartCoroutine(buildItemList(typeShop));
	}

	/// <summary>
	/// Sets both animation flags, leaves ramp layout, removes the stat gauges and maps tab ids 0 to
	/// 5 to a shop type; other ids keep the current type. It neither rebuilds the list nor clears
	/// inAnimation.
	/// </summary>
	public virtual void switchShop ( int id )
	{
		
		inAnimation = true;
		if (Application.loadedLevelName == "newMap") mainMapScript.setInAnimation (true);
		else mainMenuScript.setInAnimation (true);

		
		shopRampe(false);
		foreach (Transform tr in containerJauge.transform)
		{
			Destroy(tr.gameObject);
		}
		
		switch (id)
		{
			case 0:
				typeShop = "planeurs";
				break;
			case 1:
				typeShop = "puppets";
				// The puppet tutorial starts here whenever the key is still 0; initShop is where
				// that key gets set.
				if (PlayerPrefs.GetInt("firstTimePuppet") == 0) StartCoroutine( mainMapScript.tutorialPuppet() );
				break;
			case 2:
				typeShop = "luges";
				break;
			case 3:
				typeShop = "rampe";
				break;
			case 4:
				typeShop = "bonus";
				break;
			case 5:
				typeShop = "boosts";
				break;
		}		
	}
	
	/// <summary>
	/// With true, hides the detail card, shows the ramp panel and drops the item row to y -2 out of
	/// view, starting the ramp tutorial once. With false, it undoes this only if the row was moved,
	/// so repeated calls do nothing.
	/// </summary>
	public virtual void shopRampe(bool b)
	{
		if (b)
		{
			containerFiche.SetActiveRecursively(false);
			containerRampe.SetActiveRecursively(true);
			int pos = -2;
			Vector3 containerPos = containerItem.transform.position;
			containerPos.y = pos;
			containerItem.transform.position = containerPos;
			
			if (PlayerPrefs.GetInt("firstTimeInRampe")==0) {
				PlayerPrefs.SetInt("firstTimeInRampe",1);
				StartCoroutine( mainMapScript.tutorialRampe() );
			}
		}
		else 
		{
			if (containerItem.transform.position.y != initPosContainerItem.y)
			{
				containerFiche.SetActiveRecursively(true);
				containerRampe.SetActiveRecursively(false);
				float newPos = initPosContainerItem.y;
				Vector3 containerPos = containerItem.transform.position;
				containerPos.y = newPos;
				containerItem.transform.position = containerPos;
			}
		}
	}
	
	public virtual void Update()
	{
		// No input is handled while this panel, the camera script or paused time is busy.
		if (Application.loadedLevelName == "newMap"){
			if (inAnimation || Time.timeScale == 0 || mainMapScript.inAnimation )  
				return;
		}
		else if (inAnimation || Time.timeScale == 0 || mainMenuScript.getInAnimation() )  
			return;
	

		
		bool inTutorial;
		// Mouse down only records presses; actions fire on release, where the same button must be
		// hit again.
		if(Input.GetMouseButtonDown(0) && !inAnimation)
		{
			if (Application.loadedLevelName == "newMap") inTutorial = mainMapScript.inTutorial;
			else inTutorial = mainMenuScript.inTutorial;	
			
			// The close press is ignored during a tutorial.
			if(btClose.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onClose && !inTutorial) onClose = true;

			
			// The bottom 30 % of the viewport is the scroll strip, except in the ramp shop, which
			// never scrolls.
			Vector3 scrollZone = Camera.main.ScreenToViewportPoint(Input.mousePosition);
			if(( scrollZone.y > 0) && ( scrollZone.y < 0.3f) && typeShop !="rampe")
			{
				
				// During a tutorial the strip responds only after changeItemDepth has set
				// scrollable.
				if (!scrollable) if (inTutorial) return;
					
				Vector3 clicVector = new Vector3(scrollZone.x,scrollZone.y,transform.position.z);
				
				// Keeps the grab offset between pointer and row: pointer at 0.6 with the row at
				// 0.5 stores 0.1, so moving the pointer to 0.4 aims the row at 0.3.
				initScrollX = clicVector.x - containerItem.transform.position.x;
				initClicVector = clicVector;
				scrolling = true;	
			}
			else
			{
				// Outside the strip, nothing is recorded during a tutorial.
				if (inTutorial) return;
			
				for (int i = 0 ; i< listCategorieShop.Length;i++)
				{
					if (listCategorieShop[i].GetComponent<GUITexture>().HitTest(Input.mousePosition)) onBtn = i;
				}
				
				if (typeShop == "rampe")
				{
					if (btBuyRampeLeft.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBtRampeLeft) onBtRampeLeft = true;
					else if (btBuyRampeRight.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBtRampeRight) onBtRampeRight = true;
				}
				
				// The fuel button takes precedence over the buy button, and buy counts only while
				// its object is active.
				if (btFuel.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBtFuel) onBtFuel = true;
				else if (btBuy.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBtBuy && btBuy.active ) onBtBuy = true;
				
				if (isMyStuff)
				{
					if (lien1.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onLien1)onLien1 = true;
					else if (lien2.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onLien2)onLien2 = true;
				}
				
			}
			
		}
		
		else if(Input.GetMouseButtonUp(0) && !inAnimation)
		{
			// Releasing after a drag only ends the drag, so no button fires on that release.
			if (scrolling) scrolling=false;
			else
			{
				if (Application.loadedLevelName == "newMap") inTutorial = mainMapScript.inTutorial;
				else inTutorial = mainMenuScript.inTutorial;	
				if (inTutorial) return;
					
				// Close returns at once, so no other button handles the same release.
				if(btClose.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onClose)
				{
					
					StartCoroutine (buttonAnimation(btClose));
					onClose = false;
	
					
					return;
				}

				// Ramp buttons fire only in the ramp shop and only if pressed and released over
				// the same one.
				if (typeShop == "rampe")
				{
					if (btBuyRampeLeft.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtRampeLeft)
					{
						
						StartCoroutine (buttonAnimation(btBuyRampeLeft));
						onBtRampeLeft = false;
					}
					else if (btBuyRampeRight.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtRampeRight)
					{
						
						StartCoroutine (buttonAnimation(btBuyRampeRight));
						onBtRampeRight = false;
					}
				}
		
				if (btFuel.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtFuel)
				{
					
					StartCoroutine (buttonAnimation(btFuel));
					onBtFuel = false;
				}
				else if (btBuy.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtBuy  && selectedItem == Mathf.Abs(prox) && btBuy.active)
				{
					
					StartCoroutine (buttonAnimation(btBuy));
					onBtBuy = false;
				}
				
				// Link buttons exist only in inventory mode.
				if (isMyStuff)
				{
					if (lien1.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onLien1)
					{
						
						StartCoroutine(buttonAnimation(lien1));
						onLien1 = false;
					}
					else if (lien2.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onLien2)
					{
						StartCoroutine(buttonAnimation(lien2));
						onLien2 = false;
					}
				}
			}
		}
		
		//do not scroll rampe
		if (typeShop =="rampe") return;

		
	
		// Dragging: the row follows the pointer through SmoothDamp with 0.1 s smoothing and is
		// clamped between -lengthScroll and startContainerPosX.
		if(scrolling) 
		{
			// Rounds the row position to the nearest item; see the prox field.
			prox = Mathf.RoundToInt((containerItem.transform.position.x -0.5f)/spaceBetweenItem);
			
			Vector3 testVector = Camera.main.ScreenToViewportPoint(Input.mousePosition);
				
					
			Vector3 tempVector = new Vector3 (testVector.x,testVector.y,transform.position.z) ;
				
			lissage = Mathf.SmoothDamp (lissage, tempVector.x - initScrollX, ref zVelocity, 0.1f);
			Vector3 containerPos;
			if (lissage<(-lengthScroll)) 
			{
				lissage = -lengthScroll;
				containerPos = containerItem.transform.position;
				containerPos.x = lissage ;
				containerItem.transform.position = containerPos;
			}
			else if (lissage > startContainerPosX) 
			{
				lissage =startContainerPosX;
				containerPos = containerItem.transform.position;
				containerPos.x =lissage ;
				containerItem.transform.position = containerPos;
			}
			containerPos = containerItem.transform.position;
		    containerPos.x = lissage;
			containerItem.transform.position = containerPos;
			
			// Fling speed: previous pointer minus current, squared and times 20, positive when the
			// pointer moves right. A move of 0.05 to the right gives 0.0025*20 = 0.05.
			Vector3 clicVector = new Vector3(posEnd.x,posEnd.y,transform.position.z)-Camera.main.ScreenToViewportPoint(Input.mousePosition);  
			
			if (clicVector.x > 0) magnitude = (-clicVector.sqrMagnitude *20);
			else magnitude = (clicVector.sqrMagnitude*20);
			
			posEnd = Camera.main.ScreenToViewportPoint(Input.mousePosition);
			
		}
		else
		{
			
			prox = Mathf.RoundToInt((containerItem.transform.position.x -0.5f)/spaceBetweenItem);
			Vector3 containerPos;
			
			// Inertia after release: while the speed is above 0.0005 it shrinks by 1.1 each frame
			// inside the bounds. At or past a bound the row is pinned to it and the speed flips to
			// a quarter, a small bounce; 0.05 becomes -0.0125.
			if(Mathf.Abs(magnitude) > 0.0005f) 
			{
				if ( !( containerItem.transform.position.x <= -lengthScroll ) && !(containerItem.transform.position.x >= 0.5f)  )
				{
					magnitude /= 1.1f;
				}
				else
				{
					if (containerItem.transform.position.x < -lengthScroll)
					{
						containerPos = containerItem.transform.position;
						containerPos.x = -lengthScroll;
						containerItem.transform.position = containerPos;
					}
					else if (containerItem.transform.position.x > 0.5f)
					{
						containerPos = containerItem.transform.position;
						containerPos.x = 0.5f;
						containerItem.transform.position = containerPos;
					}
					magnitude = magnitude / 4 *-1;
				}
				
				// A short 0.02 s smoothing moves the row by the remaining speed each frame.
				lissage = Mathf.SmoothDamp (lissage, containerItem.transform.position.x+magnitude, ref zVelocity, 0.02f);
				containerPos = containerItem.transform.position;
				containerPos.x =lissage ;
				containerItem.transform.position = containerPos;

			}
			else 
			{
				
				// Once the fling has died out, prox is clamped to the range -(item count-1) to 0,
				// then the row snaps to prox*spacing+0.5, e.g. prox -2 gives 0.1.
				if (prox > 0 ) prox =0 ;
				else if (prox < -(hashShopItem.Count-1)) prox = -(hashShopItem.Count-1);
				
				if (lissage != prox*spaceBetweenItem+0.5f)
				{
					lissage = Mathf.SmoothDamp (lissage, prox*spaceBetweenItem+0.5f, ref zVelocity, 0.1f);
					containerPos = containerItem.transform.position;
					containerPos.x =lissage ;
					containerItem.transform.position = containerPos;
				
					// When the nearest item changes during snapping, every item is unselected, the
					// new one is selected and the card refreshed; a tutorial is told when the
					// slide has reached item 0.
					if(selectedItem != Mathf.Abs(prox) && !inAnimation)
					{
						containerItem.BroadcastMessage("unselect");
						selectedItem = Mathf.Abs(prox);
						GameObject m = (GameObject)itemList[selectedItem];
						m.SendMessage("select");

						if (inTuto && selectedItem == 0 ) Camera.main.SendMessage("tutoSlideDone");
						setFiche( selectedItem );
					}
				}
				else if(selectedItem != Mathf.Abs(prox) && !inAnimation)
				{
					containerItem.BroadcastMessage("unselect");
					selectedItem = Mathf.Abs(prox);
					GameObject n = (GameObject)itemList[selectedItem];
					n.SendMessage("select");
					
					if (inTuto && selectedItem == 0 ) Camera.main.SendMessage("tutoSlideDone");
					setFiche( selectedItem );

				} 
			}
		}		
	
	}
	
	/// <summary>
	/// Plays a 10 % ping-pong scale pulse for 0.2 s, restores the exact original scale and then
	/// acts on the button by object name. Both animation flags stay set for the whole coroutine,
	/// including the one-second wait after a purchase, so Update ignores input until it ends.
	/// </summary>
	public virtual IEnumerator buttonAnimation(GameObject ob)
	{
		Vector3 obScale = ob.transform.localScale;
		inAnimation = true;
		if (Application.loadedLevelName == "newMap") mainMapScript.setInAnimation (true);
		else mainMenuScript.setInAnimation (true);

		iTween.ScaleTo(ob,iTween.Hash("x",(ob.transform.localScale.x*1.1f),"y",(ob.transform.localScale.y*1.1f),"easeType","linear","loopType","pingPong","time",0.1f));
		
		yield return new WaitForSeconds(0.2f);
		
		iTween.Stop(ob);
		
		ob.transform.localScale = obScale;
		
		string buyReturn = null;
		
		switch (ob.name)
		{
			case "btClose":
				
				// The main camera closes the shop.
				Camera.main.SendMessage("closeShop");
				break;
				
			case "lien1":
				// Link buttons reopen the shop on another category through the map script.
				mainMapScript.selectStuff(0,true);
				StartCoroutine(mainMapScript.openShop(activeLien1,activeLien1,false,typeLien1));
				break;
			case "lien2":
				mainMapScript.selectStuff(0,true);
				StartCoroutine(mainMapScript.openShop(activeLien2,activeLien2,false,typeLien2));
				break;
				
			case "btBuyRampeLeft":
				
				// setMoney answers "done" on success, and anything else opens the more-money
				// popup. Each ramp purchase adds 10 power, and setRampeSize caps it, recomputes
				// the price and saves.
				if (Application.loadedLevelName == "newMap") buyReturn = mainMapScript.setMoney(-rampeLeftPrice,false);
				else buyReturn = mainMenuScript.setMoney(-rampeLeftPrice,false);
				
				if (buyReturn == "done")
				{
					GetComponent<AudioSource>().PlayOneShot(soundCash);
					StartCoroutine(moneyAnimation(5,ob));
					powerRampeLeft = powerRampeLeft +10 ; 
					setRampeSize();
					setIconeStuff();
					GameObject.Find("MAP").BroadcastMessage("updateIslandNotification");
				}
				else
				{
					if (Application.loadedLevelName == "newMap") mainMapScript.setPopup("moremoney");
					else mainMenuScript.setPopup("moremoney");
				}
				break;
				
			case "btBuyRampeRight":
				
				if (Application.loadedLevelName == "newMap") buyReturn = mainMapScript.setMoney(-rampeRightPrice,false);
				else buyReturn = mainMenuScript.setMoney(-rampeRightPrice,false);
				
				if (buyReturn == "done")
				{
					GetComponent<AudioSource>().PlayOneShot(soundCash);
					StartCoroutine(moneyAnimation(5,ob));
					powerRampeRight = powerRampeRight +10 ; 
					setRampeSize();
					setIconeStuff();
					GameObject.Find("MAP").BroadcastMessage("updateIslandNotification");
				}
				else
				{
					if (Application.loadedLevelName == "newMap") mainMapScript.setPopup("moremoney");
					else mainMenuScript.setPopup("moremoney");
				}
				break;
			case "btFuel":
				// The fuel price is truncated to whole coins. After a refill the items get a fresh
				// updateEtat, since the money changed.
				if (Application.loadedLevelName == "newMap") buyReturn = mainMapScript.setMoney((int)(-fuelPrice),false);
				else buyReturn = mainMenuScript.setMoney((int)(-fuelPrice),false);

				if (buyReturn == "done")
				{
					GetComponent<AudioSource>().PlayOneShot(soundCash);
					StartCoroutine(moneyAnimation(5,ob));
					fuelQuantity = fuelQuantity +10;
					setFuelSize();
					setIconeStuff();
					
					int cMoney;
					if (Application.loadedLevelName == "newMap") cMoney = mainMapScript.money ;
					else cMoney = mainMenuScript.money ;
					UnityScript.Lang.Array arTempUpdate = new UnityScript.Lang.Array( cMoney , arStuff, idShop);
					
					containerItem.BroadcastMessage("updateEtat", arTempUpdate);
					GameObject.Find("MAP").BroadcastMessage("updateIslandNotification");
				}
				else
				{
					if (Application.loadedLevelName == "newMap") mainMapScript.setPopup("moremoney");
					else mainMenuScript.setPopup("moremoney");
				}
				break;
			case "btBuy":
				
				UnityScript.Lang.Array arTemp;
				
				// A saveName flag of 0 means not bought. The promotion is floored: price 999 at 15
				// % gives a discount of floor(149.85) = 149, so 850 is charged.
				if (PlayerPrefs.GetInt((string)hashCurrentItem["saveName"]) == 0)//not bought yet
				{
					int promo = System.Convert.ToInt32(hashCurrentItem["promo"]);
					int pr = System.Convert.ToInt32(hashCurrentItem["price"]);
					string isDiamond = (string)hashCurrentItem["diamond"];
					float rabais = Mathf.Floor(pr/100f*promo);
					pr = (int)(pr - rabais);
	
					// Diamond items are charged in diamonds only in the newMap level; the menu
					// path always uses setMoney.
					if (Application.loadedLevelName == "newMap") 
						if (isDiamond == "true") buyReturn = mainMapScript.setDiamond(-pr,false);
						else buyReturn = mainMapScript.setMoney(-pr,false);
					else buyReturn = mainMenuScript.setMoney(-pr,false);

					if (buyReturn == "done")
					{
						
						if (isDiamond == "true" ) StartCoroutine(diamondAnimation(5,ob));
						else StartCoroutine(moneyAnimation(5,ob));					
						GetComponent<AudioSource>().PlayOneShot(soundCash);
						
						// The purchase is recorded only after this one-second wait, which lets the
						// coin or diamond animation play first.
						yield return new WaitForSeconds(1);//wait for money animation
						
						PlayerPrefs.SetInt((string)hashCurrentItem["saveName"],1);
						
						
						//update mystuff
						if(shopContent == "planeurs")
						{
							listPlaneursBought.Push(hashCurrentItem["asset"]);
							PlayerPrefs.SetString("planeursBought",listPlaneursBought.Join(","));
						}
						else if(shopContent == "luges")
						{
							listLugesBought.Push(hashCurrentItem["asset"]);
							PlayerPrefs.SetString("lugesBought",listLugesBought.Join(","));
						}
						else if(shopContent == "puppets")
						{
							listPuppetsBought.Push(hashCurrentItem["asset"]);
							PlayerPrefs.SetString("puppetsBought",listPuppetsBought.Join(","));
						}
						else if(shopContent == "bonus")
						{
							listBonusBought.Push(hashCurrentItem["asset"]);
							PlayerPrefs.SetString("bonusBought",listBonusBought.Join(","));
						}
						else if(shopContent == "boosts")
						{
							listBoostsBought.Push(hashCurrentItem["asset"]);
							PlayerPrefs.SetString("boostsBought",listBoostsBought.Join(","));
						}

						
						int cMoney2 ;
						if (Application.loadedLevelName == "newMap") cMoney2 = mainMapScript.money ;
						else cMoney2 = mainMenuScript.money ;
						
						arTemp = new UnityScript.Lang.Array( cMoney2 , arStuff, idShop);
						
						// betterItem_<idShop> keeps the highest item id bought in each category;
						// pompeFuel looks at betterItem_4.
						int idItem = System.Convert.ToInt32(hashCurrentItem["id"]);
						
						if (idItem > PlayerPrefs.GetInt("betterItem_"+idShop)) PlayerPrefs.SetInt("betterItem_"+idShop,System.Convert.ToInt32(hashCurrentItem["id"]));
						
						// The assets bookomega, coffrenemo and social are never equipped, matching
						// setFiche, which gives them no equip button.
						if ((string)hashCurrentItem["asset"] != "bookomega"  && (string)hashCurrentItem["asset"] != "coffrenemo" && (string)hashCurrentItem["asset"] != "social")   equipeStuff(shopContent);
						setFiche(selectedItem);
						
						containerItem.BroadcastMessage("updateEtat", arTemp);
						GameObject.Find("MAP").BroadcastMessage("updateIslandNotification");
						
						// Some purchases send a custom event to the object named unityAnalytics.
						if ( (string)hashCurrentItem["asset"] == "bookomega") GameObject.Find("unityAnalytics").SendMessage("customEvent","buy_livre_omega"); 
						else if ( (string)hashCurrentItem["asset"] == "ticketor") GameObject.Find("unityAnalytics").SendMessage("customEvent","buy_ticket_or"); 
						else if ( (string)hashCurrentItem["asset"] == "social") GameObject.Find("unityAnalytics").SendMessage("customEvent","buy_champion_social"); 
						else if ( (string)hashCurrentItem["asset"] == "x2") GameObject.Find("unityAnalytics").SendMessage("customEvent","buy_ticket_cresus"); 
						
						else if ( (string)hashCurrentItem["asset"] == "panda") GameObject.Find("unityAnalytics").SendMessage("customEvent","buy_costume_panda"); 
						else if ( (string)hashCurrentItem["asset"] == "troll") GameObject.Find("unityAnalytics").SendMessage("customEvent","buy_costume_troll"); 
						else if ( (string)hashCurrentItem["asset"] == "pig") GameObject.Find("unityAnalytics").SendMessage("customEvent","buy_costume_pig"); 
						
						// A purchase in the boosts category (idShop 4) brings in the fuel pump
						// with its tutorial.
						if (idShop == 4 ) pompeFuel(true);
						
					}
					else 
					{
						if (Application.loadedLevelName == "newMap") 
							if (isDiamond == "true" ) mainMapScript.setPopup("morediamant");
							else mainMapScript.setPopup("moremoney");
						else mainMenuScript.setPopup("moremoney");
					}
					
				}
				else 
				{
 					
					// An already bought item toggles: it is equipped if arStuff holds another
					// asset, otherwise unequipped, with the matching sound.
					if (!object.Equals(arStuff[idShop], hashCurrentItem["asset"]))
					{
						if ((string)hashCurrentItem["asset"] != "bookomega" && (string)hashCurrentItem["asset"] != "coffrenemo" && (string)hashCurrentItem["asset"] != "social")
						{
							GetComponent<AudioSource>().PlayOneShot(soundEquip);
							equipeStuff(shopContent);
						}
					}
					else 
					{
						if ((string)hashCurrentItem["asset"] != "bookomega" && (string)hashCurrentItem["asset"] != "coffrenemo" && (string)hashCurrentItem["asset"] != "social")
						{
							GetComponent<AudioSource>().PlayOneShot(soundDesequip);
							desequipeStuff(shopContent);
						}
					}

					
					int cMoney3 ;
					if (Application.loadedLevelName == "newMap") cMoney3 = mainMapScript.money ;
					else cMoney3 = mainMenuScript.money ;
						
					arTemp = new UnityScript.Lang.Array(cMoney3 , arStuff, idShop);
					
					containerItem.BroadcastMessage("updateEtat", arTemp);
					setFiche( selectedItem );
					setIconeStuff();
					
					// The camera script refreshes the stuff bar after any equip change.
					Camera.main.SendMessage("updateStuffBar");
					
				}
				break;		
		}
		
		if (Application.loadedLevelName == "newMap") mainMapScript.setInAnimation(false);
		else mainMenuScript.setInAnimation(false);
		
		inAnimation = false;
	}
	
	/// <summary>
	/// Grants item "0" of the loaded table as a glider and item "0" of the puppet table. For each
	/// one it marks it bought, raises betterItem, sets its id_ key to 0, equips it in arStuff,
	/// saves its stats and adds it to the bought list, then refreshes icons, card and stuff bar.
	/// </summary>
	public virtual void offerStartPack()
	{
		Hashtable hashPlaneur = (Hashtable)hashShopItem["0"];
		PlayerPrefs.SetInt((string)hashPlaneur["saveName"],1);
		
		int cMoney ;
		if (Application.loadedLevelName == "newMap") cMoney = mainMapScript.money ;
		else cMoney = mainMenuScript.money ;
		// Built before arStuff[0] is replaced and broadcast after, with idShop fixed to 0 for
		// gliders.
		UnityScript.Lang.Array arTempPlaneur = new UnityScript.Lang.Array( cMoney , arStuff, 0);
		int idP = System.Convert.ToInt32(hashPlaneur["id"]);
		if (idP > PlayerPrefs.GetInt("betterItem_0")) PlayerPrefs.SetInt("betterItem_0",System.Convert.ToInt32(hashPlaneur["id"]));
		PlayerPrefs.SetInt("id_planeurs",0);
		arStuff[0] = hashPlaneur["asset"];
		
		Hashtable type = (Hashtable)hashPlaneur["statItem"];
		PlayerPrefs.SetString("type",(string)type["type"]);
		arStatsPlaneur[0] = type["poids"];
		arStatsPlaneur[1] = type["flottaison"];
		arStatsPlaneur[2] = type["vitesse"];
		arStatsPlaneur[3] = type["propulsion"];
		
		PlayerPrefs.SetString("statPlaneur",arStatsPlaneur.Join(","));
		
		GetComponent<AudioSource>().PlayOneShot(soundEquip);
		
		listPlaneursBought.Push(hashPlaneur["asset"]);
		PlayerPrefs.SetString("planeursBought",listPlaneursBought.Join(","));
		
		containerItem.BroadcastMessage("updateEtat", arTempPlaneur);
		
		// The puppet entry comes straight from parameterManager, not from the table shown in the
		// panel.
		Hashtable hashPuppet = paramManager.getShopData("puppets");
		hashPuppet = (Hashtable)hashPuppet["0"];
		PlayerPrefs.SetInt((string)hashPuppet["saveName"],1);
		
		int idPu = System.Convert.ToInt32(hashPuppet["id"]);
		if (idPu > PlayerPrefs.GetInt("betterItem_1")) PlayerPrefs.SetInt("betterItem_1",System.Convert.ToInt32(hashPuppet["id"]));
		PlayerPrefs.SetInt("id_puppets",0);
		arStuff[1] = hashPuppet["asset"];
		
		type = (Hashtable)hashPuppet["statItem"];
		arStatsPuppet[0] = type["explosion"];
		
		PlayerPrefs.SetString("statPuppet",arStatsPuppet.Join(","));
		
		listPuppetsBought.Push(hashPuppet["asset"]);
		PlayerPrefs.SetString("puppetsBought",listPuppetsBought.Join(","));	
		
		setIconeStuff();
		
		GetComponent<AudioSource>().PlayOneShot(soundCash);
		
		setFiche( 0 );
		
		Camera.main.SendMessage("updateStuffBar");
	}

	/// <summary>
	/// Equips the item on the card: stores selectedItem as the id_ index of category t, puts its
	/// asset in arStuff[idShop] and copies its stats into the working array and PlayerPrefs. The
	/// bonus category has no stats, so only the index and arStuff change.
	/// </summary>
	public virtual void equipeStuff(string t)
	{
		PlayerPrefs.SetInt("id_"+t,selectedItem);
		arStuff[idShop] = hashCurrentItem["asset"];
		
		Hashtable type = (Hashtable)hashCurrentItem["statItem"];
		
		switch (t)
		{
			case "planeurs":
			
				PlayerPrefs.SetString("type",(string)type["type"]);
				arStatsPlaneur[0] = type["poids"];
				arStatsPlaneur[1] = type["flottaison"];
				arStatsPlaneur[2] = type["vitesse"];
				arStatsPlaneur[3] = type["propulsion"];
				PlayerPrefs.SetString("statPlaneur",arStatsPlaneur.Join(","));
				break;
				
			case "puppets":
				arStatsPuppet[0] = type["explosion"];
				PlayerPrefs.SetString("statPuppet",arStatsPuppet.Join(","));
				break;
				
			case "boosts":
				arStatsBoost[0] = type["multiplier"];
				arStatsBoost[1] = type["recycle"];
				arStatsBoost[2] = type["oneshot"];

				PlayerPrefs.SetString("statBoost",arStatsBoost.Join(","));
				break;
				
			case "luges":
				arStatsLuge[0] = type["projection"];
				arStatsLuge[1] = type["rebond"];
				PlayerPrefs.SetString("statLuge",arStatsLuge.Join(","));
				break;
			
		}
		
		setIconeStuff();
		Camera.main.SendMessage("updateStuffBar");
	}

	/// <summary>
	/// Unequips category t: the id_ index goes back to the default 2, the arStuff entry is emptied
	/// and the stat string is zeroed. The working stat arrays keep their old values until the next
	/// equipeStuff overwrites them; bonus resets only the index and arStuff.
	/// </summary>
	public virtual void desequipeStuff(string t)
	{
		PlayerPrefs.SetInt("id_"+t,2);
		arStuff[idShop] = "";
		
		switch (t)
		{
			case "planeurs":
				PlayerPrefs.SetString("statPlaneur","0,0,0,0");
				PlayerPrefs.SetString("type","nothing");
				break;
			case "puppets":
				PlayerPrefs.SetString("statPuppet","0");
				break;
				
			case "boosts":
				PlayerPrefs.SetString("statBoost","0,0,0");
				break;
				
			case "luges":
				PlayerPrefs.SetString("statLuge","0,0");

				break;
		}
	}
	
	/// <summary>
	/// Derives idShop from shopContent and refreshes the equipped-stuff tab. For "rampe" it only
	/// swaps in the ramp icon and returns, leaving idShop and the saved stuff untouched. An unknown
	/// content leaves idShop unchanged and reads arStuff[0].
	/// </summary>
	public virtual void setIconeStuff()
	{
		GameObject catStuff = listCategorieStuff[0];
		string categorie = shopContent;	
		int id = 0;
		switch (categorie)
		{
			case "planeurs":
				id = 0;
				idShop = 0;
				break;
			case "puppets":
				id = 1;
				idShop = 1;
				break;
			case "luges":
				id = 2;
				idShop = 2;
				break;
			case "bonus":
				id = 3;
				idShop = 3;
				break;
			case "boosts":
				id = 4;
				idShop = 4;
				break;
			case "rampe":
				foreach (Transform t in catStuff.transform)
				{
					if (t.name == "img")
					{
						t.GetComponent<GUITexture>().texture = Resources.Load<Texture2D>("Images/UI/images_shop/ico_ongletrampe");
					}
				}
				return;
		
		}
		
		foreach (Transform tr in catStuff.transform)
		{
			if (tr.name == "img")
			{
				// Shows the equipped item's art; for an empty arStuff entry the path ends in an
				// underscore and Resources.Load gives null.
				tr.GetComponent<GUITexture>().texture = Resources.Load<Texture2D>("Images/items_shop_HD/item_"+categorie+"_"+arStuff[id]);
			}
			else if (tr.name == "notification") 
			{
				// The affordability badge appears only once the shop tutorial is done and
				// checkAffordable returns a positive number; otherwise it is hidden.
				if (PlayerPrefs.GetInt("tutorialShop")>0)
				{
				
					int needMoney = paramManager.checkAffordable(categorie);
					if ( needMoney > 0 )
					{
						// A badge that was hidden pops in from zero scale with a one-second
						// bounce; one already showing only gets its text updated.
						if (!tr.gameObject.active)
						{
							Vector3 mScale = tr.localScale ; 
							tr.gameObject.SetActiveRecursively(true);
							tr.localScale = Vector3.zero;
							iTween.ScaleTo (tr.gameObject,iTween.Hash("x" , mScale.x , "y" , mScale.y , "easeType" , "EaseOutBounce" , "time" ,1));	
						}
							
						// Writes the number on each text child and on each child of those, the
						// shadow copies.
						foreach (Transform chn in tr)
						{
							chn.GetComponent<GUIText>().text = ""+needMoney;
							foreach ( Transform chn2 in chn )
							{
								chn2.GetComponent<GUIText>().text = ""+needMoney;
							}
							
						}
							
						
					}
					else 
					{
						tr.gameObject.SetActiveRecursively(false);
					}
				}
				else
				{
					tr.gameObject.SetActiveRecursively(false);
				}
			}
		}
		// Every refresh saves arStuff; only the menu scene also gets its shop notification
		// updated.
		PlayerPrefs.SetString("stuff",arStuff.Join(","));
		if (Application.loadedLevelName == "newMap") return;
		mainMenuScript.updateShopNotification();
	}
	
	/// <summary>
	/// Fills the detail card for item id and makes it hashCurrentItem. The button shows unequip
	/// when bought and equipped, equip when bought but not equipped, and buy with a coin or diamond
	/// icon when not bought; bookomega, coffrenemo and social get no button once bought.
	/// </summary>
	public virtual void setFiche(int id )
	{
		hashCurrentItem = (Hashtable)hashShopItem[""+id];
		int promo = System.Convert.ToInt32(hashCurrentItem["promo"]);
		int pr = System.Convert.ToInt32(hashCurrentItem["price"]);
		// Same floored promotion as the buy handler, so card and charge agree: 1500 at 20 % shows
		// 1,200.
		float rabais = Mathf.Floor(pr/100f*promo);
		pr = (int)(pr - rabais);
		
		string prixNombre = arrangeNumber(pr+"");
		
		if ( PlayerPrefs.GetInt((string)hashCurrentItem["saveName"]) == 1) 
			if (object.Equals(arStuff[idShop], hashCurrentItem["asset"]))
			{
				if ((string)hashCurrentItem["asset"] != "bookomega" && (string)hashCurrentItem["asset"] != "coffrenemo" && (string)hashCurrentItem["asset"] != "social")
				{
					btBuy.GetComponent<GUITexture>().texture = imgBtDesequipped;
					btBuyText.text=paramManager.desequipText;
				}
				else 
				{
					btBuy.GetComponent<GUITexture>().texture = null;
					btBuyText.text="";
				}
				imgCoin.enabled = false;
			}
			else 
			{
				if ( (string)hashCurrentItem["asset"] != "bookomega" && (string)hashCurrentItem["asset"] != "coffrenemo" && (string)hashCurrentItem["asset"] != "social" )
				{
					btBuyText.text=paramManager.equipText;
					btBuy.GetComponent<GUITexture>().texture = imgBtEquipped;
				}
				else 
				{
					btBuy.GetComponent<GUITexture>().texture = null;
					btBuyText.text="";
				}
				imgCoin.enabled = false;
			}
		else
		 {
			btBuy.GetComponent<GUITexture>().texture = imgBtBuy;
			btBuyText.text=paramManager.buyText;
			string diamond = (string)hashCurrentItem["diamond"];
			if (diamond == "true") imgCoin.texture = texDiamond;
			else imgCoin.texture = texCoin;
			imgCoin.enabled = true;	
		 } 
	
		
		if (shopContent == "planeurs") categorie.text=paramManager.catPlaneur;
		else if (shopContent == "puppets") categorie.text=paramManager.catPuppet;
		else if (shopContent == "luges") categorie.text=paramManager.catLuge;
		else if (shopContent == "bonus") categorie.text=paramManager.catBonus;
		else if (shopContent == "boosts") categorie.text=paramManager.catBoost;	

		itemName.text=(string)hashCurrentItem["name"];
		itemDescr.text = (string)hashCurrentItem["description"];
		
		Transform trPr ;
		// The promotion badge shows only for items not yet bought, and its shadow children copy
		// the same text.
		if (promo >0)
		{
			if ( PlayerPrefs.GetInt((string)hashCurrentItem["saveName"]) != 1)
			{
				imgPromo.enabled = true ;
				promoPrice.text = promo+"%";
				
				foreach (Transform trP in promoPrice.transform)
				{
					trPr = trP;
					trPr.GetComponent<GUIText>().text = promoPrice.text;	
				}
			}
			else
			{
				imgPromo.enabled = false ;
				promoPrice.text = "";
				foreach (Transform trPa in promoPrice.transform)
				{
					trPr = trPa;
					trPr.GetComponent<GUIText>().text = promoPrice.text;	
				}
			}
		}
		else
		{
			imgPromo.enabled = false ;
			promoPrice.text = "";
			foreach (Transform trPb in promoPrice.transform)
			{
				trPr = trPb;
				trPr.GetComponent<GUIText>().text = promoPrice.text;	
			}	
		}
		
		// Once bought, the coin icon is disabled, so the price label is blanked.
		if (!imgCoin.enabled ) prixNombre ="";
		itemPrice.text=prixNombre;

		Transform trItem ;
		foreach (Transform trI in itemPrice.transform)
		{
			trItem = trI;
			trItem.GetComponent<GUIText>().text = itemPrice.text;	
		}

		// The large image and stat gauges follow the same item.
		bigItem.texture = Resources.Load<Texture2D>("Images/items_shop_HD/item_"+shopContent+"_"+hashCurrentItem["asset"]);
		setStatItem ( id );
		
		
	}
	
	/// <summary>
	/// Removes the old gauges, then adds one jaugeItem row per stat of item id, each 0.04 lower
	/// than the one before. Each bar's x scale is value/100, so 75 gives 0.75, and each row gets an
	/// icon for its stat. The bonus category shows no gauges.
	/// </summary>
	public virtual void setStatItem ( int id )
	{
		Hashtable hashItem = null;
		float gap = 0.04f; 
		GameObject ob = Resources.Load<GameObject>("Prefabs/UI/jaugeItem");
		
		foreach (Transform t in containerJauge.transform)
		{
			Destroy(t.gameObject);
		}
		
		switch (shopContent)
		{
			case "planeurs":
				hashItem = (Hashtable)hashShopItem[""+id];
				hashItem = (Hashtable)hashItem["statItem"];
				
				float data = System.Convert.ToSingle(hashItem["poids"]);
				GameObject jaugeItem = Instantiate(ob,new Vector3(1000,1000,6),Quaternion.identity);
				jaugeItem.transform.parent = containerJauge.transform ;
				jaugeItem.transform.localPosition = new Vector3(0,-(0*gap),6) ;
		
				foreach (Transform tr in jaugeItem.transform)
				{
					if (tr.name == "jauge")
					{
						float dataF = data/100;
						Vector3 jaugeScale = tr.localScale;
						jaugeScale.x = dataF;
						tr.localScale = jaugeScale;
					}
					else if (tr.name == "icon")
					{
						tr.GetComponent<GUITexture>().texture = Resources.Load<Texture2D>("images/UI/iconeStat/item_icon_01") ;
					}
				}
				
				float data2 = System.Convert.ToSingle(hashItem["flottaison"]);
				GameObject jaugeItem2 = Instantiate(ob,new Vector3(1000,1000,6),Quaternion.identity);
				jaugeItem2.transform.parent = containerJauge.transform ;
				jaugeItem2.transform.localPosition = new Vector3(0,-(1*gap),6) ;
				
				foreach (Transform tr in jaugeItem2.transform)
				{
					if (tr.name == "jauge")
					{
						float data2F = data2/100;
						Vector3 jaugeScale = tr.localScale;
						jaugeScale.x = data2F;
						tr.localScale = jaugeScale;
					}
					else if (tr.name == "icon")
					{
						tr.GetComponent<GUITexture>().texture = Resources.Load<Texture2D>("images/UI/iconeStat/item_icon_06") ;
					}
				}
				float data3 = System.Convert.ToSingle(hashItem["vitesse"]);
				GameObject jaugeItem3 = Instantiate(ob,new Vector3(1000,1000,6),Quaternion.identity);
				jaugeItem3.transform.parent = containerJauge.transform ;
				jaugeItem3.transform.localPosition = new Vector3(0,-(2*gap),6) ;
				
				foreach (Transform tr in jaugeItem3.transform)
				{
					if (tr.name == "jauge")
					{
						float data3F = data3/100;
						Vector3 jaugeScale = tr.localScale;
						jaugeScale.x = data3F;
						tr.localScale = jaugeScale;
					}
					else if (tr.name == "icon")
					{
						tr.GetComponent<GUITexture>().texture = Resources.Load<Texture2D>("images/UI/iconeStat/item_icon_02") ;
					}
				}
				
				float data4 = System.Convert.ToSingle(hashItem["propulsion"]);
				GameObject jaugeItem4 = Instantiate(ob,new Vector3(1000,1000,6),Quaternion.identity);
				jaugeItem4.transform.parent = containerJauge.transform ;
				jaugeItem4.transform.localPosition = new Vector3(0,-(3*gap),6) ;
				
				foreach (Transform tr in jaugeItem4.transform)
				{
					if (tr.name == "jauge")
					{
						float data4F = data4/100;
						Vector3 jaugeScale = tr.localScale;
						jaugeScale.x = data4F;
						tr.localScale = jaugeScale;
					}
					else if (tr.name == "icon")
					{
						tr.GetComponent<GUITexture>().texture = Resources.Load<Texture2D>("images/UI/iconeStat/item_icon_08") ;
					}
				}
								
			break;
			
			case "puppets":
				hashItem = (Hashtable)hashShopItem[""+id];
				hashItem = (Hashtable)hashItem["statItem"];
				
				float data12 = System.Convert.ToSingle(hashItem["explosion"]);
				GameObject jaugeItem12 = Instantiate(ob,new Vector3(1000,1000,6),Quaternion.identity);
				jaugeItem12.transform.parent = containerJauge.transform ;
				jaugeItem12.transform.localPosition = new Vector3(0,-(0*gap),6) ;
		
				foreach (Transform tr in jaugeItem12.transform)
				{
					if (tr.name == "jauge")
					{
						float dataF12 = data12/100;
						Vector3 jaugeScale = tr.localScale;
						jaugeScale.x = dataF12;
						tr.localScale = jaugeScale;
					}
					else if (tr.name == "icon")
					{
						tr.GetComponent<GUITexture>().texture = Resources.Load<Texture2D>("images/UI/iconeStat/item_icon_07") ;
					}
				}
				
				break;
				
			case "luges":
				hashItem = (Hashtable)hashShopItem[""+id];
				hashItem = (Hashtable)hashItem["statItem"];
				
				data = System.Convert.ToSingle(hashItem["projection"]);
				jaugeItem = Instantiate(ob,new Vector3(1000,1000,6),Quaternion.identity);
				jaugeItem.transform.parent = containerJauge.transform ;
				jaugeItem.transform.localPosition = new Vector3(0,-(0*gap),6) ;
				
				foreach (Transform tr in jaugeItem.transform)
				{
					if (tr.name == "jauge")
					{
						float dataF = data/100;
						Vector3 jaugeScale = tr.localScale;
						jaugeScale.x = dataF;
						tr.localScale = jaugeScale;
					}
					else if (tr.name == "icon")
					{
						tr.GetComponent<GUITexture>().texture = Resources.Load<Texture2D>("images/UI/iconeStat/item_icon_02") ;
					}
				}
				
				data2 = System.Convert.ToSingle(hashItem["rebond"]);
				jaugeItem2 = Instantiate(ob,new Vector3(1000,1000,6),Quaternion.identity);
				jaugeItem2.transform.parent = containerJauge.transform ;
				jaugeItem2.transform.localPosition = new Vector3(0,-(1*gap),6) ;
				
				foreach (Transform tr in jaugeItem2.transform)
				{
					if (tr.name == "jauge")
					{
						float data2F = data2/100;
						Vector3 jaugeScale = tr.localScale;
						jaugeScale.x = data2F;
						tr.localScale = jaugeScale;
					}
					else if (tr.name == "icon")
					{
						tr.GetComponent<GUITexture>().texture = Resources.Load<Texture2D>("images/UI/iconeStat/item_icon_03") ;
					}
				}
				break;
				
			case "bonus":
				//nothing
				break;
			
			case "boosts":
				hashItem = (Hashtable)hashShopItem[""+id];
				hashItem = (Hashtable)hashItem["statItem"];
				
				data = System.Convert.ToSingle(hashItem["multiplier"]);
				jaugeItem = Instantiate(ob,new Vector3(1000,1000,6),Quaternion.identity);
				jaugeItem.transform.parent = containerJauge.transform ;
				jaugeItem.transform.localPosition = new Vector3(0,-(0*gap),6) ;
				
				foreach (Transform tr in jaugeItem.transform)
				{
					if (tr.name == "jauge")
					{
						float dataF = data/100;
						Vector3 jaugeScale = tr.localScale;
						jaugeScale.x = dataF;
						tr.localScale = jaugeScale;
					}
					else if (tr.name == "icon")
					{
						// Boost icon depends on oneshot: 1 gives icon_09, above 1 gives icon_11, 0
						// or less gives icon_02.
						int one = System.Convert.ToInt32(hashItem["oneshot"]);
						if ( one > 0 )
						{
							if (one == 1)
							{
								tr.GetComponent<GUITexture>().texture = Resources.Load<Texture2D>("images/UI/iconeStat/item_icon_09") ;
							}
							else 
							{
								tr.GetComponent<GUITexture>().texture = Resources.Load<Texture2D>("images/UI/iconeStat/item_icon_11") ;
							}
							
						}
						else
						{
							tr.GetComponent<GUITexture>().texture = Resources.Load<Texture2D>("images/UI/iconeStat/item_icon_02") ;
						}
					}
				}
				
				data2 = System.Convert.ToSingle(hashItem["recycle"]);
				jaugeItem2 = Instantiate(ob,new Vector3(1000,1000,6),Quaternion.identity);
				jaugeItem2.transform.parent = containerJauge.transform ;
				jaugeItem2.transform.localPosition = new Vector3(0,-(1*gap),6) ;
				
				foreach (Transform tr in jaugeItem2.transform)
				{
					if (tr.name == "jauge")
					{
						float data2F = data2/100;
						Vector3 jaugeScale = tr.localScale;
						jaugeScale.x = data2F;
						tr.localScale = jaugeScale;
					}
					else if (tr.name == "icon")
					{
						tr.GetComponent<GUITexture>().texture = Resources.Load<Texture2D>("images/UI/iconeStat/item_icon_10") ;
					}
				}
				break;
			
		}
	}
	
	/// <summary>
	/// Builds the inventory table for a category from its bought list, taking each name longer than
	/// 3 characters (empty split entries are skipped) and giving it the next key "0", "1", ... The
	/// full category table comes from getAllObjectFromCategory, so a name not in it adds a null
	/// entry.
	/// </summary>
	public virtual void buildHashMyObject(string type)
	{	
		Hashtable hashData = paramManager.getAllObjectFromCategory (type);
		int item = 0 ; 	
				
		int i ;
		string s =null;
		Hashtable newHashShopItem = new Hashtable();
		
		
		if (type =="planeurs")
		{
			for( i=0 ; i<listPlaneursBought.length ; i++)
			{
				s = (string)listPlaneursBought[i];
				if ( s != null )
				{
					if (s.Length > 3)
					{
						print("item : "+s);
						newHashShopItem.Add(""+item,hashData[s]);
						item ++ ;
					}
						
				}
	
			}
			
		}
		else if (type =="luges")
		{
			for( i=0 ; i<listLugesBought.length ; i++)
			{
				s = (string)listLugesBought[i];
				if ( s != null )
				{
					if (s.Length > 3)
					{
						newHashShopItem.Add(""+item,hashData[s]);
						print("item : "+s);
						item ++ ;
					}
						
				}
	
			}
			
		}
		else if (type =="puppets")
		{
			for( i=0 ; i<listPuppetsBought.length ; i++)
			{
				s = (string)listPuppetsBought[i];
				if ( s != null )
				{
					if (s.Length > 3)
					{
						newHashShopItem.Add(""+item,hashData[s]);
						item ++ ;
					}
						
				}
	
			}
			
		}
		else if (type =="bonus")
		{
			for( i=0 ; i<listBonusBought.length ; i++)
			{
				s = (string)listBonusBought[i];
				if ( s != null )
				{
					if (s.Length > 3)
					{
						newHashShopItem.Add(""+item,hashData[s]);
						item ++ ;
					}
						
				}
	
			}
			
		}
		else if (type =="boosts")
		{
			for( i=0 ; i<listBoostsBought.length ; i++)
			{
				s = (string)listBoostsBought[i];
				if ( s != null )
				{
					if (s.Length > 3)
					{
						newHashShopItem.Add(""+item,hashData[s]);
						item ++ ;
					}
						
				}
	
			}
			
		}
		
		
		// Only a non-empty result replaces the table and rebuilds the row; otherwise the previous
		// table and prefabs stay. The fuel price is base*(quantity/divisor+1): base 100, quantity
		// 30, divisor 10 gives 400.
		if (newHashShopItem.Count >= 1 ) 
		{
			hashShopItem = newHashShopItem;
			baseFuelPrice = paramManager.fuelPrice;
			
			fuelPrice = paramManager.fuelPrice;
			fuelPrice = baseFuelPrice * (fuelQuantity/paramManager.fuelDivisor+1);
			

			resetShop();
		}
	}
	
	/// <summary>
	/// Store path: loads the category table, sets the fuel price and rebuilds the row, and
	/// buildItemList clears the animation flags. Ramp path: sets base prices, shows the ramp panel
	/// and labels and clears the flags here, since no item list is built.
	/// </summary>
	public virtual void getHashShop(string type)
	{
		if (type != "rampe") 
		{
			hashShopItem = paramManager.getShopData(type);
			baseFuelPrice = paramManager.fuelPrice;
			
			fuelPrice = paramManager.fuelPrice;
			fuelPrice = baseFuelPrice * (fuelQuantity/paramManager.fuelDivisor+1);
			

			resetShop();
		}
		else
		{
			baseRampeLeftPrice = paramManager.rampeLeftPrice;
			baseRampeRightPrice = paramManager.rampeRightPrice;
			rampeLeftPrice = baseRampeLeftPrice;
			rampeRightPrice = baseRampeRightPrice;
			shopRampe(true);

			GameObject go ;
			go = GameObject.Find("txtRampe");
			// The ramp text is written to a scene object found by the name txtRampe.
			go.GetComponent<GUIText>().text = paramManager.textRampe ;
			
			//left ramp
			priceRampeLeft.GetComponent<GUIText>().text = arrangeNumber(rampeLeftPrice+"");
			Transform tt ; 
			foreach (Transform trpipe in priceRampeLeft.transform)
			{
				tt = trpipe;
				tt.GetComponent<GUIText>().text = priceRampeLeft.GetComponent<GUIText>().text;
			}
			
			//right ramp
			priceRampeRight.GetComponent<GUIText>().text = arrangeNumber(rampeRightPrice+"");
			Transform tt2;
			foreach (Transform trpipe2 in priceRampeRight.transform)
			{
				tt2 = trpipe2;
				tt2.GetComponent<GUIText>().text = priceRampeRight.GetComponent<GUIText>().text;
			}
			setRampeSize();
			if (Application.loadedLevelName == "newMap") mainMapScript.setInAnimation (false);
			else mainMenuScript.setInAnimation (false);
			inAnimation = false;
		}
		
	}
	
	/// <summary>
	/// Caps each ramp power at 100 and then moves that buy button to y -10, out of view. Prices are
	/// base*(power/divisor+1), truncated: base 200, power 30, divisor 10 gives 800. Bars scale to
	/// power/100, both powers are saved, and labels and shadows are refreshed.
	/// </summary>
	public virtual void setRampeSize()
	{
		if (powerRampeLeft >= 100) 
		{
			powerRampeLeft = 100;
			int pos = -10;
			Vector3 btPos = btBuyRampeLeft.transform.position;
			btPos.y = pos;
			btBuyRampeLeft.transform.position = btPos;
		}
		if (powerRampeRight >= 100)
		{
			powerRampeRight = 100;
			int pos2 = -10;
			Vector3 btPos2 = btBuyRampeRight.transform.position;
			btPos2.y = pos2;
			btBuyRampeRight.transform.position = btPos2;
		}
	
		rampeLeftPrice = (int)(baseRampeLeftPrice*(powerRampeLeft/paramManager.rampeDivisor+1));
		rampeRightPrice = (int)(baseRampeRightPrice*(powerRampeRight/paramManager.rampeDivisor+1));
		
		
		float sPLeft = powerRampeLeft/100;
		Vector3 scaleLeft = jaugeRampeLeft.transform.localScale;
		scaleLeft.x = sPLeft;
		jaugeRampeLeft.transform.localScale = scaleLeft;
		
		float sPRight = powerRampeRight/100;
		Vector3 scaleRight = jaugeRampeRight.transform.localScale;
		scaleRight.x = sPRight;
		jaugeRampeRight.transform.localScale = scaleRight;
		
		PlayerPrefs.SetFloat("powerRampeRight",powerRampeRight);
		PlayerPrefs.SetFloat("powerRampeLeft",powerRampeLeft);
		
		priceRampeLeft.GetComponent<GUIText>().text = arrangeNumber(rampeLeftPrice+"");
		Transform tt ; 
		foreach (Transform trpipe in priceRampeLeft.transform)
		{
			tt = trpipe;
			tt.GetComponent<GUIText>().text = priceRampeLeft.GetComponent<GUIText>().text;
		}
		
		//right ramp
		priceRampeRight.GetComponent<GUIText>().text = arrangeNumber(rampeRightPrice+"");
		Transform tt2;
		foreach (Transform trpipe2 in priceRampeRight.transform)
		{
			tt2 = trpipe2;
			tt2.GetComponent<GUIText>().text = priceRampeRight.GetComponent<GUIText>().text;
		}
	}
	
	/// <summary>
	/// Caps fuel at 100 and then moves the fuel button out of view and shows "FULL" instead of a
	/// price. The price uses the same formula as the ramps, the gauge's y scale is quantity/100,
	/// and the level is saved.
	/// </summary>
	public virtual void setFuelSize()
	{
		if (fuelQuantity >= 100)
		{
			fuelQuantity = 100;
			int pos = -10;
			Vector3 btPos = btFuel.transform.position;
			btPos.y = pos;
			btFuel.transform.position = btPos;
		}
		
		fuelPrice = baseFuelPrice * (fuelQuantity/paramManager.fuelDivisor+1);
		
		if (!(fuelQuantity >= 100))	blocPriceFuel.GetComponent<GUIText>().text = arrangeNumber (fuelPrice +"");
		else blocPriceFuel.GetComponent<GUIText>().text = "FULL";
		
		Transform truc ; 
		foreach (Transform tb in blocPriceFuel.transform)
		{
			truc = tb;
			truc.GetComponent<GUIText>().text = blocPriceFuel.GetComponent<GUIText>().text;
		}
		
		float data = fuelQuantity/100;
		Vector3 jaugeScale = jaugeFuel.transform.localScale;
		jaugeScale.y = data;
		jaugeFuel.transform.localScale = jaugeScale;
		
		PlayerPrefs.SetFloat("fuelQuantity",fuelQuantity);
	}
	
	/// <summary>
	/// Spawns nb coin prefabs at the coin bar with z 60, 0.05 s apart, each told to fly to ob. The
	/// final one-second wait only delays the end of this coroutine; buttonAnimation starts it
	/// without waiting and does its own wait.
	/// </summary>
	public virtual IEnumerator moneyAnimation(int nb , GameObject ob )
	{
		Vector3 pos = coinBarre.transform.position;
		pos.z = 60;
	
		for (int i=0;i<nb;i++)
		{
			GameObject j = Instantiate(Resources.Load<GameObject>("Prefabs/UI/coin2DShop") , pos, Quaternion.identity) ;
			j.SendMessage("launch" , ob);
			yield return new WaitForSeconds(0.05f);
		}
		
		yield return new WaitForSeconds(1);//wait for the end of the coin animation to refresh
	}
	
	/// <summary>
	/// Same as moneyAnimation, spawned from the object named diamondBarre.
	/// </summary>
	public virtual IEnumerator diamondAnimation(int nb , GameObject ob )
	{
		Vector3 pos = GameObject.Find("diamondBarre").transform.position ;
		pos.z = 60;
	
		for (int i=0;i<nb;i++)
		{
			GameObject j = Instantiate(Resources.Load<GameObject>("Prefabs/UI/diamond2DShop") , pos, Quaternion.identity) ;
			j.SendMessage("launch" , ob);
			yield return new WaitForSeconds(0.05f);
		}
		
		yield return new WaitForSeconds(1);//wait for the end of the coin animation to refresh
	}
	
	/// <summary>
	/// Turns '|' separators into line breaks: "A|B" becomes "A", newline, "B". Text with no
	/// separator is returned unchanged; the null start works because concatenating null with a
	/// string gives the string.
	/// </summary>
	public virtual string textSplitter ( string t )
	{
		UnityScript.Lang.Array ar = new UnityScript.Lang.Array(t.Split('|'));
		string newText = null;
		if (ar.length > 1)
		{
			for ( int i = 0 ; i < ar.length ; i++)
			{
				string s = (string)ar[i];
				if (i > 0) newText = newText+"\n"+s; 
				else newText += s;
			}
			return newText;
		}
		else return t;
	}

	/// <summary>
	/// Inserts thousands commas for strings of 4 to 7 characters: "1500" gives "1,500", "25000"
	/// gives "25,000" and "250000" gives "250,000". Other lengths come back unchanged.
	/// </summary>
	public virtual string arrangeNumber (string str)
	{
		if (str.Length == 4) str = str.Insert(1, ",");
		else if (str.Length == 5) str = str.Insert(2, ",");
		else if (str.Length == 6) str = str.Insert(3, ",");
		else if (str.Length == 7) {
			// For 7 characters the second insert counts the first comma: "1500000" becomes
			// "1,500000" and then "1,500,000".
			str = str.Insert(1, ",");
			str = str.Insert(5, ",");
		}
			
		return str;
	}
	
}
