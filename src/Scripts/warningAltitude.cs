using UnityEngine;

// The low-altitude warning of the run (SpriteScript sends "launch" below 20 m and "stop" above it):
// its script is not among the decompiled sources; it blinks while shown and hides itself when stopped.
[System.Serializable]
public class warningAltitude : MonoBehaviour {
	public virtual void launch() {
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 0.2f, "easeType", "linear", "loopType", "pingPong", "time", 0.3f));
	}

	public virtual void stop() {
		iTween.Stop(gameObject);
		gameObject.SetActiveRecursively(false);
	}
}
