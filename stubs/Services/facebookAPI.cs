// Stand-in for facebookAPI, the Facebook sign-in plugin on the FACEBOOK prefab: the player is never signed in,
// so nothing is fetched or posted; every request is logged as refused.
using System.Collections;
using UnityEngine;

public class facebookAPI : MonoBehaviour
{
	/// <summary>Friends' pictures and scores (by index as text): empty, as no one is signed in.</summary>
	public readonly UnityScript.Lang.Array arrayPictureFacebook = new UnityScript.Lang.Array();
	public readonly Hashtable listPublicFacebook = new Hashtable();
	public string idFacebook = string.Empty;

	public bool logged { get { return false; } }

	// The boot instantiates the prefab without naming it; the game finds it as "FACEBOOK".
	public virtual void Awake()
	{
		gameObject.name = "FACEBOOK";
		DontDestroyOnLoad(gameObject);
	}

	public virtual bool checkConnected() { return false; }
	public virtual string getToken() { return string.Empty; }

	public virtual void connectFacebook(GameObject caller) { Debug.Log("Facebook: sign-in failed (not signed in)"); }
	public virtual void connexion() { Debug.Log("Facebook: sign-in failed (not signed in)"); }
	public virtual void launchFacebook(bool b) { Debug.Log("Facebook: not signed in, no friends' scores to show"); }
	public virtual void launchFacebookEnd(bool b) { Debug.Log("Facebook: not signed in, no friends' scores to show"); }
	public virtual void getScore() { Debug.Log("Facebook: not signed in, no scores fetched"); }
	public virtual void postScoreFacebook(int score) { Debug.Log("Facebook: not signed in, score " + score + " not posted"); }
	public virtual void closeFacebook() { Debug.Log("Facebook: closed"); }
	public virtual void inviteLink(GameObject button) { Debug.Log("Facebook: not signed in, no invitation sent"); }
	public virtual void buttonAnimation(GameObject button) { Debug.Log("Facebook: not signed in"); }
}
