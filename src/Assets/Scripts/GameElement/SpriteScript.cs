/*
 * Drives the player sprite's reactions during a run: obstacle checks by raycast, trigger contacts
 * with the ramp end, pickups and flying creatures, plus effects, sounds and run records.
 * collisionSystem decides whether an obstacle ahead is smashed, which needs both statExplosion and
 * speed above that obstacle's thresholds, or whether the sprite dies against it. OnTriggerEnter
 * branches on the touched collider's name to launch the sprite, add fuel, pay coins or diamonds,
 * or knock down creatures. Handled objects are renamed, destroyed or stripped of colliders, so
 * each one reacts only once. updateRecord tracks best values and raises flags during a run, and
 * setNewRecord later saves only the flagged values to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public partial class SpriteScript : MonoBehaviour
{
	
	/// <summary>
	/// PlayOneShot lets overlapping clips play together instead of cutting each other off; id must
	/// be a valid index into soundTab.
	/// </summary>
	public virtual void playSound ( int id  )  {
		GetComponent<AudioSource>().PlayOneShot ( soundTab [ id ]  ) ;
	}

	public virtual void  collisionSystem (){
		RaycastHit hit = new RaycastHit();
			// The look-ahead distance grows with horizontal velocity: at velocity.x = 120 rayDist
			// is 2, and any speed below 60 gives less than 1, which the next line raises to 1.
			float rayDist = Mathf.Abs( gameObject.GetComponent<Rigidbody>().velocity.x / 60 );
		
		if(rayDist<1) rayDist=1;
		
		// The || chain short-circuits, so hit holds the first ray that hits, tried in the order
		// right, down, up, left, each out to 100 units; once one direction hits, the rest are not
		// cast.
		if( 
		   Physics.Raycast(transform.position,  transform.right, out hit, 100)
		   ||
		   Physics.Raycast(transform.position, -transform.up, out hit, 100) 
		   ||
		   Physics.Raycast(transform.position, transform.up, out hit, 100)
		   ||
		   Physics.Raycast(transform.position, -transform.right, out hit, 100)
	   )
		{
			
			// Smash or die is decided only within rayDist + 0.5, e.g. 1.5 units when rayDist is 1;
			// the dead check keeps a dead sprite from reacting again.
			if(hit.distance <= rayDist+0.5f && hit.collider.name == "obstacle" && !dead)
			{
				// The fracture component is used only in the smash branches below.
				SimpleFracture fracture = (SimpleFracture)hit.collider.gameObject.GetComponent(typeof(SimpleFracture));
				
				// The obstacle kind is read from the collider's parent name. Each kind needs
				// statExplosion and speed strictly above its thresholds: 20/30 here, then 50/50,
				// 75/60 and 90/70.
				if(hit.collider.gameObject.transform.parent.gameObject.name == "petiteMontagne")
				{
					if(statExplosion > 20 && speed > 30 )
					{
						// Renaming the parent first means this obstacle matches none of the
						// branches on later frames, so it is handled once.
						hit.collider.gameObject.transform.parent.gameObject.name = "deadObstacle";
						fxExplode(new Vector3(0,0,-0.1f),transform,1.5f);
						fracture.destroyMe(hit.point);
						playSound(0);
						scramble();
						
						//analytics custom parameter
						setArDestruction(groundElement.idObstacle);
						
						groundElement.setDestruct();
						// The achievement and mission keys follow obstacle size: destruction2
						// here, then destruction3 to destruction5 for larger kinds.
						StartCoroutine(achievManager.setAchievement("destruction2"));
						//MISSION
						missionSystemScript.updateChallenge(new object[]{"destruction2", 0});          
					}
					else
					{
						// Below the thresholds, the sprite is moved to the hit point's x, gets a
						// small effect and the crash sound, and dies with deathType "obstacle".
						hit.collider.gameObject.transform.parent.gameObject.name = "deadObstacle";
						Vector3 pos = transform.position;
						pos.x = hit.point.x;
						transform.position = pos;
						fxExplodePaf(new Vector3(0,0,-0.1f),transform);
						playSound(4);
						deathType= "obstacle";
						StartCoroutine (die ());
					}
				}
				else if (hit.collider.gameObject.transform.parent.gameObject.name == "grandeMontagne")
				{
				
					// Large mountains need statExplosion and speed both above 50.
					if(statExplosion > 50 && speed > 50  )
				    {
						hit.collider.gameObject.transform.parent.gameObject.name = "deadObstacle";
						fxExplode(new Vector3(0,0,-0.1f),transform,1.5f);
						fracture.destroyMe(hit.point);
						playSound(1);
						scramble();
				    	//analytics custom parameter
						setArDestruction(groundElement.idObstacle);                                                
				
						groundElement.setDestruct();
					    StartCoroutine(achievManager.setAchievement("destruction3"));
					    //MISSION
						missionSystemScript.updateChallenge(new object[]{"destruction3", 0});  
				    }
				    else
				    {
						hit.collider.gameObject.transform.parent.gameObject.name = "deadObstacle";
						Vector3 pos = transform.position;
						pos.x = hit.point.x;
						transform.position = pos;
						fxExplodePaf(new Vector3(0,0,-0.1f),transform);
						playSound(4);
						deathType= "obstacle";
						StartCoroutine (die ());
				    }
			    }
				else if (hit.collider.gameObject.transform.parent.gameObject.name == "petitIceberg")
				{
					// Small icebergs need statExplosion above 75 and speed above 60.
					if(statExplosion > 75  && speed > 60 )
					{
						hit.collider.gameObject.transform.parent.gameObject.name = "deadObstacle";
						fxExplode(new Vector3(0,0,-0.1f),transform,1.5f);
						fracture.destroyMe(hit.point);
						playSound(2);
						scramble();
						//analytics custom parameter
						setArDestruction(groundElement.idObstacle);                                                
				
						groundElement.setDestruct();
				        StartCoroutine(achievManager.setAchievement("destruction4"));
				        //MISSION
						missionSystemScript.updateChallenge(new object[]{"destruction4", 0}); 
				    }
				    else
				    {
						hit.collider.gameObject.transform.parent.gameObject.name = "deadObstacle";
						Vector3 pos = transform.position;
						pos.x = hit.point.x;
						transform.position = pos;
						fxExplodePaf(new Vector3(0,0,-0.1f),transform);
						playSound(4);
						deathType= "obstacle";
						StartCoroutine (die ());
				    }
			    }
				else if (hit.collider.gameObject.transform.parent.gameObject.name == "grandIceberg")
				{
				
					// Large icebergs need statExplosion above 90 and speed above 70; only this
					// kind starts endDestruction.
					if(statExplosion > 90  && speed > 70 )
				    {
						hit.collider.gameObject.transform.parent.gameObject.name = "deadObstacle";
						fxExplode(new Vector3(0,0,-0.1f),transform,1.5f);
						fracture.destroyMe(hit.point);
						playSound(3);                                                
						//analytics custom parameter
						setArDestruction(groundElement.idObstacle);
						
						groundElement.setDestruct();
				
						scramble();
						
						StartCoroutine(endDestruction());
						
				        StartCoroutine(achievManager.setAchievement("destruction5"));
					    //MISSION
						missionSystemScript.updateChallenge(new object[]{"destruction5", 0});  	
				    }
				    else
				    {
						hit.collider.gameObject.transform.parent.gameObject.name = "deadObstacle";
						Vector3 pos = transform.position;
						pos.x = hit.point.x;
						transform.position = pos;
						fxExplodePaf(new Vector3(0,0,-0.1f),transform);
						playSound(4);
						deathType= "obstacle";
						StartCoroutine (die ());
				    }
			    }
			}
			
			else if(hit.distance < 30 && hit.collider.name == "obstacle" && !dead)
			{
				// An obstacle beyond smash range but closer than 30 units only sets the
				// constraints to FreezeRotationZ, which replaces any other constraint flags.
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationZ;
			}
		}
	}

		

	
	/// <summary>
	/// Runs only while the endDestruction pref is 0; showEndGame("destruction") sets it to 1, so
	/// the ending plays once across sessions.
	/// </summary>
	public virtual IEnumerator endDestruction ()	{
		if(PlayerPrefs.GetInt("endDestruction") == 0)	{
    		// The 1.5 s delay comes before deathType is set and the sprite is hidden.
    		yield return new WaitForSeconds(1.5f);
    		deathType = "end";
    		
    
			// Only direct children named SpritePivot are deactivated, along with everything under
			// them.
			foreach(Transform child in transform) {
			    if(child.name == "SpritePivot")    {
			        child.gameObject.SetActiveRecursively (false);
			    }
			}

    		GameObject.Find("unityAnalytics").SendMessage("customEvent","ending_3_unlocked");
	    		
			// The ending prefab is created before die starts.
			showEndGame("destruction");
			StartCoroutine (die ());
		}
	}
	
	
	public virtual void  scramble (){
		// Shakes the camera's parent rather than the camera itself, by 0.2 on x and y for 0.7 s.
		iTween.ShakePosition(Camera.main.gameObject.transform.parent.gameObject, iTween.Hash("x",0.2f, "y",0.2f, "easeType", "linear", "time", 0.7f));
	}
	
	/// <summary>
	/// Saves only the stats whose flag updateRecord raised, so updateRecord must run first for
	/// anything to be written.
	/// </summary>
	public virtual void  setNewRecord (){
		if(maxDistanceRecord)
			PlayerPrefs.SetInt("maxDistance", maxDistance);
		
		if(maxAltitudeRecord)
			PlayerPrefs.SetInt("maxAltitude", maxAltitude);
		
		if(maxVolRecord)
			PlayerPrefs.SetInt("maxVol", maxVol);
		
		if(maxVitesseRecord)
			PlayerPrefs.SetInt("maxVitesse", maxVitesse);
		
		if(maxDestructionRecord)
			PlayerPrefs.SetInt("maxDestruction", maxDestruction);
	}
	
	/// <summary>
	/// A value must be strictly greater than the stored best to replace it and raise its flag;
	/// equal values change nothing. The time is floored for currentTime and truncated for maxVol,
	/// e.g. 12.7 gives 12.
	/// </summary>
	public virtual void updateRecord(int dist, int alti, float time, int vitesse, int nbDestruction){
		currentTime=(int)Mathf.Floor(time);
		if(dist>maxDistance){
			maxDistanceRecord=true;
			maxDistance=dist;
		}
		
		if(alti>maxAltitude){
			maxAltitudeRecord=true;
			maxAltitude=alti;
		}
		
		if(time>maxVol){
			maxVolRecord=true;
			maxVol=(int)time;
		}
		
		if(vitesse>maxVitesse){
			maxVitesseRecord=true;
			maxVitesse=vitesse;
		}
		
		if(nbDestruction>maxDestruction){
			maxDestructionRecord=true;
			maxDestruction=nbDestruction;
		}
				
		// These per-run maxima update silently and raise no record flags.
		if(dist>currentMaxDistance)
			currentMaxDistance=dist;
		
		if(vitesse>currentMaxVitesse)
			currentMaxVitesse=vitesse;
		
		if(alti>currentMaxAltitude)
			currentMaxAltitude=alti;
	}	
	
	
	
	/// <summary>
	/// The angle is folded and then mirrored: 200 becomes 160 and returns 200; -30 becomes 330 and
	/// returns 30; 90 returns 270.
	/// </summary>
	public virtual float  ClampAngle ( float angle,   float from,   float to  )  {

		if(angle>180) angle=360-angle;
		if(angle<0) angle=360+angle;

		return 360-angle;
	}
	
	/// <summary>
	/// Started from the endRampe branch; waitingLaunchTime turns true 3 s after the launch.
	/// </summary>
	public virtual IEnumerator  noMalusOnLaunch (){
			yield return new WaitForSeconds ( (float)3 );
			waitingLaunchTime = true;
	}
	
	
	/// <summary>
	/// Written as a coroutine, so each wait inside delays only the rest of that branch. Contacts
	/// are ignored once the sprite is dead.
	/// </summary>
	public virtual IEnumerator  OnTriggerEnter ( Collider col  ) {
           
		if(dead)yield break;
		
		if( col.name == "endRampe" ) 
		{
			float bonusTroll = 0;
			// Either costume adds 0.1 to the launch multiplier.
			if(costumeTroll || costumeSuper) bonusTroll = 0.1f;
			
			onRampe = false;
            startTimeInFly= Time.time;
           
			float power ;
            // A pending bonusLaunch scales speed using statRebond and launchPower, plays the bonus
            // sound, and is cleared so it applies to one launch only.
            if (bonusLaunch)
            {
            	playSound(6);
				slideVirtualSpeed=slideVirtualSpeed * ( 1 + (statRebond/10)/3 + bonusTroll );
				power = slideVirtualSpeed * launchPower;
				bonusLaunch=false;
			}
            else
            {			
	          // Without the bonus, the multiplier depends on whether statRebond is at least 1, and
	          // the impulse uses sliderPower.
	          if( statRebond>= 1 )slideVirtualSpeed=slideVirtualSpeed * ( 1 + (sliderPower/10)/3 + bonusTroll);
	          else slideVirtualSpeed=slideVirtualSpeed * ( 1 + sliderPower/4 + bonusTroll);
			  power = slideVirtualSpeed * sliderPower;
			}
			speed=slideVirtualSpeed;
            
			
			// The impulse is applied along the sprite's local right axis, in a single step.
			GetComponent<Rigidbody>().AddRelativeForce( Vector3.right * power,ForceMode.Impulse);
            // The slider drop, the end of the sliding effect and the flying broadcasts wait 0.2 s
            // after the impulse.
            yield return new WaitForSeconds ( 0.2f );
            
			if(withSlider)StartCoroutine(dropSlider(speed/2));
			slidingFX.slidingRampe(false);
			  fly = true;
			
			Camera.main.BroadcastMessage("isFlying",true);
			decor.BroadcastMessage("isFlying",true);

			// The UI block's x is chosen by screen aspect: 4:3 (1.33) gives -3, 16:9 (1.78) gives
			// -4.64, and 16:10 (exactly 1.6) falls through to -3.64.
			var aspect=Camera.main.aspect;
			if(aspect < 1.5f) iTween.MoveTo(blocUI, iTween.Hash("x",-3, "time", 0.5f, "islocal", true, "EaseType", "easeOutBounce"));
			else if(aspect > 1.6f) iTween.MoveTo(blocUI, iTween.Hash("x",-4.64f, "time", 0.5f, "islocal", true, "EaseType", "easeOutBounce"));
			else iTween.MoveTo(blocUI, iTween.Hash("x",-3.64f, "time", 0.5f, "islocal", true, "EaseType", "easeOutBounce"));
				
            // The jump button stays hidden in flight until a jumper trigger shows it again.
            btJump.GetComponent<GUITexture>().enabled = false;
            
            
            if(!accelerometre)
            	iTween.MoveTo(btPause.transform.parent.gameObject, iTween.Hash("y", 0.506f, "easeType", "linear", "time", 0.2f));
            	
            // The joystick and boost texture are set one second later, and the joystick only when
            // the accelerometer is off.
            yield return new WaitForSeconds ( 1.0f );

            // GARDER LE JOYSTICK A PART          
            if(!accelerometre)
            	obJoystick.SetActive(true);
            	
			if(withBooster) btBoost.GetComponent<GUITexture>().texture = btBoostUnpressed;
			
            // The boost button's position is saved at this moment, after the UI moves have been
            // started.
            btBoostPos = btBoost.transform.position;
			StartCoroutine(noMalusOnLaunch());
		}
		else if( col.name == "jumper" && !bonusLaunch)
		{
			// Jumpers are ignored while a bonus launch is still pending, and they show the button
			// only if statRebond is above 0.
			if(statRebond > 0) btJump.GetComponent<GUITexture>().enabled = true;
		}
		else if( col.name == "bidon" )
		{
			// Fuel is capped at 100: 80 plus 30 gives 100, and 50 plus 30 gives 80. One-shot
			// boosters get no fuel and no setFuel call, but still get the sound, progress and
			// pickup removal.
			if(fuelQuantity < 100 && !isOneshotBooster){
				if(fuelAddedPerBidon+fuelQuantity >= 100 && !isOneshotBooster)
					fuelQuantity=100;
				else if(fuelAddedPerBidon+fuelQuantity < 100 && !isOneshotBooster)
					fuelQuantity=fuelQuantity+fuelAddedPerBidon;
				else if(fuelQuantity <= 0 && !isOneshotBooster)
				{
					fuelQuantity=fuelQuantity + fuelAddedPerBidon;
					btBoost.GetComponent<GUITexture>().texture = btBoostUnpressed;
					float newAlpha = 0.5f;
					Color c = btBoost.GetComponent<GUITexture>().color;
					c.a = newAlpha;
					btBoost.GetComponent<GUITexture>().color = c;
				}
			}
			
			if(!isOneshotBooster)setFuel();
			
			playSound(8);
			achievManager.setMissionProgress("mission_bidon_1");
			achievManager.setMissionProgress("mission_bidon_2");
			achievManager.setMissionProgress("mission_bidon_3");

			//MISSION
            missionSystemScript.updateChallenge(new object[]{"fuel", 0});       

			
			// Destroying the can keeps the trigger from firing again on later frames.
			Destroy(col.gameObject);
			
		}
		else if( col.name == "coin" )
		{
			// With doubleGold the whole coin award runs twice, including each mission and
			// challenge update.
			if(doubleGold)
			{
				for (int i = 0; i < 2; i++)
				{
					MoneyIncrementation(1, transform.position, true);
					achievManager.setMissionProgress("mission_piece_1"); 
					achievManager.setMissionProgress("mission_piece_2");
					achievManager.setMissionProgress("mission_piece_3");
					//MISSION
					missionSystemScript.updateChallenge(new object[]{"coins", 0});                   
				}
			}
			else
			{
			    MoneyIncrementation(1, transform.position, true);
				achievManager.setMissionProgress("mission_piece_1"); 
				achievManager.setMissionProgress("mission_piece_2");
				achievManager.setMissionProgress("mission_piece_3");
				//MISSION
				missionSystemScript.updateChallenge(new object[]{"coins", 0});                   
			}
			
			
			Destroy(col.gameObject);
			
		}
		else if( col.name == "snowman" )
		{
			
			// Any snowman contact locks Z rotation. Above speed 15 the snowman dies and a third of
			// the speed is lost (30 becomes 20); otherwise the sprite stops dead.
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationZ;
			
			if(speed > 15){
				// Renaming the parent marks this snowman as handled.
				col.gameObject.transform.parent.gameObject.name = "deadSnowman";
				col.gameObject.transform.parent.gameObject.SendMessage("die");
				speed=speed-speed/3;
				
				//analytics custom parameter
				setArDestruction(groundElement.idObstacle);
				
				groundElement.setDestruct();
			    //MISSION
				missionSystemScript.updateChallenge(new object[]{"destruction1", 0});                   
				StartCoroutine(achievManager.setAchievement("destruction1"));
			}
			else
			{
				speed=0;
			}
		}
		else if( col.name == "colliderMammouth" )
		{
			
			// Hitting the mammoth sets off an explosion and a mid-air spin, then removes both this
			// collider and the balloon's collider, so the pair can't trigger twice.
			fxExplode(new Vector3(0,0,-0.1f),transform,1);
			
			chocAerien();

			Destroy(col);
			GameObject otherCol = GameObject.Find("colliderBallon");
			if(otherCol)
				Destroy(otherCol.GetComponent<Collider>());

		}
		else if( col.name == "colliderBallon" )
		{
			
			// Popping the balloon drops the mammoth and pays it out; mammouthCash picks the bonus
			// amount. The mammoth's collider is removed so the other outcome can't follow.
			fxExplodePaf(new Vector3(0,0,-0.1f),transform);
			//MISSION
	        missionSystemScript.updateChallenge(new object[]{"mammuth", 0});      
			achievManager.setMissionProgress("mission_mammouth_1"); 
			achievManager.setMissionProgress("mission_mammouth_2");
			achievManager.setMissionProgress("mission_mammouth_3");
			col.gameObject.transform.parent.gameObject.BroadcastMessage("changeAnimation");
			col.gameObject.transform.parent.gameObject.BroadcastMessage("fallDown");
			
			Destroy(col);
			GameObject otherCol = GameObject.Find("colliderMammouth");
			if(otherCol)
				Destroy(otherCol.GetComponent<Collider>());
			if(mammouthCash) StartCoroutine(MoneyIncrementationPack(paramManager.killMammouthWithBonus, transform.position, true));
	        else StartCoroutine(MoneyIncrementationPack(paramManager.killMammouth, transform.position, true));
			

		}
		else if( col.name == "colliderAlbatross" )
		{
			
			// The albatross counts as a spin card as well as an albatross; its sound plays 0.5 s
			// later.
			fxExplodePaf(new Vector3(0,0,-0.1f),transform);
			col.gameObject.transform.parent.gameObject.SendMessage("fallDown");
			//MISSION
			missionSystemScript.updateChallenge(new object[]{"spincards", 0});                   
			achievManager.setMissionProgress("mission_carte_1");
			achievManager.setMissionProgress("mission_carte_2");
			achievManager.setMissionProgress("mission_carte_3");
			achievManager.setMissionProgress("mission_albatros_1");
			achievManager.setMissionProgress("mission_albatros_2");
			achievManager.setMissionProgress("mission_albatros_3");
			StartCoroutine(MoneyIncrementationPack(paramManager.killAlbatros, transform.position, true));
			nbSpinCard++;
            yield return new WaitForSeconds ( 0.5f );
			playSound(9);
			
		}
		else if( col.name == "colliderAlbatrossDiamant" )
		{
			
			// The diamond albatross pays 10 diamonds at once and its coins 0.5 s later.
			fxExplodePaf(new Vector3(0,0,-0.1f),transform);
			col.gameObject.transform.parent.gameObject.SendMessage("fallDown");
			achievManager.setMissionProgress("mission_albatros_1");
			achievManager.setMissionProgress("mission_albatros_2");
			achievManager.setMissionProgress("mission_albatros_3");
			StartCoroutine(diamantIncrementationPack(10, transform.position, true));
			yield return new WaitForSeconds ( 0.5f );
			StartCoroutine(MoneyIncrementationPack(paramManager.killAlbatros, transform.position, true));
			playSound(9);
			
		}
		else if( col.name == "colliderDiamant" )
		{
			// Collecting the diamond removes the diamond albatross's collider, so only one of the
			// pair pays.
			StartCoroutine(diamantIncrementationPack(10, transform.position, true));
			col.gameObject.transform.parent.gameObject.BroadcastMessage("changeAnimation");
			
			Destroy(col);
			GameObject otherColAlbatrosDiamant = GameObject.Find("colliderAlbatrossDiamant");
			if(otherColAlbatrosDiamant)
				Destroy(otherColAlbatrosDiamant.GetComponent<Collider>());
			playSound(9);

		}
		else if( col.name == "colliderCarte" )
		{
			
			// Taking the card removes the albatross's collider, so only one of the pair pays.
			col.gameObject.transform.parent.gameObject.BroadcastMessage("changeAnimation");

			Destroy(col);
			GameObject otherColAlbatros = GameObject.Find("colliderAlbatross");
			if(otherColAlbatros)
				Destroy(otherColAlbatros.GetComponent<Collider>());
			playSound(9);
			//MISSION
			missionSystemScript.updateChallenge(new object[]{"spincards", 0});                   
			achievManager.setMissionProgress("mission_carte_1");
			achievManager.setMissionProgress("mission_carte_2");
			achievManager.setMissionProgress("mission_carte_3");
          	nbSpinCard++;
		}
	}
	
	
	
	
	
	
	/// <summary>
	/// The effect is spawned far off-screen, parented to papa, then placed at local offset v, so it
	/// follows papa; it plays sound 5.
	/// </summary>
	public virtual void  fxExplodePaf ( Vector3 v,   Transform papa  )  {
		GameObject pef = (GameObject)Instantiate(Resources.Load("Prefabs/explosionPaf"), new Vector3(1000, 1000, -0.6f), Quaternion.identity);
		pef.transform.parent=papa;
		Vector3 pos = pef.transform.localPosition;
		pos.x = v.x;
		pef.transform.localPosition = pos;
		pos = pef.transform.localPosition;
		pos.y = v.y;
		pef.transform.localPosition = pos;
		pos = pef.transform.localPosition;
		pos.z = v.z;
		pef.transform.localPosition = pos;
		playSound(5);
	}
	
	/// <summary>
	/// Same placement as fxExplodePaf, and x and y scale are also multiplied by scale while z is
	/// left as it is.
	/// </summary>
	public virtual void  fxExplode ( Vector3 v,   Transform papa,   float scale  )  {
		GameObject expl = (GameObject)Instantiate(Resources.Load("Prefabs/explosion"), new Vector3(1000, 1000, -0.6f), Quaternion.identity);
		expl.transform.parent=papa;
		Vector3 pos =expl.transform.localPosition;
		pos.x = v.x;
		expl.transform.localPosition = pos;
		pos = expl.transform.localPosition;
		pos.y = v.y;
		expl.transform.localPosition = pos;
		pos = expl.transform.localPosition;
		pos.z = v.z;
		expl.transform.localPosition = pos;
		pos=expl.transform.localScale;
		pos.x = expl.transform.localScale.x*scale;
		expl.transform.localScale=pos;
		pos=expl.transform.localScale;
		pos.y = expl.transform.localScale.y*scale;
		expl.transform.localScale=pos;
		playSound(5);
	}

	/// <summary>
	/// The constraints are replaced so the body can spin only around Z. The torque is speed times 4
	/// before speed drops to a third: speed 30 gives torque 120 and then speed 10.
	/// </summary>
	public virtual void  chocAerien (){
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		scramble();
		GetComponent<Rigidbody>().angularDrag = 0.6f;
		GetComponent<Rigidbody>().AddRelativeTorque (Vector3.forward* (speed * 4),ForceMode.Impulse);
		speed=speed/3;
	}



	/// <summary>
	/// Each known ending sets its PlayerPrefs flag and spawns its prefab at the origin into
	/// endStory; any other string does nothing and leaves endStory unchanged.
	/// </summary>
	public virtual void showEndGame(string t)	{
		switch (t)		{
	        case "brokenEarth":
	            PlayerPrefs.SetInt("endEarth", 1);
	            endStory = Instantiate(Resources.Load("Prefabs/END/end2", typeof(GameObject)), Vector3.zero,Quaternion.identity) as GameObject;
	            break;
	        case "atlantide":
	            PlayerPrefs.SetInt("endAtlantide", 1);
	            endStory = Instantiate(Resources.Load("Prefabs/END/end1", typeof(GameObject)), Vector3.zero,Quaternion.identity) as GameObject;
	            break;
	        case "distance":
	            PlayerPrefs.SetInt("endDistance", 1);
	            endStory = Instantiate(Resources.Load("Prefabs/END/end4", typeof(GameObject)), Vector3.zero,Quaternion.identity) as GameObject;
	            break;
	        case "destruction":
	            PlayerPrefs.SetInt("endDestruction", 1);
	            endStory = Instantiate(Resources.Load("Prefabs/END/end3", typeof(GameObject)), Vector3.zero,Quaternion.identity) as GameObject;
	            break;
	    }
	}


}
