/*
 * Runs an in-game shop screen. Its category tabs switch between a scrolling item carousel, a rampe
 * upgrade panel and a fuel gauge, and ownership, equipped items and stats are kept in PlayerPrefs.
 * getHashShop loads a category from parameterManager.getShopData. resetShop then clears the
 * carousel, and the buildItemList coroutine creates one item object per entry under containerItem,
 * centred on the equipped entry. Update turns drags in the lower screen band into scrolling with
 * inertia and snapping, and turns press-then-release pairs on tabs and buttons into switchShop or
 * buttonAnimation calls. buttonAnimation spends money through the host scene script (mapScript in
 * the "newMap" level, menu otherwise), then refreshes the fiche, stat gauges and category icons,
 * while the shared inAnimation flag blocks input.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Array = UnityScript.Lang.Array;
using Object = UnityEngine.Object;
using Component = UnityEngine.Component;

[Serializable]
public class shop : MonoBehaviour
{
    private menu mainMenuScript;
    private mapScript mainMapScript;
    private localizationManager locaManager;
    /// <summary>
    /// Horizontal distance between neighbouring items inside containerItem. Item i sits at local x
    /// = i * spaceBetweenItem, and every centring, snapping and index calculation multiplies or
    /// divides by this value.
    /// </summary>
    public float spaceBetweenItem = 0.2f;
    public GameObject containerItem;
    /// <summary>
    /// Captured in Start before anything moves the container. shopRampe uses its y to bring the
    /// carousel back after the rampe panel lowered it to y = -2.
    /// </summary>
    private Vector3 initPosContainerItem;
    /// <summary>
    /// Item GameObjects in index order, so itemList[n] is the object built for entry "n".
    /// buildItemList refills it and resetShop destroys its contents first.
    /// </summary>
    private Array itemList = new Array();
    private GameObject coinBarre;
    /// <summary>
    /// Current category key: "planeurs", "puppets", "luges", "rampe", "bonus" or "boosts". It forms
    /// the PlayerPrefs key "id_" + typeShop and the image path item_&lt;typeShop&gt;_&lt;asset&gt;.
    /// </summary>
    private string typeShop = "planeurs";
    /// <summary>
    /// Index into arStuff and suffix of the "betterItem_" keys: 0 planeurs, 1 puppets, 2 luges, 3
    /// bonus, 4 boosts. Opening the rampe tab leaves it at its previous value.
    /// </summary>
    private int idShop;
    /// <summary>
    /// Entries of the current category, keyed by the string form of their index ("0", "1", ...).
    /// Each entry is a Hashtable read here for name, description, price, promo, saveName, asset, id
    /// and statItem.
    /// </summary>
    private Hashtable hashShopItem = new Hashtable();
    /// <summary>
    /// The entry currently shown in the fiche, set only by setFiche. The btBuy branch of
    /// buttonAnimation and equipeStuff read it, so setFiche must have run for the selected item
    /// before either acts.
    /// </summary>
    private Hashtable hashCurrentItem;
    public GameObject containerRampe;
    public GameObject containerFiche;
    public GUIText btBuyText;
    public GUIText itemName;
    public GUIText categorie;
    public GUIText itemDescr;
    public GUIText itemPrice;
    public GUITexture bigItem;
    public Texture2D imgBtBuy;
    public Texture2D imgBtEquipped;
    public Texture2D imgBtDesequipped;
    public GameObject btBuy;
    private bool onBtBuy;
    public GUITexture imgCoin;
    public GUITexture imgPromo;
    public GUIText promoPrice;
    /// <summary>
    /// Index of the highlighted entry shown in the fiche. Update compares it with Mathf.Abs(prox),
    /// because prox counts items in negative steps.
    /// </summary>
    private int selectedItem;
    private Vector3 initClicVector;
    /// <summary>
    /// Signed fling strength taken from the last dragging frame and decayed after release. While
    /// its absolute value exceeds 0.0005, the carousel coasts instead of snapping to an item.
    /// </summary>
    private float magnitude;
    /// <summary>
    /// Furthest leftward travel of the container, stored as a positive number. Update uses
    /// -lengthScroll as the lower bound for the container's x.
    /// </summary>
    private float lengthScroll;
    /// <summary>
    /// Upper bound for the container's x while dragging. resetShop sets it to 0.5, the x at which
    /// item 0 is centred.
    /// </summary>
    private float startContainerPosX;
    private Vector3 scrollPositionText = Vector3.zero;
    private bool scrolling;
    private float scrollPositionTextDelta;
    private float initScrollX;
    /// <summary>
    /// Smoothed container x. Update damps it toward the drag or snap target with Mathf.SmoothDamp
    /// and copies it into containerItem's position. Any code that places the container directly
    /// also reassigns lissage so the next frame does not pull it back.
    /// </summary>
    private float lissage;
    /// <summary>
    /// Velocity that Mathf.SmoothDamp reads and writes between frames while moving lissage; all
    /// three SmoothDamp calls share it.
    /// </summary>
    private float zVelocity;
    private float oldPosX;
    /// <summary>
    /// Nearest item to the centre, computed as round((x - 0.5) / spaceBetweenItem). Within range it
    /// is zero or negative, so item n corresponds to prox = -n.
    /// </summary>
    private int prox;
    public GameObject[] listCategorieShop;
    public GameObject[] listCategorieStuff;
    private int currentCat;
    public Texture2D ongletSelected;
    public Texture2D ongletUnselected;
    /// <summary>
    /// Tab index under the pointer when the button was pressed. A tab switches only when the
    /// release lands on that same tab, and onBtn is set to -1 after a switch.
    /// </summary>
    private int onBtn;
    private TextAsset shopData;
    /// <summary>
    /// Starts true, so Update ignores input until buildItemList, the rampe branch of getHashShop or
    /// pompeFuel clears it.
    /// </summary>
    private bool inAnimation = true;
    /// <summary>
    /// Pointer position in viewport space from the previous dragging frame. Update subtracts the
    /// current position from it to get the per-frame movement that becomes magnitude.
    /// </summary>
    private Vector3 posEnd;
    private int rampeLeftPrice;
    private int rampeRightPrice;
    private int baseRampeLeftPrice;
    private int baseRampeRightPrice;
    private float powerRampeLeft;
    private float powerRampeRight;
    public GameObject jaugeRampeLeft;
    public GameObject jaugeRampeRight;
    public GameObject priceRampeLeft;
    public GameObject priceRampeRight;
    public GameObject btBuyRampeLeft;
    public GameObject btBuyRampeRight;
    private bool onBtRampeLeft;
    private bool onBtRampeRight;
    public float baseFuelPrice;
    public GameObject btFuel;
    public GameObject blocPriceFuel;
    public GameObject jaugeFuel;
    private bool onBtFuel;
    /// <summary>
    /// Fuel fill level from 0 to 100, persisted as "fuelQuantity". Each purchase adds 10, and
    /// setFuelSize caps it at 100.
    /// </summary>
    private float fuelQuantity;
    private float fuelPrice;
    public GameObject containerJauge;
    /// <summary>
    /// Asset names of equipped items, indexed by idShop and persisted as the comma-joined "stuff"
    /// preference. An empty entry means nothing is equipped in that slot.
    /// </summary>
    private Array arStuff = new Array();
    /// <summary>
    /// Stats of the equipped item per category. Each array is joined with commas into
    /// "statPlaneur", "statLuge", "statPuppet" or "statBoost", so their lengths fix the number of
    /// fields written.
    /// </summary>
    private Array arStatsPlaneur = new Array(0, 0, 0, 0);
    private Array arStatsLuge = new Array(0, 0);
    private Array arStatsPuppet = new Array(0);
    private Array arStatsBoost = new Array(0, 0, 0);
    private Array arStatsBonus = new Array(0, 0);
    private parameterManager paramManager;
    public GameObject obItemShop;
    public AudioClip soundCash;
    public AudioClip soundEquip;
    public AudioClip soundDesequip;
    /// <summary>
    /// Set together with inTuto by changeItemDepth. Update lets a drag start during a tutorial only
    /// when this is true.
    /// </summary>
    private bool scrollable;
    public GameObject gazFiche;
    /// <summary>
    /// When true, snapping onto a different item sends "tutoSlideDone" to the main camera.
    /// </summary>
    private bool inTuto;

    public virtual void Awake()
    {
        // Update returns while Time.timeScale is 0, so the shop resets it to 1 in case the scene
        // was entered from a paused state.
        Time.timeScale = 1.0f;
        // First-run defaults: each category's equipped index starts at 2, the same value
        // desequipeStuff writes when an item is unequipped.
        if (!PlayerPrefs.HasKey("id_planeurs"))
        {
            PlayerPrefs.SetInt("id_planeurs", 2);
            PlayerPrefs.SetInt("id_luges", 2);
            PlayerPrefs.SetInt("id_boosts", 2);
            PlayerPrefs.SetInt("id_puppets", 2);
            PlayerPrefs.SetInt("id_bonus", 2);
        }
        // GetString returns an empty string for a missing key, which the length checks below rely
        // on.
        var planeurStat = PlayerPrefs.GetString("statPlaneur");
        var lugeStat = PlayerPrefs.GetString("statLuge");
        var puppetStat = PlayerPrefs.GetString("statPuppet");
        var boostStat = PlayerPrefs.GetString("statBoost");
        var bonusStat = PlayerPrefs.GetString("statBonus");
        // A planeur stat string shorter than three characters counts as unset. All five stat
        // preferences are then reset together, so they stay consistent with one another.
        if (planeurStat.Length < 3)
        {
            PlayerPrefs.SetString("statPlaneur", "0,0,0,0");
            PlayerPrefs.SetString("statLuge", "0,0");
            PlayerPrefs.SetString("statPuppet", "0");
            PlayerPrefs.SetString("statBoost", "0,0");
            PlayerPrefs.SetString("statBonus", string.Empty);
        }
        var equipedStuff = PlayerPrefs.GetString("stuff");
        // A stored list under six characters is replaced by ",,,,". That string splits into five
        // empty slots, one per idShop value.
        if (equipedStuff.Length < 6)
        {
            equipedStuff = ",,,,";
        }
        // String.Split takes a char here, and ","[0] is that char. The resulting string array
        // becomes the Array that later code indexes by idShop.
        arStuff = (Array)equipedStuff.Split(","[0]);
        // The shop runs either in the "newMap" level, with mapScript on the main camera, or
        // elsewhere with menu. Only one of mainMapScript and mainMenuScript is set, and every
        // later host call repeats this level-name test to pick the same one.
        if (Application.loadedLevelName == "newMap") mainMapScript = (mapScript)Camera.main.GetComponent(typeof (mapScript));
        else mainMenuScript = (menu)Camera.main.GetComponent(typeof (menu));
        // Hides every tab's "notification" badge at load. setIconeStuff shows a badge again when
        // its category has something affordable.
        for (var i = 0; i < listCategorieShop.Length; i++)
        {
            var ca = listCategorieShop[i];
            foreach (Transform t in ca.transform)
                if (t.name == "notification")
                {
                    t.gameObject.SetActiveRecursively(false);
                }
        }
    }

    public virtual void Start()
    {
        // Both managers are found by object name, so the scene must contain GameObjects named
        // "localizationManager" and "parameterManager"; paramManager is needed by almost every
        // later method.
        var obLocalization = GameObject.Find("localizationManager");
        locaManager = (localizationManager)obLocalization.GetComponent(typeof (localizationManager));
        var obParameter = GameObject.Find("parameterManager");
        paramManager = (parameterManager)obParameter.GetComponent(typeof (parameterManager));
        coinBarre = GameObject.Find("coinBarre");
        // Restores the persisted fuel and rampe levels; GetFloat returns 0 when a key is missing.
        fuelQuantity = PlayerPrefs.GetFloat("fuelQuantity");
        powerRampeLeft = PlayerPrefs.GetFloat("powerRampeLeft");
        powerRampeRight = PlayerPrefs.GetFloat("powerRampeRight");
        // The rampe panel stays hidden until shopRampe(true) opens it from the rampe tab.
        containerRampe.SetActiveRecursively(false);
        // These positions are captured before getHashShop runs, because resetShop moves the
        // container and shopRampe later restores y from initPosContainerItem.
        initPosContainerItem = containerItem.transform.position;
        startContainerPosX = containerItem.transform.position.x;
        lissage = startContainerPosX;
        // setIconeStuff needs only arStuff, so it can run before any items exist. getHashShop then
        // loads the default category and starts building the carousel, and setFuelSize runs after
        // it because it uses the baseFuelPrice that getHashShop sets.
        setIconeStuff();
        getHashShop(typeShop);
        setFuelSize();
        StartCoroutine(pompeFuel(false));
    }

    /// <summary>
    /// Places the object named "POMPE" and shows or hides gazFiche according to betterItem_4. When
    /// animate is true and the pump is still right of x = 1, it slides the pump in with a tween.
    /// </summary>
    public virtual IEnumerator pompeFuel(bool animate)
    {
        inAnimation = true;
        var pompe = GameObject.Find("POMPE");
        var initPosX = pompe.transform.localPosition.x;
        // When betterItem_4 is -1, the pump is pushed 5 units right of its current local x without
        // a tween, the gas panel is hidden and input is released.
        if (PlayerPrefs.GetInt("betterItem_4") == -1)
        {
            var posX = pompe.transform.localPosition.x + 5;
            var pos = pompe.transform.localPosition;
            pos.x = posX;
            pompe.transform.localPosition = pos;
            inAnimation = false;
            gazFiche.SetActiveRecursively(false);
        }
        else
        {
            // Slides the pump 5 units left over 0.6 s and records firstTimeInFuel. The gas panel
            // is shown only after the wait, once the tween has finished.
            if (animate && pompe.transform.localPosition.x > 1)
            {
                iTween.MoveTo(pompe, iTween.Hash("x", initPosX - 5f, "easeType", "easeOutSine", "islocal", true, "time", 0.6f));
                PlayerPrefs.SetInt("firstTimeInFuel", 1);
                yield return new WaitForSeconds(0.6f);
                gazFiche.SetActiveRecursively(true);
                // In the "newMap" level no fuel tutorial runs; elsewhere the menu's tutorialFuel
                // coroutine starts.
                if (Application.loadedLevelName == "newMap")
                {
                }
                else StartCoroutine(mainMenuScript.tutorialFuel());
            }
            else
            {
                // Without animation the pump keeps its current x, the gas panel appears
                // immediately and input is released.
                var posX = initPosX;
                var pos = pompe.transform.localPosition;
                pos.x = posX;
                pompe.transform.localPosition = pos;
                gazFiche.SetActiveRecursively(true);
                inAnimation = false;
            }
        }
    }

    /// <summary>
    /// Shifts the z of every carousel item and of each item's children by d. GUITexture and GUIText
    /// draw order follows z, so this raises or lowers the carousel relative to other GUI elements.
    /// A positive d also switches on tutorial scrolling (scrollable and inTuto), and zero or a
    /// negative d switches it off.
    /// </summary>
    public virtual void changeItemDepth(int d)
    {
        foreach (GameObject go in itemList)
        {
            foreach (Transform t in go.transform)
            {
                var newPosZ = t.position.z + d;
                var pos = t.position;
                pos.z = newPosZ;
                t.position = pos;
            }
            var posZ = go.transform.position.z + d;
            var localPos = go.transform.position;
            localPos.z = posZ;
            go.transform.position = localPos;
        }
        if (d > 0)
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
    /// Coroutine that fills the carousel for category t, highlights the equipped entry and slides
    /// the container so that entry is centred. It expects hashShopItem to already hold t's data and
    /// itemList to have been emptied, which getHashShop and resetShop ensure.
    /// </summary>
    public virtual IEnumerator buildItemList(string t)
    {
        inAnimation = true;
        // Equipped index for this category, read before building so it can be selected and centred
        // afterwards.
        var idEquipedItem = PlayerPrefs.GetInt("id_" + t);
        // Releases assets no longer referenced, such as item images of the previous category once
        // resetShop has destroyed its items.
        Resources.UnloadUnusedAssets();
        itemList.Clear();
        var l = hashShopItem.Count;
        print("l = " + l + "  " + t);
        // Unless "bonus.omega" is at least 1, the last entry of planeurs, luges and boosts is not
        // built. For example, 8 entries give 7 items.
        if (PlayerPrefs.GetInt("bonus.omega") < 1)
        {
            if (t == "planeurs" || t == "luges" || t == "boosts")
            {
                l = l - 1;
            }
        }
        var i = 0;
        while (i < l)
        {
            // Entries are keyed by strings, hence i + string.Empty.
            var hashItem = (Hashtable)hashShopItem[i + string.Empty];
            var pos = new Vector3(spaceBetweenItem * i, 0, 1f);
            // Each item is spawned at (100, 100, 0) and only gets its real position after being
            // parented to containerItem.
            var item = Object.Instantiate(obItemShop, new Vector3(100, 100, 0), Quaternion.identity);
            foreach (Transform tr in item.transform)
            {
                if (tr.name == "image")
                {
                    // The item's "image" child loads Images/items_shop_HD/item_<t>_<asset> from
                    // Resources.
                    tr.GetComponent<GUITexture>().texture =
                        (Texture2D)Resources.Load("Images/items_shop_HD/item_" + t + "_" + hashItem["asset"],
                                                  typeof (Texture2D));
                }
            }
            item.name = "item_" + i;
            item.transform.parent = containerItem.transform;
            item.transform.localPosition = pos;
            // The item receives its index through "init" and its entry through "myData". The
            // "select" sent to item 0 is cleared by the broadcast "unselect" below.
            item.SendMessage("init", i);
            if (i == 0)
            {
                item.SendMessage("select");
            }
            item.SendMessage("myData", hashItem);
            itemList.Push(item);
            i++;
        }
        // After clearing every highlight, "updateEtat" hands each item the current money, the
        // equipped list and idShop so the item can show its own state.
        containerItem.BroadcastMessage("unselect");
        var cMoney = 0;
        if (Application.loadedLevelName == "newMap") cMoney = mainMapScript.money;
        else cMoney = mainMenuScript.money;
        var arTemp = new Array(cMoney, arStuff, idShop);
        containerItem.BroadcastMessage("updateEtat", arTemp);
        // idEquipedItem must index a built item, because it is read straight from itemList and
        // passed to setFiche.
        var o = (GameObject)itemList[idEquipedItem];
        o.SendMessage("select");
        lissage = containerItem.transform.position.x;
        setFiche(idEquipedItem);
        // Leftward limit that centres the last built item. For example, with spacing 0.2, 10 items
        // and startContainerPosX 0.5: 0.2 * 9 - 0.5 = 1.3, and x = -1.3 centres item 9.
        lengthScroll = (spaceBetweenItem * (l - 1)) - startContainerPosX;
        // The container jumps to x = 1.5 and tweens to -id * spacing + 0.5, which centres item id.
        // For example, id 3 with spacing 0.2 ends at x = -0.1.
        var posX_00 = 1.5f;
        var pos_00 = containerItem.transform.position;
        pos_00.x = posX_00;
        containerItem.transform.position = pos_00;
        iTween.MoveTo(containerItem,
                      iTween.Hash("x", (-idEquipedItem * spaceBetweenItem) + 0.5f, "easeType", "easeOutSine", "time",
                                  0.6f));
        yield return new WaitForSeconds(0.6f);
        // After the tween, x is set to the exact target and lissage is synced, so Update's
        // snapping starts from rest. The host script and this component then accept input again.
        var posX = (-idEquipedItem * spaceBetweenItem) + 0.5f;
        var pos_01 = containerItem.transform.position;
        pos_01.x = posX;
        containerItem.transform.position = pos_01;
        lissage = containerItem.transform.position.x;
        if (Application.loadedLevelName == "newMap") mainMapScript.setInAnimation(false);
        else mainMenuScript.setInAnimation(false);
        inAnimation = false;
    }

    /// <summary>
    /// Handles a request to centre item id, but only when it is next to the selected item; other
    /// ids are ignored. It cancels any drag, tweens the container over 0.2 s, then sets the exact x
    /// and syncs lissage.
    /// </summary>
    public virtual IEnumerator clicMove(int id)
    {
        if (id == selectedItem + 1 || id == selectedItem - 1)
        {
            scrolling = false;
            inAnimation = true;
            iTween.MoveTo(containerItem, iTween.Hash("x", (-id * spaceBetweenItem) + 0.5f, "easeType", "easeOutSine", "time", 0.2f));
            yield return new WaitForSeconds(0.2f);
            var posX = (-id * spaceBetweenItem) + 0.5f;
            var pos = containerItem.transform.position;
            pos.x = posX;
            containerItem.transform.position = pos;
            lissage = containerItem.transform.position.x;
            inAnimation = false;
        }
    }

    /// <summary>
    /// Destroys the current items, puts the container at x = 0.5 where item 0 is centred, and
    /// rebuilds the carousel for typeShop. That 0.5 also becomes the right-hand drag limit through
    /// startContainerPosX.
    /// </summary>
    public virtual void resetShop()
    {
        for (var i = 0; i < itemList.length; i++) Destroy((Object)itemList[i]);
        itemList.Clear();
        var posX = 0.5f;
        var pos = containerItem.transform.position;
        pos.x = posX;
        containerItem.transform.position = pos;
        startContainerPosX = containerItem.transform.position.x;
        StartCoroutine(buildItemList(typeShop));
    }

    /// <summary>
    /// Maps a tab index to a category and loads it. Tab indices differ from idShop: tab 3 is rampe
    /// and keeps idShop unchanged, and tab 4 is bonus with idShop 3. Input is blocked on both this
    /// component and the host until building or the rampe setup clears the flags.
    /// </summary>
    public virtual void switchShop(int id)
    {
        inAnimation = true;
        if (Application.loadedLevelName == "newMap") mainMapScript.setInAnimation(true);
        else mainMenuScript.setInAnimation(true);
        // Closes the rampe panel and destroys the stat gauges before the new category loads, so
        // nothing from the previous tab stays visible.
        shopRampe(false);
        foreach (Transform t in containerJauge.transform) Destroy(t.gameObject);
        switch (id)
        {
            case 0:
                typeShop = "planeurs";
                idShop = 0;
                getHashShop(typeShop);
                break;
            case 1:
                typeShop = "puppets";
                idShop = 1;
                getHashShop(typeShop);
                // The puppets tutorial runs once, marked by "firstTimePuppet", and only outside
                // the "newMap" level.
                if (PlayerPrefs.GetInt("firstTimePuppet") == 0)
                {
                    PlayerPrefs.SetInt("firstTimePuppet", 1);
                    if (Application.loadedLevelName == "newMap")
                    {
                    }
                    else StartCoroutine(mainMenuScript.tutorialPuppet());
                }
                break;
            case 2:
                typeShop = "luges";
                idShop = 2;
                getHashShop(typeShop);
                break;
            // The rampe tab builds no carousel; the rampe branch of getHashShop opens the panel
            // instead.
            case 3:
                typeShop = "rampe";
                getHashShop(typeShop);
                break;
            case 4:
                typeShop = "bonus";
                idShop = 3;
                getHashShop(typeShop);
                break;
            case 5:
                typeShop = "boosts";
                idShop = 4;
                getHashShop(typeShop);
                var pompe = GameObject.Find("POMPE");
                // The fuel tutorial is offered once, and only when the pump has already slid in
                // (local x below 1).
                if (PlayerPrefs.GetInt("firstTimeInFuel") == 0)
                {
                    if (pompe.transform.localPosition.x < 1)
                    {
                        PlayerPrefs.SetInt("firstTimeInFuel", 1);
                        if (Application.loadedLevelName == "newMap")
                        {
                        }
                        else StartCoroutine(mainMenuScript.tutorialFuel());
                    }
                }
                break;
        }
    }

    /// <summary>
    /// With true, hides the fiche, shows the rampe panel and drops the carousel to y = -2, running
    /// the rampe tutorial on the first visit. With false, it restores the panels and the carousel
    /// only when the carousel's y has changed, so the call switchShop makes on every tab change
    /// does nothing in most cases.
    /// </summary>
    public virtual void shopRampe(bool b)
    {
        if (b)
        {
            containerFiche.SetActiveRecursively(false);
            containerRampe.SetActiveRecursively(true);
            var posY = -2f;
            var pos = containerItem.transform.position;
            pos.y = posY;
            containerItem.transform.position = pos;
            if (PlayerPrefs.GetInt("firstTimeInRampe") == 0)
            {
                PlayerPrefs.SetInt("firstTimeInRampe", 1);
                if (Application.loadedLevelName == "newMap")
                {
                }
                else StartCoroutine(mainMenuScript.tutorialRampe());
            }
        }
        else if (containerItem.transform.position.y != initPosContainerItem.y)
        {
            containerFiche.SetActiveRecursively(true);
            containerRampe.SetActiveRecursively(false);
            var posY = initPosContainerItem.y;
            var pos = containerItem.transform.position;
            pos.y = posY;
            containerItem.transform.position = pos;
        }
    }

    /// <summary>
    /// Handles all shop input each frame. Nothing happens while this component or the host script
    /// is animating, or while time is paused.
    /// </summary>
    public virtual void Update()
    {
        if (Application.loadedLevelName == "newMap")
        {
            if (inAnimation || Time.timeScale == 0 || mainMapScript.inAnimation) return;
        }
        else
        {
            if (inAnimation || Time.timeScale == 0 || mainMenuScript.getInAnimation()) return;
        }
        var inTutorial = false;
        if (Input.GetMouseButtonDown(0) && !inAnimation)
        {
            if (Application.loadedLevelName == "newMap") inTutorial = mainMapScript.inTutorial;
            else inTutorial = mainMenuScript.inTutorial;
            // Viewport coordinates run from 0 to 1 across the screen.
            var p = Camera.main.ScreenToViewportPoint(Input.mousePosition);
            // The band x 0.15–0.85 and y 0–0.3 is the carousel drag area, except on the rampe tab.
            // Presses anywhere else go to the button hit tests.
            if (!(p.x <= 0.15f) && !(p.x >= 0.85f) && !(p.y <= 0) && !(p.y >= 0.3f) && typeShop != "rampe")
            {
                // During a tutorial a drag starts only after changeItemDepth has made the carousel
                // scrollable.
                if (!scrollable)
                {
                    if (inTutorial) return;
                }
                var vClic = new Vector3(p.x, p.y, transform.position.z);
                // initScrollX holds the offset between the pointer and the container, so the drag
                // moves the container relative to where it was grabbed instead of jumping it under
                // the pointer.
                initScrollX = vClic.x - containerItem.transform.position.x;
                initClicVector = vClic;
                scrolling = true;
            }
            else
            {
                if (inTutorial) return;
                // A press only records which control it hit; the matching release below performs
                // the action.
                for (var i = 0; i < listCategorieShop.Length; i++)
                {
                    if (listCategorieShop[i].GetComponent<GUITexture>().HitTest(Input.mousePosition))
                        onBtn = i;
                }
                if (typeShop == "rampe")
                {
                    // The rampe buttons are checked only on the rampe tab, and only one rampe
                    // button can be armed per press.
                    if (btBuyRampeLeft.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBtRampeLeft)
                        onBtRampeLeft = true;
                    else if (btBuyRampeRight.GetComponent<GUITexture>().HitTest(Input.mousePosition) &&
                             !onBtRampeRight) onBtRampeRight = true;
                }
                // btBuy can be armed only while its GameObject is active.
                if (btFuel.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBtFuel) onBtFuel = true;
                else if (btBuy.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBtBuy && btBuy.active)
                    onBtBuy = true;
            }
        }
        else if (Input.GetMouseButtonUp(0) && !inAnimation)
        {
            // A release that ends a drag does nothing else; the non-scrolling branch below then
            // turns the remaining magnitude into coasting.
            if (scrolling)
            {
                scrolling = false;
            }
            else
            {
                if (Application.loadedLevelName == "newMap") inTutorial = mainMapScript.inTutorial;
                else inTutorial = mainMenuScript.inTutorial;
                if (inTutorial) return;
                for (var i = 0; i < listCategorieShop.Length; i++)
                {
                    // A tab switches when it was both pressed and released on and is not already
                    // current. Every tab returns to the unselected texture at z = 0, then the
                    // chosen tab gets the selected texture at z = 3 so it draws above the others.
                    if (listCategorieShop[i].GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtn == i &&
                        onBtn != currentCat)
                    {
                        for (var j = 0; j < listCategorieShop.Length; j++)
                        {
                            var posZ_01 = 0f;
                            var pos_01 = listCategorieShop[j].transform.localPosition;
                            pos_01.z = posZ_01;
                            listCategorieShop[j].transform.localPosition = pos_01;
                            listCategorieShop[j].GetComponent<GUITexture>().texture = ongletUnselected;
                        }
                        listCategorieShop[i].GetComponent<GUITexture>().texture = ongletSelected;
                        var posZ_02 = 3f;
                        var pos_02 = listCategorieShop[i].transform.localPosition;
                        pos_02.z = posZ_02;
                        listCategorieShop[i].transform.localPosition = pos_02;
                        switchShop(i);
                        currentCat = onBtn;
                        onBtn = -1;
                    }
                    else if (listCategorieShop[i].GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtn != 0)
                        onBtn = -1;
                }
                // Each rampe button fires only if the release lands on the button that was armed
                // at press time.
                if (typeShop == "rampe")
                {
                    if (btBuyRampeLeft.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtRampeLeft)
                    {
                        StartCoroutine(buttonAnimation(btBuyRampeLeft));
                        onBtRampeLeft = false;
                    }
                    else if (btBuyRampeRight.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtRampeRight)
                    {
                        StartCoroutine(buttonAnimation(btBuyRampeRight));
                        onBtRampeRight = false;
                    }
                }
                if (btFuel.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtFuel)
                {
                    StartCoroutine(buttonAnimation(btFuel));
                    onBtFuel = false;
                }
                else if (btBuy.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtBuy &&
                         selectedItem == Mathf.Abs(prox) && btBuy.active)
                {
                    StartCoroutine(buttonAnimation(btBuy));
                    onBtBuy = false;
                }
            }
        }
        if (scrolling)
        {
            // For example, spacing 0.2 and container x = -0.3 give round(-0.8 / 0.2) = -4, which
            // is item 4.
            prox = Mathf.RoundToInt((containerItem.transform.position.x - 0.5f) / spaceBetweenItem);
            var p = Camera.main.ScreenToViewportPoint(Input.mousePosition);
            var vClic = new Vector3(p.x, p.y, transform.position.z);
            // lissage follows the pointer minus the grab offset with 0.1 s of damping, which
            // smooths the drag.
            lissage = Mathf.SmoothDamp(lissage, vClic.x - initScrollX, ref zVelocity, 0.1f);
            // Clamps the drag between -lengthScroll and startContainerPosX and writes the clamped
            // value immediately.
            if (lissage < -lengthScroll)
            {
                lissage = -lengthScroll;
                var posX_04 = lissage;
                var pos_04 = containerItem.transform.position;
                pos_04.x = posX_04;
                containerItem.transform.position = pos_04;
            }
            else if (lissage > startContainerPosX)
            {
                lissage = startContainerPosX;
                var posX_05 = lissage;
                var pos_05 = containerItem.transform.position;
                pos_05.x = posX_05;
                containerItem.transform.position = pos_05;
            }
            var posX_03 = lissage;
            var pos_03 = containerItem.transform.position;
            pos_03.x = posX_03;
            containerItem.transform.position = pos_03;
            // dir is the previous pointer position minus the current one. Its sign is flipped into
            // magnitude, so a rightward drag gives a positive fling. The size is the squared
            // movement times 20, so fast flicks coast far more than slow drags.
            var dir = new Vector3(posEnd.x, posEnd.y, transform.position.z) -
                      Camera.main.ScreenToViewportPoint(Input.mousePosition);
            if (dir.x > 0) magnitude = -dir.sqrMagnitude * 20;
            else magnitude = dir.sqrMagnitude * 20;
            // Stores this frame's pointer position for the next frame's difference.
            posEnd = Camera.main.ScreenToViewportPoint(Input.mousePosition);
        }
        else
        {
            prox = Mathf.RoundToInt((containerItem.transform.position.x - 0.5f) / spaceBetweenItem);
            // While the fling is strong enough, the container coasts; below 0.0005 it snaps to the
            // nearest item instead.
            if (Mathf.Abs(magnitude) > 0.0005f)
            {
                // Inside the bounds the fling decays by a factor of 1.1 each frame. For example,
                // 0.05 falls below 0.0005 after about 49 frames, since 1.1^49 is just over 100.
                if (containerItem.transform.position.x > -lengthScroll &&
                    containerItem.transform.position.x < 0.5f) magnitude /= 1.1f;
                else
                {
                    // Past a bound, the container is put back on the bound and the fling is
                    // reversed at a quarter of its strength, which gives a small bounce.
                    if (containerItem.transform.position.x < -lengthScroll)
                    {
                        var posX_07 = -lengthScroll;
                        var pos_07 = containerItem.transform.position;
                        pos_07.x = posX_07;
                        containerItem.transform.position = pos_07;
                    }
                    else if (containerItem.transform.position.x > 0.5f)
                    {
                        var posX_08 = 0.5f;
                        var pos_08 = containerItem.transform.position;
                        pos_08.x = posX_08;
                        containerItem.transform.position = pos_08;
                    }
                    magnitude = (magnitude / 4) * -1;
                }
                // Moves toward the current x plus the fling with a short 0.02 s damping.
                lissage = Mathf.SmoothDamp(lissage, containerItem.transform.position.x + magnitude, ref zVelocity, 0.02f);
                var posX_06 = lissage;
                var pos_06 = containerItem.transform.position;
                pos_06.x = posX_06;
                containerItem.transform.position = pos_06;
            }
            else
            {
                // Keeps prox between 0 and -(entry count - 1); the count is hashShopItem.Count,
                // the number of entries loaded.
                if (prox > 0)
                    prox = 0;
                else if (prox < -(hashShopItem.Count - 1)) prox = -(hashShopItem.Count - 1);
                // Snapping continues until SmoothDamp lands exactly on the item's x. While it
                // moves, the selection and fiche switch as soon as prox names a different item.
                if (lissage != (prox * spaceBetweenItem + 0.5f))
                {
                    lissage = Mathf.SmoothDamp(lissage, prox * spaceBetweenItem + 0.5f, ref zVelocity, 0.1f);
                    var posX_09 = lissage;
                    var pos_09 = containerItem.transform.position;
                    pos_09.x = posX_09;
                    containerItem.transform.position = pos_09;
                    if (selectedItem != Mathf.Abs(prox) && !inAnimation)
                    {
                        containerItem.BroadcastMessage("unselect");
                        selectedItem = Mathf.Abs(prox);
                        var o = (GameObject)itemList[selectedItem];
                        o.SendMessage("select");
                        // During a tutorial, the main camera is told the slide step is done.
                        if (inTuto) Camera.main.SendMessage("tutoSlideDone");
                        setFiche(selectedItem);
                    }
                }
                else if (selectedItem != Mathf.Abs(prox) && !inAnimation)
                {
                    containerItem.BroadcastMessage("unselect");
                    selectedItem = Mathf.Abs(prox);
                    var o = (GameObject)itemList[selectedItem];
                    o.SendMessage("select");
                    setFiche(selectedItem);
                }
            }
        }
    }

    /// <summary>
    /// Pulses the pressed button to 110% with 0.1 s ping-pong legs, then stops after 0.2 s and
    /// restores the saved scale so repeated presses do not drift its size. It then acts by the
    /// button's object name, so the names "btBuyRampeLeft", "btBuyRampeRight", "btFuel" and "btBuy"
    /// must match these cases.
    /// </summary>
    public virtual IEnumerator buttonAnimation(GameObject ob)
    {
        var obScale = ob.transform.localScale;
        inAnimation = true;
        if (Application.loadedLevelName == "newMap") mainMapScript.setInAnimation(true);
        else mainMenuScript.setInAnimation(true);
        iTween.ScaleTo(ob,
                       iTween.Hash("x", ob.transform.localScale.x * 1.1f, "y", ob.transform.localScale.y * 1.1f,
                                   "easeType", "linear", "loopType", "pingPong", "time", 0.1f));
        yield return new WaitForSeconds(0.2f);
        iTween.Stop(ob);
        ob.transform.localScale = obScale;
        var buyReturn = (string)null;
        switch (ob.name)
        {
            case "btBuyRampeLeft":
                // The host's setMoney is called with a negative price and returns "done" when the
                // payment went through; any other result shows the "moremoney" popup.
                if (Application.loadedLevelName == "newMap") buyReturn = mainMapScript.setMoney(-rampeLeftPrice, false);
                else buyReturn = mainMenuScript.setMoney(-rampeLeftPrice, false);
                if (buyReturn == "done")
                {
                    GetComponent<AudioSource>().PlayOneShot(soundCash);
                    StartCoroutine(moneyAnimation(5, ob));
                    // Each rampe purchase adds 10 power. setRampeSize caps it at 100, recomputes
                    // the next price and persists it, and setIconeStuff refreshes the badges.
                    powerRampeLeft += 10;
                    setRampeSize();
                    setIconeStuff();
                }
                else
                {
                    if (Application.loadedLevelName == "newMap") mainMapScript.setPopup("moremoney");
                    else mainMenuScript.setPopup("moremoney");
                }
                break;
            case "btBuyRampeRight":
                if (Application.loadedLevelName == "newMap") buyReturn = mainMapScript.setMoney(-rampeRightPrice, false);
                else buyReturn = mainMenuScript.setMoney(-rampeRightPrice, false);
                if (buyReturn == "done")
                {
                    GetComponent<AudioSource>().PlayOneShot(soundCash);
                    StartCoroutine(moneyAnimation(5, ob));
                    powerRampeRight += 10;
                    setRampeSize();
                    setIconeStuff();
                }
                else
                {
                    if (Application.loadedLevelName == "newMap") mainMapScript.setPopup("moremoney");
                    else mainMenuScript.setPopup("moremoney");
                }
                break;
            case "btFuel":
                // The fuel price is truncated to an int before paying, so 140.9 costs 140.
                if (Application.loadedLevelName == "newMap") buyReturn = mainMapScript.setMoney((int)-fuelPrice, false);
                else buyReturn = mainMenuScript.setMoney((int)-fuelPrice, false);
                if (buyReturn == "done")
                {
                    GetComponent<AudioSource>().PlayOneShot(soundCash);
                    StartCoroutine(moneyAnimation(5, ob));
                    fuelQuantity += 10;
                    setFuelSize();
                    setIconeStuff();
                    var cMoney = 0;
                    if (Application.loadedLevelName == "newMap") cMoney = mainMapScript.money;
                    else cMoney = mainMenuScript.money;
                    var arTempUpdate = new Array(cMoney, arStuff, idShop);
                    // Items are told the new money total so they can refresh whatever state
                    // depends on it.
                    containerItem.BroadcastMessage("updateEtat", arTempUpdate);
                }
                else
                {
                    if (Application.loadedLevelName == "newMap") mainMapScript.setPopup("moremoney");
                    else mainMenuScript.setPopup("moremoney");
                }
                break;
            case "btBuy":
                var arTemp = (Array)null;
                var saveName = (string)hashCurrentItem["saveName"];
                // A saveName preference of 0 means the entry is not owned yet, so the button buys
                // it; otherwise it toggles equipping.
                if (PlayerPrefs.GetInt(saveName) == 0)
                {
                    var promo = Convert.ToInt32(hashCurrentItem["promo"]);
                    var pr = Convert.ToInt32(hashCurrentItem["price"]);
                    // Same discount as setFiche, so the charged price matches the displayed one.
                    // For example, price 333 with promo 15 gives floor(3.33 * 15) = 49 off, and
                    // 284 is charged.
                    var rabais = Mathf.Floor((pr / 100f) * promo);
                    pr = (int)(pr - rabais);
                    if (Application.loadedLevelName == "newMap") buyReturn = mainMapScript.setMoney(-pr, false);
                    else buyReturn = mainMenuScript.setMoney(-pr, false);
                    if (buyReturn == "done")
                    {
                        StartCoroutine(moneyAnimation(5, ob));
                        GetComponent<AudioSource>().PlayOneShot(soundCash);
                        // Ownership and the fiche change one second after payment, while the coins
                        // launched above are in flight.
                        yield return new WaitForSeconds(1);
                        var id = (string)hashCurrentItem["saveName"];
                        PlayerPrefs.SetInt(id, 1);
                        var cMoney = 0;
                        if (Application.loadedLevelName == "newMap") cMoney = mainMapScript.money;
                        else cMoney = mainMenuScript.money;
                        arTemp = new Array(cMoney, arStuff, idShop);
                        var idItem = Convert.ToInt32(hashCurrentItem["id"]);
                        // "betterItem_" + idShop keeps the highest entry id owned in each
                        // category.
                        if (idItem > PlayerPrefs.GetInt("betterItem_" + idShop))
                            PlayerPrefs.SetInt("betterItem_" + idShop, Convert.ToInt32(hashCurrentItem["id"]));
                        // Entries with the assets "bookomega", "coffrenemo" or "social" are bought
                        // but never equipped.
                        if (!Equals(hashCurrentItem["asset"], "bookomega") && !Equals(hashCurrentItem["asset"], "coffrenemo") &&
                            !Equals(hashCurrentItem["asset"], "social")) equipeStuff(typeShop);
                        setFiche(selectedItem);
                        containerItem.BroadcastMessage("updateEtat", arTemp);
                        // Buying a boost re-runs pompeFuel with animation, which can slide the
                        // fuel pump in.
                        if (idShop == 4) StartCoroutine(pompeFuel(true));
                    }
                    else
                    {
                        if (Application.loadedLevelName == "newMap") mainMapScript.setPopup("moremoney");
                        else mainMenuScript.setPopup("moremoney");
                    }
                }
                else
                {
                    // If the selected entry is the equipped one, it is unequipped; otherwise it is
                    // equipped. The three special assets do neither but still refresh the display.
                    if (Equals(arStuff[idShop], hashCurrentItem["asset"]))
                    {
                        if (!Equals(hashCurrentItem["asset"], "bookomega") && !Equals(hashCurrentItem["asset"], "coffrenemo") &&
                            !Equals(hashCurrentItem["asset"], "social"))
                        {
                            GetComponent<AudioSource>().PlayOneShot(soundDesequip);
                            desequipeStuff(typeShop);
                        }
                    }
                    else
                    {
                        if (!Equals(hashCurrentItem["asset"], "bookomega") && !Equals(hashCurrentItem["asset"], "coffrenemo") &&
                            !Equals(hashCurrentItem["asset"], "social"))
                        {
                            GetComponent<AudioSource>().PlayOneShot(soundEquip);
                            equipeStuff(typeShop);
                        }
                    }
                    var cMoney = 0;
                    if (Application.loadedLevelName == "newMap") cMoney = mainMapScript.money;
                    else cMoney = mainMenuScript.money;
                    arTemp = new Array(cMoney, arStuff, idShop);
                    containerItem.BroadcastMessage("updateEtat", arTemp);
                    setFiche(selectedItem);
                    setIconeStuff();
                }
                break;
        }
        // Input is released after every branch, including failed purchases.
        if (Application.loadedLevelName == "newMap") mainMapScript.setInAnimation(false);
        else mainMenuScript.setInAnimation(false);
        inAnimation = false;
    }

    /// <summary>
    /// Grants and equips entry "0" of planeurs and entry "0" of puppets, writing ownership,
    /// betterItem, equipped index, asset and stats for each. Entry "0" is read from hashShopItem
    /// and stored as the planeurs item, so hashShopItem must hold planeurs data when this is
    /// called.
    /// </summary>
    public virtual void offerStartPack()
    {
        var hashItemStart = (Hashtable)hashShopItem["0"];
        var sn = (string)hashItemStart["saveName"];
        PlayerPrefs.SetInt(sn, 1);
        var cMoney = 0;
        if (Application.loadedLevelName == "newMap") cMoney = mainMapScript.money;
        else cMoney = mainMenuScript.money;
        var arTemp = new Array(cMoney, arStuff, 0);
        var idItem = Convert.ToInt32(hashItemStart["id"]);
        if (idItem > PlayerPrefs.GetInt("betterItem_0"))
            PlayerPrefs.SetInt("betterItem_0", Convert.ToInt32(hashItemStart["id"]));
        PlayerPrefs.SetInt("id_planeurs", 0);
        arStuff[0] = hashItemStart["asset"];
        var statP = (Hashtable)hashItemStart["statItem"];
        var typeP = (string)statP["type"];
        PlayerPrefs.SetString("type", typeP);
        arStatsPlaneur[0] = statP["poids"];
        arStatsPlaneur[1] = statP["flottaison"];
        arStatsPlaneur[2] = statP["vitesse"];
        arStatsPlaneur[3] = statP["propulsion"];
        PlayerPrefs.SetString("statPlaneur", arStatsPlaneur.Join(","));
        GetComponent<AudioSource>().PlayOneShot(soundEquip);
        // Items get the new equipped list with idShop 0 (planeurs) so they can refresh their
        // state.
        containerItem.BroadcastMessage("updateEtat", arTemp);
        // Puppets data is fetched straight from paramManager, so the puppets category does not
        // need to be loaded.
        var arShopPuppet = paramManager.getShopData("puppets");
        var hashItemPuppet = (Hashtable)arShopPuppet["0"];
        var psn = (string)hashItemPuppet["saveName"];
        PlayerPrefs.SetInt(psn, 1);
        var pidItem = Convert.ToInt32(hashItemPuppet["id"]);
        if (pidItem > PlayerPrefs.GetInt("betterItem_1"))
            PlayerPrefs.SetInt("betterItem_1", Convert.ToInt32(hashItemPuppet["id"]));
        PlayerPrefs.SetInt("id_puppets", 0);
        arStuff[1] = hashItemPuppet["asset"];
        var statPuppet = (Hashtable)hashItemPuppet["statItem"];
        arStatsPuppet[0] = statPuppet["explosion"];
        PlayerPrefs.SetString("statPuppet", arStatsPuppet.Join(","));
        // setIconeStuff updates the category icons and persists the new "stuff" list.
        setIconeStuff();
    }

    /// <summary>
    /// Records selectedItem as the equipped index for category t, stores the asset in
    /// arStuff[idShop] and writes that category's stats. Bonus gets only the index and asset. It
    /// relies on hashCurrentItem and idShop describing the selected item of category t.
    /// setIconeStuff at the end persists "stuff".
    /// </summary>
    public virtual void equipeStuff(string t)
    {
        PlayerPrefs.SetInt("id_" + t, selectedItem);
        arStuff[idShop] = hashCurrentItem["asset"];
        var stas = (Hashtable)hashCurrentItem["statItem"];
        switch (t)
        {
            case "planeurs":
                // For planeurs, the item's "type" is also saved as its own preference.
                var typ = (string)stas["type"];
                PlayerPrefs.SetString("type", typ);
                arStatsPlaneur[0] = stas["poids"];
                arStatsPlaneur[1] = stas["flottaison"];
                arStatsPlaneur[2] = stas["vitesse"];
                arStatsPlaneur[3] = stas["propulsion"];
                PlayerPrefs.SetString("statPlaneur", arStatsPlaneur.Join(","));
                break;
            case "puppets":
                arStatsPuppet[0] = stas["explosion"];
                PlayerPrefs.SetString("statPuppet", arStatsPuppet.Join(","));
                break;
            case "boosts":
                arStatsBoost[0] = stas["multiplier"];
                arStatsBoost[1] = stas["recycle"];
                arStatsBoost[2] = stas["oneshot"];
                PlayerPrefs.SetString("statBoost", arStatsBoost.Join(","));
                break;
            case "luges":
                arStatsLuge[0] = stas["projection"];
                arStatsLuge[1] = stas["rebond"];
                PlayerPrefs.SetString("statLuge", arStatsLuge.Join(","));
                break;
        }
        setIconeStuff();
    }

    /// <summary>
    /// Writes the index 2 for category t, empties its arStuff slot and zeroes its stat string;
    /// bonus has no stats to reset. It does not save "stuff" itself; buttonAnimation calls
    /// setIconeStuff afterwards, which does.
    /// </summary>
    public virtual void desequipeStuff(string t)
    {
        PlayerPrefs.SetInt("id_" + t, 2);
        arStuff[idShop] = string.Empty;
        switch (t)
        {
            case "planeurs":
                PlayerPrefs.SetString("statPlaneur", "0,0,0,0");
                // Also sets "type" to "nothing", for planeurs only.
                PlayerPrefs.SetString("type", "nothing");
                break;
            case "puppets":
                PlayerPrefs.SetString("statPuppet", "0");
                break;
            case "boosts":
                PlayerPrefs.SetString("statBoost", "0,0,0");
                break;
            case "luges":
                PlayerPrefs.SetString("statLuge", "0,0");
                break;
        }
    }

    /// <summary>
    /// Refreshes each category icon from the equipped asset and each notification badge from the
    /// count of affordable items, then persists arStuff. listCategorieStuff index i maps to the
    /// same category as idShop i.
    /// </summary>
    public virtual void setIconeStuff()
    {
        for (var i = 0; i < listCategorieStuff.Length; i++)
        {
            var ob = listCategorieStuff[i];
            var a = (string)null;
            if (i == 0) a = "planeurs";
            else if (i == 1) a = "puppets";
            else if (i == 2) a = "luges";
            else if (i == 3) a = "bonus";
            else if (i == 4) a = "boosts";
            foreach (Transform t in ob.transform)
            {
                if (t.name == "img")
                {
                    t.GetComponent<GUITexture>().texture =
                        (Texture2D)
                        Resources.Load("Images/items_shop_HD/item_" + a + "_" + arStuff[i], typeof (Texture2D));
                }
                else if (t.name == "notification")
                {
                    // Badges appear only once "tutorialShop" is above 0, showing the count from
                    // checkAffordable.
                    if (PlayerPrefs.GetInt("tutorialShop") > 0)
                    {
                        var c = paramManager.checkAffordable(a);
                        if (c > 0)
                        {
                            // A badge that was hidden is enabled at zero scale and bounces back to
                            // its original scale over one second; one already showing just gets
                            // the new count.
                            if (!t.gameObject.active)
                            {
                                var ls = t.localScale;
                                t.gameObject.SetActiveRecursively(true);
                                t.localScale = Vector3.zero;
                                iTween.ScaleTo(t.gameObject,
                                               iTween.Hash("x", ls.x, "y", ls.y, "easeType", "EaseOutBounce", "time",
                                                           1));
                            }
                            // The count is written into every child text and grandchild text of
                            // the badge.
                            foreach (Transform t2 in t)
                            {
                                t2.GetComponent<GUIText>().text = c + string.Empty;
                                foreach (Transform t3 in t2)
                                {
                                    t3.GetComponent<GUIText>().text = c + string.Empty;
                                }
                            }
                        }
                        else
                        {
                            t.gameObject.SetActiveRecursively(false);
                        }
                    }
                    else
                    {
                        t.gameObject.SetActiveRecursively(false);
                    }
                }
            }
        }
        // Every equip path ends here, so this line is what saves the "stuff" preference.
        PlayerPrefs.SetString("stuff", arStuff.Join(","));
        // Only the menu scene has a shop notification to update.
        if (Application.loadedLevelName == "newMap") return;
        mainMenuScript.updateShopNotification();
    }

    /// <summary>
    /// Fills the detail panel for entry id. It caches the entry in hashCurrentItem, picks the
    /// button texture and label from ownership and equip state, and sets category, name,
    /// description, promo badge, price and big image. setStatItem then rebuilds the stat gauges.
    /// </summary>
    public virtual void setFiche(int id)
    {
        hashCurrentItem = (Hashtable)hashShopItem[id + string.Empty];
        var promo = Convert.ToInt32(hashCurrentItem["promo"]);
        var pr = Convert.ToInt32(hashCurrentItem["price"]);
        // Discounted price: price minus floor(price / 100 * promo). For example, 250 at 20% gives
        // 50 off, which shows "200".
        var rabais = Mathf.Floor((pr / 100f) * promo);
        pr = (int)(pr - rabais);
        var p = arrangeNumber(pr + string.Empty);
        var saveName = (string)hashCurrentItem["saveName"];
        // An owned entry shows an unequip or equip button and hides the coin. The three special
        // assets get no button texture and no label.
        if (PlayerPrefs.GetInt(saveName) == 1)
        {
            if (Equals(arStuff[idShop], hashCurrentItem["asset"]))
            {
                if (!Equals(hashCurrentItem["asset"], "bookomega") && !Equals(hashCurrentItem["asset"], "coffrenemo") &&
                    !Equals(hashCurrentItem["asset"], "social"))
                {
                    btBuy.GetComponent<GUITexture>().texture = imgBtDesequipped;
                    btBuyText.text = paramManager.desequipText;
                }
                else
                {
                    btBuy.GetComponent<GUITexture>().texture = null;
                    btBuyText.text = string.Empty;
                }
                imgCoin.enabled = false;
            }
            else
            {
                if (!Equals(hashCurrentItem["asset"], "bookomega") && !Equals(hashCurrentItem["asset"], "coffrenemo") &&
                    !Equals(hashCurrentItem["asset"], "social"))
                {
                    btBuyText.text = paramManager.equipText;
                    btBuy.GetComponent<GUITexture>().texture = imgBtEquipped;
                }
                else
                {
                    btBuy.GetComponent<GUITexture>().texture = null;
                    btBuyText.text = string.Empty;
                }
                imgCoin.enabled = false;
            }
        }
        else
        {
            // An entry that is not owned shows the buy button with the coin.
            btBuy.GetComponent<GUITexture>().texture = imgBtBuy;
            btBuyText.text = paramManager.buyText;
            imgCoin.enabled = true;
        }
        if (typeShop == "planeurs") categorie.text = paramManager.catPlaneur;
        else if (typeShop == "puppets") categorie.text = paramManager.catPuppet;
        else if (typeShop == "luges") categorie.text = paramManager.catLuge;
        else if (typeShop == "bonus") categorie.text = paramManager.catBonus;
        else if (typeShop == "boosts") categorie.text = paramManager.catBoost;
        itemName.text = (string)hashCurrentItem["name"];
        itemDescr.text = (string)hashCurrentItem["description"];
        var t = (Transform)null;
        // The promo badge appears only for a promotion on an entry not owned yet; otherwise the
        // promo text and its child copies are blanked.
        if (promo > 0)
        {
            var promotionalitemName = (string)hashCurrentItem["saveName"];
            if (PlayerPrefs.GetInt(promotionalitemName) != 1)
            {
                imgPromo.enabled = true;
                promoPrice.text = promo + "%";
                foreach (Transform t0 in promoPrice.transform)
                {
                    t = t0;
                    t.GetComponent<GUIText>().text = promoPrice.text;
                }
            }
            else
            {
                imgPromo.enabled = false;
                promoPrice.text = string.Empty;
                foreach (Transform t0 in promoPrice.transform)
                {
                    t = t0;
                    t.GetComponent<GUIText>().text = promoPrice.text;
                }
            }
        }
        else
        {
            imgPromo.enabled = false;
            promoPrice.text = string.Empty;
            foreach (Transform t0 in promoPrice.transform)
            {
                t = t0;
                t.GetComponent<GUIText>().text = promoPrice.text;
            }
        }
        // With the coin hidden (owned entries), the price text is blank.
        if (!imgCoin.enabled) p = string.Empty;
        itemPrice.text = p;
        // Child texts of itemPrice receive the same string.
        foreach (Transform t2 in itemPrice.transform)
        {
            t = t2;
            t.GetComponent<GUIText>().text = itemPrice.text;
        }
        bigItem.texture =
            (Texture2D)Resources.Load("Images/items_shop_HD/item_" + typeShop + "_" + hashCurrentItem["asset"],
                                      typeof (Texture2D));
        setStatItem(id);
    }

    /// <summary>
    /// Destroys the current gauges, then creates one jaugeItem prefab per stat of entry id, stacked
    /// downward by 0.04 local units at z = 6. Each gauge's "jauge" child is scaled along x to stat
    /// / 100, so 75 gives 0.75 and 100 fills it; the "icon" child gets the stat's icon. The bonus
    /// category gets no gauges.
    /// </summary>
    public virtual void setStatItem(int id)
    {
        var i = 0;
        var t = (Transform)null;
        var statItemData = (Hashtable)null;
        var statItem = (Hashtable)null;
        var jaugeSpace = 0.04f;
        var obJauge = (GameObject)Resources.Load("Prefabs/UI/jaugeItem", typeof (GameObject));
        foreach (Transform t2 in containerJauge.transform)
        {
            t = t2;
            // Unity destroys objects at the end of the frame, so the old and new gauges coexist
            // until then.
            Destroy(t.gameObject);
        }
        switch (typeShop)
        {
            case "planeurs":
                statItemData = (Hashtable)hashShopItem[id + string.Empty];
                statItem = (Hashtable)statItemData["statItem"];
                var poids = Convert.ToSingle(statItem["poids"]);
                // Each gauge is spawned far away at (1000, 1000, 6) and placed only after being
                // parented to containerJauge.
                var jaugePoids = Instantiate(obJauge, new Vector3(1000, 1000, 6), Quaternion.identity) as GameObject;
                jaugePoids.transform.parent = containerJauge.transform;
                // i is still 0 here, so this gauge is the top row.
                jaugePoids.transform.localPosition = new Vector3(0, -(i * jaugeSpace), 6f);
                foreach (Transform t2 in jaugePoids.transform)
                {
                    t = t2;
                    if (t.name == "jauge")
                    {
                        var scaleJ = poids / 100;
                        var localScaleJ = t.localScale;
                        localScaleJ.x = scaleJ;
                        t.localScale = localScaleJ;
                    }
                    else if (t.name == "icon")
                    {
                        t.GetComponent<GUITexture>().texture =
                            (Texture2D)Resources.Load("images/UI/iconeStat/item_icon_01", typeof (Texture2D));
                    }
                }
                var flotaison = Convert.ToSingle(statItem["flottaison"]);
                var jaugeFlotaison = Instantiate(obJauge, new Vector3(1000, 1000, 6), Quaternion.identity) as GameObject;
                jaugeFlotaison.transform.parent = containerJauge.transform;
                jaugeFlotaison.transform.localPosition = new Vector3(0, -(1 * jaugeSpace), 6f);
                foreach (Transform t2 in jaugeFlotaison.transform)
                {
                    t = t2;
                    if (t.name == "jauge")
                    {
                        var scaleJ = flotaison / 100;
                        var localScaleJ = t.localScale;
                        localScaleJ.x = scaleJ;
                        t.localScale = localScaleJ;
                    }
                    else if (t.name == "icon")
                    {
                        t.GetComponent<GUITexture>().texture =
                            (Texture2D)Resources.Load("images/UI/iconeStat/item_icon_06", typeof (Texture2D));
                    }
                }
                var vitesse = Convert.ToSingle(statItem["vitesse"]);
                var jaugeVitesse = Instantiate(obJauge, new Vector3(1000, 1000, 6), Quaternion.identity) as GameObject;
                jaugeVitesse.transform.parent = containerJauge.transform;
                jaugeVitesse.transform.localPosition = new Vector3(0, -(2 * jaugeSpace), 6f);
                foreach (Transform t2 in jaugeVitesse.transform)
                {
                    t = t2;
                    if (t.name == "jauge")
                    {
                        var scaleJ = vitesse / 100;
                        var localScaleJ = t.localScale;
                        localScaleJ.x = scaleJ;
                        t.localScale = localScaleJ;
                    }
                    else if (t.name == "icon")
                    {
                        t.GetComponent<GUITexture>().texture =
                            (Texture2D)Resources.Load("images/UI/iconeStat/item_icon_02", typeof (Texture2D));
                    }
                }
                var propulsion = Convert.ToSingle(statItem["propulsion"]);
                var jaugePropulsion = Instantiate(obJauge, new Vector3(1000, 1000, 6), Quaternion.identity) as GameObject;
                jaugePropulsion.transform.parent = containerJauge.transform;
                jaugePropulsion.transform.localPosition = new Vector3(0, -(3 * jaugeSpace), 6f);
                foreach (Transform t2 in jaugePropulsion.transform)
                {
                    t = t2;
                    if (t.name == "jauge")
                    {
                        var scaleJ = propulsion / 100;
                        var localScaleJ = t.localScale;
                        localScaleJ.x = scaleJ;
                        t.localScale = localScaleJ;
                    }
                    else if (t.name == "icon")
                    {
                        t.GetComponent<GUITexture>().texture =
                            (Texture2D)Resources.Load("images/UI/iconeStat/item_icon_08", typeof (Texture2D));
                    }
                }
                break;
            case "puppets":
                statItemData = (Hashtable)hashShopItem[id + string.Empty];
                statItem = (Hashtable)statItemData["statItem"];
                var explosion = Convert.ToSingle(statItem["explosion"]);
                var jaugeExplosion = Instantiate(obJauge, new Vector3(1000, 1000, 6), Quaternion.identity) as GameObject;
                jaugeExplosion.transform.parent = containerJauge.transform;
                jaugeExplosion.transform.localPosition = new Vector3(0, -(0 * jaugeSpace), 6f);
                foreach (Transform t2 in jaugeExplosion.transform)
                {
                    t = t2;
                    if (t.name == "jauge")
                    {
                        var scaleJ = explosion / 100;
                        var localScaleJ = t.localScale;
                        localScaleJ.x = scaleJ;
                        t.localScale = localScaleJ;
                    }
                    else if (t.name == "icon")
                    {
                        t.GetComponent<GUITexture>().texture =
                            (Texture2D)Resources.Load("images/UI/iconeStat/item_icon_07", typeof (Texture2D));
                    }
                }
                break;
            case "luges":
                statItemData = (Hashtable)hashShopItem[id + string.Empty];
                statItem = (Hashtable)statItemData["statItem"];
                var projection = Convert.ToSingle(statItem["projection"]);
                var jaugeProjection = Instantiate(obJauge, new Vector3(1000, 1000, 6), Quaternion.identity) as GameObject;
                jaugeProjection.transform.parent = containerJauge.transform;
                jaugeProjection.transform.localPosition = new Vector3(0, -(0 * jaugeSpace), 6f);
                foreach (Transform t2 in jaugeProjection.transform)
                {
                    t = t2;
                    if (t.name == "jauge")
                    {
                        var scaleJ = projection / 100;
                        var localScaleJ = t.localScale;
                        localScaleJ.x = scaleJ;
                        t.localScale = localScaleJ;
                    }
                    else if (t.name == "icon")
                    {
                        t.GetComponent<GUITexture>().texture =
                            (Texture2D)Resources.Load("images/UI/iconeStat/item_icon_02", typeof (Texture2D));
                    }
                }
                var rebond = Convert.ToSingle(statItem["rebond"]);
                var jaugeRebond = Instantiate(obJauge, new Vector3(1000, 1000, 6), Quaternion.identity) as GameObject;
                jaugeRebond.transform.parent = containerJauge.transform;
                jaugeRebond.transform.localPosition = new Vector3(0, -(1 * jaugeSpace), 6f);
                foreach (Transform t2 in jaugeRebond.transform)
                {
                    t = t2;
                    if (t.name == "jauge")
                    {
                        var scaleJ = rebond / 100;
                        var localScaleJ = t.localScale;
                        localScaleJ.x = scaleJ;
                        t.localScale = localScaleJ;
                    }
                    else if (t.name == "icon")
                    {
                        t.GetComponent<GUITexture>().texture =
                            (Texture2D)Resources.Load("images/UI/iconeStat/item_icon_03", typeof (Texture2D));
                    }
                }
                break;
            case "boosts":
                statItemData = (Hashtable)hashShopItem[id + string.Empty];
                statItem = (Hashtable)statItemData["statItem"];
                var multiplier = Convert.ToSingle(statItem["multiplier"]);
                var jaugeMultiplier = Instantiate(obJauge, new Vector3(1000, 1000, 6), Quaternion.identity) as GameObject;
                jaugeMultiplier.transform.parent = containerJauge.transform;
                jaugeMultiplier.transform.localPosition = new Vector3(0, -(0 * jaugeSpace), 6f);
                foreach (Transform t2 in jaugeMultiplier.transform)
                {
                    t = t2;
                    if (t.name == "jauge")
                    {
                        var scaleJ = multiplier / 100;
                        var localScaleJ = t.localScale;
                        localScaleJ.x = scaleJ;
                        t.localScale = localScaleJ;
                    }
                    else if (t.name == "icon")
                    {
                        // The multiplier gauge's icon depends on oneshot: 1 picks item_icon_09,
                        // above 1 picks item_icon_11, and 0 or less picks item_icon_02.
                        var os = Convert.ToInt32(statItem["oneshot"]);
                        if (os > 0)
                        {
                            if (os == 1)
                            {
                                t.GetComponent<GUITexture>().texture =
                                    (Texture2D)
                                    Resources.Load("images/UI/iconeStat/item_icon_09", typeof (Texture2D));
                            }
                            else
                            {
                                t.GetComponent<GUITexture>().texture =
                                    (Texture2D)
                                    Resources.Load("images/UI/iconeStat/item_icon_11", typeof (Texture2D));
                            }
                        }
                        else
                        {
                            t.GetComponent<GUITexture>().texture =
                                (Texture2D)Resources.Load("images/UI/iconeStat/item_icon_02", typeof (Texture2D));
                        }
                    }
                }
                var recycle = Convert.ToSingle(statItem["recycle"]);
                var jaugeRecycle = Instantiate(obJauge, new Vector3(1000, 1000, 6), Quaternion.identity) as GameObject;
                jaugeRecycle.transform.parent = containerJauge.transform;
                jaugeRecycle.transform.localPosition = new Vector3(0, -(1 * jaugeSpace), 6f);
                foreach (Transform t2 in jaugeRecycle.transform)
                {
                    t = t2;
                    if (t.name == "jauge")
                    {
                        var scaleJ = recycle / 100;
                        var localScaleJ = t.localScale;
                        localScaleJ.x = scaleJ;
                        t.localScale = localScaleJ;
                    }
                    else if (t.name == "icon")
                    {
                        t.GetComponent<GUITexture>().texture =
                            (Texture2D)Resources.Load("images/UI/iconeStat/item_icon_10", typeof (Texture2D));
                    }
                }
                break;
            case "bonus":
                break;
        }
    }

    /// <summary>
    /// Loads a category. A carousel category fetches its entries, recomputes the fuel price and
    /// rebuilds the items through resetShop. Rampe opens the rampe panel and fills in its prices
    /// and gauges.
    /// </summary>
    public virtual void getHashShop(string type)
    {
        if (type != "rampe")
        {
            print("type shop " + type);
            hashShopItem = paramManager.getShopData(type);
            baseFuelPrice = paramManager.fuelPrice;
            fuelPrice = paramManager.fuelPrice;
            // Fuel gets more expensive as the tank fills. For example, a fuelPrice of 50,
            // fuelQuantity 30 and a divisor of 100 give 50 * (0.3 + 1) = 65.
            fuelPrice = baseFuelPrice * (fuelQuantity / paramManager.fuelDivisor + 1);
            resetShop();
        }
        else
        {
            // Prices start from the base values, then setRampeSize recomputes them from the stored
            // power levels.
            baseRampeLeftPrice = paramManager.rampeLeftPrice;
            baseRampeRightPrice = paramManager.rampeRightPrice;
            rampeLeftPrice = baseRampeLeftPrice;
            rampeRightPrice = baseRampeRightPrice;
            shopRampe(true);
            var ob = GameObject.Find("txtRampe");
            ob.GetComponent<GUIText>().text = paramManager.textRampe;
            priceRampeLeft.GetComponent<GUIText>().text = arrangeNumber(rampeLeftPrice + string.Empty);
            foreach (Transform t in priceRampeLeft.transform)
            {
                t.GetComponent<GUIText>().text = priceRampeLeft.GetComponent<GUIText>().text;
            }
            priceRampeRight.GetComponent<GUIText>().text = arrangeNumber(rampeRightPrice + string.Empty);
            foreach (Transform t in priceRampeRight.transform)
            {
                t.GetComponent<GUIText>().text = priceRampeRight.GetComponent<GUIText>().text;
            }
            setRampeSize();
            // No coroutine runs on this path, so the animation flags are cleared here.
            if (Application.loadedLevelName == "newMap") mainMapScript.setInAnimation(false);
            else mainMenuScript.setInAnimation(false);
            inAnimation = false;
        }
    }

    /// <summary>
    /// Caps each rampe power at 100 and moves a capped side's buy button to y = -10, outside the
    /// visible GUI area. It then recomputes both prices, scales both gauges to power / 100,
    /// persists both powers and writes the formatted prices into each price text and its children.
    /// </summary>
    public virtual void setRampeSize()
    {
        if (powerRampeLeft >= 100)
        {
            powerRampeLeft = 100;
            var posY = -10;
            var pos = btBuyRampeLeft.transform.position;
            pos.y = posY;
            btBuyRampeLeft.transform.position = pos;
        }
        if (powerRampeRight >= 100)
        {
            powerRampeRight = 100;
            var posY = -10;
            var pos = btBuyRampeRight.transform.position;
            pos.y = posY;
            btBuyRampeRight.transform.position = pos;
        }
        // Price grows with power and is truncated to an int. For example, a base of 200, power 40
        // and a divisor of 20 give 200 * (2 + 1) = 600.
        rampeLeftPrice = (int)(baseRampeLeftPrice * (powerRampeLeft / paramManager.rampeDivisor + 1));
        rampeRightPrice = (int)(baseRampeRightPrice * (powerRampeRight / paramManager.rampeDivisor + 1));
        var scaleJL = powerRampeLeft / 100;
        var scaleLocalJL = jaugeRampeLeft.transform.localScale;
        scaleLocalJL.x = scaleJL;
        jaugeRampeLeft.transform.localScale = scaleLocalJL;
        var scaleJR = powerRampeRight / 100;
        var scaleLocalJR = jaugeRampeRight.transform.localScale;
        scaleLocalJR.x = scaleJR;
        jaugeRampeRight.transform.localScale = scaleLocalJR;
        PlayerPrefs.SetFloat("powerRampeRight", powerRampeRight);
        PlayerPrefs.SetFloat("powerRampeLeft", powerRampeLeft);
        priceRampeLeft.GetComponent<GUIText>().text = arrangeNumber(rampeLeftPrice + string.Empty);
        foreach (Transform t in priceRampeLeft.transform)
        {
            t.GetComponent<GUIText>().text = priceRampeLeft.GetComponent<GUIText>().text;
        }
        priceRampeRight.GetComponent<GUIText>().text = arrangeNumber(rampeRightPrice + string.Empty);
        foreach (Transform t in priceRampeRight.transform)
        {
            t.GetComponent<GUIText>().text = priceRampeRight.GetComponent<GUIText>().text;
        }
    }

    /// <summary>
    /// Caps fuel at 100 and hides the fuel button when full, recomputes the price, shows the price
    /// or "FULL", scales the vertical gauge to fuelQuantity / 100 and persists the level.
    /// baseFuelPrice must already hold paramManager.fuelPrice, which getHashShop sets.
    /// </summary>
    public virtual void setFuelSize()
    {
        var t = (Transform)null;
        if (fuelQuantity >= 100)
        {
            fuelQuantity = 100;
            var posY = -10;
            var pos = btFuel.transform.position;
            pos.y = posY;
            btFuel.transform.position = pos;
        }
        fuelPrice = baseFuelPrice * (fuelQuantity / paramManager.fuelDivisor + 1);
        if (fuelQuantity < 100)
            blocPriceFuel.GetComponent<GUIText>().text = arrangeNumber(fuelPrice + string.Empty);
        else blocPriceFuel.GetComponent<GUIText>().text = "FULL";
        foreach (Transform t2 in blocPriceFuel.transform)
        {
            t = t2;
            t.GetComponent<GUIText>().text = blocPriceFuel.GetComponent<GUIText>().text;
        }
        var scaleJF = fuelQuantity / 100;
        var scaleLocalJF = jaugeFuel.transform.localScale;
        scaleLocalJF.y = scaleJF;
        jaugeFuel.transform.localScale = scaleLocalJF;
        PlayerPrefs.SetFloat("fuelQuantity", fuelQuantity);
    }

    /// <summary>
    /// Spawns nb coin2DShop prefabs at the coin bar's position with z = 60, 0.05 s apart, each told
    /// to "launch" toward ob, then waits one more second.
    /// </summary>
    public virtual IEnumerator moneyAnimation(int nb, GameObject ob)
    {
        var pos = coinBarre.transform.position;
        pos.z = 60;
        var i = 0;
        while (i < nb)
        {
            var c = Instantiate(Resources.Load("Prefabs/UI/coin2DShop", typeof (GameObject)), pos, Quaternion.identity) as GameObject;
            c.SendMessage("launch", ob);
            yield return new WaitForSeconds(0.05f);
            i++;
        }
        yield return new WaitForSeconds(1);
    }

    /// <summary>
    /// Splits on '|' and puts each piece on its own line, with a newline after every piece, so
    /// "a|b" becomes "a\nb\n". t2 starts as null, which string concatenation treats as empty.
    /// </summary>
    public virtual string textSplitter(string t)
    {
        var ar = (Array)t.Split("|"[0]);
        var t2 = (string)null;
        for (var i = 0; i < ar.length; i++)
        {
            var s = (string)ar[i];
            t2 = t2 + (s + "\n");
        }
        return t2;
    }

    /// <summary>
    /// Adds thousands separators to strings of 4 to 7 characters and leaves other lengths
    /// unchanged. For example, "12345" becomes "12,345". For 7 characters, the second insert index
    /// accounts for the first comma: "1234567" becomes "1,234567" and then "1,234,567".
    /// </summary>
    public virtual string arrangeNumber(string str)
    {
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
}
