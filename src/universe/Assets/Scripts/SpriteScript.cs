/*
 * Drives the player sprite's end of a flight. die() freezes the body, hides the interface and
 * either offers a revive (heart icon plus timer) or moves on to the spin screen or score board.
 * revive() lifts the body back into the air, restores the flight type saved by die() and resumes
 * physics and fuel. gotoScoreBoard() stores distance and records and picks between the normal
 * score board and the two rent popups, based on the saved played-session counter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class SpriteScript : MonoBehaviour
{
	public virtual System.Collections.IEnumerator  die()
	{
		// This block runs on every call, even when already dead. The flight start time is stored
		// so that revive() can turn it into the paused duration.
		setMoneyClikable(false);
		GameObject speedEffect = GameObject.Find("speedEffect");
		Vector3 effectPosition = speedEffect.transform.localPosition;
		effectPosition.y = -1000;
		speedEffect.transform.localPosition = effectPosition;
		pauseTimeInFly = Time.time;
		Camera.main.SendMessage("enabled", false);
	
		// The guard makes the death sequence run only once until revive() clears dead.
		if(!dead){
			dead = true;
			slideUpdating = 0;
			if(warningAltitude.active)
				warningAltitude.SendMessage("stop");
		
			Vector3 needleAngles = UIaiguille.transform.eulerAngles;
			needleAngles.z = 0;
			UIaiguille.transform.eulerAngles = needleAngles;
		
			// The last real flight type is kept so that revive() can restore it, and a second
			// death with "none" does not overwrite it.
			if(flyType != "none")
				oldFlyType = flyType;
			flyType = "none";
			fly = false;
			groundElement.stopAll();
			onGround = true;
			speed = 0;
			smoke(transform.position);
			// A kinematic body with frozen X, Y and rotation stays where it crashed while the
			// smoke plays.
			GetComponent<Rigidbody>().isKinematic = true;
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
		
			yield return new WaitForSeconds(0.2f);
		
			onMyBack = false;
			hideInterface();
		
			// If an end story is still running, the coroutine waits for it to finish, and that
			// wait rules out the revive offer below.
			bool waitedStory = false;
			while(endStory != null){
				waitedStory = true;
				yield return null;
			}
		
			// The heart and its timer are offered only if no revive was used, no story was waited
			// on, the game has been played before and deathType is not "end". With revival at 0
			// the two diamond branches cover both prices, so the diamond balance does not block
			// the offer.
			if(PlayerPrefs.GetInt("revival") > 0 && !reviveUsed && !waitedStory && PlayerPrefs.GetInt("playFirstTime") > 0 && deathType != "end"){
				HEART.GetComponent<GUITexture>().enabled = true;
				initTimerRevive = Time.time;
			}else if(PlayerPrefs.GetInt("revival") == 0 && PlayerPrefs.GetInt("diamond") >= paramManager.priceReviveInGame && !reviveUsed && PlayerPrefs.GetInt("playFirstTime") > 0 && !waitedStory && deathType != "end"){
				HEART.GetComponent<GUITexture>().enabled = true;
				initTimerRevive = Time.time;
			}else if(PlayerPrefs.GetInt("revival") == 0 && PlayerPrefs.GetInt("diamond") < paramManager.priceReviveInGame && !reviveUsed && PlayerPrefs.GetInt("playFirstTime") > 0 && !waitedStory && deathType != "end"){
				HEART.GetComponent<GUITexture>().enabled = true;
				initTimerRevive = Time.time;
			}else{
				if(nbSpinCard > 0)
					goToSpin();
				else
					StartCoroutine(gotoScoreBoard());
			}
		}
	}
	
	public virtual System.Collections.IEnumerator  revive()
	{
		deathType = "";
		inAnimation = false;
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		// The sprite rises to y 2 and tilts to 40 degrees over 2 seconds. The 2.1 second wait lets
		// that tween finish before physics is re-enabled.
		iTween.MoveTo(gameObject, iTween.Hash("y", 2, "easeType", "EaseOutSine", "time", 2));
		iTween.RotateTo(gameObject, iTween.Hash("z", 40, "easeType", "EaseOutSine", "time", 2));
	
		yield return new WaitForSeconds(2.1f);
	
		onGround = false;
		onPreGround = false;
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
		GetComponent<Rigidbody>().isKinematic = false;
		speed = 53.333332f;
		// The impulse is twice the reset speed, about 106.67, along the sprite's local right.
		float force = speed * 2;
		flyType = oldFlyType;
		GetComponent<Rigidbody>().AddRelativeForce(Vector3.right * force, ForceMode.Impulse);
		dead = false;
		fly = true;
		Camera.main.SendMessage("enabled", true);
		// pauseTimeInFly becomes the time spent dead. For example, a death at 30 s and physics
		// back at 42.1 s give 12.1.
		pauseTimeInFly = Time.time - pauseTimeInFly;
		showInterfaceAfterEnd();
	
		// Booster fuel gets 50 units, capped at 100: 70 becomes 100 and 30 becomes 80. An empty
		// tank (0 or below) also gets 50, and the boost button is reset to its unpressed texture
		// at half alpha.
		if(withBooster && fuelQuantity < 100 && !isOneshotBooster){
			if(50 + fuelQuantity >= 100 && !isOneshotBooster)
				fuelQuantity = 100;
			else if(50 + fuelQuantity < 100 && fuelQuantity > 0 && !isOneshotBooster)
				fuelQuantity = fuelQuantity + 50;
			else if(fuelQuantity <= 0 && !isOneshotBooster){
				fuelQuantity = fuelQuantity + 50;
				btBoost.GetComponent<GUITexture>().texture = btBoostUnpressed;
				Color boostColor = btBoost.GetComponent<GUITexture>().color;
				boostColor.a = 0.5f;
				btBoost.GetComponent<GUITexture>().color = boostColor;
			}
		}
	
		if(flyType == "propulseur")
			propellerQuantity = 50;
		setFuel();
		setMoneyClikable(true);
	
		GameObject speedEffect = GameObject.Find("speedEffect");
		Vector3 effectPosition = speedEffect.transform.localPosition;
		effectPosition.y = 0;
		speedEffect.transform.localPosition = effectPosition;
		reviveAnimation = false;
	}
	
	public virtual System.Collections.IEnumerator  gotoScoreBoard()
	{
		inAnimation = true;
		Vector3 boostPosition = btBoost.transform.position;
		boostPosition.y = 1000;
		btBoost.transform.position = boostPosition;
	
		// All three booster ownership flags are cleared at every call, whichever branch follows.
		PlayerPrefs.SetInt("haveBooster0", 0);
		PlayerPrefs.SetInt("haveBooster1", 0);
		PlayerPrefs.SetInt("haveBooster2", 0);
	
		int playedSession = PlayerPrefs.GetInt("playedSession");
		// A played-session count of 5 diverts to the rent flow. Any other count shows the score
		// board and increments the counter, so 4 becomes 5 and the next death takes the rent
		// branch.
		if(playedSession != 5){
			setNewRecord();
			playedSession++;
			PlayerPrefs.SetInt("playedSession", playedSession);
		
			int cumuleDistance = PlayerPrefs.GetInt("cumuleDistance");
			// Only a positive rounded distance is added to the lifetime total.
			if(Mathf.Round(groundElement.distanceTravelled) > 0){
				cumuleDistance = (int)(cumuleDistance + Mathf.Round(groundElement.distanceTravelled));
				PlayerPrefs.SetInt("cumuleDistance", cumuleDistance);
			}
		
			Vector3 boardPosition = new Vector3(0.5f, 0.535f, 10);
			// The board spawns at x 2 and springs in to x 0.5 over half a second.
			GameObject board = (GameObject) Instantiate(Resources.Load("Prefabs/UI/scoreBoard", typeof(GameObject)), new Vector3(2, boardPosition.y, boardPosition.z), Quaternion.identity);
			scoreBoard boardScript = (scoreBoard) board.GetComponent(typeof(scoreBoard));
		
			string challenge = missionSystemScript.challengeDoneToValid;
			// A pending challenge key longer than 3 characters is marked as done.
			if(challenge.Length > 3)
				PlayerPrefs.SetInt(challenge, 1);
		
			iTween.MoveTo(board, iTween.Hash("x", boardPosition.x, "easeType", "spring", "time", 0.5f));
			playSound(16);
		
			yield return new WaitForSeconds(0.3f);
		
			StartCoroutine(boardScript.launch((int)Mathf.Round(groundElement.distanceTravelled), currentMaxVitesse, (float)currentTime, currentMaxAltitude, arDestruction, maxDistanceRecord, maxVitesseRecord, maxVolRecord, maxAltitudeRecord, maxDestructionRecord));
		}else if(PlayerPrefs.GetInt("equipmentRent") == 0){
			int cumuleDistance = PlayerPrefs.GetInt("cumuleDistance");
			if(Mathf.Round(groundElement.distanceTravelled) > 0){
				cumuleDistance = (int)(cumuleDistance + Mathf.Round(groundElement.distanceTravelled));
				PlayerPrefs.SetInt("cumuleDistance", cumuleDistance);
			}
			setNewRecord();
			PlayerPrefs.SetInt("equipmentRent", 1);
			saveEquipment();
		
			yield return new WaitForSeconds(0.2f);
		
			StartCoroutine(popManager.setPopup("rent"));
		}else{
			// In the second rent pass, equipmentRent becomes 2 and the session counter moves past
			// 5 (to 6), so later deaths go back to the score-board branch. The equipment saved in
			// the first pass is reloaded.
			PlayerPrefs.SetInt("equipmentRent", 2);
			playedSession++;
			PlayerPrefs.SetInt("playedSession", playedSession);
			loadEquipment();
			StartCoroutine(popManager.setPopup("rent2"));
		}
	}
}
