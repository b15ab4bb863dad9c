/*
 * Shows an animated speed overlay that follows the sprite. While play is set, it cycles textures.
 * While the sprite flies, it points the parent along the sprite's motion. effect fades the overlay
 * in or out.
 */
using UnityEngine;

[System.Serializable]
public class speedEffect : MonoBehaviour {
	
	public Texture2D[] listImage;
	public int fps = 10;
	public int totalCells;
	public bool play;
	public Transform parentObject;
	
	private float oldTime;
	
	private GameObject sprite;
	private SpriteScript scSprite;
	
	private GameObject velocityPoint;
	
	public virtual void Start() {
		// Look target that is moved in front of the sprite on each flying frame.
		this.velocityPoint = new GameObject();
		this.velocityPoint.name = "velocityPoint";
		
		// Starts fully transparent; effect fades it in later.
		int a = 0;
		Color col = this.GetComponent<Renderer>().material.color;
		col.a = a;
		this.GetComponent<Renderer>().material.color = col;
		
		this.sprite = GameObject.Find("Sprite");
		this.scSprite = (SpriteScript)sprite.GetComponent(typeof(SpriteScript));
	}
	
	public virtual void LateUpdate() {
		
		if( this.play ) {
			// At fps 10 and time 2.35 s the frame is 23, and with 8 cells 23 % 8 = 7; totalCells
			// must be between 1 and listImage.Length.
			int index = (int)(Time.time * this.fps);
			index = index % this.totalCells;
			Texture2D tex = listImage[ index ];
			this.GetComponent<Renderer>().material.mainTexture = tex;
		}
		
		float x = this.sprite.transform.position.x;
		Vector3 parentPos = this.parentObject.position;
		parentPos.x = x;
		this.parentObject.position = parentPos;
		float y = this.sprite.transform.position.y;
		parentPos = this.parentObject.position;
		parentPos.y = y;
		this.parentObject.position = parentPos;
		
		if( this.scSprite.fly ) {
			Vector3 velocity = sprite.transform.InverseTransformDirection( sprite.GetComponent<Rigidbody>().velocity );
			Vector3 localVel = sprite.GetComponent<Rigidbody>().GetPointVelocity( velocity );
			
			int z3 = 0;
			Vector3 pointPos = this.velocityPoint.transform.position;
			pointPos.z = z3;
			this.velocityPoint.transform.position = pointPos;
			// The target sits on z = 0 at the sprite's position plus localVel.
			float x2 = sprite.transform.position.x + localVel.x;
			pointPos = this.velocityPoint.transform.position;
			pointPos.x = x2;
			this.velocityPoint.transform.position = pointPos;
			float y2 = sprite.transform.position.y + localVel.y;
			pointPos = this.velocityPoint.transform.position;
			pointPos.y = y2;
			this.velocityPoint.transform.position = pointPos;
			
			this.parentObject.LookAt( this.velocityPoint.transform );
			
			// After LookAt, yaw is forced to 90 when the target lies at larger x, otherwise 270.
			if(! (this.parentObject.position.x >= this.velocityPoint.transform.position.x) ) {
				int ys = 90;
				Vector3 angles = this.parentObject.eulerAngles;
				angles.y = ys;
				this.parentObject.eulerAngles = angles;
			} else {
				int yg = 270;
				Vector3 angles = this.parentObject.eulerAngles;
				angles.y = yg;
				this.parentObject.eulerAngles = angles;
			}
		}
	}
	
	public virtual void effect( bool b ) {
		// Acts only when the state changes, so repeated calls don't restart the 0.3 s fade.
		if( b && !this.play ) {
			this.play = true;
			iTween.Stop(this.gameObject);
			iTween.FadeTo(this.gameObject, iTween.Hash("alpha",0.5f,"easeType","linear","time",0.3f));
		} else
		if( !b && this.play ) {
			iTween.Stop(this.gameObject);
			iTween.FadeTo(this.gameObject, iTween.Hash("alpha",0f,"easeType","linear","time",0.3f));
			this.play = false;
		}
	}
}
