/*
 * Scrolls a cloud left by a random base speed of 0.1 to 0.2 plus Sprite's x velocity divided by
 * 70, and destroys it once x leaves the range -25 to 45.
 */
using UnityEngine;
using UnityScript.Lang;
using System;
using Boo.Lang;
#pragma warning disable 0168
#pragma warning disable 0219
#pragma warning disable 0414
#pragma warning disable 0649
[System.Serializable]
public class cloudMover : MonoBehaviour {
	private GameObject sprite;
	private float speedBase;
	public virtual void  Awake (){
		sprite = GameObject.Find("Sprite");
		speedBase = UnityEngine.Random.Range(0.1f,0.2f);
	}

	public virtual void  Update (  ){
		if (Time.timeScale > 0) {
			// The step is applied per frame and is not scaled by deltaTime. Velocity 35 with base
			// 0.15 moves the cloud 0.65 units each frame.
			transform.Translate((-Vector3.right * ((sprite.GetComponent<Rigidbody>().velocity.x/70) + speedBase)));
			if (transform.position.x < -25 || transform.position.x > 45) {
				Destroy(gameObject);
			}
		}
	}

	public virtual void Main (){
	}

}
