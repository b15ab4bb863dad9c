/*
 * Moves this object vertically toward the object named Sprite, easing posY by 0.2 × deltaTime each
 * step, but only while the sprite is above height 20.
 */
using UnityEngine;

[System.Serializable]
public class soleil : MonoBehaviour {
	
	private GameObject sprite;
	private float posY;
	
	public virtual void Start() {
		this.sprite = GameObject.Find("Sprite");
	}
	
	public virtual void FixedUpdate() {
		if( !(this.sprite.transform.position.y <= 20) ) {
			this.posY = Mathf.Lerp(this.posY, this.sprite.transform.position.y, 0.2f * Time.deltaTime);
			float y = this.posY;
			Vector3 pos = this.transform.position;
			pos.y = y;
			this.transform.position = pos;
		}
	}
}
