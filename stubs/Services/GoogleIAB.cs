// Stand-in for Prime31's Google Play billing plugin (GoogleIAB) and its event listener, which answered the "IAPmanager"
// object by message one frame later. It answers UNPAID: no product list (itemListFailed), every purchase fails
// (onPurchaseFailed) and every consume fails (onConsumeFailed). Only a test may set testAnswersPaid: then the store
// lists every sku at testPrice, a purchase succeeds (onPurchaseSuccessful with productID = the sku) and a consume succeeds.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIAB
{
	/// <summary>Set by a test's own call only: the store then answers paid. Nothing in the game, example or settings sets it.</summary>
	public static bool testAnswersPaid;
	public const string testPrice = "0.99", testCurrency = "EUR";
	/// <summary>What the game asked the store, in order ("init", "queryInventory diamond_pack_1,...", "purchaseProduct diamond_pack_1", ...).</summary>
	public static readonly List<string> requests = new List<string>();

	private static GameObject listedOn;
	private static readonly HashSet<string> listed = new HashSet<string>();

	public static void init(string publicKey)
	{
		requests.Add("init");
		if (testAnswersPaid) Answer("connectIAPandroid", null);
		else Answer("itemListFailed", null);
	}

	public static void queryInventory(string[] skus)
	{
		requests.Add("queryInventory " + string.Join(",", skus));
		if (!testAnswersPaid) { Answer("itemListFailed", null); return; }
		List(skus);
		var prices = new Hashtable();
		foreach (string sku in skus) prices[sku] = testPrice + " " + testCurrency;
		Answer("itemListRetrieved", prices);
	}

	public static void purchaseProduct(string sku)
	{
		requests.Add("purchaseProduct " + sku);
		if (!testAnswersPaid) { Answer("onPurchaseFailed", null); return; }
		List(new[] { sku });
		var purchase = new Hashtable();
		purchase["productID"] = sku;
		purchase["signature"] = "test";
		purchase["originalJson"] = "{\"productId\":\"" + sku + "\",\"purchaseState\":0}";
		Answer("onPurchaseSuccessful", purchase);
	}

	public static void consumeProduct(string sku)
	{
		requests.Add("consumeProduct " + sku);
		Answer(testAnswersPaid ? "onConsumeSuccessful" : "onConsumeFailed", null);
	}

	// The product details ("price|currency") the listener gives the manager once per sku (it keeps them by sku).
	private static void List(string[] skus)
	{
		GameObject target = GameObject.Find("IAPmanager");
		if (target != listedOn) { listedOn = target; listed.Clear(); }
		var details = new Hashtable();
		foreach (string sku in skus) if (listed.Add(sku)) details[sku] = testPrice + "|" + testCurrency;
		if (details.Count > 0) Answer("itemList", details);
	}

	private static void Answer(string message, object value)
	{
		Debug.Log("Billing: " + message);
		GameObject target = GameObject.Find("IAPmanager");
		if (target == null) { Debug.LogWarning("Billing: no IAPmanager to answer " + message); return; }
		var owner = target.GetComponent(typeof(MonoBehaviour)) as MonoBehaviour;
		if (owner == null) target.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
		else owner.StartCoroutine(NextFrame(target, message, value));
	}

	private static IEnumerator NextFrame(GameObject target, string message, object value)
	{
		yield return null;
		if (target != null) target.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
	}
}
