// Stand-in for the Fyber ads plugin on the "fyberPlugin" object: no ad and no video is ever available.
// haveVideo/haveVideoForMap answer videoAvalaible(false) to the caller; showVideo answers videoFailed to the last caller.
using UnityEngine;

public class fyberPlugin : MonoBehaviour
{
	private GameObject lastCaller;

	public virtual void Awake() { DontDestroyOnLoad(gameObject); }

	public virtual void getAds() { Debug.Log("Fyber: no ad to load"); }
	public virtual void getVideo() { Debug.Log("Fyber: no video to load"); }
	public virtual void showAds() { Debug.Log("Fyber: no ad to show"); }

	public virtual void haveVideo(GameObject caller) { Answer(caller); }
	public virtual void haveVideoForMap(GameObject caller) { Answer(caller); }

	public virtual void showVideo()
	{
		Debug.Log("Fyber: no video to show");
		if (lastCaller != null) lastCaller.SendMessage("videoFailed", SendMessageOptions.DontRequireReceiver);
	}

	private void Answer(GameObject caller)
	{
		lastCaller = caller;
		Debug.Log("Fyber: no video available");
		if (caller != null) caller.SendMessage("videoAvalaible", false, SendMessageOptions.DontRequireReceiver);
	}
}
