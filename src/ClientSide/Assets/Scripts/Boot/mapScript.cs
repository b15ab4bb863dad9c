/*
 * Drives a scrolling level map on which a character moves along one iTween path per level. It also
 * handles the map's buttons and manages the diamond and money counters. Update does three things
 * each frame: it advances the character by the pending distance, counts the shown distance up to
 * the player's total, and turns mouse presses into button actions or map drags. Buttons act on a
 * press-then-release pair: the press sets an on… flag, and the release only acts if the pointer is
 * still over the same button. The counters are kept in PlayerPrefs and copied into child GUIText
 * objects.
 */
using System.Collections.Generic;
using System;
using Boo.Lang.Runtime;
using UnityEngine;

public partial class mapScript : MonoBehaviour
{
	public virtual void Update()
	{
		int nbLaunch;
		Color color;
		// The character is pinned to a fixed height every frame, so path placement only drives its
		// horizontal position.
		float y = 0.2f;
		Vector3 position = pingu.transform.position;
		position.y = y;
		pingu.transform.position = position;
		// The water texture scrolls by frame time, so the scroll speed does not depend on frame
		// rate; the stored offset is divided by 4 before it is applied.
		offsetWater += waterScrollVector * Time.deltaTime;
		water5.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offsetWater / 4f);
		// Animated travel runs only while some distance is pending and no gift animation or static
		// placement is active.
		if (distanceToMake > 0 && !noMove && !giftAnimation)
		{
			if (percentMove < 1f)
			{
				// Each frame moves the character forward by incSpeedMap and takes the same amount
				// off the pending distance.
				iTween.PutOnPath(pingu, iTweenPath.GetPath("path" + currentLevel), percentMove);
				currentDistanceTotal += incSpeedMap;
				distanceToMake -= incSpeedMap;
				toAdd += incSpeedMap;
				if (distanceToMake < 0)
				{
					distanceToMake = 0;
				}
				// The distance inside the level is capped at the level's length, so percentMove
				// stays at or below 1.
				if (currentDistanceTotal > listDistance[currentLevel])
				{
					currentDistanceTotal = listDistance[currentLevel];
				}
				// The result is simply currentDistanceTotal / listDistance[currentLevel]; for
				// example, 500 of 2000 gives 0.25.
				percentMove = 100f / listDistance[currentLevel] * currentDistanceTotal / 100f;
			}
			else
			{
				// Reaching the end of a path moves on to the next path; 8 is the last level, and
				// there the character stays at its end.
				currentLevel++;
				if (currentLevel > 8)
				{
					currentLevel = 8;
					percentMove = 1f;
					currentDistanceTotal = 1500000;
				}
				else
				{
					percentMove = 0f;
					currentDistanceTotal = 0;
					transform.parent.gameObject.BroadcastMessage("playAnimationAnonymous", true);
				}
			}
			// The shown distance counts up from oldDist by the amount travelled this run. While it
			// counts, the play button is dimmed to alpha 0.3, and the press check below rejects
			// alpha at or below 0.4, so play cannot be pressed until counting ends.
			if (oldDist + toAdd < myDist)
			{
				txtDistance.text = arrangeNumber(oldDist + toAdd + string.Empty) + " M";
				txtDistanceOmbre.text = txtDistance.text;
				color = btPlay.GetComponent<GUITexture>().color;
				color.a = 0.3f;
				btPlay.GetComponent<GUITexture>().color = color;
			}
			else
			{
				// Once the count reaches myDist, the final value is shown and the play button gets
				// alpha 0.5, which makes it pressable again.
				txtDistance.text = arrangeNumber(myDist + string.Empty) + " M";
				txtDistanceOmbre.text = txtDistance.text;
				color = btPlay.GetComponent<GUITexture>().color;
				color.a = 0.5f;
				btPlay.GetComponent<GUITexture>().color = color;
				activeBtRampe();
				nbLaunch = PlayerPrefs.GetInt("nbLaunchPingu");
				print("nbLaunchPingu = " + nbLaunch);
				// The rate popup needs at least 6 launches, no earlier rate click and no open
				// screen. Resetting the launch counter to 0 keeps this branch from showing the
				// popup again on the next frames.
				if (PlayerPrefs.GetInt("rateClicked") < 1 && nbLaunch >= 6 && inscreenName == string.Empty)
				{
					setPopup("rateGame");
					PlayerPrefs.SetInt("nbLaunchPingu", 0);
				}
				// Ads are requested only after more than 50 total launches, with nothing bought,
				// and when the current launch counter is exactly 2 or 5.
				if (PlayerPrefs.GetInt("nbLaunchPinguTotal") > 50 && ((nbLaunch == 2 && PlayerPrefs.GetInt("somethingBuy") == 0) || (nbLaunch == 5 && PlayerPrefs.GetInt("somethingBuy") == 0)))
				{
					GameObject.Find("fyberPlugin").SendMessage("showAds");
				}
			}
			if (!scrollManuel && camFollow)
			{
				followPingu();
			}
		}
		else if (distanceToMake == 0 && noMove)
		{
			// The static branch places the character directly at myDist with no animation. If
			// oldDist is 1500000 or more, the last level is forced and the position is capped at
			// the path's end.
			if (oldDist >= 1500000)
			{
				currentLevel = 8;
				currentDistanceTotal = 1500000;
			}
			currentDistanceTotal = myDist;
			percentMove = 100f / listDistance[currentLevel] * currentDistanceTotal / 100f;
			if (percentMove > 1 && oldDist >= 1500000)
			{
				percentMove = 1f;
			}
			else
			{
				iTween.PutOnPath(pingu, iTweenPath.GetPath("path" + currentLevel), percentMove);
			}
		}
		// While the gift screen is open, only the envelope children and the collect button react;
		// all other map input is skipped.
		if (inGift)
		{
			if (Input.GetMouseButtonDown(0))
			{
				if (enveloppe != null)
				{
					System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(enveloppe.transform);
					while (enumerator.MoveNext())
					{
						Transform child = (Transform)RuntimeServices.Coerce(enumerator.Current, typeof(Transform));
						if ((child.GetComponent<GUITexture>()).HitTest(Input.mousePosition) && !this.onEnveloppe)
						{
							this.onEnveloppe = true;
						}
					}
				}
				else if (btCollectMonDad != null && (btCollectMonDad.GetComponent<GUITexture>()).HitTest(Input.mousePosition) && !this.onCollect)
				{
					this.onCollect = true;
				}
			}
			else if (Input.GetMouseButtonUp(0))
			{
				if (enveloppe != null)
				{
					System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(enveloppe.transform);
					while (enumerator.MoveNext())
					{
						Transform child = (Transform)RuntimeServices.Coerce(enumerator.Current, typeof(Transform));
						if ((child.GetComponent<GUITexture>()).HitTest(Input.mousePosition) && onEnveloppe)
						{
							onEnveloppe = false;
							// giftGetted makes sure the getGift coroutine starts only once, even
							// if several envelope children are hit on release.
							if (!giftGetted)
							{
								giftGetted = true;
								StartCoroutine(getGift());
							}
						}
					}
				}
				else if (btCollectMonDad != null && (btCollectMonDad.GetComponent<GUITexture>()).HitTest(Input.mousePosition) && onCollect)
				{
					onCollect = false;
					StartCoroutine(collectGift());
				}
			}
		}
		else
		{
			// Input is ignored during UI animations and while the game is paused. The character
			// movement above still runs.
			if (inAnimation || Time.timeScale == 0f)
			{
				return;
			}
			// Escape acts like the home button, except on the achievement and score screens.
			if (Input.GetKeyDown(KeyCode.Escape) && inscreenName != "achievement" && inscreenName != "score")
			{
				StartCoroutine(buttonAnimation(btHome));
			}
			else
			{
				if (Input.GetMouseButtonDown(0))
				{
					// During the tutorial, a press can only arm the next-tutorial button; every
					// other control is blocked.
					if (inTutorial)
					{
						if ((btNextTuto.GetComponent<GUITexture>()).HitTest(Input.mousePosition) && !onNextTuto)
						{
							onNextTuto = true;
						}
						return;
					}
					if (allDisable)
					{
						return;
					}
					// The checks are tried in order and the first hit wins, so overlapping buttons
					// favour those listed earlier. Pins with alpha 0 count as hidden and can't be
					// pressed.
					if ((btPlay.GetComponent<GUITexture>()).HitTest(Input.mousePosition) && !onPlay && !(btPlay.GetComponent<GUITexture>().color.a <= 0.4f))
					{
						onPlay = true;
						return;
					}
					else if ((btHome.GetComponent<GUITexture>()).HitTest(Input.mousePosition) && !onHome)
					{
						onHome = true;
						return;
					}
					else if ((btRampe.GetComponent<GUITexture>()).HitTest(Input.mousePosition) && !onRampe)
					{
						onRampe = true;
						return;
					}
					else if ((btClassement.GetComponent<GUITexture>()).HitTest(Input.mousePosition) && !onClassement && scrollEnable)
					{
						onClassement = true;
						return;
					}
					else if ((btAchievement.GetComponent<GUITexture>()).HitTest(Input.mousePosition) && !onAchievement && inscreenName != "achievement" && inscreenName != "score" && scrollEnable)
					{
						onAchievement = true;
						return;
					}
					else if ((pin0.GetComponent<GUITexture>()).HitTest(Input.mousePosition) && !onPin0 && scrollEnable && !(pin0.GetComponent<GUITexture>().color.a <= 0f))
					{
						onPin0 = true;
						return;
					}
					else if ((pin1.GetComponent<GUITexture>()).HitTest(Input.mousePosition) && !onPin1 && scrollEnable && !(pin1.GetComponent<GUITexture>().color.a <= 0f))
					{
						onPin1 = true;
						return;
					}
					else if ((pin2.GetComponent<GUITexture>()).HitTest(Input.mousePosition) && !onPin2 && scrollEnable && !(pin2.GetComponent<GUITexture>().color.a <= 0f))
					{
						onPin2 = true;
						return;
					}
					else if ((pin3.GetComponent<GUITexture>()).HitTest(Input.mousePosition) && !onPin3 && scrollEnable && !(pin3.GetComponent<GUITexture>().color.a <= 0f))
					{
						onPin3 = true;
						return;
					}
					else if (btDistance.HitTest(Input.mousePosition) && !onDistance && scrollEnable)
					{
						onDistance = true;
						return;
					}
					else if ((btClose.GetComponent<GUITexture>()).HitTest(Input.mousePosition) && !onClose)
					{
						onClose = true;
						return;
					}
					else if ((btGamecenter.GetComponent<GUITexture>()).HitTest(Input.mousePosition) && !onGamecenter)
					{
						onGamecenter = true;
						return;
					}
					else if ((btPlusDiamond.GetComponent<GUITexture>()).HitTest(Input.mousePosition) && !onBtPlusDiamond)
					{
						onBtPlusDiamond = true;
						return;
					}
					else if ((btPlusMoney.GetComponent<GUITexture>()).HitTest(Input.mousePosition) && !onBtPlusMoney)
					{
						onBtPlusMoney = true;
						return;
					}
					else
					{
						// onEquip holds the index of the pressed stuff slot, with -1 meaning none,
						// so the release can check that it is the same slot.
						for (int index = 0; index < listCategorieStuff.Length; index++)
						{
							if (listCategorieStuff[index].GetComponent<GUITexture>().HitTest(Input.mousePosition) && onEquip == -1)
							{
								onEquip = index;
								return;
							}
						}
						// A press that hits no control starts a manual drag: it records the world
						// start point and the current map position, and stops camera follow.
						if (!scrollEnable)
						{
							return;
						}
						init = Camera.main.ScreenToWorldPoint(Input.mousePosition);
						lissageMap = transform.localPosition;
						magnitude = 0f;
						scrollManuel = true;
						camFollow = false;
					}
				}
				else if (Input.GetMouseButtonUp(0))
				{
					// Releasing always ends the drag. Each action starts only when the release is
					// over the same control that was armed on the press.
					scrollManuel = false;
					if (inTutorial && (btNextTuto.GetComponent<GUITexture>()).HitTest(Input.mousePosition) && onNextTuto)
					{
						StartCoroutine(buttonClassicAnimation(btNextTuto));
						onNextTuto = false;
					}
					if ((btPlay.GetComponent<GUITexture>()).HitTest(Input.mousePosition) && onPlay)
					{
						StartCoroutine(buttonAnimation(btPlay));
						onPlay = false;
						return;
					}
					else if ((btHome.GetComponent<GUITexture>()).HitTest(Input.mousePosition) && onHome)
					{
						StartCoroutine(buttonAnimation(btHome));
						onHome = false;
						return;
					}
					else if ((btRampe.GetComponent<GUITexture>()).HitTest(Input.mousePosition) && onRampe)
					{
						StartCoroutine(buttonAnimation(btRampe));
						onRampe = false;
						return;
					}
					else if ((btClassement.GetComponent<GUITexture>()).HitTest(Input.mousePosition) && onClassement)
					{
						StartCoroutine(buttonAnimation(btClassement));
						onClassement = false;
						return;
					}
					else if ((btAchievement.GetComponent<GUITexture>()).HitTest(Input.mousePosition) && onAchievement)
					{
						StartCoroutine(buttonAnimation(btAchievement));
						onAchievement = false;
						return;
					}
					else if ((pin0.GetComponent<GUITexture>()).HitTest(Input.mousePosition) && onPin0)
					{
						// Pressing a pin also turns camera follow off, so the camera does not pull
						// the map back to the character.
						camFollow = false;
						StartCoroutine(buttonAnimation(pin0));
						onPin0 = false;
						return;
					}
					else if ((pin1.GetComponent<GUITexture>()).HitTest(Input.mousePosition) && onPin1)
					{
						camFollow = false;
						StartCoroutine(buttonAnimation(pin1));
						onPin1 = false;
						return;
					}
					else if ((pin2.GetComponent<GUITexture>()).HitTest(Input.mousePosition) && onPin2)
					{
						camFollow = false;
						StartCoroutine(buttonAnimation(pin2));
						onPin2 = false;
						return;
					}
					else if ((pin3.GetComponent<GUITexture>()).HitTest(Input.mousePosition) && onPin3)
					{
						camFollow = false;
						StartCoroutine(buttonAnimation(pin3));
						onPin3 = false;
						return;
					}
					else if (btDistance.HitTest(Input.mousePosition) && onDistance)
					{
						StartCoroutine(buttonAnimation(btDistance.gameObject));
						onDistance = false;
						return;
					}
					else if ((btClose.GetComponent<GUITexture>()).HitTest(Input.mousePosition) && onClose)
					{
						StartCoroutine(buttonAnimation(btClose));
						onClose = false;
						return;
					}
					else if ((btGamecenter.GetComponent<GUITexture>()).HitTest(Input.mousePosition) && onGamecenter)
					{
						StartCoroutine(buttonAnimation(btGamecenter));
						onGamecenter = false;
						return;
					}
					else if ((btPlusDiamond.GetComponent<GUITexture>()).HitTest(Input.mousePosition) && onBtPlusDiamond)
					{
						StartCoroutine(buttonAnimation(btPlusDiamond));
						onBtPlusDiamond = false;
						return;
					}
					else if ((btPlusMoney.GetComponent<GUITexture>()).HitTest(Input.mousePosition) && onBtPlusMoney)
					{
						StartCoroutine(buttonAnimation(btPlusMoney));
						onBtPlusMoney = false;
						return;
					}
					else
					{
						for (int j = 0; j < listCategorieStuff.Length; j++)
						{
							if (!(listCategorieStuff[j].GetComponent<GUITexture>()).HitTest(Input.mousePosition) || j != onEquip)
							{
								continue;
							}
							// Opening a stuff slot first removes the achievement screen if it is
							// shown and renames the current screen to equipement.
							shopOpen = true;
							if (inscreenName == "achievement")
							{
								Destroy(GameObject.Find("achievement"));
								inscreenName = "equipement";
							}
							StartCoroutine(buttonAnimation(listCategorieStuff[j]));
							onEquip = -1;
							return;
						}
						// A release that lands on no armed slot clears the armed slot, so the next
						// press starts fresh.
						onEquip = -1;
					}
				}
				else if (scrollManuel && !shopOpen && !SCROLLOFF)
				{
					Vector3 worldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					// The world x and z of the drag become the map's local x and y; the map moves
					// opposite to the finger.
					Vector3 delta = new Vector3(worldPoint.x - init.x, worldPoint.z - init.z, -10f);
					Vector3 target = new Vector3(transform.localPosition.x - delta.x, transform.localPosition.y - delta.y, -10f);
					// SmoothDamp eases toward the drag target over about 0.1 seconds instead of
					// jumping there.
					lissageMap = Vector3.SmoothDamp(lissageMap, target, ref velocity, 0.1f);
					// The map position is clamped below at -1 on each axis. Above, it is clamped
					// by lengthScroll or maxScrollProgression, the bounds of how far the map may
					// scroll.
					if (lissageMap.x < -1f)
					{
						lissageMap.x = -1f;
					}
					else if (lissageMap.x > lengthScrollX)
					{
						lissageMap.x = lengthScrollX;
					}
					else if (lissageMap.x > maxScrollProgressionX)
					{
						lissageMap.x = maxScrollProgressionX;
					}
					if (lissageMap.y < -1f)
					{
						lissageMap.y = -1f;
					}
					else if (lissageMap.y > lengthScrollY)
					{
						lissageMap.y = lengthScrollY;
					}
					else if (lissageMap.y > maxScrollProgressionY)
					{
						lissageMap.y = maxScrollProgressionY;
					}
					transform.localPosition = lissageMap;
					// offset is the gap between the clamped position and the raw target. The glide
					// branch reuses it as inertia after the finger lifts.
					offset = new Vector3(lissageMap.x, lissageMap.y, -10f) - target;
					magnitude = offset.sqrMagnitude;
				}
				else
				{
					scrollManuel = false;
					if (magnitude != 0f)
					{
						// The glide keeps moving by the remaining offset and shrinks it by a
						// factor of 1.1 each frame. For example, 1.1 becomes 1.0 and then about
						// 0.91.
						Vector3 glideTarget = new Vector3(lissageMap.x - offset.x, lissageMap.y - offset.y, -10f);
						lissageMap = Vector3.SmoothDamp(lissageMap, glideTarget, ref velocity, 0.1f);
						if (magnitude != 0f)
						{
							offset /= 1.1f;
							magnitude /= 1.1f;
						}
						if (lissageMap.x < -1f)
						{
							lissageMap.x = -1f;
						}
						else if (lissageMap.x > lengthScrollX)
						{
							lissageMap.x = lengthScrollX;
						}
						else if (lissageMap.x > maxScrollProgressionX)
						{
							lissageMap.x = maxScrollProgressionX;
						}
						if (lissageMap.y < -1f)
						{
							lissageMap.y = -1f;
						}
						else if (lissageMap.y > lengthScrollY)
						{
							lissageMap.y = lengthScrollY;
						}
						else if (lissageMap.y > maxScrollProgressionY)
						{
							lissageMap.y = maxScrollProgressionY;
						}
						transform.localPosition = lissageMap;
					}
				}
				// Every frame that gets this far sends clickMe to the balloons, if any exist, and
				// to the parent hierarchy. Early returns above skip this.
				if (ballonCreated)
				{
					containerBallon.BroadcastMessage("clickMe");
				}
				transform.parent.gameObject.BroadcastMessage("clickMe");
			}
		}
	}

	public virtual string textSplitter(string t)
	{
		// The text is split on '|' and the parts are joined with newlines; for example, "a|b"
		// becomes "a", a newline, then "b". Text with no '|' is returned unchanged.
		UnityScript.Lang.Array array = (UnityScript.Lang.Array)t.Split("|"[0]);
		string text = null;
		if (array.length <= 1)
		{
			return t;
		}
		for (int i = 0; i < array.length; i++)
		{
			string arg = (string)RuntimeServices.Coerce(array[i], typeof(string));
			if (i > 0)
			{
				text = text + "\n" + arg;
			}
			else
			{
				// Adding a string to null gives just that string, so the first part has no newline
				// in front of it.
				text += arg;
			}
		}
		return text;
	}

	/// <summary>
	/// Updates each stuff slot's "img" icon from the equipped item in arStuff. Index 0 to 4 picks
	/// the category and its purchase key in PlayerPrefs.
	/// </summary>
	public virtual void setIconeStuff()
	{
		string bought = null;
		bool showPrompt = default(bool);
		for (int i = 0; i < listCategorieStuff.Length; i++)
		{
			GameObject gameObject = listCategorieStuff[i];
			string category = null;
			string equipped = (string)RuntimeServices.Coerce(arStuff[i], typeof(string));
			switch (i)
			{
			case 0:
				category = "planeurs";
				bought = PlayerPrefs.GetString("planeursBought");
				// A prompt icon is shown when the category's bought string is longer than 3
				// characters but the equipped entry is shorter than 3, meaning nothing is
				// equipped.
				if (bought.Length > 3 && equipped.Length < 3)
				{
					showPrompt = true;
				}
				break;
			case 1:
				category = "puppets";
				bought = PlayerPrefs.GetString("puppetsBought");
				if (bought.Length > 3 && equipped.Length < 3)
				{
					showPrompt = true;
				}
				break;
			case 2:
				category = "luges";
				bought = PlayerPrefs.GetString("lugesBought");
				if (bought.Length > 3 && equipped.Length < 3)
				{
					showPrompt = true;
				}
				break;
			case 3:
				category = "bonus";
				bought = PlayerPrefs.GetString("bonusBought");
				if (bought.Length > 3 && equipped.Length < 3)
				{
					showPrompt = true;
				}
				break;
			case 4:
				category = "boosts";
				bought = PlayerPrefs.GetString("boostsBought");
				if (bought.Length > 3 && equipped.Length < 3)
				{
					showPrompt = true;
				}
				break;
			}
			System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(gameObject.transform);
			while (enumerator.MoveNext())
			{
				Transform child = (Transform)RuntimeServices.Coerce(enumerator.Current, typeof(Transform));
				if (child.name == "img")
				{
					Color color;
					if (!showPrompt)
					{
						child.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("Images/items_shop_HD/item_" + category + "_" + equipped, typeof(Texture2D));
						UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);
						// An entry shorter than 3 characters means nothing is equipped, and the
						// icon is dimmed to alpha 0.3; an equipped item gets 0.5.
						if (equipped.Length < 3)
						{
							color = child.GetComponent<GUITexture>().color;
							color.a = 0.3f;
							child.GetComponent<GUITexture>().color = color;
							UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);
						}
						else
						{
							color = child.GetComponent<GUITexture>().color;
							color.a = 0.5f;
							child.GetComponent<GUITexture>().color = color;
							UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);
						}
					}
					else
					{
						color = child.GetComponent<GUITexture>().color;
						color.a = 0.5f;
						child.GetComponent<GUITexture>().color = color;
						UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);
						child.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("Images/items_shop_HD/item_" + category + "_prompt", typeof(Texture2D));
						UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);
					}
				}
			}
			// The prompt flag is reset at the end of each loop pass, so one slot's prompt does not
			// carry over to the next.
			showPrompt = false;
			bought = string.Empty;
		}
	}

	public virtual void updateStuffBar()
	{
		// A stored value shorter than 6 characters is replaced by ",,,,", which splits into five
		// empty entries, one per slot index that setIconeStuff handles.
		string stuff = PlayerPrefs.GetString("stuff");
		if (stuff.Length < 6)
		{
			stuff = ",,,,";
		}
		arStuff = ((UnityScript.Lang.Array)stuff.Split(","[0]));
		setIconeStuff();
	}

	public virtual void setPopup(string t)
	{
		((Component)popManager).SendMessage("setPopup", t);
	}

	/// <summary>
	/// While this is true, Update skips all input handling.
	/// </summary>
	public virtual void setInAnimation(bool b)
	{
		inAnimation = b;
	}

	/// <summary>
	/// Whichever prefab is loaded, it is renamed "achievement", so later Find and Destroy calls by
	/// that name reach either screen.
	/// </summary>
	public virtual void switchAchievement(string t)
	{
		Destroy(GameObject.Find("achievement"));
		GameObject achievementScreen = null;
		if (t == "mission")
		{
			achievementScreen = (GameObject)Instantiate((GameObject)Resources.Load("Prefabs/UI/missionList", typeof(GameObject)), Vector3.zero, Quaternion.identity);
		}
		else
		{
			achievementScreen = (GameObject)Instantiate((GameObject)Resources.Load("Prefabs/UI/achievement", typeof(GameObject)), Vector3.zero, Quaternion.identity);
		}
		achievementScreen.name = "achievement";
	}

	/// <summary>
	/// Closing the screen slides the distance block, the navigation and the home button back to 0.
	/// The ramp button moves back only when its hotspot flag is set, and map scrolling is turned
	/// back on.
	/// </summary>
	public virtual void closeAchievement()
	{
		Destroy(GameObject.Find("achievement"));
		inscreenName = string.Empty;
		iTween.MoveTo(blocDistance, iTween.Hash("y", 0, "easeType", "linear", "time", 0.2f));
		iTween.MoveTo(blockNav, iTween.Hash("x", 0, "easeType", "linear", "time", 0.2f));
		iTween.MoveTo(btHome.transform.parent.gameObject, iTween.Hash("x", 0, "easeType", "linear", "time", 0.2f));
		if (PlayerPrefs.GetInt("hotspot_ramps") == 1)
		{
			iTween.MoveTo(btRampe.transform.parent.gameObject, iTween.Hash("x", 0, "easeType", "linear", "time", 0.2f));
		}
		inAnimation = false;
		scrollEnable = true;
		// The diamond tutorial runs once: the tutoDiamond flag is set before the coroutine starts.
		if (PlayerPrefs.GetInt("distance_1") == 2 && PlayerPrefs.GetInt("tutoDiamond") < 1)
		{
			PlayerPrefs.SetInt("tutoDiamond", 1);
			StartCoroutine(tutorialDiamond1());
		}
	}

	/// <summary>
	/// Adds thousands commas to numbers of 4 to 7 digits; for example, "1500000" becomes "1,500000"
	/// and then "1,500,000". Strings of other lengths come back unchanged.
	/// </summary>
	public virtual string arrangeNumber(string str)
	{
		if (str.Length == 4)
		{
			str = str.Insert(1, ",");
		}
		else if (str.Length == 5)
		{
			str = str.Insert(2, ",");
		}
		else if (str.Length == 6)
		{
			str = str.Insert(3, ",");
		}
		else if (str.Length == 7)
		{
			str = str.Insert(1, ",");
			str = str.Insert(5, ",");
		}
		return str;
	}

	/// <summary>
	/// Unless init is true, a spend bigger than the balance returns "notEnough" and changes
	/// nothing. For example, 5 diamonds and -8 gives "notEnough", while with init it drops to 0.
	/// </summary>
	public virtual string setDiamond(int howMany, bool init)
	{
		string result;
		if (!init && howMany < 0 && diamond < Mathf.Abs(howMany))
		{
			result = "notEnough";
		}
		else
		{
			diamond += howMany;
			if (diamond < 0)
			{
				diamond = 0;
			}
			string text = diamond + string.Empty;
			diamondText.GetComponent<GUIText>().text = text;
			// Each child GUIText gets the same text, which keeps layered copies of the counter in
			// sync.
			System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(diamondText.transform);
			while (enumerator.MoveNext())
			{
				Transform transform = (Transform)RuntimeServices.Coerce(enumerator.Current, typeof(Transform));
				transform.GetComponent<GUIText>().text = diamondText.GetComponent<GUIText>().text;
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, transform);
			}
			// The new balance is saved at once, so the displayed value and the stored value match.
			PlayerPrefs.SetInt("diamond", diamond);
			result = "done";
		}
		return result;
	}

	/// <summary>
	/// Works like setDiamond but without the balance check: a negative amount is always applied,
	/// and the result is floored at 0.
	/// </summary>
	public virtual string setDiamondNoAnimation(int howMany)
	{
		diamond += howMany;
		if (diamond < 0)
		{
			diamond = 0;
		}
		string text = diamond + string.Empty;
		diamondText.GetComponent<GUIText>().text = text;
		System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(diamondText.transform);
		while (enumerator.MoveNext())
		{
			Transform transform = (Transform)RuntimeServices.Coerce(enumerator.Current, typeof(Transform));
			transform.GetComponent<GUIText>().text = diamondText.GetComponent<GUIText>().text;
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator, transform);
		}
		PlayerPrefs.SetInt("diamond", diamond);
		return "done";
	}

	/// <summary>
	/// Same rules as setDiamond for money, except that the shown value is comma-formatted by
	/// arrangeNumber.
	/// </summary>
	public virtual string setMoney(int howMany, bool init)
	{
		string result;
		if (!init && howMany < 0 && money < Mathf.Abs(howMany))
		{
			result = "notEnough";
		}
		else
		{
			money += howMany;
			if (money < 0)
			{
				money = 0;
			}
			string text = arrangeNumber(money + string.Empty);
			moneyText.GetComponent<GUIText>().text = text;
			System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(moneyText.transform);
			while (enumerator.MoveNext())
			{
				Transform transform = (Transform)RuntimeServices.Coerce(enumerator.Current, typeof(Transform));
				transform.GetComponent<GUIText>().text = moneyText.GetComponent<GUIText>().text;
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, transform);
			}
			PlayerPrefs.SetInt("money", money);
			result = "done";
		}
		return result;
	}
}
