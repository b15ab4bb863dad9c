using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Tests on the levels that the boot leads to, and on "newMap" as far as the popups and the shops use it.</summary>
public abstract class MapTest : GameTest
{
	// The boot to "intro", then the level asked for with its "fade".
	protected static void Level(string level)
	{
		Scenes.Boot();
		RunUntil(() => Application.loadedLevelName == "intro");
		Application.LoadLevel(level);
		Loop.Frame();
		var fadeObject = new GameObject("fade");
		fadeObject.AddComponent<GUITexture>().color = new Color(0, 0, 0, 0);
		fadeObject.AddComponent(typeof(fade));
	}

	protected static string Text(string name) { return GameObject.Find(name).GetComponent<GUIText>().text; }

	// Nothing logged an error or an exception.
	protected static void NoErrors()
	{
		Assert.False(Debug.messages.Any(m => m.StartsWith("Error") || m.Contains("Exception:")), string.Join("\n", Debug.messages));
	}

	protected static GameObject Gui(string name, Transform parent = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.AddComponent<GUITexture>();
		go.AddComponent<GUIText>();
		return go;
	}

	// "newMap": mapScript on the main camera with what the popups' and shops' calls read, as its Start leaves it (its own
	// Start and Update are the map's tests'); the money bars with their UIcoinEffect; the equipment slots; the shop
	// prefab; "MAP" with a flag island.
	protected static mapScript Map(int money, int diamond)
	{
		Level("newMap");
		var cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.SetActive(false);
		cam.AddComponent<Camera>();
		var map = (mapScript)cam.AddComponent(typeof(mapScript));
		map.enabled = false;
		map.btGamecenter = Gui("btGamecenter");
		map.btPlay = Gui("btPlay");
		map.moneyText = Gui("moneyText");
		map.diamondText = Gui("diamondText");
		map.blocDistance = Gui("blocDistance");
		map.blockNav = Gui("blockNav");
		map.btHome = Gui("btHome", Gui("home").transform);
		map.btRampe = Gui("btRampe", Gui("rampe").transform);
		map.plusMoney = Gui("plusMoney").GetComponent<GUITexture>();
		map.plusDiamant = Gui("plusDiamant").GetComponent<GUITexture>();
		foreach (string bar in new[] { "coinBarre", "diamondBarre" }) Gui(bar).AddComponent(typeof(UIcoinEffect));
		map.listCategorieStuff = new GameObject[5];
		for (int i = 0; i < 5; i++) Gui("img", (map.listCategorieStuff[i] = Gui("slot" + i)).transform);
		map.obShop = Resources.Load<GameObject>("Prefabs/UI/shop");
		cam.SetActive(true);
		var island = new GameObject("ile", typeof(Renderer));
		island.SetActive(false);
		island.transform.parent = new GameObject("MAP").transform;
		var ile = (ile)island.AddComponent(typeof(ile));
		ile.enabled = false;
		ile.isOnTheWay = true;
		ile.obIle = island;
		island.SetActive(true);
		map.hashMap = ((parameterManager)GameObject.Find("parameterManager").GetComponent(typeof(parameterManager))).hashMap;
		map.setMoney(money, true);
		map.setDiamond(diamond, true);
		map.updateStuffBar();
		return map;
	}
}
