/*
 * Sizes this camera's viewport to a width of the inverse main-camera aspect. forceSize toggles the
 * two other cameras together and lays out all three side by side around horizontal position 0.445.
 */
using UnityEngine;

[System.Serializable]
public class cameraSize : MonoBehaviour{
	private float aspect;
	public Camera otherCamera;
	public Camera fullCamera;
	public float sizeOtherCam;
	public float sizeFullCam;
	public float rHeight = 0.7f;
	public float posX;
	public float posY;
	
	public virtual void Awake()
	{
		aspect = 1/Camera.main.aspect;
		GetComponent<Camera>().rect = new Rect(posX,posY,aspect,rHeight);
	}
	
	public virtual void forceSize()
	{
		if(!otherCamera.enabled)
		{
			fullCamera.enabled = true;
			otherCamera.enabled = true;
		}
		else
		{
			fullCamera.enabled = false;
			otherCamera.enabled = false;
		}
			// Example: a main aspect of 0.5 gives a width of 2 - 0.06 = 1.94, so posX = 0.445 -
			// 0.97 = -0.525.
			aspect = 1/Camera.main.aspect-0.06f;
			
			posX = 0.445f-(aspect/2);
			
			GetComponent<Camera>().rect = new Rect(posX,posY,aspect,rHeight);
			
			otherCamera.rect = new Rect(posX,0,aspect,1);
			// The height rHeight + (1 - rHeight) always comes to 1.
			fullCamera.rect = new Rect(posX,0,aspect*1.5f,rHeight + (1- rHeight));
	}
}
