/*
 * Drives a snow particle emitter around the sprite. isFlying sends existing flakes left, shrinks
 * new ones and turns on the following behaviour. LateUpdate then keeps the emitter's local
 * velocity at twice the sprite's velocity, reversed.
 */
using UnityEngine;

[System.Serializable]
public class snow : MonoBehaviour {
	
	public GameObject sprite;
	
	private bool init;
	
	public virtual void isFlying( bool b ) {
		
		// Emission is paused while the particle array and size range are changed, then turned back
		// on.
		this.GetComponent<ParticleEmitter>().emit = false;
		
		Particle[] p = this.GetComponent<ParticleEmitter>().particles;
		for (int i = 0; i < p.Length; i++){
			Vector3 v = p[i].velocity;
			v.x = -20;
			p[i].velocity = v;
		}
		this.GetComponent<ParticleEmitter>().particles = p;
		this.GetComponent<ParticleEmitter>().minSize = 0.2f;
    	this.GetComponent<ParticleEmitter>().maxSize = 0.4f;
		this.GetComponent<ParticleEmitter>().emit = true;
		
		this.init = true;
	}
	
	public virtual void LateUpdate() {
		
		if( this.init ) {
		
			// A sprite moving at (5, -3) gives local velocity (-10, 6), so flakes stream against
			// its motion.
			float vx = sprite.GetComponent<Rigidbody>().velocity.x*2;
			float mvx = -vx;
			Vector3 localVel = this.GetComponent<ParticleEmitter>().localVelocity;
			localVel.x = mvx;
			this.GetComponent<ParticleEmitter>().localVelocity = localVel;
			
			float vy = -(sprite.GetComponent<Rigidbody>().velocity.y*2);
			localVel = this.GetComponent<ParticleEmitter>().localVelocity;
			localVel.y = vy;
			this.GetComponent<ParticleEmitter>().localVelocity = localVel;
		}
	}
}
