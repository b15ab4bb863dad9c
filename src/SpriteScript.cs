/*
 * Sets up the launch-scene player sprite from saved preferences and scene managers, then plays the
 * intro camera move. Start reads PlayerPrefs for settings, equipment, upgrades and records. It
 * looks up manager objects by name, fills the achievement threshold lists, spawns equipment and
 * costume prefabs under the sprite, sizes the ramp and pillar, and snaps the sprite to the ground
 * below it. startAnimation reads fields that Start sets (paramManager, flyType, withBooster,
 * barLaunch state), so it must run after Start. popupTutoAnimation pops a tutorial object in and
 * then springs open its "bulle" child.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;

public partial class SpriteScript : MonoBehaviour
{
	public virtual void Start()
	{
		// Each GameObject.Find in this method needs the named object to exist in the loaded scene.
		// A missing one returns null, and the call chained on it then throws.
		GameObject.Find("timeManager").SendMessage("getTime");
		// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install starts with
		// accelerometer control on. Only a stored non-zero value turns it off.
		int accelerometreInt = PlayerPrefs.GetInt("accelero");
		if (accelerometreInt == 0)
		{
			accelerometre = true;
		}
		else
		{
			accelerometre = false;
		}
		GameObject.Find("fyberPlugin").SendMessage("getAds");
		obJoystick.SetActive(false);
		// The five altitude achievement states are cached here as raw ints; nothing in this file
		// reads them afterwards.
		achievAlti1 = PlayerPrefs.GetInt("altitude_1");
		achievAlti2 = PlayerPrefs.GetInt("altitude_2");
		achievAlti3 = PlayerPrefs.GetInt("altitude_3");
		achievAlti4 = PlayerPrefs.GetInt("altitude_4");
		achievAlti5 = PlayerPrefs.GetInt("altitude_5");
		int soundLevel = PlayerPrefs.GetInt("sound");
		GameObject introMusicObject = GameObject.Find("musicIntro");
		// The implicit bool on a Unity object is false when it is null or already destroyed.
		// Without an intro music object, the destroy is simply skipped.
		if (introMusicObject)
		{
			UnityEngine.Object.Destroy(introMusicObject);
		}
		GameObject musicPlayer = GameObject.Find("MusicPlayer");
		achievementManagerOB = GameObject.Find("achievementManager");
		GameObject parameterManagerObject = GameObject.Find("parameterManager");
		paramManager = (parameterManager)parameterManagerObject.GetComponent(typeof(parameterManager));
		achievManager = (achievementManager)achievementManagerOB.GetComponent(typeof(achievementManager));
		popManager = (popupManager)GameObject.Find("popupManager").GetComponent(typeof(popupManager));
		inAppManager = (IAPmanager)GameObject.Find("IAPmanager").GetComponent(typeof(IAPmanager));
		// The revive price label is copied once at start, so a later price change in the IAP
		// manager does not update it.
		priceReviveIAP.text = inAppManager.IAPinGamePrice;
		dropRateAblatrosDiamond = paramManager.dropRateAblatrosDiamond;
		// Thresholds go in key order 1 to 5, so the first pushed entry belongs to distance_1. A
		// key absent from hashAchievement casts to a null Hashtable, and indexing it throws.
		Hashtable hashDistanceFly1 = (Hashtable)achievManager.hashAchievement["distance_1"];
		distanceAchievementFly.Push(hashDistanceFly1["propertyValue"]);
		Hashtable hashDistanceFly2 = (Hashtable)achievManager.hashAchievement["distance_2"];
		distanceAchievementFly.Push(hashDistanceFly2["propertyValue"]);
		Hashtable hashDistanceFly3 = (Hashtable)achievManager.hashAchievement["distance_3"];
		distanceAchievementFly.Push(hashDistanceFly3["propertyValue"]);
		Hashtable hashDistanceFly4 = (Hashtable)achievManager.hashAchievement["distance_4"];
		distanceAchievementFly.Push(hashDistanceFly4["propertyValue"]);
		Hashtable hashDistanceFly5 = (Hashtable)achievManager.hashAchievement["distance_5"];
		distanceAchievementFly.Push(hashDistanceFly5["propertyValue"]);
		Hashtable hashDistanceFlyInvert1 = (Hashtable)achievManager.hashAchievement["inverse_distance_1"];
		distanceAchievementFlyInvert.Push(hashDistanceFlyInvert1["propertyValue"]);
		Hashtable hashDistanceFlyInvert2 = (Hashtable)achievManager.hashAchievement["inverse_distance_2"];
		distanceAchievementFlyInvert.Push(hashDistanceFlyInvert2["propertyValue"]);
		Hashtable hashDistanceFlyInvert3 = (Hashtable)achievManager.hashAchievement["inverse_distance_3"];
		distanceAchievementFlyInvert.Push(hashDistanceFlyInvert3["propertyValue"]);
		Hashtable hashDistanceSlide1 = (Hashtable)achievManager.hashAchievement["slide_1"];
		distanceAchievementSlide.Push(hashDistanceSlide1["propertyValue"]);
		Hashtable hashDistanceSlide2 = (Hashtable)achievManager.hashAchievement["slide_2"];
		distanceAchievementSlide.Push(hashDistanceSlide2["propertyValue"]);
		Hashtable hashDistanceSlide3 = (Hashtable)achievManager.hashAchievement["slide_3"];
		distanceAchievementSlide.Push(hashDistanceSlide3["propertyValue"]);
		Hashtable hashDistanceSlide4 = (Hashtable)achievManager.hashAchievement["slide_4"];
		distanceAchievementSlide.Push(hashDistanceSlide4["propertyValue"]);
		Hashtable hashDistanceSlide5 = (Hashtable)achievManager.hashAchievement["slide_5"];
		distanceAchievementSlide.Push(hashDistanceSlide5["propertyValue"]);
		Hashtable hashDistanceSlideInvert1 = (Hashtable)achievManager.hashAchievement["inverse_slide_1"];
		distanceAchievementSlideInvert.Push(hashDistanceSlideInvert1["propertyValue"]);
		Hashtable hashDistanceSlideInvert2 = (Hashtable)achievManager.hashAchievement["inverse_slide_2"];
		distanceAchievementSlideInvert.Push(hashDistanceSlideInvert2["propertyValue"]);
		Hashtable hashDistanceSlideInvert3 = (Hashtable)achievManager.hashAchievement["inverse_slide_3"];
		distanceAchievementSlideInvert.Push(hashDistanceSlideInvert3["propertyValue"]);
		Hashtable hashDistanceSlideInvert4 = (Hashtable)achievManager.hashAchievement["inverse_slide_4"];
		distanceAchievementSlideInvert.Push(hashDistanceSlideInvert4["propertyValue"]);
		Hashtable hashDistanceSlideInvert5 = (Hashtable)achievManager.hashAchievement["inverse_slide_5"];
		distanceAchievementSlideInvert.Push(hashDistanceSlideInvert5["propertyValue"]);
		AudioListener musicScript = (AudioListener)musicPlayer.GetComponent(typeof(AudioListener));
		// The sound setting is an int cast to float. A stored 1 gives full volume, while 0 or a
		// missing key gives silence. The musicScript lookup above has no effect on this, because
		// the volume is static and applies to every listener.
		AudioListener.volume = (float)soundLevel;
		this.actionManager = GameObject.Find("actionManager");
		// Player actions stay disabled through the intro. startAnimation turns them back on once
		// no help screens are queued.
		this.actionManager.SendMessage("setActive", false);
		obSol = GameObject.Find("solCollider");
		slidingFX = (sliding)obSol.GetComponent(typeof(sliding));
		// The stuff string is comma-separated and read by position: 0 glider prefab, 1 puppet
		// texture, 2 slider, 3 item type, 4 boost. Start reads indices 0 to 4, so at least five
		// fields are expected. For example, "wing,red,sled,x2," yields an empty boost field.
		string stuffVariable = PlayerPrefs.GetString("stuff").ToString();
		arStuff = (UnityScript.Lang.Array)stuffVariable.Split(new char[]{","[0]});
		object stuffIndexTypeVariable = arStuff[1];
		// Array elements are objects, so each field is coerced to string before string methods are
		// used on it.
		if (!(stuffIndexTypeVariable is string)) stuffIndexTypeVariable = RuntimeServices.Coerce(stuffIndexTypeVariable, typeof(string));
		string stuffIndexType = (string)stuffIndexTypeVariable;
		// Names of zero or one character fall back to the default puppet texture. Any longer name
		// is appended to the puppets folder path.
		if (stuffIndexType.Length > 1)
		{
			gfxPuppet.GetComponent<Renderer>().material.mainTexture = (Texture2D)Resources.Load(RuntimeServices.op_Addition("Images/item/stuff/puppets/", stuffIndexType), typeof(Texture2D));
		}
		else
		{
			gfxPuppet.GetComponent<Renderer>().material.mainTexture = (Texture2D)Resources.Load("Images/item/stuff/puppets/default", typeof(Texture2D));
		}
		flyType = PlayerPrefs.GetString("type").ToString();
		// GetString returns an empty string for a missing key. That case, and any value shorter
		// than three characters, becomes "nothing", meaning no glider.
		if (flyType.Length < 3)
		{
			flyType = "nothing";
		}
		if (flyType != "nothing")
		{
			// The glider prefab name comes from field 0 and not from flyType. It is spawned at
			// (1000, 1000, 0), then parented to spritePivot and moved to the pivot's origin.
			plane = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load(RuntimeServices.op_Addition("Prefabs/equipement/planeurs/", arStuff[0]), typeof(GameObject)), new Vector3(1000, 1000, 0), Quaternion.identity);
			plane.transform.parent = spritePivot.transform;
			plane.transform.localPosition = new Vector3(0, 0, 0);
			plane.name = "Plane";
		}
		object sliderVariable = arStuff[2];
		if (!(sliderVariable is string)) sliderVariable = RuntimeServices.Coerce(sliderVariable, typeof(string));
		string slider = (string)sliderVariable;
		object boostVariable = arStuff[4];
		if (!(boostVariable is string)) boostVariable = RuntimeServices.Coerce(boostVariable, typeof(string));
		string boost = (string)boostVariable;
		// The local slider string shadows the field of the same name, so this.slider is needed to
		// store the spawned object.
		if (slider.Length > 1)
		{
			this.slider = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load(RuntimeServices.op_Addition("Prefabs/equipement/luges/", slider), typeof(GameObject)), new Vector3(1000, 1000, 0), Quaternion.identity);
			this.slider.transform.parent = spritePivot.transform;
			this.slider.transform.localPosition = new Vector3(0, 0, 0);
			this.slider.name = "slider";
			withSlider = true;
		}
		else
		{
			withSlider = false;
		}
		if (boost.Length > 1)
		{
			// The boost prefab follows the same spawn, parent and zero-offset pattern as the
			// glider. withBooster records whether one was fitted.
			boosterObject = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load(RuntimeServices.op_Addition("Prefabs/equipement/boosts/", boost), typeof(GameObject)), new Vector3(1000, 1000, 0), Quaternion.identity);
			boosterObject.transform.parent = spritePivot.transform;
			boosterObject.transform.localPosition = new Vector3(0, 0, 0);
			boosterObject.name = "missile";
			withBooster = true;
			// Find runs after Instantiate, so it can also match an object created by the boost
			// prefab. Every direct child of missileGFX is collected as a booster effect object.
			GameObject missileGFX = GameObject.Find("missileGFX");
			foreach (Transform elementMissileGFX in missileGFX.transform)
			{
				boosterFxObject.Push(elementMissileGFX.gameObject);
			}
		}
		else
		{
			withBooster = false;
		}
		object stuffTypeVariable = arStuff[3];
		if (!(stuffTypeVariable is string)) stuffTypeVariable = RuntimeServices.Coerce(stuffTypeVariable, typeof(string));
		string stuffType = (string)stuffTypeVariable;
		// The item type sets at most one flag per run. An unknown string leaves every flag at its
		// current value.
		if (stuffType.Length > 1)
		{
			string stuffLow = stuffType;
			if (stuffLow == "aimant") { magnetGold = true; }
			else if (stuffLow == "x2") { doubleGold = true; }
			else if (stuffLow == "spray") { lessMammouth = true; }
			else if (stuffLow == "parfum") { moreAlbatros = true; }
			else if (stuffLow == "parachuteor") { mammouthCash = true; }
			else if (stuffLow == "swimming") { swimmingMoney = true; }
			else if (stuffLow == "fuel") { moreFuel = true; }
			else if (stuffLow == "terminator") { tripleCoinDestruction = true; }
			else if (stuffLow == "ticketor") { goldenTicket = true; }
			else if (stuffLow == "panic") { panicButton = true; }
			else if (stuffLow == "panda") { costumePanda = true; }
			else if (stuffLow == "troll") { costumeTroll = true; }
			else if (stuffLow == "pig") { costumePig = true; }
			else if (stuffLow == "super") { costumeSuper = true; }
			else if (stuffLow == "dodo") { costumeDodo = true; }
		}
		// Costume checks run in a fixed order, and the plain pingu prefab is used when no costume
		// flag is set.
		if (costumePanda)
		{
			pingu = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("Prefabs/pinguGame/pinguPanda", typeof(GameObject)), new Vector3(1000, 1000, 1), Quaternion.identity);
		}
		else if (costumeTroll)
		{
			pingu = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("Prefabs/pinguGame/pinguTroll", typeof(GameObject)), new Vector3(1000, 1000, 1), Quaternion.identity);
		}
		else if (costumePig)
		{
			pingu = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("Prefabs/pinguGame/pinguPig", typeof(GameObject)), new Vector3(1000, 1000, 1), Quaternion.identity);
		}
		else if (costumeSuper)
		{
			pingu = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("Prefabs/pinguGame/pinguSuper", typeof(GameObject)), new Vector3(1000, 1000, 1), Quaternion.identity);
		}
		else if (costumeDodo)
		{
			pingu = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("Prefabs/pinguGame/pinguDodo", typeof(GameObject)), new Vector3(1000, 1000, 1), Quaternion.identity);
		}
		else
		{
			pingu = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("Prefabs/pinguGame/pingu", typeof(GameObject)), new Vector3(1000, 1000, 1), Quaternion.identity);
		}
		pingu.name = "pingu";
		// The costume is parented to this sprite and then placed at a fixed local offset, doubled
		// in x and y.
		pingu.transform.parent = this.transform;
		pingu.transform.localPosition = new Vector3(-1.05f, 0.18f, 0.06f);
		pingu.transform.localScale = new Vector3(2, 2, 1);
		float leftPillarHeightPoints = PlayerPrefs.GetFloat("powerRampeLeft");
		// Each upgrade point adds 0.2 units of pillar height, clamped to 0 to 20. For example, 50
		// points gives 10, and 150 points gives 30, which is clamped to 20.
		leftPillarHeight = 0.2f * leftPillarHeightPoints;
		if (leftPillarHeight > 20)
		{
			leftPillarHeight = 20;
		}
		else if (leftPillarHeight < 0)
		{
			leftPillarHeight = 0;
		}
		// Right ramp points become a 0 to 1 fraction. For example, 40 gives 0.4, and 250 is
		// clamped to 1. The same value adds to launchPower here and to the ramp's y scale further
		// down.
		rampeSize = PlayerPrefs.GetFloat("powerRampeRight") / 100;
		if (rampeSize > 1)
		{
			rampeSize = 1f;
		}
		else if (rampeSize < 0)
		{
			rampeSize = 0;
		}
		launchPower += rampeSize;
		// More fuel upgrade means lower consumption, and the value is not clamped. 0 gives 1.1, 30
		// gives 0.9, 150 gives 0.1, and 165 gives 0.
		fuelComsuption = 1.1f - PlayerPrefs.GetFloat("fuelQuantity") / 150f;
		btBoost.GetComponent<GUITexture>().enabled = false;
		// Without a booster, the boost button is moved to y 1000 and the boost and heat gauges to
		// x -1000, taking them out of view.
		if (!withBooster)
		{
			int hideBoostBt = 1000;
			Vector3 tmpYPosBoost = btBoost.transform.position;
			tmpYPosBoost.y = hideBoostBt;
			btBoost.transform.position = tmpYPosBoost;
			int hideBlocBoost = -1000;
			Vector3 tmpBlocBoost = blocBoost.transform.localPosition;
			tmpBlocBoost.x = hideBlocBoost;
			blocBoost.transform.localPosition = tmpBlocBoost;
			int hideBlocHeat = -1000;
			Vector3 tmpBlocHeat = blocHeat.transform.localPosition;
			tmpBlocHeat.x = hideBlocHeat;
			blocHeat.transform.localPosition = tmpBlocHeat;
		}
		// isOneshotBooster is read only after this call, in the propeller condition below.
		applyStatItem();
		// The propeller gauge is hidden for every glider type except "propulseur". It is moved to
		// y -0.39 when there is no booster or a one-shot booster. Otherwise it keeps its scene
		// position.
		if (flyType != "propulseur")
		{
			int hideBlocPropeller = -1000;
			Vector3 tmpBlocPropeller = blocPropeller.transform.localPosition;
			tmpBlocPropeller.x = hideBlocPropeller;
			blocPropeller.transform.localPosition = tmpBlocPropeller;
		}
		else if (flyType == "propulseur" && !withBooster || flyType == "propulseur" && isOneshotBooster == true)
		{
			float showBlocPropeller = -0.39f;
			Vector3 tmpBlocPropellerShow = blocPropeller.transform.localPosition;
			tmpBlocPropellerShow.y = showBlocPropeller;
			blocPropeller.transform.localPosition = tmpBlocPropellerShow;
		}
		nbSpinCard = PlayerPrefs.GetInt("spinTicket");
		setFuel();
		// inAnimation stays true until startAnimation finishes without queued help screens.
		inAnimation = true;
		hideInterfaceWithoutAnimation();
		maxDistance = PlayerPrefs.GetInt("maxDistance");
		maxVitesse = PlayerPrefs.GetInt("maxVitesse");
		maxAltitude = PlayerPrefs.GetInt("maxAltitude");
		maxDestruction = PlayerPrefs.GetInt("maxDestruction");
		maxVol = PlayerPrefs.GetInt("maxVol");
		trought = (troughtThing)spritePivot.GetComponent(typeof(troughtThing));
		// The left pillar rises by the clamped upgrade height. The right pillar rises by
		// rightPillarHeight, which this method does not set.
		float positionLPillar = leftPillar.transform.position.y + leftPillarHeight;
		Vector3 tmpLeftPillar = leftPillar.transform.position;
		tmpLeftPillar.y = positionLPillar;
		leftPillar.transform.position = tmpLeftPillar;
		float positionRPillar = rightPillar.transform.position.y + rightPillarHeight;
		Vector3 tmpRightPillar = rightPillar.transform.position;
		tmpRightPillar.y = positionRPillar;
		rightPillar.transform.position = tmpRightPillar;
		float sizeRampe = tremplin.transform.localScale.y + rampeSize;
		Vector3 tmpScaleY = tremplin.transform.localScale;
		tmpScaleY.y = sizeRampe;
		tremplin.transform.localScale = tmpScaleY;
		// Detaching from the parent makes later moves of this sprite happen in world space.
		this.transform.parent = null;
		GameObject scrambleCamera = GameObject.Find("scrambleCamera");
		Camera.main.transform.parent = scrambleCamera.transform;
		moneyText = GameObject.Find("moneyText");
		MoneyIncrementation(PlayerPrefs.GetInt("money"), Vector3.zero, false);
		setDiamond(PlayerPrefs.GetInt("diamond"));
		UIaiguille = GameObject.Find("aiguilleUI");
		blocUI = GameObject.Find("blocUI");
		altimetre = GameObject.Find("altimetre");
		this.warningAltitude = GameObject.Find("warningAltitude");
		this.warningAltitude.SetActiveRecursively(false);
		// The camera starts 6 units higher. startAnimation later tweens it down to the sprite's
		// height plus the follow offset.
		float positionCamera = Camera.main.transform.position.y + 6;
		Vector3 tmpCamera = Camera.main.transform.position;
		tmpCamera.y = positionCamera;
		Camera.main.transform.position = tmpCamera;
		// The launch bar is parked at local y 1000 until startAnimation places it at (0, 1, 7.2).
		int hideBarLaunch = 1000;
		Vector3 tmpHideBarLaunch = barLaunch.transform.localPosition;
		tmpHideBarLaunch.y = hideBarLaunch;
		barLaunch.transform.localPosition = tmpHideBarLaunch;
		// The boost button is re-enabled with no texture. This replaces the disabled state set
		// earlier in this method.
		btBoost.GetComponent<GUITexture>().texture = null;
		btBoost.GetComponent<GUITexture>().enabled = true;
		// A zero playFirstTime, which includes a missing key, moves the pause button to x 10.
		if (PlayerPrefs.GetInt("playFirstTime") == 0)
		{
			int hideBtPauseValue = 10;
			Vector3 tmpHideBtPause = btPause.transform.position;
			tmpHideBtPause.x = hideBtPauseValue;
			btPause.transform.position = tmpHideBtPause;
		}
		RaycastHit hit = default(RaycastHit);
		// A ray up to 1 unit straight down from the sprite looks for ground. On a hit, the pivot
		// takes the surface normal's tilt, and the sprite is placed at spriteFixation. Only the
		// raw z component of each quaternion is copied, not an angle.
		if (Physics.Raycast(this.transform.position, -this.transform.up, out hit, 1))
		{
			Quaternion rot = Quaternion.FromToRotation(Vector3.up, hit.normal);
			int zView = 0;
			Vector3 tmpPivot = pivot.transform.position;
			tmpPivot.z = zView;
			pivot.transform.position = tmpPivot;
			float pivotZrot = rot.z;
			Quaternion tmpRotZ = pivot.transform.rotation;
			tmpRotZ.z = pivotZrot;
			pivot.transform.rotation = tmpRotZ;
			pivot.transform.position = hit.point;
			float yourPlayerZrot = pivot.transform.rotation.z;
			Quaternion tmpRotPlayer = this.transform.rotation;
			tmpRotPlayer.z = yourPlayerZrot;
			this.transform.rotation = tmpRotPlayer;
			this.transform.position = spriteFixation.position;
		}
		// Money stays unclickable during the intro. startAnimation re-enables it only after the
		// first play.
		setMoneyClikable(false);
	}
	
	/// <summary>
	/// Tweens the clouds and camera for two seconds, closes the mission panel, then queues any
	/// first-time help screens. With an empty queue, it shows the interface, places the launch bar,
	/// clears inAnimation and re-enables actions. Otherwise it runs helpAuto on the first queued
	/// key and leaves those steps out.
	/// </summary>
	public virtual IEnumerator startAnimation()
	{
		addBonusEffect();
		GameObject cloud1 = GameObject.Find("cloud0");
		GameObject cloud2 = GameObject.Find("cloud2");
		// Clouds move down by twice the camera's follow offset while the camera moves to a fixed x
		// and the sprite's y plus that offset. All three tweens last 2 seconds, matching the wait
		// below.
		iTween.MoveTo(cloud1, iTween.Hash("y", cloud1.transform.position.y - 2 * ((SmoothFollow)Camera.main.GetComponent(typeof(SmoothFollow))).Ydecalage, "easeType", "easeInOutSine", "time", 2));
		iTween.MoveTo(cloud2, iTween.Hash("y", cloud2.transform.position.y - 2 * ((SmoothFollow)Camera.main.GetComponent(typeof(SmoothFollow))).Ydecalage, "easeType", "easeInOutSine", "time", 2));
		iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x", -18.46569f, "y", this.transform.position.y + ((SmoothFollow)Camera.main.GetComponent(typeof(SmoothFollow))).Ydecalage, "easeType", "easeInOutSine", "time", 2));
		yield return new WaitForSeconds(2);
		StartCoroutine(missionSystemScript.close());
		// Each help key is queued only while its "firstTime" preference is still 0. Keys are
		// pushed in the order glider, boost, rebond, boost2.
		if (flyType != "nothing" && PlayerPrefs.GetInt("firstTimeGlider") == 0)
		{
			arListHelp.Push("glider");
		}
		if (withBooster && PlayerPrefs.GetInt("firstTimeBoost") == 0)
		{
			arListHelp.Push("boost");
		}
		if (statRebond > 0 && PlayerPrefs.GetInt("firstTimeRebond") == 0)
		{
			arListHelp.Push("rebond");
		}
		// The heat help applies only from 30 fuel upgrade points upward.
		if (PlayerPrefs.GetFloat("fuelQuantity") >= 30 && PlayerPrefs.GetInt("firstTimeHeat") == 0)
		{
			arListHelp.Push("boost2");
		}
		if (arListHelp.length == 0)
		{
			Camera.main.SendMessage("enabled", true);
			barLaunch.transform.localPosition = new Vector3(0, 1, 7.2f);
			txtTapote.GetComponent<GUIText>().text = paramManager.textTapote;
			showInterface();
			inAnimation = false;
			this.actionManager.SendMessage("setActive", true);
		}
		else
		{
			// Only the first queued key is passed here. Element 0 is cast to string, so the list
			// must hold strings.
			StartCoroutine(this.helpAuto((string)arListHelp[0]));
		}
		if (PlayerPrefs.GetInt("playFirstTime") > 0)
		{
			setMoneyClikable(true);
		}
	}
	
	/// <summary>
	/// Doubles the object's scale and flattens the y scale of its "bulle" child to 0, remembering
	/// the original. It then moves the object to v in world x and y, and tweens it back to its
	/// starting scale over 0.2 seconds. After that it springs the bubble's height back over 0.4
	/// seconds. For example, a starting scale of (1, 1, 1) jumps to (2, 2, 2) and shrinks back to
	/// 1. If several children are named "bulle", the last one is used.
	/// </summary>
	public virtual IEnumerator popupTutoAnimation(GameObject o, Vector2 v)
	{
		Vector3 initScale = o.transform.localScale;
		o.transform.localScale = o.transform.localScale * 2;
		Vector3 scaleBubble = default(Vector3);
		GameObject bubble = null;
		foreach (Transform loop in o.transform)
		{
			if (loop.name == "bulle")
			{
				scaleBubble = loop.localScale;
				int zeroY = 0;
				Vector3 tmpScale = loop.localScale;
				tmpScale.y = zeroY;
				loop.localScale = tmpScale;
				bubble = loop.gameObject;
			}
		}
		float xPos = v.x;
		Vector3 tmpXPos = o.transform.position;
		tmpXPos.x = xPos;
		o.transform.position = tmpXPos;
		float yPos = v.y;
		Vector3 tmpYPos = o.transform.position;
		tmpYPos.y = yPos;
		o.transform.position = tmpYPos;
		iTween.ScaleTo(o, iTween.Hash("x", initScale.x, "y", initScale.y, "easeType", "EaseOutSine", "time", 0.2f));
		yield return new WaitForSeconds(0.2f);
		iTween.ScaleTo(bubble, iTween.Hash("y", scaleBubble.y, "easeType", "spring", "time", 0.4f));
	}
}
