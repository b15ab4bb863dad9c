/*
 * Rescales the object to a fixed, vertically flipped size when the camera aspect is under 1.5.
 */
using UnityEngine;

[System.Serializable]
public class videoSizing : MonoBehaviour
{
	private float aspect;
	public Camera cam;
	
	
	
	public virtual void  Awake()
	{
		


		aspect = cam.aspect;
		if (aspect>=1.5f) return;


		transform.localScale = new Vector3(7.9f,-5.9f,1);
		
	}



}
