/*
 * Builds and shows the map screen's one-shot tutorial popups as Unity coroutines, each written as
 * a hand-rolled generator whose MoveNext switches on the integer _state. On the first step each
 * one marks the owning mapScript as in a tutorial, with input disabled and an animation running.
 * It then destroys any existing "popupTutorial" object and instantiates a fresh copy of the
 * prefab. After one WaitForEndOfFrame it finds the "pop" child, fills its "texte_tuto" GUIText,
 * picks the button stored in btNextTuto and clears inAnimation. The generators share owner state
 * (popupTutorial, btNextTuto, tutoOneShot and the flags), so starting one replaces whatever popup
 * another left behind.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

public partial class mapScript : MonoBehaviour
{
	internal sealed partial class gt : Boo.Lang.GenericGenerator<WaitForEndOfFrame>
	{
		internal sealed partial class gu : Boo.Lang.GenericGeneratorEnumerator<WaitForEndOfFrame>, System.Collections.IEnumerator
		{
			/// <summary>
			/// Runs the puppet tutorial in two steps. The first call takes the default branch and
			/// yields, the second fills the popup and finishes. It reads its shared popup state
			/// through azm.
			/// </summary>
			public override bool MoveNext()
			{
				// _state starts at the default branch. Yield(2, ...) moves it to 2 and
				// YieldDefault(1) moves it to 1, so the sequence is default, then 2, then 1.
				switch (_state)
				{
					// State 1 is only reached after the popup is filled, so any further MoveNext
					// reports the coroutine as finished.
					case 1:
						return false;
					case 2:
						// By now a frame has ended since the Instantiate call, so this lookup by
						// name runs after Unity has processed the deferred Destroy of any older
						// popup.
						azm.btNextTuto = GameObject.Find("btTuto");
						azl = UnityRuntimeServices.GetEnumerator(azm.popupTutorial.transform);
						while (azl.MoveNext())
						{
							object obj = azl.Current;
							if (!(obj is Transform))
							{
								// The child enumerator yields untyped objects, so anything not
								// already a Transform is converted before the cast below.
								obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(Transform));
							}
							azh = (Transform)obj;
							if (azh.name == "pop")
							{
								// Only this puppet variant starts popupTutoAnimation on the "pop"
								// child, passing (0.5, 0.55), and it does so before filling the
								// child's text.
								azm.StartCoroutine(azm.popupTutoAnimation(azh.gameObject, new Vector2(0.5f, 0.55f)));
								UnityRuntimeServices.Update(azl, azh);
								azk = UnityRuntimeServices.GetEnumerator(azh);
								UnityRuntimeServices.Update(azl, azh);
								while (azk.MoveNext())
								{
									object obj2 = azk.Current;
									if (!(obj2 is Transform))
									{
										obj2 = Boo.Lang.Runtime.RuntimeServices.Coerce(obj2, typeof(Transform));
									}
									azi = (Transform)obj2;
									if (azi.name == "texte_tuto")
									{
										// The puppet text comes straight from
										// paramManager.textTutoPuppet. The other popups look up a
										// localization key instead.
										azi.GetComponent<GUIText>().text = azm.paramManager.textTutoPuppet;
										UnityRuntimeServices.Update(azk, azi);
									}
									else if (azi.name == "bulle")
									{
										// The "bulle" child gets its bubble image loaded from
										// Resources at this moment. If the load finds nothing, the
										// cast yields null and the texture is cleared.
										azi.GetComponent<GUITexture>().texture = (Texture)Resources.Load("Images/UI/tuto_bubble/tuto_menu_03a", typeof(Texture2D));
										UnityRuntimeServices.Update(azk, azi);
									}
								}
							}
						}
						// Clearing inAnimation only after every child is filled means the flag
						// stays true for the whole frame the popup takes to set up. This happens
						// even when no "pop" child was found.
						azm.inAnimation = false;
						// Setting state 1 before returning false makes later MoveNext calls hit
						// case 1 and stop.
						YieldDefault(1);
						return false;
					default:
						// tutoOneShot records which tutorial is showing, here "puppet". The three
						// flags below are raised together and stay raised until the popup is
						// ready.
						azm.tutoOneShot = "puppet";
						azm.inTutorial = true;
						azm.allDisable = true;
						azm.inAnimation = true;
						azh = null;
						azi = null;
						azj = null;
						// Only one popup may exist at a time. An earlier one found by name is
						// destroyed, and btNextTuto is dropped because it may point into the
						// destroyed hierarchy.
						azm.popupTutorial = GameObject.Find("popupTutorial");
						if ((bool)azm.popupTutorial)
						{
							UnityEngine.Object.Destroy((UnityEngine.Object)azm.popupTutorial);
							azm.btNextTuto = null;
						}
						// This popup is centred at (0.5, 0.5), while most of the others sit lower
						// at (0.5, 0.2).
						azm.popupTutorial = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)), new Vector3(0.5f, 0.5f, 0f), Quaternion.identity);
						// Instantiate appends "(Clone)" to the name, so the popup is renamed to
						// keep GameObject.Find("popupTutorial") working on the next call.
						azm.popupTutorial.name = "popupTutorial";
						// Waiting for the end of the frame lets the new popup and its children
						// settle before state 2 searches them.
						return Yield(2, new WaitForEndOfFrame());
				}
			}
		}
	}

	/// <summary>
	/// Generator for the "map" tutorial popup. It only stores the mapScript and creates the
	/// enumerator that does the work.
	/// </summary>
	[Serializable]
	internal sealed class gv : Boo.Lang.GenericGenerator<WaitForEndOfFrame>
	{
		internal mapScript owner;

		public gv(mapScript self_)
		{
			owner = self_;
		}

		/// <summary>
		/// Each enumeration gets a new gw starting in the default state, so starting the coroutine
		/// twice runs the whole sequence twice.
		/// </summary>
		public override System.Collections.Generic.IEnumerator<WaitForEndOfFrame> GetEnumerator()
		{
			return new gw(owner);
		}

		[Serializable]
		internal sealed class gw : Boo.Lang.GenericGeneratorEnumerator<WaitForEndOfFrame>, System.Collections.IEnumerator
		{
			internal Transform popTransform;

			internal Transform childTransform;

			internal IEnumerator childEnumerator;

			internal IEnumerator popupEnumerator;

			/// <summary>
			/// Height the "btTuto" button is moved to. It is 10 here and 100 in the diamond
			/// tutorial, both far above the 0.2–0.55 heights the popups are placed at.
			/// </summary>
			internal int hiddenButtonY;

			/// <summary>
			/// Holds a copy of the button position. Transform.position returns a struct, so y is
			/// edited on this copy and the whole vector written back.
			/// </summary>
			internal Vector3 buttonPosition;

			internal mapScript owner;

			public gw(mapScript self_)
			{
				owner = self_;
			}

			/// <summary>
			/// Same two-step sequence as the puppet popup. In addition it moves the "btTuto" button
			/// aside and shows localized text.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						owner.btNextTuto = GameObject.Find("btTuto");
						// For example, a button at (0.8, 0.1, 0) ends up at (0.8, 10, 0); only y
						// changes.
						hiddenButtonY = 10;
						buttonPosition = owner.btNextTuto.transform.position;
						buttonPosition.y = hiddenButtonY;
						owner.btNextTuto.transform.position = buttonPosition;
						// The children of popupTutorial are scanned for "pop", and then the
						// children of "pop" for "texte_tuto"; any other names are ignored.
						popupEnumerator = UnityRuntimeServices.GetEnumerator(owner.popupTutorial.transform);
						while (popupEnumerator.MoveNext())
						{
							object obj = popupEnumerator.Current;
							if (!(obj is Transform))
							{
								obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(Transform));
							}
							popTransform = (Transform)obj;
							if (popTransform.name == "pop")
							{
								childEnumerator = UnityRuntimeServices.GetEnumerator(popTransform);
								UnityRuntimeServices.Update(popupEnumerator, popTransform);
								while (childEnumerator.MoveNext())
								{
									object obj2 = childEnumerator.Current;
									if (!(obj2 is Transform))
									{
										obj2 = Boo.Lang.Runtime.RuntimeServices.Coerce(obj2, typeof(Transform));
									}
									childTransform = (Transform)obj2;
									if (childTransform.name == "texte_tuto")
									{
										GUIText component = childTransform.GetComponent<GUIText>();
										// getTextLocalized returns an object, so it is converted
										// to a string when it is not one already.
										object obj3 = owner.locaManager.getTextLocalized("localization_402");
										if (!(obj3 is string))
										{
											obj3 = Boo.Lang.Runtime.RuntimeServices.Coerce(obj3, typeof(string));
										}
										// The localized string goes through owner.textSplitter
										// before being shown, and the result replaces the whole
										// GUIText text.
										component.text = owner.textSplitter((string)obj3);
										UnityRuntimeServices.Update(childEnumerator, childTransform);
									}
								}
							}
						}
						owner.inAnimation = false;
						YieldDefault(1);
						return false;
					default:
						// Only the map tutorial clears SCROLLOFF in its first step.
						owner.SCROLLOFF = false;
						owner.tutoOneShot = "map";
						owner.inTutorial = true;
						owner.allDisable = true;
						owner.inAnimation = true;
						popTransform = null;
						childTransform = null;
						owner.popupTutorial = GameObject.Find("popupTutorial");
						if ((bool)owner.popupTutorial)
						{
							UnityEngine.Object.Destroy((UnityEngine.Object)owner.popupTutorial);
							owner.btNextTuto = null;
						}
						// The map popup is created at (0.5, 0.2), lower than the centred puppet
						// popup.
						owner.popupTutorial = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)), new Vector3(0.5f, 0.2f, 0f), Quaternion.identity);
						owner.popupTutorial.name = "popupTutorial";
						return Yield(2, new WaitForEndOfFrame());
				}
			}
		}
	}

	/// <summary>
	/// Generator for the "minigame" tutorial popup. It follows the map sequence but leaves the
	/// button in place and uses key localization_404.
	/// </summary>
	[Serializable]
	internal sealed class gx : Boo.Lang.GenericGenerator<WaitForEndOfFrame>
	{
		internal mapScript owner;

		public gx(mapScript self_)
		{
			owner = self_;
		}

		public override System.Collections.Generic.IEnumerator<WaitForEndOfFrame> GetEnumerator()
		{
			return new gy(owner);
		}

		[Serializable]
		internal sealed class gy : Boo.Lang.GenericGeneratorEnumerator<WaitForEndOfFrame>, System.Collections.IEnumerator
		{
			internal Transform popTransform;

			internal Transform childTransform;

			internal IEnumerator childEnumerator;

			internal IEnumerator popupEnumerator;

			internal mapScript owner;

			public gy(mapScript self_)
			{
				owner = self_;
			}

			/// <summary>
			/// State 2 fills "texte_tuto" under "pop" and clears inAnimation; the default step
			/// replaces the popup and waits one frame end.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						owner.btNextTuto = GameObject.Find("btTuto");
						popupEnumerator = UnityRuntimeServices.GetEnumerator(owner.popupTutorial.transform);
						while (popupEnumerator.MoveNext())
						{
							object obj = popupEnumerator.Current;
							if (!(obj is Transform))
							{
								obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(Transform));
							}
							popTransform = (Transform)obj;
							if (popTransform.name == "pop")
							{
								childEnumerator = UnityRuntimeServices.GetEnumerator(popTransform);
								UnityRuntimeServices.Update(popupEnumerator, popTransform);
								while (childEnumerator.MoveNext())
								{
									object obj2 = childEnumerator.Current;
									if (!(obj2 is Transform))
									{
										obj2 = Boo.Lang.Runtime.RuntimeServices.Coerce(obj2, typeof(Transform));
									}
									childTransform = (Transform)obj2;
									if (childTransform.name == "texte_tuto")
									{
										GUIText component = childTransform.GetComponent<GUIText>();
										object obj3 = owner.locaManager.getTextLocalized("localization_404");
										if (!(obj3 is string))
										{
											obj3 = Boo.Lang.Runtime.RuntimeServices.Coerce(obj3, typeof(string));
										}
										component.text = owner.textSplitter((string)obj3);
										UnityRuntimeServices.Update(childEnumerator, childTransform);
									}
								}
							}
						}
						owner.inAnimation = false;
						YieldDefault(1);
						return false;
					default:
						// Marks the minigame tutorial as the active one-shot before the popup is
						// rebuilt.
						owner.tutoOneShot = "minigame";
						owner.inTutorial = true;
						owner.allDisable = true;
						owner.inAnimation = true;
						popTransform = null;
						childTransform = null;
						owner.popupTutorial = GameObject.Find("popupTutorial");
						if ((bool)owner.popupTutorial)
						{
							UnityEngine.Object.Destroy((UnityEngine.Object)owner.popupTutorial);
							owner.btNextTuto = null;
						}
						owner.popupTutorial = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)), new Vector3(0.5f, 0.2f, 0f), Quaternion.identity);
						owner.popupTutorial.name = "popupTutorial";
						return Yield(2, new WaitForEndOfFrame());
				}
			}
		}
	}

	/// <summary>
	/// Generator for the "social" tutorial popup, using key localization_408 and the same two-step
	/// pattern.
	/// </summary>
	[Serializable]
	internal sealed class gz : Boo.Lang.GenericGenerator<WaitForEndOfFrame>
	{
		internal mapScript owner;

		public gz(mapScript self_)
		{
			owner = self_;
		}

		public override System.Collections.Generic.IEnumerator<WaitForEndOfFrame> GetEnumerator()
		{
			return new ha(owner);
		}

		[Serializable]
		internal sealed class ha : Boo.Lang.GenericGeneratorEnumerator<WaitForEndOfFrame>, System.Collections.IEnumerator
		{
			internal Transform popTransform;

			internal Transform childTransform;

			internal IEnumerator childEnumerator;

			internal IEnumerator popupEnumerator;

			internal mapScript owner;

			public ha(mapScript self_)
			{
				owner = self_;
			}

			/// <summary>
			/// Replaces the popup on the first call and fills its text on the second, as in the
			/// minigame variant.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						owner.btNextTuto = GameObject.Find("btTuto");
						popupEnumerator = UnityRuntimeServices.GetEnumerator(owner.popupTutorial.transform);
						while (popupEnumerator.MoveNext())
						{
							object obj = popupEnumerator.Current;
							if (!(obj is Transform))
							{
								obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(Transform));
							}
							popTransform = (Transform)obj;
							if (popTransform.name == "pop")
							{
								childEnumerator = UnityRuntimeServices.GetEnumerator(popTransform);
								UnityRuntimeServices.Update(popupEnumerator, popTransform);
								while (childEnumerator.MoveNext())
								{
									object obj2 = childEnumerator.Current;
									if (!(obj2 is Transform))
									{
										obj2 = Boo.Lang.Runtime.RuntimeServices.Coerce(obj2, typeof(Transform));
									}
									childTransform = (Transform)obj2;
									if (childTransform.name == "texte_tuto")
									{
										GUIText component = childTransform.GetComponent<GUIText>();
										object obj3 = owner.locaManager.getTextLocalized("localization_408");
										if (!(obj3 is string))
										{
											obj3 = Boo.Lang.Runtime.RuntimeServices.Coerce(obj3, typeof(string));
										}
										component.text = owner.textSplitter((string)obj3);
										UnityRuntimeServices.Update(childEnumerator, childTransform);
									}
								}
							}
						}
						owner.inAnimation = false;
						YieldDefault(1);
						return false;
					default:
						// Marks the social tutorial as the active one-shot before the popup is
						// rebuilt.
						owner.tutoOneShot = "social";
						owner.inTutorial = true;
						owner.allDisable = true;
						owner.inAnimation = true;
						popTransform = null;
						childTransform = null;
						owner.popupTutorial = GameObject.Find("popupTutorial");
						if ((bool)owner.popupTutorial)
						{
							UnityEngine.Object.Destroy((UnityEngine.Object)owner.popupTutorial);
							owner.btNextTuto = null;
						}
						owner.popupTutorial = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)), new Vector3(0.5f, 0.2f, 0f), Quaternion.identity);
						owner.popupTutorial.name = "popupTutorial";
						return Yield(2, new WaitForEndOfFrame());
				}
			}
		}
	}

	/// <summary>
	/// Generator for the "challenge1" tutorial popup, using key localization_405.
	/// </summary>
	[Serializable]
	internal sealed class hb : Boo.Lang.GenericGenerator<WaitForEndOfFrame>
	{
		internal mapScript owner;

		public hb(mapScript self_)
		{
			owner = self_;
		}

		public override System.Collections.Generic.IEnumerator<WaitForEndOfFrame> GetEnumerator()
		{
			return new hc(owner);
		}

		[Serializable]
		internal sealed class hc : Boo.Lang.GenericGeneratorEnumerator<WaitForEndOfFrame>, System.Collections.IEnumerator
		{
			internal Transform popTransform;

			internal Transform childTransform;

			internal IEnumerator childEnumerator;

			internal IEnumerator popupEnumerator;

			internal mapScript owner;

			public hc(mapScript self_)
			{
				owner = self_;
			}

			/// <summary>
			/// Same steps as the social variant, differing only in the one-shot name and text key.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						owner.btNextTuto = GameObject.Find("btTuto");
						popupEnumerator = UnityRuntimeServices.GetEnumerator(owner.popupTutorial.transform);
						while (popupEnumerator.MoveNext())
						{
							object obj = popupEnumerator.Current;
							if (!(obj is Transform))
							{
								obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(Transform));
							}
							popTransform = (Transform)obj;
							if (popTransform.name == "pop")
							{
								childEnumerator = UnityRuntimeServices.GetEnumerator(popTransform);
								UnityRuntimeServices.Update(popupEnumerator, popTransform);
								while (childEnumerator.MoveNext())
								{
									object obj2 = childEnumerator.Current;
									if (!(obj2 is Transform))
									{
										obj2 = Boo.Lang.Runtime.RuntimeServices.Coerce(obj2, typeof(Transform));
									}
									childTransform = (Transform)obj2;
									if (childTransform.name == "texte_tuto")
									{
										GUIText component = childTransform.GetComponent<GUIText>();
										object obj3 = owner.locaManager.getTextLocalized("localization_405");
										if (!(obj3 is string))
										{
											obj3 = Boo.Lang.Runtime.RuntimeServices.Coerce(obj3, typeof(string));
										}
										component.text = owner.textSplitter((string)obj3);
										UnityRuntimeServices.Update(childEnumerator, childTransform);
									}
								}
							}
						}
						owner.inAnimation = false;
						YieldDefault(1);
						return false;
					default:
						// Marks challenge1 as the active one-shot before the popup is rebuilt.
						owner.tutoOneShot = "challenge1";
						owner.inTutorial = true;
						owner.allDisable = true;
						owner.inAnimation = true;
						popTransform = null;
						childTransform = null;
						owner.popupTutorial = GameObject.Find("popupTutorial");
						if ((bool)owner.popupTutorial)
						{
							UnityEngine.Object.Destroy((UnityEngine.Object)owner.popupTutorial);
							owner.btNextTuto = null;
						}
						owner.popupTutorial = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)), new Vector3(0.5f, 0.2f, 0f), Quaternion.identity);
						owner.popupTutorial.name = "popupTutorial";
						return Yield(2, new WaitForEndOfFrame());
				}
			}
		}
	}

	/// <summary>
	/// Generator for "challenge2". Its element type is YieldInstruction because it yields both
	/// WaitForSeconds and WaitForEndOfFrame.
	/// </summary>
	[Serializable]
	internal sealed class hd : Boo.Lang.GenericGenerator<YieldInstruction>
	{
		internal mapScript owner;

		public hd(mapScript self_)
		{
			owner = self_;
		}

		public override System.Collections.Generic.IEnumerator<YieldInstruction> GetEnumerator()
		{
			return new he(owner);
		}

		[Serializable]
		internal sealed class he : Boo.Lang.GenericGeneratorEnumerator<YieldInstruction>, System.Collections.IEnumerator
		{
			internal Transform popTransform;

			internal Transform childTransform;

			/// <summary>
			/// Enumerator over the old popup's children. It is kept in a field so the scan can
			/// resume after the WaitForSeconds yield.
			/// </summary>
			internal IEnumerator oldPopupEnumerator;

			internal IEnumerator childEnumerator;

			internal IEnumerator popupEnumerator;

			internal mapScript owner;

			public he(mapScript self_)
			{
				owner = self_;
			}

			/// <summary>
			/// Uses three live states. The default step starts removing any old popup, state 2
			/// resumes the scan of the old popup after its slide, and state 3 fills the new popup.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					// Breaking out of the switch falls into the while loop below, which continues
					// from the child after the one that was just animated.
					case 2:
						break;
					// Reached through ShowNewPopup's Yield(3, ...), one frame end after the new
					// popup was created.
					case 3:
						owner.btNextTuto = GameObject.Find("btTuto");
						popupEnumerator = UnityRuntimeServices.GetEnumerator(owner.popupTutorial.transform);
						while (popupEnumerator.MoveNext())
						{
							object obj2 = popupEnumerator.Current;
							if (!(obj2 is Transform))
							{
								obj2 = Boo.Lang.Runtime.RuntimeServices.Coerce(obj2, typeof(Transform));
							}
							popTransform = (Transform)obj2;
							if (popTransform.name == "pop")
							{
								childEnumerator = UnityRuntimeServices.GetEnumerator(popTransform);
								UnityRuntimeServices.Update(popupEnumerator, popTransform);
								while (childEnumerator.MoveNext())
								{
									object obj3 = childEnumerator.Current;
									if (!(obj3 is Transform))
									{
										obj3 = Boo.Lang.Runtime.RuntimeServices.Coerce(obj3, typeof(Transform));
									}
									childTransform = (Transform)obj3;
									if (childTransform.name == "texte_tuto")
									{
										GUIText component = childTransform.GetComponent<GUIText>();
										object obj4 = owner.locaManager.getTextLocalized("localization_406");
										if (!(obj4 is string))
										{
											obj4 = Boo.Lang.Runtime.RuntimeServices.Coerce(obj4, typeof(string));
										}
										component.text = owner.textSplitter((string)obj4);
										UnityRuntimeServices.Update(childEnumerator, childTransform);
									}
								}
							}
						}
						owner.inAnimation = false;
						YieldDefault(1);
						return false;
					default:
						owner.tutoOneShot = "challenge2";
						owner.inTutorial = true;
						owner.allDisable = true;
						owner.inAnimation = true;
						popTransform = null;
						childTransform = null;
						owner.popupTutorial = GameObject.Find("popupTutorial");
						// With no popup present, the slide-out is skipped and the new popup is
						// created at once.
						if (!owner.popupTutorial)
						{
							return ShowNewPopup();
						}
						// Unlike the other variants, an existing popup is animated away before it
						// is destroyed.
						oldPopupEnumerator = UnityRuntimeServices.GetEnumerator(owner.popupTutorial.transform);
						break;
				}
				// Runs on the first call and again after each 0.3 s wait. Every "pop" child found
				// gets its own tween and wait before the scan moves on.
				while (oldPopupEnumerator.MoveNext())
				{
					object obj = oldPopupEnumerator.Current;
					if (!(obj is Transform))
					{
						obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(Transform));
					}
					popTransform = (Transform)obj;
					if (popTransform.name == "pop")
					{
						// Moves the "pop" child linearly to y = -0.4 over 0.3 s, below the popup's
						// own height of 0.2.
						iTween.MoveTo(popTransform.gameObject, iTween.Hash("y", -0.4f, "easeType", "linear", "time", 0.3f));
						UnityRuntimeServices.Update(oldPopupEnumerator, popTransform);
						// The wait matches the tween time, so the old popup is only destroyed once
						// the move has had time to finish.
						return Yield(2, new WaitForSeconds(0.3f));
					}
				}
				// The scan has ended, so the old popup is removed, along with btNextTuto, which
				// pointed into it.
				UnityEngine.Object.Destroy((UnityEngine.Object)owner.popupTutorial);
				owner.btNextTuto = null;
				return ShowNewPopup();
			}

			/// <summary>
			/// Shared by both paths through MoveNext. It creates the new popup at (0.5, 0.2),
			/// renames it for later lookups and yields into state 3.
			/// </summary>
			private bool ShowNewPopup()
			{
				owner.popupTutorial = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)), new Vector3(0.5f, 0.2f, 0f), Quaternion.identity);
				owner.popupTutorial.name = "popupTutorial";
				return Yield(3, new WaitForEndOfFrame());
			}
		}
	}

	/// <summary>
	/// Generator for the "diamond1" tutorial popup. It also highlights the money bar and makes
	/// "btPlus" the button to press next.
	/// </summary>
	[Serializable]
	internal sealed class hf : Boo.Lang.GenericGenerator<WaitForEndOfFrame>
	{
		internal mapScript owner;

		public hf(mapScript self_)
		{
			owner = self_;
		}

		public override System.Collections.Generic.IEnumerator<WaitForEndOfFrame> GetEnumerator()
		{
			return new hg(owner);
		}

		[Serializable]
		internal sealed class hg : Boo.Lang.GenericGeneratorEnumerator<WaitForEndOfFrame>, System.Collections.IEnumerator
		{
			internal Transform popTransform;

			internal Transform childTransform;

			internal GameObject plusObject;

			internal GameObject moneyBarBackground;

			internal GameObject tutoButton;

			internal IEnumerator childEnumerator;

			internal IEnumerator popupEnumerator;

			/// <summary>
			/// Set to 100 in state 2 to move "btTuto" out of the popup area.
			/// </summary>
			internal int hiddenButtonY;

			internal Vector3 buttonPosition;

			internal mapScript owner;

			public hg(mapScript self_)
			{
				owner = self_;
			}

			/// <summary>
			/// After the usual popup replacement, state 2 hides the tutorial button, starts pulsing
			/// colour tweens and fills the text from localization_418.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						// These three objects are looked up by name on every run and are not
						// checked for absence before use.
						plusObject = GameObject.Find("plus");
						moneyBarBackground = GameObject.Find("moneybarFond");
						tutoButton = GameObject.Find("btTuto");
						hiddenButtonY = 100;
						buttonPosition = tutoButton.transform.position;
						buttonPosition.y = hiddenButtonY;
						tutoButton.transform.position = buttonPosition;
						// Tweens the colour towards white (1, 1, 1) and back in a ping-pong loop,
						// 0.8 s per leg. Nothing in this generator stops the loop.
						iTween.ColorTo(plusObject, iTween.Hash("r", 1, "g", 1, "b", 1, "easeType", "linear", "loopType", "pingPong", "time", 0.8f));
						iTween.ColorTo(moneyBarBackground, iTween.Hash("r", 1, "g", 1, "b", 1, "easeType", "linear", "loopType", "pingPong", "time", 0.8f));
						// Here the next step is "btPlus" rather than "btTuto", the button that was
						// just moved away.
						owner.btNextTuto = GameObject.Find("btPlus");
						popupEnumerator = UnityRuntimeServices.GetEnumerator(owner.popupTutorial.transform);
						while (popupEnumerator.MoveNext())
						{
							object obj = popupEnumerator.Current;
							if (!(obj is Transform))
							{
								obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(Transform));
							}
							popTransform = (Transform)obj;
							if (popTransform.name == "pop")
							{
								childEnumerator = UnityRuntimeServices.GetEnumerator(popTransform);
								UnityRuntimeServices.Update(popupEnumerator, popTransform);
								while (childEnumerator.MoveNext())
								{
									object obj2 = childEnumerator.Current;
									if (!(obj2 is Transform))
									{
										obj2 = Boo.Lang.Runtime.RuntimeServices.Coerce(obj2, typeof(Transform));
									}
									childTransform = (Transform)obj2;
									if (childTransform.name == "texte_tuto")
									{
										GUIText component = childTransform.GetComponent<GUIText>();
										object obj3 = owner.locaManager.getTextLocalized("localization_418");
										if (!(obj3 is string))
										{
											obj3 = Boo.Lang.Runtime.RuntimeServices.Coerce(obj3, typeof(string));
										}
										component.text = owner.textSplitter((string)obj3);
										UnityRuntimeServices.Update(childEnumerator, childTransform);
									}
								}
							}
						}
						owner.inAnimation = false;
						YieldDefault(1);
						return false;
					default:
						// Marks diamond1 as the active one-shot and clears the cached references
						// before the popup is rebuilt.
						owner.tutoOneShot = "diamond1";
						owner.inTutorial = true;
						owner.allDisable = true;
						owner.inAnimation = true;
						popTransform = null;
						childTransform = null;
						plusObject = null;
						owner.popupTutorial = GameObject.Find("popupTutorial");
						if ((bool)owner.popupTutorial)
						{
							UnityEngine.Object.Destroy((UnityEngine.Object)owner.popupTutorial);
							owner.btNextTuto = null;
						}
						owner.popupTutorial = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)Resources.Load("Prefabs/UI/popupTutorial", typeof(GameObject)), new Vector3(0.5f, 0.2f, 0f), Quaternion.identity);
						owner.popupTutorial.name = "popupTutorial";
						return Yield(2, new WaitForEndOfFrame());
				}
			}
		}
	}

	[Serializable]
	internal sealed partial class hh : Boo.Lang.GenericGenerator<YieldInstruction>
	{
		/// <summary>
		/// The mapScript this generator belongs to, handed to each enumerator it creates.
		/// </summary>
		internal mapScript bbf;

		public hh(mapScript self_)
		{
			bbf = self_;
		}

		/// <summary>
		/// Each enumeration starts a new hi bound to the same mapScript.
		/// </summary>
		public override System.Collections.Generic.IEnumerator<YieldInstruction> GetEnumerator()
		{
			return new hi(bbf);
		}

		[Serializable]
		internal sealed partial class hi : Boo.Lang.GenericGeneratorEnumerator<YieldInstruction>, System.Collections.IEnumerator
		{
			internal Transform bbg;

			internal Transform bbh;

			internal GameObject bbi;

			internal IEnumerator bbj;

			internal GameObject bbk;

			internal IEnumerator bbl;

			internal IEnumerator bbm;

			internal mapScript bbn;

			/// <summary>
			/// Stores the owning mapScript in bbn. The transform, game object and enumerator fields
			/// start empty.
			/// </summary>
			public hi(mapScript self_)
			{
				bbn = self_;
			}
		}
	}
}
