/*
 * Keeps a looping slide sound on this object's AudioSource and sets its volume each frame from the
 * sprite's speed: horizontal velocity after slidingFX, or SpriteScript speed while on a ramp.
 */
using UnityEngine;

[System.Serializable]
public class sliding : MonoBehaviour {
	
	public Rigidbody sprite;
	public SpriteScript scSprite;
	
	private bool actived;
	private bool inRampe;
	
	public virtual void Start() {
		this.scSprite = (SpriteScript)sprite.GetComponent(typeof(SpriteScript));
		this.GetComponent<AudioSource>().loop = true;
	}
	
	public virtual void slidingRampe( bool b ) {
		this.GetComponent<AudioSource>().volume = 0;
		this.inRampe = b;
		if( b ) this.GetComponent<AudioSource>().Play(); 
		else this.GetComponent<AudioSource>().Stop();
	}
	
	public virtual void slidingFX() {
		this.actived = true;
		this.GetComponent<AudioSource>().Play();
	}
	
	public virtual void stopSlidingFX() {
		this.actived = false;
		this.GetComponent<AudioSource>().Stop();
	}
	
	public virtual void Update() {
		if( this.actived )
			this.GetComponent<AudioSource>().volume = Mathf.Abs(sprite.velocity.x)/20;
		// This check runs after the velocity one, so when both flags are set the ramp volume wins;
		// a speed of 20 gives volume 0.5.
		if( this.inRampe )
			this.GetComponent<AudioSource>().volume = this.scSprite.speed/40;
	}
}
