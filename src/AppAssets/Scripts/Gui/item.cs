/*
 * Drives one shop tile. myData reads the price, currency flag, promo percent and owned flag from a
 * Hashtable. updateEtat then picks the tile's state icon using that data and a message array.
 * Update sends clicMove with the tile's id to the shop object only when a press and release on the
 * tile leave it nearly still. FixedUpdate works out the centred index from the parent's x and
 * hides tiles four or more positions away.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class item : MonoBehaviour {

	public shop shopScript;
	public GUITexture carton;
	public GUITexture poulie;
	public GUITexture bho;
	public Texture2D cartonUnselect;
	public Texture2D cartonSelected;
	public int idItem;
	public int p;
	public GUITexture etat;
	public Texture2D cadenas;
	public Texture2D buy;
	public Texture2D equiped;
	public GameObject promo;
	public GameObject textPromo;
	
	private int myPrice;
	private string isDiamond;
	private int allReadyBuy;
	private Hashtable myHash;
	private int promoNumber;
	private Vector3 startPos = new Vector3(0,0,0);  
    private Vector3 endPos = new Vector3(0,0,0);

	public void init (int id)
	{
		promo.SetActiveRecursively(false);
		idItem = id;
	}
	
	public void myData(Hashtable p)
	{
		myHash = p;
		myPrice = System.Convert.ToInt32(p["price"]);
		isDiamond = (string)p["diamond"];
		promoNumber = System.Convert.ToInt32(p["promo"]);
		// The discount is floored and then subtracted, so price 99 at 25% gives floor(24.75) = 24
		// and a final price of 75.
		float rPrice = Mathf.Floor((myPrice * promoNumber) / 100f);
		myPrice = (int)(myPrice-rPrice);
		allReadyBuy = PlayerPrefs.GetInt((string)p["saveName"]);
		if(promoNumber > 0)
		{
			promo.SetActiveRecursively(true);
			textPromo.GetComponent<GUIText>().text = promoNumber + "%";
			foreach (Transform t in textPromo.transform)
				t.GetComponent<GUIText>().text = textPromo.GetComponent<GUIText>().text;
		}
	}
	
	public void updateEtat(UnityScript.Lang.Array m)
	{
		// m holds the coin count at 0, the equipped-asset array at 1 and the slot index at 2.
		int slotOn = System.Convert.ToInt32(m[2]);
		UnityScript.Lang.Array tableau = (UnityScript.Lang.Array)m[1];
		allReadyBuy = PlayerPrefs.GetInt((string)myHash["saveName"]);
		if(allReadyBuy == 1)
		{
			if(!object.Equals(tableau[slotOn], myHash["asset"]))
				etat.texture = buy;
			else
				etat.texture = equiped;
		}
		else
		{
			int ph = System.Convert.ToInt32(m[0]);
			int pd = PlayerPrefs.GetInt("diamond");
			// Only the exact string "false" selects coins. Any other value compares the price
			// against the diamond count in PlayerPrefs.
			if(isDiamond == "false")
			{
				if(ph < myPrice)
					etat.texture = cadenas;
				else
					etat.texture = null;
			}
			else
			{	
				if(pd < myPrice)
					etat.texture = cadenas;
				else
					etat.texture = null;
			}
		}
	
	}
	
	public void select()
	{	
		carton.texture = cartonSelected; 
	}
	
	public void unselect()
	{	
		carton.texture = cartonUnselect;
	}
	
	public void enable(bool b)
	{
		carton.enabled = b;
		poulie.enabled = b;
		bho.enabled = b;
	}
	
	public void Update ()
	{
		if (Input.GetMouseButtonDown(0)) { 
	        if (carton.HitTest(Input.mousePosition)) {
				startPos = this.transform.position;
			}
		}
		else if (Input.GetMouseButtonUp(0))
	    { 
	        if (carton.HitTest(Input.mousePosition))
			{
				endPos = this.transform.position;
				// This compares the tile's position, not the pointer's, so a press that scrolls
				// the list by 0.05 or more is not a click.
				float dist = Mathf.Abs(Vector3.Distance(startPos, endPos));
				if(dist < 0.05f)
				{
					GameObject go = GameObject.Find("shop");
					go.SendMessage("clicMove", idItem);
				}
			}
		}
	}
	
	public void FixedUpdate ()
	{
		 // For example, a parent x of 2.5 with spacing 0.5 gives p = 4.
		 p = Mathf.Abs(Mathf.RoundToInt((this.gameObject.transform.parent.transform.position.x-0.5f) / shopScript.spaceBetweenItem));

		if(idItem > p-4 && idItem < p+4)
		{
			if(bho.enabled == false)
				enable(true);
		}
		else if(idItem <= p-4 || idItem >= p+4)
		{
			if(bho.enabled == true)
				enable(false);
		}
	}

	public void Main () {
	
	}
}
