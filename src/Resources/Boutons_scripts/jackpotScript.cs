/*
 * Runs a three-reel slot machine minigame: dragging the lever downward launches the reels, each
 * later click stops the next reel in order and snaps it to an item sector, and after the last stop
 * a coroutine reads which item objects the three colliderJack sensors touch and shows them in a
 * jackpot popup. The stage counter id and the launched flag carry this state between Update
 * frames. Money and diamond totals are loaded from PlayerPrefs in Start, shown in GUIText labels
 * and saved back whenever they change.
 */
#pragma warning disable 618

using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class jackpotScript : MonoBehaviour
{
	private localizationManager locaManager;

	private parameterManager paramManager;

	public GameObject doigt;

	public Hashtable hashCasino;

	public float speed0;

	public float speed1;

	public float speed2;

	public GameObject[] jackpot;

	public string[] tabItem;

	/// <summary>
	/// Size in degrees of one reel sector, 360 divided by the item count; with 8 items it is 45.
	/// </summary>
	private float angleRef;

	/// <summary>
	/// Stage counter after launch: 0, 1 and 2 name the next reel to stop, 3 starts endGame and 4
	/// keeps it from starting again.
	/// </summary>
	private int id;

	private int idEnd0;

	private int idEnd1;

	private int idEnd2;

	private Vector3 v0;

	private Vector3 v1;

	private Vector3 v2;

	public colliderJack col1;

	public colliderJack col2;

	public colliderJack col3;

	public Camera myCam;

	public GUIText moneyText;

	private int money;

	public GUIText diamondText;

	private int diamond;

	private float initTimerSwipe;

	private float timerSwipe;

	private float distanceSwipe;

	private Vector3 directionSwipe;

	private float velocitySwipe;

	private bool inSwipe;

	private Vector3 swipeStartPosition;

	private Vector3 swipeEndPosition;

	/// <summary>
	/// True from a successful lever pull until endGame reads the result; it switches Update between
	/// lever input and reel stopping.
	/// </summary>
	private bool launched;

	public TextMesh txtPieceInfo;

	public TextMesh txtBourseInfo;

	public TextMesh txtCoffreInfo;

	public TextMesh txtDiamondInfo;

	public AudioClip[] tabSound;

	/// <summary>
	/// Interval in seconds between tick sounds while reels spin; initSoundTime holds when the last
	/// tick played.
	/// </summary>
	private float soudTime;

	private float initSoundTime;

	public jackpotScript()
	{
		soudTime = 0.05f;
	}

	public virtual void Awake()
	{
		// Removes the intro music object if one exists; Start may create the minigame music
		// afterwards.
		GameObject gameObject = GameObject.Find("musicIntro");
		bool flag = gameObject;
		if (flag)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void playSound(int id)
	{
		// Sounds play only when the stored sound setting is above zero.
		int @int = PlayerPrefs.GetInt("sound");
		if (@int.CompareTo(0) > 0)
		{
			GetComponent<AudioSource>().PlayOneShot(tabSound[id]);
		}
	}

	public virtual void Start()
	{
		locaManager = (localizationManager)GameObject.Find("localizationManager").GetComponent(typeof(localizationManager));
		paramManager = (parameterManager)GameObject.Find("parameterManager").GetComponent(typeof(parameterManager));
		hashCasino = paramManager.hashCasino;
		txtPieceInfo.text = (string)RuntimeServices.op_Addition("+", hashCasino["gainPiece"]);
		txtBourseInfo.text = (string)RuntimeServices.op_Addition("+", hashCasino["gainBourse"]);
		txtCoffreInfo.text = (string)RuntimeServices.op_Addition("+", hashCasino["gainCoffre"]);
		txtDiamondInfo.text = (string)RuntimeServices.op_Addition("+", hashCasino["gainDiamond"]);
		// Integer Random.Range excludes its maximum, so each reel starts on a whole sector from 1
		// to Length-2; with 8 items that is 45 to 270 degrees.
		angleRef = 360f / (float)tabItem.Length;
		int num = UnityEngine.Random.Range(1, tabItem.Length - 1);
		int num2 = UnityEngine.Random.Range(1, tabItem.Length - 1);
		int num3 = UnityEngine.Random.Range(1, tabItem.Length - 1);
		v0 = new Vector3(angleRef * (float)num, 0f, 0f);
		v1 = new Vector3(angleRef * (float)num2, 0f, 0f);
		v2 = new Vector3(angleRef * (float)num3, 0f, 0f);
		jackpot[0].transform.localEulerAngles = v0;
		jackpot[1].transform.localEulerAngles = v1;
		jackpot[2].transform.localEulerAngles = v2;
		// money starts at 0, so adding the stored balance with init true loads it without the
		// not-enough check; setDiamond likewise adds the stored count to 0.
		setMoney(PlayerPrefs.GetInt("money"), true);
		setDiamond(PlayerPrefs.GetInt("diamond"));
		int @int = PlayerPrefs.GetInt("sound");
		bool flag = @int.CompareTo(0) > 0;
		if (flag)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/musicMinigame", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
			gameObject.name = "musicMinigame";
		}
	}

	public virtual void Update()
	{
		bool @bool = !launched;
		if (@bool)
		{
			bool mouseButtonDown = Input.GetMouseButtonDown(0);
			if (mouseButtonDown)
			{
				RaycastHit hitInfo = default(RaycastHit);
				Ray ray = myCam.ScreenPointToRay(Input.mousePosition);
				bool flag = Physics.Raycast(ray, out hitInfo, 100f);
				if (flag)
				{
					string s = hitInfo.collider.gameObject.name;
					print(s);
					bool flag2 = s == "tirette";
					if (flag2)
					{
						// Only the vertical screen position is used; it is converted to world
						// space so it can be compared with the release point.
						swipeStartPosition = myCam.ScreenToWorldPoint(new Vector3(0f, Input.mousePosition.y, 0f));
						inSwipe = true;
					}
				}
			}
			else
			{
				bool mouseButtonUp = Input.GetMouseButtonUp(0);
				if (mouseButtonUp)
				{
					bool flag3 = inSwipe;
					if (flag3)
					{
						timerSwipe = Time.time - initTimerSwipe;
						swipeEndPosition = myCam.ScreenToWorldPoint(new Vector3(0f, Input.mousePosition.y, 0f));
						// Only a release lower in world y than the press on the lever launches the
						// reels; any other release just ends the swipe.
						bool flag4 = swipeStartPosition.y > swipeEndPosition.y;
						if (flag4)
						{
							launched = true;
							GameObject.Find("tirette").SendMessage("play");
							doigt.GetComponent<Renderer>().enabled = true;
							initSoundTime = Time.time;
							playSound(2);
						}
					}
					inSwipe = false;
				}
			}
		}
		else
		{
			bool mouseButtonDown2 = Input.GetMouseButtonDown(0);
			if (mouseButtonDown2)
			{
				// Each click stops the next reel: its current angle is snapped by parseTab, its
				// speed is zeroed and id moves on to the next reel.
				bool flag5 = id == 0;
				if (flag5)
				{
					doigt.GetComponent<Renderer>().enabled = false;
					float num = default(float);
					num = jackpot[0].transform.localEulerAngles.x;
					idEnd0 = parseTab(num, 0);
					speed0 = 0f;
					id = 1;
				}
				else
				{
					bool flag6 = id == 1;
					if (flag6)
					{
						float num2 = default(float);
						num2 = jackpot[1].transform.localEulerAngles.x;
						idEnd1 = parseTab(num2, 1);
						speed1 = 0f;
						id = 2;
					}
					else
					{
						bool flag7 = id == 2;
						if (flag7)
						{
							float num3 = default(float);
							num3 = jackpot[2].transform.localEulerAngles.x;
							idEnd2 = parseTab(num3, 2);
							speed2 = 0f;
							id = 3;
						}
					}
				}
			}
			// Moving id to 4 right after starting endGame makes the coroutine start only once.
			bool flag8 = id == 3;
			if (flag8)
			{
				StartCoroutine(endGame());
				id = 4;
			}
			// Reels whose speed was zeroed stay put; the others keep turning about the negative x
			// axis at their speed in degrees per second.
			jackpot[0].transform.Rotate(-Vector3.right * Time.deltaTime * speed0);
			jackpot[1].transform.Rotate(-Vector3.right * Time.deltaTime * speed1);
			jackpot[2].transform.Rotate(-Vector3.right * Time.deltaTime * speed2);
			// Plays a tick every soudTime seconds until all three reels are stopped.
			float num4 = Time.time - initSoundTime;
			bool flag9 = num4 > soudTime;
			if (flag9)
			{
				bool flag10 = id < 3;
				if (flag10)
				{
					playSound(0);
					initSoundTime = Time.time;
				}
			}
		}
	}

	public IEnumerator endGame()
	{
		// The one-second wait lets the 0.3-second snap tween from parseTab finish before the
		// sensors are read.
		yield return new WaitForSeconds(1f);
		// Each sensor's nameCol must be the numeric name of an item object, used as an index into
		// tabItem.
		int id0 = UnityBuiltins.parseInt(col1.nameCol);
		int id1 = UnityBuiltins.parseInt(col2.nameCol);
		int id2 = UnityBuiltins.parseInt(col3.nameCol);
		launched = false;
		print(tabItem[id0] + "  " + tabItem[id1] + "  " + tabItem[id2]);
		GameObject popup = UnityEngine.Object.Instantiate(Resources.Load("prefabs/UI/popup_jackpot", typeof(GameObject)), new Vector3(0.5f, 0.5f, 10f), Quaternion.identity) as GameObject;
		popupJackpot scPopup = (popupJackpot)popup.GetComponent(typeof(popupJackpot));
		UnityScript.Lang.Array arResult = new UnityScript.Lang.Array(new object[3]
		{
			tabItem[id0],
			tabItem[id1],
			tabItem[id2]
		});
		StartCoroutine(scPopup.init(arResult));
	}

	/// <summary>
	/// Maps an angle to the index of the sector whose upper edge it snaps to, and tweens the reel
	/// there. With 8 items of 45 degrees, 100 lies in [90,135) and gives 3, turning the reel to
	/// 135; 320 is at least 315 and gives 0, turning it to 0. The wrap test doesn't depend on i, so
	/// it is met on the first pass; an angle matching nothing leaves 0.
	/// </summary>
	public virtual int parseTab(float myPos, int id)
	{
		int result = default(int);
		for (int i = 0; i < tabItem.Length - 1; i++)
		{
			bool flag = myPos >= angleRef * (float)i && myPos < angleRef * (float)(i + 1);
			if (flag)
			{
				result = i + 1;
				break;
			}
			bool flag2 = myPos >= angleRef * ((float)tabItem.Length - 1f);
			if (flag2)
			{
				result = 0;
				break;
			}
		}
		iTween.RotateTo(jackpot[id], iTween.Hash("x", angleRef * (float)result, "easeType", "EaseOutSine", "time", 0.3f));
		return result;
	}

	public virtual string setDiamond(int howMany)
	{
		// howMany may be negative; the total is clamped at 0.
		diamond += howMany;
		bool flag = diamond < 0;
		if (flag)
		{
			diamond = 0;
		}
		string text = string.Empty + diamond;
		((GUIText)((Component)diamondText).GetComponent(typeof(GUIText))).text = text;
		// Copies the same text to the GUIText of each child of the label.
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(((Component)diamondText).transform);
		while (enumerator.MoveNext())
		{
			Transform transform = (Transform)enumerator.Current;
			((GUIText)((Component)transform).GetComponent(typeof(GUIText))).text = ((GUIText)((Component)diamondText).GetComponent(typeof(GUIText))).text;
			UnityRuntimeServices.Update(enumerator, transform);
		}
		// Saved under the same key Start reads.
		PlayerPrefs.SetInt("diamond", diamond);
		return "done";
	}

	public virtual string setMoney(int howMany, bool init)
	{
		bool flag2;
		// A spend larger than the balance is refused with notEnough and changes nothing; with init
		// true this check is skipped.
		bool flag = !init;
		if (flag)
		{
			int num = Mathf.Abs(howMany);
			bool flag3 = howMany < 0 && money < num;
			bool flag4 = flag3;
			if (flag4)
			{
				flag2 = true;
				return (!flag2) ? "done" : "notEnough";
			}
		}
		money += howMany;
		bool flag5 = money < 0;
		if (flag5)
		{
			money = 0;
		}
		// The total is formatted with thousands separators before it is shown and mirrored to the
		// child labels.
		string text = arrangeNumber(string.Empty + money);
		((GUIText)((Component)moneyText).GetComponent(typeof(GUIText))).text = text;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(((Component)moneyText).transform);
		while (enumerator.MoveNext())
		{
			Transform transform = (Transform)enumerator.Current;
			((GUIText)((Component)transform).GetComponent(typeof(GUIText))).text = ((GUIText)((Component)moneyText).GetComponent(typeof(GUIText))).text;
			UnityRuntimeServices.Update(enumerator, transform);
		}
		PlayerPrefs.SetInt("money", money);
		flag2 = false;
		return (!flag2) ? "done" : "notEnough";
	}

	/// <summary>
	/// Inserts thousands separators into 4 to 7 digit strings, so 1234 becomes 1,234 and 12345
	/// becomes 12,345; other lengths come back unchanged. For 7 digits the second insert is at 5
	/// because the first comma shifted the text: 1234567 becomes 1,234567 and then 1,234,567.
	/// </summary>
	public virtual string arrangeNumber(string str)
	{
		bool flag = str.Length == 4;
		if (flag)
		{
			str = str.Insert(1, ",");
		}
		else
		{
			bool flag3 = str.Length == 5;
			if (flag3)
			{
				str = str.Insert(2, ",");
			}
			else
			{
				bool flag5 = str.Length == 6;
				if (flag5)
				{
					str = str.Insert(3, ",");
				}
				else
				{
					bool flag6 = str.Length == 7;
					if (flag6)
					{
						str = str.Insert(1, ",");
						str = str.Insert(5, ",");
					}
				}
			}
		}
		return str;
	}

	public virtual void Main()
	{
	}
}
