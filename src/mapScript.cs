public partial class mapScript: UnityEngine.MonoBehaviour {
	
	internal sealed partial class hh: Boo.Lang.GenericGenerator<UnityEngine.YieldInstruction> {
		
		internal sealed partial class hi: Boo.Lang.GenericGeneratorEnumerator<UnityEngine.YieldInstruction>, System.Collections.IEnumerator {
			
			/// <summary>
			/// Advances the popup sequence one step per call, keyed on _state. State 0 starts the
			/// sequence. State 2 resumes sliding out the old popup's "pop" children. State 3 fills
			/// the new popup and finishes. State 1 means the sequence is done. For example, with
			/// one old "pop" child, four calls run: slide out and wait 0.3 s, destroy and spawn the
			/// new popup, wait for end of frame, then fill and stop.
			/// </summary>
			public override bool MoveNext() {
				
				// Case 0 breaks out of the switch so the first call falls through to the setup
				// below. Every other case returns directly.
				switch ( _state ) {
				case 0: 
					break;
				case 1: 
					return false;
				case 2: 
					// hideOldPopup resumes the same child enumerator stored in bbj, so each "pop"
					// child is slid out in its own 0.3 s step.
					if (hideOldPopup()) {
						return true;
					}
					// Reached once no "pop" children remain and the old popup has been destroyed,
					// so the new popup is built in this same call.
					return showPopup();
				case 3: 
					fillPopup();
					// Moves to state 1 and returns false, so this call and every later MoveNext
					// report the end of the sequence.
					YieldDefault(1);
					return false;
				}
				// The tutorial flags are set here and stay in force from the first step.
				// inAnimation is cleared only at the end of fillPopup, so it covers every wait in
				// between.
				bbn.tutoOneShot = "diamond2";
				bbn.inTutorial = true;
				bbn.allDisable = true;
				bbn.inAnimation = true;
				// Clears the working references left by an earlier run, so stale transforms are
				// not reused.
				bbg = null;
				bbh = null;
				bbi = null;
				// Looks up a popup left over from an earlier tutorial step by its scene name. Null
				// means there is nothing to hide.
				bbn.popupTutorial = UnityEngine.GameObject.Find( "popupTutorial");
				if (bbn.popupTutorial != null) {
					// The enumerator is kept in a field so hideOldPopup can pick up where it left
					// off after a yield.
					bbj = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(bbn.popupTutorial.transform);
					if (hideOldPopup()) {
						return true;
					}
				}
				return showPopup();
			}
			
			/// <summary>
			/// Returns true after starting one slide-out and yielding a 0.3 s wait. Returns false
			/// once the children are exhausted and the old popup has been destroyed.
			/// </summary>
			private bool hideOldPopup() {
				
				while (bbj.MoveNext()) {
					object current = bbj.Current;
					// Children arrive as object, so anything that is not already a Transform is
					// converted before the cast.
					if (!(current is UnityEngine.Transform)) current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(UnityEngine.Transform));
					bbg = ((UnityEngine.Transform)(current));
					if (bbg.name == "pop") {
						// Moves the child to y = -0.4 linearly over 0.3 s. The
						// WaitForSeconds(0.3f) that follows matches this duration, so the next
						// step starts when the slide ends.
						iTween.MoveTo(bbg.gameObject, iTween.Hash(new object[] {
							"y",
							-0.4f,
							"easeType",
							"linear",
							"time",
							0.3f}));
						UnityScript.Lang.UnityRuntimeServices.Update(bbj, bbg);
						// Stores state 2 so the next MoveNext calls hideOldPopup again on the same
						// enumerator.
						return Yield(2, new UnityEngine.WaitForSeconds(0.3f));
					}
				}
				// Object.Destroy is deferred to the end of the frame. btNextTuto is cleared
				// because the button it pointed at belongs to the destroyed popup.
				UnityEngine.Object.Destroy(bbn.popupTutorial);
				bbn.btNextTuto = null;
				return false;
			}
			
			/// <summary>
			/// Dims the "plus" and "moneybarFond" objects, instantiates a fresh popup prefab and
			/// yields until end of frame with state 3.
			/// </summary>
			private bool showPopup() {
				
				bbi = UnityEngine.GameObject.Find("plus");
				bbk = UnityEngine.GameObject.Find("moneybarFond");
				// Stops any tween already running on "plus" before the grey tween starts, so the
				// two do not compete.
				iTween.Stop(bbi);
				// Tweens both objects to grey (0.5, 0.5, 0.5) linearly over 0.2 s.
				iTween.ColorTo(bbi, iTween.Hash(new object[] {
					"r",
					0.5f,
					"g",
					0.5f,
					"b",
					0.5f,
					"easeType",
					"linear",
					"time",
					0.2f}));
				iTween.ColorTo(bbk, iTween.Hash(new object[] {
					"r",
					0.5f,
					"g",
					0.5f,
					"b",
					0.5f,
					"easeType",
					"linear",
					"time",
					0.2f}));
				// Loads the popup prefab from Resources and instantiates it at a fixed position
				// with no rotation.
				bbn.popupTutorial = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(((UnityEngine.GameObject)(UnityEngine.Resources.Load( "Prefabs/UI/popupTutorial", (System.Type)typeof(UnityEngine.GameObject)))), new UnityEngine.Vector3(0.436f, 0.131f, ((float)(0))), UnityEngine.Quaternion.identity)));
				// Renames the instance so the next tutorial step's
				// GameObject.Find("popupTutorial") locates it.
				bbn.popupTutorial.name = "popupTutorial";
				// By the time this resumes at end of frame, the deferred Destroy of the old popup
				// has run, so the Find calls in fillPopup do not return its objects.
				return Yield(3, new UnityEngine.WaitForEndOfFrame());
			}
			
			/// <summary>
			/// Takes the "btTuto" button as the next-step control. It then walks the popup's
			/// children, and each "pop" child's children, to set the text of every "texte_tuto" to
			/// a localized, split string.
			/// </summary>
			private void fillPopup() {
				
				bbn.btNextTuto = UnityEngine.GameObject.Find("btTuto");
				bbm = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(bbn.popupTutorial.transform);
				while (bbm.MoveNext()) {
					object current = bbm.Current;
					if (!(current is UnityEngine.Transform)) current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(UnityEngine.Transform));
					bbg = ((UnityEngine.Transform)(current));
					if (bbg.name == "pop") {
						bbl = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(bbg);
						UnityScript.Lang.UnityRuntimeServices.Update(bbm, bbg);
						while (bbl.MoveNext()) {
							object inner = bbl.Current;
							if (!(inner is UnityEngine.Transform)) inner = Boo.Lang.Runtime.RuntimeServices.Coerce(inner, typeof(UnityEngine.Transform));
							bbh = ((UnityEngine.Transform)(inner));
							if (bbh.name == "texte_tuto") {
								UnityEngine.GUIText textComponent = bbh.GetComponent<UnityEngine.GUIText>();
								// The localized value comes back as object and is converted to
								// string before textSplitter is applied.
								object localized = bbn.locaManager.getTextLocalized("localization_419");
								if (!(localized is string)) localized = Boo.Lang.Runtime.RuntimeServices.Coerce(localized, typeof(string));
								textComponent.text = ((string)(bbn.textSplitter((string)localized)));
								UnityScript.Lang.UnityRuntimeServices.Update(bbl, bbh);
							}
						}
					}
				}
				// Clearing inAnimation here ends the period opened at the start of MoveNext.
				bbn.inAnimation = false;
			}
			
		}
		
	}
	/// <summary>
	/// Each GetEnumerator call returns a new DiamondTutorial3Enumerator bound to the same owner, so
	/// the sequence can be run again from state 0.
	/// </summary>
	[System.Serializable]
	
	internal sealed class hj: Boo.Lang.GenericGenerator<UnityEngine.YieldInstruction> {
		
		internal mapScript owner;
		
		public hj( mapScript self_ ) {
			
			this.owner = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.YieldInstruction> GetEnumerator() {
			
			return new DiamondTutorial3Enumerator(this.owner);
		}
		[System.Serializable]
		
		internal sealed class DiamondTutorial3Enumerator: Boo.Lang.GenericGeneratorEnumerator<UnityEngine.YieldInstruction>, System.Collections.IEnumerator {
			
			internal UnityEngine.Transform child;
			internal UnityEngine.Transform popChild;
			internal UnityEngine.GameObject plusIcon;
			
			/// <summary>
			/// Holds the old popup's child enumerator across yields, so hideOldPopup resumes from
			/// the next child.
			/// </summary>
			internal System.Collections.IEnumerator oldPopupChildren;
			internal UnityEngine.GameObject barBackground;
			internal System.Collections.IEnumerator popChildren;
			internal System.Collections.IEnumerator popupChildren;
			
			internal mapScript owner;
			
			public DiamondTutorial3Enumerator( mapScript self_ ) {
				
				this.owner = self_;
			}
			
			/// <summary>
			/// Same state flow as the first popup sequence: 0 sets up, 2 continues sliding out old
			/// "pop" children, 3 fills the new popup and ends, 1 is finished.
			/// </summary>
			public override bool MoveNext() {
				
				switch ( _state ) {
				case 0: 
					break;
				case 1: 
					return false;
				case 2: 
					if (hideOldPopup()) {
						return true;
					}
					return showPopup();
				case 3: 
					fillPopup();
					YieldDefault(1);
					return false;
				}
				// The tag "diamond3" and the flags are written on the owner before any popup work
				// starts.
				owner.tutoOneShot = "diamond3";
				owner.inTutorial = true;
				owner.allDisable = true;
				owner.inAnimation = true;
				child = null;
				popChild = null;
				plusIcon = null;
				owner.popupTutorial = UnityEngine.GameObject.Find( "popupTutorial");
				if (owner.popupTutorial != null) {
					oldPopupChildren = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(owner.popupTutorial.transform);
					if (hideOldPopup()) {
						return true;
					}
				}
				return showPopup();
			}
			
			/// <summary>
			/// Slides out one "pop" child per call over 0.3 s and yields state 2. When none remain,
			/// it destroys the old popup, clears btNextTuto and returns false.
			/// </summary>
			private bool hideOldPopup() {
				
				while (oldPopupChildren.MoveNext()) {
					object current = oldPopupChildren.Current;
					if (!(current is UnityEngine.Transform)) current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(UnityEngine.Transform));
					child = ((UnityEngine.Transform)(current));
					if (child.name == "pop") {
						iTween.MoveTo(child.gameObject, iTween.Hash(new object[] {
							"y",
							-0.4f,
							"easeType",
							"linear",
							"time",
							0.3f}));
						UnityScript.Lang.UnityRuntimeServices.Update(oldPopupChildren, child);
						return Yield(2, new UnityEngine.WaitForSeconds(0.3f));
					}
				}
				UnityEngine.Object.Destroy(owner.popupTutorial);
				owner.btNextTuto = null;
				return false;
			}
			
			/// <summary>
			/// Starts pulsing "plusD" and "diamondbarFond", spawns a new popup and yields to end of
			/// frame with state 3.
			/// </summary>
			private bool showPopup() {
				
				plusIcon = UnityEngine.GameObject.Find("plusD");
				barBackground = UnityEngine.GameObject.Find("diamondbarFond");
				// Tweens to white linearly over 0.8 s. The pingPong loop type keeps it cycling
				// back and forth after this enumerator finishes, since no tween is stopped here.
				iTween.ColorTo(plusIcon, iTween.Hash(new object[] {
					"r",
					1,
					"g",
					1,
					"b",
					1,
					"easeType",
					"linear",
					"loopType",
					"pingPong",
					"time",
					0.8f}));
				iTween.ColorTo(barBackground, iTween.Hash(new object[] {
					"r",
					1,
					"g",
					1,
					"b",
					1,
					"easeType",
					"linear",
					"loopType",
					"pingPong",
					"time",
					0.8f}));
				// Instantiated at the same fixed position as the other diamond popup.
				owner.popupTutorial = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(((UnityEngine.GameObject)(UnityEngine.Resources.Load( "Prefabs/UI/popupTutorial", (System.Type)typeof(UnityEngine.GameObject)))), new UnityEngine.Vector3(0.436f, 0.131f, ((float)(0))), UnityEngine.Quaternion.identity)));
				owner.popupTutorial.name = "popupTutorial";
				return Yield(3, new UnityEngine.WaitForEndOfFrame());
			}
			
			/// <summary>
			/// Sets btNextTuto from "btTuto" and fills each "texte_tuto" under the popup's "pop"
			/// children with the localized string for "localization_420" run through textSplitter.
			/// </summary>
			private void fillPopup() {
				
				owner.btNextTuto = UnityEngine.GameObject.Find("btTuto");
				popupChildren = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(owner.popupTutorial.transform);
				while (popupChildren.MoveNext()) {
					object current = popupChildren.Current;
					if (!(current is UnityEngine.Transform)) current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(UnityEngine.Transform));
					child = ((UnityEngine.Transform)(current));
					if (child.name == "pop") {
						popChildren = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(child);
						UnityScript.Lang.UnityRuntimeServices.Update(popupChildren, child);
						while (popChildren.MoveNext()) {
							object inner = popChildren.Current;
							if (!(inner is UnityEngine.Transform)) inner = Boo.Lang.Runtime.RuntimeServices.Coerce(inner, typeof(UnityEngine.Transform));
							popChild = ((UnityEngine.Transform)(inner));
							if (popChild.name == "texte_tuto") {
								UnityEngine.GUIText textComponent = popChild.GetComponent<UnityEngine.GUIText>();
								object localized = owner.locaManager.getTextLocalized("localization_420");
								if (!(localized is string)) localized = Boo.Lang.Runtime.RuntimeServices.Coerce(localized, typeof(string));
								textComponent.text = ((string)(owner.textSplitter((string)localized)));
								UnityScript.Lang.UnityRuntimeServices.Update(popChildren, popChild);
							}
						}
					}
				}
				// Marks the animation phase over once the text is in place.
				owner.inAnimation = false;
			}
			
		}
		
	}
	/// <summary>
	/// Each GetEnumerator call yields a new MyStuffTutorialEnumerator for the owner.
	/// </summary>
	[System.Serializable]
	
	internal sealed class hl: Boo.Lang.GenericGenerator<UnityEngine.WaitForEndOfFrame> {
		
		internal mapScript owner;
		
		public hl( mapScript self_ ) {
			
			this.owner = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForEndOfFrame> GetEnumerator() {
			
			return new MyStuffTutorialEnumerator(this.owner);
		}
		[System.Serializable]
		
		internal sealed class MyStuffTutorialEnumerator: Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForEndOfFrame>, System.Collections.IEnumerator {
			
			internal UnityEngine.Transform child;
			internal UnityEngine.Transform popChild;
			internal UnityEngine.GameObject linkImage;
			
			internal UnityEngine.GameObject link;
			internal UnityEngine.Transform linkChild;
			internal System.Collections.IEnumerator linkChildren;
			internal System.Collections.IEnumerator popChildren;
			internal System.Collections.IEnumerator popupChildren;
			
			internal mapScript owner;
			
			public MyStuffTutorialEnumerator( mapScript self_ ) {
				
				this.owner = self_;
			}
			
			/// <summary>
			/// Two-step flow: state 0 replaces any existing popup and yields to end of frame with
			/// state 2. State 2 fills the popup and ends. State 1 is finished.
			/// </summary>
			public override bool MoveNext() {
				
				switch ( _state ) {
				case 0: 
					break;
				case 1: 
					return false;
				case 2: 
					fillPopup();
					YieldDefault(1);
					return false;
				}
				owner.tutoOneShot = "myStuff";
				owner.inTutorial = true;
				owner.allDisable = true;
				owner.inAnimation = true;
				child = null;
				popChild = null;
				linkImage = null;
				// Unlike the diamond sequences, an existing popup is destroyed at once without a
				// slide-out.
				owner.popupTutorial = UnityEngine.GameObject.Find( "popupTutorial");
				if (owner.popupTutorial != null) {
					UnityEngine.Object.Destroy(owner.popupTutorial);
					owner.btNextTuto = null;
				}
				// The new popup is placed at (0.5, 0.5, 0).
				owner.popupTutorial = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(((UnityEngine.GameObject)(UnityEngine.Resources.Load( "Prefabs/UI/popupTutorial", (System.Type)typeof(UnityEngine.GameObject)))), new UnityEngine.Vector3(0.5f, 0.5f, ((float)(0))), UnityEngine.Quaternion.identity)));
				owner.popupTutorial.name = "popupTutorial";
				return Yield(2, new UnityEngine.WaitForEndOfFrame());
			}
			
			/// <summary>
			/// Pulses the "img" child of "lien1", starts the owner's popup animation on each "pop"
			/// child, and sets that child's "texte_tuto" text and "bulle" texture.
			/// </summary>
			private void fillPopup() {
				
				owner.btNextTuto = UnityEngine.GameObject.Find("btTuto");
				link = UnityEngine.GameObject.Find("lien1");
				// GameObject.Find("lien1") must succeed; its transform is read directly here.
				linkChildren = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(link.transform);
				while (linkChildren.MoveNext()) {
					object current = linkChildren.Current;
					if (!(current is UnityEngine.Transform)) current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(UnityEngine.Transform));
					linkChild = ((UnityEngine.Transform)(current));
					// The loop does not stop at a match, so if several children are named "img"
					// the last one is kept.
					if (linkChild.name == "img") {
						linkImage = linkChild.gameObject;
						UnityScript.Lang.UnityRuntimeServices.Update(linkChildren, linkChild);
					}
				}
				// Pulses the image between its colour and white, 0.3 s per leg, with pingPong
				// looping.
				iTween.ColorTo(linkImage, iTween.Hash(new object[] {
					"r",
					1,
					"g",
					1,
					"b",
					1,
					"easeType",
					"linear",
					"loopType",
					"pingPong",
					"time",
					0.3f}));
				popupChildren = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(owner.popupTutorial.transform);
				while (popupChildren.MoveNext()) {
					object current = popupChildren.Current;
					if (!(current is UnityEngine.Transform)) current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(UnityEngine.Transform));
					child = ((UnityEngine.Transform)(current));
					if (child.name == "pop") {
						// Runs popupTutoAnimation as its own coroutine on the owner, with (0.5,
						// 0.6), so it continues independently of this enumerator.
						owner.StartCoroutine(owner.popupTutoAnimation(child.gameObject, new UnityEngine.Vector2(0.5f, 0.6f)));
						UnityScript.Lang.UnityRuntimeServices.Update(popupChildren, child);
						popChildren = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(child);
						UnityScript.Lang.UnityRuntimeServices.Update(popupChildren, child);
						while (popChildren.MoveNext()) {
							object inner = popChildren.Current;
							if (!(inner is UnityEngine.Transform)) inner = Boo.Lang.Runtime.RuntimeServices.Coerce(inner, typeof(UnityEngine.Transform));
							popChild = ((UnityEngine.Transform)(inner));
							if (popChild.name == "texte_tuto") {
								UnityEngine.GUIText textComponent = popChild.GetComponent<UnityEngine.GUIText>();
								object localized = owner.locaManager.getTextLocalized("localization_403");
								if (!(localized is string)) localized = Boo.Lang.Runtime.RuntimeServices.Coerce(localized, typeof(string));
								textComponent.text = ((string)(owner.textSplitter((string)localized)));
								UnityScript.Lang.UnityRuntimeServices.Update(popChildren, popChild);
							} else if (popChild.name == "bulle") {
								// Clears the bubble texture, so this popup shows no bubble image.
								popChild.GetComponent<UnityEngine.GUITexture>().texture = ((UnityEngine.Texture)(null));
								UnityScript.Lang.UnityRuntimeServices.Update(popChildren, popChild);
							}
						}
					}
				}
				// The animation flag is cleared even though the started popup animation and the
				// pulsing tween keep running.
				owner.inAnimation = false;
			}
			
		}
		
	}
	/// <summary>
	/// Each GetEnumerator call yields a new FuelTutorialEnumerator for the owner.
	/// </summary>
	[System.Serializable]
	
	internal sealed class hn: Boo.Lang.GenericGenerator<UnityEngine.WaitForEndOfFrame> {
		
		internal mapScript owner;
		
		public hn( mapScript self_ ) {
			
			this.owner = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForEndOfFrame> GetEnumerator() {
			
			return new FuelTutorialEnumerator(this.owner);
		}
		[System.Serializable]
		
		internal sealed class FuelTutorialEnumerator: Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForEndOfFrame>, System.Collections.IEnumerator {
			
			internal UnityEngine.Transform child;
			internal UnityEngine.Transform popChild;
			internal UnityEngine.GameObject fuelButton;
			
			internal System.Collections.IEnumerator popChildren;
			internal System.Collections.IEnumerator popupChildren;
			
			internal mapScript owner;
			
			public FuelTutorialEnumerator( mapScript self_ ) {
				
				this.owner = self_;
			}
			
			/// <summary>
			/// Same two-step flow as the MyStuff sequence: setup and a wait to end of frame in
			/// state 0, then filling in state 2.
			/// </summary>
			public override bool MoveNext() {
				
				switch ( _state ) {
				case 0: 
					break;
				case 1: 
					return false;
				case 2: 
					fillPopup();
					YieldDefault(1);
					return false;
				}
				owner.tutoOneShot = "fuel";
				owner.inTutorial = true;
				owner.allDisable = true;
				owner.inAnimation = true;
				child = null;
				popChild = null;
				fuelButton = null;
				// Any existing popup is destroyed at once and btNextTuto is cleared with it.
				owner.popupTutorial = UnityEngine.GameObject.Find( "popupTutorial");
				if (owner.popupTutorial != null) {
					UnityEngine.Object.Destroy(owner.popupTutorial);
					owner.btNextTuto = null;
				}
				// Spawned at (0.5, 0.5, 0), like the MyStuff popup.
				owner.popupTutorial = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(((UnityEngine.GameObject)(UnityEngine.Resources.Load( "Prefabs/UI/popupTutorial", (System.Type)typeof(UnityEngine.GameObject)))), new UnityEngine.Vector3(0.5f, 0.5f, ((float)(0))), UnityEngine.Quaternion.identity)));
				owner.popupTutorial.name = "popupTutorial";
				return Yield(2, new UnityEngine.WaitForEndOfFrame());
			}
			
			/// <summary>
			/// Highlights "btFuel", starts the popup animation on each "pop" child, sets the
			/// tutorial text from paramManager and loads a bubble texture.
			/// </summary>
			private void fillPopup() {
				
				owner.btNextTuto = UnityEngine.GameObject.Find("btTuto");
				fuelButton = UnityEngine.GameObject.Find("btFuel");
				// Passes 20 to the owner's changeDepth for the fuel button before the pulse tween
				// starts.
				owner.changeDepth(fuelButton, 20);
				iTween.ColorTo(fuelButton, iTween.Hash(new object[] {
					"r",
					1,
					"g",
					1,
					"b",
					1,
					"easeType",
					"linear",
					"loopType",
					"pingPong",
					"time",
					0.3f}));
				popupChildren = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(owner.popupTutorial.transform);
				while (popupChildren.MoveNext()) {
					object current = popupChildren.Current;
					if (!(current is UnityEngine.Transform)) current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(UnityEngine.Transform));
					child = ((UnityEngine.Transform)(current));
					if (child.name == "pop") {
						owner.StartCoroutine(owner.popupTutoAnimation(child.gameObject, new UnityEngine.Vector2(0.5f, 0.6f)));
						UnityScript.Lang.UnityRuntimeServices.Update(popupChildren, child);
						popChildren = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(child);
						UnityScript.Lang.UnityRuntimeServices.Update(popupChildren, child);
						while (popChildren.MoveNext()) {
							object inner = popChildren.Current;
							if (!(inner is UnityEngine.Transform)) inner = Boo.Lang.Runtime.RuntimeServices.Coerce(inner, typeof(UnityEngine.Transform));
							popChild = ((UnityEngine.Transform)(inner));
							if (popChild.name == "texte_tuto") {
								// The text comes straight from paramManager.textTutoFuel, with no
								// localization lookup or textSplitter call.
								popChild.GetComponent<UnityEngine.GUIText>().text = owner.paramManager.textTutoFuel;
								UnityScript.Lang.UnityRuntimeServices.Update(popChildren, popChild);
							} else if (popChild.name == "bulle") {
								// Loads the bubble image from Resources by path each time this
								// runs.
								popChild.GetComponent<UnityEngine.GUITexture>().texture = (((UnityEngine.Texture2D)(UnityEngine.Resources.Load( "Images/UI/tuto_bubble/tuto_menu_08", (System.Type)typeof(UnityEngine.Texture2D)))));
								UnityScript.Lang.UnityRuntimeServices.Update(popChildren, popChild);
							}
						}
					}
				}
				// Ends the animation phase opened in the first step.
				owner.inAnimation = false;
			}
			
		}
		
	}
	[System.Serializable]
	
	internal sealed partial class hp: Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds> {
		
		internal UnityEngine.GameObject target;
		
		internal mapScript owner;
		
		/// <summary>
		/// Stores the GameObject passed as ob and the owning mapScript, so each enumerator created
		/// later receives both.
		/// </summary>
		public hp( UnityEngine.GameObject ob, mapScript self_ ) {
			
			this.target = ob;
			this.owner = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() {
			
			// A new hq is built on every call, so each enumeration starts from fresh field values.
			return new hq(this.target, this.owner);
		}
		[System.Serializable]
		
		internal sealed partial class hq: Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
			
			internal UnityEngine.Vector3 bcq;
			internal bool bcr;
			internal string bcs;
			internal string bct;
			internal UnityEngine.Transform bcu;
			internal System.Collections.IEnumerator bcv;
			internal UnityEngine.GameObject bcw;
			internal UnityEngine.Transform bcx;
			internal System.Collections.IEnumerator bcy;
			internal UnityEngine.GameObject bcz;
			internal UnityEngine.Transform bda;
			internal System.Collections.IEnumerator bdb;
			internal UnityEngine.GameObject bdc;
			internal UnityEngine.GameObject bdd;
			internal UnityEngine.Transform bde;
			internal System.Collections.IEnumerator bdf;
			internal UnityEngine.Transform bdg;
			internal System.Collections.IEnumerator bdh;
			internal UnityEngine.Transform bdi;
			internal System.Collections.IEnumerator bdj;
			internal UnityEngine.GameObject bdk;
			
			internal UnityEngine.Transform bdl;
			internal System.Collections.IEnumerator bdm;
			internal UnityEngine.Transform bdn;
			internal System.Collections.IEnumerator bdo;
			internal timeManager bdp;
			internal UnityEngine.GameObject bdq;
			internal UnityEngine.GameObject bdr;
			internal float bds;
			internal UnityEngine.Color bdt;
			
			internal UnityEngine.GameObject bdu;
			internal mapScript bdv;
			
			/// <summary>
			/// Keeps ob in bdu and self_ in bdv for use across the enumerator's steps.
			/// </summary>
			public hq( UnityEngine.GameObject ob, mapScript self_ ) {
				
				this.bdu = ob;
				this.bdv = self_;
			}
			
		}
		
	}
}
