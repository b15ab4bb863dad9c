using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class popupJackpot : MonoBehaviour
{
	private parameterManager paramManager;

	/// <summary>
	/// Resolved in init from the "jackpot" object; it supplies the sounds, the hashCasino values
	/// and the setMoney/setDiamond calls that credit the win.
	/// </summary>
	private jackpotScript main;

	public GameObject btHome;

	/// <summary>
	/// Set on a press over btHome and cleared on a release over it, so the button reacts only when
	/// both the press and the release land on it.
	/// </summary>
	private bool onHome;

	public GUIText titre;

	public GUIText moneyText;

	public GUIText moneyOmbreText;

	public GUIText diamondText;

	public GUIText diamondOmbreText;

	public GUITexture slot0;

	public GUITexture slot1;

	public GUITexture slot2;

	public Texture2D tasPiece;

	public Texture2D bourse;

	public Texture2D coffre;

	public GameObject blocTune;

	public GameObject blocDiamond;

	/// <summary>
	/// True only when all three symbols match; it decides whether the diamond reward is shown and
	/// credited.
	/// </summary>
	private bool allIdentique;

	/// <summary>
	/// Update reads clicks only while this is false; starting true keeps input off until init has
	/// finished counting up the win.
	/// </summary>
	private bool inAnimation;

	public GameObject gfxPiece;

	private Vector3 initPosDiamondBarre;

	/// <summary>
	/// Scales every symbol gain; chosen in init from the total distance stored in PlayerPrefs.
	/// </summary>
	private int multiplicateur;

	public popupJackpot()
	{
		inAnimation = true;
		multiplicateur = 1;
	}

	/// <summary>
	/// Takes three symbol names, coerced to strings, shows them in the slots and counts up the
	/// money won. It then credits money and diamonds through main and sends coins flying.
	/// </summary>
	public virtual System.Collections.IEnumerator init(UnityScript.Lang.Array ar)
	{
		main = ((jackpotScript)GameObject.Find("jackpot").GetComponent(typeof(jackpotScript)));
		main.playSound(1);
		object t1 = ar[0];
		if (!(t1 is string))
		{
			t1 = RuntimeServices.Coerce(t1, typeof(string));
		}
		string t1S = (string)t1;
		object t2 = ar[1];
		if (!(t2 is string))
		{
			t2 = RuntimeServices.Coerce(t2, typeof(string));
		}
		string t2S = (string)t2;
		object t3 = ar[2];
		if (!(t3 is string))
		{
			t3 = RuntimeServices.Coerce(t3, typeof(string));
		}
		string t3S = (string)t3;
		PlayerPrefs.SetInt("casinoDayPlayed", 1);
		int moneyToAdd = default(int);
		int diamondToAdd = default(int);
		// Only a triple of the same symbol keeps the diamond block in place.
		if (t1S == "piece" && t2S == "piece" && t3S == "piece" || (t1S == "bourse" && t2S == "bourse" && t3S == "bourse" || (t1S == "coffre" && t2S == "coffre" && t3S == "coffre")))
		{
			allIdentique = true;
		}
		else
		{
			// Moves the diamond block to x = 1000, far from its usual position, when the symbols
			// differ.
			Vector3 vector = blocDiamond.transform.localPosition;
			vector.x = 1000;
			blocDiamond.transform.localPosition = vector;
		}
		// Example: a distance of 12000 is at least 5000 and below 50000, so the multiplier is 2.
		// Below 5000 it is 1, and from 50000 on it is 3.
		int myDist = PlayerPrefs.GetInt("cumuleDistance");
		if (myDist < 5000)
		{
			multiplicateur = 1;
		}
		else if (myDist >= 5000 && myDist < 50000)
		{
			multiplicateur = 2;
		}
		else
		{
			multiplicateur = 3;
		}
		titre.text = RuntimeServices.op_Addition(main.hashCasino["textWin"], string.Empty);
		int gPiece = RuntimeServices.UnboxInt32(main.hashCasino["gainPiece"]);
		int gBourse = RuntimeServices.UnboxInt32(main.hashCasino["gainBourse"]);
		int gCoffre = RuntimeServices.UnboxInt32(main.hashCasino["gainCoffre"]);
		// Each slot adds its own gain times the multiplier. Example: piece, piece, coffre with
		// gainPiece 10, gainCoffre 50 and a multiplier of 2 gives 20 + 20 + 100 = 140. An unknown
		// name adds nothing and leaves that slot's texture unchanged.
		if (t1S == "piece")
		{
			slot0.texture = tasPiece;
			moneyToAdd += gPiece * multiplicateur;
		}
		else if (t1S == "bourse")
		{
			moneyToAdd += gBourse * multiplicateur;
			slot0.texture = bourse;
		}
		else if (t1S == "coffre")
		{
			moneyToAdd += gCoffre * multiplicateur;
			slot0.texture = coffre;
		}
		if (t2S == "piece")
		{
			moneyToAdd += gPiece * multiplicateur;
			slot1.texture = tasPiece;
		}
		else if (t2S == "bourse")
		{
			moneyToAdd += gBourse * multiplicateur;
			slot1.texture = bourse;
		}
		else if (t2S == "coffre")
		{
			moneyToAdd += gCoffre * multiplicateur;
			slot1.texture = coffre;
		}
		if (t3S == "piece")
		{
			moneyToAdd += gPiece * multiplicateur;
			slot2.texture = tasPiece;
		}
		else if (t3S == "bourse")
		{
			moneyToAdd += gBourse * multiplicateur;
			slot2.texture = bourse;
		}
		else if (t3S == "coffre")
		{
			moneyToAdd += gCoffre * multiplicateur;
			slot2.texture = coffre;
		}
		// Waits for the count-up to end before crediting, so the shown total and the credited
		// total agree.
		yield return StartCoroutine(coroutineAnimator(moneyToAdd, 1f, "+", moneyText, moneyOmbreText));
		if (allIdentique)
		{
			diamondText.text = RuntimeServices.op_Addition(main.hashCasino["gainDiamond"], string.Empty);
			diamondOmbreText.text = RuntimeServices.op_Addition(main.hashCasino["gainDiamond"], string.Empty);
			diamondToAdd = RuntimeServices.UnboxInt32(main.hashCasino["gainDiamond"]);
		}
		main.setMoney(moneyToAdd, false);
		main.setDiamond(diamondToAdd);
		StartCoroutine(moneyAnimation(5, gfxPiece));
		inAnimation = false;
	}

	public virtual void Update()
	{
		if (!inAnimation)
		{
			if (Input.GetMouseButtonDown(0))
			{
				GUITexture component = btHome.GetComponent<GUITexture>();
				if (component.HitTest(Input.mousePosition) && !onHome)
				{
					onHome = true;
				}
			}
			else if (Input.GetMouseButtonUp(0))
			{
				GUITexture component2 = btHome.GetComponent<GUITexture>();
				if (component2.HitTest(Input.mousePosition) && onHome)
				{
					StartCoroutine(buttonAnimation(btHome));
					onHome = false;
				}
			}
		}
	}

	public virtual System.Collections.IEnumerator buttonAnimation(GameObject ob)
	{
		Vector3 obScale = ob.transform.localScale;
		inAnimation = true;
		// A 0.1 s ping-pong grows the button by 10% and back. After 0.2 s the tween is stopped and
		// the saved scale is restored, so the button cannot stay enlarged.
		iTween.ScaleTo(ob, iTween.Hash("x", ob.transform.localScale.x * 1.1f, "y", ob.transform.localScale.y * 1.1f, "easeType", "linear", "loopType", "pingPong", "time", 0.1f));
		yield return new WaitForSeconds(0.2f);
		iTween.Stop(ob);
		ob.transform.localScale = obScale;
		// Only an object named "btYes" fades out to "newMap".
		if (ob.name == "btYes")
		{
			GameObject fadeObject = GameObject.Find("fade");
			fadeObject.SendMessage("fadeIn", "newMap");
		}
	}

	public virtual System.Collections.IEnumerator coroutineAnimator(float d, float t, string txtToAdd, GUIText textField, GUIText ombretextField)
	{
		float current = 0;
		// Example: d = 140 and t = 1 give 140 per second. The value is clamped to d so the last
		// frame shows exactly 140, and Floor keeps the display whole. If d is 0 or less, the loop
		// never runs and the text is left unchanged.
		float incrementPerSecond = d / t;
		while (current < d)
		{
			current += incrementPerSecond * Time.deltaTime;
			if (!(current <= d))
			{
				current = d;
			}
			textField.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(txtToAdd, string.Empty), (object)Mathf.Floor(current));
			ombretextField.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(txtToAdd, string.Empty), (object)Mathf.Floor(current));
			yield return new WaitForFixedUpdate();
		}
	}

	public virtual System.Collections.IEnumerator moneyAnimation(int nb, GameObject ob)
	{
		GameObject goTo = GameObject.Find("coinBarre");
		Vector3 pos = ob.transform.position;
		// Coins are spawned at gfxPiece's position, with z forced to 80.
		pos.z = 80;
		int i = 0;
		while (i < nb)
		{
			// Spawns nb coins 0.05 s apart, and each coin is told to fly toward coinBarre.
			GameObject coin = (GameObject)Instantiate(Resources.Load("Prefabs/UI/coin2DJackpot", typeof(GameObject)), pos, Quaternion.identity);
			coin.SendMessage("launch", goTo);
			yield return new WaitForSeconds(0.05f);
			i++;
		}
		yield return new WaitForSeconds(1);
	}
}
