/*
 * Shows the player's progress on a map of distance milestones and lets them drag the view around
 * it. Start reads saved money and total distance, finds which milestone segment the old and new
 * totals fall in, and labels every plot. It then shrinks the progress lines, places friend
 * balloons and runs spritePlacement. That coroutine walks a marker from the old segment to the
 * current one, paying out coins for each milestone passed, then grows the current line to the
 * exact fraction. Update keeps the camera's parent on the marker until the first drag, scrolls the
 * water and handles the menu and plus buttons through buttonAnimation.
 */
using UnityEngine;
using System.Collections;
using Array = UnityScript.Lang.Array;

[System.Serializable]
public class map : MonoBehaviour
{
	public GameObject water;
	public GameObject water2;
	
	public GameObject btMenu;
	public GameObject btPlus;
	public bool onPlus = false;
	
	public GameObject ballonFB;
	
	public GameObject moneyText;
	public GUIText totalDistanceText;
	public GUIText totalDistanceTextOmbre;
	
	private facebookAPI scFacebook;
	
	//Water Animation
	private Vector2 waterScrollVector = new Vector2(0.01f,-0.01f);
	/// <summary>
	/// Accumulated texture offset; Update adds waterScrollVector each frame and applies it to one
	/// water plane and its negation to the other, so the two scroll in opposite directions.
	/// </summary>
	private Vector2 offsetWater;
	public GameObject markerPos;
	private GameObject marker;
	
	public GameObject spritePositionneur;
	/// <summary>
	/// oldDist/oldPos are the total saved at the previous visit and its segment index; myDist/myPos
	/// are the current total and its segment. Segment k runs from tabDist[k] to tabDist[k+1].
	/// </summary>
	private int oldDist =0;
	private int oldPos =0;
	private int myDist =0;
	private int myPos =0;
	
	/// <summary>
	/// listDistance, listGain and tabDist are parallel 19-entry tables indexed by plot number:
	/// display label, coin reward and numeric threshold.
	/// </summary>
	private Array listDistance = new Array("0","1000","5000","15000","50000","100000","200000","500000","750000","1000000","1500000","2500000","5000000","6000000","7000000","9000000","11000000","13000000","15000000");
	private Array listGain = new Array(0,100,500,1000,2000,2000,2000,2000,2000,2000,2000,2000,2000,2000,2000,2000,2000,2000,2000);
	
	/// <summary>
	/// Full y scale of each linkDone line, pushed in Start in plot order so index k belongs to
	/// linkDone k; spritePlacement reads it later.
	/// </summary>
	private Array tabOriginalSize = new Array(); //push size pour les lignes
	private Array tabDist = new Array(0,1000,5000,15000,50000,100000,200000,500000,750000,1000000,1500000,2500000,5000000,6000000,7000000,9000000,11000000,13000000,15000000);
	private Hashtable arPublicUserFacebook = new Hashtable ();
	private Array arPhotoFacebook = new Array();
	
	//move camera
	private bool scroll = false;
	private Vector3 init;
	private Vector3 velocity = Vector3.zero;
	
	private GameObject fade;
	private bool inAnimation = false;
	private bool onButton = false;
	private int money = 0;
	
	private bool tweening = true;
	
	public IEnumerator Start () {
	
		fade = GameObject.Find("fade");
		
		// Adding the saved amount to a money field that starts at 0 loads it and refreshes every
		// money label in one call.
		setMoney(PlayerPrefs.GetInt("money"),true);
		
		oldDist = PlayerPrefs.GetInt("cumuleOldDistance");
		myDist = PlayerPrefs.GetInt("cumuleDistance");
		
		// The label shows the real total; the 0 to 1 substitution below affects only the
		// positioning maths.
		totalDistanceText.text = arrangeNumber(""+myDist)+" M";
		totalDistanceTextOmbre.text = totalDistanceText.text;
		
		if(myDist == 0)
			myDist = 1;
		
		//đ On vérifie si l'objet est pas déjà dans la scene, c'est a cause de la map map2
		GameObject music = GameObject.Find("musicIntro");
		if (!music)
		{
		    music = Instantiate(Resources.Load("Prefabs/musicIntro", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
		    music.name = "musicIntro";
		}
		
		//SCRIPT PLAYERFB
		GameObject FACEBOOK = GameObject.Find("FACEBOOK");
		if(FACEBOOK != null)
		{
			scFacebook = FACEBOOK.GetComponent<facebookAPI>();
			arPhotoFacebook = scFacebook.arrayPictureFacebook;
			arPublicUserFacebook = scFacebook.listPublicFacebook;
		
		}
		
		
		int sound = PlayerPrefs.GetInt("sound");
		AudioListener generalSound = Camera.main.GetComponent<AudioListener>();
		// The stored sound setting is used directly as the global listener volume.
		AudioListener.volume=sound;
		
		//đ Position Placer
		for(int intWC=0;intWC<tabDist.length;intWC++){
		
			int dist1=(int)tabDist[intWC];
			if(intWC+1 <= tabDist.length-1){
				int dist2 = (int)tabDist[intWC+1];
				// The first segment whose bounds include the distance wins, so a value exactly on
				// a threshold lands in the lower segment. Example: 1000 matches segment 0 (0 to
				// 1000), and 3000 matches segment 1 (1000 to 5000).
				if(myDist >= dist1 && myDist <= dist2){
					myPos = intWC;
					break;
				}
			}else{
			
				// Reached only when no segment matched, such as beyond 15,000,000. The last
				// segment (17) is used and the distance is capped at its end, so the marker stops
				// at the final plot.
				myPos = tabDist.length-2;
			
				int maxDist = (int)tabDist[tabDist.length-1];
				if(myDist >= maxDist)myDist=maxDist;
				break;
			} 
		}
		
		//đ Old Position Placer
		for(int oldWC=0;oldWC<tabDist.length;oldWC++){
			int oldDist1=(int)tabDist[oldWC];
			if(oldWC+1 <= tabDist.length-1){
				int oldDist2 = (int)tabDist[oldWC+1];	
				if(oldDist >= oldDist1 && oldDist <= oldDist2){
					oldPos = oldWC;

					break;
				}
			}else{
				
				oldPos = tabDist.length-2;
				
				int maxDist2 = (int)tabDist[tabDist.length-1];
				if(oldDist >= maxDist2)oldDist=maxDist2;
				break;
			}	
		}
	
		// Saves the current total, after capping and the 0 to 1 substitution, as next visit's
		// starting point, so milestones are animated and rewarded only once.
		PlayerPrefs.SetInt("cumuleOldDistance",myDist);
		
		//đ SET FLAG & PIÈCES
		for(int i=0;i<listDistance.length;i++){
			GameObject ob=GameObject.Find("plot"+i);
			int pieces = (int)listGain[i];
			foreach (Transform tr in ob.transform){
				TextMesh txt;
				//đ SET TEXT 
				if(tr.name=="dText"){
					txt = tr.GetComponent<TextMesh>();
					txt.text = arrangeNumber((string)listDistance[i])+" M";
				}else if(tr.name=="pText"){
					// Plots with no reward show nothing. Plots at or before the old segment start
					// were already paid and show "OK". Later plots show the pending "+reward".
					if(pieces==0){
						tr.GetComponent<TextMesh>().text = "";
					}else if(i <= oldPos){
						tr.GetComponent<TextMesh>().text ="OK";
					}else{
						tr.GetComponent<TextMesh>().text ="+"+arrangeNumber(""+pieces);
					}	
				}else if(tr.name=="flag"){
					tr.GetComponent<Renderer>().enabled = false;	
				}else if(tr.name=="coinPlot" && pieces==0){
					tr.GetComponent<Renderer>().enabled = false;	
				}
			}
			// SET LINE DONE SIZE
			if(i<listDistance.length-1){
				GameObject linkDone=GameObject.Find("linkDone"+i);
				
				tabOriginalSize.Push(linkDone.transform.localScale.y);				
				linkDone.transform.localScale = new Vector3(linkDone.transform.localScale.x, 0, linkDone.transform.localScale.z);
			}
		}
		
		//đ FIX LINE PASS DISTANCE (si le nombre de km parcourus est largement superieur a la valeur de la ligne)
		for(int wc=0;wc<myPos;wc++){
			
			GameObject previousLine = GameObject.Find("linkDone"+wc);
			GameObject obPlot=GameObject.Find("plot"+wc);
			
			//FIX LINE
			previousLine.transform.localScale = new Vector3(previousLine.transform.localScale.x, (float)tabOriginalSize[wc], previousLine.transform.localScale.z);
			
			//FIX PLOT
			foreach (Transform trPlot in obPlot.transform){
				if(trPlot.name=="dText"){
				}else if(trPlot.name=="flag"){
				}
			}	
		}
		
		//FIX BALLON
		for(int zz=0;zz<arPhotoFacebook.length;zz++){
			// The friend's distance is looked up under the photo's index as a string key. Only
			// distances above 1 get a balloon.
			int distPlayerFB = System.Convert.ToInt32(arPublicUserFacebook[""+zz]);
			if(distPlayerFB >1){
				GameObject ballon =placement(distPlayerFB);
				foreach (Transform tfb in ballon.transform){
					if(tfb.name == "photo"){
						Texture tex = (Texture)arPhotoFacebook[zz];
						tfb.GetComponent<Renderer>().material.mainTexture = tex;
					}
				}
			}
		}
		
		yield return StartCoroutine(spritePlacement());
	}
	
	
	public IEnumerator spritePlacement(){
	
		GameObject plot1=GameObject.Find("plot"+myPos);
		GameObject plot2=GameObject.Find("plot"+(myPos+1));
		
		
		// Each pass handles segment oldPos and then advances it, so the loop ends one past myPos.
		// Example: oldPos 1 and myPos 3 gives passes for 1, 2 and 3. The first two move the marker
		// and pay plots 2 and 3; the last finds oldPlot2 equal to plot2, so it neither moves nor
		// pays.
		while(oldPos<=myPos){
		
			/*
			Animations on Plots

			*/
		
		
			GameObject oldPlot1=GameObject.Find("plot"+oldPos);
			GameObject oldPlot2=GameObject.Find("plot"+(oldPos+1));
			GameObject oldline=GameObject.Find("link"+oldPos);
			
			GameObject oldmyLine = GameObject.Find("linkDone"+oldPos);
			
			spritePositionneur.transform.position = oldPlot1.transform.position;
			spritePositionneur.transform.eulerAngles = oldline.transform.eulerAngles;
			
			float distBetweenPlotold = Vector3.Distance(oldPlot1.transform.position, oldPlot2.transform.position);
			
			int oldvalDist1 = (int)tabDist[oldPos];
			int oldvalDist2 = (int)tabDist[oldPos+1];
			int olddiffDist=oldvalDist2-oldvalDist1;
			// oldDist is mapped to a percentage of this segment, then to a distance along the
			// line. Example: oldDist 3000 in segment 1 gives 100/4000 × 2000 = 50%, half the
			// plot-to-plot distance.
			float oldmyPourcent=(100f/olddiffDist)*(oldDist-oldvalDist1);
			float oldyPos = (distBetweenPlotold/100f)*oldmyPourcent;
			spritePositionneur.transform.position+=spritePositionneur.transform.up*oldyPos;
			
			//calculer la position du marker
			if(marker==null)
				marker=Instantiate(markerPos,spritePositionneur.transform.position,Quaternion.identity) as GameObject;
			
			// Segments before the current one send the marker to their end plot over one second.
			// The wait makes the rewards below follow the marker's arrival.
			if(plot2 != oldPlot2){
				iTween.MoveTo(marker, iTween.Hash("x",oldPlot2.transform.position.x,"y",oldPlot2.transform.position.y,"time",1,"EaseType","linear"));
				yield return new WaitForSeconds(1);
			}
			
			oldPos++;
			for(int i=1;i<listDistance.length;i++){
				GameObject oldob=GameObject.Find("plot"+i);
				int oldpieces = (int)listGain[i];
				foreach (Transform trt in oldob.transform){
					//đ SET TEXT 
					
					if(trt.name=="pText"){
						// Only plots up to the new oldPos that are not yet "OK" pay out, so each
						// reward is granted once. The plot2 check uses oldPlot2 as it was before
						// the increment, which skips paying in the final pass.
						if(i<=oldPos && trt.GetComponent<TextMesh>().text!="OK" && plot2!=oldPlot2){
							trt.GetComponent<TextMesh>().text ="OK";
							StartCoroutine(moneyAnimation(5,trt.gameObject));
							print("MONEY "+oldpieces);
							setMoney(oldpieces,true);
							
						}
					}else if(trt.name=="flag"){
					
						// Flags appear on plots strictly before oldPos, meaning plots the marker
						// has already left.
						if(i<oldPos){
							trt.GetComponent<Renderer>().enabled = true;	
						}
					}
				}
			}
		}
		
		
		
		//đ fix le premier plot au tout debut
		foreach (Transform trPlot in plot1.transform){
			if(trPlot.name=="dText"){
			}else if(trPlot.name=="flag"){
				trPlot.GetComponent<Renderer>().enabled = true;	
			}
			
		}
		
		
		/*
		Ligne qui monte jusqu'　la distance du joueur.

		*/
		
		
		GameObject line = GameObject.Find("link"+myPos);
		GameObject myLine = GameObject.Find("linkDone"+myPos);
		
		spritePositionneur.transform.position = plot1.transform.position;
		spritePositionneur.transform.eulerAngles = line.transform.eulerAngles;
		
		float distBetweenPlot = Vector3.Distance(plot1.transform.position, plot2.transform.position);
		
		int valDist1 = (int)tabDist[myPos];
		int valDist2 = (int)tabDist[myPos+1];
		int diffDist=valDist2-valDist1;
		// Same percentage mapping as above, this time for the current total. It also sets the
		// current line's height: the saved full height times the percentage over 100.
		float myPourcent=(100f/diffDist)*(myDist-valDist1);
		float yPos = (distBetweenPlot/100f)*myPourcent;
		spritePositionneur.transform.position+=spritePositionneur.transform.up*yPos;
			
		//calcul du pourcentage de la taille de la ligne jusqu'au joueur
		float lineSize = (float)tabOriginalSize[myPos];
		float scaleSize = (lineSize/100f)*myPourcent;
		myLine.transform.localScale = new Vector3(myLine.transform.localScale.x, scaleSize, myLine.transform.localScale.z);
	
		//calculer la position du marker
		if(marker==null)
			marker=Instantiate(markerPos,spritePositionneur.transform.position,Quaternion.identity) as GameObject;
		
		// The marker is tweened to the exact position, while its depth is fixed at -0.5 straight
		// away.
		iTween.MoveTo(marker, iTween.Hash("x",spritePositionneur.transform.position.x,"y",spritePositionneur.transform.position.y,"time",1,"EaseType","linear"));
		
		marker.transform.position = new Vector3(marker.transform.position.x,marker.transform.position.y,-0.5f); 
	
	}
	
	public IEnumerator moneyAnimation(int nb, GameObject ob){
	
		// The viewport point, in the 0 to 1 range, is used as the spawn position at depth 60.
		// Coins appear 0.05 s apart and each is sent "launch" with the coin bar as its target.
		Vector3 pos = Camera.main.WorldToViewportPoint(ob.transform.position);
		pos.z=60;
		
		for(int i = 0; i< nb; i++){
			GameObject c=Instantiate(Resources.Load("Prefabs/UI/coin2DShop", typeof(GameObject)), pos, Quaternion.identity) as GameObject;
			c.SendMessage("launch",GameObject.Find("coinBarre"));
			yield return new WaitForSeconds(0.05f);
			
		}
		yield return new WaitForSeconds(1);
	}

	public string setMoney(int howMany, bool init){
	
	
		// Negative amounts can lower the balance, which is clamped at 0. The new value is written
		// to the main label, copied to its child labels and stored in PlayerPrefs.
		money+=howMany;
		if(money<0)
			money=0;
		
		string str=arrangeNumber(""+money);
		
		moneyText.GetComponent<GUIText>().text = str;
		
		//apply to others similar money text
		foreach (Transform curMoney in moneyText.transform){
			curMoney.GetComponent<GUIText>().text=moneyText.GetComponent<GUIText>().text;
		}
		
		PlayerPrefs.SetInt("money", money);	
		
		return "done";
	}
	
	public string arrangeNumber(string str){
		
		// Thousands commas are inserted by string length only, for lengths 4 to 9; other lengths
		// come back unchanged. Example: "1500000" has length 7, so it becomes "1,500000" and then
		// "1,500,000".
		if(str.Length==4)
			str=str.Insert(1,",");
		else if(str.Length==5)
			str=str.Insert(2,",");
		else if(str.Length==6)
			str=str.Insert(3,",");
		else if(str.Length==7){
			str=str.Insert(1,",");
			str=str.Insert(5,",");			
		}else if(str.Length==8){
			str=str.Insert(2,",");
			str=str.Insert(6,",");			
		}else if(str.Length==9){
			str=str.Insert(3,",");
			str=str.Insert(7,",");			
		}		
		
		
		return str;
		
	}
		
	public GameObject placement(int distance){

		int index = 0;
		Vector3 pos; 		
	
		// Same segment search as in Start, except that a distance is capped only when strictly
		// above the last threshold.
		for(int wc=0; wc<tabDist.length; wc++){			
			int dist = (int)tabDist[wc];
			if(wc+1 <= tabDist.length-1){
				int dist2 = (int)tabDist[wc+1];
				if(distance >= dist && distance <= dist2 ){
					index=wc;
					break;
				}
			}else{
				index = tabDist.length-2;
				
				int maxDist = (int)tabDist[tabDist.length-1];
				if(distance > maxDist) distance=maxDist;
				break;
			} 
		}
		
		//calcul du pourcentage de la distance
		GameObject stline = GameObject.Find("link"+index);
		GameObject firstPlot = GameObject.Find("plot"+index);
		GameObject secondPlot = GameObject.Find("plot"+(index+1));
		// The balloon starts at the segment's line position, raised by 0.3 and placed in front at
		// depth -0.6. It is then pushed along the line's up direction by the distance's fraction
		// of the plot spacing.
		GameObject ballonTest=Instantiate(ballonFB,new Vector3(stline.transform.position.x,stline.transform.position.y+0.3f,-0.6f),Quaternion.identity) as GameObject;
		
		float distBetweenPlot = Vector3.Distance(firstPlot.transform.position, secondPlot.transform.position);
		int valDist1 = (int)tabDist[index];
		int valDist2 = (int)tabDist[index+1];
		int diffDist=valDist2-valDist1;
		float myPourcent=(100f/diffDist)*(distance-valDist1);
		float yPos = (distBetweenPlot/100f)*myPourcent;
		
		ballonTest.transform.position += stline.transform.up*yPos;
		
		return ballonTest;
		
		
		
	}


	public void Update(){
		// While tweening is true, the camera's parent eases toward the marker every frame. The
		// first press outside the buttons clears tweening, and nothing sets it back, so following
		// stops for good.
		if(marker!= null && tweening) iTween.MoveUpdate(transform.parent.gameObject,iTween.Hash("x",marker.transform.position.x,"y",marker.transform.position.y,"time",0.3f,"EaseType","easeOutCirc"));
		
		//EAU SCROLLVIEW
		offsetWater += waterScrollVector * Time.deltaTime;
		water.GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", offsetWater);
		water2.GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", -offsetWater);
		
		// All clicks are ignored while a button animation is running. A press on a button only
		// arms it; the action fires on a release over the same button.
		if(Input.GetMouseButtonDown(0) && inAnimation==false){
		
		
			if(btMenu.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onButton){
			onButton = true;
		}else if(btPlus.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onPlus){
			onPlus=true;
		}else{
			// A press anywhere else stops the follow tween and records the world point under the
			// cursor as the drag origin.
			tweening=false;
			iTween.Stop(transform.parent.gameObject);
			Vector3 sourisInWorld = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			init=sourisInWorld;
			scroll = true;
			
		}
		
		}else if(Input.GetMouseButtonUp(0)&& inAnimation==false){
			if(btMenu.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onButton){
				StartCoroutine(buttonAnimation(btMenu));
				
				onButton = false;
			}else if(btPlus.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onPlus){
				StartCoroutine(buttonAnimation(btPlus));
			
				onPlus = false;
			}
			scroll = false;
		}
		
		if(scroll == true){
			Vector3 newPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			// The view moves opposite to the cursor's offset from the drag origin, smoothed over
			// about 0.1 s, and is clamped to x from -1.7 to 18.5 and y from 0 to 9.
			Vector3 diff = new Vector3(newPos.x - init.x, newPos.y - init.y, -0.6f);
			Vector3 potentialDest = new Vector3(transform.parent.gameObject.transform.position.x - diff.x, transform.parent.gameObject.transform.position.y - diff.y, -0.6f);
			Vector3 ts = Vector3.SmoothDamp(transform.parent.gameObject.transform.position ,potentialDest,ref velocity , 0.1f);
			
			if(ts.x<-1.7f) ts.x=-1.7f;
			else if(ts.x>18.5f) ts.x=18.5f;
			
			if(ts.y<0) ts.y=0;
			else if(ts.y>9) ts.y=9;
			
			transform.parent.gameObject.transform.position = ts;
		}
	}



	public IEnumerator buttonAnimation(GameObject ob) {

		Vector3 obScale;
		inAnimation=true;
		// The plus button pulses its parent and the other buttons pulse themselves: a 10%
		// ping-pong scale for 0.2 s, then the saved scale is restored.
		if(ob.name!="btPlus"){
			obScale = ob.transform.localScale;
			
			iTween.ScaleTo(ob, iTween.Hash("x",ob.transform.localScale.x*1.1f,"y",ob.transform.localScale.y*1.1f,"easeType","linear","loopType","pingPong","time",0.1f));
			yield return new WaitForSeconds(0.2f);
			iTween.Stop(ob);
			ob.transform.localScale = obScale;
		}else{
			obScale = ob.transform.parent.gameObject.transform.localScale;
	
			iTween.ScaleTo(ob.transform.parent.gameObject, iTween.Hash("x",ob.transform.parent.gameObject.transform.localScale.x*1.1f,"y",ob.transform.parent.transform.localScale.y*1.1f,"easeType","linear","loopType","pingPong","time",0.1f));
			yield return new WaitForSeconds(0.2f);
			iTween.Stop(ob.transform.parent.gameObject);
			ob.transform.parent.transform.localScale = obScale;
		}
		
		switch(ob.name){
			// Choosing the menu starts the fade to the "menu" scene and leaves inAnimation set, so
			// the map takes no more input meanwhile.
			case "bt_menu":
				fade.SendMessage("fadeIn","menu");
			break;
			case "btPlus":
					// The plus button opens the "moremoney_game" popup and clears inAnimation so
					// the map responds to input again.
					GameObject manager = GameObject.Find("popupManager");
					manager.SendMessage("setPopup","moremoney_game");					
					inAnimation=false;
			 	break;
			 default:
			 break;
		}	
	}
}
