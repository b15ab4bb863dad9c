// Stand-in for the Google Play Games plugin on the "googlePlay" object (beside the game's googlePlayInfo):
// sign-in fails, so nothing is reported or shown; each request is recorded and logged.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class googlePlayServices : MonoBehaviour
{
	/// <summary>What the game asked for, in order ("ReportScoreGoogle LEADERBOARD_ID 1200", ...).</summary>
	public readonly List<string> requests = new List<string>();

	public virtual void Awake() { DontDestroyOnLoad(gameObject); }

	public virtual void Start()
	{
		Debug.Log("Google Play: sign-in failed (not signed in)");
		gameObject.SendMessage("setLogged", false, SendMessageOptions.DontRequireReceiver);
	}

	public virtual void ReportProgressGoogle(Hashtable h) { Refuse("ReportProgressGoogle " + h["id"] + " " + h["progress"]); }
	public virtual void ReportScoreGoogle(Hashtable h) { Refuse("ReportScoreGoogle " + h["id"] + " " + h["score"]); }
	public virtual void showAchievementGoogle() { Refuse("showAchievementGoogle"); }
	public virtual void showLeaderboardGoogle(string leaderboardId) { Refuse("showLeaderboardGoogle " + leaderboardId); }

	private void Refuse(string request)
	{
		requests.Add(request);
		Debug.Log("Google Play: not signed in, " + request + " not done");
	}
}
