/*
 * Handles taps on this GUITexture button for Facebook invites. Each frame it checks for a
 * left-button release, converts the pointer into screen pixels through the "CameraCadre" camera,
 * and hit-tests the texture. On a hit it asks the "FACEBOOK" object's facebookAPI whether the user
 * is logged in, then sends that object either "inviteLink" or "buttonAnimation".
 */
using UnityEngine;

[System.Serializable]
public class InviteFriendFacebook : MonoBehaviour{
	private GameObject cam;
	private facebookAPI fbScript;
	
	public virtual void Start()
	{
		// Looked up once by name; Update assumes this object exists.
		cam = GameObject.Find("CameraCadre");
	}
	
	public virtual void Update()
	{
		if(Input.GetMouseButtonUp(0))
		{
			// Viewport coordinates run from 0 to 1, so scaling by the screen size gives pixel
			// coordinates for HitTest.
			Vector3 v = cam.GetComponent<Camera>().ScreenToViewportPoint(Input.mousePosition);
			float x = v.x * Screen.width;
			float y = v.y * Screen.height;
			Vector3 vec = new Vector3(x,y, this.transform.position.z);
			// A release is ignored while the "CameraCadre" camera is disabled.
			if(GetComponent<GUITexture>().HitTest(vec) && cam.GetComponent<Camera>().enabled)
			{
				GameObject obj = GameObject.Find("FACEBOOK");
				fbScript = (facebookAPI)obj.GetComponent(typeof(facebookAPI));
				
				if(fbScript.logged)
					obj.SendMessage("inviteLink",this.gameObject);
				else
					obj.SendMessage("buttonAnimation",this.gameObject);
			}
		}
	}
}
