/*
 * Loads achievement, mission and daily-challenge definitions from one XML text, keeps them in
 * lookup tables, and tracks the player's progress in PlayerPrefs under each item's codename. Start
 * picks the XML text, either downloaded when getDataOnline is set and the network is reachable or
 * read from a bundled resource, then fills achievements, missions (one frame later, in a
 * coroutine) and challenges, each parsing the same text again. Mission progress calls update
 * counters only for the missions listed in activeMission and notify the missionSystem object.
 * Achievement unlocks show one sliding popup at a time: inAction marks a popup on screen, and
 * later unlock requests wait in arAchievementAwaiting until awaitList starts the next one.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class achievementManager : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// When true, and the device has a network connection, Start downloads the XML instead of
	/// loading the bundled copy.
	/// </summary>
	public bool getDataOnline;

	private localizationManager locaManager;

	private gameCenter GC;

	private googlePlayInfo GP;

	private XMLParser parser;

	/// <summary>
	/// Raw XML text that getAllList, getAllMissions and getAllChallenges each parse on their own.
	/// </summary>
	private string achievementData;

	private UnityEngine.GameObject popupAchievement;

	/// <summary>
	/// True from the moment an unlock begins until its popup is destroyed; while it is set, new
	/// unlock requests are queued instead of shown.
	/// </summary>
	private bool inAction;

	/// <summary>
	/// FIFO queue of achievement codenames waiting for the current popup to finish; awaitList takes
	/// them from the front with Shift.
	/// </summary>
	private UnityScript.Lang.Array arAchievementAwaiting = new UnityScript.Lang.Array();

	public UnityEngine.GameObject achievementBloc;

	/// <summary>
	/// Achievement entries keyed by codename, so unlock calls can find an entry by the type string.
	/// </summary>
	public System.Collections.Hashtable hashAchievement = new System.Collections.Hashtable();

	/// <summary>
	/// The same achievement entries keyed by their XML position as strings "0", "1" and so on,
	/// which lets code walk them with an int counter.
	/// </summary>
	private System.Collections.Hashtable hashAchievementId = new System.Collections.Hashtable();

	private int achievementList_length;

	private string txtPopupAchievement;

	public string txtCollecter;

	private System.Collections.Hashtable hashMission = new System.Collections.Hashtable();

	private System.Collections.Hashtable hashMissionId = new System.Collections.Hashtable();

	private int missiontList_length;

	/// <summary>
	/// Codenames of the missions currently offered, persisted as a comma-separated PlayerPrefs
	/// string; it stays unset until getAllMissions resumes after its first frame.
	/// </summary>
	private UnityScript.Lang.Array activeMission;

	public UnityEngine.AudioClip soundAchievementDone;

	public UnityEngine.AudioClip soundMissionDone;

	/// <summary>
	/// Running count of unlocked achievements, read from PlayerPrefs in Start and written back on
	/// each unlock.
	/// </summary>
	private int nbAchievementDone;

	private int challengeList_length;

	/// <summary>
	/// Per-level challenge tables keyed "0", "1"... by a separate counter for each level, so every
	/// table has contiguous keys from zero.
	/// </summary>
	private System.Collections.Hashtable hashChallengeLVL1 = new System.Collections.Hashtable();

	private System.Collections.Hashtable hashChallengeLVL2 = new System.Collections.Hashtable();

	private System.Collections.Hashtable hashChallengeLVL3 = new System.Collections.Hashtable();

	/// <summary>
	/// Every challenge keyed by codename, including any whose level is not 1, 2 or 3.
	/// </summary>
	private System.Collections.Hashtable hashAllChallenge = new System.Collections.Hashtable();

	private perkAvailableCountrie perk;

	/// <summary>
	/// Keeps this object alive across scene loads, so the tables are filled once and persist.
	/// </summary>
	public virtual void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad((UnityEngine.Object)((UnityEngine.Component)this).gameObject);
	}

	/// <summary>
	/// The objects named gamecenter, googlePlay and localizationManager must already exist here,
	/// because their components are fetched with GameObject.Find. The achievement list is parsed
	/// first, so the popup texts and txtCollecter are set before missions and challenges are read.
	/// </summary>
	public virtual System.Collections.IEnumerator Start()
	{
		nbAchievementDone = UnityEngine.PlayerPrefs.GetInt("nbAchievementDone");
		GC = (gameCenter)((UnityEngine.GameObject)UnityEngine.GameObject.Find("gamecenter")).GetComponent(typeof(gameCenter));
		GP = (googlePlayInfo)((UnityEngine.GameObject)UnityEngine.GameObject.Find("googlePlay")).GetComponent(typeof(googlePlayInfo));
		UnityEngine.GameObject obLocaManager = UnityEngine.GameObject.Find("localizationManager");
		locaManager = (localizationManager)((UnityEngine.GameObject)obLocaManager).GetComponent(typeof(localizationManager));
		if (getDataOnline && UnityEngine.Application.internetReachability != UnityEngine.NetworkReachability.NotReachable)
		{
			UnityEngine.WWW onlineParameter = new UnityEngine.WWW("http://www.gamestudio.example/files/monkey/LearnToFlyTemp/achievements.xml");
			yield return (object)onlineParameter;
			achievementData = onlineParameter.text;
		}
		else
		{
			UnityEngine.TextAsset asset = (UnityEngine.TextAsset)UnityEngine.Resources.Load("XML/achievements", typeof(UnityEngine.TextAsset));
			achievementData = asset.text;
		}
		parser = new XMLParser();
		getAllList();
		this.StartCoroutine(getAllMissions());
		getAllChallenges();
	}

	/// <summary>
	/// Reads the challenges section and files each challenge both by level and by codename. Because
	/// Hashtable.Add throws on a duplicate key and the tables are never cleared here, codenames
	/// must be unique and the method can run only once.
	/// </summary>
	public virtual void getAllChallenges()
	{
		XMLNode allChallenges = parser.Parse(achievementData);
		string nbStr = allChallenges.GetValue("challenges>0>@nb");
		int nb = UnityScript.Lang.UnityBuiltins.parseInt(nbStr);
		challengeList_length = nb;
		int numberChallengeLVL1 = 0;
		int numberChallengeLVL2 = 0;
		int numberChallengeLVL3 = 0;
		for (int i = 0; i < nb; i++)
		{
			System.Collections.Hashtable tempHash = new System.Collections.Hashtable();
			string codename = allChallenges.GetValue(RuntimeServices.op_Addition(RuntimeServices.op_Addition("challenges>0>item>", i), ">@codename"));
			int price = UnityScript.Lang.UnityBuiltins.parseInt(allChallenges.GetValue(RuntimeServices.op_Addition(RuntimeServices.op_Addition("challenges>0>item>", i), ">@price")));
			int credit = UnityScript.Lang.UnityBuiltins.parseInt(allChallenges.GetValue(RuntimeServices.op_Addition(RuntimeServices.op_Addition("challenges>0>item>", i), ">@credit")));
			int level = UnityScript.Lang.UnityBuiltins.parseInt(allChallenges.GetValue(RuntimeServices.op_Addition(RuntimeServices.op_Addition("challenges>0>item>", i), ">@level")));
			string isDiamond = allChallenges.GetValue(RuntimeServices.op_Addition(RuntimeServices.op_Addition("challenges>0>item>", i), ">@isDiamond"));
			string mission1 = allChallenges.GetValue(RuntimeServices.op_Addition(RuntimeServices.op_Addition("challenges>0>item>", i), ">@mission1"));
			int propertyValue1 = UnityScript.Lang.UnityBuiltins.parseInt(allChallenges.GetValue(RuntimeServices.op_Addition(RuntimeServices.op_Addition("challenges>0>item>", i), ">@property_value1")));
			object texte1Brut = locaManager.getTextLocalized(allChallenges.GetValue(RuntimeServices.op_Addition(RuntimeServices.op_Addition("challenges>0>item>", i), ">@text1")));
			string texte1 = (texte1Brut as string) ?? ((string)RuntimeServices.Coerce(texte1Brut, typeof(string)));
			string mission2 = allChallenges.GetValue(RuntimeServices.op_Addition(RuntimeServices.op_Addition("challenges>0>item>", i), ">@mission2"));
			int propertyValue2 = UnityScript.Lang.UnityBuiltins.parseInt(allChallenges.GetValue(RuntimeServices.op_Addition(RuntimeServices.op_Addition("challenges>0>item>", i), ">@property_value2")));
			object texte2Brut = locaManager.getTextLocalized(allChallenges.GetValue(RuntimeServices.op_Addition(RuntimeServices.op_Addition("challenges>0>item>", i), ">@text2")));
			string texte2 = (texte2Brut as string) ?? ((string)RuntimeServices.Coerce(texte2Brut, typeof(string)));
			// A destruction mission is turned into a per-element codename with a target of 1; for
			// example mission1 "destruction" with property_value1 3 becomes "destruction3" with
			// propertyValue1 1.
			if (mission1 == "destruction")
			{
				mission1 = RuntimeServices.op_Addition("destruction", propertyValue1);
				propertyValue1 = 1;
			}
			if (mission2 == "destruction")
			{
				mission2 = RuntimeServices.op_Addition("destruction", propertyValue2);
				propertyValue2 = 1;
			}
			tempHash.Add((object)"codeName", (object)codename);
			tempHash.Add((object)"price", (object)price);
			tempHash.Add((object)"level", (object)level);
			tempHash.Add((object)"isDiamond", (object)isDiamond);
			tempHash.Add((object)"credit", (object)credit);
			tempHash.Add((object)"mission1", (object)mission1);
			tempHash.Add((object)"propertyValue1", (object)propertyValue1);
			tempHash.Add((object)"texte1", (object)texte1);
			tempHash.Add((object)"mission2", (object)mission2);
			tempHash.Add((object)"propertyValue2", (object)propertyValue2);
			tempHash.Add((object)"texte2", (object)texte2);
			// A challenge counts as done once its codename's PlayerPrefs value is at least 1.
			if (UnityEngine.PlayerPrefs.GetInt(codename) >= 1)
			{
				tempHash.Add((object)"done", (object)true);
			}
			else
			{
				tempHash.Add((object)"done", (object)false);
			}
			if (level == 1)
			{
				hashChallengeLVL1.Add((object)RuntimeServices.op_Addition(string.Empty, numberChallengeLVL1), (object)tempHash);
				numberChallengeLVL1++;
			}
			else if (level == 2)
			{
				hashChallengeLVL2.Add((object)RuntimeServices.op_Addition(string.Empty, numberChallengeLVL2), (object)tempHash);
				numberChallengeLVL2++;
			}
			else if (level == 3)
			{
				hashChallengeLVL3.Add((object)RuntimeServices.op_Addition(string.Empty, numberChallengeLVL3), (object)tempHash);
				numberChallengeLVL3++;
			}
			hashAllChallenge.Add((object)codename, (object)tempHash);
		}
	}

	/// <summary>
	/// Returns the stored current challenge, or null when the saved codename has two characters or
	/// fewer.
	/// </summary>
	public virtual System.Collections.Hashtable getActiveChallenge()
	{
		string tempString = UnityEngine.PlayerPrefs.GetString("challengeToDo");
		return (System.Collections.Hashtable)((tempString.Length > 2) ? ((System.Collections.Hashtable)RuntimeServices.Coerce(hashAllChallenge[(object)tempString], typeof(System.Collections.Hashtable))) : null);
	}

	/// <summary>
	/// Returns the current challenge if one is still valid, otherwise draws a new unfinished one
	/// from the table for difficulty 1, 2 or 3 and saves its codename. The day test compares only
	/// the day of the month, so the 5th of one month matches the 5th of the next.
	/// </summary>
	public virtual object getChallenge(int difficulty)
	{
		string activeChallenge = UnityEngine.PlayerPrefs.GetString("challengeToDo");
		int day = System.DateTime.Now.Day;
		int prefDay = UnityEngine.PlayerPrefs.GetInt("challengeDay");
		// On a new day, an active challenge whose codename has PlayerPrefs value 0 is dropped, so
		// a fresh one is drawn below; a challenge with any progress value above 0 is kept.
		if (day != prefDay && activeChallenge.Length > 4)
		{
			if (UnityEngine.PlayerPrefs.GetInt(activeChallenge) == 0)
			{
				UnityEngine.PlayerPrefs.SetString("challengeToDo", string.Empty);
				UnityEngine.PlayerPrefs.SetInt("challengeActif", 0);
				UnityEngine.PlayerPrefs.SetInt("challengeDay", day);
				activeChallenge = string.Empty;
			}
		}
		if (activeChallenge.Length > 4)
		{
			return hashAllChallenge[(object)activeChallenge];
		}
		// The day is recorded only when a new challenge is about to be drawn.
		if (day != prefDay)
		{
			UnityEngine.PlayerPrefs.SetInt("challengeDay", day);
		}
		System.Collections.Hashtable myHash = null;
		if (difficulty == 1)
		{
			myHash = hashChallengeLVL1;
		}
		else if (difficulty == 2)
		{
			myHash = hashChallengeLVL2;
		}
		else if (difficulty == 3)
		{
			myHash = hashChallengeLVL3;
		}
		System.Collections.Hashtable tempHash = new System.Collections.Hashtable();
		int numberTemp = 0;
		// The loop relies on the level table's keys running from "0" to Count-1 without gaps, as
		// getAllChallenges builds them.
		for (int j = 0; j < myHash.Count; j++)
		{
			System.Collections.Hashtable myHash2 = (System.Collections.Hashtable)RuntimeServices.Coerce(myHash[(object)RuntimeServices.op_Addition(string.Empty, j)], typeof(System.Collections.Hashtable));
			if (!RuntimeServices.UnboxBoolean(myHash2[(object)"done"]))
			{
				// Unfinished entries are renumbered from zero, so a random index below the count
				// always hits one of them.
				tempHash.Add((object)RuntimeServices.op_Addition((object)numberTemp, string.Empty), (object)myHash2);
				numberTemp++;
			}
		}
		if (tempHash.Count >= 1)
		{
			// The int Range excludes its upper bound; with 3 candidates it returns 0, 1 or 2.
			int randomNumber = UnityEngine.Random.Range(0, tempHash.Count);
			System.Collections.Hashtable hashTemp2 = (System.Collections.Hashtable)RuntimeServices.Coerce(tempHash[(object)RuntimeServices.op_Addition((object)randomNumber, string.Empty)], typeof(System.Collections.Hashtable));
			UnityEngine.PlayerPrefs.SetString("challengeToDo", (string)RuntimeServices.Coerce(hashTemp2[(object)"codeName"], typeof(string)));
			UnityEngine.MonoBehaviour.print(hashTemp2[(object)"codeName"]);
			return hashTemp2;
		}
		// When every challenge of that level is done, null is returned and nothing is saved.
		return null;
	}

	/// <summary>
	/// Clears and rebuilds the mission tables, then restores activeMission from PlayerPrefs. The
	/// one-frame wait means activeMission is unset until the coroutine resumes, so selectMission,
	/// getMission and the progress methods need to run after that.
	/// </summary>
	public virtual System.Collections.IEnumerator getAllMissions()
	{
		hashMission.Clear();
		hashMissionId.Clear();
		yield return (object)new UnityEngine.WaitForEndOfFrame();
		XMLNode node = parser.Parse(achievementData);
		string nbStr = node.GetValue("missions>0>@nb");
		int nb = UnityScript.Lang.UnityBuiltins.parseInt(nbStr);
		missiontList_length = nb;
		for (int i = 0; i < nb; i++)
		{
			System.Collections.Hashtable tempHash = new System.Collections.Hashtable();
			string codename = node.GetValue(RuntimeServices.op_Addition(RuntimeServices.op_Addition("missions>0>item>", i), ">@codename"));
			string credit = node.GetValue(RuntimeServices.op_Addition(RuntimeServices.op_Addition("missions>0>item>", i), ">@credit"));
			string propertyValue = node.GetValue(RuntimeServices.op_Addition(RuntimeServices.op_Addition("missions>0>item>", i), ">@property_value"));
			object texteBrut = locaManager.getTextLocalized(node.GetValue(RuntimeServices.op_Addition(RuntimeServices.op_Addition("missions>0>item>", i), ">_text")));
			string texte = (texteBrut as string) ?? ((string)RuntimeServices.Coerce(texteBrut, typeof(string)));
			int property = UnityScript.Lang.UnityBuiltins.parseInt(propertyValue);
			tempHash.Add((object)"codeName", (object)codename);
			tempHash.Add((object)"credit", (object)UnityScript.Lang.UnityBuiltins.parseInt(credit));
			tempHash.Add((object)"propertyValue", (object)property);
			tempHash.Add((object)"texte", (object)texte);
			// A mission is done when its stored counter has reached its property_value target.
			if (UnityEngine.PlayerPrefs.GetInt(codename) >= property)
			{
				tempHash.Add((object)"done", (object)true);
			}
			else
			{
				tempHash.Add((object)"done", (object)false);
			}
			hashMission.Add((object)codename, (object)tempHash);
			hashMissionId.Add((object)RuntimeServices.op_Addition(string.Empty, i), (object)tempHash);
		}
		string strActiveMission = UnityEngine.PlayerPrefs.GetString("activeMission");
		// An empty saved string splits into one empty element. Only the first element is tested,
		// and one shorter than three characters is removed; for example "" becomes an empty list.
		activeMission = (UnityScript.Lang.Array)(System.Array)strActiveMission.Split(',');
		string mission0 = (string)(RuntimeServices.Coerce(activeMission[0], typeof(string)) as string);
		if (mission0.Length < 3)
		{
			activeMission.Shift();
		}
	}

	/// <summary>
	/// Drops finished missions from activeMission, then tops the list up to three from the missions
	/// in XML order, skipping finished ones and ones already listed. For example, with active
	/// ["a","b"] where "b" is finished, nb2 is 2, and the first two unfinished missions other than
	/// "a" are added. The result is saved and missionSystem is told setMission(false).
	/// </summary>
	public virtual void selectMission()
	{
		UnityScript.Lang.Array tempArray = new UnityScript.Lang.Array();
		for (int j = 0; j < activeMission.length; j++)
		{
			int value = UnityEngine.PlayerPrefs.GetInt((string)(RuntimeServices.Coerce(activeMission[j], typeof(string)) as string));
			int val2 = RuntimeServices.UnboxInt32(((System.Collections.Hashtable)RuntimeServices.Coerce(hashMission[(object)activeMission[j]], typeof(System.Collections.Hashtable)))[(object)"propertyValue"]);
			if (value >= val2)
			{
				continue;
			}
			tempArray.Push(activeMission[j]);
		}
		activeMission = tempArray;
		int nb = hashMission.Count;
		int nb2 = 3 - activeMission.length;
		if (nb2 > 0)
		{
			int add = 0;
			for (int i = 0; i < nb; i++)
			{
				System.Collections.Hashtable myHash = (System.Collections.Hashtable)RuntimeServices.Coerce(hashMissionId[(object)RuntimeServices.op_Addition((object)i, string.Empty)], typeof(System.Collections.Hashtable));
				string codeName = (string)(RuntimeServices.Coerce(myHash[(object)"codeName"], typeof(string)) as string);
				int val = RuntimeServices.UnboxInt32(myHash[(object)"propertyValue"]);
				if (UnityEngine.PlayerPrefs.GetInt(codeName) >= val)
				{
					continue;
				}
				bool alreadyExist = false;
				for (int k = 0; k < activeMission.length; k++)
				{
					if (RuntimeServices.EqualityOperator((object)codeName, (object)activeMission[k]))
					{
						alreadyExist = true;
					}
				}
				if (!alreadyExist)
				{
					activeMission.Push(codeName);
					add++;
				}
				// Stops as soon as enough missions are added; if too few unfinished missions
				// remain, the list ends up shorter than three.
				if (add == nb2)
				{
					break;
				}
			}
		}
		UnityEngine.PlayerPrefs.SetString("activeMission", activeMission.Join(","));
		UnityEngine.GameObject myMission = UnityEngine.GameObject.Find("missionSystem");
		myMission.SendMessage("setMission", (object)false);
	}

	/// <summary>
	/// Returns the active mission entries under keys "mission0", "mission1"... in activeMission
	/// order.
	/// </summary>
	public virtual System.Collections.Hashtable getMission()
	{
		System.Collections.Hashtable tempHash = new System.Collections.Hashtable();
		for (int i = 0; i < activeMission.length; i++)
		{
			tempHash.Add((object)RuntimeServices.op_Addition("mission", i), hashMission[(object)activeMission[i]]);
		}
		return tempHash;
	}

	/// <summary>
	/// Returns a copy, so callers can change it without changing activeMission.
	/// </summary>
	public virtual UnityScript.Lang.Array getMissionCodename()
	{
		UnityScript.Lang.Array tempAr = new UnityScript.Lang.Array();
		for (int i = 0; i < activeMission.length; i++)
		{
			tempAr.Push(activeMission[i]);
		}
		return tempAr;
	}

	/// <summary>
	/// Reads the achievements section into both achievement tables and sets the popup caption and
	/// txtCollecter. Entries have no done flag; unlock state lives only in PlayerPrefs under the
	/// codename.
	/// </summary>
	public virtual void getAllList()
	{
		XMLNode allAchievement = parser.Parse(achievementData);
		string nbStr = allAchievement.GetValue("achievements>0>@nb");
		txtPopupAchievement = (string)(RuntimeServices.Coerce(locaManager.getTextLocalized(allAchievement.GetValue("achievements>0>@txtPopupAchievementIG")), typeof(string)) as string);
		txtCollecter = (string)(RuntimeServices.Coerce(locaManager.getTextLocalized(allAchievement.GetValue("achievements>0>@txtCollecter")), typeof(string)) as string);
		int nb = UnityScript.Lang.UnityBuiltins.parseInt(nbStr);
		achievementList_length = nb;
		for (int i = 0; i < nb; i++)
		{
			System.Collections.Hashtable tempHash = new System.Collections.Hashtable();
			string codename = allAchievement.GetValue(RuntimeServices.op_Addition(RuntimeServices.op_Addition("achievements>0>item>", i), ">@codename"));
			string isDiamond = allAchievement.GetValue(RuntimeServices.op_Addition(RuntimeServices.op_Addition("achievements>0>item>", i), ">@diamond"));
			// Localized names and texts go through textSplitter, so '|' in the source text becomes
			// a line break.
			string nameTemp = textSplitter((string)(RuntimeServices.Coerce(locaManager.getTextLocalized(allAchievement.GetValue(RuntimeServices.op_Addition(RuntimeServices.op_Addition("achievements>0>item>", i), ">@name"))), typeof(string)) as string));
			string credit = allAchievement.GetValue(RuntimeServices.op_Addition(RuntimeServices.op_Addition("achievements>0>item>", i), ">@credit"));
			string propertyValue = allAchievement.GetValue(RuntimeServices.op_Addition(RuntimeServices.op_Addition("achievements>0>item>", i), ">@property_value"));
			string texte = textSplitter((string)(RuntimeServices.Coerce(locaManager.getTextLocalized(allAchievement.GetValue(RuntimeServices.op_Addition(RuntimeServices.op_Addition("achievements>0>item>", i), ">_text"))), typeof(string)) as string));
			string perkID = allAchievement.GetValue(RuntimeServices.op_Addition(RuntimeServices.op_Addition("achievements>0>item>", i), ">@perkID"));
			string google_id = allAchievement.GetValue(RuntimeServices.op_Addition(RuntimeServices.op_Addition("achievements>0>item>", i), ">@google_id"));
			tempHash.Add((object)"codeName", (object)codename);
			tempHash.Add((object)"name", (object)nameTemp);
			tempHash.Add((object)"credit", (object)UnityScript.Lang.UnityBuiltins.parseInt(credit));
			tempHash.Add((object)"propertyValue", (object)UnityScript.Lang.UnityBuiltins.parseInt(propertyValue));
			// The diamond attribute is stored as its raw string, while credit and propertyValue
			// are parsed to int.
			tempHash.Add((object)"diamond", (object)isDiamond);
			tempHash.Add((object)"texte", (object)texte);
			tempHash.Add((object)"perkID", (object)perkID);
			tempHash.Add((object)"google_id", (object)google_id);
			hashAchievement.Add((object)codename, (object)tempHash);
			hashAchievementId.Add((object)RuntimeServices.op_Addition(string.Empty, i), (object)tempHash);
		}
	}

	/// <summary>
	/// Counts achievements whose PlayerPrefs value is exactly 1, the value setAchievement writes;
	/// values 0 or 2 and above are not counted. The result is capped at 99, so 120 such entries
	/// still return 99.
	/// </summary>
	public virtual int checkUnclaimAchievement()
	{
		int nbDone = 0;
		for (int i = 0; i < hashAchievementId.Count; i++)
		{
			System.Collections.Hashtable tempHash = (System.Collections.Hashtable)RuntimeServices.Coerce(hashAchievementId[(object)RuntimeServices.op_Addition(string.Empty, i)], typeof(System.Collections.Hashtable));
			if (UnityEngine.PlayerPrefs.GetInt((string)(RuntimeServices.Coerce(tempHash[(object)"codeName"], typeof(string)) as string)) == 1)
			{
				nbDone++;
			}
		}
		if (nbDone > 99)
		{
			nbDone = 99;
		}
		return nbDone;
	}

	/// <summary>
	/// Advances an active mission's counter by one; calls for missions not in activeMission do
	/// nothing. With target 5, a stored 4 becomes 5 and missionSystem is told setMission(true), and
	/// the finish sound is not played in that call.
	/// </summary>
	public virtual void setMissionProgress(string type)
	{
		bool exist = false;
		for (int i = 0; i < activeMission.length; i++)
		{
			if (RuntimeServices.EqualityOperator((object)type, (object)activeMission[i]))
			{
				exist = true;
			}
		}
		if (exist)
		{
			System.Collections.Hashtable myHash = (System.Collections.Hashtable)RuntimeServices.Coerce(hashMission[(object)type], typeof(System.Collections.Hashtable));
			int value = RuntimeServices.UnboxInt32(myHash[(object)"propertyValue"]);
			int actual = UnityEngine.PlayerPrefs.GetInt(type);
			UnityEngine.GameObject myMission = UnityEngine.GameObject.Find("missionSystem");
			if (actual < value)
			{
				actual++;
				UnityEngine.PlayerPrefs.SetInt(type, actual);
				myMission.SendMessage("setMission", (object)true);
			}
			else
			{
				// Reaching this branch means the stored value is at or above the target, so the
				// sound plays only when it is above. Then the value is clamped to the target, for
				// example 7 with target 5 plays the sound and stores 5.
				if (UnityEngine.PlayerPrefs.GetInt(type) != value)
				{
					((UnityEngine.Component)this).GetComponent<UnityEngine.AudioSource>().PlayOneShot(soundMissionDone);
				}
				UnityEngine.PlayerPrefs.SetInt(type, value);
				myMission.SendMessage("setMission", (object)true);
			}
		}
	}

	/// <summary>
	/// Like setMissionProgress, but adds ar[1] instead of one, with ar[0] as the mission codename.
	/// The sum can pass the target: with target 10, a stored 8 plus 5 is saved as 13, and the next
	/// call plays the sound and clamps it to 10.
	/// </summary>
	public virtual void setMissionProgress2(UnityScript.Lang.Array ar)
	{
		bool exist = false;
		string type = (string)(RuntimeServices.Coerce(ar[0], typeof(string)) as string);
		int propertyValue = RuntimeServices.UnboxInt32(ar[1]);
		for (int i = 0; i < activeMission.length; i++)
		{
			if (RuntimeServices.EqualityOperator((object)type, (object)activeMission[i]))
			{
				exist = true;
			}
		}
		if (exist)
		{
			System.Collections.Hashtable myHash = (System.Collections.Hashtable)RuntimeServices.Coerce(hashMission[(object)type], typeof(System.Collections.Hashtable));
			int value = RuntimeServices.UnboxInt32(myHash[(object)"propertyValue"]);
			int actual = UnityEngine.PlayerPrefs.GetInt(type);
			UnityEngine.GameObject myMission = UnityEngine.GameObject.Find("missionSystem");
			if (actual < value)
			{
				actual += propertyValue;
				UnityEngine.PlayerPrefs.SetInt(type, actual);
				myMission.SendMessage("setMission", (object)true);
			}
			else
			{
				if (UnityEngine.PlayerPrefs.GetInt(type) != value)
				{
					((UnityEngine.Component)this).GetComponent<UnityEngine.AudioSource>().PlayOneShot(soundMissionDone);
				}
				UnityEngine.PlayerPrefs.SetInt(type, value);
				myMission.SendMessage("setMission", (object)true);
			}
		}
	}

	/// <summary>
	/// Unlocks one achievement and shows its popup, or queues it while another popup is showing.
	/// When the equipmentRent PlayerPrefs value is 1, the requested type is neither unlocked nor
	/// queued, and only the waiting queue is advanced.
	/// </summary>
	public virtual System.Collections.IEnumerator setAchievement(string type)
	{
		if (UnityEngine.PlayerPrefs.GetInt("equipmentRent") == 1)
		{
			if (!inAction)
			{
				awaitList();
			}
			yield break;
		}
		if (UnityEngine.PlayerPrefs.GetInt(type) < 1)
		{
			if (!inAction)
			{
				// inAction is set before the first yield, so requests arriving during the popup's
				// roughly three seconds go to the queue.
				inAction = true;
				// Writing 1 first makes any later request for the same codename take the
				// already-unlocked branch.
				UnityEngine.PlayerPrefs.SetInt(type, 1);
				System.Collections.Hashtable myHash = (System.Collections.Hashtable)RuntimeServices.Coerce(hashAchievement[(object)type], typeof(System.Collections.Hashtable));
				string name = (string)(RuntimeServices.Coerce(myHash[(object)"name"], typeof(string)) as string);
				string google_id = (string)(RuntimeServices.Coerce(myHash[(object)"google_id"], typeof(string)) as string);
				((UnityEngine.Component)this).GetComponent<UnityEngine.AudioSource>().PlayOneShot(soundAchievementDone);
				nbAchievementDone++;
				// The popup starts off screen at x -0.5 and slides to x 0 further down.
				popupAchievement = (UnityEngine.GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)achievementBloc, new UnityEngine.Vector3(-0.5f, 0.16f, 0f), UnityEngine.Quaternion.identity);
				((UnityEngine.Object)popupAchievement).name = "popupAchievement";
				System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator((object)popupAchievement.transform);
				while (enumerator.MoveNext())
				{
					object obj = enumerator.Current;
					UnityEngine.Transform t = (UnityEngine.Transform)(RuntimeServices.Coerce(obj, typeof(UnityEngine.Transform)) as UnityEngine.Transform);
					// The popup's title child gets the achievement name and its txt child the
					// shared caption; the bkgPerk child is removed.
					if (((UnityEngine.Object)t).name == "title")
					{
						((UnityEngine.Component)t).GetComponent<UnityEngine.GUIText>().text = name;
						UnityScript.Lang.UnityRuntimeServices.Update(enumerator, (object)t);
					}
					else if (((UnityEngine.Object)t).name == "txt")
					{
						((UnityEngine.Component)t).GetComponent<UnityEngine.GUIText>().text = txtPopupAchievement;
						UnityScript.Lang.UnityRuntimeServices.Update(enumerator, (object)t);
					}
					else if (((UnityEngine.Object)t).name == "bkgPerk")
					{
						UnityEngine.Object.Destroy((UnityEngine.Object)((UnityEngine.Component)t).gameObject);
						UnityScript.Lang.UnityRuntimeServices.Update(enumerator, (object)t);
					}
				}
				// Reports the achievement to the googlePlay object at progress 100 only while
				// signed in there; otherwise nothing is reported.
				if (GP.authenticated)
				{
					System.Collections.Hashtable tHash = new System.Collections.Hashtable();
					tHash.Add((object)"id", (object)google_id);
					tHash.Add((object)"progress", (object)100);
					UnityEngine.GameObject.Find("googlePlay").SendMessage("ReportProgressGoogle", (object)tHash);
				}
				// Analytics events fire only when the running total hits exactly 1, 5, 10, 20, 30
				// or 40.
				if (nbAchievementDone == 1)
				{
					UnityEngine.GameObject.Find("unityAnalytics").SendMessage("customEvent", (object)"1_achievement_done");
				}
				else if (nbAchievementDone == 5)
				{
					UnityEngine.GameObject.Find("unityAnalytics").SendMessage("customEvent", (object)"5_achievement_done");
				}
				else if (nbAchievementDone == 10)
				{
					UnityEngine.GameObject.Find("unityAnalytics").SendMessage("customEvent", (object)"10_achievement_done");
				}
				else if (nbAchievementDone == 20)
				{
					UnityEngine.GameObject.Find("unityAnalytics").SendMessage("customEvent", (object)"20_achievement_done");
				}
				else if (nbAchievementDone == 30)
				{
					UnityEngine.GameObject.Find("unityAnalytics").SendMessage("customEvent", (object)"30_achievement_done");
				}
				else if (nbAchievementDone == 40)
				{
					UnityEngine.GameObject.Find("unityAnalytics").SendMessage("customEvent", (object)"40_achievement_done");
				}
				if (type == "destruction1")
				{
					UnityEngine.GameObject.Find("unityAnalytics").SendMessage("customEvent", (object)"element_1_destroyed");
				}
				else if (type == "destruction2")
				{
					UnityEngine.GameObject.Find("unityAnalytics").SendMessage("customEvent", (object)"element_2_destroyed");
				}
				else if (type == "destruction3")
				{
					UnityEngine.GameObject.Find("unityAnalytics").SendMessage("customEvent", (object)"element_3_destroyed");
				}
				else if (type == "destruction4")
				{
					UnityEngine.GameObject.Find("unityAnalytics").SendMessage("customEvent", (object)"element_4_destroyed");
				}
				else if (type == "destruction5")
				{
					UnityEngine.GameObject.Find("unityAnalytics").SendMessage("customEvent", (object)"element_5_destroyed");
				}
				UnityEngine.PlayerPrefs.SetInt("nbAchievementDone", nbAchievementDone);
				// Slide in over 0.2 s, stay 2.5 s, slide out to x -0.6 over 0.2 s, then wait 0.3 s
				// so the slide-out finishes before the object is destroyed.
				iTween.MoveTo(popupAchievement, iTween.Hash(new object[6] { "x", 0, "easeType", "easeOutSine", "time", 0.2f }));
				yield return (object)new UnityEngine.WaitForSeconds(2.5f);
				iTween.MoveTo(popupAchievement, iTween.Hash(new object[6] { "x", -0.6f, "easeType", "linear", "time", 0.2f }));
				yield return (object)new UnityEngine.WaitForSeconds(0.3f);
				inAction = false;
				UnityEngine.Object.Destroy((UnityEngine.Object)popupAchievement);
				// Starts the next queued unlock, if any, which chains the queue one popup at a
				// time.
				awaitList();
			}
			else
			{
				arAchievementAwaiting.Push((object)type);
			}
		}
		else if (!inAction)
		{
			awaitList();
		}
	}

	/// <summary>
	/// Starts setAchievement for the oldest queued codename. If that one is already unlocked,
	/// setAchievement calls back here at once, so duplicate queue entries are skipped without a
	/// popup.
	/// </summary>
	public virtual void awaitList()
	{
		if (arAchievementAwaiting.length > 0)
		{
			this.StartCoroutine(setAchievement((string)(RuntimeServices.Coerce(arAchievementAwaiting.Shift(), typeof(string)) as string)));
		}
	}

	public virtual int getAchievementList_length()
	{
		return achievementList_length;
	}

	/// <summary>
	/// Returns the position-keyed table, not the codename-keyed one.
	/// </summary>
	public virtual System.Collections.Hashtable getHashAchievement()
	{
		return hashAchievementId;
	}

	public virtual System.Collections.Hashtable getHashMission()
	{
		return hashMissionId;
	}

	/// <summary>
	/// Splits on '|' and joins the pieces with newlines; "Fly|High" becomes "Fly\nHigh". Text
	/// without '|' is returned unchanged.
	/// </summary>
	public virtual string textSplitter(string t)
	{
		UnityScript.Lang.Array strSplit = (UnityScript.Lang.Array)(System.Array)t.Split('|');
		string tempStr = null;
		if (strSplit.length > 1)
		{
			for (int i = 0; i < strSplit.length; i++)
			{
				string subStr = (string)(RuntimeServices.Coerce(strSplit[i], typeof(string)) as string);
				tempStr = ((i <= 0) ? RuntimeServices.op_Addition(tempStr, subStr) : RuntimeServices.op_Addition(tempStr, RuntimeServices.op_Addition("\n", subStr)));
			}
			return tempStr;
		}
		return t;
	}
}
