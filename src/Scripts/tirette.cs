using UnityEngine;

// The jackpot's lever: jackpotScript sends "play" when the player swipes it down; its script is not among the
// decompiled sources. The lever goes down and springs back.
[System.Serializable]
public class tirette : MonoBehaviour {
	public virtual void play() {
		iTween.RotateTo(gameObject, iTween.Hash("x", 60, "easeType", "spring", "loopType", "pingPong", "time", 0.3f));
		Invoke("rest", 0.6f);
	}

	public virtual void rest() {
		iTween.Stop(gameObject);
		transform.localEulerAngles = Vector3.zero;
	}
}
