/*
 * Turns a press-and-release on the balloon into opening the "social" shop. clickMe must be called
 * from outside each frame. A press that raycasts onto the "contentBallon" child's collider sets
 * onBt and stops map scrolling. The next release on the same collider opens the shop, unless a
 * "popup" object exists. Every release clears onBt and turns scrolling back on.
 */
using UnityEngine;

[System.Serializable]
public class clickOnBallon : MonoBehaviour{
	private mapScript mainMap;
	/// <summary>
	/// Records that the current press began on the balloon, so a release counts only after such a
	/// press.
	/// </summary>
	private bool onBt = false;
	private Collider myCollider;
	
	public virtual void Awake()
	{
		mainMap = (mapScript)Camera.main.GetComponent(typeof(mapScript));
		
		// Only direct children are searched. If several are named "contentBallon", the last one
		// wins.
		foreach(Transform child in transform)
		{
			if(child.name == "contentBallon")
				myCollider = (Collider)child.gameObject.GetComponent(typeof(Collider));
		}
	}
	
	public virtual void clickMe()
	{
		
		// Clicks are ignored while the shop is open, an equip slot is selected, or the achievement
		// screen is showing.
		if(mainMap.shopOpen || mainMap.onEquip != -1 || mainMap.inscreenName == "achievement" )
				return;

		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			// The ray reaches only 20 units.
			if (Physics.Raycast (ray, out hit, 20) && hit.collider == myCollider && !onBt)
			{
				onBt = true;
				mainMap.enableScroll(false);
			}
		}
		else if(Input.GetMouseButtonUp(0))
		{
			Ray ray2 = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit2= new RaycastHit();
			if (Physics.Raycast (ray2, out hit2, 20) && hit2.collider == myCollider && !popupExist() && onBt)
			{
				StartCoroutine(mainMap.openShop ("social", "social",false,"social"));
				onBt = false;
			}
			
			// Runs on every release, hit or not, so scrolling is never left disabled.
			onBt = false;
			mainMap.enableScroll(true);
		}
	}
	
	public virtual bool popupExist()
	{
		// Any active object named "popup" blocks the shop from opening.
		GameObject obj = GameObject.Find("popup");
		
		return obj != null;
	}
}
