/*
 * Tests for the popups and the idle prompt. Each test opens a popup by sending setPopup with a
 * kind to popupManager, then clicks its buttons by object name. It checks the GUIText fields,
 * PlayerPrefs, the loaded level and the log. Open, Press, Shown and Voucher share one rhythm: a
 * popup counts as open only once the "popup" object exists and Time.timeScale is 0. Button presses
 * get a fixed run of frames so the effects of the click are in place before the next assertion.
 * Map(coins, diamonds) and Level come from the base class and set up the scene the popup is opened
 * on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>popupManager's popups and actionManager's idle prompt, on the managers that the boot leaves.</summary>
public class PopupTests : MapTest
{
	private static void Open(string kind)
	{
		GameObject.Find("popupManager").SendMessage("setPopup", kind);
		// Both conditions are needed: the object can exist a frame before the pause is set, and
		// the tests read texts and buttons only once the popup has fully opened.
		RunUntil(() => GameObject.Find("popup") != null && Time.timeScale == 0f);
	}

	private static void Press(string button)
	{
		Click(GameObject.Find(button));
		// Fifteen frames let the click's handler and the popup's closing run, so the caller can
		// assert that "popup" is gone or that a shop or level appeared.
		Loop.Run(15);
	}

	// Waits until the popup shows the text (in texte_popup_T unless another field is named).
	private static void Shown(string text, string field = "texte_popup_T")
	{
		// The ?. covers the frames before the named field exists, so waiting starts safely even
		// while the popup is still being built.
		RunUntil(() => GameObject.Find(field)?.GetComponent<GUIText>().text == text && Time.timeScale == 0f);
	}

	// A voucher code typed on the device keyboard and sent; returns the answer and closes it.
	private static string Voucher(string code)
	{
		Open("voucherCode");
		Assert.Equal("Enter your voucher code.", Text("texte_popup_T"));
		Click(GameObject.Find("encartCode"));
		// Clicking the code field opened the device keyboard; writing into the last opened
		// keyboard is how the code gets typed.
		TouchScreenKeyboard.last.text = code;
		Press("btYes");
		// Sending the code replaces the entry popup with an answer popup, which must be open and
		// paused before its text is read.
		RunUntil(() => GameObject.Find("popup") != null && Time.timeScale == 0f);
		string answer = Text("texte_popup_T");
		// GUI positions run from 0 to 1 across the screen, so a btYes below x 1 is visible and
		// closes the answer; otherwise the answer's close is btNo.
		Press(GameObject.Find("btYes").transform.position.x < 1f ? "btYes" : "btNo");
		Assert.Null(GameObject.Find("popup"));
		return answer;
	}

	[Fact]
	public void MoreMoneyAndMoreDiamondsOpenTheShopsOnTheMap()
	{
		mapScript map = Map(0, 0);
		Open("moremoney");
		Assert.Equal("You don't have enough coins.\nGet more coins?", Text("texte_popup_T"));
		Press("btYes");
		Assert.NotNull(GameObject.Find("coinShop"));
		Assert.Null(GameObject.Find("popup"));
		Open("morediamant");
		Press("btYes");
		Assert.NotNull(GameObject.Find("diamondShop"));
		Assert.Equal("diamondShop", map.inscreenName);
		NoErrors();
	}

	[Fact]
	public void MoreMoneyAndMoreDiamondsInTheRunGoToTheMapShops()
	{
		Level("Game");
		Open("moremoney");
		Press("btYes");
		Assert.Equal("shopTune", PlayerPrefs.GetString("initMenu"));
		Assert.Equal("newMap", Application.loadedLevelName);
		Application.LoadLevel("Game");
		Loop.Frame();
		Open("morediamant_game");
		Assert.Equal("Not enough diamonds.\nGet more diamonds?", Text("texte_popup_T"));
		Press("btYes");
		Assert.Equal("shopDiamond", PlayerPrefs.GetString("initMenu"));
		Assert.Equal("newMap", Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void VoucherCodesGiveTheirGiftOnce()
	{
		Level("intro");
		// SelectMany keeps the order, so the six answers alternate: first use of a code, then the
		// same code again.
		string[] answers = new[] { "ILoveSuperPingu", "diamondsplease", "darndodo" }.SelectMany(c => new[] { Voucher(c), Voucher(c) }).ToArray();
		Assert.Equal(new[] { "Code accepted! You get the super bonus.", "You already used this code.", "Code accepted! You get diamonds.",
			"You already used this code.", "Code accepted! You get the dodo.", "You already used this code." }, answers);
		// Only the super bonus and the dodo are recorded as bought; the diamond code adds to the
		// count instead, checked below as 3.
		Assert.Equal("super,dodo", PlayerPrefs.GetString("bonusBought"));
		Assert.Equal(",,,dodo,", PlayerPrefs.GetString("stuff"));
		// The glider stats are written as four zeros by the codes that were used.
		Assert.Equal("0,0,0,0", PlayerPrefs.GetString("statPlaneur"));
		Assert.Equal(3, PlayerPrefs.GetInt("diamond"));
		NoErrors();
	}

	[Fact]
	public void AnUnknownVoucherCodeIsRefused()
	{
		Level("intro");
		Assert.Equal("This code is not valid.", Voucher("letmein"));
		// A refused code must write none of the gift keys, not even empty values.
		Assert.False(PlayerPrefs.HasKey("bonusBought") || PlayerPrefs.HasKey("stuff") || PlayerPrefs.HasKey("diamond"));
		NoErrors();
	}

	[Fact]
	public void IglooVoteCostsTenDiamondsAndIsWritten()
	{
		// With 15 diamonds, a vote costing 10 leaves the 5 checked below, both in PlayerPrefs and
		// on the map's counter.
		mapScript map = Map(0, 15);
		Open("igloo");
		Assert.Equal("Vote for the next update!", Text("texte_inf_vote"));
		Click(GameObject.Find("btVote2"));
		Shown("Thanks for your vote!", "texte_inf_vote");
		Assert.Equal(2, PlayerPrefs.GetInt("voted"));
		Assert.Equal(5, PlayerPrefs.GetInt("diamond"));
		Assert.Equal("5", map.diamondText.GetComponent<GUIText>().text);
		Assert.Equal("Voted", Text("price2"));
		// The vote is also sent over the network; here that request fails, and the vote must still
		// be counted and paid for locally.
		Assert.Contains("error Could not resolve host: www.votes.example", Debug.messages);
		// A second vote on another option changes neither the stored choice nor the diamonds: one
		// vote per player.
		Press("btVote1");
		Assert.Equal(2, PlayerPrefs.GetInt("voted"));
		Assert.Equal(5, PlayerPrefs.GetInt("diamond"));
		// The flying diamond from the payment must be gone once the vote is settled.
		Assert.Null(GameObject.Find("diamond2DShop(Clone)"));
		NoErrors();
	}

	[Fact]
	public void LotteryNewsAndGoodiesOpenTheirAddress()
	{
		Map(0, 0);
		Open("loterie");
		Assert.Equal("Contest", Text("texte_popup_Titre"));
		// Just opening the lottery popup marks it as done, before any button is pressed.
		Assert.Equal(1, PlayerPrefs.GetInt("loterieDone"));
		Press("btYes");
		foreach (string kind in new[] { "news", "goodies" })
		{
			Open(kind);
			Press("btYes");
		}
		// Each yes opens one address, in the order the popups were answered.
		Assert.Equal(new[] { "http://www.contest-site.example/contest.php?udid=&token=YOUR_CONTEST_TOKEN",
			"https://www.gamedata.example/news", "https://www.gamedata.example/goodies" }, Application.openedURLs);
		Assert.Null(GameObject.Find("popup"));
		NoErrors();
	}

	[Fact]
	public void RateMeAsksTheDeviceForAReview()
	{
		Map(0, 0);
		Open("rateGame");
		Assert.Equal("Enjoying the flight?\nPlease rate the game!", Text("texte_popup_T"));
		Press("btYes");
		// The review request shows in the log as a device message; rateClicked records that the
		// player answered.
		Assert.Contains("Device: review prompt \"Rate the game\"", Debug.messages);
		Assert.Equal(1, PlayerPrefs.GetInt("rateClicked"));
		NoErrors();
	}

	// The title's camera carries intro, which waits for popControlClosed (its first play and the touch answer are the
	// title's tests'): the tilt answer.
	[Fact]
	public void TiltChoiceAnswersTheFirstPlay()
	{
		Level("intro");
		// The popup's answer is handed to the intro on the camera tagged MainCamera; the intro is
		// disabled so that its own flow does not run during the test.
		var cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		((intro)cam.AddComponent(typeof(intro))).enabled = false;
		// Starting from 1 makes the 0 read afterwards a proof that choosing Tilt wrote the
		// setting.
		PlayerPrefs.SetInt("accelero", 1);
		Open("tilt");
		Assert.Equal(new[] { "How do you want to steer the penguin?", "Tilt", "Touch" }, new[] { Text("texte_popup_T"), Text("texte_bt1"), Text("texte_bt2") });
		Press("btYes");
		Assert.Equal(0, PlayerPrefs.GetInt("accelero"));
		Assert.Null(GameObject.Find("popup"));
		NoErrors();
	}

	[Fact]
	public void RentLendsTheBestGearAndReloadsTheRun()
	{
		Level("Game");
		// With every slot empty, renting fills each one, as the stuff string read afterwards
		// shows.
		PlayerPrefs.SetString("stuff", ",,,,");
		Open("rent");
		Assert.Equal("This equipment was rented for one flight. Buy it in the shop to keep it.", Text("texte_popup_T"));
		Click(GameObject.Find("btYes"));
		// The run reloads after renting, so "Game" appears in the log a second time: once for the
		// first load and once for the reload.
		RunUntil(() => Debug.messages.Count(m => m == "Loaded level Game") == 2);
		Assert.Equal("ailefurtive,,bobsleighneuf,,roquettethor", PlayerPrefs.GetString("stuff"));
		Assert.Equal("planeur", PlayerPrefs.GetString("type"));
		Assert.Equal("55,70,75,0", PlayerPrefs.GetString("statPlaneur"));
		Assert.Equal("45,35", PlayerPrefs.GetString("statLuge"));
		Assert.Equal("65,60,0", PlayerPrefs.GetString("statBoost"));
		NoErrors();
	}

	[Fact]
	public void ChallengeIsBoughtThenCollectedWhenDone()
	{
		// 500 coins; paying the challenge's 100 leaves 400, and collecting its 500 brings the
		// total to 900.
		mapScript map = Map(500, 0);
		Open("challenge");
		string code = PlayerPrefs.GetString("challengeToDo");
		Assert.Equal(new[] { "100", "500" }, new[] { Text("prixChallenge"), Text("gainChallenge") });
		// The challenge is drawn from two codes, so the expected description follows whichever one
		// was stored.
		Assert.Equal(code == "challenge_1a" ? "Fly 1000 m." : "Reach 200 m high.", Text("challenge1"));
		Click(GameObject.Find("btYes"));
		RunUntil(() => GameObject.Find("popup") == null);
		Assert.Equal(1, PlayerPrefs.GetInt("challengeActif"));
		Assert.Equal(400, PlayerPrefs.GetInt("money"));
		Open("challenge");
		Assert.Equal("100", Text("prixChallenge"));
		// Once the challenge is active and not yet done, btNo closes the popup without paying
		// again.
		Press("btNo");
		Assert.Null(GameObject.Find("popup"));
		// Setting the challenge's own key to 1 marks it completed, which turns the popup into the
		// collect version without a price.
		PlayerPrefs.SetInt(code, 1);
		Open("challenge");
		Assert.Null(GameObject.Find("prixChallenge"));
		Assert.Equal("500", Text("gainChallenge"));
		Click(GameObject.Find("btYes"));
		RunUntil(() => GameObject.Find("popup") == null);
		Assert.Equal(0, PlayerPrefs.GetInt("challengeActif"));
		// Collecting clears the stored challenge, so the next opening draws a new one.
		Assert.Equal("", PlayerPrefs.GetString("challengeToDo"));
		Assert.Equal(900, PlayerPrefs.GetInt("money"));
		Assert.Equal("900", map.moneyText.GetComponent<GUIText>().text);
		// No flying coin should be left once the money counter shows the new total.
		Assert.Null(GameObject.Find("coin2DShop(Clone)"));
		NoErrors();
	}

	// A diamond challenge (cumuleDistance 100000): diamonds fly from the bar to the button when paid, and from the
	// button to the bar, which bounces ("animate"), when collected.
	[Fact]
	public void DiamondsFlyAndTheCountersEndUpdated()
	{
		mapScript map = Map(0, 3);
		// A cumulated distance this large makes the drawn challenge one that costs and pays
		// diamonds.
		PlayerPrefs.SetInt("cumuleDistance", 100000);
		Open("challenge");
		Click(GameObject.Find("btYes"));
		// The payment first spawns a flying diamond; waiting for it before the close checks that
		// the animation really ran.
		RunUntil(() => GameObject.Find("diamond2DShop(Clone)") != null);
		RunUntil(() => GameObject.Find("popup") == null);
		Assert.Null(GameObject.Find("diamond2DShop(Clone)"));
		// 3 diamonds minus a cost of 1 leaves 2 on the counter.
		Assert.Equal("2", map.diamondText.GetComponent<GUIText>().text);
		PlayerPrefs.SetInt(PlayerPrefs.GetString("challengeToDo"), 1);
		Open("challenge");
		Click(GameObject.Find("btYes"));
		RunUntil(() => GameObject.Find("popup") == null);
		Assert.Null(GameObject.Find("diamond2DShop(Clone)"));
		// Collecting adds 5 to the remaining 2, giving 7.
		Assert.Equal(7, PlayerPrefs.GetInt("diamond"));
		Assert.Equal("7", map.diamondText.GetComponent<GUIText>().text);
		NoErrors();
	}

	[Fact]
	public void MinigameReplayPaysDiamondsAndStartsTheGame()
	{
		Map(0, 5);
		Open("playPickaxe");
		// The replay costs 3 of the 5 diamonds, leaving the 2 checked once the minigame's level
		// has loaded.
		Assert.Equal(new[] { "Your pickaxe needs a rest.\nBreak the ice again now for a few diamonds?", "3" }, new[] { Text("texte_popup_T"), Text("priceMiniGame") });
		Click(GameObject.Find("btYes"));
		RunUntil(() => Application.loadedLevelName == "pickaxe");
		Assert.Equal(2, PlayerPrefs.GetInt("diamond"));
		NoErrors();
	}

	// IAPmanager's purchase opens "in progress" (its close button moved off screen) until the billing stand-in
	// answers, unpaid, the next frame: "failed", which closes.
	[Fact]
	public void PurchaseInfoPopupsShowTheStoreAnswer()
	{
		Level("newMap");
		// Buying through IAPmanager opens the info popup instead of a setPopup kind.
		GameObject.Find("IAPmanager").SendMessage("buyItem", "diamond_pack_1");
		Assert.Equal(1000f, GameObject.Find("btCloseInfo").transform.position.x);
		Shown("The purchase failed.\nPlease try again.");
		Press("btCloseInfo");
		Assert.Null(GameObject.Find("popup"));
		NoErrors();
	}

	[Fact]
	public void IdleOnTheMapOpensTheNoActionPopup()
	{
		Map(0, 0);
		// 30 idle seconds pass first; the click then resets the idle timer, so the popup must come
		// 60 seconds after the click and not after the start.
		Loop.RunSeconds(30f);
		Input.SetMouseButton(0, true);
		Loop.Frame();
		Input.SetMouseButton(0, false);
		float lastInput = Time.time;
		RunUntil(() => GameObject.Find("popup") != null, 5000);
		// The window allows one frame or so past the 60 seconds.
		Assert.InRange(Time.time - lastInput, 60f, 60.1f);
		Shown("You can't afford this yet.\nGet more coins?");
		NoErrors();
	}

	// Too few diamonds or coins: the vote, the replay and the challenge offer the shop instead and take nothing.
	[Fact]
	public void TooFewDiamondsOrCoinsOfferTheShop()
	{
		// 50 coins and 2 diamonds are below each price here: the vote's 10 diamonds, the replay's
		// 3 and the challenge's 100 coins.
		Map(50, 2);
		foreach (string kind in new[] { "igloo", "playMemory", "challenge" })
		{
			Open(kind);
			// The igloo's paying buttons are its vote buttons; the other two pay with btYes.
			Click(GameObject.Find(kind == "igloo" ? "btVote1" : "btYes"));
			Shown(kind == "challenge" ? "You don't have enough coins.\nGet more coins?" : "You don't have enough diamonds.\nGet more diamonds?");
			Press("btNo");
		}
		// Money, diamonds, the vote and the challenge flag are all unchanged, and the map is still
		// the loaded level.
		Assert.Equal(new[] { 50, 2, 0, 0 }, new[] { PlayerPrefs.GetInt("money"), PlayerPrefs.GetInt("diamond"), PlayerPrefs.GetInt("voted"), PlayerPrefs.GetInt("challengeActif") });
		Assert.Equal("newMap", Application.loadedLevelName);
		NoErrors();
	}
}
