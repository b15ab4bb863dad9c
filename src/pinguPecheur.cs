/*
 * Runs a fishing loop on a GUI sprite, driven by chained coroutines and polled in Update. The cast
 * (peche) leads to a wait and a random 5–10 s delay (launch), then a bite (caMord) opens a
 * 2-second window where pressable is true. A press and release on btPeche inside that window rolls
 * loot and reels in (tirLigne), which restarts the cast. Otherwise the catch is lost (lacher),
 * followed by a new wait. The loot sprite obFishing is thrown with physics and reset in Update
 * once it falls below y = 0.
 */
using System.Collections;
public class pinguPecheur : UnityEngine.MonoBehaviour
{
	private parameterManager paramManager;
	private menu mainMenuScript;
	public UnityEngine.GameObject btPeche;
	public UnityEngine.GameObject obFishing;
	public UnityEngine.Texture2D chaussure;
	public UnityEngine.Texture2D poisson;
	public UnityEngine.Texture2D piece;
	public UnityEngine.Texture2D coffre;
	public UnityEngine.Texture2D coffreOuvert;
	private bool onPeche;
	private UnityEngine.Vector3 initPositionObFishing;
	public UnityEngine.Texture2D[] imgWaiting;
	public UnityEngine.Texture2D[] imgBouchonPlouf;
	public UnityEngine.Texture2D[] imgPeche;
	public UnityEngine.Texture2D[] imgligneAleau;
	public float timerAnimation;
	private bool pressed;
	private bool pressable;
	private bool onMove;
	public int fps = 8;
	public int totalCells;
	private bool waiting;
	private UnityEngine.Vector3 iniScaleLoot;
	public UnityEngine.GameObject exlamation;
	private float dropRate;
	public UnityEngine.AudioClip[] soundTab;

	public void Start()
	{
		iniScaleLoot = obFishing.transform.localScale;
		UnityEngine.GameObject paramManagerOb = UnityEngine.GameObject.Find("parameterManager");
		paramManager = (parameterManager)paramManagerOb.GetComponent(typeof(parameterManager));
		mainMenuScript = (menu)UnityEngine.Camera.main.GetComponent(typeof(menu));
		obFishing.GetComponent<UnityEngine.GUITexture>().texture = null;
		initPositionObFishing = obFishing.transform.position;
		// Owning the "bonus.coffrenemo" pref switches to the bonus drop rate. The rate is read
		// once here, so a bonus gained later only applies after a restart.
		if (UnityEngine.PlayerPrefs.GetInt("bonus.coffrenemo") < 1)
		{
			dropRate = paramManager.dropratePeche;
		}
		else
		{
			dropRate = paramManager.dropRateWithBonus;
		}
		StartCoroutine(peche());
	}

	public void playSound(int id)
	{
		GetComponent<UnityEngine.AudioSource>().PlayOneShot(soundTab[id]);
	}

	public int dropping()
	{
		// rnd is 0..99, so dropRate acts as a percentage. If dropRate is 0, the roll always
		// misses; if it is 100 or more, it always hits.
		int rnd = UnityEngine.Random.Range(0, 100);
		int dropType;
		if (rnd < dropRate)
		{
			// The integer Range excludes its upper bound, so this picks one of sounds 1 to 4.
			int meh = UnityEngine.Random.Range(1, 5);
			playSound(meh);
			int rnd2 = UnityEngine.Random.Range(0, 100);
			// For example, with dropRate 30, a hit (rnd < 30) gives rnd2 >= 15, which is a coin
			// (1), 85% of the time, and otherwise a chest (2).
			dropType = (rnd2 >= UnityEngine.Mathf.Round(dropRate / 2) ? 1 : 2);
		}
		else
		{
			playSound(0);
			dropType = 0;
		}
		return dropType;
	}

	public IEnumerator caMord()
	{
		int i;
		for (i = 0; i < imgBouchonPlouf.Length; i++)
		{
			GetComponent<UnityEngine.GUITexture>().texture = imgBouchonPlouf[i];
			yield return new UnityEngine.WaitForSeconds(timerAnimation);
		}
		exlamation.GetComponent<UnityEngine.GUITexture>().enabled = true;
		UnityEngine.Vector3 lastscale = exlamation.transform.localScale;
		// The exclamation mark pulses between its current scale and 1.1 times it. The scale is
		// saved first because iTween.Stop leaves it wherever the tween was.
		Hashtable tween = iTween.Hash("x", exlamation.transform.localScale.x * 1.1f, "y", exlamation.transform.localScale.y * 1.1f, "easeType", "linear", "loopType", "pingPong", "time", 0.3f);
		iTween.ScaleTo(exlamation, tween);
		pressable = true;
		// This is the bite window. Update may set pressed while waiting here.
		yield return new UnityEngine.WaitForSeconds(2);
		iTween.Stop(exlamation);
		exlamation.transform.localScale = lastscale;
		exlamation.GetComponent<UnityEngine.GUITexture>().enabled = false;
		if (!pressed)
		{
			louper();
			playSound(6);
		}
		else
		{
			// pressed is cleared here, not in Update, so a press inside the window is only seen
			// after this check.
			pressed = false;
		}
	}

	public void louper()
	{
		StartCoroutine(lacher());
	}

	public IEnumerator lacher()
	{
		pressable = false;
		int i;
		// Plays the plunge frames backwards, stopping before frame 0.
		for (i = imgBouchonPlouf.Length - 1; i > 0; i--)
		{
			GetComponent<UnityEngine.GUITexture>().texture = imgBouchonPlouf[i];
			yield return new UnityEngine.WaitForSeconds(timerAnimation);
		}
		GetComponent<UnityEngine.GUITexture>().texture = imgWaiting[1];
		waiting = true;
		yield return new UnityEngine.WaitForSeconds(1);
		relaunch();
	}

	public IEnumerator tirLigne()
	{
		pressable = false;
		int i;
		// Reels in by playing imgPeche backwards from the third-to-last frame down to frame 1.
		// peche then replays the full forward cast.
		for (i = imgPeche.Length - 3; i > 0; i--)
		{
			GetComponent<UnityEngine.GUITexture>().texture = imgPeche[i];
			yield return new UnityEngine.WaitForSeconds(timerAnimation);
		}
		yield return new UnityEngine.WaitForSeconds(0.1f);
		StartCoroutine(peche());
	}

	public IEnumerator peche()
	{
		playSound(5);
		int i;
		for (i = 0; i < imgPeche.Length; i++)
		{
			GetComponent<UnityEngine.GUITexture>().texture = imgPeche[i];
			yield return new UnityEngine.WaitForSeconds(timerAnimation);
		}
		waiting = true;
		yield return new UnityEngine.WaitForSeconds(1);
		relaunch();
	}

	public void relaunch()
	{
		StartCoroutine(launch());
	}

	public IEnumerator launch()
	{
		float timerBetween = UnityEngine.Random.Range(5f, 10f);
		yield return new UnityEngine.WaitForSeconds(timerBetween);
		// Clearing waiting stops Update's idle animation so caMord's frames aren't overwritten.
		waiting = false;
		StartCoroutine(caMord());
	}

	public void Update()
	{
		if (waiting)
		{
			// For example, at time 2.3 s and fps 8, index is 18, taken modulo totalCells.
			// totalCells must not exceed imgWaiting.Length.
			int index = (int)(UnityEngine.Time.time * fps);
			index = index % totalCells;
			GetComponent<UnityEngine.GUITexture>().texture = imgWaiting[index];
		}
		if (pressable)
		{
			if (UnityEngine.Input.GetMouseButtonDown(0))
			{
				// A catch needs both the press and the release over the button. onPeche records
				// that the press started there.
				if (btPeche.GetComponent<UnityEngine.GUITexture>().HitTest(UnityEngine.Input.mousePosition) && !onPeche)
				{
					onPeche = true;
				}
			}
			else
			{
				if (UnityEngine.Input.GetMouseButtonUp(0) && btPeche.GetComponent<UnityEngine.GUITexture>().HitTest(UnityEngine.Input.mousePosition) && onPeche)
				{
					pressed = true;
					UnityEngine.Vector3 lastscale = exlamation.transform.localScale;
					iTween.Stop(exlamation);
					exlamation.transform.localScale = lastscale;
					exlamation.GetComponent<UnityEngine.GUITexture>().enabled = false;
					StartCoroutine(loot());
					StartCoroutine(tirLigne());
					onPeche = false;
				}
			}
		}
		// The sprite is reset only after loot sets onMove. For a coin or chest, that happens after
		// loot's delay.
		if (obFishing.transform.position.y < 0 && onMove)
		{
			obFishing.GetComponent<UnityEngine.GUITexture>().texture = null;
			obFishing.GetComponent<UnityEngine.Rigidbody>().useGravity = false;
			obFishing.GetComponent<UnityEngine.Rigidbody>().isKinematic = true;
			obFishing.transform.position = initPositionObFishing;
			onMove = false;
		}
	}

	public IEnumerator loot()
	{
		int roll = dropping();
		if (roll == 1)
		{
			obFishing.transform.localScale = iniScaleLoot;
			obFishing.GetComponent<UnityEngine.GUITexture>().texture = piece;
		}
		else
		{
			if (roll == 2)
			{
				// A chest is shown at twice the base loot scale.
				obFishing.transform.localScale = iniScaleLoot * 2;
				obFishing.GetComponent<UnityEngine.GUITexture>().texture = coffre;
			}
			else
			{
				int rdItem = UnityEngine.Random.Range(0, 2);
				obFishing.transform.localScale = iniScaleLoot;
				if (rdItem < 1)
				{
					obFishing.GetComponent<UnityEngine.GUITexture>().texture = poisson;
				}
				else
				{
					obFishing.GetComponent<UnityEngine.GUITexture>().texture = chaussure;
				}
			}
		}
		obFishing.GetComponent<UnityEngine.Rigidbody>().useGravity = true;
		obFishing.GetComponent<UnityEngine.Rigidbody>().isKinematic = false;
		// An upward impulse with a small random sideways push. Gravity then pulls the sprite below
		// y = 0 for Update to reset.
		obFishing.GetComponent<UnityEngine.Rigidbody>().AddForce(UnityEngine.Random.Range(0.2f, 0.8f), UnityEngine.Random.Range(3f, 4f), 0, UnityEngine.ForceMode.Impulse);
		if (obFishing.GetComponent<UnityEngine.GUITexture>().texture == piece)
		{
			yield return new UnityEngine.WaitForSeconds(0.5f);
			StartCoroutine(moneyAnimation(1, UnityEngine.GameObject.Find("coin")));
			obFishing.GetComponent<UnityEngine.GUITexture>().texture = null;
			mainMenuScript.setMoney(1, false);
		}
		else
		{
			if (obFishing.GetComponent<UnityEngine.GUITexture>().texture == coffre)
			{
				yield return new UnityEngine.WaitForSeconds(0.3f);
				obFishing.GetComponent<UnityEngine.GUITexture>().texture = coffreOuvert;
				// The payout is 20 to 99 coins, because the upper bound is exclusive. Only 5 coins
				// are animated, whatever the amount.
				int howMany = UnityEngine.Random.Range(20, 100);
				StartCoroutine(moneyAnimation(5, UnityEngine.GameObject.Find("coin")));
				mainMenuScript.setMoney(howMany, false);
			}
		}
		onMove = true;
	}

	public IEnumerator moneyAnimation(int nb, UnityEngine.GameObject ob)
	{
		UnityEngine.Vector3 pos = obFishing.transform.position;
		// z is set to 30 so the spawned coins draw in front of other GUI layers.
		pos.z = 30;
		int c;
		for (c = 0; c < nb; c++)
		{
			UnityEngine.GameObject coin = UnityEngine.Object.Instantiate<UnityEngine.GameObject>((UnityEngine.GameObject)UnityEngine.Resources.Load("Prefabs/UI/coin2DShop", typeof(UnityEngine.GameObject)), pos, UnityEngine.Quaternion.identity);
			// Each coin is sent the "coinBarre" object, spaced 0.05 s apart.
			coin.SendMessage("launch", UnityEngine.GameObject.Find("coinBarre"));
			yield return new UnityEngine.WaitForSeconds(0.05f);
		}
		yield return new UnityEngine.WaitForSeconds(1);
	}
}
