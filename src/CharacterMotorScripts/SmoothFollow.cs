/*
 * Follows a Rigidbody target in each LateUpdate, either side-on with eased offsets or from a fixed
 * point along -x. It also fades a speed effect in above a velocity threshold and out below it. The
 * enabled and isFlying methods switch following and zoom on or off, and iTween calls updateAlpha
 * with each fade value, which forwards it to three effect objects.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SmoothFollow : MonoBehaviour {

	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	public bool enable;
	public bool thirdPerson;
	private bool fly;
	public float Xdecalage = 2;
	public float Ydecalage = 0.5f;
	public GameObject speedFX, fx1, fx2, fx3;
	private bool fxVisible;
	private GameObject velocityPoint;
	public GameObject overSpeedEffect;
	
	public virtual void Awake () {
		// Starts the three effect objects fully transparent before any frame runs.
		updateAlpha(0);
		velocityPoint = new GameObject();
		velocityPoint.name = "velocityPointTrail";
	}
	
	public virtual void Start () {
		speedFX.SetActive(false);
	}
	
	public virtual void enabled(bool b){
		enable = b;
	}
	
	public virtual void zoomCamera (){
		Xdecalage = Mathf.Lerp(Xdecalage,0,3 * Time.deltaTime);
		
		// Ydecalage eases by a fixed 3% of the gap per call, toward -2 while the target is at or
		// below height 14, else toward 0.
		if(target.position.y <= 14)
			Ydecalage = Mathf.Lerp(Ydecalage,-2,0.03f);	
		else
			Ydecalage = Mathf.Lerp(Ydecalage,0,0.03f);	
		float cora = GetComponent<Camera>().orthographicSize;
		// Orthographic size follows target height divided by 3, clamped to 4.5–6; a target at y =
		// 15 gives 5, at y = 30 gives 6.
		float cor = target.position.y/3;
		
		if(cor > 6)
			cor = 6;
		else if(cor < 4.5f)
		{
			cor = 4.5f;
		}
		cora = Mathf.Lerp(cora,cor,0.9f * (Time.deltaTime));
		GetComponent<Camera>().orthographicSize = cora;
	}
		
	public virtual void isFlying (bool b){
			fly = b;
	}
	
	public virtual void LateUpdate () {
		if (!target || !enable)
			return;
		//Calculating the speed
		float speed = Mathf.Round(target.GetComponent<Rigidbody>().velocity.magnitude * 3);
		float wantedRotationAngle;
		if(thirdPerson)
			wantedRotationAngle = 90;
		else
			wantedRotationAngle = target.eulerAngles.y;
		
		var wantedHeight = target.position.y + height;
		
		var currentRotationAngle = transform.eulerAngles.y;
		var currentHeight = transform.localPosition.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);


		var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
		
		if(fly){zoomCamera();}

		float posx = target.transform.position.x;
		// The speed effect tracks the target's x and y and copies the overSpeedEffect rotation.
		Vector3 fxPos = speedFX.transform.position;
		fxPos.x = posx;
		speedFX.transform.position = fxPos;
		float posy = target.transform.position.y;
		Vector3 pos = speedFX.transform.position;
		pos.y = posy;
		speedFX.transform.position = pos;
		speedFX.transform.eulerAngles = overSpeedEffect.transform.eulerAngles;
		// fxVisible makes each threshold crossing start only one tween rather than one per frame.
		if(speed >= 300 && !fxVisible)
		{
			speedFX.SetActive(true);
			Hashtable ht = new Hashtable();
			ht.Add("from",0);
			ht.Add("to",0.2f);
			ht.Add("time",0.3f);
			ht.Add("onupdate","updateAlpha");
			iTween.ValueTo(this.gameObject,ht);
			
			fxVisible = true;
		}
		else if(speed < 300 && fxVisible)
		{
			Hashtable t = new Hashtable();
			t.Add("from",0.2f);
			t.Add("to",0);
			t.Add("time",0.3f);
			t.Add("onupdate","updateAlpha");
			iTween.ValueTo(this.gameObject,t);
			fxVisible = false;
			// Deactivation waits 0.4 s so the 0.3 s fade-out finishes first.
			StartCoroutine(yieldAndDisable(0.4f));
		}
		// Side view: pitch and yaw are zeroed and the camera sits at the target's x plus
		// Xdecalage.
		if(!thirdPerson){
			Vector3 angles = transform.eulerAngles;
			angles.y = 0;
			transform.eulerAngles = angles;
			angles = transform.eulerAngles;
			angles.x = 0;
			transform.eulerAngles = angles;
		
			Vector3 localPos = transform.localPosition;
			localPos.x = target.position.x + Xdecalage;
			transform.localPosition = localPos;
		
			// Sets the height of the camera following the player
			if(transform.localPosition.y <= 2 && target.position.y < 1000 && target.position.y + Ydecalage <= 2)
			{
				localPos = transform.localPosition;
				localPos.y = 2.001f;
				transform.localPosition = localPos;
			}
			else
			{
				localPos = transform.localPosition;
				localPos.y = target.position.y + Ydecalage;
				transform.localPosition = localPos;
			}
		}
		else
		{
			// Placed 2 above the target and 1.2×distance lower in x (12 units with the default
			// 10), then LookAt replaces the yaw just set.
			transform.localPosition = target.position;
			Vector3 localPos = transform.localPosition;
			localPos.z = target.position.z;
			transform.localPosition = localPos;
			localPos = transform.localPosition;
			localPos.y = target.position.y + 2;
			transform.localPosition = localPos;
			Vector3 angles = transform.eulerAngles;
			angles.y = 90;
			transform.eulerAngles = angles;
			localPos = transform.localPosition;
			localPos.x = target.position.x - distance * 1.2f;
			transform.localPosition = localPos;
			transform.LookAt(target);
		}
	}
	
	 public virtual IEnumerator yieldAndDisable(float t){
		yield return new WaitForSeconds(t);
		speedFX.SetActive(false);
	}
	
	public virtual void updateAlpha(float val){
		var col = new Color(1,1,1,val);
		fx1.SendMessage("fade",col.a);
		fx2.SendMessage("fade",col.a);
		fx3.SendMessage("fade",col.a);
	}
}
