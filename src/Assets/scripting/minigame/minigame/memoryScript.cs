/*
 * Runs a memory minigame in which nine hidden items are uncovered two at a time. Awake makes sure
 * the shared manager objects exist, and Start loads the stored money and diamond totals. Once the
 * parameter manager reports it has loaded, buildGrid places the items at random under scene
 * objects named "0" to "8". Update records each mouse release and FixedUpdate turns it into a
 * raycast that starts showObject, which compares uncovered items through hashGrid. Mismatches cost
 * an attempt, and updatePelle redraws the shovel icons. The game ends through createPopupEnd after
 * four pairs or when the attempts run out.
 */
using UnityEngine;
using System.Collections;

/* memory games script */
[System.Serializable]
public class memoryScript : MonoBehaviour
{
	private parameterManager paramManager;
	private Hashtable hashGrid = new Hashtable();
	/// <summary>
	/// Holds one "chaussure" and four pairs. buildGrid empties this list, so the grid can be built
	/// only once per instance.
	/// </summary>
	private UnityScript.Lang.Array arItem = new UnityScript.Lang.Array(new object[] {"chaussure", "coffre", "coffre", "tasPiece", "tasPiece", "ticket", "ticket", "piece", "piece"});
	private int id;
	public GameObject containerTas;
	public GameObject containerPelle;
	private bool gameReady;
	private bool mouseReleased;
	private Vector3 releasePosition;
	private int tasRetourne;
	private bool inAnimation;
	private string name1;
	private string name2;
	private string id1;
	private string id2;
	/// <summary>
	/// Starts at 2, and each failure lowers it. updatePelle blanks icons whose index is above this
	/// value, so the third failure brings it to -1 and blanks icon 0, which ends the game.
	/// </summary>
	private int nbCoupDispo = 2;
	public GameObject[] listPelle;
	public Texture2D texturePellePleine;
	public Texture2D texturePelleVide;
	/// <summary>
	/// Counts matched pairs; reaching 4 finishes the game.
	/// </summary>
	private int currentCoup;
	/// <summary>
	/// Names of matched items, handed to the end popup.
	/// </summary>
	private UnityScript.Lang.Array arFound = new UnityScript.Lang.Array();
	public GUIText moneyText;
	private int money;
	public GUIText diamondText;
	private int diamond;
	public Hashtable hashMemory;
	public GameObject animPelle;
	public GameObject pelleDie;
	public Texture2D imgPelleNormal;
	public Texture2D imgPelleCasse;
	private Vector3 PelleSize;
	public AudioClip[] tabSound;
	
	public virtual void Awake()
	{
		GameObject musicIntro = GameObject.Find("musicIntro");
		{
			if (musicIntro) 
			{
				Destroy(musicIntro);
			}
		}
		GameObject localizationManager = GameObject.Find("localizationManager");
		{
			if (! localizationManager)
			{
				localizationManager = (GameObject)(Instantiate((GameObject)(Resources.Load("Prefabs/UI/localizationManager", typeof(GameObject))), Vector3.zero, Quaternion.identity));
				localizationManager.name = "localizationManager";
			}
		}
		GameObject popupManager = GameObject.Find("popupManager");
		{
			if (! popupManager)
			{
				popupManager = (GameObject)(Instantiate((GameObject)(Resources.Load("Prefabs/UI/popupManager", typeof(GameObject))), Vector3.zero, Quaternion.identity));
				popupManager.name = "popupManager";
			}
		}
		GameObject achievementManager = GameObject.Find("achievementManager");
		{
			if (! achievementManager)
			{
				achievementManager = (GameObject)(Instantiate((GameObject)(Resources.Load("Prefabs/UI/achievementManager", typeof(GameObject))), Vector3.zero, Quaternion.identity));
				achievementManager.name = "achievementManager";
			}
		}
		GameObject parameterManager = GameObject.Find("parameterManager");
		{
			if (! parameterManager)
			{
				parameterManager = (GameObject)(Instantiate((GameObject)(Resources.Load("Prefabs/UI/parameterManager", typeof(GameObject))), Vector3.zero, Quaternion.identity));
				parameterManager.name = "parameterManager";
			}
		}
		GameObject actionManager = GameObject.Find("actionManager");
		{
			if (! actionManager)
			{
				actionManager = (GameObject)(Instantiate((GameObject)(Resources.Load("Prefabs/UI/actionManager", typeof(GameObject))), Vector3.zero, Quaternion.identity));
				actionManager.name = "actionManager";
			}
		}
		GameObject FBmanager = GameObject.Find("FACEBOOK");
		{
			if (! FBmanager)
			{
				FBmanager = (GameObject)(Instantiate((GameObject)(Resources.Load("prefabs/FacebookAPI/FACEBOOK", typeof(GameObject))), Vector3.zero, Quaternion.identity));
			}
		}
		GameObject IAPmanager = GameObject.Find("IAPmanager");
		{
			if (! IAPmanager)
			{
				IAPmanager = (GameObject)(Instantiate((GameObject)(Resources.Load("Prefabs/UI/IAPmanager", typeof(GameObject))), Vector3.zero, Quaternion.identity));
				IAPmanager.name = "IAPmanager";
			}
		}
		// Resolves because the block above created parameterManager when it was absent.
		paramManager = ((global::parameterManager)(GameObject.Find("parameterManager").GetComponent(typeof(global::parameterManager))));
		hashMemory = paramManager.hashMemory;
		// Remembers the broken-shovel overlay's scale and then hides it at zero scale; updatePelle
		// scales it back up to this size.
		PelleSize = pelleDie.transform.localScale;
		pelleDie.transform.localScale = Vector3.zero;
		// Unlike the managers above, timeManager is looked up here without being created when
		// absent.
		GameObject.Find("timeManager").SendMessage("getTime");
	}
	
	/// <summary>
	/// The index selects a clip from tabSound: this script uses 2 for a match, 3 for a broken
	/// shovel and 4 for digging. Nothing plays unless the "sound" preference is above 0.
	/// </summary>
	public virtual void  playSound( int id )
	{
		if (PlayerPrefs.GetInt("sound") > 0) 
		{
			GetComponent<AudioSource>().PlayOneShot(tabSound[id]);
		}
	}
	
	public virtual IEnumerator Start()
	{
		if (PlayerPrefs.GetInt("sound") > 0) 
		{
			GameObject music = (GameObject)(Instantiate((GameObject)(Resources.Load("Prefabs/musicMinigame", typeof(GameObject))), Vector3.zero, Quaternion.identity));
			music.name = "musicMinigame";
		}
		// Passing init as true skips the "notEnough" check. Because money starts at 0, adding the
		// stored value loads it.
		setMoney(PlayerPrefs.GetInt("money"), true);
		setDiamond(PlayerPrefs.GetInt("diamond"));
		// Waits one frame at a time, because the grid needs the parameters to be loaded.
		while (! paramManager.allLoaded)
		{
			yield return null;
		}
		buildGrid();
		yield break;
	}
	
	public virtual string setDiamond( int howMany )
	{
		diamond = diamond + howMany;
		if (diamond < 0) 
		{
			diamond = 0;
		}
		// Unlike money, the diamond count is shown without separators.
		string nbLocal = (diamond) + (string.Empty);
		diamondText.GetComponent<GUIText>().text = nbLocal;
		foreach(Transform child  in  diamondText.transform)
		{
			child.GetComponent<GUIText>().text = diamondText.GetComponent<GUIText>().text;
		}
		PlayerPrefs.SetInt("diamond", diamond);
		return "done";
	}
	
	public virtual string setMoney( int howMany , bool init )
	{
		// A spend larger than the balance changes nothing. For example, money 50 and howMany -80
		// returns "notEnough".
		if (((!init) && howMany < 0 && money < Mathf.Abs(howMany))) 
		{
			return "notEnough";
		}
		money = money + howMany;
		if (money < 0) 
		{
			money = 0;
		}
		string nb = arrangeNumber((money) + (string.Empty));
		moneyText.GetComponent<GUIText>().text = nb;
		foreach(Transform child  in  moneyText.transform)
		{
			child.GetComponent<GUIText>().text = moneyText.GetComponent<GUIText>().text;
		}
		PlayerPrefs.SetInt("money", money);
		return "done";
	}
	
	/// <summary>
	/// Adds thousands commas only to strings of 4 to 7 characters. For "1234567", inserting at 1
	/// gives "1,234567", then inserting at 5 gives "1,234,567". Other lengths are returned
	/// unchanged.
	/// </summary>
	public virtual string arrangeNumber( string str )
	{
		if (str.Length == 4) 
		{
			str = str.Insert(1, ",");
		}
		else
		{
			if (str.Length == 5) 
			{
				str = str.Insert(2, ",");
			}
			else
			{
				if (str.Length == 6) 
				{
					str = str.Insert(3, ",");
				}
				else
				{
					if (str.Length == 7) 
					{
						str = str.Insert(1, ",");
						str = str.Insert(5, ",");
					}
				}
			}
		}
		return str;
	}
	
	public virtual void buildGrid()
	{
		while(arItem.length > 0)
		{
			int r = UnityEngine.Random.Range(0, arItem.length);
			// The key is the string form of id, which matches the name of the scene object found
			// next. showObject later looks items up by the name of the clicked collider.
			hashGrid.Add("" + (id), arItem[r]);
			GameObject obj = GameObject.Find("" + (id));
			Vector3 pos = obj.transform.position;
			// Spawns the item at depth 4, keeping the x and y of the matching scene object.
			GameObject currentItem = (GameObject)(Instantiate((GameObject)(Resources.Load("prefabs/MEMORY/" + (arItem[r]), typeof(GameObject))), new Vector3(pos.x, pos.y, 4), Quaternion.identity));
			// Removing the picked entry means each item is placed exactly once.
			arItem.Splice(r, 1, new object[] {});
			id++;
		}
		gameReady = true;
	}
	
	private void Update()
	{
		// The release is latched here because FixedUpdate may run zero or several times in one
		// frame and could miss a per-frame input event.
		if (Input.GetMouseButtonUp(0))
		{
			mouseReleased = true;
			releasePosition = Input.mousePosition;
		}
	}
	
	public virtual void FixedUpdate()
	{
		// Copying and then clearing the flag consumes each release once, even if no action
		// follows.
		bool released = mouseReleased;
		mouseReleased = false;
		// Clicks are ignored before the grid exists, during an animation, or while two piles are
		// open.
		if (gameReady && (!inAnimation) && tasRetourne < 2)
		{
			if (released) 
			{
				Ray ray = Camera.main.ScreenPointToRay(releasePosition);
				RaycastHit hit = new RaycastHit();
				if (Physics.Raycast(ray, out hit, 100)) 
				{
					// A disabled renderer marks a pile that is already uncovered, so only covered
					// piles respond.
					if (((hit.collider).gameObject.GetComponent<Renderer>().enabled)) 
					{
						StartCoroutine(showObject(hit));
					}
				}
			}
		}
	}
	
	public virtual IEnumerator updatePelle()
	{
		// Pops the broken-shovel overlay up, swaps in the broken texture, then hides it again and
		// restores the normal texture for the next use.
		iTween.ScaleTo(pelleDie, iTween.Hash("x", PelleSize.x, "y", PelleSize.y, "easeType", "EaseOutBounce", "islocal", true, "time", 0.6f));
		yield return new WaitForSeconds(0.4f);
		pelleDie.GetComponent<GUITexture>().texture = imgPelleCasse;
		playSound(3);
		yield return new WaitForSeconds(1);
		pelleDie.transform.localScale = Vector3.zero;
		pelleDie.GetComponent<GUITexture>().texture = imgPelleNormal;
		int i = 0;
		while(i < 3)
		{
			if (i > nbCoupDispo) 
			{
				listPelle[i].GetComponent<GUITexture>().texture = texturePelleVide;
				if (i == 0) 
				{
					gameReady = false;
					createPopupEnd();
					break;
				}
			}
			++i;
		}
		yield break;
	}
	
	public virtual IEnumerator showObject( RaycastHit col )
	{
		// Blocks further clicks until the whole reveal sequence has finished.
		inAnimation = true;
		string id = (col.collider).name;
		Vector3 posPelle = (col.collider).transform.position;
		posPelle.z = posPelle.z - 0.5f;
		GameObject pelle = (GameObject)(Instantiate((GameObject)(animPelle), posPelle, Quaternion.identity));
		playSound(4);
		GameObject myTas = GameObject.Find("" + (id));
		iTween.FadeTo(myTas, iTween.Hash("alpha", 0, "easeType", "linear", "time", 0.2f));
		// Disabling the renderer marks this pile as uncovered.
		myTas.GetComponent<Renderer>().enabled = false;
		yield return new WaitForSeconds(0.21f);
		// Handles the first pile of a turn.
		if (tasRetourne < 1) 
		{
			name1 = ((string)(hashGrid[(id)]));
			// Finding the "chaussure" first costs an attempt at once and re-covers that pile
			// without waiting for a second pick.
			if (name1 == "chaussure") 
			{
				yield return new WaitForSeconds(1);
				print("PERDU");
				--nbCoupDispo;
				tasRetourne = 0;
				yield return StartCoroutine(updatePelle());
				GameObject.Find("" + (id)).GetComponent<Renderer>().enabled = true;
				iTween.FadeTo(GameObject.Find("" + (id)), iTween.Hash("alpha", 1, "easeType", "linear", "time", 0.2f));
			}
			else
			{
				id1 = "" + (id);
				++tasRetourne;
			}
		}
		else
		{
			// Marks both piles as open for the rest of the comparison.
			tasRetourne = 2;
			name2 = ((string)(hashGrid[(id)]));
			// On a match, both piles stay uncovered and the item name is recorded.
			if (name1 == name2) 
			{
				playSound(2);
				print("WIN");
				yield return new WaitForSeconds(1);
				GameObject.Find("" + (id)).GetComponent<Renderer>().enabled = false;
				GameObject.Find("" + (id1)).GetComponent<Renderer>().enabled = false;
				arFound.Push(name1);
				++currentCoup;
				if (currentCoup >= 4) 
				{
					print("GAME FINISH");
					gameReady = false;
					createPopupEnd();
				}
				tasRetourne = 0;
			}
			else
			{
				// Both failure branches do the same work: they re-cover the two piles, lose an
				// attempt, and redraw the shovels.
				if (name1 == "chaussure" || name2 == "chaussure") 
				{
					print("PERDU");
					yield return new WaitForSeconds(0.8f);
					GameObject.Find("" + (id1)).GetComponent<Renderer>().enabled = true;
					GameObject.Find("" + (id)).GetComponent<Renderer>().enabled = true;
					iTween.FadeTo(GameObject.Find("" + (id)), iTween.Hash("alpha", 1, "easeType", "linear", "time", 0.2f));
					iTween.FadeTo(GameObject.Find("" + (id1)), iTween.Hash("alpha", 1, "easeType", "linear", "time", 0.2f));
					yield return new WaitForSeconds(0.21f);
					--nbCoupDispo;
					tasRetourne = 0;
					yield return StartCoroutine(updatePelle());
				}
				else
				{
					yield return new WaitForSeconds(0.8f);
					GameObject.Find("" + (id1)).GetComponent<Renderer>().enabled = true;
					GameObject.Find("" + (id)).GetComponent<Renderer>().enabled = true;
					iTween.FadeTo(GameObject.Find("" + (id)), iTween.Hash("alpha", 1, "easeType", "linear", "time", 0.2f));
					iTween.FadeTo(GameObject.Find("" + (id1)), iTween.Hash("alpha", 1, "easeType", "linear", "time", 0.2f));
					yield return new WaitForSeconds(0.21f);
					--nbCoupDispo;
					tasRetourne = 0;
					yield return StartCoroutine(updatePelle());
				}
			}
		}
		// Runs even after the game has ended; gameReady, which is already false at that point,
		// keeps input blocked.
		yield return new WaitForSeconds(0.2f);
		inAnimation = false;
		yield break;
	}
	
	/// <summary>
	/// Spawns the end popup at the screen centre and passes it the list of found items through its
	/// "init" message.
	/// </summary>
	public virtual void createPopupEnd()
	{
		gameReady = false;
		GameObject popup_memory = (GameObject)(Instantiate((GameObject)(Resources.Load("prefabs/UI/popup_memory", typeof(GameObject))), new Vector3(0.5f, 0.5f, 10), Quaternion.identity));
		popup_memory.SendMessage("init", arFound);
	}
	
	public virtual void Main()
	{
	}
}
