/*
 * Handles the character's contact with the ground object named "solCollider", its death and revive
 * flow, and the end-of-run screens. OnCollisionEnter runs once per landing and passes the impact
 * speed to chocSolManager. That method picks a bounce, a flat landing or the ground-breaking
 * ending. OnCollisionStay then slows the character each physics frame, tracks slide distance for
 * missions and achievements, and starts die() once velocity is nearly zero. die() and dieInWater()
 * either offer a revive, which reDecollage() relaunches from, or move on to goToSpin or
 * gotoScoreBoard. The flags dead, onPreGround and flyType/oldFlyType carry state between these
 * steps.
 */
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class SpriteScript : MonoBehaviour
{
	/// <summary>
	/// Reads the impact speed and the body's z rotation, which is in the 0–360 range. It either
	/// bounces, triggers the ending, or lands the body flat on its belly or back.
	/// </summary>
	public virtual void chocSolManager(float magnitude)
	{
		// Impacts above 60 play sound 4 and scramble unless the ending branch returns first.
		// Execution then continues into the bounce checks below.
		if (!(magnitude <= (float)60))
		{
			// The ending needs an impact above 90 while z is strictly between 255 and 285, and
			// endEarth must still be 0.
			if (!(magnitude <= (float)90))
			{
				if (!(this.transform.eulerAngles.z >= (float)285))
				{
					if (!(this.transform.eulerAngles.z <= (float)255))
					{
						if (PlayerPrefs.GetInt("endEarth") == 0)
						{
							print("trou dans sol");
							this.flyType = "none";
							this.deathType = "end";
							// The ending hides the shadow at y = -100 and deactivates the
							// SpritePivot child. It also sends analytics, shows the brokenEarth
							// end screen and starts die() with deathType "end", which blocks any
							// revive offer there.
							this.fxExplode(new Vector3((float)0, (float)0, (float)-0.100000001490116), this.transform, (float)2);
							GameObject gameObject = GameObject.Find("ombre");
							int num = -100;
							Vector3 position = gameObject.transform.position;
							position.y = (float)num;
							gameObject.transform.position = position;
							// The loop goes through the direct children of this transform, so only
							// an immediate child named SpritePivot is turned off.
							IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.transform);
							while (enumerator.MoveNext())
							{
								Transform transform = (Transform)RuntimeServices.Coerce(enumerator.Current, typeof(Transform));
								if (transform.name == "SpritePivot")
								{
									transform.gameObject.SetActiveRecursively(false);
									UnityRuntimeServices.Update(enumerator, transform);
								}
							}
							GameObject.Find("unityAnalytics").SendMessage("customEvent", "ending_1_unlocked");
							this.scramble();
							this.showEndGame("brokenEarth");
							this.StartCoroutine(this.die());
							return;
						}
					}
				}
			}
			this.playSound(4);
			this.scramble();
		}
		// A hit above 40 with z between 300 and 340 bounces the body off the ground nose-up at z =
		// 10.
		if (!(magnitude <= (float)40))
		{
			if (!(this.transform.eulerAngles.z >= (float)340))
			{
				if (!(this.transform.eulerAngles.z <= (float)300))
				{
					int x2 = 10;
					Vector3 eulerAngles2 = this.transform.eulerAngles;
					eulerAngles2.z = (float)x2;
					this.transform.eulerAngles = eulerAngles2;
					// Because magnitude already exceeds 40 here, the ratio is above 0.5 and the
					// lift always applies. For example, magnitude 60 raises y by 0.75 and halves
					// speed.
					if (!(magnitude / (float)80 <= 0.5f))
					{
						float num2 = this.transform.position.y + magnitude / (float)80;
						Vector3 position2 = this.transform.position;
						position2.y = num2;
						this.transform.position = position2;
						this.speed /= (float)2;
					}
					return;
				}
			}
		}
		// A hit above 40 with z between 200 and 240 levels the body to z = 0 and gives it the same
		// magnitude/80 lift and halved speed.
		if (!(magnitude <= (float)40))
		{
			if (!(this.transform.eulerAngles.z <= (float)200))
			{
				if (!(this.transform.eulerAngles.z >= (float)240))
				{
					int x3 = 0;
					Vector3 eulerAngles3 = this.transform.eulerAngles;
					eulerAngles3.z = (float)x3;
					this.transform.eulerAngles = eulerAngles3;
					if (!(magnitude / (float)80 <= 0.5f))
					{
						float num3 = this.transform.position.y + magnitude / (float)80;
						Vector3 position3 = this.transform.position;
						position3.y = num3;
						this.transform.position = position3;
						this.speed /= (float)2;
					}
					return;
				}
			}
		}
		// "none" means the body has already landed, so the flat-landing steps are not repeated.
		if (this.flyType == "none")
		{
			return;
		}
		// Clears the x and y parts of both the world and relative constant force, so nothing keeps
		// pushing the body once it lies on the ground.
		int y = 0;
		Vector3 force = this.GetComponent<ConstantForce>().force;
		force.y = (float)y;
		this.GetComponent<ConstantForce>().force = force;
		int x4 = 0;
		Vector3 force2 = this.GetComponent<ConstantForce>().force;
		force2.x = (float)x4;
		this.GetComponent<ConstantForce>().force = force2;
		int y2 = 0;
		Vector3 relativeForce = this.GetComponent<ConstantForce>().relativeForce;
		relativeForce.y = (float)y2;
		this.GetComponent<ConstantForce>().relativeForce = relativeForce;
		int x5 = 0;
		Vector3 relativeForce2 = this.GetComponent<ConstantForce>().relativeForce;
		relativeForce2.x = (float)x5;
		this.GetComponent<ConstantForce>().relativeForce = relativeForce2;
		// A z below 90 or above 270 counts as upright: z is set to 0 at height 0.26. Anything in
		// 90–270 lands the body on its back at z = 180 and height 0.22.
		if (this.transform.eulerAngles.z < (float)90 || !(this.transform.eulerAngles.z <= (float)270))
		{
			int z = 0;
			Vector3 eulerAngles4 = this.transform.eulerAngles;
			eulerAngles4.z = (float)z;
			this.transform.eulerAngles = eulerAngles4;
			float num4 = 0.26f;
			Vector3 position4 = this.transform.position;
			position4.y = num4;
			this.transform.position = position4;
		}
		else
		{
			this.onMyBack = true;
			float num5 = 0.22f;
			Vector3 position5 = this.transform.position;
			position5.y = num5;
			this.transform.position = position5;
			int z2 = 180;
			Vector3 eulerAngles5 = this.transform.eulerAngles;
			eulerAngles5.z = (float)z2;
			this.transform.eulerAngles = eulerAngles5;
			// Only the "nothing" type gets its pivot tilted to local z 330 while lying on its
			// back.
			if (this.flyType == "nothing")
			{
				int z3 = 330;
				Vector3 localEulerAngles = this.spritePivot.transform.localEulerAngles;
				localEulerAngles.z = (float)z3;
				this.spritePivot.transform.localEulerAngles = localEulerAngles;
			}
		}
		// oldFlyType keeps the last real fly type so that OnCollisionExit and reDecollage can
		// restore it.
		if (this.flyType != "none")
		{
			this.oldFlyType = this.flyType;
		}
		this.flyType = "none";
	}

	/// <summary>
	/// When the body leaves the ground, this removes the friction and smoke effects and resets both
	/// slide counters so the next landing starts a fresh measurement.
	/// </summary>
	public virtual void OnCollisionExit(Collision col)
	{
		if (col.gameObject.name == "solCollider")
		{
			if (this.objFrottement != null)
			{
				UnityEngine.Object.Destroy(this.objFrottement);
			}
			this.endSlideDistance = 0;
			this.startSlideDistance = 0;
			col.gameObject.SendMessage("stopSlidingFX");
			// A body that was sliding and has risen above 0.27 gets its fly type back from the
			// "type" pref. A value shorter than 3 characters falls back to "nothing". If
			// oldFlyType is "nothing", flyType is left as it is.
			if (this.onPreGround)
			{
				if (!(this.transform.position.y <= 0.27f))
				{
					if (this.oldFlyType != "nothing")
					{
						this.flyType = PlayerPrefs.GetString("type");
						if (this.flyType.Length < 3)
						{
							this.flyType = "nothing";
						}
					}
				}
			}
			this.onPreGround = false;
			this.frottementFX("destroy", this.sideSlide);
			if (this.smokePouf != null)
			{
				UnityEngine.Object.Destroy(this.smokePouf);
			}
		}
	}

	/// <summary>
	/// The onPreGround guard makes this run only on the first contact of a landing. OnCollisionStay
	/// sets the same flag on every contact frame after that.
	/// </summary>
	public virtual void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.name == "solCollider")
		{
			if (!this.onPreGround)
			{
				// Assigning constraints replaces every earlier flag, so only z rotation stays
				// frozen while on the ground.
				this.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationZ;
				// The body is snapped to 0.26 before chocSolManager runs, so a bounce or back
				// landing there overrides this height.
				float num = 0.26f;
				Vector3 position = this.transform.position;
				position.y = num;
				this.transform.position = position;
				int y = 0;
				Vector3 force = this.GetComponent<ConstantForce>().force;
				force.y = (float)y;
				this.GetComponent<ConstantForce>().force = force;
				this.chocSolManager(col.relativeVelocity.magnitude);
				// The rounded distance at touchdown is the base that OnCollisionStay subtracts
				// from to get the slide length.
				this.startSlideDistance = (int)Mathf.Round(this.groundElement.distanceTravelled);
				col.gameObject.SendMessage("slidingFX");
				this.smoke(this.transform.position);
				this.addMore = (float)0;
				this.onPreGround = true;
				if (this.withBooster)
				{
					this.activeMissileFX(false);
				}
			}
		}
	}

	/// <summary>
	/// Runs on every physics step of ground contact while alive. It applies friction, updates slide
	/// missions and achievements, and ends the run once the body has nearly stopped.
	/// </summary>
	public virtual void OnCollisionStay(Collision col)
	{
		if (col.gameObject.name == "solCollider")
		{
			if (!this.dead)
			{
				if (this.warningAltitude.active)
				{
					this.warningAltitude.SendMessage("stop");
				}
				this.onPreGround = true;
				this.smoke(this.transform.position);
				// Both branches zero speedXpropulseur, so the propeller's horizontal speed is
				// always cleared on the ground.
				if (!(this.speedXpropulseur <= (float)0))
				{
					this.speedXpropulseur = (float)0;
				}
				else
				{
					this.speedXpropulseur = (float)0;
				}
				// Speed is divided by 1.001 each contact step until it reaches 1 or less, then set
				// to 0. For example, 50 drops to about 49.95 after one step.
				if (!(this.speed <= (float)1))
				{
					this.speed /= 1.001f;
				}
				else
				{
					this.speed = (float)0;
				}
				this.boosterControl();
				this.endSlideDistance = (int)Mathf.Round(this.groundElement.distanceTravelled);
				// num is the signed slide length since landing. num2 is how far it moved since the
				// last step. For example, start 100, previous num 5 and current distance 112 give
				// num 12 and num2 7.
				int num = this.endSlideDistance - this.startSlideDistance;
				int num2 = Mathf.Abs(num - this.slideUpdating);
				// Each of the three slide missions receives only the per-step increment num2, not
				// the total.
				this.achievManager.setMissionProgress2(new Array(new object[2]
				{
					"mission_slide_1",
					num2
				}));
				this.achievManager.setMissionProgress2(new Array(new object[2]
				{
					"mission_slide_2",
					num2
				}));
				this.achievManager.setMissionProgress2(new Array(new object[2]
				{
					"mission_slide_3",
					num2
				}));
				this.slideUpdating = num;
				// Five forward and five reverse thresholds are unboxed from the two arrays, so
				// each array needs at least five int entries.
				int num3 = RuntimeServices.UnboxInt32(this.distanceAchievementSlide[0]);
				int num4 = RuntimeServices.UnboxInt32(this.distanceAchievementSlide[1]);
				int num5 = RuntimeServices.UnboxInt32(this.distanceAchievementSlide[2]);
				int num6 = RuntimeServices.UnboxInt32(this.distanceAchievementSlide[3]);
				int num7 = RuntimeServices.UnboxInt32(this.distanceAchievementSlide[4]);
				int num8 = RuntimeServices.UnboxInt32(this.distanceAchievementSlideInvert[0]);
				int num9 = RuntimeServices.UnboxInt32(this.distanceAchievementSlideInvert[1]);
				int num10 = RuntimeServices.UnboxInt32(this.distanceAchievementSlideInvert[2]);
				int num11 = RuntimeServices.UnboxInt32(this.distanceAchievementSlideInvert[3]);
				int num12 = RuntimeServices.UnboxInt32(this.distanceAchievementSlideInvert[4]);
				// A forward slide of num or more meets each threshold it passes. Because this runs
				// every contact step, a met threshold starts its setAchievement coroutine again on
				// each later step.
				if (num >= 0)
				{
					this.sideSlide = "right";
					if (num >= num3)
					{
						this.StartCoroutine(this.achievManager.setAchievement("slide_1"));
					}
					if (num >= num4)
					{
						this.StartCoroutine(this.achievManager.setAchievement("slide_2"));
					}
					if (num >= num5)
					{
						this.StartCoroutine(this.achievManager.setAchievement("slide_3"));
					}
					if (num >= num6)
					{
						this.StartCoroutine(this.achievManager.setAchievement("slide_4"));
					}
					if (num >= num7)
					{
						this.StartCoroutine(this.achievManager.setAchievement("slide_5"));
					}
				}
				else
				{
					print(RuntimeServices.op_Addition("invert slide distance = ", num));
					this.sideSlide = "left";
					// Reverse thresholds are stored as positive numbers and compared negated. With
					// a threshold of 20, num must be -20 or lower.
					if (num <= -num8)
					{
						this.StartCoroutine(this.achievManager.setAchievement("inverse_slide_1"));
					}
					if (num <= -num9)
					{
						this.StartCoroutine(this.achievManager.setAchievement("inverse_slide_2"));
					}
					if (num <= -num10)
					{
						this.StartCoroutine(this.achievManager.setAchievement("inverse_slide_3"));
					}
					if (num <= -num11)
					{
						this.StartCoroutine(this.achievManager.setAchievement("inverse_slide_4"));
					}
					if (num <= -num12)
					{
						this.StartCoroutine(this.achievManager.setAchievement("inverse_slide_5"));
					}
				}
				// The friction effect is created on the first contact step and animated after
				// that. sideSlide tells it which way the slide goes.
				if (this.objFrottement == null)
				{
					this.frottementFX("create", this.sideSlide);
				}
				else
				{
					this.frottementFX("animate", this.sideSlide);
				}
				// A squared speed below 0.2, about 0.45 units per second, counts as stopped and
				// starts a crash death.
				if (!(this.GetComponent<Rigidbody>().velocity.sqrMagnitude >= 0.2f))
				{
					if (!this.dead)
					{
						this.deathType = "crash";
						this.StartCoroutine(this.die());
					}
				}
			}
		}
	}

	/// <summary>
	/// A death coroutine like die(), but with a shorter path: it skips the fly-type save, the smoke
	/// and the wait on endStory.
	/// </summary>
	public virtual IEnumerator dieInWater()
	{
		// These steps run before the dead guard, so a second call still disables money clicks,
		// overwrites pauseTimeInFly and disables the camera again.
		this.setMoneyClikable(false);
		// pauseTimeInFly holds the death time here. reDecollage turns it into the length of the
		// pause.
		this.pauseTimeInFly = Time.time;
		Camera.main.SendMessage("enabled", false);
		if (this.dead)
		{
			yield break;
		}
		this.dead = true;
		if (this.warningAltitude.active)
		{
			this.warningAltitude.SendMessage("stop");
		}
		int z = 0;
		Vector3 eulerAngles = this.UIaiguille.transform.eulerAngles;
		eulerAngles.z = (float)z;
		this.UIaiguille.transform.eulerAngles = eulerAngles;
		this.groundElement.stopAll();
		this.speed = (float)0;
		this.GetComponent<Rigidbody>().isKinematic = true;
		// The body is made kinematic with rotation and x/y position frozen, so physics no longer
		// moves it during the revive or end screens.
		this.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY;
		yield return new WaitForSeconds(0.4f);
		this.hideInterface();
		// Together, the three checks below cover every revival value of 0 or more, whatever the
		// diamond count. So the revive offer depends on reviveUsed, playFirstTime and deathType
		// not being "end".
		if (PlayerPrefs.GetInt("revival") > 0)
		{
			if (!this.reviveUsed)
			{
				if (PlayerPrefs.GetInt("playFirstTime") > 0)
				{
					if (this.deathType != "end")
					{
						// Showing the heart and stamping initTimerRevive ends this coroutine. The
						// spin or scoreboard step is then skipped.
						this.HEART.GetComponent<GUITexture>().enabled = true;
						this.initTimerRevive = Time.time;
						yield break;
					}
				}
			}
		}
		if (PlayerPrefs.GetInt("revival") == 0)
		{
			if (PlayerPrefs.GetInt("diamond") >= this.paramManager.priceReviveInGame)
			{
				if (!this.reviveUsed)
				{
					if (PlayerPrefs.GetInt("playFirstTime") > 0)
					{
						if (this.deathType != "end")
						{
							this.HEART.GetComponent<GUITexture>().enabled = true;
							this.initTimerRevive = Time.time;
							yield break;
						}
					}
				}
			}
		}
		if (PlayerPrefs.GetInt("revival") == 0)
		{
			if (PlayerPrefs.GetInt("diamond") < this.paramManager.priceReviveInGame)
			{
				if (!this.reviveUsed)
				{
					if (PlayerPrefs.GetInt("playFirstTime") > 0)
					{
						if (this.deathType != "end")
						{
							this.HEART.GetComponent<GUITexture>().enabled = true;
							this.initTimerRevive = Time.time;
							yield break;
						}
					}
				}
			}
		}
		// Without a revive offer, any spin card leads to the spin screen. Otherwise the scoreboard
		// coroutine starts.
		if (this.nbSpinCard > 0)
		{
			this.goToSpin();
		}
		else
		{
			this.StartCoroutine(this.gotoScoreBoard());
		}
	}

	/// <summary>
	/// The main death coroutine. It freezes the body, hides the interface, waits out any end story,
	/// and then either shows the revive heart or moves on to the spin or scoreboard.
	/// </summary>
	public virtual IEnumerator die()
	{
		this.setMoneyClikable(false);
		// The speed effect is moved far off-screen to y = -1000. reDecollage puts it back at 0.
		GameObject speedEffect = GameObject.Find("speedEffect");
		int y = -1000;
		Vector3 localPosition = speedEffect.transform.localPosition;
		localPosition.y = (float)y;
		speedEffect.transform.localPosition = localPosition;
		this.pauseTimeInFly = Time.time;
		Camera.main.SendMessage("enabled", false);
		// The dead flag keeps the rest from running twice when several callers, such as a crash
		// and the ending, both start die().
		if (this.dead)
		{
			yield break;
		}
		this.dead = true;
		// slideUpdating is cleared so that the next slide measures its step increments from zero.
		this.slideUpdating = 0;
		if (this.warningAltitude.active)
		{
			this.warningAltitude.SendMessage("stop");
		}
		int z = 0;
		Vector3 eulerAngles = this.UIaiguille.transform.eulerAngles;
		eulerAngles.z = (float)z;
		this.UIaiguille.transform.eulerAngles = eulerAngles;
		if (this.flyType != "none")
		{
			this.oldFlyType = this.flyType;
		}
		this.flyType = "none";
		this.fly = false;
		this.groundElement.stopAll();
		this.onGround = true;
		this.speed = (float)0;
		this.smoke(this.transform.position);
		this.GetComponent<Rigidbody>().isKinematic = true;
		this.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY;
		yield return new WaitForSeconds(0.2f);
		this.onMyBack = false;
		this.hideInterface();
		bool IsEnd = false;
		// Waits frame by frame while endStory exists. IsEnd records that a story played, and that
		// blocks the revive offer below.
		while (this.endStory != null)
		{
			IsEnd = true;
			yield return null;
		}
		if (PlayerPrefs.GetInt("revival") > 0)
		{
			if (!this.reviveUsed)
			{
				if (!IsEnd)
				{
					if (PlayerPrefs.GetInt("playFirstTime") > 0)
					{
						if (this.deathType != "end")
						{
							this.HEART.GetComponent<GUITexture>().enabled = true;
							this.initTimerRevive = Time.time;
							yield break;
						}
					}
				}
			}
		}
		if (PlayerPrefs.GetInt("revival") == 0)
		{
			if (PlayerPrefs.GetInt("diamond") >= this.paramManager.priceReviveInGame)
			{
				if (!this.reviveUsed)
				{
					if (!IsEnd)
					{
						if (PlayerPrefs.GetInt("playFirstTime") > 0)
						{
							if (this.deathType != "end")
							{
								this.HEART.GetComponent<GUITexture>().enabled = true;
								this.initTimerRevive = Time.time;
								yield break;
							}
						}
					}
				}
			}
		}
		if (PlayerPrefs.GetInt("revival") == 0)
		{
			if (PlayerPrefs.GetInt("diamond") < this.paramManager.priceReviveInGame)
			{
				if (!this.reviveUsed)
				{
					if (PlayerPrefs.GetInt("playFirstTime") > 0)
					{
						if (!IsEnd)
						{
							if (this.deathType != "end")
							{
								this.HEART.GetComponent<GUITexture>().enabled = true;
								this.initTimerRevive = Time.time;
								yield break;
							}
						}
					}
				}
			}
		}
		if (this.nbSpinCard > 0)
		{
			this.goToSpin();
		}
		else
		{
			this.StartCoroutine(this.gotoScoreBoard());
		}
	}

	/// <summary>
	/// Revive relaunch. It lifts the body to y = 2 and tilts it to 40° over 2 seconds, then
	/// restores physics, flight state, fuel and interface.
	/// </summary>
	public virtual IEnumerator reDecollage()
	{
		this.deathType = string.Empty;
		this.inAnimation = false;
		this.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		iTween.MoveTo(this.gameObject, iTween.Hash("y", 2, "easeType", "EaseOutSine", "time", 2));
		iTween.RotateTo(this.gameObject, iTween.Hash("z", 40, "easeType", "EaseOutSine", "time", 2));
		// The 2.1-second wait lets both 2-second tweens finish before physics takes over again.
		yield return new WaitForSeconds(2.1f);
		this.onGround = false;
		this.onPreGround = false;
		// In flight, rotation and z position are frozen, which keeps the body in the 2D plane.
		this.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
		this.GetComponent<Rigidbody>().isKinematic = false;
		// The impulse is twice the reset speed, about 106.67, along the body's local right.
		this.speed = 53.333332f;
		float num = this.speed * (float)2;
		this.flyType = this.oldFlyType;
		this.GetComponent<Rigidbody>().AddRelativeForce(Vector3.right * num, ForceMode.Impulse);
		this.dead = false;
		this.fly = true;
		Camera.main.SendMessage("enabled", true);
		// Turns the stored death time into how long the run was paused.
		this.pauseTimeInFly = Time.time - this.pauseTimeInFly;
		this.showInterfaceAfterEnd();
		// Booster refuel on revive, skipped for one-shot boosters or a full tank. For example,
		// fuel 70 goes to 100, 30 goes to 80, and 0 goes to 50 with the boost button reset to its
		// unpressed texture at half alpha.
		if (this.withBooster && !(this.fuelQuantity >= (float)100) && !this.isOneshotBooster)
		{
			if (!(50f + this.fuelQuantity < 100f) && !this.isOneshotBooster)
			{
				this.fuelQuantity = (float)100;
			}
			else if (!(50f + this.fuelQuantity >= 100f) && this.fuelQuantity > (float)0 && !this.isOneshotBooster)
			{
				this.fuelQuantity += (float)50;
			}
			else if (!(this.fuelQuantity > (float)0) && !this.isOneshotBooster)
			{
				this.fuelQuantity += (float)50;
				this.btBoost.GetComponent<GUITexture>().texture = this.btBoostUnpressed;
				float a = 0.5f;
				Color color = this.btBoost.GetComponent<GUITexture>().color;
				color.a = a;
				this.btBoost.GetComponent<GUITexture>().color = color;
			}
		}
		// A propeller gets a fixed 50 units on revive, whatever it held before.
		if (this.flyType == "propulseur")
		{
			this.propellerQuantity = (float)50;
		}
		this.setFuel();
		this.setMoneyClikable(true);
		GameObject speedEffect = GameObject.Find("speedEffect");
		int y = 0;
		Vector3 localPosition = speedEffect.transform.localPosition;
		localPosition.y = (float)y;
		speedEffect.transform.localPosition = localPosition;
		this.reviveAnimation = false;
	}

	/// <summary>
	/// Hides the boost button off-screen and builds the spin UI under CameraUI, starting at local x
	/// -15 and sliding to 0 in 0.6 seconds. It also brings in the spin pillar.
	/// </summary>
	public virtual void goToSpin()
	{
		this.inAnimation = true;
		int y = 1000;
		Vector3 position = this.btBoost.transform.position;
		position.y = (float)y;
		this.btBoost.transform.position = position;
		GameObject gameObject = UnityEngine.Object.Instantiate((GameObject)Resources.Load("Prefabs/UI/spin", typeof(GameObject)), new Vector3((float)1000, (float)1000, (float)2), Quaternion.identity) as GameObject;
		gameObject.transform.parent = GameObject.Find("CameraUI").transform;
		gameObject.transform.localPosition = new Vector3((float)(-15), -1.4f, (float)2);
		iTween.MoveTo(gameObject, iTween.Hash("x", 0, "easeType", "easeOutSine", "islocal", true, "time", 0.6f));
		this.pilierSpin.SetActiveRecursively(true);
		iTween.MoveTo(this.pilierSpin, iTween.Hash("x", -0.02f, "easeType", "easeOutSine", "islocal", true, "time", 0.6f));
		// Only a crash death offers the heart option on the spin screen. Every other deathType
		// gets "noHeart".
		if (this.deathType == "crash")
		{
			gameObject.SendMessage("activate", "heart");
		}
		else
		{
			gameObject.SendMessage("activate", "noHeart");
		}
	}

	/// <summary>
	/// Ends the run. It clears all three booster flags, and at session 5 it swaps to the rent flow
	/// instead of the scoreboard.
	/// </summary>
	public virtual IEnumerator gotoScoreBoard()
	{
		this.inAnimation = true;
		int y = 1000;
		Vector3 position = this.btBoost.transform.position;
		position.y = (float)y;
		this.btBoost.transform.position = position;
		PlayerPrefs.SetInt("haveBooster0", 0);
		PlayerPrefs.SetInt("haveBooster1", 0);
		PlayerPrefs.SetInt("haveBooster2", 0);
		int playedSession = PlayerPrefs.GetInt("playedSession");
		// On a normal session this saves records, increments playedSession, adds the rounded
		// distance to the cumulative total when positive, and slides the scoreboard in from x = 2
		// to 0.5.
		if (playedSession != 5)
		{
			this.setNewRecord();
			playedSession++;
			PlayerPrefs.SetInt("playedSession", playedSession);
			int cumulDistance = PlayerPrefs.GetInt("cumuleDistance");
			if (!(Mathf.Round(this.groundElement.distanceTravelled) <= (float)0))
			{
				cumulDistance = (int)((float)cumulDistance + Mathf.Round(this.groundElement.distanceTravelled));
				PlayerPrefs.SetInt("cumuleDistance", cumulDistance);
			}
			Vector3 pos = new Vector3(0.5f, 0.535f, (float)10);
			GameObject score = UnityEngine.Object.Instantiate((GameObject)Resources.Load("Prefabs/UI/scoreBoard", typeof(GameObject)), new Vector3((float)2, pos.y, pos.z), Quaternion.identity) as GameObject;
			scoreBoard scoreScript = (scoreBoard)score.GetComponent(typeof(scoreBoard));
			string text = this.missionSystemScript.challengeDoneToValid;
			// A pending challenge key longer than 3 characters is marked as done in PlayerPrefs.
			if (text.Length > 3)
			{
				PlayerPrefs.SetInt(text, 1);
			}
			iTween.MoveTo(score, iTween.Hash("x", pos.x, "easeType", "spring", "time", 0.5f));
			this.playSound(16);
			// The 0.3-second wait lets the spring tween settle before the scoreboard starts
			// counting up the run's stats against the records.
			yield return new WaitForSeconds(0.3f);
			this.StartCoroutine(scoreScript.launch((int)Mathf.Round(this.groundElement.distanceTravelled), this.currentMaxVitesse, (float)this.currentTime, this.currentMaxAltitude, this.arDestruction, this.maxDistanceRecord, this.maxVitesseRecord, this.maxVolRecord, this.maxAltitudeRecord, this.maxDestructionRecord));
		}
		else
		{
			// At session 5 with equipmentRent 0, the stats are kept and the current equipment is
			// snapshotted before the "rent" popup. playedSession stays 5, so the next run ending
			// lands in the else branch.
			if (PlayerPrefs.GetInt("equipmentRent") == 0)
			{
				int cumulDistance2 = PlayerPrefs.GetInt("cumuleDistance");
				if (!(Mathf.Round(this.groundElement.distanceTravelled) <= (float)0))
				{
					cumulDistance2 = (int)((float)cumulDistance2 + Mathf.Round(this.groundElement.distanceTravelled));
					PlayerPrefs.SetInt("cumuleDistance", cumulDistance2);
				}
				this.setNewRecord();
				PlayerPrefs.SetInt("equipmentRent", 1);
				this.saveEquipment();
				yield return new WaitForSeconds(0.2f);
				this.StartCoroutine(this.popManager.setPopup("rent"));
			}
			else
			{
				// The later pass marks rent as 2, moves playedSession to 6 and restores the
				// snapshotted equipment before the "rent2" popup. No distance or record is saved
				// on this pass.
				PlayerPrefs.SetInt("equipmentRent", 2);
				playedSession++;
				PlayerPrefs.SetInt("playedSession", playedSession);
				this.loadEquipment();
				this.StartCoroutine(this.popManager.setPopup("rent2"));
			}
		}
	}

	/// <summary>
	/// Restores the live type, the five stat keys and "stuff" from their "saved_"-prefixed copies
	/// written by saveEquipment.
	/// </summary>
	public virtual void loadEquipment()
	{
		string type = PlayerPrefs.GetString("saved_type");
		string statPlaneur = PlayerPrefs.GetString("saved_statPlaneur");
		string statLuge = PlayerPrefs.GetString("saved_statLuge");
		string statPuppet = PlayerPrefs.GetString("saved_statPuppet");
		string statBoost = PlayerPrefs.GetString("saved_statBoost");
		string statBonus = PlayerPrefs.GetString("saved_statBonus");
		PlayerPrefs.SetString("statPlaneur", statPlaneur);
		PlayerPrefs.SetString("statLuge", statLuge);
		PlayerPrefs.SetString("statPuppet", statPuppet);
		PlayerPrefs.SetString("statBoost", statBoost);
		PlayerPrefs.SetString("statBonus", statBonus);
		PlayerPrefs.SetString("type", type);
		string stuff = PlayerPrefs.GetString("saved_stuff");
		PlayerPrefs.SetString("stuff", stuff);
	}

	/// <summary>
	/// Copies the live type, the five stat keys and "stuff" into "saved_"-prefixed keys so that
	/// loadEquipment can restore them later.
	/// </summary>
	public virtual void saveEquipment()
	{
		string statPlaneur = PlayerPrefs.GetString("statPlaneur");
		string statLuge = PlayerPrefs.GetString("statLuge");
		string statPuppet = PlayerPrefs.GetString("statPuppet");
		string statBoost = PlayerPrefs.GetString("statBoost");
		string statBonus = PlayerPrefs.GetString("statBonus");
		string type = PlayerPrefs.GetString("type");
		PlayerPrefs.SetString("saved_type", type);
		PlayerPrefs.SetString("saved_statPlaneur", statPlaneur);
		PlayerPrefs.SetString("saved_statLuge", statLuge);
		PlayerPrefs.SetString("saved_statPuppet", statPuppet);
		PlayerPrefs.SetString("saved_statBoost", statBoost);
		PlayerPrefs.SetString("saved_statBonus", statBonus);
		string stuff = PlayerPrefs.GetString("stuff");
		PlayerPrefs.SetString("saved_stuff", stuff);
	}

	/// <summary>
	/// Detaches the slider and lets it fall under gravity for one second before destroying it.
	/// </summary>
	public virtual IEnumerator dropSlider(float power)
	{
		this.slider.transform.parent = null;
		this.slider.GetComponent<Rigidbody>().useGravity = true;
		this.slider.GetComponent<Rigidbody>().isKinematic = false;
		yield return new WaitForSeconds((float)1);
		UnityEngine.Object.Destroy(this.slider);
	}

	/// <summary>
	/// Only acts while the plane still has a parent, so the plane and booster are dropped at most
	/// once.
	/// </summary>
	public virtual IEnumerator dropAll(float power)
	{
		if (!(this.plane == null))
		{
			if (!(this.plane.transform.parent == null))
			{
				this.plane.transform.parent = null;
				this.plane.AddComponent(typeof(Rigidbody));
				this.plane.GetComponent<Rigidbody>().isKinematic = false;
				this.plane.GetComponent<Rigidbody>().AddForce(Vector3.up * power);
				// Random.Range with int bounds excludes the maximum, so the sideways push is from
				// -1000 to 999.
				this.plane.GetComponent<Rigidbody>().AddForce(Vector3.right * (float)UnityEngine.Random.Range(-1000, 1000));
				this.boosterObject.transform.parent = null;
				this.boosterObject.AddComponent(typeof(Rigidbody));
				this.boosterObject.GetComponent<Rigidbody>().isKinematic = false;
				this.boosterObject.GetComponent<Rigidbody>().AddForce(Vector3.up * power);
				this.boosterObject.GetComponent<Rigidbody>().AddForce(Vector3.right * (float)UnityEngine.Random.Range(-1000, 1000));
				// The plane and booster get one second of free fall before both are destroyed.
				yield return new WaitForSeconds((float)1);
				UnityEngine.Object.Destroy(this.plane);
				UnityEngine.Object.Destroy(this.boosterObject);
				yield break;
			}
		}
	}

	/// <summary>
	/// Sends playAnimation with the flag to each booster effect object. DontRequireReceiver lets
	/// objects without that handler be skipped without an error.
	/// </summary>
	public virtual void activeMissileFX(bool b)
	{
		for (int i = 0; i < this.boosterFxObject.length; i++)
		{
			GameObject fxObject = (GameObject)RuntimeServices.Coerce(this.boosterFxObject[i], typeof(GameObject));
			fxObject.SendMessage("playAnimation", b, SendMessageOptions.DontRequireReceiver);
		}
	}
}
