/*
 * Runs the in-game tutorial popups for the boost button, booster gauge, heat gauge, jump button
 * and glider. showHelpScreenPopup waits for any existing popHelp object to disappear, spawns a
 * helpPopup prefab, fills its text from the "help" shop data and starts a pulse on the control
 * being explained. popupTutoAnimation then pulses the popup once and starts closeHelp with
 * activeHelp. showHelp slides the popup away, greys the control, destroys the popup, and then
 * either chains the next arListHelp entry through helpAuto or restores the normal interface. These
 * coroutines share the flags inAnimation, helpInClose, inHelpScreen and activeHelp, plus the
 * counter helpBoostPart.
 */
using UnityEngine;
using System.Collections;

/*
 * Personnalisation du comportement de chaque sprite du heros envoles (effets de particule, popup help)
 * 
 */

[System.Serializable]
public partial class SpriteScript : MonoBehaviour {
	
	
	/*
	 * Fait avancer la sequence d'aide pour le sprite qu'il contient selon sa position dans le tableau
	 */
	public IEnumerator showHelp(string type) {
		// helpInClose stays true until the popup is destroyed. Each chaining path clears it before
		// starting helpAuto, because yield break skips the resets at the end.
		helpInClose = true;
		btCloseHelp = null;
		GameObject popHelp = GameObject.Find("popHelp");
		
		if (type == "boost") {
			
			// Appending the counter turns "boost" into "boost0" or "boost1", so one list entry
			// drives several tutorial steps.
			type = type + helpBoostPart;
			
			if (type == "boost0") {
				// Only part 0 advances the counter here, so the following helpAuto("boost") shows
				// part 1 rather than repeating part 0.
				helpBoostPart++;

				// The popup is a GUI element placed in viewport coordinates, so y -0.5 slides it
				// below the screen during the 0.5 s wait.
				iTween.MoveTo(popHelp, iTween.Hash("y", -0.5f, "time", 0.3f, "EaseType", "linear"));

				// The pingPong colour tween started when the popup opened is stopped first, so it
				// cannot overwrite the 0.5 value set on each channel below.
				iTween.Stop(btBoost);
				float alpha = 0.5f;
				Color color = btBoost.GetComponent<GUITexture>().color;
				color.b = alpha;
				btBoost.GetComponent<GUITexture>().color = color;
				
				float alpha2 = 0.5f;
				Color color2 = btBoost.GetComponent<GUITexture>().color;
				color2.g = alpha2;
				btBoost.GetComponent<GUITexture>().color = color2;
				
				float alpha3 = alpha2;
				Color color3 = btBoost.GetComponent<GUITexture>().color;
				color3.r = alpha3;
				btBoost.GetComponent<GUITexture>().color = color3;
				
				// Clearing the texture replaces the btBoostUnpressed texture that was assigned
				// when part 0 opened.
				btBoost.GetComponent<GUITexture>().texture = null;
				
				yield return new WaitForSeconds(.5f);
				
				// The popup is destroyed only after the wait, so the slide can finish.
				// showHelpScreenPopup polls for this object to be gone before it opens the next
				// popup.
				Destroy(popHelp);
				
				helpInClose = false;
				// Part 0 does not shift arListHelp, so the "boost" entry stays at the head of the
				// list and is reused for part 1.
				StartCoroutine(helpAuto("boost"));
				
			} else if (type == "boost1") {
				
				iTween.MoveTo(popHelp, iTween.Hash("y", -0.5f, "time", 0.3f, "EaseType", "linear"));
				
				iTween.Stop(jaugeBooster);
				iTween.ColorTo(jaugeBooster, iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear", "time", 0.1f));
				
				iTween.MoveTo(popHelp, iTween.Hash("y", -0.5f, "time", 0.3f, "EaseType", "linear"));
				// blocUI returns to local x -9, reversing the aspect-dependent slide-in done when
				// part 1 opened.
				iTween.MoveTo(blocUI, iTween.Hash("x", -9, "time", 0.3f, "islocal", true, "EaseType", "linear"));
				
				yield return new WaitForSeconds(.5f);
				
				Destroy(popHelp);
				
				// Shift drops the finished entry. If one entry remains, for example ["rebond"],
				// helpAuto("rebond") runs next. If none remain, help mode ends and the interface
				// comes back.
				arListHelp.Shift();
				if (arListHelp.length >= 1) {
					helpInClose = false;
					StartCoroutine(helpAuto((string)arListHelp[0]));
					yield break;
				} else {
					// These resets undo what showHelpScreenPopup set up (inHelpScreen, activeHelp,
					// inAnimation) and put the launch bar back at local (0, 1, 7.2).
					inHelpScreen = false;
					Camera.main.SendMessage("enabled", true);
					barLaunch.transform.localPosition = new Vector3(0, 1, 7.2f);
					showInterface();
					inAnimation = false;
					activeHelp = "";
				}
				
			}

		} else if (type == "boost2") {

			// Heat gauge close: the same slide-out and blocUI return as boost1, but it greys the
			// jaugeHeat object, which is found by name.
			iTween.MoveTo(popHelp, iTween.Hash("y", -0.5f, "time", 0.3f, "EaseType", "linear"));
			iTween.MoveTo(blocUI, iTween.Hash("x", -9, "time", 0.3f, "islocal", true, "EaseType", "linear"));
			
			GameObject jaugeHeat = GameObject.Find("jaugeHeat");
			iTween.Stop(jaugeHeat);
			iTween.ColorTo(jaugeHeat, iTween.Hash("r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "linear", "time", 0.1f));
			
			yield return new WaitForSeconds(.5f);
			
			Destroy(popHelp);
			
			arListHelp.Shift();
			if (arListHelp.length >= 1) {
				helpInClose = false;
				StartCoroutine(helpAuto((string)arListHelp[0]));
				yield break;
			} else {
				inHelpScreen = false;
				Camera.main.SendMessage("enabled", true);
				barLaunch.transform.localPosition = new Vector3(0, 1, 7.2f);
				showInterface();
				inAnimation = false;
				activeHelp = "";					
			}
			
		} else if (type == "rebond") {
			
			iTween.MoveTo(popHelp, iTween.Hash("y", -0.5f, "time", 0.3f, "EaseType", "linear"));

			// The jump button is greyed and then hidden, reversing the enable and pulse done when
			// the rebond popup opened.
			iTween.Stop(btJump);
			float alpha4 = 0.5f;
			Color color4 = btJump.GetComponent<GUITexture>().color;
			color4.b = alpha4;
			btJump.GetComponent<GUITexture>().color = color4;
			
			float alpha5 = alpha4;
			Color color5 = btJump.GetComponent<GUITexture>().color;
			color5.g = alpha5;
			btJump.GetComponent<GUITexture>().color = color5;
			
			float alpha6 = alpha5;
			Color color6 = btJump.GetComponent<GUITexture>().color;
			color6.r = alpha6;
			btJump.GetComponent<GUITexture>().color = color6;
			
			btJump.GetComponent<GUITexture>().enabled = false;
			
			yield return new WaitForSeconds(.5f);
			
			Destroy(popHelp);
			
			arListHelp.Shift();
			if (arListHelp.length >= 1) {
				helpInClose = false;
				StartCoroutine(helpAuto((string)arListHelp[0]));
				yield break;
			} else {
				inHelpScreen = false;
				Camera.main.SendMessage("enabled", true);
				barLaunch.transform.localPosition = new Vector3(0, 1, 7.2f);
				showInterface();
				inAnimation = false;
				activeHelp = "";
			}
			
		} else if (type == "glider") {
			
			// The glider popup pulses no control, so closing it only slides the popup away and
			// destroys it.
			iTween.MoveTo(popHelp, iTween.Hash("y", -0.5f, "time", 0.3f, "EaseType", "linear"));
			
			yield return new WaitForSeconds(.5f);
			
			Destroy(popHelp);
			
			arListHelp.Shift();
			if (arListHelp.length >= 1) {
				helpInClose = false;
				StartCoroutine(helpAuto((string)arListHelp[0]));
				yield break;
			} else {
				inHelpScreen = false;
				Camera.main.SendMessage("enabled", true);
				barLaunch.transform.localPosition = new Vector3(0, 1, 7.2f);
				showInterface();
				inAnimation = false;
				activeHelp = "";
			}
			
		}
		
		// Reached by boost0, by the last entry of the list, and by any type that matches no
		// branch. The chaining paths leave through yield break and skip it.
		inAnimation = false;
		
		helpInClose = false;
	}
	
	/// <summary>
	/// Opens the help popup for type once the previous popup is gone. For "boost", the text key and
	/// bubble image depend on helpBoostPart (0, 1 or 2). boost2, rebond and glider each set a
	/// firstTime PlayerPrefs flag to 1. activeHelp keeps the unsuffixed type, which
	/// popupTutoAnimation later passes to closeHelp.
	/// </summary>
	public IEnumerator showHelpScreenPopup(string type) {
		inAnimation = true;
		GameObject previousHelp = GameObject.Find("popHelp");
		// previousHelp is never re-read. The loop still ends because a destroyed Unity object
		// compares equal to null, which happens once showHelp destroys the old popup.
		while (previousHelp != null) {
			yield return null;
		}
		
		float blocRatio = Camera.main.aspect;
		
		activeHelp = type;
		inHelpScreen = true;
		
		if (type == "boost") {
			type = type + helpBoostPart;
			
			Hashtable ht = paramManager.getShopData("help");
			string helpType = ht[type] as string;
					
			// The popup is spawned at viewport y 1.5, above the visible area.
			GameObject popHelp = Instantiate(Resources.Load("Prefabs/UI/helpPopup", typeof(GameObject)), new Vector3(0.5f, 1.5f, 0), Quaternion.identity) as GameObject;
			popHelp.name = "popHelp";
			
			// Yielding a plain object waits one frame before the popup's children are configured.
			yield return popHelp;
			
			if (helpBoostPart == 0) {
				foreach (Transform childsBoost in popHelp.transform) {
					if (childsBoost.name == "text") {
						childsBoost.GetComponent<GUIText>().text = helpType;
					} else if (childsBoost.name == "bulle") {
						childsBoost.GetComponent<GUITexture>().texture = Resources.Load("Images/UI/tuto_bubble/tuto_ig_04", typeof(Texture2D)) as Texture2D;
					}
				}
				// btClose is looked up by name across the whole scene, after the popup exists.
				btCloseHelp = GameObject.Find("btClose");
				StartCoroutine(popupTutoAnimation(popHelp, new Vector2(0.5f, 0.5f)));
				
				// Part 0 restores the boost button's unpressed texture and pulses its tint toward
				// white every 0.3 s until showHelp stops it.
				btBoost.GetComponent<GUITexture>().texture = btBoostUnpressed;
				iTween.ColorTo(btBoost, iTween.Hash("r", 1, "g", 1, "b", 1, "easeType", "linear", "loopType", "pingPong", "time", 0.3f));
			} else if (helpBoostPart == 1) {
				foreach (Transform childsBoost1 in popHelp.transform) {
					if (childsBoost1.name == "text") {
						childsBoost1.GetComponent<GUIText>().text = helpType;
					} else if (childsBoost1.name == "bulle") {
						childsBoost1.GetComponent<GUITexture>().texture = Resources.Load("Images/UI/tuto_bubble/tuto_ig_05", typeof(Texture2D)) as Texture2D;
					}
				}
				btCloseHelp = GameObject.Find("btClose");
				StartCoroutine(popupTutoAnimation(popHelp, new Vector2(0.5f, 0.5f)));
				
				iTween.ColorTo(jaugeBooster, iTween.Hash("r", 1, "g", 1, "b", 1, "easeType", "linear", "loopType", "pingPong", "time", 0.3f));
				
				// The aspect ratio picks the slide target. Example: a 16:9 screen (aspect about
				// 1.78) gets x -3. A 4:3 screen (about 1.33) fails the first test and gets x
				// -4.64.
				if (blocRatio >= 1.5f) {
					iTween.MoveTo(blocUI, iTween.Hash("x", -3, "time", 0.5f, "islocal", true, "EaseType", "easeOutBounce"));
				} else if (blocRatio <= 1.6f) {
					iTween.MoveTo(blocUI, iTween.Hash("x", -4.64f, "time", 0.5f, "islocal", true, "EaseType", "easeOutBounce"));
				} else {
					iTween.MoveTo(blocUI, iTween.Hash("x", -3.64f, "time", 0.5f, "islocal", true, "EaseType", "easeOutBounce"));
				}
			} else if (helpBoostPart == 2) {
				foreach (Transform childsBoost2 in popHelp.transform) {
					if (childsBoost2.name == "text") {
						childsBoost2.GetComponent<GUIText>().text = helpType;
					} else if (childsBoost2.name == "bulle") {
						childsBoost2.GetComponent<GUITexture>().texture = Resources.Load("Images/UI/tuto_bubble/tuto_ig_06", typeof(Texture2D)) as Texture2D;
					}
				}
				
				iTween.ColorTo(GameObject.Find("jaugeHeat"), iTween.Hash("r", 1, "g", 1, "b", 1, "easeType", "linear", "loopType", "pingPong", "time", 0.3f));
				
				btCloseHelp = GameObject.Find("btClose");
				StartCoroutine(popupTutoAnimation(popHelp, new Vector2(0.5f, 0.5f)));
			}
			
			// The boost first-time flag is stored only when part 1 is shown.
			if (helpBoostPart == 1) {
				PlayerPrefs.SetInt("firstTimeBoost", 1);
			}
			
		} else if (type == "boost2") {
			PlayerPrefs.SetInt("firstTimeHeat", 1);
			
			Hashtable ht2 = paramManager.getShopData("help");
			string helpType2 = ht2[type] as string;
			
			GameObject popHelp2 = Instantiate(Resources.Load("Prefabs/UI/helpPopup", typeof(GameObject)), new Vector3(0.5f, 1.5f, 0), Quaternion.identity) as GameObject;
			
			yield return popHelp2;
			// The name is set after the one-frame yield, so a GameObject.Find("popHelp") during
			// that frame does not find this popup.
			popHelp2.name = "popHelp";
			
			foreach (Transform childs in popHelp2.transform) {
				if (childs.name == "text") {
					childs.GetComponent<GUIText>().text = helpType2;
				} else if (childs.name == "bulle") {
					childs.GetComponent<GUITexture>().texture = Resources.Load("Images/UI/tuto_bubble/tuto_ig_06", typeof(Texture2D)) as Texture2D;
				}
			}
			
			iTween.ColorTo(GameObject.Find("jaugeHeat"), iTween.Hash("r", 1, "g", 1, "b", 1, "easeType", "linear", "loopType", "pingPong", "time", 0.3f));
			
			btCloseHelp = GameObject.Find("btClose");
			StartCoroutine(popupTutoAnimation(popHelp2, new Vector2(0.5f, 0.5f)));
			
			if (blocRatio >= 1.5f) {
				iTween.MoveTo(blocUI, iTween.Hash("x", -3, "time", 0.5f, "islocal", true, "EaseType", "easeOutBounce"));
			} else if (blocRatio <= 1.6f) {
				iTween.MoveTo(blocUI, iTween.Hash("x", -4.64f, "time", 0.5f, "islocal", true, "EaseType", "easeOutBounce"));
			} else {
				iTween.MoveTo(blocUI, iTween.Hash("x", -3.64f, "time", 0.5f, "islocal", true, "EaseType", "easeOutBounce"));
			}
			
		} else if (type == "rebond") {
			PlayerPrefs.SetInt("firstTimeRebond", 1);
			
			Hashtable ht3 = paramManager.getShopData("help");
			string helpType3 = ht3[type] as string;
			
			GameObject popHelp3 = Instantiate(Resources.Load("Prefabs/UI/helpPopup", typeof(GameObject)), new Vector3(0.5f, 1.5f, 0), Quaternion.identity) as GameObject;
			yield return popHelp3;
			popHelp3.name = "popHelp";
			
			foreach (Transform childs2 in popHelp3.transform) {
				if (childs2.name == "text") {
					childs2.GetComponent<GUIText>().text = helpType3;
				} else if (childs2.name == "bulle") {
					childs2.GetComponent<GUITexture>().texture = Resources.Load("Images/UI/tuto_bubble/tuto_ig_07", typeof(Texture2D)) as Texture2D;
				}
			}
			
			btCloseHelp = GameObject.Find("btClose");
			StartCoroutine(popupTutoAnimation(popHelp3, new Vector2(0.5f, 0.5f)));
			
			// The jump button is re-enabled so it can pulse. showHelp hides it again on close.
			btJump.GetComponent<GUITexture>().enabled = true;
			iTween.ColorTo(btJump, iTween.Hash("r", 1, "g", 1, "b", 1, "easeType", "linear", "loopType", "pingPong", "time", 0.3f));
			
		} else if (type == "glider") {
			PlayerPrefs.SetInt("firstTimeGlider", 1);
			
			Hashtable ht4 = paramManager.getShopData("help");
			string helpType4 = ht4[type] as string;
			
			GameObject popHelp4 = Instantiate(Resources.Load("Prefabs/UI/helpPopup", typeof(GameObject)), new Vector3(0.5f, 1.5f, 0), Quaternion.identity) as GameObject;
			
			popHelp4.name = "popHelp";
			
			yield return popHelp4;
			
			btCloseHelp = GameObject.Find("btClose");
			
			foreach (Transform childs3 in popHelp4.transform) {
				if (childs3.name == "text") {
					childs3.GetComponent<GUIText>().text = helpType4;
				} else if (childs3.name == "bulle") {
					childs3.GetComponent<GUITexture>().texture = Resources.Load("Images/UI/tuto_bubble/tuto_ig_02", typeof(Texture2D)) as Texture2D;
				}
			}
			
			StartCoroutine(popupTutoAnimation(popHelp4, new Vector2(0.5f, 0.5f)));

		}
		
		// popupTutoAnimation has already set inAnimation to true and run up to its first wait, so
		// this assignment leaves the flag false while the pulse is still running.
		inAnimation = false;
	}
	
	/// <summary>
	/// Pulses ob once to 1.1 times its scale and back, then starts closeHelp for activeHelp.
	/// Example: scale (1, 1, 1) grows to 1.1 in 0.1 s and returns in the next 0.1 s, and the 0.2 s
	/// wait covers that whole cycle.
	/// </summary>
	public IEnumerator popupTutoAnimation(GameObject ob, Vector2 animScale) {
		inAnimation = true;

		Vector3 initScale;
		initScale = ob.transform.localScale;
		
		iTween.ScaleTo(ob, iTween.Hash("x", ob.transform.localScale.x * 1.1f, "y", ob.transform.localScale.y * 1.1f, "easeType", "linear", "loopType", "pingPong", "time", 0.1f));
		
		yield return new WaitForSeconds(.2f);
		
		// Stopping the looping tween and writing back the saved scale means the popup never stays
		// at a partial scale.
		iTween.Stop(ob);
		ob.transform.localScale = initScale;
		
		StartCoroutine(closeHelp(activeHelp));
	}
	
}
