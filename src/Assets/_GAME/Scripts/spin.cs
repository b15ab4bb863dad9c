/*
 * Runs an eight-slot prize wheel. activate picks a good-item texture set and calls initItem, which
 * fills the item pools and calls melange. melange deals eight textures onto the wheel's slot
 * objects, has typeItem record each slot as good (with a rank) or bad, and starts winOrNot.
 * winOrNot rolls the outcome before any spinning and stores it in selected and wantedAngle; Update
 * then routes input to buttonAnimation and, while goSpin is set, calls spinning each frame until
 * stopWheel eases onto the chosen slot and checkItem pays out. The flags inAnimation and goSpin
 * block input, and the spin button's alpha acts as its enabled state: 0.3 means dimmed, anything
 * above 0.3 accepts presses.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class spin : MonoBehaviour
{
	Sprite spriteSc;
	
	public GameObject wheel;
	
	public int selected;
	
	/// <summary>
	/// Slot objects in wheel order; melange writes arItem[i] onto listItemSpin[i], so there must be
	/// at least eight.
	/// </summary>
	public GameObject[] listItemSpin;	
	/// <summary>
	/// Active good set, chosen in activate; melange may swap it to listGoodItem2 when the revive
	/// roll fails.
	/// </summary>
	Texture2D[] listGoodItem;	
	public Texture2D[] listGoodItem1;
	public Texture2D[] listGoodItem2;
	public Texture2D[] listBadItem;
	
	/// <summary>
	/// Final z rotation of the chosen slot, selected * 45.
	/// </summary>
	private float wantedAngle;	
	/// <summary>
	/// Turns still to count before the wheel may stop; reset to 10 for each later spin.
	/// </summary>
	private int nbTour = 10;
	private float speed = 22.5f;
	
	/// <summary>
	/// Compared with integer rolls from 0 to 99, so 50 wins on 50 of 100 rolls, 100 always wins and
	/// 0 never does.
	/// </summary>
	private float chanceToWinGood = 50;
	private float chanceToWinVeryGood = 80;
	private float chanceToWinFatGood = 100;
	
	private Array arItemSpin = new Array();
	private int nbGood;
	private int nbBad;
	
	/// <summary>
	/// Pools that melange draws from without replacement.
	/// </summary>
	private Array arItemGood = new Array(); 
	private Array arItemBad = new Array();
	/// <summary>
	/// Texture shown in each slot, indexed by slot number.
	/// </summary>
	private Array arItem = new Array();
	/// <summary>
	/// Slot indices of good items, parallel to arEndRankGoodItem, which holds each one's rank.
	/// </summary>
	private Array arEndGoodItem = new Array();
	private Array arEndBadItem = new Array();
	private Array arEndRankGoodItem = new Array();
	/// <summary>
	/// While true, Update calls spinning every frame.
	/// </summary>
	private bool goSpin;
	
	public TextMesh textWin;
	
	GameObject sprite;
	SpriteScript scSprite;
	
	/// <summary>
	/// While true, Update ignores all clicks.
	/// </summary>
	private bool inAnimation;
	
	GameObject btSpin;
	/// <summary>
	/// Set when a press starts on the button, so that a release over it counts as a click.
	/// </summary>
	private bool onSpin;
	
	private int nbSpin;
	GameObject textNbSpin;
	
	/// <summary>
	/// On the first spin the result is already rolled during activate, so the button only has to
	/// start the wheel.
	/// </summary>
	private bool firstSpin = true;
	
	public GameObject blocItem;
	
	/// <summary>
	/// Set when a press lands on the arrow collider; a long enough drag then launches the spin.
	/// </summary>
	private bool manualLaunch;
	
	private Vector2 startDrag;
	private Vector2 endDrag;
	
	parameterManager paramManager;
	
	int multiplicateur = 1;
	
	public Texture2D diamond;
	
	public virtual void Awake (){
		GameObject obParamManager	= GameObject.Find("parameterManager");
		paramManager = (parameterManager)obParamManager.GetComponent(typeof(parameterManager));
		
		scSprite	=	(SpriteScript)GameObject.Find("Sprite").GetComponent(typeof(SpriteScript));
		
		// A golden ticket swaps in its own three drop rates.
		if(scSprite.goldenTicket){
			chanceToWinGood = paramManager.dropRateWinTicket;
			chanceToWinVeryGood = paramManager.dropRateVeryGoodWinTicket;
			chanceToWinFatGood = paramManager.dropRateFatWinTicket;
		}
		else{
			chanceToWinGood = paramManager.dropRateWin;
			chanceToWinVeryGood = paramManager.dropRateVeryGoodWin;
			chanceToWinFatGood = paramManager.dropRateFatWin;
		}
	}
	
	public virtual void activate (string type){
		switch(type){
			case "noHeart":
				listGoodItem = listGoodItem2;
				break;
			case "heart":
				listGoodItem = listGoodItem1;
				break;
		}
		
		nbGood = listGoodItem.Length;
		nbBad = listBadItem.Length;
		
		sprite	=	GameObject.Find("Sprite");
		scSprite		=	(SpriteScript)sprite.GetComponent(typeof(SpriteScript));
		btSpin = GameObject.Find("bt_spin");
		
		textNbSpin		=	GameObject.Find("nbSpin");
		
		// Local count, decremented together with scSprite.nbSpinCard.
		nbSpin	=	scSprite.nbSpinCard;
		
		textNbSpin.GetComponent<GUIText>().text = "" + nbSpin;
		
		// Builds the wheel right away, which also rolls the first result.
		initItem();
	}
	
	public virtual IEnumerator winOrNot (){
		//DETERMINATION DU GAIN //////
			//1. cadeau pas cool
				var randWin = Random.Range(0, 100);
				
				// Three nested rolls: each tier is reached only by winning the one before it, and
				// losing at any tier gives the prize one rank lower.
				if(randWin < chanceToWinGood){
					//2. super cadeau
						var randWinVeryGood = Random.Range(0, 100);
						
						if(randWinVeryGood < chanceToWinVeryGood){
							//3. mega kdo
								var randWinFatGood = Random.Range(0, 100);
								
								if(randWinFatGood < chanceToWinFatGood){
									//4. 1 diamond ou 2 selon le random
										var randD = Random.Range(0, 2);
										
										if(randD == 0){
											selected	=	pickGoodItem(2);
										}
										else{
											if(arEndGoodItem.length >= 4){
												selected	=	pickGoodItem(3);
											}
											else{
												selected	=	pickGoodItem(2);
											}
										}
								}
								else{
									selected	=	pickGoodItem(1);
								}
						}
						else{
							selected	=	pickGoodItem(0);
						}
				}
				else{
					// Loss: a random bad slot.
					selected	=	(int)arEndBadItem[Random.Range(0, arEndBadItem.length)];
				}
		
		// Eight slots of 45 degrees fill 360; for example, selected 3 gives 135.
		wantedAngle	=	selected * 45;
		
		//LANCEMENT ANIMATION DE SPIN
		if(firstSpin){
			// First spin only raises the button panel; buttonAnimation starts the wheel later.
			iTween.MoveTo(btSpin.transform.parent.gameObject, iTween.Hash("y", 0.25f, "easeType", "easeOutSine", "islocal",true, "time", 0.5f ));
			yield return new WaitForSeconds (.5f);
		}
		else{
			// Later spins start the wheel here, restoring the turn count and speed that the
			// previous spin used up.
			nbTour = 10;
			speed = 22.5f;	
			goSpin	=	true;
			
			nbSpin--;
			scSprite.nbSpinCard--;
			// The remaining ticket count is saved to PlayerPrefs under "spinTicket".
			PlayerPrefs.SetInt("spinTicket", scSprite.nbSpinCard);
			textNbSpin.GetComponent<GUIText>().text = "" + nbSpin;
			
			// Alpha 0.3 disables the button until checkItem raises it again.
			var AlphaChange = 0.3f;
			var c = btSpin.GetComponent<GUITexture>().color;
			c.a = AlphaChange;
			btSpin.GetComponent<GUITexture>().color = c;
		}
		
		inAnimation = false;
	}
	
	/// <summary>
	/// Returns the slot of the good item with the highest rank not above the request. If none
	/// qualifies it takes the lowest-ranked good slot, and with no good slots at all a random bad
	/// slot. Ties keep the earliest slot. For example, ranks [0,2,1] with a request of 1 give slot
	/// 2; a request of 0 with ranks [1,2] gives slot 0.
	/// </summary>
	private int pickGoodItem (int rank){
		int best = -1;
		int bestRank = -1;
		int lowest = -1;
		int lowestRank = int.MaxValue;
		for(int i=0;i<arEndGoodItem.length;i++){
			int r = (int)arEndRankGoodItem[i];
			if(r <= rank && r > bestRank){ best = i; bestRank = r; }
			if(r < lowestRank){ lowest = i; lowestRank = r; }
		}
		if(best < 0){ best = lowest; }
		if(best < 0){ return (int)arEndBadItem[Random.Range(0, arEndBadItem.length)]; }
		return (int)arEndGoodItem[best];
	}
	
	public virtual void initItem (){
		// Clears the previous wheel so the slot indices from typeItem start again at 0.
		arItem.Clear();
		arItemGood.Clear();
		arItemBad.Clear();
		arEndGoodItem.Clear();
		arEndBadItem.Clear();
		arEndRankGoodItem.Clear();
		
		// Blocks input while the wheel is rebuilt; winOrNot clears this at its end.
		inAnimation =	true;
		
		int i;
		Texture2D ob;
		
		for(i=0;i<listGoodItem.Length;i++){
			ob = listGoodItem[i];
			arItemGood.Push(ob);
		}
		
		for(i=0;i<listBadItem.Length;i++){
			ob = listBadItem[i];
			arItemBad.Push(ob);
		}
		
		melange();
	}
	
	public virtual void melange (){
		int rand = 0;
		int toAccrocher;
		Texture2D ob;
		int j;
		
		// MELANGE DES ITEM /////////////////
		
		var randHeart = Random.Range(0, 100);
		print("randHeart = " + randHeart + " paramManager.dropRateRevive = " + paramManager.dropRateRevive);
		
		// On a successful revive roll with the heart set, the good item at index 2 takes the first
		// slot and leaves the pool.
		if(randHeart <= paramManager.dropRateRevive && listGoodItem == listGoodItem1){
			ob = (Texture2D)arItemGood[2];
			arItem.Push(ob);
			
			arItemGood.Splice(2, 1);
			
			typeItem(ob.name, arItem.length-1);
			
			rand++;
		}
		else if(listGoodItem == listGoodItem1){
			// Otherwise, for the heart set, the good pool is rebuilt from listGoodItem2 and the
			// set is switched to it.
			arItemGood.Clear();
			
			ob = null;
			listGoodItem = listGoodItem2;
			
			for(j=0;j<listGoodItem.Length;j++){
				ob = listGoodItem[j];
				arItemGood.Push(ob);
			}
		}
		
		var randDiamant = Random.Range(0, 100);
		print("randDiamant = " + randDiamant + " paramManager.dropRateSpinDiamond = " + paramManager.dropRateSpinDiamond);
		
		// The diamond, if rolled, takes the next slot.
		if(randDiamant <= paramManager.dropRateSpinDiamond){
			ob = diamond;
			arItem.Push(ob);
			
			typeItem(ob.name, arItem.length-1);
			
			rand++;
		}
		
		// rand counts slots already filled, and this loop fills the rest up to eight. A coin flip
		// chooses bad or good; an empty bad pool falls through to good, and an empty good pool
		// back to bad.
		for(;rand<8;rand++){
			var randType = Random.Range(0, 2);
			if(randType == 0 && arItemBad.length > 0) {
				toAccrocher = Random.Range(0, arItemBad.length);
				ob = (Texture2D)arItemBad[toAccrocher];
				arItem.Push(ob);
				
				arItemBad.Splice(toAccrocher, 1);
				
				typeItem(ob.name, arItem.length-1);
			}
			else {
				if(arItemGood.length > 0){
					toAccrocher = Random.Range(0, arItemGood.length);
					ob = (Texture2D)arItemGood[toAccrocher];
					arItem.Push(ob);
					
					arItemGood.Splice(toAccrocher, 1);
					
					typeItem(ob.name, arItem.length-1);
				}
				else{
					toAccrocher = Random.Range(0, arItemBad.length);
					ob = (Texture2D)arItemBad[toAccrocher];
					arItem.Push(ob);
					
					arItemBad.Splice(toAccrocher, 1);
					
					typeItem(ob.name, arItem.length-1);
				}				
			}
		}
	
		//ACCROCHAGE DE LITEM ///////////
		for(var i=0;i<arItem.length;i++){
			var target = listItemSpin[i];
			Texture2D o = (Texture2D)arItem[i];
			target.GetComponent<Renderer>().material.mainTexture = o;
		}
		
		// Rolls the result now, before the wheel moves.
		StartCoroutine(winOrNot());
	}
	
	/// <summary>
	/// Ranks by texture name: gold 0, gold2 1, gold3 and heart 2, diamond_seul 3. Any other name is
	/// a bad slot.
	/// </summary>
	public virtual void typeItem (string item, int id){
		//GOOD ITEM ///////
		switch(item){
			case "spinitem_gold":
				arEndGoodItem.Push(id);
				arEndRankGoodItem.Push(0);
				break;
				
			case "spinitem_gold2":
				arEndGoodItem.Push(id);
				arEndRankGoodItem.Push(1);
				break;
				
			case "spinitem_gold3":
				arEndGoodItem.Push(id);
				arEndRankGoodItem.Push(2);
				break;
				
			case "heart":
				arEndGoodItem.Push(id);
				arEndRankGoodItem.Push(2);
				break;
				
			case "diamond_seul":
				arEndGoodItem.Push(id);
				arEndRankGoodItem.Push(3);
				break;
			
			default:
				arEndBadItem.Push(id);
				
				break;
		}
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		if(goSpin){
			spinning();
		}
		
		// Clicks count only when no rebuild, button pulse or spin is running.
		if(!inAnimation && !goSpin){
			if(Input.GetMouseButtonDown(0)){
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			    RaycastHit hit;
			        
			    // Raycast reaches 100 units; only the arrow collider starts a drag.
			    if (Physics.Raycast (ray, out hit, 100)) {
			    	if(hit.collider.name == "flecheSpin"){
			    		if(btSpin.GetComponent<GUITexture>().color.a > 0.3f){
				    		startDrag = Input.mousePosition;
				    		manualLaunch = true;
				    	}
			    	}
			    }
			    
				if(btSpin.GetComponent<GUITexture>().HitTest( Input.mousePosition ) && !onSpin){
					if(btSpin.GetComponent<GUITexture>().color.a > 0.3f){
						onSpin = true;
					}
				}
			}
			else if(Input.GetMouseButtonUp(0)){
				if(manualLaunch){
					if(btSpin.GetComponent<GUITexture>().color.a > 0.3f){
						endDrag = Input.mousePosition;
						var dist = Mathf.Abs(Vector2.Distance(startDrag, endDrag));
						
						// A release more than 10 pixels from the press launches the spin; shorter
						// drags are dropped.
						if(dist > 10){
							StartCoroutine(buttonAnimation(btSpin));
						}
						
						manualLaunch = false;
					}
				}
				
				// Click path: pressed and released over the button.
				if(btSpin.GetComponent<GUITexture>().HitTest( Input.mousePosition ) && onSpin){
					if(btSpin.GetComponent<GUITexture>().color.a > 0.3f){
						StartCoroutine(buttonAnimation(btSpin));
						onSpin = false;
					}
				}
			}
		}
	}
	
	public virtual IEnumerator buttonAnimation (GameObject ob){
		// The original scale is saved so the ping-pong pulse can be undone exactly after iTween is
		// stopped.
		Vector3 obScale = ob.transform.localScale;
		
		inAnimation =	true;
	
		iTween.ScaleTo(ob, iTween.Hash("x", ob.transform.localScale.x * 1.1f, "y", ob.transform.localScale.y * 1.1f, "easeType", "linear", "loopType", "pingPong", "time", .1f ));
		
		yield return new WaitForSeconds (.2f);
		
		iTween.Stop(ob);
		ob.transform.localScale	=	obScale;
		
		switch(ob.name){
			case "bt_spin":
				// Pitch goes back to 1 because stopWheel fades it to 0.
				GetComponent<AudioSource>().pitch = 1.0f;
				GetComponent<AudioSource>().Play();
				
				textWin.text = "";
				
				// Later spins reset the wheel to 0 and rebuild it; initItem's chain ends in
				// winOrNot, which starts the spin.
				if(!firstSpin){
					hideItem();
					float y = 0;
					Vector3 sp = wheel.transform.eulerAngles;
					sp.z = y;
					wheel.transform.eulerAngles =	sp;
					
					initItem();
				}
				else{
					// First spin: the wheel built in activate is reused and started directly.
					firstSpin = false;
					goSpin	=	true;
					
					nbSpin--;
					scSprite.nbSpinCard--;
					PlayerPrefs.SetInt("spinTicket", scSprite.nbSpinCard);
					textNbSpin.GetComponent<GUIText>().text = "" + nbSpin;
					
					var AlphaChange = 0.3f;
					var c = ob.GetComponent<GUITexture>().color;
					c.a = AlphaChange;
					ob.GetComponent<GUITexture>().color = c;
				}
				
				inAnimation = false;
				
				break;
		}
	}
	
	public virtual void spinning (){
		inAnimation	=	true;
		
		// Turns by speed degrees each frame; at 22.5 one full turn takes 16 frames.
		wheel.transform.Rotate(-Vector3.forward * speed);
		
		// Each time the rounded angle reaches 0 one turn is counted, since steps of 22.5 from a
		// multiple of 45 hit 0 exactly.
		if(Mathf.RoundToInt(wheel.transform.eulerAngles.z) % 360 == 0 && nbTour > 0){
			nbTour--;
		}
		
		// Once the turns are used up, the wheel stops when it is 135 degrees past the target,
		// leaving that arc to stopWheel's eased finish. For example, wantedAngle 135 matches at z
		// 270, and wantedAngle 270 matches at z 45 through ClampAngle. Setting speed to 0 keeps
		// stopWheel from starting twice.
		if(nbTour == 0 && wantedAngle == ClampAngle(Mathf.RoundToInt(wheel.transform.eulerAngles.z - 135)) && speed > 0){
			speed = 0;
			
			StartCoroutine(stopWheel());
		}
	}
	
	/// <summary>
	/// Adds one 360 to negatives, enough for z - 135 with z in 0 to 360.
	/// </summary>
	public virtual float ClampAngle (float angle) {
		if (angle < 0){
			angle = 360 + angle;
		}
        return angle;
    }
	
	public virtual IEnumerator stopWheel (){		
		iTween.RotateTo(wheel, iTween.Hash("z", wantedAngle, "easeType", "easeOutSine", "islocal",true, "time", 0.8f ));
		// Fades the pitch to 0 over the same 0.8 seconds as the rotation.
		iTween.AudioTo(gameObject, iTween.Hash("pitch", 0, "easeType", "linear", "time", 0.8f ));
		
		yield return new WaitForSeconds (0.8f);
		
		GetComponent<AudioSource>().Stop();
		
		// Pays out from the texture in the pre-rolled slot, not from the wheel's angle.
		Texture2D item = (Texture2D)arItem[selected];  
		StartCoroutine(checkItem(item.name));
		
		goSpin = false;
	}

    // hide all icons Spin
	public virtual void hideItem (){
		// Hides the prize display by disabling its renderer and zeroing each child's alpha.
		blocItem.GetComponent<Renderer>().enabled = false;
		foreach(Transform sprite in blocItem.transform){
			float AlphaChange = 0;
			var c = sprite.GetComponent<Renderer>().material.color;
			c.a = AlphaChange;
			sprite.GetComponent<Renderer>().material.color = c;
		}	
	}

	// show all icons Spin
	public virtual void showItem (){
		blocItem.GetComponent<Renderer>().enabled = true;
		Texture2D item;
		
		// Every child shows the won slot's texture.
		foreach(Transform sprite in blocItem.transform){
			item = (Texture2D)arItem[selected];
			
			sprite.GetComponent<Renderer>().material.mainTexture = item;
			
			float AlphaChange = 1;
			var c = sprite.GetComponent<Renderer>().material.color;
			c.a = AlphaChange;
			sprite.GetComponent<Renderer>().material.color = c;
		}	
	}
	
	public virtual IEnumerator checkItem (string item){
		// Multiplier from the saved distance: under 5000 gives 1, 5000 to 49999 gives 2, 50000 and
		// up gives 3. For example, gold2 at 12000 pays 400.
		int myDist = PlayerPrefs.GetInt("cumuleDistance");
		
		if(myDist < 5000){
			multiplicateur = 1;
		}	
		else if(myDist >= 5000 && myDist < 50000){
			multiplicateur = 2;
		}
		else{
			multiplicateur = 3;
		}
		
		switch(item){
			case "spinitem_gold":
				showItem();
				
				textWin.text = paramManager.textSpinLittleGold;
				
				StartCoroutine(moneyAnimation(10, GameObject.Find("coin")));
				
				scSprite.MoneyIncrementation(100 * multiplicateur, Vector3.zero, false);
				
				break;
			
			case "spinitem_gold2":
				showItem();
				
				textWin.text = paramManager.textSpinMediumGold;
				
				StartCoroutine(moneyAnimation(10, GameObject.Find("coin")));
				
				scSprite.MoneyIncrementation(200 * multiplicateur, Vector3.zero, false);
				
				break;
				
			case "spinitem_gold3":
				showItem();
				
				textWin.text = paramManager.textSpinBigGold;	
				
				StartCoroutine(moneyAnimation(10, GameObject.Find("coin")));	
				
				scSprite.MoneyIncrementation(300 * multiplicateur, Vector3.zero, false);
				
				break;
				
			// Heart leaves the wheel through hideSpin, which destroys this object 0.5 seconds
			// later and so ends this coroutine during the wait below.
			case "heart":
				showItem();
				textWin.text = paramManager.textSpinHeart;
				yield return new WaitForSeconds (2);
				
				StartCoroutine(hideSpin());
				
				break;
			
			case "diamond_seul":
				showItem();				
				
				StartCoroutine(scSprite.diamantIncrementationPack(10, new Vector3(0.5f, 0.4f, 60), true));
				
				textWin.text = paramManager.textSpinDiamond;
				
				break;
			
			default:
				textWin.text = paramManager.textSpinPerdu;
				
				break;
		}
		
		yield return new WaitForSeconds (2);
						
		// With spins left, alpha 0.5 re-enables the button; otherwise the wheel slides away and
		// the score board is requested.
		if(nbSpin > 0){
			var AlphaChange = 0.5f;
			var c = btSpin.GetComponent<GUITexture>().color;
			c.a = AlphaChange;
			btSpin.GetComponent<GUITexture>().color = c;
			inAnimation =	false;
		}
		else{
			iTween.MoveTo(gameObject, iTween.Hash("x", 0, "easeType", "linear", "time", 0.5f ));
			
			iTween.MoveTo(btSpin.transform.parent.gameObject, iTween.Hash("y", -.28f, "easeType", "easeOutSine", "islocal",true, "time", .5f ));
			
			var pilier = GameObject.Find("pilierSpin");
			iTween.MoveTo(pilier, iTween.Hash("x", -.35f, "easeType", "easeOutSine", "islocal",true, "time", .2f ));
			
			yield return new WaitForSeconds (.5f);
			
			pilier.SetActiveRecursively(false);
			
			sprite.SendMessage("gotoScoreBoard");
		}
	}
	
	/// <summary>
	/// Removes the wheel after a heart win, resumes play by sending "reDecollage", then destroys
	/// this object.
	/// </summary>
	public virtual IEnumerator hideSpin (){
		var AlphaChange = 0.5f;
		var c = btSpin.GetComponent<GUITexture>().color;
		c.a = AlphaChange;
		btSpin.GetComponent<GUITexture>().color = c;
		
		iTween.MoveTo(gameObject, iTween.Hash("x", -15, "easeType", "linear", "islocal",true, "time", 0.5f ));
		
		iTween.MoveTo(btSpin.transform.parent.gameObject, iTween.Hash("y", -0.28f, "easeType", "easeOutSine", "islocal",true, "time", 0.5f ));
		
		var pilier = GameObject.Find("pilierSpin");
		iTween.MoveTo(pilier, iTween.Hash("x", -0.35f, "easeType", "easeOutSine", "islocal",true, "time", 0.2f ));
		
		yield return new WaitForSeconds (.5f);
		
		pilier.SetActiveRecursively(false);
		
		sprite.SendMessage("reDecollage");
		
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Spawns nb coin prefabs at the prize display's viewport position with z set to 30, 0.05
	/// seconds apart, each sent ob as its launch target.
	/// </summary>
	public virtual IEnumerator moneyAnimation (int nb, GameObject ob){
		var coinTotal	=	GameObject.Find("coinTotal");
		
		var pos = Camera.main.WorldToViewportPoint (blocItem.transform.position);
		pos.z = 30;
		
		for(int i=0;i<nb;i++){
			GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/UI/coin2DShop", typeof(GameObject)), pos, Quaternion.identity);
			
			go.SendMessage("launch", ob);
			
			yield return new WaitForSeconds (0.05f);
		}
	
		yield return new WaitForSeconds (1);
	}
}
