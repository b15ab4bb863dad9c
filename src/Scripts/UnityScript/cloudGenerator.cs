/*
 * Spawns random cloud prefabs as children of this object while the object named Sprite moves right
 * faster than 5 units per second, checking again every 0.1 to 0.3 s. generateCloud restarts itself
 * through reload and launch, so once isFlying starts it, the loop keeps running. Each further
 * isFlying call adds another loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using System;
using Boo.Lang;
#pragma warning disable 0168
#pragma warning disable 0219
#pragma warning disable 0414
#pragma warning disable 0649
[System.Serializable]
public class cloudGenerator : MonoBehaviour {
	public GameObject[] cloud;
	private GameObject sprite;
	public virtual void Start (){
		sprite = GameObject.Find("Sprite");
	}

	public virtual void  isFlying ( bool b  ){
			StartCoroutine(generateCloud());
	}

	public virtual IEnumerator  generateCloud (){
		if (sprite.GetComponent<Rigidbody>().velocity.x>5) {
			int rand = UnityEngine.Random.Range(0,this.cloud.Length);
			GameObject cloud = (GameObject) Instantiate(this.cloud[rand],new Vector3(1000,1000,20),Quaternion.identity);

			float posY = sprite.transform.position.y;
			// The band center never drops below 30, so the cloud's y stays at 10 or above.
			posY = (posY>=30) ? posY : 30;

			float posX;
			if (sprite.GetComponent<Rigidbody>().velocity.x>0) posX = 40; else posX = -20;
			Vector3 pos = new Vector3(posX, UnityEngine.Random.Range(posY-20,posY+20), UnityEngine.Random.Range(-20,20));
			// Depths strictly between -2 and 2 are pushed out to ±2. For example, 1.3 becomes 2
			// and -0.5 becomes -2.
			pos.z = (pos.z>0 && pos.z<2) ? 2 : (pos.z<0 && pos.z>-2) ? -2 : pos.z;
			cloud.transform.position = pos;
			cloud.transform.parent = transform;
			// Clouds on the negative z side are drawn at 0.8 alpha.
			if (pos.z<0) {
				float a = 0.8f;
				Color c = cloud.GetComponent<Renderer>().material.color = new Color(cloud.GetComponent<Renderer>().material.color.r,cloud.GetComponent<Renderer>().material.color.g,cloud.GetComponent<Renderer>().material.color.b,a);
			}
			cloud.transform.localScale = cloud.transform.localScale * UnityEngine.Random.Range(1,2.5f);
		}
		yield return new WaitForSeconds (UnityEngine.Random.Range(0.1f,0.3f));

		reload();
	}

	public virtual void  reload (){
		launch();
	}

	public virtual void  launch (){
			StartCoroutine(generateCloud());
	}

	public virtual void Main (){
	}

}
