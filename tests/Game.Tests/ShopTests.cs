/*
 * Drives each shop on a map scene started with chosen coins and diamonds, clicking or dragging as
 * a player would, then checks the saved PlayerPrefs and the texts on screen. All equipment-shop
 * tests except the tutorial one set tutorialShop to 1 first, so the shop opens straight onto its
 * items. The helpers start coroutines and then run the loop for fixed times, so every assertion
 * relies on those waits covering the animations. Store purchases go through GoogleIAB, whose
 * static testAnswersPaid flag is switched on only inside try/finally blocks.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The shops: equipment (shopMap, item), coins (shopPackCoin), diamonds (moneyGift), in-app purchase (IAPmanager)
/// and the boosters before a run (shopIG).</summary>
public class ShopTests : MapTest
{
	/// <summary>Opens the equipment shop as an island or a slot does (mapScript.openShop) and waits for its item list.</summary>
	private static void OpenShop(mapScript map, string type)
	{
		// The same type string fills all four arguments of openShop, and one second of loop lets
		// the shop open before any item is looked up.
		map.StartCoroutine(map.openShop(type, type, false, type));
		Loop.RunSeconds(1);
	}

	private static void Click(string name) { Click(GameObject.Find(name)); }

	/// <summary>A click on a tutorial button, as the map's Update hands it on.</summary>
	private static void Next(mapScript map, string button)
	{
		map.StartCoroutine(map.buttonClassicAnimation(GameObject.Find(button)));
		// Waiting 1.5 seconds lets the button animation play through before the test takes its
		// next step.
		Loop.RunSeconds(1.5f);
	}

	/// <summary>A drag along the shop's item strip, then the strip settles.</summary>
	private static void Drag(float dx)
	{
		// The press starts at (500, 100) and moves dx in 20 equal steps of one frame each. For
		// example, dx 300 moves 15 pixels a frame and releases at x 800.
		Input.mousePosition = new Vector3(500, 100, 0);
		Input.SetMouseButton(0, true);
		for (int i = 0; i < 20; i++) { Input.mousePosition += new Vector3(dx / 20, 0, 0); Loop.Frame(); }
		Input.SetMouseButton(0, false);
		// Three seconds after the release let the strip come to rest before the caller reads which
		// item is selected.
		Loop.RunSeconds(3);
	}

	private static parameterManager Param() { return (parameterManager)GameObject.Find("parameterManager").GetComponent(typeof(parameterManager)); }

	// ---- equipment shop ----

	[Fact]
	public void DraggingTheItemsSelectsAnotherItemAndShowsItsSheet()
	{
		PlayerPrefs.SetInt("tutorialShop", 1);
		// The two arguments are the starting coins and diamonds, as the coin-shop tests show.
		mapScript map = Map(500, 0);
		OpenShop(map, "planeurs");

		Drag(300);

		// The selected item is the one whose carton shows the carton_on texture, and a 300-pixel
		// drag lands on item 1.
		item selected = System.Array.Find(GameObject.Find("containerItem").GetComponentsInChildren<item>(), i => i.carton.texture.name == "carton_on");
		Assert.Equal(1, selected.idItem);
		Assert.Equal("Pingu Balloon", Text("itemName"));
		Assert.Equal("400", Text("itemPrice"));
		NoErrors();
	}

	[Fact]
	public void BuyingAGliderWithCoinsMarksItBoughtAndEquipsIt()
	{
		PlayerPrefs.SetInt("tutorialShop", 1);
		// Buying the umbrella takes 900 of the 1,000 coins and leaves the 100 asserted below.
		// TooFewCoinsOpensMoreMoneyAndBuysNothing starts one coin short of that price.
		mapScript map = Map(1000, 0);
		OpenShop(map, "planeurs");
		Assert.Equal("Umbrella", Text("itemName"));

		Click("btBuy");
		Loop.RunSeconds(2);

		Assert.Equal(100, PlayerPrefs.GetInt("money"));
		Assert.Equal(1, PlayerPrefs.GetInt("planeur.parapluie"));
		Assert.Equal("parapluie", PlayerPrefs.GetString("planeursBought"));
		// stuff holds five comma-separated slots: the glider goes in the first, and the tutorial
		// test shows the puppet in the second.
		Assert.Equal("parapluie,,,,", PlayerPrefs.GetString("stuff"));
		Assert.Equal("flotteur", PlayerPrefs.GetString("type"));
		Assert.Equal("10,30,10,0", PlayerPrefs.GetString("statPlaneur"));
		Assert.Equal(2, PlayerPrefs.GetInt("id_planeurs"));
		Assert.Equal(2, PlayerPrefs.GetInt("betterItem_0"));
		NoErrors();
	}

	[Fact]
	public void EquippingABoughtSledgeAndTakingItOff()
	{
		PlayerPrefs.SetInt("tutorialShop", 1);
		// The sledge is already bought and id_luges starts at 1, so the button offers Equip
		// instead of a price.
		PlayerPrefs.SetInt("luges.plancheenbois", 1);
		PlayerPrefs.SetString("lugesBought", "plancheenbois");
		PlayerPrefs.SetInt("id_planeurs", 2);
		PlayerPrefs.SetInt("id_luges", 1);
		mapScript map = Map(0, 0);
		OpenShop(map, "luges");
		Assert.Equal("Equip", Text("btBuyText"));

		Click("btBuy");
		Loop.RunSeconds(1);
		// The sledge takes the third slot of stuff.
		Assert.Equal(",,plancheenbois,,", PlayerPrefs.GetString("stuff"));
		Assert.Equal("10,10", PlayerPrefs.GetString("statLuge"));
		Assert.Equal(1, PlayerPrefs.GetInt("id_luges"));

		// A second click on the same button takes the sledge off: id_luges moves to 2 and its
		// stats drop to zero.
		Click("btBuy");
		Loop.RunSeconds(1);
		Assert.Equal(2, PlayerPrefs.GetInt("id_luges"));
		Assert.Equal("0,0", PlayerPrefs.GetString("statLuge"));
		NoErrors();
	}

	[Fact]
	public void RampUpgradesAndFuelCostTheirPrice()
	{
		PlayerPrefs.SetInt("tutorialShop", 1);
		PlayerPrefs.SetInt("firstTimeInRampe", 1);
		mapScript map = Map(1000, 0);
		PlayerPrefs.SetInt("betterItem_4", 0); // a fuel bought once: the shop shows the pump
		OpenShop(map, "rampe");
		// Ramp prices rise with each level: the left ramp goes from 100 to 200 after one purchase,
		// the right ramp costs 150 (900 to 750), and fuel costs 50 (750 to 700).
		Assert.Equal("100", Text("priceRampeLeft"));

		Click("btBuyRampeLeft");
		Loop.RunSeconds(1);
		Assert.Equal(10f, PlayerPrefs.GetFloat("powerRampeLeft"));
		Assert.Equal(900, PlayerPrefs.GetInt("money"));
		Assert.Equal("200", Text("priceRampeLeft"));
		Click("btBuyRampeRight");
		Loop.RunSeconds(1);
		Assert.Equal(10f, PlayerPrefs.GetFloat("powerRampeRight"));
		Assert.Equal(750, PlayerPrefs.GetInt("money"));

		// Fuel is sold in the boosts shop, which is reopened on the same map.
		OpenShop(map, "boosts");
		Click("btFuel");
		Loop.RunSeconds(1);
		Assert.Equal(10f, PlayerPrefs.GetFloat("fuelQuantity"));
		Assert.Equal(700, PlayerPrefs.GetInt("money"));
		Assert.Equal("100", Text("blocPriceFuel"));
		NoErrors();
	}

	[Fact]
	public void TheShopTutorialOffersTheStarterPack()
	{
		mapScript map = Map(0, 0);
		OpenShop(map, "planeurs");
		// No tutorialShop key is set here, so opening the shop starts the tutorial.
		Assert.True(map.inTutorial);
		// The tutorial's buttons, as the map's Update hands their clicks on: "next", slide to the first item, "buy", "next" twice.
		Next(map, "btTuto");
		Drag(500);
		Next(map, "btBuy");
		Assert.Equal(1, PlayerPrefs.GetInt("planeur.cartonvolant"));
		Next(map, "btTuto");
		Next(map, "btTuto");

		Assert.False(map.inTutorial);
		Assert.Equal(1, PlayerPrefs.GetInt("tutorialShop"));
		Assert.Equal(1, PlayerPrefs.GetInt("puppets.pingu"));
		Assert.Equal("cartonvolant", PlayerPrefs.GetString("planeursBought"));
		Assert.Equal("pingu", PlayerPrefs.GetString("puppetsBought"));
		Assert.Equal("cartonvolant,pingu,,,", PlayerPrefs.GetString("stuff"));
		Assert.Equal("5,10,5,0", PlayerPrefs.GetString("statPlaneur"));
		Assert.Equal("5", PlayerPrefs.GetString("statPuppet"));
		Assert.Equal(0, PlayerPrefs.GetInt("id_planeurs"));
		Assert.Equal(0, PlayerPrefs.GetInt("betterItem_1"));
		// Starting from 0 coins and 0 diamonds, the tutorial ends with 200 coins, the glider and
		// the pingu puppet owned, and tutorialShop stored as 1, the value the other tests set to
		// skip it.
		Assert.Equal(200, PlayerPrefs.GetInt("money"));
		NoErrors();
	}

	[Fact]
	public void TooFewCoinsOpensMoreMoneyAndBuysNothing()
	{
		PlayerPrefs.SetInt("tutorialShop", 1);
		mapScript map = Map(899, 0);
		OpenShop(map, "planeurs");
		Click("btBuy");
		// RunUntil waits until the popup exists, and Loop.Run(5) gives it a few more steps before
		// its text is read.
		RunUntil(() => GameObject.Find("popup") != null);
		Loop.Run(5);

		Assert.Equal("You don't have enough coins.\nGet more coins?", Text("texte_popup_T"));
		Assert.Equal(899, PlayerPrefs.GetInt("money"));
		Assert.Equal(0, PlayerPrefs.GetInt("planeur.parapluie"));
		NoErrors();
	}

	[Fact]
	public void ADiamondItemIsPaidInDiamonds()
	{
		PlayerPrefs.SetInt("tutorialShop", 1);
		PlayerPrefs.SetInt("firstTimePuppet", 1);
		PlayerPrefs.SetInt("id_planeurs", 2);
		PlayerPrefs.SetInt("id_puppets", 7);
		mapScript map = Map(50000, 100);
		OpenShop(map, "puppets");
		Click("btBuy");
		Loop.RunSeconds(2);

		// Coins stay at 50,000 while diamonds fall from 100 to 20, so this puppet costs 80
		// diamonds and no coins.
		Assert.Equal(20, PlayerPrefs.GetInt("diamond"));
		Assert.Equal(50000, PlayerPrefs.GetInt("money"));
		Assert.Equal(1, PlayerPrefs.GetInt("puppets.nucleaire"));
		Assert.Equal("100", PlayerPrefs.GetString("statPuppet"));
		NoErrors();
	}

	// ---- coin shop, diamond shop, in-app purchase ----

	[Fact]
	public void CoinShopSellsCoinsAndReviveCardsForDiamonds()
	{
		mapScript map = Map(0, 25);
		// The player starts with 25 diamonds: bt1 trades 10 of them for 5,000 coins, then bt6
		// trades the remaining 15 for three revive cards.
		map.StartCoroutine(map.openShopCoin());
		Loop.RunSeconds(1);
		Assert.Equal("5,000", GameObject.Find("coinShop/bt1/title").GetComponent<GUIText>().text);

		Click("bt1");
		Loop.RunSeconds(2);
		Assert.Equal(15, PlayerPrefs.GetInt("diamond"));
		Assert.Equal(5000, PlayerPrefs.GetInt("money"));

		Click("bt6");
		Loop.RunSeconds(2);
		Assert.Equal(0, PlayerPrefs.GetInt("diamond"));
		Assert.Equal(3, PlayerPrefs.GetInt("revival"));
		Assert.Equal("3", Text("txtCardRevive"));
		NoErrors();
	}

	[Fact]
	public void CoinShopWithTooFewDiamondsOpensMoreDiamant()
	{
		// Nine diamonds are one short of bt1's 10, so nothing is paid and the popup offers more
		// diamonds instead.
		mapScript map = Map(0, 9);
		map.StartCoroutine(map.openShopCoin());
		Loop.RunSeconds(1);
		Click("bt1");
		RunUntil(() => GameObject.Find("popup") != null);
		Loop.Run(5);

		Assert.Equal("You don't have enough diamonds.\nGet more diamonds?", Text("texte_popup_T"));
		Assert.Equal(9, PlayerPrefs.GetInt("diamond"));
		Assert.Equal(0, PlayerPrefs.GetInt("money"));
		NoErrors();
	}

	[Fact]
	public void DiamondShopBuysAPackThroughTheStoreWhenItPays()
	{
		// testAnswersPaid is static, so the finally block turns it off even when an assertion
		// fails, and later tests keep the unpaid answer.
		GoogleIAB.testAnswersPaid = true;
		try
		{
			mapScript map = Map(0, 0);
			map.StartCoroutine(map.openShopDiamond());
			Loop.RunSeconds(1);
			Assert.Equal(GoogleIAB.testPrice + " " + GoogleIAB.testCurrency, GameObject.Find("diamondShop/bt1/price").GetComponent<GUIText>().text);
			Assert.Equal("-", GameObject.Find("diamondShop/bt5/price").GetComponent<GUIText>().text);

			Click("bt1");
			Loop.RunSeconds(1);
			Assert.Equal(30, PlayerPrefs.GetInt("diamond"));
			Assert.Equal(1, PlayerPrefs.GetInt("somethingBuy"));
			Assert.Equal(Text("texte_popup_T"), Param().textIAP3);
			NoErrors();
		}
		finally { GoogleIAB.testAnswersPaid = false; }
	}

	[Fact]
	public void AnUnpaidPurchaseFailsAndGivesNothing()
	{
		Map(0, 0);
		// buyItem is sent straight to IAPmanager without going through the shop screen. With
		// testAnswersPaid off, the store request is still logged but the purchase fails and the
		// popup shows textIAP2.
		GameObject.Find("IAPmanager").SendMessage("buyItem", "diamond_pack_2");
		Loop.Run(5);

		Assert.Contains("purchaseProduct diamond_pack_2", GoogleIAB.requests);
		Assert.Equal(Text("texte_popup_T"), Param().textIAP2);
		Assert.Equal(0, PlayerPrefs.GetInt("diamond"));
		Assert.Equal(0, PlayerPrefs.GetInt("somethingBuy"));
		NoErrors();
	}

	[Fact]
	public void APaidEquipmentPackAddsItsItems()
	{
		GoogleIAB.testAnswersPaid = true;
		try
		{
			Map(0, 0);
			GameObject.Find("IAPmanager").SendMessage("buyItem", "pack_equipment_1");
			Loop.Run(5);

			// The leading comma comes from appending the glider to an empty bought list.
			Assert.Equal(",ballonpingu", PlayerPrefs.GetString("planeursBought"));
			Assert.Equal(1, PlayerPrefs.GetInt("luges.vieuxressort"));
			Assert.Equal(1, PlayerPrefs.GetInt("boosts.bombonnedair"));
			Assert.Equal(1, PlayerPrefs.GetInt("betterItem_0"));
			Assert.Equal(1, PlayerPrefs.GetInt("somethingBuy"));
			NoErrors();
		}
		finally { GoogleIAB.testAnswersPaid = false; }
	}

	// ---- booster shop before a run ----

	// Past 5,000 m the boosters cost twice their base price: a purchase takes the price shown.
	[Fact]
	public void BoosterShopSellsBoostersForCoinsAndOffersNoVideoWithoutOne()
	{
		// A distance of 20,000 m is past the 5,000 m mark, so prices are doubled. The 700 coins
		// buy the 500-coin booster and leave 200, which is too few for the 400-coin one.
		PlayerPrefs.SetInt("cumuleDistance", 20000);
		PlayerPrefs.SetInt("money", 700);
		// nbLaunch goes from 2 to 3 once the shop has opened.
		PlayerPrefs.SetInt("nbLaunch", 2);
		Level("Game");
		// "Game" as far as the booster shop uses it: the coin counter and "Sprite" with SpriteScript (the run's own Start and
		// Update left off), its counter and money set as the two lines of its Start that do it.
		Gui("moneyText", Gui("coin").transform);
		var main = (SpriteScript)new GameObject("Sprite").AddComponent(typeof(SpriteScript));
		// With the component disabled, the fields the shop reads are filled in by hand below.
		main.enabled = false;
		// moneyText is private, so reflection points it at the counter built above before
		// MoneyIncrementation uses it.
		typeof(SpriteScript).GetField("moneyText", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, GameObject.Find("moneyText"));
		main.MoneyIncrementation(PlayerPrefs.GetInt("money"), Vector3.zero, false);
		Object.Instantiate(Resources.Load("Prefabs/UI/shopIG", typeof(GameObject)), new Vector3(0.46f, 0.495f, 0), Quaternion.identity);
		// Waiting 1.5 seconds after instantiating shopIG lets it finish opening before its prices
		// are read.
		Loop.RunSeconds(1.5f);

		Assert.Equal(3, PlayerPrefs.GetInt("nbLaunch"));
		Assert.Equal("400", Text("shopIG/acheter0/price"));
		Assert.Equal("500", Text("shopIG/acheter1/price"));
		Click("acheter1");
		Loop.RunSeconds(1.5f);
		Assert.Equal(200, PlayerPrefs.GetInt("money"));
		Assert.Equal(1, PlayerPrefs.GetInt("haveBooster1"));
		// An enabled tilde1 marks booster 1 as owned on screen.
		Assert.True(GameObject.Find("tilde1").GetComponent<GUITexture>().enabled);

		Click("acheter0");
		RunUntil(() => GameObject.Find("popup") != null);
		Loop.Run(5);
		Assert.Equal(0, PlayerPrefs.GetInt("haveBooster0"));
		Assert.Equal(200, PlayerPrefs.GetInt("money"));
		Assert.Equal("You don't have enough coins.\nGet more coins?", Text("texte_popup_T"));
		NoErrors();
	}
}
