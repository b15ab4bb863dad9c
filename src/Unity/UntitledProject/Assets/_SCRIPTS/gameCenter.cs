/*
 * Keeps the game-service sign-in state on an object that is not destroyed when a new scene loads.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class gameCenter : UnityEngine.MonoBehaviour
{
	public bool authenticated;

	public string myAlias;

	public void Awake()
	{
		// Because the object persists, the authenticated flag and alias last for the whole
		// session.
		UnityEngine.Object.DontDestroyOnLoad((UnityEngine.Object)((UnityEngine.Component)this).gameObject);
	}

	public void Start()
	{
	}

	public virtual void connectToGameService()
	{
	}

	/// <summary>
	/// Only the first successful report sets authenticated. Once it is true, later calls are
	/// ignored and log nothing, whatever they report.
	/// </summary>
	public virtual void gameCenterAuthenticated(bool success)
	{
		if (!this.authenticated)
		{
			if (success)
			{
				UnityEngine.Debug.Log((object)"GAMECENTER Authenticated");
				this.authenticated = true;
			}
			else
			{
				UnityEngine.Debug.Log((object)"GAMECENTER Failed to authenticate");
			}
		}
	}

	public virtual void ReportProgress(string achievementId, double progress)
	{
	}

	public virtual void ReportScore(string leaderboardId, int score)
	{
	}

	public virtual void showLeaderboard()
	{
	}

	public virtual void showAchievement()
	{
	}
}
