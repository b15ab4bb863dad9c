/*
 * Runs a shop panel where the player spends diamonds on packs of coins or revive cards. Start
 * labels each pack button from the parameter manager's pack table, shows the stored revive count
 * and fades in the backdrop. Update treats a press and a release on the same button as a click,
 * and ignores input while a popup exists, a tutorial runs or a click is still being handled.
 * buttonAnimation pulses the clicked button, then picks the pack from the button's name, charges
 * diamonds through mapScript and, on success, grants the reward and plays fly-in effects;
 * otherwise it opens a popup. The shared inAnimation flag blocks further clicks until that
 * coroutine ends.
 */
using UnityEngine;
using System.Collections;



[System.Serializable]
public class shopPackCoin : MonoBehaviour
{
	private parameterManager paramManager;
	private mapScript main;
	private popupManager popManager;
	/// <summary>
	/// Pack table keyed by string index ("0", "1", ...); each entry is an array whose element 0 is
	/// the diamond price and element 1 is the amount granted, which is also shown as the title.
	/// </summary>
	private Hashtable myHash;

	public GameObject btClose;
	/// <summary>
	/// Set when a press lands on the close button and cleared when the release is handled, so a
	/// release alone never closes the shop.
	/// </summary>
	private bool onClose;

	public GameObject[] btPack;
	public GameObject obAlpha;

	/// <summary>
	/// True for the whole run of buttonAnimation; Update ignores presses and releases while it is
	/// set.
	/// </summary>
	private bool inAnimation;
	/// <summary>
	/// Index into btPack of the pack button pressed, or -1 for none.
	/// </summary>
	private int onBt=-1;
	
	public GUIText txtCardRevive;
	public GUIText txtCardReviveOmbre;
	
	public AudioClip soundCash;
	
	public virtual void  Start()
	{
		main = (mapScript) Camera.main.GetComponent(typeof(mapScript));
		paramManager = (parameterManager) GameObject.Find("parameterManager").GetComponent(typeof(parameterManager));
		popManager = (popupManager) GameObject.Find("popupManager").GetComponent(typeof(popupManager));
		
		myHash = paramManager.hashPackPiece;
		
		// btPack[i] is paired with table key i as a string, so the button order must match the
		// table order.
		for (int i = 0; i<btPack.Length;i++)
		{
			GameObject ob = btPack[i];
			Transform n;
			int price;
			int myTitle;
			System.Object temp= myHash[i+""];
			UnityScript.Lang.Array ar = (UnityScript.Lang.Array)temp;

			// Only children named "price" and "title" get text; any other child is left as it is.
			foreach (Transform n_loopVariable in ob.transform)
			{
				n = n_loopVariable;
				
				if (n.name=="price"){
					price = (int) ar[0];
					n.GetComponent<GUIText>().text = price +"";
					continue;
				}
				
				if (n.name=="title"){
					myTitle = (int)ar[1];
					// The amount gets thousands separators, e.g. 12500 becomes "12,500".
					n.GetComponent<GUIText>().text = arrangeNumber(myTitle+"");
					continue;
				}
				


			}
		}
		
		// The shadow label copies the main label so both always show the same count.
		txtCardRevive.text = "" + PlayerPrefs.GetInt("revival");
		txtCardReviveOmbre.text = txtCardRevive.text;
		
		GameObject.Find("unityAnalytics").SendMessage("customEvent","open_coins_page");
		
		// Dims the backdrop to half opacity over 0.3 seconds.
		iTween.FadeTo(obAlpha, iTween.Hash("alpha",0.5f,"easeType","linear","time",0.3f));

	}
	
	public virtual void  Update()
	{
		// The shop takes no input while the tutorial runs.
		if (main.inTutorial) return;
		
		// A press only records which control is under the pointer; the action waits for the
		// release.
		if (Input.GetMouseButtonDown(0)&&inAnimation==false&&checkIfPopup()==false){
			if (btClose.GetComponent<GUITexture>().HitTest(Input.mousePosition)){
				if (onClose==false) onClose=true;
			}
			
			for (int i=0;i< btPack.Length;i++){
				if (btPack[i].GetComponent<GUITexture>().HitTest(Input.mousePosition)){
					// If the pointer is over more than one pack button, the first one in array
					// order is kept.
					if (onBt==-1) onBt=i;
				}
			}
		} else if (Input.GetMouseButtonUp(0)&&inAnimation==false) {
		
			// On release, the close action fires only if the close button was also the one
			// pressed.
			if (btClose.GetComponent<GUITexture>().HitTest(Input.mousePosition)){
				if (onClose){
					StartCoroutine(buttonAnimation(btClose));
					onClose = false;
				}
			}
			
			for (int i=0;i< btPack.Length;i++){
				if (btPack[i].GetComponent<GUITexture>().HitTest(Input.mousePosition)){
					// A pack fires only when the release lands on the same button that was
					// pressed.
					if (i==onBt){
						StartCoroutine(buttonAnimation(btPack[i]));
						onBt=-1;
					}
				}
			}
			
			// Cleared on every release, so releasing away from the pressed button cancels the
			// click.
			onBt=-1;
		}
		
	}
	
	/// <summary>
	/// Any active object named "popup" counts as an open popup and blocks new presses.
	/// </summary>
	public virtual bool checkIfPopup()
	{
		
		GameObject popup = GameObject.Find("popup");	
		return (popup!=null);
		
	}
	
	public virtual IEnumerator buttonAnimation(GameObject ob)
	{
		// The scale is saved so it can be restored exactly after the pulse is stopped partway.
		Vector3 obScale = ob.transform.localScale;
		
		inAnimation = true;
		
		// Pulses the button to 1.1 times its size and back; after 0.2 seconds the tween is stopped
		// and the saved scale is put back.
		iTween.ScaleTo(ob, iTween.Hash("x",ob.transform.localScale.x*1.1f,"y",ob.transform.localScale.y*1.1f,"easeType","linear","loopType","pingPong","time",0.1f));
		
		yield return new WaitForSeconds(0.2f);
		iTween.Stop(ob);
		ob.transform.localScale = obScale;
		
		int price ;
		int gain ;
		UnityScript.Lang.Array arTemp =null;
		string buyReturn = null;
		
		// bt1 to bt5 buy coin packs from table keys "0" to "4", bt6 buys revive cards from key
		// "5", and btClose asks the main camera to close the shop. Any other name does nothing,
		// but inAnimation is still cleared afterwards.
		switch (ob.name){
		
			case "bt1":

				System.Object temp1= myHash["0"];
				arTemp = (UnityScript.Lang.Array)temp1;
				
				price = (int) arTemp[0];
				gain = (int) arTemp[1];
				
				// The price is charged by passing it as a negative amount; only the return value
				// "done" counts as success.
				buyReturn = main.setDiamond(-price,false);
			
				if (buyReturn=="done"){
					
					if (PlayerPrefs.GetInt("sound")>0) this.GetComponent<AudioSource>().PlayOneShot(soundCash);
					
					GameObject.Find("unityAnalytics").SendMessage("customEvent","buy_coin_pack_1");
					
					main.setMoney(gain,false);
					
					// The diamond effect runs alongside; only the coin effect (5 coins, 0.05
					// seconds apart, then 1 second, about 1.25 seconds) is awaited before the map
					// is told to refresh its island notifications.
					StartCoroutine(diamondAnimation(5, ob));
					yield return StartCoroutine(moneyAnimation(5, ob));
					
					GameObject.Find("MAP").BroadcastMessage("updateIslandNotification");
					
				} else {
					// Not awaited, so inAnimation clears while the popup is showing; new presses
					// are still blocked by checkIfPopup.
					StartCoroutine(popManager.setPopup("morediamant"));
				}
			break;
			
			
			case "bt2":
				
				System.Object temp2= myHash["1"];
				arTemp = (UnityScript.Lang.Array)temp2;
				
				price = (int) arTemp[0];
				gain = (int) arTemp[1];
				
				buyReturn = main.setDiamond(-price,false);
			
				if (buyReturn=="done"){
					
					if (PlayerPrefs.GetInt("sound")>0) this.GetComponent<AudioSource>().PlayOneShot(soundCash);
					
					GameObject.Find("unityAnalytics").SendMessage("customEvent","buy_coin_pack_2");
					
					main.setMoney(gain,false);
					
					StartCoroutine(diamondAnimation(5, ob));
					yield return StartCoroutine(moneyAnimation(5, ob));
					
					GameObject.Find("MAP").BroadcastMessage("updateIslandNotification");
					
				} else {
					StartCoroutine(popManager.setPopup("morediamant"));
				}
			break;
			
			case "bt3":

				System.Object temp3= myHash["2"];
				arTemp = (UnityScript.Lang.Array)temp3;
				
				price = (int) arTemp[0];
				gain = (int) arTemp[1];
				
				buyReturn = main.setDiamond(-price,false);
			
				if (buyReturn=="done"){
					
					if (PlayerPrefs.GetInt("sound")>0) this.GetComponent<AudioSource>().PlayOneShot(soundCash);
					
					GameObject.Find("unityAnalytics").SendMessage("customEvent","buy_coin_pack_3");
					
					main.setMoney(gain,false);
					
					StartCoroutine(diamondAnimation(5, ob));
					yield return StartCoroutine(moneyAnimation(5, ob));
					
					GameObject.Find("MAP").BroadcastMessage("updateIslandNotification");
					
				} else {
					StartCoroutine(popManager.setPopup("morediamant"));
				}

			break;
			
			case "bt4":

				System.Object temp4= myHash["3"];
				arTemp = (UnityScript.Lang.Array)temp4;
				
				price = (int) arTemp[0];
				gain = (int) arTemp[1];
				
				buyReturn = main.setDiamond(-price,false);
			
				if (buyReturn=="done"){
					
					if (PlayerPrefs.GetInt("sound")>0) this.GetComponent<AudioSource>().PlayOneShot(soundCash);
					
					GameObject.Find("unityAnalytics").SendMessage("customEvent","buy_coin_pack_4");
					
					main.setMoney(gain,false);
					
					StartCoroutine(diamondAnimation(5, ob));
					yield return StartCoroutine(moneyAnimation(5, ob));
					
					GameObject.Find("MAP").BroadcastMessage("updateIslandNotification");
					
				} else {
					StartCoroutine(popManager.setPopup("morediamant"));
				}
		
			break;
			
			case "bt5":

				System.Object temp5= myHash["4"];
				arTemp = (UnityScript.Lang.Array)temp5;
				
				price = (int) arTemp[0];
				gain = (int) arTemp[1];
				
				buyReturn = main.setDiamond(-price,false);
			
				if (buyReturn=="done"){
					
					if (PlayerPrefs.GetInt("sound")>0) this.GetComponent<AudioSource>().PlayOneShot(soundCash);
					
					GameObject.Find("unityAnalytics").SendMessage("customEvent","buy_coin_pack_5");
					
					main.setMoney(gain,false);
					
					StartCoroutine(diamondAnimation(5, ob));
					yield return StartCoroutine(moneyAnimation(5, ob));
					
					GameObject.Find("MAP").BroadcastMessage("updateIslandNotification");
					
				} else {
					StartCoroutine(popManager.setPopup("morediamant"));
				}
			break;
			
			
			case "bt6":

				System.Object temp6= myHash["5"];
				arTemp = (UnityScript.Lang.Array)temp6;
				
				price = (int) arTemp[0];
				gain = (int) arTemp[1];
				
				buyReturn = main.setDiamond(-price,false);
			
				if (buyReturn=="done"){
					
					if (PlayerPrefs.GetInt("sound")>0) this.GetComponent<AudioSource>().PlayOneShot(soundCash);
					
					GameObject.Find("unityAnalytics").SendMessage("customEvent","buy_revive_pack");
					
					// Revive cards are stored in PlayerPrefs rather than through mapScript, e.g. 3
					// stored plus a gain of 5 saves 8 and updates both labels.
					int nb = PlayerPrefs.GetInt("revival");
					nb = nb + gain;
					PlayerPrefs.SetInt("revival",nb);
					txtCardRevive.text = ""+nb;
					txtCardReviveOmbre.text = txtCardRevive.text;
					
					// This pack has no coin effect, so the diamond effect is the one awaited.
					yield return StartCoroutine(diamondAnimation(5, ob));
					GameObject.Find("MAP").BroadcastMessage("updateIslandNotification");
					
				} else {
					StartCoroutine(popManager.setPopup("morediamant"));
				}
			
			break;
			
			case "btClose":
				Camera.main.SendMessage("closeShopCoin");
			break;
			
		}
		
		// Reached after every branch, including a failed purchase, so the shop accepts input
		// again.
		inAnimation = false;
	}
	
	public virtual IEnumerator moneyAnimation(int nb , GameObject ob)
	{
		// Coins spawn at the button, drawn at depth 59, and are each sent toward the "coinBarre"
		// object.
		Vector3 pos = ob.transform.position;
		GameObject temp;
		pos.z = 59;
		
		for (int t=0; t<nb;t++){
			
			temp = Instantiate(Resources.Load("Prefabs/UI/coin2DShop",typeof(GameObject)),pos,Quaternion.identity) as GameObject;
			temp.SendMessage("launch",GameObject.Find("coinBarre"));
			
			yield return new WaitForSeconds(0.05f);
		}
		// Total run time is nb times 0.05 seconds plus 1 second.
		yield return new WaitForSeconds(1);
	}
	
	public virtual IEnumerator diamondAnimation(int nb , GameObject ob)
	{
		// Diamonds spawn at the "diamondBarre" object and are sent toward the clicked button, the
		// reverse direction of the coins.
		Vector3 pos = GameObject.Find("diamondBarre").transform.position;
		GameObject temp;
		pos.z = 60;
		
		for (int t=0; t<nb;t++){
			temp = Instantiate(Resources.Load("Prefabs/UI/diamond2DShop",typeof(GameObject)),pos,Quaternion.identity) as GameObject;
			temp.SendMessage("launch",ob);
			yield return new WaitForSeconds(0.05f);
		}
		
		yield return new WaitForSeconds(1);
	}
	
	
	/// <summary>
	/// Inserts thousands separators based only on string length: "1234" gives "1,234", "1234567"
	/// gives "1,234567" then "1,234,567". Strings shorter than 4 or longer than 7 characters come
	/// back unchanged.
	/// </summary>
	public virtual string arrangeNumber(string str)
	{
		if (str.Length==4){
			str = str.Insert(1,",");
		} else if (str.Length == 5){
			str = str.Insert(2,",");
		} else if (str.Length == 6){
			str = str.Insert(3,",");
		} else if (str.Length == 7){
			str = str.Insert(1,",");
			str = str.Insert(5,",");
		}
		
		return str;
	}
}
