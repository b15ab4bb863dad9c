using UnityEngine;

// The speed lines fx1..fx3 under SmoothFollow's speedFX: SmoothFollow.updateAlpha sends "fade" with the alpha
// to show; their script is not among the decompiled sources.
[System.Serializable]
public class speedLine : MonoBehaviour {
	public virtual void fade(float a) {
		Color col = GetComponent<Renderer>().material.color;
		col.a = a;
		GetComponent<Renderer>().material.color = col;
	}
}
