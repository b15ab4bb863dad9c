/*
 * Runs in-app purchases through the GoogleIAB calls. Start reads product ids from the
 * parameterManager's hashIAP table and starts billing when the network is reachable, and
 * connectIAPandroid then queries inventory for those ids. Result handlers store the price list,
 * the price and currency split out per id, and the owned-product list. buyItem records the chosen
 * id in purchaseProduct and then either purchases or consumes it. onPurchaseSuccessful and
 * onConsumeSuccessful lead to actionAfterBuying, which grants diamonds or equipment through
 * SendMessage and PlayerPrefs and then clears purchaseProduct. Each outcome shows a popup on the
 * object named popupManager.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;
using Boo.Lang.Runtime;

/// <summary>
/// Calls DontDestroyOnLoad in Start, so one instance and its purchase state carry over across scene
/// loads.
/// </summary>
[Serializable]
public class IAPmanager : MonoBehaviour {
    /// <summary>
    /// Passed to GoogleIAB.init in Start when the network is reachable.
    /// </summary>
    public string androidKey;
    /// <summary>
    /// Filled in Start from hashIAP, in the same order as skus and with the same ids.
    /// </summary>
    public string[] productIdentifiers;
    bool cameMakePayment;
    /// <summary>
    /// The id list that connectIAPandroid hands to GoogleIAB.queryInventory, so it is empty until
    /// Start has run.
    /// </summary>
    public string[] skus;
    /// <summary>
    /// The product id of the purchase in progress. buyItem sets it. The failure, cancel and grant
    /// paths clear it, so a stale id is not granted by a later callback.
    /// </summary>
    public string purchaseProduct;
    private parameterManager paramManager;
    /// <summary>
    /// Becomes true once a product list arrives. Until then getHashItem returns null.
    /// </summary>
    public bool haveList;
    /// <summary>
    /// The raw product table from the last list callback. Its "diamond_pack_5" entry also feeds
    /// IAPinGamePrice.
    /// </summary>
    Hashtable productList;
    /// <summary>
    /// Maps each product id to a small table holding "price" and "symbol", built by itemList.
    /// onPurchaseSuccessful reads it for purchaseProduct.
    /// </summary>
    public Hashtable productListSeparate;
    /// <summary>
    /// Owned product ids keyed by their position as strings ("0", "1", ...). scanPurchase and
    /// addPurchase rely on this key scheme.
    /// </summary>
    Hashtable hPurchased;
    /// <summary>
    /// Set by itemListFailed and cleared when a list arrives, so callers can tell that no shop data
    /// is available.
    /// </summary>
    public bool noShop;
    /// <summary>
    /// Copied from the product list's "diamond_pack_5" entry each time a list is retrieved.
    /// </summary>
    public string IAPinGamePrice;
    /// <summary>
    /// Becomes true only when GoogleIAB.init was called in Start.
    /// </summary>
    public bool isAndroid;
    bool isRestore;
    string deviseSymbol;

    public IAPmanager()
    {
        // These tables are created up front so that itemList, scanPurchase and addPurchase can run
        // before any callback replaces them.
        productListSeparate = new Hashtable();
        hPurchased = new Hashtable();
        deviseSymbol = string.Empty;
    }

    /// <summary>
    /// Requires a GameObject named parameterManager in the scene. GameObject.Find returns null
    /// otherwise, and the GetComponent call then throws.
    /// </summary>
    public virtual void Start()
    {
        // Keeps this object alive across scene loads, so the callback handlers and purchaseProduct
        // stay valid while scenes change.
        DontDestroyOnLoad(this.gameObject);
        var obj = GameObject.Find("parameterManager");
        paramManager = (parameterManager)obj.GetComponent(typeof(parameterManager));
        // hashIAP is read as an index-keyed table: entry i is looked up under the string form of
        // i.
        var hash = paramManager.hashIAP;
        int count = hash.Count;
        productIdentifiers = new string[count];
        skus = new string[count];
        // op_Addition(i, string.Empty) turns the integer into its string key. For example, i = 2
        // looks up hash["2"], and the result goes to slot 2 of both arrays.
        for (var i = 0; i < count; i++)
        {
            productIdentifiers[i] = (string)RuntimeServices.Coerce(hash[RuntimeServices.op_Addition(i, string.Empty)], typeof(string));
            skus[i] = (string)RuntimeServices.Coerce(hash[RuntimeServices.op_Addition(i, string.Empty)], typeof(string));
        }
        // Billing is started only when some network is reachable. Offline, isAndroid stays false
        // and GoogleIAB.init is not called.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            GoogleIAB.init(androidKey);
            isAndroid = true;
        }
    }

    /// <summary>
    /// Does the same work as itemListRetrieved: it stores the table, takes the diamond_pack_5
    /// price, clears noShop and sets haveList.
    /// </summary>
    public virtual void AndroidItemListRetrieved(Hashtable h)
    {
        productList = h;
        IAPinGamePrice = (string)RuntimeServices.Coerce(productList["diamond_pack_5"], typeof(string));
        noShop = false;
        haveList = true;
    }

    /// <summary>
    /// Replaces the owned-product table as a whole. scanPurchase only finds entries whose keys are
    /// "0", "1", ... counting up from zero, because it stops at the first index equal to Count.
    /// </summary>
    public virtual void AndroidItemListPurchased(Hashtable h)
    {
        hPurchased = h;
    }

    /// <summary>
    /// Uses skus, so Start must have run first. With zero ids the query is still made, with an
    /// empty array.
    /// </summary>
    public virtual void connectIAPandroid()
    {
        print(RuntimeServices.op_Addition("longueur liste item = ", skus.Length));
        GoogleIAB.queryInventory(skus);
    }

    public virtual void getItemList()
    {
    }

    /// <summary>
    /// Returns null until a list callback has set haveList. After that it returns the stored table
    /// itself, not a copy.
    /// </summary>
    public virtual Hashtable getHashItem()
    {
        if (!haveList)
        {
            return null;
        }
        return productList;
    }

    public virtual void itemListFailed()
    {
        noShop = true;
    }

    /// <summary>
    /// Setting haveList after productList means getHashItem never sees haveList true without a
    /// stored table.
    /// </summary>
    public virtual void itemListRetrieved(Hashtable h)
    {
        productList = h;
        IAPinGamePrice = (string)RuntimeServices.Coerce(productList["diamond_pack_5"], typeof(string));
        noShop = false;
        haveList = true;
    }

    /// <summary>
    /// Each value is expected to be "price|currency". For example, "1.99|€" gives price "1.99" and
    /// symbol "€", stored under the product id as {"price", "symbol"}.
    /// </summary>
    public virtual void itemList(Hashtable h)
    {
        string element1;
        for(System.Collections.IEnumerator iterator1 = h.Keys.GetEnumerator(); iterator1.MoveNext(); )
        {
            // Keys are coerced to string, and each key is used both to read the value and as the
            // key in productListSeparate.
            element1 = (string)RuntimeServices.Coerce(iterator1.Current, typeof(string));
            string item = (string)RuntimeServices.Coerce(h[element1], typeof(string));
            // Splits on the first character of "|", which is the pipe itself. Index 0 is the price
            // and index 1 the currency text.
            var values = ((UnityScript.Lang.Array)item.Split(new char[] {"|"[0]}));
            string price = (string)RuntimeServices.Coerce(values[0], typeof(string));
            string devise = (string)RuntimeServices.Coerce(values[1], typeof(string));
            Hashtable test = new Hashtable();
            print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("-------- identifier ", element1), "    price "), price), "  currency "), devise));
            test.Add("price", price);
            test.Add("symbol", devise);
            // Hashtable.Add throws on a key that already exists, so calling itemList again with an
            // id already present fails at that id. Entries added before it stay in place.
            productListSeparate.Add(element1, test);
        }
    }

    /// <summary>
    /// Grants first and shows the popup second. Both the consume callback and the equipment branch
    /// of onPurchaseSuccessful end here.
    /// </summary>
    public virtual void onConsumeSuccessful()
    {
        var obj = GameObject.Find("popupManager");
        // Runs while purchaseProduct still holds the id. actionAfterBuying clears it when it
        // finishes.
        actionAfterBuying();
        obj.SendMessage("setPopup", "infoIAP3");
    }

    /// <summary>
    /// Clears the pending id so a later callback cannot grant it.
    /// </summary>
    public virtual void onConsumeFailed()
    {
        var obj = GameObject.Find("popupManager");
        obj.SendMessage("setPopup", "infoIAP2");
        purchaseProduct = string.Empty;
    }

    /// <summary>
    /// Shows the same popup text as a failed consume and clears the pending id.
    /// </summary>
    public virtual void onPurchaseFailed()
    {
        var obj = GameObject.Find("popupManager");
        obj.SendMessage("setPopup", "infoIAP2");
        purchaseProduct = string.Empty;
    }

    /// <summary>
    /// Uses its own popup key, infoIAP5, so a cancel is shown apart from a failure.
    /// </summary>
    public virtual void onPurchaseCancelled()
    {
        var obj = GameObject.Find("popupManager");
        obj.SendMessage("setPopup", "infoIAP5");
        purchaseProduct = string.Empty;
    }

    /// <summary>
    /// Looks up purchaseProduct, which buyItem set, in productListSeparate. itemList must already
    /// hold that id, because the price and symbol are read from the entry found there.
    /// </summary>
    public virtual void onPurchaseSuccessful(Hashtable h)
    {
        var obj = GameObject.Find("popupManager");
        bool flag;
        // These three values are read from the callback table under the keys "productID",
        // "signature" and "originalJson".
        string productId = (string)RuntimeServices.Coerce(h["productID"], typeof(string));
        string signature = (string)RuntimeServices.Coerce(h["signature"], typeof(string));
        string originalJson = (string)RuntimeServices.Coerce(h["originalJson"], typeof(string));
        var val = ((Hashtable)RuntimeServices.Coerce(productListSeparate[purchaseProduct], typeof(Hashtable)));
        string price = (string)RuntimeServices.Coerce(val["price"], typeof(string));
        string symbol = (string)RuntimeServices.Coerce(val["symbol"], typeof(string));
        Hashtable somethingConsumable = new Hashtable();
        print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("price ", price), "   devise "), symbol), "  identifier "), productId));
        somethingConsumable.Add("productID", productId);
        somethingConsumable.Add("price", price);
        somethingConsumable.Add("devise", symbol);
        somethingConsumable.Add("identifier", purchaseProduct);
        somethingConsumable.Add("signature", signature);
        somethingConsumable.Add("order", productId);
        // Stores a persistent marker that a purchase succeeded. It is written before the grant
        // path is chosen.
        PlayerPrefs.SetInt("somethingBuy", 1);
        flag = true;
        if (flag)
        {
            // The eight equipment packs skip consumption and are granted at once. Every other id
            // is consumed first, and its grant waits for onConsumeSuccessful.
            if (purchaseProduct == "pack_equipment_1" || purchaseProduct == "pack_equipment_2" || purchaseProduct == "pack_equipment_3" || purchaseProduct == "pack_equipment_4" || purchaseProduct == "pack_equipment_5" || purchaseProduct == "pack_equipment_6" || purchaseProduct == "pack_equipment_7" || purchaseProduct == "pack_equipment_8")
            {
                onConsumeSuccessful();
            }
            else
            {
                // Consumes the id stored in purchaseProduct, not the productID from the callback.
                GoogleIAB.consumeProduct(purchaseProduct);
            }
        }
        else
        {
            obj.SendMessage("setPopup", "infoIAP2");
            purchaseProduct = string.Empty;
        }
    }

    public virtual void test()
    {
    }

    /// <summary>
    /// Grants the reward for purchaseProduct and then clears it. An id that no case matches grants
    /// nothing and is still cleared.
    /// </summary>
    public virtual void actionAfterBuying()
    {
        var planeurTab = new UnityScript.Lang.Array();
        var lugeTab = new UnityScript.Lang.Array();
        var boostTab = new UnityScript.Lang.Array();
        var revumesTab = new UnityScript.Lang.Array();
        // Diamond cases send an amount to setDiamondNoAnimation and log an analytics event named
        // "buy_" plus the id. Sales packs give the same amounts as regular packs 1 to 4: 30, 50,
        // 100 and 250.
        switch (purchaseProduct)
        {
            case "diamond_pack_sales_1":
                ((Component)Camera.main).SendMessage("setDiamondNoAnimation", 30);
                GameObject.Find("unityAnalytics").SendMessage("customEvent", "buy_diamond_pack_sales_1");
                break;
            case "diamond_pack_sales_2":
                ((Component)Camera.main).SendMessage("setDiamondNoAnimation", 50);
                GameObject.Find("unityAnalytics").SendMessage("customEvent", "buy_diamond_pack_sales_2");
                break;
            case "diamond_pack_sales_3":
                ((Component)Camera.main).SendMessage("setDiamondNoAnimation", 100);
                GameObject.Find("unityAnalytics").SendMessage("customEvent", "buy_diamond_pack_sales_3");
                break;
            case "diamond_pack_sales_4":
                ((Component)Camera.main).SendMessage("setDiamondNoAnimation", 250);
                GameObject.Find("unityAnalytics").SendMessage("customEvent", "buy_diamond_pack_sales_4");
                break;
            case "diamond_pack_1":
                ((Component)Camera.main).SendMessage("setDiamondNoAnimation", 30);
                GameObject.Find("unityAnalytics").SendMessage("customEvent", "buy_diamond_pack_1");
                break;
            case "diamond_pack_2":
                ((Component)Camera.main).SendMessage("setDiamondNoAnimation", 50);
                GameObject.Find("unityAnalytics").SendMessage("customEvent", "buy_diamond_pack_2");
                break;
            case "diamond_pack_3":
                ((Component)Camera.main).SendMessage("setDiamondNoAnimation", 100);
                GameObject.Find("unityAnalytics").SendMessage("customEvent", "buy_diamond_pack_3");
                break;
            case "diamond_pack_4":
                ((Component)Camera.main).SendMessage("setDiamondNoAnimation", 250);
                GameObject.Find("unityAnalytics").SendMessage("customEvent", "buy_diamond_pack_4");
                break;
            case "diamond_pack_5":
                // Unlike the other diamond packs, this one sends to the object named "Sprite"
                // rather than the main camera, with an amount of 10.
                GameObject.Find("Sprite").SendMessage("setDiamondNoAnimation", 10);
                GameObject.Find("unityAnalytics").SendMessage("customEvent", "buy_diamond_pack_5");
                break;
            // Each equipment pack unlocks one glider, one sled and one boost. Each item is guarded
            // by its own PlayerPrefs flag, and an unset flag reads as 0, so repeating a grant does
            // not add an item twice.
            case "pack_equipment_1":
                if (PlayerPrefs.GetInt("planeur.ballonpingu") == 0)
                {
                    // Splits the stored comma list, appends the item and joins it again. "a,b"
                    // becomes "a,b,ballonpingu", while an empty stored string splits to one empty
                    // entry and so becomes ",ballonpingu".
                    var aux1 = ((UnityScript.Lang.Array)PlayerPrefs.GetString("planeursBought").Split(new char[] { "," [0] }));
                    aux1.Push("ballonpingu");
                    PlayerPrefs.SetString("planeursBought", aux1.Join(","));
                    PlayerPrefs.SetInt("planeur.ballonpingu", 1);
                    // Raises betterItem_0 to at least 1 and never lowers it. With a stored 0 it
                    // becomes 1, while a stored 4 fails the test and stays 4.
                    if (PlayerPrefs.GetInt("betterItem_0") <= 1)
                    {
                        PlayerPrefs.SetInt("betterItem_0", 1);
                    }
                }
                if (PlayerPrefs.GetInt("luges.vieuxressort") == 0)
                {
                    var aux2 = ((UnityScript.Lang.Array)PlayerPrefs.GetString("lugesBought").Split(new char[] { "," [0] }));
                    aux2.Push("vieuxressort");
                    PlayerPrefs.SetString("lugesBought", aux2.Join(","));
                    PlayerPrefs.SetInt("luges.vieuxressort", 1);
                    // Same raise-only rule for betterItem_2, here with a floor of 2. betterItem_0,
                    // _2 and _4 pair with the glider, sled and boost lists.
                    if (PlayerPrefs.GetInt("betterItem_2") <= 2)
                    {
                        PlayerPrefs.SetInt("betterItem_2", 2);
                    }
                }
                if (PlayerPrefs.GetInt("boosts.bombonnedair") == 0)
                {
                    var aux3 = ((UnityScript.Lang.Array)PlayerPrefs.GetString("boostsBought").Split(new char[] { "," [0] }));
                    aux3.Push("bombonnedair");
                    PlayerPrefs.SetString("boostsBought", aux3.Join(","));
                    PlayerPrefs.SetInt("boosts.bombonnedair", 1);
                    if (PlayerPrefs.GetInt("betterItem_4") <= 1)
                    {
                        PlayerPrefs.SetInt("betterItem_4", 1);
                    }
                }
                // The icons are refreshed only when the loaded scene is "newMap". In other scenes
                // only the saved data changes.
                if (Application.loadedLevelName == "newMap")
                {
                    ((Component)Camera.main).SendMessage("setIconeStuff");
                }
                break;
            case "pack_equipment_2":
                if (PlayerPrefs.GetInt("planeur.planeurrafistole") == 0)
                {
                    var aux4 = ((UnityScript.Lang.Array)PlayerPrefs.GetString("planeursBought").Split(new char[] { "," [0] }));
                    aux4.Push("planeurrafistole");
                    PlayerPrefs.SetString("planeursBought", aux4.Join(","));
                    PlayerPrefs.SetInt("planeur.planeurrafistole", 1);
                    // Floor of 3 for betterItem_0. A player already at 5 keeps 5.
                    if (PlayerPrefs.GetInt("betterItem_0") <= 3)
                    {
                        PlayerPrefs.SetInt("betterItem_0", 3);
                    }
                }
                if (PlayerPrefs.GetInt("luges.plancheenbois") == 0)
                {
                    var aux5 = ((UnityScript.Lang.Array)PlayerPrefs.GetString("lugesBought").Split(new char[] { "," [0] }));
                    aux5.Push("plancheenbois");
                    PlayerPrefs.SetString("lugesBought", aux5.Join(","));
                    PlayerPrefs.SetInt("luges.plancheenbois", 1);
                    if (PlayerPrefs.GetInt("betterItem_2") <= 1)
                    {
                        PlayerPrefs.SetInt("betterItem_2", 1);
                    }
                }
                if (PlayerPrefs.GetInt("boosts.lartificier") == 0)
                {
                    var aux6 = ((UnityScript.Lang.Array)PlayerPrefs.GetString("boostsBought").Split(new char[] { "," [0] }));
                    aux6.Push("lartificier");
                    PlayerPrefs.SetString("boostsBought", aux6.Join(","));
                    PlayerPrefs.SetInt("boosts.lartificier", 1);
                    // Each pack has its own floor per slot. Here betterItem_4 is raised to at
                    // least 3.
                    if (PlayerPrefs.GetInt("betterItem_4") <= 3)
                    {
                        PlayerPrefs.SetInt("betterItem_4", 3);
                    }
                }
                if (Application.loadedLevelName == "newMap")
                {
                    ((Component)Camera.main).SendMessage("setIconeStuff");
                }
                break;
            case "pack_equipment_3":
                if (PlayerPrefs.GetInt("planeur.parachute") == 0)
                {
                    var aux7 = ((UnityScript.Lang.Array)PlayerPrefs.GetString("planeursBought").Split(new char[] { "," [0] }));
                    aux7.Push("parachute");
                    PlayerPrefs.SetString("planeursBought", aux7.Join(","));
                    PlayerPrefs.SetInt("planeur.parachute", 1);
                    // Floors for this pack are 5, 5 and 6 for slots 0, 2 and 4.
                    if (PlayerPrefs.GetInt("betterItem_0") <= 5)
                    {
                        PlayerPrefs.SetInt("betterItem_0", 5);
                    }
                }
                if (PlayerPrefs.GetInt("luges.bobsleighneuf") == 0)
                {
                    var aux8 = ((UnityScript.Lang.Array)PlayerPrefs.GetString("lugesBought").Split(new char[] { "," [0] }));
                    aux8.Push("bobsleighneuf");
                    PlayerPrefs.SetString("lugesBought", aux8.Join(","));
                    PlayerPrefs.SetInt("luges.bobsleighneuf", 1);
                    if (PlayerPrefs.GetInt("betterItem_2") <= 5)
                    {
                        PlayerPrefs.SetInt("betterItem_2", 5);
                    }
                }
                if (PlayerPrefs.GetInt("boosts.sugarrushrocket") == 0)
                {
                    var aux9 = ((UnityScript.Lang.Array)PlayerPrefs.GetString("boostsBought").Split(new char[] { "," [0] }));
                    aux9.Push("sugarrushrocket");
                    PlayerPrefs.SetString("boostsBought", aux9.Join(","));
                    PlayerPrefs.SetInt("boosts.sugarrushrocket", 1);
                    if (PlayerPrefs.GetInt("betterItem_4") <= 6)
                    {
                        PlayerPrefs.SetInt("betterItem_4", 6);
                    }
                }
                if (Application.loadedLevelName == "newMap")
                {
                    ((Component)Camera.main).SendMessage("setIconeStuff");
                }
                break;
            case "pack_equipment_4":
                if (PlayerPrefs.GetInt("planeur.toupiedesairs") == 0)
                {
                    var aux10 = ((UnityScript.Lang.Array)PlayerPrefs.GetString("planeursBought").Split(new char[] { "," [0] }));
                    aux10.Push("toupiedesairs");
                    PlayerPrefs.SetString("planeursBought", aux10.Join(","));
                    PlayerPrefs.SetInt("planeur.toupiedesairs", 1);
                    if (PlayerPrefs.GetInt("betterItem_0") <= 8)
                    {
                        PlayerPrefs.SetInt("betterItem_0", 8);
                    }
                }
                // The bumpator sled is also granted by pack_equipment_7 under the same flag.
                // Whichever pack comes first adds it, and the other skips it.
                if (PlayerPrefs.GetInt("luges.bumpator") == 0)
                {
                    var aux11 = ((UnityScript.Lang.Array)PlayerPrefs.GetString("lugesBought").Split(new char[] { "," [0] }));
                    aux11.Push("bumpator");
                    PlayerPrefs.SetString("lugesBought", aux11.Join(","));
                    PlayerPrefs.SetInt("luges.bumpator", 1);
                    if (PlayerPrefs.GetInt("betterItem_2") <= 4)
                    {
                        PlayerPrefs.SetInt("betterItem_2", 4);
                    }
                }
                if (PlayerPrefs.GetInt("boosts.missileamateur") == 0)
                {
                    var aux12 = ((UnityScript.Lang.Array)PlayerPrefs.GetString("boostsBought").Split(new char[] { "," [0] }));
                    aux12.Push("missileamateur");
                    PlayerPrefs.SetString("boostsBought", aux12.Join(","));
                    PlayerPrefs.SetInt("boosts.missileamateur", 1);
                    if (PlayerPrefs.GetInt("betterItem_4") <= 5)
                    {
                        PlayerPrefs.SetInt("betterItem_4", 5);
                    }
                }
                if (Application.loadedLevelName == "newMap")
                {
                    ((Component)Camera.main).SendMessage("setIconeStuff");
                }
                break;
            case "pack_equipment_5":
                if (PlayerPrefs.GetInt("planeur.simpleplaneur") == 0)
                {
                    var aux13 = ((UnityScript.Lang.Array)PlayerPrefs.GetString("planeursBought").Split(new char[] { "," [0] }));
                    aux13.Push("simpleplaneur");
                    PlayerPrefs.SetString("planeursBought", aux13.Join(","));
                    PlayerPrefs.SetInt("planeur.simpleplaneur", 1);
                    // Floors for this pack are 9, 6 and 7.
                    if (PlayerPrefs.GetInt("betterItem_0") <= 9)
                    {
                        PlayerPrefs.SetInt("betterItem_0", 9);
                    }
                }
                if (PlayerPrefs.GetInt("luges.boombox") == 0)
                {
                    var aux14 = ((UnityScript.Lang.Array)PlayerPrefs.GetString("lugesBought").Split(new char[] { "," [0] }));
                    aux14.Push("boombox");
                    PlayerPrefs.SetString("lugesBought", aux14.Join(","));
                    PlayerPrefs.SetInt("luges.boombox", 1);
                    if (PlayerPrefs.GetInt("betterItem_2") <= 6)
                    {
                        PlayerPrefs.SetInt("betterItem_2", 6);
                    }
                }
                if (PlayerPrefs.GetInt("boosts.potninja") == 0)
                {
                    var aux15 = ((UnityScript.Lang.Array)PlayerPrefs.GetString("boostsBought").Split(new char[] { "," [0] }));
                    aux15.Push("potninja");
                    PlayerPrefs.SetString("boostsBought", aux15.Join(","));
                    PlayerPrefs.SetInt("boosts.potninja", 1);
                    if (PlayerPrefs.GetInt("betterItem_4") <= 7)
                    {
                        PlayerPrefs.SetInt("betterItem_4", 7);
                    }
                }
                if (Application.loadedLevelName == "newMap")
                {
                    ((Component)Camera.main).SendMessage("setIconeStuff");
                }
                break;
            case "pack_equipment_6":
                if (PlayerPrefs.GetInt("planeur.trikeleger") == 0)
                {
                    var aux16 = ((UnityScript.Lang.Array)PlayerPrefs.GetString("planeursBought").Split(new char[] { "," [0] }));
                    aux16.Push("trikeleger");
                    PlayerPrefs.SetString("planeursBought", aux16.Join(","));
                    PlayerPrefs.SetInt("planeur.trikeleger", 1);
                    // Floors for this pack are 10, 8 and 8.
                    if (PlayerPrefs.GetInt("betterItem_0") <= 10)
                    {
                        PlayerPrefs.SetInt("betterItem_0", 10);
                    }
                }
                if (PlayerPrefs.GetInt("luges.batmobile") == 0)
                {
                    var aux17 = ((UnityScript.Lang.Array)PlayerPrefs.GetString("lugesBought").Split(new char[] { "," [0] }));
                    aux17.Push("batmobile");
                    PlayerPrefs.SetString("lugesBought", aux17.Join(","));
                    PlayerPrefs.SetInt("luges.batmobile", 1);
                    if (PlayerPrefs.GetInt("betterItem_2") <= 8)
                    {
                        PlayerPrefs.SetInt("betterItem_2", 8);
                    }
                }
                if (PlayerPrefs.GetInt("boosts.jetdevapeur") == 0)
                {
                    var aux18 = ((UnityScript.Lang.Array)PlayerPrefs.GetString("boostsBought").Split(new char[] { "," [0] }));
                    aux18.Push("jetdevapeur");
                    PlayerPrefs.SetString("boostsBought", aux18.Join(","));
                    PlayerPrefs.SetInt("boosts.jetdevapeur", 1);
                    if (PlayerPrefs.GetInt("betterItem_4") <= 8)
                    {
                        PlayerPrefs.SetInt("betterItem_4", 8);
                    }
                }
                if (Application.loadedLevelName == "newMap")
                {
                    ((Component)Camera.main).SendMessage("setIconeStuff");
                }
                break;
            case "pack_equipment_7":
                if (PlayerPrefs.GetInt("planeur.ailefurtive") == 0)
                {
                    var aux19 = ((UnityScript.Lang.Array)PlayerPrefs.GetString("planeursBought").Split(new char[] { "," [0] }));
                    aux19.Push("ailefurtive");
                    PlayerPrefs.SetString("planeursBought", aux19.Join(","));
                    PlayerPrefs.SetInt("planeur.ailefurtive", 1);
                    if (PlayerPrefs.GetInt("betterItem_0") <= 12)
                    {
                        PlayerPrefs.SetInt("betterItem_0", 12);
                    }
                }
                // Shares the luges.bumpator flag and the betterItem_2 floor of 4 with
                // pack_equipment_4.
                if (PlayerPrefs.GetInt("luges.bumpator") == 0)
                {
                    var aux20 = ((UnityScript.Lang.Array)PlayerPrefs.GetString("lugesBought").Split(new char[] { "," [0] }));
                    aux20.Push("bumpator");
                    PlayerPrefs.SetString("lugesBought", aux20.Join(","));
                    PlayerPrefs.SetInt("luges.bumpator", 1);
                    if (PlayerPrefs.GetInt("betterItem_2") <= 4)
                    {
                        PlayerPrefs.SetInt("betterItem_2", 4);
                    }
                }
                if (PlayerPrefs.GetInt("boosts.boosterslateraux") == 0)
                {
                    var aux21 = ((UnityScript.Lang.Array)PlayerPrefs.GetString("boostsBought").Split(new char[] { "," [0] }));
                    aux21.Push("boosterslateraux");
                    PlayerPrefs.SetString("boostsBought", aux21.Join(","));
                    PlayerPrefs.SetInt("boosts.boosterslateraux", 1);
                    if (PlayerPrefs.GetInt("betterItem_4") <= 10)
                    {
                        PlayerPrefs.SetInt("betterItem_4", 10);
                    }
                }
                if (Application.loadedLevelName == "newMap")
                {
                    ((Component)Camera.main).SendMessage("setIconeStuff");
                }
                break;
            case "pack_equipment_8":
                if (PlayerPrefs.GetInt("planeur.mariochute") == 0)
                {
                    var aux22 = ((UnityScript.Lang.Array)PlayerPrefs.GetString("planeursBought").Split(new char[] { "," [0] }));
                    aux22.Push("mariochute");
                    PlayerPrefs.SetString("planeursBought", aux22.Join(","));
                    PlayerPrefs.SetInt("planeur.mariochute", 1);
                    if (PlayerPrefs.GetInt("betterItem_0") <= 13)
                    {
                        PlayerPrefs.SetInt("betterItem_0", 13);
                    }
                }
                // Shares the luges.bobsleighneuf flag and the betterItem_2 floor of 5 with
                // pack_equipment_3.
                if (PlayerPrefs.GetInt("luges.bobsleighneuf") == 0)
                {
                    var aux23 = ((UnityScript.Lang.Array)PlayerPrefs.GetString("lugesBought").Split(new char[] { "," [0] }));
                    aux23.Push("bobsleighneuf");
                    PlayerPrefs.SetString("lugesBought", aux23.Join(","));
                    PlayerPrefs.SetInt("luges.bobsleighneuf", 1);
                    if (PlayerPrefs.GetInt("betterItem_2") <= 5)
                    {
                        PlayerPrefs.SetInt("betterItem_2", 5);
                    }
                }
                if (PlayerPrefs.GetInt("boosts.roquettethor") == 0)
                {
                    var aux24 = ((UnityScript.Lang.Array)PlayerPrefs.GetString("boostsBought").Split(new char[] { "," [0] }));
                    aux24.Push("roquettethor");
                    PlayerPrefs.SetString("boostsBought", aux24.Join(","));
                    PlayerPrefs.SetInt("boosts.roquettethor", 1);
                    if (PlayerPrefs.GetInt("betterItem_4") <= 9)
                    {
                        PlayerPrefs.SetInt("betterItem_4", 9);
                    }
                }
                if (Application.loadedLevelName == "newMap")
                {
                    ((Component)Camera.main).SendMessage("setIconeStuff");
                }
                break;
        }
        // Clearing here ends the purchase. Both the consume path and buyItem's re-grant path
        // depend on it.
        purchaseProduct = string.Empty;
    }

    /// <summary>
    /// Scans keys "0" up to Count minus 1 and returns true on the first exact match. It returns
    /// false on an empty table, and it also returns false when t sits under a key outside that run.
    /// </summary>
    public virtual bool scanPurchase(string t)
    {
        var di = 0;
        while (di < hPurchased.Count)
        {
            // Key building puts the empty string first and the number second, which gives the same
            // "0", "1", ... form that addPurchase writes.
            string element = (string)RuntimeServices.Coerce(hPurchased[RuntimeServices.op_Addition(string.Empty, di)], typeof(string));
            print(RuntimeServices.op_Addition("is purchase = ", element));
            if (element == t)
            {
                return true;
            }
            di++;
        }
        return false;
    }

    /// <summary>
    /// Appends t under the next index key unless it is already present. With two entries, a new id
    /// goes under "2", so keys stay dense for scanPurchase.
    /// </summary>
    public virtual void addPurchase(string t)
    {
        bool alreadyHave = false;
        var di = 0;
        // The loop keeps going after a match and only sets alreadyHave. The result is the same as
        // stopping early.
        while (di < hPurchased.Count)
        {
            var asd = (string)RuntimeServices.Coerce(hPurchased[RuntimeServices.op_Addition(string.Empty, di)], typeof(string));
            print(RuntimeServices.op_Addition("is purchase = ", asd));
            if (asd == t)
            {
                alreadyHave = true;
            }
            di++;
        }
        if (!alreadyHave)
        {
            hPurchased.Add(RuntimeServices.op_Addition(string.Empty, this.hPurchased.Count), t);
        }
    }

    /// <summary>
    /// Records s as the pending purchase, then picks a path. An owned equipment pack is re-granted
    /// at once with no billing call. An owned diamond pack is consumed. Anything else is purchased.
    /// </summary>
    public virtual void buyItem(string s)
    {
        var obj = GameObject.Find("popupManager");
        purchaseProduct = s;
        bool flag = false;
        bool flag2 = false;
        switch (purchaseProduct)
        {
            // For diamond packs, being in hPurchased means the id is owned but not consumed, so
            // flag2 sends it to consumeProduct instead of a new purchase.
            case "diamond_pack_1":
                flag = scanPurchase("diamond_pack_1");
                if (flag == true)
                {
                    flag2 = true;
                }
                break;
            case "diamond_pack_2":
                flag = scanPurchase("diamond_pack_2");
                if (flag == true)
                {
                    flag2 = true;
                }
                break;
            case "diamond_pack_3":
                flag = scanPurchase("diamond_pack_3");
                if (flag == true)
                {
                    flag2 = true;
                }
                break;
            case "diamond_pack_4":
                flag = scanPurchase("diamond_pack_4");
                if (flag == true)
                {
                    flag2 = true;
                }
                break;
            case "diamond_pack_5":
                flag = scanPurchase("diamond_pack_5");
                if (flag == true)
                {
                    flag2 = true;
                }
                break;
            // An equipment pack that is already owned shows the success popup and reapplies the
            // grant. The per-item flags in actionAfterBuying make this repeatable without
            // duplicates. The return skips the billing calls below.
            case "pack_equipment_1":
                flag = scanPurchase("pack_equipment_1");
                if (flag == true)
                {
                    obj.SendMessage("setPopup", "infoIAP3");
                    actionAfterBuying();
                    return;
                }
                break;
            case "pack_equipment_2":
                flag = scanPurchase("pack_equipment_2");
                if (flag == true)
                {
                    obj.SendMessage("setPopup", "infoIAP3");
                    actionAfterBuying();
                    return;
                }
                break;
            case "pack_equipment_3":
                flag = scanPurchase("pack_equipment_3");
                if (flag == true)
                {
                    obj.SendMessage("setPopup", "infoIAP3");
                    actionAfterBuying();
                    return;
                }
                break;
            case "pack_equipment_4":
                flag = scanPurchase("pack_equipment_4");
                if (flag == true)
                {
                    obj.SendMessage("setPopup", "infoIAP3");
                    actionAfterBuying();
                    return;
                }
                break;
            case "pack_equipment_5":
                flag = scanPurchase("pack_equipment_5");
                if (flag == true)
                {
                    obj.SendMessage("setPopup", "infoIAP3");
                    actionAfterBuying();
                    return;
                }
                break;
            case "pack_equipment_6":
                flag = scanPurchase("pack_equipment_6");
                if (flag == true)
                {
                    obj.SendMessage("setPopup", "infoIAP3");
                    actionAfterBuying();
                    return;
                }
                break;
            case "pack_equipment_7":
                flag = scanPurchase("pack_equipment_7");
                if (flag == true)
                {
                    obj.SendMessage("setPopup", "infoIAP3");
                    actionAfterBuying();
                    return;
                }
                break;
            case "pack_equipment_8":
                flag = scanPurchase("pack_equipment_8");
                if (flag == true)
                {
                    obj.SendMessage("setPopup", "infoIAP3");
                    actionAfterBuying();
                    return;
                }
                break;
            case "diamond_pack_sales_1":
                flag = scanPurchase("diamond_pack_sales_1");
                if (flag == true)
                {
                    flag2 = true;
                }
                break;
            case "diamond_pack_sales_2":
                flag = scanPurchase("diamond_pack_sales_2");
                if (flag == true)
                {
                    flag2 = true;
                }
                break;
            case "diamond_pack_sales_3":
                flag = scanPurchase("diamond_pack_sales_3");
                if (flag == true)
                {
                    flag2 = true;
                }
                break;
            case "diamond_pack_sales_4":
                flag = scanPurchase("diamond_pack_sales_4");
                if (flag == true)
                {
                    flag2 = true;
                }
                break;
        }
        // The infoIAP1 popup is shown before either billing call, including for ids that match no
        // case, which fall through to purchaseProduct.
        obj.SendMessage("setPopup", "infoIAP1");
        if (flag2)
        {
            // Consumes the owned diamond pack. Its grant then follows from onConsumeSuccessful,
            // which reads purchaseProduct set above.
            GoogleIAB.consumeProduct(s);
        }
        else
        {
            GoogleIAB.purchaseProduct(s);
        }
    }
}
