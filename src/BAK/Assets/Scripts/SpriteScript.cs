/*
 * Runs the in-game tutorial popups and the player's slide down the launch ramp. helpAuto shows a
 * help bubble for a given type and makes the matching control flash, and closeHelp slides the
 * bubble away and greys that control. closeHelp then either shows the next queued help or restores
 * the game interface. The queue arListHelp keeps the help on screen at its head, so closeHelp
 * shifts it off before reading the next entry. FixedUpdate drives the ramp slide from slope angle
 * and taps, but does nothing while time is frozen or the help and animation flags are set.
 */
using UnityEngine;
using System.Collections;

public partial class SpriteScript : MonoBehaviour {

	/// <summary>
	/// Shows one help popup for type "boost", "boost2", "rebond" or "glider"; any other type
	/// creates nothing and only sets the flags. inAnimation stays true while the popup is being
	/// built and is cleared at the end.
	/// </summary>
	public virtual IEnumerator helpAuto(string type ){
		inAnimation = true;
		GameObject isHere = GameObject.Find("popHelp");
		while(isHere !=null)yield return null;
		string textHelp="";
		Hashtable hashHelp= new Hashtable();
		GameObject popHelp=null;
		float aspect = Camera.main.aspect; 
		Transform t = null;
		// activeHelp is what buttonAnimationTuto later passes to closeHelp, and inHelpScreen stops
		// FixedUpdate for as long as help is up.
		activeHelp = type;
		inHelpScreen=true;

		if( type=="boost"){
			// The text key carries the current part, so part 0 reads "boost0" and part 1 reads
			// "boost1" from the help table.
			string cType = type+helpBoostPart;
			hashHelp = paramManager.getShopData( "help");
			textHelp = (string)hashHelp[cType];
			// Every branch spawns the same popup prefab and differs only in the text key, the
			// bubble image and which control it highlights.
			popHelp =	Instantiate((GameObject)Resources.Load("Prefabs/UI/helpPopup" ), new Vector3(0.5f ,1.5f,0) ,Quaternion.identity);
			popHelp.name="popHelp";
			// Yielding a plain object pauses the coroutine until the next frame before the popup's
			// children are filled in.
			yield return popHelp;

			switch( helpBoostPart){

			case 0: 
					foreach(Transform child in popHelp.transform){
						t=child;
						if(t.name=="text"){
							t.GetComponent<GUIText>().text = textHelp;
						}
						else if(t.name=="bulle"){
							t.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("Images/UI/tuto_bubble/tuto_ig_04") ;
						}
						
					}
					btCloseHelp = GameObject.Find("btClose");
					StartCoroutine(popupTutoAnimation(popHelp,new Vector2(0.5f ,0.5f) ));
					// The boost button gets its unpressed texture and then pulses toward white
					// every 0.3 s until closeHelp stops the tween.
					btBoost.GetComponent<GUITexture>().texture =btBoostUnpressed;
					iTween.ColorTo(btBoost ,iTween.Hash("r",1,"g",1,"b",1 , "easeType","linear","loopType","pingPong","time",0.3f));

				   break;

			case 1: 
			foreach(Transform child in popHelp.transform){
					t=child;
					if(t.name=="text"){
						t.GetComponent<GUIText>().text = textHelp;
					}
					else if(t.name=="bulle"){
						t.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("Images/UI/tuto_bubble/tuto_ig_05") ;
					}
					
				}
				btCloseHelp = GameObject.Find("btClose");
				StartCoroutine(popupTutoAnimation(popHelp,new Vector2(0.5f ,0.5f) ));
				iTween.ColorTo(jaugeBooster ,iTween.Hash("r",1,"g",1,"b",1 , "easeType","linear","loopType","pingPong","time",0.3f));
				// The target x depends on screen aspect. At 4:3 (about 1.33) it is -3, at 16:9
				// (about 1.78) it is -4.64, and at 16:10 (exactly 1.6) neither test passes, so it
				// is -3.64.
				if(aspect <1.5f)	iTween.MoveTo(blocUI ,iTween.Hash("x", -3 ,"time" ,0.5f, "islocal", true ,"EaseType" ,"easeOutBounce"));
				else if(aspect >1.6f) iTween.MoveTo(blocUI ,iTween.Hash("x", -4.64f ,"time" ,0.5f, "islocal", true ,"EaseType" ,"easeOutBounce"));
				else iTween.MoveTo(blocUI ,iTween.Hash("x", -3.64f ,"time" ,0.5f, "islocal", true ,"EaseType" ,"easeOutBounce"));
				break;

			case 2: 
				foreach(Transform child in popHelp.transform){
						t=child;
						if(t.name=="text"){
							t.GetComponent<GUIText>().text = textHelp;
						}
						else if(t.name=="bulle"){
							t.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("Images/UI/tuto_bubble/tuto_ig_06") ;
						}
						
				}
				GameObject obHeat = GameObject.Find("jaugeHeat");
				iTween.ColorTo(obHeat ,iTween.Hash("r",1,"g",1,"b",1 , "easeType","linear","loopType","pingPong","time",0.3f));
				btCloseHelp = GameObject.Find("btClose");
				StartCoroutine(popupTutoAnimation(popHelp,new Vector2(0.5f ,0.5f) ));
				break;
			}

			// Part 1 is the last boost part that closeHelp leads to, so the first-time flag is
			// stored only once the player reaches it.
			if (helpBoostPart==1)
				PlayerPrefs.SetInt( "firstTimeBoost", 1);
			
		}

		else if( type == "boost2" ){
			// Each of the other help types records its first-time flag as soon as it is shown.
			PlayerPrefs.SetInt( "firstTimeHeat", 1);
			hashHelp = paramManager.getShopData( "help");
			textHelp = (string)hashHelp[type];
			popHelp =	Instantiate((GameObject)Resources.Load("Prefabs/UI/helpPopup" ), new Vector3(0.5f ,1.5f,0) ,Quaternion.identity);
			yield return popHelp;
			popHelp.name="popHelp";
			foreach(Transform child in popHelp.transform){
				t=child;
				if(t.name=="text"){
					t.GetComponent<GUIText>().text = textHelp;
				}
				else if(t.name=="bulle"){
					t.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("Images/UI/tuto_bubble/tuto_ig_06") ;
				}
				
			}
			GameObject obHeat = GameObject.Find("jaugeHeat");
			iTween.ColorTo(obHeat ,iTween.Hash("r",1,"g",1,"b",1 , "easeType","linear","loopType","pingPong","time",0.3f));
			btCloseHelp = GameObject.Find("btClose");
			StartCoroutine(popupTutoAnimation(popHelp,new Vector2(0.5f ,0.5f) ));
			if(aspect <1.5f)	iTween.MoveTo(blocUI ,iTween.Hash("x", -3 ,"time" ,0.5f, "islocal", true ,"EaseType" ,"easeOutBounce"));
			else if(aspect >1.6f) iTween.MoveTo(blocUI ,iTween.Hash("x", -4.64f ,"time" ,0.5f, "islocal", true ,"EaseType" ,"easeOutBounce"));
			else iTween.MoveTo(blocUI ,iTween.Hash("x", -3.64f ,"time" ,0.5f, "islocal", true ,"EaseType" ,"easeOutBounce"));

		}
		else if( type == "rebond" ){

			PlayerPrefs.SetInt( "firstTimeRebond", 1);
			hashHelp = paramManager.getShopData( "help");
			textHelp = (string)hashHelp[type];
			popHelp =	Instantiate((GameObject)Resources.Load("Prefabs/UI/helpPopup" ), new Vector3(0.5f ,1.5f,0) ,Quaternion.identity);
			yield return popHelp;
			popHelp.name="popHelp";
			foreach(Transform child in popHelp.transform){
				t=child;
				if(t.name=="text"){
					t.GetComponent<GUIText>().text = textHelp;
				}
				else if(t.name=="bulle"){
					t.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("Images/UI/tuto_bubble/tuto_ig_07") ;
				}
				
			}
			btCloseHelp = GameObject.Find("btClose");
			StartCoroutine(popupTutoAnimation(popHelp,new Vector2(0.5f ,0.5f) ));
			// The jump button is made visible for this help, and closeHelp's "rebond" branch hides
			// it again.
			btJump.GetComponent<GUITexture>().enabled = true;
			iTween.ColorTo(btJump ,iTween.Hash("r",1,"g",1,"b",1 , "easeType","linear","loopType","pingPong","time",0.3f));
		}
		else if( type == "glider" ){

			PlayerPrefs.SetInt( "firstTimeGlider", 1);
			hashHelp = paramManager.getShopData( "help");
			textHelp = (string)hashHelp[type];
			popHelp =	Instantiate((GameObject)Resources.Load("Prefabs/UI/helpPopup" ), new Vector3(0.5f ,1.5f,0) ,Quaternion.identity);
			popHelp.name="popHelp";
			yield return popHelp;
			btCloseHelp = GameObject.Find("btClose");
			foreach(Transform child in popHelp.transform){

				t=child;
				if(t.name=="text"){
				t.GetComponent<GUIText>().text = textHelp;
				}
				else if(t.name=="bulle"){
					t.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("Images/UI/tuto_bubble/tuto_ig_02") ;
				}
				
			}
			StartCoroutine(popupTutoAnimation(popHelp,new Vector2(0.5f ,0.5f) ));


		}

		// Only the popup build is guarded by inAnimation; the popup's own entry animation runs on
		// in its separate coroutine.
		inAnimation=false;

		
	}



	/// <summary>
	/// Dismisses the popup named "popHelp" for the given help type, waits 0.5 s for the slide-out,
	/// and then destroys it. "boost0" moves on to boost part 1. Every other handled type removes
	/// the head of arListHelp and then either shows the next entry or restores the interface.
	/// </summary>
	public virtual IEnumerator closeHelp(string type) {
		helpInClose=true;
		// Clearing the close-button reference here means helpAuto must find it again for the next
		// popup.
		btCloseHelp = null;
		GameObject popup = GameObject.Find("popHelp");
		if (type == "boost") {
			string ctype = type+helpBoostPart;

			// Part 0 does not shift the queue, so "boost" stays at the head while its second part
			// is shown.
			if(ctype=="boost0"){
				helpBoostPart++;
					iTween.MoveTo(popup ,iTween.Hash("y",-0.5f , "time" ,0.3f, "EaseType" ,"linear"));
					iTween.Stop(btBoost);
				    // Color is a struct, so each channel is changed on a copy and written back.
				    // The three steps leave r, g and b at 0.5 and alpha untouched.
				    Color b = btBoost.GetComponent<GUITexture>().color;
					float z = b.b = .5f ;
					Color gr =btBoost.GetComponent<GUITexture>().color=b;
				    Color c =btBoost.GetComponent<GUITexture>().color;
					float y = c.g = z ;
				    Color gy =btBoost.GetComponent<GUITexture>().color= c;
					Color r =btBoost.GetComponent<GUITexture>().color;
					float x = r.r = y ;
				    btBoost.GetComponent<GUITexture>().color = r;
				    btBoost.GetComponent<GUITexture>().texture =null;
					yield return new WaitForSeconds( .5f );
				   Destroy (popup);
				   helpInClose=false;
				    // helpBoostPart is now 1, so this call shows the "boost1" text. The method
				    // then falls through to the final flag resets.
				    StartCoroutine( helpAuto("boost"));
			}

			else if( ctype=="boost1"){
				iTween.MoveTo(popup ,iTween.Hash("y",-0.5f , "time" ,0.3f, "EaseType" ,"linear"));
				iTween.Stop(jaugeBooster);
				iTween.ColorTo(jaugeBooster ,iTween.Hash("r",0.5f,"g",0.5f,"b",0.5f , "easeType","linear","time",0.1f));
				iTween.MoveTo(popup ,iTween.Hash("y",-0.5f , "time" ,0.3f, "EaseType" ,"linear"));
				iTween.MoveTo(blocUI ,iTween.Hash("x", -9,"time" ,0.3f, "islocal", true ,"EaseType" ,"linear"));
				yield return new WaitForSeconds(.5f);
				Destroy(popup);
				// Shift drops the help that was just closed, so the element now at index 0 is the
				// next one to show.
				arListHelp.Shift();
				// When more help is queued, the next popup starts and yield break skips the
				// restore steps, so inHelpScreen stays true between popups.
				if(arListHelp.length >=1 ){
					helpInClose=false;

					this.StartCoroutine(	this.helpAuto((string)arListHelp[0]));
					yield break;

				}

				// With the queue empty, the game resumes: FixedUpdate runs again, the camera gets
				// an "enabled" message with true, and the launch bar returns to its start
				// position.
				inHelpScreen = false ;
				Camera.main.SendMessage("enabled" ,true); 
				barLaunch.transform.localPosition = new Vector3( 0, 1,7.2f);
		
				showInterface();
				inAnimation = false;
				activeHelp=string.Empty;

			}
		}
		else if (type == "boost2") {
			iTween.MoveTo(popup ,iTween.Hash("y",-0.5f , "time" ,0.3f, "EaseType" ,"linear"));
			iTween.MoveTo(blocUI ,iTween.Hash("x", -9,"time" ,0.3f, "islocal", true ,"EaseType" ,"linear"));
			GameObject obHeat = GameObject.Find("jaugeHeat");
			iTween.Stop(obHeat);
			iTween.ColorTo(obHeat ,iTween.Hash("r",0.5f,"g",0.5f,"b",0.5f , "easeType","linear","time",0.1f));
			yield return new WaitForSeconds(.5f);
			Destroy(popup);
			arListHelp.Shift();
			if(arListHelp.length >=1 ){
				helpInClose=false;
				
				this.StartCoroutine(	this.helpAuto((string)arListHelp[0]));
				yield break;
				
			}
			
			inHelpScreen = false ;
			Camera.main.SendMessage("enabled" ,true); 
			barLaunch.transform.localPosition = new Vector3( 0, 1,7.2f);
			showInterface();
			inAnimation = false;
			activeHelp=string.Empty;

		}
			else if( type == "rebond" ){

			iTween.MoveTo(popup ,iTween.Hash("y",-0.5f , "time" ,0.3f, "EaseType" ,"linear"));
			iTween.Stop(btJump);
			Color b = btJump.GetComponent<GUITexture>().color;
			float z = b.b = .5f ;
			Color gr =btJump.GetComponent<GUITexture>().color=b;
			Color c =btJump.GetComponent<GUITexture>().color;
			float y = c.g = z ;
			Color gy =btJump.GetComponent<GUITexture>().color= c;
			Color r =btJump.GetComponent<GUITexture>().color;
			float x = r.r = y ;
			btJump.GetComponent<GUITexture>().color = r;
			// Unlike the boost button, the jump button is greyed and then hidden again, undoing
			// what helpAuto enabled for this help.
			btJump.GetComponent<GUITexture>().enabled = false;
			yield return new WaitForSeconds( .5f );
			Destroy (popup);
			arListHelp.Shift();
			if(arListHelp.length >=1 ){
				helpInClose=false;
				
				this.StartCoroutine(	this.helpAuto((string)arListHelp[0]));
				yield break;
				
			}
			else
			inHelpScreen = false ;
			Camera.main.SendMessage("enabled" ,true); 
			barLaunch.transform.localPosition = new Vector3( 0, 1,7.2f);
			showInterface();
			inAnimation = false;
			activeHelp=string.Empty;

		}
		else if( type == "glider" ){
			// The glider help highlights no control, so only the popup needs to be removed.
			iTween.MoveTo(popup ,iTween.Hash("y",-0.5f , "time" ,0.3f, "EaseType" ,"linear"));
			yield return new WaitForSeconds( .5f );
			Destroy (popup);
			arListHelp.Shift();
			if(arListHelp.length >=1 ){
				helpInClose=false;
				
				this.StartCoroutine(	this.helpAuto((string)arListHelp[0]));
				yield break;
				
			}
			inHelpScreen = false ;
			Camera.main.SendMessage("enabled" ,true);
			barLaunch.transform.localPosition = new Vector3( 0, 1,7.2f);
			showInterface();
			inAnimation = false;
			activeHelp=string.Empty;

		}
		// These resets run on every path that does not yield break, including "boost0" and unknown
		// types.
		inAnimation=false;
		helpInClose =false;
	}
				
	/// <summary>
	/// Holds a tap until one FixedUpdate step consumes it, so each tap is acted on in at most one
	/// physics step. A tap arriving while the step returns early stays pending until the next step
	/// that runs.
	/// </summary>
	private bool tapPendingForStep;

	/// <summary>
	/// Restores normal time after a pause and removes the pause screen.
	/// </summary>
	public virtual void unPaused(){
		inPause = false ;
		Destroy(pauseScreen);
		Time.timeScale = 1;


	}

	/// <summary>
	/// Moves the sprite along the ramp each physics step, adding speed from the slope angle and
	/// from taps. Off the ramp, it only checks whether flyType should change from "none".
	/// </summary>
	public virtual void FixedUpdate(){

		if( Time.timeScale == 0 || inHelpScreen || inAnimation)return;
		// The tap is cleared before the button check, so a tap on pause, plus, diamond or mission
		// is thrown away and also skips this step's movement.
		bool tapThisStep = tapPendingForStep;
		tapPendingForStep = false;
		if(tapThisStep)
			if(btPause.GetComponent<GUITexture>().HitTest(Input.mousePosition)||
			btPlus.GetComponent<GUITexture>().HitTest(Input.mousePosition)||
			btPlusDiamond.GetComponent<GUITexture>().HitTest(Input.mousePosition)||
			btMission.GetComponent<GUITexture>().HitTest(Input.mousePosition))
			return;

		if(onRampe){
			RaycastHit hit = new RaycastHit();
			// A ray of length 1 straight below the sprite finds the slope surface. With no hit
			// there is no movement this step, but taps are still handled.
			if( (  Physics.Raycast( transform.position , -transform.up , out hit , 1)) ){
				
				// Only the z component of the rotation from up to the surface normal is copied
				// into the pivot and then into the sprite, tilting it with the slope.
				Quaternion rotHit = Quaternion.FromToRotation(Vector3.up , hit.normal);
				pivot.transform.position = new Vector3(pivot.transform.position.x ,pivot.transform.position.y ,0) ;
				pivot.transform.rotation = new Quaternion(pivot.transform.rotation.x , pivot.transform.rotation.y , rotHit.z , pivot.transform.rotation.w );
				pivot.transform.position = hit.point ;
				transform.rotation =new Quaternion(transform.rotation.x , transform.rotation.y ,pivot.transform.rotation.z,transform.rotation.w);
				transform.position = spriteFixation.position;


			
		
				// Past x = -15 the slide is over: the pingu is unparented and made fixed, and the
				// launch bar is destroyed once, since its null check stops a second Destroy.
				if(transform.position.x > -15  ){
						
						pingu.transform.parent = null;
						if(barLaunch != null){
							Destroy(barLaunch);
							barLaunch = null;
						}
						pingu.SendMessage("setFPSpingu" , 0);
						pingu.SendMessage("setFixe");
					
					
					
					}else {
						// The pingu's frame rate grows with speed; at speed 2.5 it gets 10 +
						// floor(10) = 20.
						if (speed > 0) pingu.SendMessage("setFPSpingu" , (int)(10+Mathf.Floor(speed*4)));
						// The power bar shrinks as speed rises. Its scale is 1 at speed 0 and 0.5
						// at speed 2.5, and any speed above 5 gives a negative value that is
						// clamped to 0.
						float scalePower = 1-speed *20*0.01f; 
						Vector3 scale =barPower.transform.localScale ;
						scale.x =scalePower ;
						barPower.transform.localScale =scale;
					if(barPower.transform.localScale.x <0 ) {
						
						float p = 0;
						Vector3 s =barPower.transform.localScale ;
						s.x =p ;
						barPower.transform.localScale = s;
						
						}
				}
				
				// In FixedUpdate, Time.deltaTime gives the fixed step, so the distance per step is
				// speed times that step.
				transform.Translate(Vector3.right * speed * Time.deltaTime);


				// The nested tests reduce to two bands. From 260 to 290 degrees the gain is scaled
				// by sliderPower; from 290 up to 320 a fixed gain applies. Other angles add
				// nothing.
				if(transform.eulerAngles.z > 260) {
					if( transform.eulerAngles.z < 320){
						if(transform.eulerAngles.z >260 ){
							if(transform.eulerAngles.z< 290){
								if(costumePanda||costumeSuper){
									// The panda and super costumes get 0.4 per step in the steep
									// band instead of 0.3. In the gentler band only the panda gets
									// a bonus.
									speed = speed+(.4f)*sliderPower;
									slideVirtualSpeed+=(.4f)*sliderPower;
								}
								else{
									speed = speed+(.3f)*sliderPower;
									slideVirtualSpeed+=(.3f)*sliderPower;
								}
								
							}else{
								if(costumePanda){
									speed = speed+(.15f);
									slideVirtualSpeed+=(.15f);
								}
								else {
									speed = speed+(.1f);
									slideVirtualSpeed+=(.1f);
								}
							}
							
						}
					}
				}
				// speed is capped at 40, but slideVirtualSpeed gets the same gains without a cap.
				if(speed > 40 ) speed = 40 ;
				
			}

	
			// Taps count only while the launch bar still exists, that is, before the sprite passes
			// x = -15.
			if(tapThisStep&& barLaunch != null && !inAnimation){
						// The first tap removes the tap hint and finger, starts the sliding effect
						// and sets finger to null, so this block runs only once.
						if(finger!=null){
							slidingFX.slidingRampe(true);
							Destroy(txtTapote);
							actionManager.SendMessage("setActive",false);
							Destroy(finger);
							finger = null ;
						}
							// Each tap below 5 adds 0.35. From 0, fourteen taps reach 4.9 and the
							// fifteenth reaches 5.25, which shows maxPower. The next tap clamps
							// speed back to 5.
							if(speed <5){
							// panicButton skips the tapping and jumps straight to the maximum
							// speed of 5.
							if( panicButton ){
									speed = 5; 
									if(! maxPower.GetComponent<Renderer>().enabled)
									maxPower.GetComponent<Renderer>().enabled = true ;
									
								}
							else{
								// The pig costume adds 0.48 per tap, so it passes 5 on the
								// eleventh tap (5.28).
								if(costumePig)
								speed = speed +.48f;
								else
								speed = speed+(.35f);
								if( speed >= 5 && !maxPower.GetComponent<Renderer>().enabled)
								maxPower.GetComponent<Renderer>().enabled = true ;
							}
							
							 // While tapping, slideVirtualSpeed is reset to the tapped speed,
							 // dropping any slope gains made so far.
							 slideVirtualSpeed= speed ; 
							}else {
								speed = 5 ;
								slideVirtualSpeed = 5 ; }
						  }
		}else if (flyType == "none"){
					// Once the ground object has scrolled past x = -36 and the sprite is below y =
					// 0.5, flyType changes from "none" to "nothing".
					if(obSol.transform.position.x < -36 ){
							if(transform.position.y < .5f)
							flyType = "nothing";					}
						}

			
	}

	
	/// <summary>
	/// Pulses a tutorial button for 0.2 s and then closes the current help through closeHelp with
	/// activeHelp.
	/// </summary>
	public virtual IEnumerator buttonAnimationTuto(GameObject ob){
		inAnimation = true;
				Vector3 obScale = new Vector3(0,0,0);
				// The scale is saved before the pulse tween starts, because the tween keeps
				// changing it.
				obScale = ob.transform.localScale;
				iTween.ScaleTo(ob ,iTween.Hash("x" ,ob.transform.localScale.x*1.1f,"y", ob.transform.localScale.y*1.1f, "easeType","linear","loopType","pingPong","time" ,.1f));
		yield return new WaitForSeconds(.2f);
				// The tween is stopped first so that it cannot overwrite the restored scale.
				iTween.Stop(ob);
				ob.transform.localScale = obScale ;
				StartCoroutine( closeHelp(activeHelp));
	}
}
