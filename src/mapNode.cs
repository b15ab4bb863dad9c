/*
 * Finds the collider under the pointer when the mouse is pressed and compares it with the one
 * under the pointer on release, so a press and release on the same object can be told apart;
 * clicks are ignored while inAnimation is set.
 */
using UnityEngine;

[System.Serializable]
public class mapNode : MonoBehaviour {
	public int[] mainWayID;
	private bool inAnimation;
	private string islandPressed;
	private UnityScript.Lang.Array tabPathID = new UnityScript.Lang.Array();
	public int currentPosition;
	
	public virtual void Start () {

	}
	
	public virtual void Update () {

		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit;
		if( Input.GetMouseButtonDown(0) && ! inAnimation) { 
			// The ray only reaches 100 units.
			if( Physics.Raycast (ray, out hit, 100 )) {
				islandPressed = hit.collider.name;
			}
		}
		else if( Input.GetMouseButtonUp(0) && ! inAnimation) {
			if( Physics.Raycast (ray, out hit, 100 )) {
				// Colliders are matched by name, so two objects that share a name count as the
				// same one.
				if (islandPressed == hit.collider.name) {
				
				}
			}
		}
	}

	public virtual void checkPath (int id) {
		bool found = false;
		// Linear scan that stops at the first matching ID.
		for (int i = 0; i<mainWayID.Length; i++) {
			if (id == mainWayID[i]) {
				found = true;
				break;
			}
		}
	}
}
