/*
 * die breaks the snowman: it plays the splash sound, starts the particles, removes the child's
 * collider and swaps in the broken texture.
 */
using UnityEngine;

[System.Serializable]
public class snowman : MonoBehaviour {
	
	public Texture2D brokenImage;
	public GameObject children;
	public ParticleEmitter particle;
	public AudioClip soundSplash;
	
	public virtual void die() {
		GetComponent<AudioSource>().PlayOneShot(soundSplash); 
		particle.emit = true;
		Destroy(children.GetComponent<Collider>());
		children.GetComponent<Renderer>().material.mainTexture = brokenImage;
	}
}
