/*
 * Drives the character's smoke and friction effects, slides the HUD in and out with iTween, opens
 * a pause screen when the app is backgrounded, and holds three hand-built coroutine state machines
 * for revive, money and intro. hideInterface records the HUD positions that showInterfaceAfterEnd
 * later tweens back to, so it has to run first. Each coroutine enumerator's MoveNext switches on
 * _state: the default branch runs the first step and yields with state 2, case 2 runs the
 * follow-up and ends through YieldDefault(1), and state 1 just returns false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

public partial class SpriteScript : MonoBehaviour
{
	/// <summary>
	/// Keeps a single smoke object and reuses it. While the character is alive it is moved to p,
	/// and its particles are pushed against the horizontal motion; once dead, only emission is
	/// turned off.
	/// </summary>
	public virtual void smoke(Vector3 p)
	{
		if (dead)
		{
			if (smokePouf != null)
			{
				smokePouf.GetComponent<ParticleEmitter>().emit = false;
			}
		}
		else
		{
			// Fixes depth at -2 whatever z the caller passes.
			p.z = -2;
			Vector3 position = p;
			if (smokePouf == null)
			{
				smokePouf = (GameObject)Instantiate(Resources.Load("Prefabs/smokePouf", typeof(GameObject)), position, Quaternion.identity);
				smokePouf.name = "pouf";
			}
			else
			{
				smokePouf.transform.position = p;
			}
			float velocity;
			Vector3 localVelocity;
			// Smoke trails opposite to travel only above 5 units of horizontal speed. For example,
			// velocity.x = 12 sets localVelocity.x to -12, while velocity.x = 3 switches emission
			// off instead.
			if (!(Mathf.Abs(GetComponent<Rigidbody>().velocity.x) <= 5))
			{
				velocity = (0 - GetComponent<Rigidbody>().velocity.x);
				localVelocity = smokePouf.GetComponent<ParticleEmitter>().localVelocity;
				localVelocity.x = velocity;
				smokePouf.GetComponent<ParticleEmitter>().localVelocity = localVelocity;
			}
			else
			{
				smokePouf.GetComponent<ParticleEmitter>().emit = false;
			}
		}
	}

	/// <summary>
	/// Saves the current HUD positions before any tween starts, so showInterfaceAfterEnd can move
	/// the elements back; the saved fields are overwritten on every call.
	/// </summary>
	public virtual void hideInterface()
	{
		obJoystick.SetActive(false);
		missionSystemPosX = missionSystem.transform.position.x;
		btPausePosY = btPause.transform.parent.gameObject.transform.position.y;
		blocDistanceY = blocDistance.transform.position.y;
		blocUIX = blocUI.transform.localPosition.x;
		iTween.MoveTo(missionSystem, iTween.Hash("x", 1.5f, "easeType", "linear", "time", 0.2f));
		// The pause button leaves along x in joystick mode and along y in accelerometer mode; the
		// show methods move it back along the same axis.
		if (!accelerometre)
		{
			iTween.MoveTo(btPause.transform.parent.gameObject, iTween.Hash("x", -0.2f, "easeType", "linear", "time", 0.2f));
		}
		else
		{
			iTween.MoveTo(btPause.transform.parent.gameObject, iTween.Hash("y", -0.2f, "easeType", "linear", "time", 0.2f));
		}
		iTween.MoveTo(blocDistance, iTween.Hash("y", 1.2f, "easeType", "linear", "time", 0.2f));
		iTween.FadeTo(objectCibleur, iTween.Hash("alpha", 0f, "easeType", "linear", "time", 0.05f));
		iTween.MoveTo(blocUI, iTween.Hash("x", -9, "easeType", "linear", "islocal", true, "time", 0.2f));
	}

	/// <summary>
	/// Restores the layout saved by hideInterface. In joystick mode the pause button goes to x = 0
	/// rather than to the stored value. The target marker only fades back in if the ground element
	/// reports it visible.
	/// </summary>
	public virtual void showInterfaceAfterEnd()
	{
		if (withBooster)
		{
			btBoost.transform.position = btBoostPos;
		}
		if (!accelerometre)
		{
			obJoystick.SetActive(true);
		}
		iTween.MoveTo(missionSystem, iTween.Hash("x", missionSystemPosX, "easeType", "linear", "time", 0.2f));
		if (!accelerometre)
		{
			iTween.MoveTo(btPause.transform.parent.gameObject, iTween.Hash("x", 0, "easeType", "linear", "time", 0.2f));
		}
		else
		{
			iTween.MoveTo(btPause.transform.parent.gameObject, iTween.Hash("y", btPausePosY, "easeType", "linear", "time", 0.2f));
		}
		iTween.MoveTo(blocDistance, iTween.Hash("y", blocDistanceY, "easeType", "linear", "time", 0.2f));
		iTween.MoveTo(blocUI, iTween.Hash("x", blocUIX, "easeType", "linear", "islocal", true, "time", 0.2f));
		if (groundElement.cibleurIsVisible)
		{
			iTween.FadeTo(objectCibleur, iTween.Hash("alpha", 1f, "easeType", "linear", "time", 0.05f));
		}
	}

	/// <summary>
	/// Snaps the pause button and distance block to the same hidden positions as hideInterface,
	/// without tweening. It saves nothing, so a later showInterfaceAfterEnd uses whatever positions
	/// were stored before.
	/// </summary>
	public virtual void hideInterfaceWithoutAnimation()
	{
		obJoystick.SetActive(false);
		float x;
		Vector3 position;
		float y;
		Vector3 position2;
		float y2;
		Vector3 position3;
		if (!accelerometre)
		{
			x = -0.2f;
			position = btPause.transform.parent.gameObject.transform.position;
			position.x = x;
			btPause.transform.parent.gameObject.transform.position = position;
		}
		else
		{
			y = -0.2f;
			position2 = btPause.transform.parent.gameObject.transform.position;
			position2.y = y;
			btPause.transform.parent.gameObject.transform.position = position2;
		}
		y2 = 1.2f;
		position3 = blocDistance.transform.position;
		position3.y = y2;
		blocDistance.transform.position = position3;
	}

	/// <summary>
	/// Moves the pause button and distance block to fixed on-screen targets (0 or 0.07, and 0.95),
	/// not to saved positions.
	/// </summary>
	public virtual void showInterface()
	{
		if (!accelerometre)
		{
			iTween.MoveTo(btPause.transform.parent.gameObject, iTween.Hash("x", 0, "easeType", "linear", "time", 0.2f));
		}
		else
		{
			iTween.MoveTo(btPause.transform.parent.gameObject, iTween.Hash("y", 0.07f, "easeType", "linear", "time", 0.2f));
		}
		iTween.MoveTo(blocDistance, iTween.Hash("y", 0.95f, "easeType", "linear", "time", 0.2f));
	}

	/// <summary>
	/// t chooses the action: "create", "animate" or "destroy"; any other string does nothing. side
	/// picks the spawn offset for "create" and the mirroring for "animate".
	/// </summary>
	public virtual void frottementFX(string t, string side)
	{
		switch (t)
		{
			case "create":
			{
				Vector3 vector;
				vector = default(Vector3);
				if (side == "right")
				{
					vector = new Vector3(14.7f, -0.26f, -0.2f);
				}
				else
				{
					vector = new Vector3(15.3f, -0.32f, -0.2f);
				}
				// At most one friction object exists; a repeated "create" keeps the existing one
				// and ignores the new offset.
				if (objFrottement == null)
				{
					objFrottement = (GameObject)Instantiate(frottement, vector, Quaternion.identity);
				}
				break;
			}
			case "animate":
			{
				if (!objFrottement)
				{
					return;
				}
				float num;
				Transform obj;
				IEnumerator enumerator;
				float sqrMagnitude;
				Color color;
				// Scale is only rewritten while its x magnitude is above 0.6. Size is speed
				// squared divided by 1000, capped at 3: speed 40 gives 1.6, and speed 60 gives
				// 3.6, which is clamped to 3. If a value of 0.6 or less is written (speed 20 gives
				// 0.4), later calls stop resizing it.
				if (objFrottement.transform.localScale.x > 0.6f || !(objFrottement.transform.localScale.x >= -0.6f))
				{
					num = GetComponent<Rigidbody>().velocity.sqrMagnitude / 1000;
					if (!(num <= 3))
					{
						num = 3;
					}
					if (side == "right")
					{
						objFrottement.transform.localScale = new Vector3(num, num, 0);
					}
					else
					{
						// A negative x scale mirrors the effect for the left side.
						objFrottement.transform.localScale = new Vector3(0 - num, num, 0);
					}
				}
				// Below a size factor of 1, each child's material alpha is set to that factor, so
				// speed 20 gives alpha 0.4. At 1 or above, alpha is left as it is.
				if (!(GetComponent<Rigidbody>().velocity.sqrMagnitude / 1000 >= 1))
				{
					enumerator = UnityRuntimeServices.GetEnumerator(objFrottement.transform);
					while (enumerator.MoveNext())
					{
						object current = enumerator.Current;
						if (!(current is Transform))
						{
							current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(Transform));
						}
						obj = (Transform)current;
						sqrMagnitude = GetComponent<Rigidbody>().velocity.sqrMagnitude / 1000;
						color = obj.GetComponent<Renderer>().material.color;
						color.a = sqrMagnitude;
						obj.GetComponent<Renderer>().material.color = color;
						UnityRuntimeServices.Update(enumerator, obj);
					}
				}
				break;
			}
			case "destroy":
				if (objFrottement != null)
				{
					Destroy(objFrottement);
				}
				break;
		}
	}

	/// <summary>
	/// Acts only when the app is being paused, the character is flying and no pause screen exists
	/// yet; the null check stops repeated pause events from stacking screens. A timeScale of 0
	/// freezes scaled time.
	/// </summary>
	public virtual void OnApplicationPause(bool b)
	{
		if (b && fly && pauseScreen == null)
		{
			pauseScreen = (GameObject)Instantiate(Resources.Load("Prefabs/UI/PAUSE", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			inPause = true;
			onPause = false;
			inAnimation = false;
			Time.timeScale = 0;
		}
	}

	/// <summary>
	/// Coroutine that adds howMany to the diamond total and refreshes its display, then after 0.2
	/// seconds performs the in-game revive purchase.
	/// </summary>
	[Serializable]
	internal sealed class DiamondReviveGenerator : GenericGenerator<WaitForSeconds>
	{
		internal int howMany;

		internal SpriteScript self;

		public DiamondReviveGenerator(int howMany, SpriteScript self_)
		{
			this.howMany = howMany;
			self = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new DiamondReviveEnumerator(howMany, self);
		}

		[Serializable]
		internal sealed class DiamondReviveEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal string diamondString;

			internal Transform child;

			internal IEnumerator childEnumerator;

			internal int hiddenX;

			internal Vector3 popupPosition;

			internal int howMany;

			internal SpriteScript self;

			public DiamondReviveEnumerator(int howMany, SpriteScript self_)
			{
				this.howMany = howMany;
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				// State 1 marks a finished enumerator.
				case 1:
					return false;
				// Second step: it hides the revive popup by moving it to x = -10, charges the
				// revive price through setDiamond, and starts reDecollage.
				case 2:
					self.playSound(15);
					self.reviveUsed = true;
					self.reviveAnimation = true;
					self.popupReviveHere = false;
					hiddenX = -10;
					popupPosition = self.popupReviveIAP.transform.position;
					popupPosition.x = hiddenX;
					self.popupReviveIAP.transform.position = popupPosition;
					GameObject.Find("unityAnalytics").SendMessage("customEvent", "revive_quick_buy");
					self.setDiamond(-self.paramManager.priceReviveInGame);
					self.StartCoroutine(self.reDecollage());
					YieldDefault(1);
					return false;
				}
				// First step: the total is clamped at zero, so adding -50 to 30 stores 0 instead
				// of -20.
				self.diamond = self.diamond + howMany;
				if (self.diamond < 0)
				{
					self.diamond = 0;
				}
				diamondString = Boo.Lang.Runtime.RuntimeServices.op_Addition((object)self.diamond, string.Empty);
				self.diamondText.GetComponent<GUIText>().text = diamondString;
				childEnumerator = UnityRuntimeServices.GetEnumerator(self.diamondText.transform);
				// Copies the new text onto each child GUIText of the counter, so all of its layers
				// show the same number.
				while (childEnumerator.MoveNext())
				{
					object current = childEnumerator.Current;
					if (!(current is Transform))
					{
						current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(Transform));
					}
					child = (Transform)current;
					child.GetComponent<GUIText>().text = self.diamondText.GetComponent<GUIText>().text;
					UnityRuntimeServices.Update(childEnumerator, child);
				}
				// Saves the total under the "diamond" key before waiting.
				PlayerPrefs.SetInt("diamond", self.diamond);
				return Yield(2, new WaitForSeconds(0.2f));
			}
		}
	}

	/// <summary>
	/// Coroutine that optionally spawns coin sprites, then adds amount to money, refreshes the
	/// money text and saves it.
	/// </summary>
	[Serializable]
	internal sealed class AddMoneyGenerator : GenericGenerator<WaitForFixedUpdate>
	{
		internal int amount;

		internal Vector3 position;

		internal bool generate;

		internal SpriteScript self;

		public AddMoneyGenerator(int n, Vector3 pos, bool generate, SpriteScript self_)
		{
			amount = n;
			position = pos;
			this.generate = generate;
			self = self_;
		}

		public override IEnumerator<WaitForFixedUpdate> GetEnumerator()
		{
			return new AddMoneyEnumerator(amount, position, generate, self);
		}

		[Serializable]
		internal sealed class AddMoneyEnumerator : GenericGeneratorEnumerator<WaitForFixedUpdate>, IEnumerator
		{
			/// <summary>
			/// The spawn point converted to viewport coordinates, computed once on the first step.
			/// </summary>
			internal Vector3 viewportPosition;

			/// <summary>
			/// Counts spawned coins; case 2 increments it after each fixed-update wait.
			/// </summary>
			internal int coinIndex;

			internal GameObject coin;

			internal string moneyString;

			internal Transform child;

			internal IEnumerator childEnumerator;

			internal int amount;

			internal Vector3 position;

			internal bool generate;

			internal SpriteScript self;

			public AddMoneyEnumerator(int n, Vector3 pos, bool generate, SpriteScript self_)
			{
				amount = n;
				position = pos;
				this.generate = generate;
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					coinIndex++;
					break;
				default:
					if (generate)
					{
						viewportPosition = Camera.main.WorldToViewportPoint(position);
						coinIndex = default(int);
					}
					break;
				}
				// With generate set, five coins are spawned, one per physics step, with coinIndex
				// running 0 to 4, before the money is added. Without it, the money is added on the
				// first MoveNext.
				if (generate && coinIndex < 5)
				{
					coin = (GameObject)Instantiate(Resources.Load("Prefabs/UI/coin2D", typeof(GameObject)), viewportPosition, Quaternion.identity);
					return Yield(2, new WaitForFixedUpdate());
				}
				self.money = self.money + amount;
				// The total is converted to a string and passed through arrangeNumber, and the
				// result is used for the main text and every child text.
				moneyString = self.arrangeNumber(Boo.Lang.Runtime.RuntimeServices.op_Addition((object)self.money, string.Empty));
				self.moneyText.GetComponent<GUIText>().text = moneyString;
				childEnumerator = UnityRuntimeServices.GetEnumerator(self.moneyText.transform);
				while (childEnumerator.MoveNext())
				{
					object current = childEnumerator.Current;
					if (!(current is Transform))
					{
						current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(Transform));
					}
					child = (Transform)current;
					child.GetComponent<GUIText>().text = moneyString;
					UnityRuntimeServices.Update(childEnumerator, child);
				}
				PlayerPrefs.SetInt("money", self.money);
				YieldDefault(1);
				return false;
			}
		}
	}

	/// <summary>
	/// Coroutine for the start-of-run intro: it runs a two-second camera and cloud move, then
	/// either starts the launch-ready interface or queues tutorial help.
	/// </summary>
	[Serializable]
	internal sealed class IntroGenerator : GenericGenerator<WaitForSeconds>
	{
		internal SpriteScript self;

		public IntroGenerator(SpriteScript self_)
		{
			self = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new IntroEnumerator(self);
		}

		[Serializable]
		internal sealed class IntroEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal GameObject cloud0;

			internal GameObject cloud2;

			internal SpriteScript self;

			public IntroEnumerator(SpriteScript self_)
			{
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				// Second step, after the two-second wait: it closes the mission panel and pushes
				// one help key for each feature whose PlayerPrefs flag is still 0.
				case 2:
					self.StartCoroutine(self.missionSystemScript.close());
					if (self.flyType != "nothing" && PlayerPrefs.GetInt("firstTimeGlider") == 0)
					{
						self.arListHelp.Push("glider");
					}
					if (self.withBooster && PlayerPrefs.GetInt("firstTimeBoost") == 0)
					{
						self.arListHelp.Push("boost");
					}
					if (!(self.statRebond <= 0) && PlayerPrefs.GetInt("firstTimeRebond") == 0)
					{
						self.arListHelp.Push("rebond");
					}
					// "boost2" is queued only when the stored fuel quantity is at least 30.
					if (!(PlayerPrefs.GetFloat("fuelQuantity") < 30) && PlayerPrefs.GetInt("firstTimeHeat") == 0)
					{
						self.arListHelp.Push("boost2");
					}
					// An empty list means no help is pending, so the camera, launch bar, tap text
					// and HUD are enabled and actions are unlocked. Otherwise only the first
					// queued help is started here.
					if (self.arListHelp.length == 0)
					{
						Camera.main.SendMessage("enabled", true);
						self.barLaunch.transform.localPosition = new Vector3(0, 1, 7.2f);
						self.txtTapote.GetComponent<GUIText>().text = self.paramManager.textTapote;
						self.showInterface();
						self.inAnimation = false;
						self.actionManager.SendMessage("setActive", true);
					}
					else
					{
						object firstHelp = self.arListHelp[0];
						if (!(firstHelp is string))
						{
							firstHelp = Boo.Lang.Runtime.RuntimeServices.Coerce(firstHelp, typeof(string));
						}
						self.StartCoroutine(self.helpAuto((string)firstHelp));
					}
					if (PlayerPrefs.GetInt("playFirstTime") > 0)
					{
						self.setMoneyClikable(true);
					}
					YieldDefault(1);
					return false;
				}
				// First step: both clouds drop by twice the camera's Ydecalage while the camera
				// moves to the fixed x and to the character's height plus Ydecalage. All three
				// tweens last 2 seconds, matching the wait that follows.
				self.addBonusEffect();
				cloud0 = GameObject.Find("cloud0");
				cloud2 = GameObject.Find("cloud2");
				iTween.MoveTo(cloud0, iTween.Hash("y", cloud0.transform.position.y - Camera.main.GetComponent<SmoothFollow>().Ydecalage * 2, "easeType", "easeInOutSine", "time", 2));
				iTween.MoveTo(cloud2, iTween.Hash("y", cloud2.transform.position.y - Camera.main.GetComponent<SmoothFollow>().Ydecalage * 2, "easeType", "easeInOutSine", "time", 2));
				iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x", -18.46569f, "y", self.transform.position.y + Camera.main.GetComponent<SmoothFollow>().Ydecalage, "easeType", "easeInOutSine", "time", 2));
				return Yield(2, new WaitForSeconds(2f));
			}
		}
	}

}
