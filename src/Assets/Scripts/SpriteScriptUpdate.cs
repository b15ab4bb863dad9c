using System;
using UnityEngine;
using Array = UnityScript.Lang.Array;

public partial class SpriteScript : MonoBehaviour
{

	#region Update Gameplay
	/**
	** Update de la gameplay. Call toute les frames, appelle les fonctions principales pendant la partie
	**/
	public virtual void Update()
	{
		//keep the frame's tap for the next physics step (FixedUpdate)
		if( Time.timeScale == 0 || inHelpScreen || inAnimation) tapPendingForStep = false;
		else if(Input.GetMouseButtonDown(0)) tapPendingForStep = true;
		//Lock the rotation on Z Axe
		Quaternion rot = transform.rotation;
		// Zero the x and then the y component of the rotation quaternion, leaving only z and w, so
		// the body only turns about the Z axis even when physics tilts it.
		float rz = 0;
		rot.x= rz;
		transform.rotation = rot;
		int y = 0;
		Quaternion rot2 = transform.rotation;
		float rz2 = y;
		rot2.y = rz2;
		transform.rotation = rot2;
		// The revive window closes here once timerRevive seconds have passed since initTimerRevive
		// and the revive popup is not open. The heart is hidden first, so this branch runs only
		// once per window.
		if(HEART.GetComponent<GUITexture>().enabled && !popupReviveHere && !(Time.time - initTimerRevive < timerRevive))
		{
			//Disable the heart
			HEART.GetComponent<GUITexture>().enabled = false;
			
			//End of the revive time, so in this scenario, we go to card spin or scoreboard
			if(nbSpinCard > 0)
				goToSpin();
			else
				StartCoroutine(gotoScoreBoard());
		}
		else if(inHelpScreen)
		{
			//We're about to play the tutorial at the beig game start
			if(Input.GetMouseButtonDown(0))
			{
				//call to the close help function if the player touch the close cross
				if(btCloseHelp && btCloseHelp.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !helpInClose && !onCloseHelp && !inAnimation)
					onCloseHelp = true;
			}
			else if(Input.GetMouseButtonUp(0))
			{
				//call to the close help function if the player touch the close cross
				if(!helpInClose && onCloseHelp && btCloseHelp && btCloseHelp.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !helpInClose && onCloseHelp && !inAnimation)
				{
					// Closing the help needs a press on the cross (onCloseHelp set above) followed
					// by a release over it. A release without that press does nothing.
					StartCoroutine(buttonAnimationTuto(btCloseHelp));
					onCloseHelp = false;
				}
			}
		}
		else
		{
			//we don't want the controles while the animations are playing or the timescale is stoped
			if(inAnimation || Time.timeScale == 0 || reviveAnimation)
				return;
			
			
			//controled by the accelerometer
			if(accelerometre)
			{
				//Used to detect the begening of the touch
				if(Input.GetMouseButtonDown(0)) //MOUSE METHOD
				{
					//detect if the player touch the pause button
					if(btPause.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !inPause && !onPause && !popupReviveHere)
					{
						// A press only arms the button. The action runs on release over the same
						// button (pause at 138). Returning here skips every other button and the
						// game rules for this frame.
						onPause = true;
						return;
					}
					//detect if the player touch the plus button
					else if(btPlus.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !inPause && !onPlus && !popupReviveHere && gfxPlusMoney.enabled)
					{
						// Armed only while gfxPlusMoney is shown. The release test at 148 checks
						// the same condition, so hiding it mid-press cancels the click.
						onPlus = true;
						return;
					}
					//detect if the player touch the plus diamond button
					else if(btPlusDiamond.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !inPause && !onPlusDiamond && !popupReviveHere && gfxPlusDiamond.enabled)
					{
						onPlusDiamond = true;
						return;
					}
						
					//detect if the player touch the jump button and we are in a revive level
					else if(btJump.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !inPause && !onJump && btJump.GetComponent<GUITexture>().enabled && !popupReviveHere)
					{
						// Jump is the one top button that starts its animation on press. Its
						// release at 182 only clears the flag.
						StartCoroutine(buttonAnimation(btJump));
						onJump = true;
						return;
					}
					else if(popupReviveHere)
					{
						// Revive popup buttons are tested only when no top button matched. While
						// the popup is up, the top buttons are excluded by !popupReviveHere, so
						// only these can arm.
						if(btYesRevive.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBtYesRevive)
						{
							onBtYesRevive = true;
							return;
						}
						else if(btNoRevive.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBtNoRevive)
						{
							onBtNoRevive = true;
							return;
						}
						else if(btYesReviveNoHeart.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBtYesReviveNoHeart)
						{
							onBtYesReviveNoHeart = true;
							return;
						}
						else if(btNoReviveNoHeart.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBtNoReviveNoHeart)
						{
							onBtNoReviveNoHeart = true;
							return;
						}
						else if(btYesReviveIAP.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBtYesReviveIAP)
						{
							onBtYesReviveIAP = true;
							return;
						}
						else if(btNoReviveIAP.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBtNoReviveIAP)
						{
							onBtNoReviveIAP = true;
							return;
						}
					}
					
				}
				//Used to detect the end of the touch
				else if(Input.GetMouseButtonUp(0)) //MOUSE METHOD
				{
					//ckeck if the player click the pause button
					if(btPause.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !inPause && onPause && !popupReviveHere)
					{
						// Pause fires only if the press began on pause (onPause) and the release
						// is over it too. Sliding onto the button and releasing does nothing.
						StartCoroutine(buttonAnimation(btPause));
						onPause = false;
						return;
					}
					else
					{
						// Any release that is not a valid pause click disarms pause, so a press on
						// pause that ends elsewhere is dropped.
						onPause = false;
						
						//ckeck if the player click the plus button
						if(btPlus.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !inPause && onPlus && !popupReviveHere && gfxPlusMoney.enabled)
						{
							StartCoroutine(buttonAnimation(btPlus));
							onPlus = false;
							return;
						}
						//ckeck if the player click the plus diamond button
						else if(btPlusDiamond.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !inPause && onPlusDiamond && !popupReviveHere && gfxPlusDiamond.enabled)
						{
							StartCoroutine(buttonAnimation(btPlusDiamond));
							onPlusDiamond = false;
							return;
						}
						//ckeck if the player touch the revive button (the heart) and call the PopupRevive function if he do
						else if(HEART.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !inPause && HEART.GetComponent<GUITexture>().enabled)
						{
							// The heart needs no press flag: releasing over it opens the revive
							// popup directly.
							popupReviveHere = true;
							StartCoroutine(buttonAnimation(HEART));
							return;
						}
						//this one is called only if the heart disapear before the end of the revive time. We go to cardspin in this scenario
						else if(HEART.GetComponent<GUITexture>().enabled && !inPause)
						{
							// A release anywhere else while the heart is visible and the game is
							// not paused ends the revive window early, the same way the timeout at
							// 28 does.
							HEART.GetComponent<GUITexture>().enabled = false;
							
							//End of the revive time, so in this scenario, we go to card spin or scoreboard
							if(nbSpinCard > 0)
								goToSpin();
							else
								StartCoroutine(gotoScoreBoard());
							return;
						}
						//check if the player click on the jump button
						else if(btJump.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !inPause && onJump && btJump.GetComponent<GUITexture>().enabled && !popupReviveHere)
						{
							// Release over jump just disarms it. The jump animation already
							// started on press.
							onJump = false;
							return;
						}
						else if(popupReviveHere)
						{
							//check if the player click on YesRevive button
							if(btYesRevive.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtYesRevive)
							{
								StartCoroutine(buttonAnimation(btYesRevive));
								onBtYesRevive = false;
								return;
							}
							//check if the player click on NoRevive button
							else if(btNoRevive.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtNoRevive)
							{
								StartCoroutine(buttonAnimation(btNoRevive));
								onBtNoRevive = false;
								return;
							}
							//check if the player click on YesReviveNoHeart button
							else if(btYesReviveNoHeart.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtYesReviveNoHeart)
							{
								StartCoroutine(buttonAnimation(btYesReviveNoHeart));
								onBtYesReviveNoHeart = false;
								return;
							}
							//check if the player click on NoReviveNoHeart button
							else if(btNoReviveNoHeart.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtNoReviveNoHeart)
							{
								StartCoroutine(buttonAnimation(btNoReviveNoHeart));
								onBtNoReviveNoHeart = false;
								return;
							}
							//check if the player click on YesReviveIAP button
							else if(btYesReviveIAP.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtYesReviveIAP)
							{
								StartCoroutine(buttonAnimation(btYesReviveIAP));
								onBtYesReviveIAP = false;
								return;
							}
							//check if the player click on NoReviveIAP button
							else if(btNoReviveIAP.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBtNoReviveIAP)
							{
								StartCoroutine(buttonAnimation(btNoReviveIAP));
								onBtNoReviveIAP = false;
								return;
							}
						}
						// Reached only when the release matched none of the buttons above, so any
						// armed plus buttons are dropped.
						onPlus = false;
						onPlusDiamond = false;
					}
				}
			}
			else //controled by screen touch
			{
				// Touches are scanned in index order. The first one that hits a button returns, so
				// later touches in the same frame are not processed.
				if(Input.touchCount > 0)
				{
					//Used to detect the begening of the touch
					for(int i = 0; i < Input.touchCount; i++)
					{
						// Only the Began and Ended phases are handled. Moved and Stationary
						// touches are ignored, so a finger that slides off a button keeps it armed
						// until it lifts.
						if(Input.GetTouch(i).phase == TouchPhase.Began ) //TOUCH METHOD
						{
							//detect if the player touch the pause button
							if(btPause.GetComponent<GUITexture>().HitTest((Vector3)Input.GetTouch(i).position) && !inPause && !onPause && !popupReviveHere)
							{
								onPause = true;
								return;
							}
							//detect if the player touch the plus button
							else if(btPlus.GetComponent<GUITexture>().HitTest((Vector3)Input.GetTouch(i).position) && !inPause && !onPlus && !popupReviveHere && gfxPlusMoney.enabled)
							{
								onPlus = true;
								return;
							}
							//detect if the player touch the plus diamond button
							else if(btPlusDiamond.GetComponent<GUITexture>().HitTest((Vector3)Input.GetTouch(i).position) && !inPause && !onPlusDiamond && !popupReviveHere && gfxPlusDiamond.enabled)
							{
								onPlusDiamond = true;
								return;
							}
							//detect if the player touch the jump button and we are in a revive level
							else if(btJump.GetComponent<GUITexture>().HitTest((Vector3)Input.GetTouch(i).position) && !inPause && !onJump && btJump.GetComponent<GUITexture>().enabled && !popupReviveHere)
							{
								StartCoroutine(buttonAnimation(btJump));
								onJump = true;
								return;
							}
							else if(popupReviveHere)
							{
								//check if the player click on YesRevive button
								if(btYesRevive.GetComponent<GUITexture>().HitTest((Vector3)Input.GetTouch(i).position) && !onBtYesRevive)
								{
									onBtYesRevive = true;
									return;
								}
								//check if the player click on NoRevive button
								else if(btNoRevive.GetComponent<GUITexture>().HitTest((Vector3)Input.GetTouch(i).position) && !onBtNoRevive)
								{
									onBtNoRevive = true;
									return;
								}
								//check if the player click on YesRevive button
								else if(btYesReviveNoHeart.GetComponent<GUITexture>().HitTest((Vector3)Input.GetTouch(i).position) && !onBtYesReviveNoHeart)
								{
									onBtYesReviveNoHeart = true;
									return;
								}
								//check if the player click on NoRevive button
								else if(btNoReviveNoHeart.GetComponent<GUITexture>().HitTest((Vector3)Input.GetTouch(i).position) && !onBtNoReviveNoHeart)
								{
									onBtNoReviveNoHeart = true;
									return;
								}
								//check if the player click on YesReviveIAP button
								else if(btYesReviveIAP.GetComponent<GUITexture>().HitTest((Vector3)Input.GetTouch(i).position) && !onBtYesReviveIAP)
								{
									onBtYesReviveIAP = true;
									return;
								}
								//check if the player click on NoReviveIAP button
								else if(btNoReviveIAP.GetComponent<GUITexture>().HitTest((Vector3)Input.GetTouch(i).position) && !onBtNoReviveIAP)
								{
									onBtNoReviveIAP = true;
									return;
								}
							}
						}
						//Used to detect the end of the touch
						else if(Input.GetTouch(i).phase == TouchPhase.Ended ) //TOUCH METHOD
						{
							//ckeck if the player click the pause button
							if(btPause.GetComponent<GUITexture>().HitTest((Vector3)Input.GetTouch(i).position) && !inPause && onPause && !popupReviveHere)
							{
								StartCoroutine(buttonAnimation(btPause));
								onPause = false;
								return;
							}
							else
							{
								// Same rule as the mouse path: any touch end that is not a valid
								// pause click disarms pause.
								onPause = false;
								
								//ckeck if the player click the plus button
								if(btPlus.GetComponent<GUITexture>().HitTest((Vector3)Input.GetTouch(i).position) && !inPause && onPlus && !popupReviveHere && gfxPlusMoney.enabled)
								{
									StartCoroutine(buttonAnimation(btPlus));
									onPlus = false;
									return;
								}
								//ckeck if the player click the plus diamond button
								else if(btPlusDiamond.GetComponent<GUITexture>().HitTest((Vector3)Input.GetTouch(i).position) && !inPause && onPlusDiamond && !popupReviveHere && gfxPlusDiamond.enabled)
								{
									StartCoroutine(buttonAnimation(btPlusDiamond));
									onPlusDiamond = false;
									return;
								}
								//ckeck if the player touch the revive button (the heart) and call the PopupRevive function if he do
								else if(HEART.GetComponent<GUITexture>().HitTest((Vector3)Input.GetTouch(i).position) && !inPause && HEART.GetComponent<GUITexture>().enabled)
								{
									popupReviveHere = true;
									StartCoroutine(buttonAnimation(HEART));
									return;
								}
								//this one is called only if the heart disapear before the end of the revive time. We go to cardspin in this scenario
								else if(HEART.GetComponent<GUITexture>().enabled && !inPause)
								{
									HEART.GetComponent<GUITexture>().enabled = false;
									
									//End of the revive time, so in this scenario, we go to card spin or scoreboard
									if(nbSpinCard > 0)
										goToSpin();
									else
										StartCoroutine(gotoScoreBoard());
									return;
								}
								//check if the player click on the jump button
								else if(btJump.GetComponent<GUITexture>().HitTest((Vector3)Input.GetTouch(i).position) && !inPause && onJump && btJump.GetComponent<GUITexture>().enabled && !popupReviveHere)
								{
									onJump = false;
									return;
								}
								else if(popupReviveHere)
								{
									//check if the player click on YesRevive button
									if(btYesRevive.GetComponent<GUITexture>().HitTest((Vector3)Input.GetTouch(i).position) && onBtYesRevive)
									{
										StartCoroutine(buttonAnimation(btYesRevive));
										onBtYesRevive = false;
										return;
									}
									//check if the player click on NoRevive button
									else if(btNoRevive.GetComponent<GUITexture>().HitTest((Vector3)Input.GetTouch(i).position) && onBtNoRevive)
									{
										StartCoroutine(buttonAnimation(btNoRevive));
										onBtNoRevive = false;
										return;
									}
									//check if the player click on YesReviveNoHeart button
									else if(btYesReviveNoHeart.GetComponent<GUITexture>().HitTest((Vector3)Input.GetTouch(i).position) && onBtYesReviveNoHeart)
									{
										StartCoroutine(buttonAnimation(btYesReviveNoHeart));
										onBtYesReviveNoHeart = false;
										return;
									}
									//check if the player click on NoReviveNoHeart button
									else if(btNoReviveNoHeart.GetComponent<GUITexture>().HitTest((Vector3)Input.GetTouch(i).position) && onBtNoReviveNoHeart)
									{
										StartCoroutine(buttonAnimation(btNoReviveNoHeart));
										onBtNoReviveNoHeart = false;
										return;
									}
									//check if the player click on YesReviveIAP button
									else if(btYesReviveIAP.GetComponent<GUITexture>().HitTest((Vector3)Input.GetTouch(i).position) && onBtYesReviveIAP)
									{
										StartCoroutine(buttonAnimation(btYesReviveIAP));
										onBtYesReviveIAP = false;
										return;
									}
									//check if the player click on NoReviveIAP button
									else if(btNoReviveIAP.GetComponent<GUITexture>().HitTest((Vector3)Input.GetTouch(i).position) && onBtNoReviveIAP)
									{
										StartCoroutine(buttonAnimation(btNoReviveIAP));
										onBtNoReviveIAP = false;
										return;
									}
								}
								// Touch end over no button: the armed plus buttons are dropped.
								onPlus = false;
								onPlusDiamond = false;
							}
						}
					}
				}
			}
			
			//ESC TOUCH DETECT IN DEV MODE
			if(Input.GetKeyDown(KeyCode.Escape))
				StartCoroutine(buttonAnimation(btPause));

			
			#region Game Rules
			
			//if the player is flying and he is not in the water
			if(fly && !inWater && !inPause && Time.timeScale > 0 && !dead)
			{
				//initialise the altitude with theplayer position
				altitude = transform.position.y;
				//set the flying time
				timeInFly=Time.time - pauseTimeInFly - startTimeInFly;
				//update the flying time with %, return a int value
				int timeArrondi = (int)Mathf.Floor(timeInFly);	
				//send the tima das flying to the missionSystemScript (to acheive missions if possible)
				missionSystemScript.updateChallenge(new Array("duration",timeArrondi));
				//achievements for the time in fly
				if(timeArrondi == 20)
					StartCoroutine(achievManager.setAchievement("timeInFly_1"));
				else if(timeArrondi == 60)
					StartCoroutine(achievManager.setAchievement("timeInFly_2"));
				else if(timeArrondi == 120)
					StartCoroutine(achievManager.setAchievement("timeInFly_3"));
				else if(timeArrondi == 180)
					StartCoroutine(achievManager.setAchievement("timeInFly_4"));
				else if(timeArrondi == 300)
					StartCoroutine(achievManager.setAchievement("timeInFly_5"));
					
				//Now, we fix the camera at that position. We scroll all the back of the scene without actualise the player position
				//initialize when the player position is above 15 (first frame !)
				if(transform.position.x >= 15 && !fixeSprite)
				{
					// First frame past x = 15: the world starts scrolling by x velocity / 60
					// instead of moving the player. For example, velocity.x 30 scrolls 0.5.
					float realXSpeed = transform.GetComponent<Rigidbody>().velocity.x;
					groundElement.scroll(realXSpeed / 60);
					//set a fixe position
					Vector3 pos = transform.position;
					pos.x = 15;
					transform.position = pos;
					// Stays true for the rest of the flight, so every later frame takes the branch
					// below.
					fixeSprite = true;	
				
				}				
				else if(fixeSprite)//after setting the fix position, we set the position all the time until he died
				{						
					//all the time, we set the x position at 15
					Vector3 pos = transform.position;
					// Hold x at 15 and z at 0 every frame so physics cannot drift the player out
					// of the fixed column.
					pos.x = 15;
					transform.position = pos;
					//all the time, we set the z position at 0
					pos = transform.position;
					pos.z = 0;
					transform.position = pos;
					
					float realXSpeed = transform.GetComponent<Rigidbody>().velocity.x;
					groundElement.scroll(realXSpeed / 60);
				}
				
				//Set the inflation rotation force
				float xRotationForce = 0;
				//possibility to activate the accelerometer. He's unactivate
				if(!accelerometre)
				{
					//Boolean true when the player touch the ground
					if(onPreGround || onGround)
					{
						// On the ground or pre-ground the tilt snaps to 0, or to 180 when on its
						// back. Ground contact cancels any pitch.
						Vector3 angles = transform.eulerAngles;
						//detect if the player is on its back
						if(!onMyBack)
							//set the aeroplane in normal position
							angles.z = 0;
						else
							//set the aeroplane in upside down position
							angles.z = 180;
						transform.eulerAngles = angles;
					}
					//get the joystick factor rotation
					rotationFactor = joy.position.y / 2;
					
					//make the player rotate on bottom with the joy factor if the joy is down and he is flying freely
					if(joy.position.y < 0 && !onPreGround && !onMyBack && fixeSprite)
						xRotationForce = rotationFactor * 3;
					//make the player rotate on top if the joy is up
					else if(joy.position.y > 0 && !onMyBack && fixeSprite)
					{
						//this rotation is only active if the player is above all the platforms
						if(!(onPreGround && speed < 15))
							//acttion the transform by the joy factor
							xRotationForce = rotationFactor * 3;
					}
					else
					{
						//apply a constant rotation on bottom if ai isn't on its back 
						//(the joy factor can't be egal to 0, because if it's the case, we can't jay stabil. do "budle up" effect)
						if (rotationFactor == 0)
							rotationFactor = 0.2f;
						//check if the rotation isnot above -90 which represent the aeroplane rotation can't go below 270
						if((transform.eulerAngles.z > 270 && !onGround && !onPreGround) || (!(transform.eulerAngles.z < -0.5f) && !(transform.eulerAngles.z >= 90) && !onGround && !onPreGround))
							//if use booster, rotation is reduced by 2
							if(!useBooster)
								xRotationForce = -rotationFactor;
							else
								xRotationForce = -(rotationFactor / 4);
					}
				}
				else //if the accelerometre is on
				{
					// Accelerometer steering applies only once the camera column is fixed. Before
					// that, xRotationForce stays 0.
					if(fixeSprite)
					{
						//we reverse the acceleration
						float acceleration = Input.acceleration.x * -1;
						// xRotationForce is 0 here, so this gives acceleration*15 scaled by
						// deltaTime*15. At 60 fps with a reversed tilt of 0.4: 6 * 0.25 = 1.5 per
						// frame.
						xRotationForce = Mathf.Lerp(xRotationForce,acceleration*15,Time.deltaTime*15);
						if(onPreGround || onGround)
						{
							Vector3 angles = transform.eulerAngles;
							if(!onMyBack)
								//set the aeroplane in normal position
								angles.z = 0;
							else
								//set the aeroplane in upside down position
								angles.z = 180;	
							transform.eulerAngles = angles;
						}
						
						// eulerAngles.z reads in [0,360), so this pull applies while z is above
						// 270 or below 90 and the player is off the ground.
						if((transform.eulerAngles.z > 270 && !onGround && !onPreGround) || (!(transform.eulerAngles.z < -0.5f) && !(transform.eulerAngles.z >= 90) && !onGround && !onPreGround))
							//if use booster, rotation is reduced by 2
							if(!useBooster)
								xRotationForce -= rotationFactor/((transform.GetComponent<Rigidbody>().velocity.magnitude+1)/8);
							else
								//reduced the rotation lock when the speed is increase too
								xRotationForce -= (rotationFactor/(transform.GetComponent<Rigidbody>().velocity.magnitude+1))/20;
					}
				}
				#region SWITCH WITH FLY STATE OF THE PLAYER STATE
				// flyType selects which flight model runs this frame. Any other value runs none of
				// them.
				string key=flyType;
				//switch the with the flyType variable
				if(key == "planeur")
				{
					boosterControl();	
					//apply the Z axe force to the aeroplane
					Vector3 angles = transform.eulerAngles;
					// planeur applies the full rotation force. flotteur (610) applies half.
					angles.z = transform.eulerAngles.z + xRotationForce;
					transform.eulerAngles = angles;
						
					//will increas the speed with the spe factor
					speedInc();
					//if the player is on xGround,
					if(transform.position.x < 15)
					{
						//we went to the begining of the plateau
						Vector3 pos = transform.position;
						// Below the fixed column the player is pushed forward 0.4 per frame until
						// it reaches x = 15. After that, horizontal constant force is zeroed and
						// the scrolling at 450/470 takes over.
						pos.x += 0.4f;
						transform.position = pos;
					}
					else
					{
						//else, set the aeroplane constantforce to 0
						Vector3 force = transform.GetComponent<ConstantForce>().force;
						force.x = 0;
						transform.GetComponent<ConstantForce>().force = force;
					}
					// Called after the rotation and speed updates, so it sees this frame's angle
					// and speed.
					angleMalus();
					
					//if the player has reach a certain angle, we reduce the x velocity.
					if(transform.eulerAngles.z > 268 && transform.eulerAngles.z < 273)
					{
						// Within about 2 to 3 degrees of 270, horizontal velocity is forced to
						// 0.1.
						Vector3 vel = transform.GetComponent<Rigidbody>().velocity;
						vel.x = 0.1f;
						transform.GetComponent<Rigidbody>().velocity = vel;
					}
					
					//if the speed is below a certain speed, we reduce the y force linear with the speed
					if(speed < 8)
					{
						Vector3 force = transform.GetComponent<ConstantForce>().force;
						// Below speed 8 the vertical force grows as speed drops: speed 4 gives
						// gravity*2 + addMore, speed 7 gives gravity*0.5. At 8 and above it is
						// gravity/2.
						force.y = gravity * ((8-speed)/2) + addMore;
						transform.GetComponent<ConstantForce>().force = force;
					}
					else //over 8, we increase it nomaly
					{
						Vector3 force = transform.GetComponent<ConstantForce>().force;
						force.y = gravity/2 + addMore;
						transform.GetComponent<ConstantForce>().force = force;
					}
					
					//make the player flying forward all the time. This is not the best way but it's efficiente to make the right inflation rotation
					Vector3 relForce = transform.GetComponent<ConstantForce>().relativeForce;
					// Thrust goes in local space, so it follows the current tilt.
					relForce.x = speed;
					transform.GetComponent<ConstantForce>().relativeForce = relForce;
				}
				else if(key == "flotteur")
				{
					boosterControl();	
					//apply the Z axe force to the aeroplane
					Vector3 angles = transform.eulerAngles;
					angles.z = transform.eulerAngles.z + xRotationForce / 2;
					transform.eulerAngles = angles;
					//will increas the speed with the spe factor
					speedInc();
					//if the player is on xGround,
					if(transform.position.x < 15)
					{
						//we went to the begining of the plateau
						Vector3 pos = transform.position;
						pos.x += 0.4f;
						transform.position = pos;
					}
					else
					{
						//else, set the aeroplane constantforce to 0
						Vector3 force = transform.GetComponent<ConstantForce>().force;
						force.x = 0;
						transform.GetComponent<ConstantForce>().force = force;
					}
					angleMalus();
					
					//if the player has reach a certain angle, we reduce the x velocity.
					if(transform.eulerAngles.z > 268 && transform.eulerAngles.z < 273)
					{
						Vector3 vel = transform.GetComponent<Rigidbody>().velocity;
						vel.x = 0.1f;
						transform.GetComponent<Rigidbody>().velocity = vel;
					}
					
					//make the seaplane flying a little able to the aeroplane with the propeller :)
					Vector3 constForce = transform.GetComponent<ConstantForce>().force;
					// flotteur gets a fixed gravity/6 vertical force whatever its speed.
					constForce.y = gravity/6 + addMore;
					transform.GetComponent<ConstantForce>().force = constForce;
					Vector3 relForce = transform.GetComponent<ConstantForce>().relativeForce;
					relForce.x = speed;
					transform.GetComponent<ConstantForce>().relativeForce = relForce;
				}
				else if(key == "propulseur")
				//the spécial one, with propeller ;D
				{
					// The propeller counter is shown the first time this mode runs.
					if(!propellerText.gameObject.activeSelf)
						propellerText.gameObject.SetActive(true);
						
					boosterControl();	
					//apply the Z axe force to the aeroplane
					Vector3 angles = transform.eulerAngles;
					angles.z = transform.eulerAngles.z + xRotationForce;
					transform.eulerAngles = angles;
					//define the deplacement vector
					if(propellerQuantity > 0)
					{
						currentVector = "up";
						// Fuel drains 0.2 per frame. A quantity of 10 lasts 50 frames, then it is
						// clamped to 0.
						propellerQuantity -= 0.2f;
					}
					else
					{
						currentVector = "right";
						propellerQuantity = 0;
					}
					
					//if the propeller is available, apply the propeller speed
					if(propellerQuantity > 0)
					{
						// Propeller speed is capped at 110% of maxSpeed. For example, maxSpeed 20
						// caps at 22.
						speed += propellerPower; //speed
						//check if the speed can be above the speedCap
						if(speed > maxSpeed * 1.1f)
							speed = maxSpeed * 1.1f;
						
						//if the player isn't too far, the position of the prop is the same as the other (constant term)
						if(transform.position.x < 15)
						{
							Vector3 pos = transform.position;
							pos.x += 0.4f;
							transform.position = pos;
						}
						else
						{
							Vector3 force = transform.GetComponent<ConstantForce>().force;
							force.x = 0;
							transform.GetComponent<ConstantForce>().force = force;
						}
						
						//apply the direction vector to the prop
						Vector3 relForce = transform.GetComponent<ConstantForce>().relativeForce;
						// While fuel remains, speed drives local y (up) thrust and
						// speedXpropulseur drives local x.
						relForce.y = speed;
						transform.GetComponent<ConstantForce>().relativeForce = relForce;
						//apply the speed to the prop if speedXpropulseur isn't null
						relForce = transform.GetComponent<ConstantForce>().relativeForce;
						relForce.x = speedXpropulseur;
						transform.GetComponent<ConstantForce>().relativeForce = relForce;
						
						// While the propeller runs, addMore is cleared and vertical force is fixed
						// at gravity*4.
						addMore = 0; //add a more gravity force if the button to go up is not touched
						Vector3 constForce = transform.GetComponent<ConstantForce>().force;
						constForce.y = (gravity * 4); //apply the gravity force to the aeroplane
						transform.GetComponent<ConstantForce>().force = constForce;
					}
					else
					{
						currentVector = "right";
						if(transform.GetComponent<ConstantForce>().relativeForce.y > 0)
						{
							//reduce the speed from the sidy vector
							Vector3 relForce = transform.GetComponent<ConstantForce>().relativeForce;
							// With no fuel, local y thrust decays 0.5 per frame and may pass below
							// zero for one frame before 719 sets it to 0.
							relForce.y = transform.GetComponent<ConstantForce>().relativeForce.y - 0.5f;
							transform.GetComponent<ConstantForce>().relativeForce = relForce;
						}
						else
						{
							Vector3 relForce = transform.GetComponent<ConstantForce>().relativeForce;
							relForce.y = 0;
							transform.GetComponent<ConstantForce>().relativeForce = relForce;
						}
						
						
						//if the speed increase when the propeller power is off, the propeller continue to move with the vector speed.
						//the side speed is reduced with freeinageConstant which is calculate when modificate the propeller power.
						Vector3 constForce = transform.GetComponent<ConstantForce>().force;
						// Uses speedXpropulseur before this frame's decay, so the force lags the
						// decay by one frame.
						constForce.x = speedXpropulseur;
						transform.GetComponent<ConstantForce>().force = constForce;
						if(speedXpropulseur > 0)
							speedXpropulseur -= freinageConstant * 2;
						else
							speedXpropulseur = 0;
						
						//apply a little gravity if the plane is not at the "0" position and when the propeller power is off
						if(transform.GetComponent<ConstantForce>().force.y > -100)
						{
							// Adds gravity/40 per frame and stops once force.y is at or below
							// -100.
							Vector3 gravForce = transform.GetComponent<ConstantForce>().force;
							gravForce.y = transform.GetComponent<ConstantForce>().force.y + gravity / 40;
							transform.GetComponent<ConstantForce>().force = gravForce;
						}
					}
					
					//reduce a the same freinage of the other aeroplane
					if(transform.GetComponent<ConstantForce>().relativeForce.x > 0)
					{
						Vector3 relForce = transform.GetComponent<ConstantForce>().relativeForce;
						// Local x thrust bleeds off by freinageConstant/4 per frame until it
						// reaches 0.
						relForce.x = transform.GetComponent<ConstantForce>().relativeForce.x - freinageConstant / 4;
						transform.GetComponent<ConstantForce>().relativeForce = relForce;
					}
					else
					{
						Vector3 relForce = transform.GetComponent<ConstantForce>().relativeForce;
						relForce.x = 0;
						transform.GetComponent<ConstantForce>().relativeForce = relForce;
					}
					
					//update the propeller text
					propellerText.text = string.Empty+Mathf.Floor(propellerQuantity);
				}
				else if(key == "nothing")
				{
					boosterControl();
					//the speed is calculated n oreal forces and the speed
					float calculRealSpeed = transform.GetComponent<Rigidbody>().velocity.magnitude / 3 + speed;
					//apply the z axe force
					Vector3 angles = transform.eulerAngles;
					angles.z = transform.eulerAngles.z + xRotationForce;
					transform.eulerAngles = angles;
					//inflate with the speed of the player
						//apply a little gravity if the plane is not at the "0" position
					if(transform.GetComponent<ConstantForce>().force.y > -100)
					{
						Vector3 constForce = transform.GetComponent<ConstantForce>().force;
						// Adds gravity/20 per frame and stops once force.y is at or below -100.
						constForce.y = transform.GetComponent<ConstantForce>().force.y + gravity / 20;
						transform.GetComponent<ConstantForce>().force = constForce;
					}
					
					// Thrust mixes real velocity with remaining speed. For example, magnitude 30
					// and speed 2 give 30/3 + 2 = 12.
					Vector3 relForce = transform.GetComponent<ConstantForce>().relativeForce;
					relForce.x = calculRealSpeed;
					transform.GetComponent<ConstantForce>().relativeForce = relForce;
					
					//reduce the speed with a specific reduction speed force
					if(speed > 0)
						speed -= 0.1f;
					else
						speed = 0;
					
					//take back the player at the front, not move too far away
					if(transform.position.x < 15)
					{
						Vector3 pos = transform.position;
						pos.x += 0.4f;
						transform.position = pos;
					}
					else
					{
						Vector3 force = transform.GetComponent<ConstantForce>().force;
						force.x = 0;
						transform.GetComponent<ConstantForce>().force = force;
					}
				}
				else if(key == "flotte")
				{
					//while the player still has speed or is under the surface
					if(speed > 0 || transform.position.y < 1)
					{
						//soft the speed after all
						if(speed > 1)
							speed = speed / 1.2f;
						else
							speed = 0;
						//stabilise the deplacement direction at 0 degreen
						Vector3 relForce = transform.GetComponent<ConstantForce>().relativeForce;
						// speed was divided by 1.2 above. For example, 12 → 10 → 8.33, and it
						// drops to 0 once it is at or below 1.
						relForce.x = speed;
						transform.GetComponent<ConstantForce>().relativeForce = relForce;
						
						// y = 1 acts as the water surface. At or above it the player is pinned
						// there with no vertical force. Below it, force.y rises by 1 per frame up
						// to 20.
						if(transform.position.y >= 1)
						{
							Vector3 pos = transform.position;
							pos.y = 1;
							transform.position = pos;
							Vector3 force = transform.GetComponent<ConstantForce>().force;
							force.y = 0;
							transform.GetComponent<ConstantForce>().force = force;
						}
						else if(transform.GetComponent<ConstantForce>().force.y < 20)//inflation action målus
						{
							Vector3 force = transform.GetComponent<ConstantForce>().force;
							force.y = transform.GetComponent<ConstantForce>().force.y + 1;
							transform.GetComponent<ConstantForce>().force = force;
						}
						
						//stabilise the deplacement direction at 0 degreen: TRES IMPORTANT
						relForce = transform.GetComponent<ConstantForce>().relativeForce;
						// Local y thrust is cleared so only the local x speed moves the player in
						// water.
						relForce.y = 0;
						transform.GetComponent<ConstantForce>().relativeForce = relForce;
						//make the player rotate to the front after dipping
						if(transform.eulerAngles.z > 270)
						{
							// A tilt above 270 is turned back by 1 degree per frame toward level.
							Vector3 angles = transform.eulerAngles;
							angles.z = transform.eulerAngles.z + 1;
							transform.eulerAngles = angles;
						}
						
						//variable which stock the deapth of the dive for the pengouins
						if(transform.position.y < depthSwim)
							depthSwim = transform.position.y;
						//a tofu detector to know if the player is but on the bottom
						if(transform.position.y < -60 && PlayerPrefs.GetInt("endAtlantide") == 0)
						{
							// Below y = -60, while the endAtlantide pref is 0, the run ends on the
							// "atlantide" ending.
							print("FIN ATLANDIDE DES PENGOUINS");
							GameObject.Find("unityAnalytics").SendMessage("customEvent","ending_2_unlocked");
							deathType = "end";
							showEndGame("atlantide");
							StartCoroutine(die());
						}
					}
					else //when it begin to sink ...
					{
						// Money for swimming is floor(|depthSwim|). For example, a deepest y of
						// -12.7 pays 12.
						if(swimmingMoney)
							//stef watch money when he walk in the water
							StartCoroutine(MoneyIncrementationPack((int)Mathf.Floor(Mathf.Abs(depthSwim)),transform.position,true));
						//set the position at constant pos
						transform.GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
						Vector3 force = transform.GetComponent<ConstantForce>().force;
						force.x = 0;
						transform.GetComponent<ConstantForce>().force = force;
						force = transform.GetComponent<ConstantForce>().force;
						force.y = 0;
						transform.GetComponent<ConstantForce>().force = force;
						Vector3 pos = transform.position;
						pos.y = 1;
						transform.position = pos;
						transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX;
						transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY;
						//Option spécial pour loop avec un seaplane
						if(!dead)
							StartCoroutine(dieInWater());//the player died in the water
					}
				}
				else if(key == "none")
				{
					// "none" only runs the booster on pre-ground, and only if the player did not
					// come from "nothing". oldFlyType is set at 1089.
					if(onPreGround && oldFlyType != "nothing")
						boosterControl();
				}
				#endregion
				
				//apply the rotation force to a variable to detect the complet rotation to no get achievement when the player dip in the water
				if(flyType == "flotteur")
					currentRotation = (int)(currentRotation + (xRotationForce / 2));
				else
					currentRotation = (int)(currentRotation + xRotationForce);
					
				//open the complet looping detection from back and forth
				if(xRotationForce > 0)
				{
					// A change in turning direction resets the accumulated rotation, so a loop
					// counts only while turning one way. A force of exactly 0 counts as side 1.
					// currentRotation is truncated to int each frame, so 0 + 0.6 stays 0.
					if(rotateSide == 1)
						currentRotation = 0;
					rotateSide = 0;
				}
				else
				{
					if(rotateSide == 0)
						currentRotation = 0;
					rotateSide = 1;
				}
				//complet rotation detection
				if(currentRotation > 235)
				{
					// 235 accumulated degrees counts as one loop, and the counter restarts for the
					// next one.
					nbFlip++;
					//achievement
					achievManager.setMissionProgress("mission_looping_1");
					achievManager.setMissionProgress("mission_looping_2");
					achievManager.setMissionProgress("mission_looping_3");
					missionSystemScript.updateChallenge(new Array("loopings",0));
					//restored the rotation variable to 0
					currentRotation = 0;
				}
				else if(currentRotation < -235) // same for inflate looping
				{
					// Backward loops are counted, but no mission progress is sent for them.
					nbBackFlip++;
					currentRotation = 0;
				}
				//manage the looping achievement
				if(nbFlip == 1)
					StartCoroutine(achievManager.setAchievement("looping_1"));
				else if(nbFlip == 5)
					StartCoroutine(achievManager.setAchievement("looping_2"));
				else if(nbFlip == 10)
					StartCoroutine(achievManager.setAchievement("looping_3"));
				
				else if(nbBackFlip == 1)
					StartCoroutine(achievManager.setAchievement("inverse_looping_1"));
				else if(nbBackFlip == 5)
					StartCoroutine(achievManager.setAchievement("inverse_looping_2"));
				else if(nbBackFlip == 10)
					StartCoroutine(achievManager.setAchievement("inverse_looping_3"));
				
				//increase the speed melter 
				speedText.text = Mathf.Round(transform.GetComponent<Rigidbody>().velocity.magnitude * 3)+" km/h";
				
				//increase the altimetre meter
				int alti = (int)Mathf.Round(transform.position.y);
				// Altitudes of 1 or less show as 0, and the same value feeds the water-level
				// checks below.
				if(alti <= 1) alti = 0;
				altText.text = ""+alti+"";
				//manage the destruction achievment
				int arrDetr = 0;
				// Counts entries equal to 1. The achievement is requested when the count reaches
				// the fifth.
				for(int i = 0; i < arDestruction.length; i++)
				{
					//check the number of destruction
					if(Convert.ToInt32(arDestruction[i]) == 1)
					{
						arrDetr++;
						if(arrDetr == 5)
							StartCoroutine(achievManager.setAchievement("superDestructeur"));	
					}
				}
				
				//manage the score system and local score
		updateRecord((int)Mathf.Round(groundElement.distanceTravelled), alti, Mathf.Round(timeInFly), (int)Mathf.Round(transform.GetComponent<Rigidbody>().velocity.magnitude * 3),arrDetr);
				
				//mission system and its achievements
				if(alti > 1000)
					alti = 1000;
				// alti is capped at 1000 only after updateRecord, so the record gets the uncapped
				// altitude while missions get at most 1000.
				missionSystemScript.updateChallenge(new Array("altitude",alti));
				missionSystemScript.updateChallenge(new Array("speed",Mathf.Round(transform.GetComponent<Rigidbody>().velocity.magnitude * 3)));
				// Only one altitude achievement per frame because of the else-if chain. Going from
				// 90 to 600 grants altitude_1, then altitude_2, then altitude_3 on the next three
				// frames as each flag is set.
				if(alti >= 100 && achievAlti1 == 0)
				{
					StartCoroutine(achievManager.setAchievement("altitude_1"));
					achievAlti1 = 1;
				}
				else if(alti >= 250 && achievAlti2 == 0)
				{
					StartCoroutine(achievManager.setAchievement("altitude_2"));
					achievAlti2 = 1;
				}
				else if(alti >= 500 && achievAlti3 == 0)
				{
					StartCoroutine(achievManager.setAchievement("altitude_3"));
					achievAlti3 = 1;
				}
				else if(alti >= 750 && achievAlti4 == 0)
				{
					StartCoroutine(achievManager.setAchievement("altitude_4"));
					achievAlti4 = 1;
				}
				else if(alti >= 1000 && achievAlti5 == 0)
				{
					StartCoroutine(achievManager.setAchievement("altitude_5"));
					achievAlti5 = 1;
				}
				
				//new rotation for the altimetre
				float newRot = 360 - alti / 3.33f;
				// Altimeter dial angle is 360 - alti/3.33. Altitude 0 gives 360, and 1000 gives
				// about 59.7. Lerp with deltaTime*10 smooths the move.
				Quaternion rotAlti = altimetre.transform.rotation;
				Quaternion newRotAlti = Quaternion.Euler(newRot,0,0);
				altimetre.transform.rotation = Quaternion.Lerp(rotAlti,newRotAlti,Time.deltaTime * 10);
					
				if(!this.warningAltitude.active && alti < 20 && alti > 1 && !onRampe)
				{
					// Warning starts when 1 < alti < 20, it is not already active, and the player
					// is not on the ramp.
					this.warningAltitude.SetActiveRecursively(true);
					this.warningAltitude.SendMessage("launch");
				}
				else if(this.warningAltitude.active && alti > 20 || alti < 1 && this.warningAltitude.active)
					this.warningAltitude.SendMessage("stop");
					
				//kilometer display update
				int distArrondi = (int)Mathf.Round(groundElement.distanceTravelled);
				// arrangeNumber gets the absolute distance. The sign is added as a "-" prefix
				// below.
				string dArrondi = arrangeNumber(Mathf.Abs(distArrondi)+"");
				
				if(Mathf.Round(groundElement.distanceTravelled) > 0) distText.text = dArrondi + " M";
				else distText.text = "-" + dArrondi + " M";
							
				//achievement
				int distAch1 = Convert.ToInt32(distanceAchievementFly[0]);
				int distAch2 = Convert.ToInt32(distanceAchievementFly[1]);
				int distAch3 = Convert.ToInt32(distanceAchievementFly[2]);
				int distAch4 = Convert.ToInt32(distanceAchievementFly[3]);
				int distAch5 = Convert.ToInt32(distanceAchievementFly[4]);
				
				int distAch1Anti = Convert.ToInt32(distanceAchievementFlyInvert[0]);
				int distAch2Anti = Convert.ToInt32(distanceAchievementFlyInvert[1]);
				int distAch3Anti = Convert.ToInt32(distanceAchievementFlyInvert[2]);
				
				
				missionSystemScript.updateChallenge(new Array("distance",distArrondi));
				
				// Exact match on the rounded distance: a frame that skips past a threshold does
				// not grant it. Reverse thresholds are compared as negatives.
				if(distArrondi == distAch1)
					StartCoroutine(achievManager.setAchievement("distance_1"));
				else if(distArrondi == distAch2)
					StartCoroutine(achievManager.setAchievement("distance_2"));
				else if(distArrondi == distAch3)
					StartCoroutine(achievManager.setAchievement("distance_3"));
				else if(distArrondi == distAch4)
					StartCoroutine(achievManager.setAchievement("distance_4"));
				else if(distArrondi == distAch5)
					StartCoroutine(achievManager.setAchievement("distance_5"));
				else if(distArrondi == -distAch1Anti)
					StartCoroutine(achievManager.setAchievement("inverse_distance_1"));
				else if(distArrondi == -distAch2Anti)
					StartCoroutine(achievManager.setAchievement("inverse_distance_2"));
				else if(distArrondi == -distAch3Anti)
					StartCoroutine(achievManager.setAchievement("inverse_distance_3"));
				
				// Each distance event is sent once per install. The matching pref is set to 1
				// after sending.
				if(distArrondi == 100 && PlayerPrefs.GetInt("dist100") < 1)
				{
					GameObject.Find("unityAnalytics").SendMessage("customEvent","100m_reached");
					PlayerPrefs.SetInt("dist100",1);
				}
				else if(distArrondi == 200 && PlayerPrefs.GetInt("dist200") < 1)
				{
					GameObject.Find("unityAnalytics").SendMessage("customEvent","200m_reached");
					PlayerPrefs.SetInt("dist200",1);
				}
				else if(distArrondi == 500 && PlayerPrefs.GetInt("dist500") < 1)
				{
					GameObject.Find("unityAnalytics").SendMessage("customEvent","500m_reached");
					PlayerPrefs.SetInt("dist500",1);
				}
				else if(distArrondi == 1000 && PlayerPrefs.GetInt("dist1000") < 1)
				{
					GameObject.Find("unityAnalytics").SendMessage("customEvent","1000m_reached");
					PlayerPrefs.SetInt("dist1000",1);
				}
				else if(distArrondi == 2000 && PlayerPrefs.GetInt("dist2000") < 1)
				{
					GameObject.Find("unityAnalytics").SendMessage("customEvent","2000m_reached");
					PlayerPrefs.SetInt("dist2000",1);
				}
				else if(distArrondi == 4000 && PlayerPrefs.GetInt("dist4000") < 1)
				{
					GameObject.Find("unityAnalytics").SendMessage("customEvent","4000m_reached");
					PlayerPrefs.SetInt("dist4000",1);
				}
				else if(distArrondi == 8000 && PlayerPrefs.GetInt("dist8000") < 1)
				{
					GameObject.Find("unityAnalytics").SendMessage("customEvent","8000m_reached");
					PlayerPrefs.SetInt("dist8000",1);
				}
				
				//enter in the water detection
				if(transform.position.y < -0.5f && flyType != "flotte")
				{
					// Water entry counts only with no obSol or once it has scrolled past x = -36.
					// The deathType check below makes this run once.
					if(obSol == null || obSol.transform.position.x < -36) 
					{
						//save the old flyType, to know if the player cant choose the nothing option
						if(deathType != "water")
						{
							// Save the current mode before switching to "flotte". The "none"
							// branch at 883 reads it.
							oldFlyType = flyType;
							//set the flytype to flotte to end the current flyType
							flyType = "flotte";
							deathType = "water";
							//splash effect
							GameObject splash = (GameObject)Instantiate(Resources.Load("Prefabs/plouf",typeof(GameObject)),new Vector3(transform.position.x,1,0),Quaternion.identity);
							GameObject bloc = GameObject.Find("cBloc");
							
							ParticleEmitter pEmitter = (ParticleEmitter)splash.GetComponent(typeof(ParticleEmitter));
							float waterSpeed = transform.GetComponent<Rigidbody>().velocity.x;
			
							//reversed the speed direction to splash with a full water sprite
							Vector3 emitVelocity = pEmitter.localVelocity;
							// Particles go against the player's x velocity at 1/8 scale. For
							// example, velocity.x 40 emits at -5.
							emitVelocity.x = -waterSpeed/8;
							pEmitter.localVelocity = emitVelocity;
							//add some y speed to the particle emission to reall the falling effect
							emitVelocity = pEmitter.localVelocity;
							emitVelocity.y = 5;
							pEmitter.localVelocity = emitVelocity;
							//parents the particles to the scroll object to really splash on earth too, not on the air
							splash.transform.parent = bloc.transform;
							pEmitter.emit = true;
							//if the revive card is active, apply the destruction force and a flying force in the past to simulate the plane crash
							if(reviveUsed)
								StartCoroutine(dropAll(transform.GetComponent<Rigidbody>().velocity.magnitude*10));
						}
					}
				}
				
				//A tofu detector. if the player can go after 8500m, certainly the end is not finished !
				if(distArrondi > 8500 && PlayerPrefs.GetInt("endDistance") == 0)
				{
					// Past 8500 m, while the endDistance pref is 0, the run ends on the "distance"
					// ending.
					print("FIN DISTANCE");
					deathType = "end";
					//secret option for showing pengouin when the player take all collectibles. The begining of pengouin valey
					foreach(Transform child in transform)
					{
						if(child.name == "SpritePivot")
						{
							// Hides the SpritePivot child before the ending is shown.
							child.gameObject.SetActiveRecursively(false);
						}
					}
					GameObject.Find("unityAnalytics").SendMessage("customEvent","ending_4_unlocked");
					showEndGame("distance");
					StartCoroutine(die());
				}
				
			}
			#endregion
			
			#region UPDATE VELOCITE
			//this is the needle of the velocimeter, from 10h to 4h, making half a circle
			if(!dead)
			{
				// Above magnitude 150 the needle is pinned at 180.
				if(transform.GetComponent<Rigidbody>().velocity.magnitude > 150)
				{
					//set the needle to 4h in this case
					float rotZ2 = 180;
					Vector3 needleRot = UIaiguille.transform.eulerAngles;
					float needleZ = rotZ2;
					needleRot.z = needleZ;
					UIaiguille.transform.eulerAngles = needleRot;
				}
				else
				{
					//set the needle on the position right now
					float rotZ = -(Mathf.Round(transform.GetComponent<Rigidbody>().velocity.magnitude * 3) / 2.222f);
					// Needle angle is -(km/h)/2.222. For example, 150 km/h gives -67.5, read back
					// as 292.5. 400 km/h reaches -180.
					Vector3 needleRot = UIaiguille.transform.eulerAngles;
					float needleZ = rotZ;
					needleRot.z = needleZ;
					UIaiguille.transform.eulerAngles = needleRot;
				}
				//Stop the needle at the limit of the movement, so up than 11h.
				if(UIaiguille.transform.eulerAngles.z < 180)
				{
					//Prendre en compte le dépassement (rotation + M de limite)
					float rotZ2 = 180;
					// eulerAngles.z reads back in [0,360), so anything that wrapped below 180 is
					// held at the 180 stop.
					Vector3 needleRot = UIaiguille.transform.eulerAngles;
					float needleZ = rotZ2;
					needleRot.z = needleZ;
					UIaiguille.transform.eulerAngles = needleRot;
				}
			}
			else
			{
				//the needle don't stop to 10:10 when the player is died.
				float rotZ2 = 0;
				// Once dead, the needle is reset to 0 every frame.
				Vector3 needleRot = UIaiguille.transform.eulerAngles;
				float needleZ = rotZ2;
				needleRot.z = needleZ;
				UIaiguille.transform.eulerAngles = needleRot;
			}
			#endregion
		
			//begin all the collision detection system in the collisionSystem method (sorry i'm littleb brit lazy)
			collisionSystem();
		}
	}
	#endregion

}
