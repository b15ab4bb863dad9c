/*
 * Flies this object to a target in two timed tween stages. First it hops to a random nearby point
 * while growing 1.5x. Then it moves onto the target's position while shrinking. For targets named
 * diamondBarre or coinBarre, or coin in the Game scene, it plays the money sound at both departure
 * and arrival and sends animate to the target. Finally it destroys itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class goToMoneyShop : MonoBehaviour {

	public AudioClip soundMoney;

	public IEnumerator launch (GameObject goTo)
	{
		GameObject goIn = goTo;
		float rS = Random.Range(0.1f, 0.3f);
		Vector2 randCourbe = new Vector2((this.transform.position.x + Random.Range(-0.3f, 0.3f)), (this.transform.position.y + Random.Range(-0.3f, 0.3f)));
		iTween.MoveTo(gameObject, iTween.Hash("x", randCourbe.x, "y", randCourbe.y, "time", rS, "EaseType","easeOutCirc"));
		iTween.ScaleTo(gameObject, iTween.Hash("x", this.transform.localScale.x * 1.5f, "y", this.transform.localScale.y * 1.5f, "time", rS,  "EaseType","easeOutCirc"));
		yield return new WaitForSeconds(rS);
		
		float r = Random.Range(0.2f, 0.5f);
		iTween.MoveTo(gameObject, iTween.Hash("x", goIn.transform.position.x, "y", goIn.transform.position.y, "time", r, "EaseType","easeOutCirc"));
		// Quarter of the scale read now, roughly 1.5x the start after the first stage, so it ends
		// near 0.375x its original size.
		iTween.ScaleTo (gameObject, iTween.Hash("x", this.transform.localScale.x /4, "y", this.transform.localScale.y/4, "time", r,  "EaseType","easeOutCirc"));
		if(goTo.name == "diamondBarre" || goTo.name == "coinBarre" || (goTo.name == "coin" && Application.loadedLevelName=="Game"))	
			GetComponent<AudioSource>().PlayOneShot(soundMoney);
		
		yield return new WaitForSeconds(r);
		
		// A destroyed target compares equal to null in Unity, so this skips the arrival sound and
		// message if the target vanished during the wait.
		if(goTo != null)
		{
			if(goTo.name == "diamondBarre" || goTo.name == "coinBarre" || (goTo.name == "coin" && Application.loadedLevelName=="Game"))
			{
				GetComponent<AudioSource>().PlayOneShot(soundMoney);
				goTo.SendMessage("animate");
			}
		}
		Destroy(gameObject);
	}
	
	public void Main () {
	
	}
}
