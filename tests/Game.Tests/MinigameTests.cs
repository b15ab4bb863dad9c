/*
 * Plays the memory, pickaxe and jackpot minigames through their own scripts. Each test loads the
 * level with Level, builds the objects the script needs around the main camera, then drives it
 * with screen taps computed from world positions. Seeds given to Random.InitState fix the draws,
 * so the asserted items and payouts repeat. Spin supplies the contacts between paylines and reel
 * symbols, Board reads the memory grid back from spawned clones, and GoHome confirms the end popup
 * and waits for newMap. Results are checked in PlayerPrefs, the scripts' text fields and the popup
 * texts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The minigames memory, pickaxe and jackpot, each in its scene after the boot's managers, as the map opens them.</summary>
public class MinigameTests : MapTest
{
	// ---- scenes (after Level: the boot's managers, the level loaded, its "fade") ----
	static T Ui<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

	/// <summary>
	/// A Unity cube primitive comes with a BoxCollider, which gives taps and Spin's bounds test
	/// something to find.
	/// </summary>
	static GameObject Block(string name, Vector3 position, float size = 1f)
	{
		GameObject go = GameObject.CreatePrimitive(PrimitiveType.Cube);
		go.name = name;
		go.transform.position = position;
		go.transform.localScale = Vector3.one * size;
		return go;
	}

	/// <summary>What every minigame scene holds: the coin bar, the counters, and the main camera (inactive until its script is set up).</summary>
	static GameObject SceneBase(out GUIText money, out GUIText diamond)
	{
		new GameObject("coinBarre", typeof(GUITexture), typeof(UIcoinEffect));
		money = Ui<GUIText>("money");
		diamond = Ui<GUIText>("diamond");
		// The camera stays inactive so the script added to it starts only after the caller has
		// filled its fields and activated it.
		var cam = new GameObject("Main Camera", typeof(Camera), typeof(AudioSource)) { tag = "MainCamera" };
		cam.SetActive(false);
		cam.camera.orthographic = true;
		return cam;
	}

	static memoryScript MemoryScene()
	{
		GameObject cam = SceneBase(out GUIText money, out GUIText diamond);
		var game = (memoryScript)cam.AddComponent(typeof(memoryScript));
		// Nine piles named "0" to "8" lie in a 3×3 grid at z 5, with x and y in {-2, 0, 2}: pile i
		// is in column i % 3 and row i / 3, so pile 5 sits at (2, 0).
		for (int i = 0; i < 9; i++) Block("" + i, new Vector3(i % 3 * 2 - 2, i / 3 * 2 - 2, 5));
		game.listPelle = Enumerable.Range(0, 3).Select(i => Ui<GUITexture>("pelle" + i).gameObject).ToArray();
		game.texturePelleVide = new Texture2D { name = "pelleVide" };
		game.pelleDie = Ui<GUITexture>("pelleDie").gameObject;
		game.animPelle = new GameObject("animPelle");
		game.moneyText = money;
		game.diamondText = diamond;
		game.tabSound = new AudioClip[5];
		cam.SetActive(true);
		return game;
	}

	static pickaxeScript PickaxeScene()
	{
		GameObject cam = SceneBase(out GUIText money, out GUIText diamond);
		var game = (pickaxeScript)cam.AddComponent(typeof(pickaxeScript));
		game.timerText = Ui<GUIText>("timer");
		game.timerOmbreText = Ui<GUIText>("timerOmbre");
		game.moneyText = money;
		game.diamondText = diamond;
		game.objectPlacement = new GameObject("objectPlacement");
		game.etatCube = new[] { new Texture2D(), new Texture2D(), new Texture2D() };
		// A size-2 block at the centre, which a tap at Vector3.zero hits.
		game.BLOC = Block("BLOC", new Vector3(0, 0, 5), 2f);
		game.ombreCube = Ui<Renderer>("ombreCube").gameObject;
		game.cubeExplode = new GameObject("cubeExplode");
		game.tabSound = new AudioClip[7];
		cam.SetActive(true);
		return game;
	}

	static readonly string[] symbols = { "piece", "bourse", "coffre", "piece", "bourse", "coffre" };

	/// <summary>Three reels of six symbols (children "0".."5" around the axis), a payline collider in front of each, and the lever.</summary>
	static jackpotScript JackpotScene()
	{
		GameObject cam = SceneBase(out GUIText money, out GUIText diamond);
		// The script sits on its own object rather than on the camera, so the camera is active at
		// once, and every field below is set before the next frame.
		cam.SetActive(true);
		var game = (jackpotScript)new GameObject("jackpot", typeof(AudioSource)).AddComponent(typeof(jackpotScript));
		game.myCam = cam.GetComponent<Camera>();
		game.tabItem = symbols;
		game.speed0 = game.speed1 = game.speed2 = 400f;
		game.doigt = Ui<Renderer>("doigt").gameObject;
		game.jackpot = new GameObject[3];
		var lines = new colliderJack[3];
		for (int r = 0; r < 3; r++)
		{
			game.jackpot[r] = new GameObject("reel" + r);
			game.jackpot[r].transform.position = new Vector3(r * 2 - 2, 0, 5);
			for (int k = 0; k < symbols.Length; k++)
			{
				GameObject s = Block("" + k, Vector3.zero, 0.5f);
				s.transform.parent = game.jackpot[r].transform;
				// Symbol k lies one unit from its reel's axis, turned -60°·k about x, so the six
				// fill a circle and symbol 0 is at local (0, 0, -1), world z 4. The payline block
				// at z 4 in front of each reel overlaps whichever symbol is at the front.
				s.transform.localPosition = Quaternion.Euler(-60f * k, 0, 0) * new Vector3(0, 0, -1);
			}
			lines[r] = (colliderJack)Block("line" + r, new Vector3(r * 2 - 2, 0, 4), 0.5f).AddComponent(typeof(colliderJack));
		}
		game.col1 = lines[0]; game.col2 = lines[1]; game.col3 = lines[2];
		Block("tirette", new Vector3(5, 0, 5)).AddComponent(typeof(tirette));
		game.txtPieceInfo = Ui<TextMesh>("pieceInfo");
		game.txtBourseInfo = Ui<TextMesh>("bourseInfo");
		game.txtCoffreInfo = Ui<TextMesh>("coffreInfo");
		game.txtDiamondInfo = Ui<TextMesh>("diamondInfo");
		game.moneyText = money;
		game.diamondText = diamond;
		game.tabSound = new AudioClip[3];
		return game;
	}

	// ---- input and physics, as the player and the physics engine give them ----
	static void Tap(Vector3 world)
	{
		// The screen point comes from the main camera, so the tap lands on whatever lies at that
		// world point.
		Input.mousePosition = Camera.main.WorldToScreenPoint(world);
		Input.SetMouseButton(0, true);
		Loop.Frame();
		Input.SetMouseButton(0, false);
		Loop.Frame();
	}

	static void Dig(int pile)
	{
		Tap(GameObject.Find("" + pile).transform.position);
		Loop.RunSeconds(3f);
	}

	/// <summary>Runs frames; each one, every payline touching a symbol gets OnCollisionStay, as the physics engine gives it.</summary>
	static void Spin(float seconds)
	{
		for (float end = Time.time + seconds; Time.time < end; Loop.Frame())
			foreach (colliderJack line in Object.FindObjectsOfType(typeof(colliderJack)))
			{
				Bounds a = line.GetComponent<Collider>().bounds;
				foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
				{
					Bounds b = c.bounds;
					// Two boxes touch when, on every axis, their centres are closer than the sum
					// of their half-sizes; a payline is never paired with itself. A 0.5 payline
					// and a 0.5 symbol at the same x and y touch while their z centres are less
					// than 0.5 apart.
					bool touch = c.gameObject != line.gameObject && Mathf.Abs(a.center.x - b.center.x) < a.extents.x + b.extents.x
						&& Mathf.Abs(a.center.y - b.center.y) < a.extents.y + b.extents.y && Mathf.Abs(a.center.z - b.center.z) < a.extents.z + b.extents.z;
					if (touch) line.SendMessage("OnCollisionStay", new Collision { collider = c });
				}
			}
	}

	static void GoHome()
	{
		// Waits for btYes to be shown, then one more second before the click; arriving at newMap
		// ends the wait.
		GameObject home = GameObject.Find("btYes");
		RunUntil(() => home.GetComponent<GUITexture>().enabled);
		Loop.RunSeconds(1f);
		Click(home);
		RunUntil(() => Application.loadedLevelName == "newMap");
	}

	// ---- memory ----
	static Dictionary<string, List<int>> Board()
	{
		// Items are spawned as clones, so the first "piece(Clone)" means the board is laid out.
		RunUntil(() => GameObject.Find("piece(Clone)") != null);
		var board = new Dictionary<string, List<int>>();
		foreach (GameObject item in Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().Where(g => g.name.EndsWith("(Clone)")))
		{
			Vector3 p = item.transform.position;
			// Inverts MemoryScene's grid: (x + 2) / 2 is the column and (y + 2) / 2 the row, so a
			// clone at (2, 0) maps back to pile 5.
			int pile = (int)(p.x + 2) / 2 + (int)(p.y + 2) / 2 * 3;
			string name = item.name.Replace("(Clone)", "");
			if (!board.ContainsKey(name)) board[name] = new List<int>();
			board[name].Add(pile);
		}
		return board;
	}

	[Fact]
	public void MemoryPairsPayCoinsTimesTheMultiplierAndTickets()
	{
		Level("memory");
		PlayerPrefs.SetInt("cumuleDistance", 6000);
		memoryScript game = MemoryScene();
		var board = Board();

		// Digging the shoe must empty shovel 2 and leave shovel 1 full; the four pairs are dug
		// after it.
		Dig(board["chaussure"][0]);
		Assert.Equal("pelleVide", game.listPelle[2].GetComponent<GUITexture>().texture.name);
		Assert.Null(game.listPelle[1].GetComponent<GUITexture>().texture);
		foreach (string item in new[] { "piece", "tasPiece", "coffre", "ticket" })
		{
			Dig(board[item][0]);
			Dig(board[item][1]);
		}
		GameObject popup = GameObject.Find("popup_memory(Clone)");
		RunUntil(() => PlayerPrefs.GetInt("money") > 0);

		// 750 coins from the piece, tasPiece and coffre pairs are expected doubled at 6,000 m,
		// giving 1,500, and the ticket pair must add one spin ticket.
		Assert.Equal((50 + 200 + 500) * 2, PlayerPrefs.GetInt("money"));
		Assert.Equal("1,500", game.moneyText.text);
		Assert.Equal("1500", Text("moneyText"));
		Assert.Equal(1, PlayerPrefs.GetInt("spinTicket"));
		Assert.Equal("+1", Text("ticketText"));
		Assert.Equal(1, PlayerPrefs.GetInt("memoryDayPlayed"));
		Assert.StartsWith("Well done!", Text("titre"));
		GoHome();
		NoErrors();
	}

	[Fact]
	public void MemoryEndsWhenTheShoeAndAMismatchHaveTakenTheThreeShovels()
	{
		Level("memory");
		PlayerPrefs.SetInt("money", 80);
		memoryScript game = MemoryScene();
		var board = Board();

		// The shoe, then a piece and a coffre that do not match, must not yet end the game;
		// digging the shoe's pile again must bring the end popup, with all three shovels empty and
		// no coins or tickets won.
		Dig(board["chaussure"][0]);
		Dig(board["piece"][0]);
		Dig(board["coffre"][0]);
		Assert.Null(GameObject.Find("popup_memory(Clone)"));
		Dig(board["chaussure"][0]);
		RunUntil(() => GameObject.Find("btYes") != null && GameObject.Find("btYes").GetComponent<GUITexture>().enabled);

		Assert.All(game.listPelle, p => Assert.Equal("pelleVide", p.GetComponent<GUITexture>().texture.name));
		Assert.StartsWith("Nothing this time", Text("titre"));
		Assert.Equal(80, PlayerPrefs.GetInt("money"));
		Assert.Equal(0, PlayerPrefs.GetInt("spinTicket"));
		NoErrors();
	}

	// ---- pickaxe ----
	/// <summary>The pickaxe scene with the draw of the item to win fixed by the seed (UnityEngine.Random.Range in setItem).</summary>
	static pickaxeScript Pickaxe(int seed)
	{
		Level("pickaxe");
		// The seed is set after Level and before the script exists, so the draw comes from this
		// seed.
		Random.InitState(seed);
		pickaxeScript game = PickaxeScene();
		Loop.Frame();
		Tap(Vector3.zero);
		Assert.Equal("Tap the ice block as fast as you can!", game.timerText.text);
		Loop.RunSeconds(2.6f);
		return game;
	}

	static void BreakTheBlock(pickaxeScript game)
	{
		// Forty-six taps must break the block, hiding its renderer, before the popup is awaited.
		for (int i = 0; i < 46; i++) Tap(game.BLOC.transform.position);
		Assert.False(game.BLOC.GetComponent<Renderer>().enabled);
		RunUntil(() => GameObject.Find("popup_pickaxe(Clone)") != null);
		Loop.RunSeconds(2f);
	}

	[Fact]
	public void PickaxeBlockBrokenInTimePaysTheChestTimesTheMultiplier()
	{
		PlayerPrefs.SetInt("money", 40);
		PlayerPrefs.SetInt("cumuleDistance", 60000);
		pickaxeScript game = Pickaxe(9);   // seed 9 draws the chest
		BreakTheBlock(game);

		// 40 starting coins plus the chest's 500 tripled at 60,000 m give 1,540, and the popup
		// must show "+1500".
		Assert.Equal(40 + 500 * 3, PlayerPrefs.GetInt("money"));
		Assert.Equal("1,540", game.moneyText.text);
		Assert.Equal("+1500", Text("txtCoffre"));
		Assert.StartsWith("The ice broke!", Text("titre"));
		Assert.Equal(1, PlayerPrefs.GetInt("mammuthDayPlayed"));
		GoHome();
		NoErrors();
	}

	[Theory]
	[InlineData(15, "spinTicket")]
	[InlineData(8, "haveBooster0")]
	[InlineData(4, "haveBooster1")]
	[InlineData(2, "haveBooster2")]
	public void PickaxeTicketOrBoosterIsKept(int seed, string key)
	{
		BreakTheBlock(Pickaxe(seed));
		Assert.Equal(1, PlayerPrefs.GetInt(key));
		// Neither money nor distance is set here, so a ticket or booster prize must leave money at
		// 0.
		Assert.Equal(0, PlayerPrefs.GetInt("money"));
		NoErrors();
	}

	[Fact]
	public void PickaxeTimeUpWinsNothing()
	{
		PlayerPrefs.SetInt("money", 40);
		pickaxeScript game = Pickaxe(9);
		// A single tap leaves the block whole, and the timer is expected to run down to "0s" with
		// no coins won.
		Tap(game.BLOC.transform.position);
		RunUntil(() => GameObject.Find("popup_pickaxe(Clone)") != null);
		Loop.RunSeconds(1f);

		Assert.Equal("0s", game.timerText.text);
		Assert.True(game.BLOC.GetComponent<Renderer>().enabled);
		Assert.StartsWith("Time's up!", Text("titre"));
		Assert.Equal(40, PlayerPrefs.GetInt("money"));
		NoErrors();
	}

	// ---- jackpot ----
	/// <summary>Pulls the lever down (press on it, release lower), then taps three times, a while apart, to stop the reels.</summary>
	static void PlayJackpot(jackpotScript game)
	{
		// The lever is pressed at its screen point and released 100 pixels lower one frame later;
		// the finger must then be visible.
		Loop.Frame();
		Input.mousePosition = Camera.main.WorldToScreenPoint(GameObject.Find("tirette").transform.position);
		Input.SetMouseButton(0, true);
		Loop.Frame();
		Input.mousePosition -= new Vector3(0, 100, 0);
		Input.SetMouseButton(0, false);
		Loop.Frame();
		Assert.True(game.doigt.GetComponent<Renderer>().enabled);
		// Each reel gets half a second of contacts before a tap, and a final 0.8 s follows the
		// third tap before the result popup is awaited.
		for (int i = 0; i < 3; i++)
		{
			Spin(0.5f);
			Tap(Vector3.zero);
		}
		Spin(0.8f);
		RunUntil(() => GameObject.Find("popup_jackpot(Clone)") != null);
		Loop.RunSeconds(2f);
	}

	static void LeverOnly()
	{
		Assert.Empty(Debug.messages.Where(m => m.StartsWith("Error") || m.Contains("Exception:")));
	}

	/// <summary>The jackpot scene with the reels' starting angles drawn from the seed (UnityEngine.Random.Range in Start).</summary>
	static jackpotScript Jackpot(int seed)
	{
		Level("jackpot");
		Random.InitState(seed);
		jackpotScript game = JackpotScene();
		PlayJackpot(game);
		return game;
	}

	[Fact]
	public void JackpotThreeEqualSymbolsPayCoinsAndDiamonds()
	{
		PlayerPrefs.SetInt("cumuleDistance", 6000);
		PlayerPrefs.SetInt("diamond", 5);
		jackpotScript game = Jackpot(1);   // seed 1 stops on three coin piles

		Assert.Equal(new[] { "tasPiece", "tasPiece", "tasPiece" }, new[] { "slot0", "slot1", "slot2" }.Select(n => GameObject.Find(n).GetComponent<GUITexture>().texture.name));
		// Three coin piles at 100 each, doubled at 6,000 m, give 600, and two diamonds are added
		// to the 5 already held.
		Assert.Equal(3 * 100 * 2, PlayerPrefs.GetInt("money"));
		Assert.Equal("+600", Text("moneyText"));
		Assert.Equal(5 + 2, PlayerPrefs.GetInt("diamond"));
		Assert.Equal("7", game.diamondText.text);
		// The popup is expected to show the gain, 2, while the script's counter shows the new
		// total, 7.
		Assert.Equal("2", Text("diamondText"));
		Assert.Equal(1, PlayerPrefs.GetInt("casinoDayPlayed"));
		GoHome();
		LeverOnly();
	}

	[Fact]
	public void JackpotMixedSymbolsPayCoinsOnly()
	{
		Jackpot(3);   // seed 3 stops on a chest, a purse and a coin pile

		// Chest, purse and pile, 1,000 + 300 + 100, with no distance set, and with no diamonds won
		// blocDiamond is expected at x 1000.
		Assert.Equal(1000 + 300 + 100, PlayerPrefs.GetInt("money"));
		Assert.Equal(0, PlayerPrefs.GetInt("diamond"));
		Assert.Equal(1000f, GameObject.Find("blocDiamond").transform.localPosition.x);
		LeverOnly();
	}
}
