/*
 * Keeps a date string fetched from an online clock and works out how many hours have passed since
 * a date saved under a PlayerPrefs key. The string "ERROR" marks a failed or missing fetch, and
 * then checkInterval returns 0. getTime has to have finished before checkInterval can return a
 * real interval.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class timeManager : MonoBehaviour
{
	/// <summary>
	/// Stays "ERROR" until getTime succeeds.
	/// </summary>
	public string currentDate = "ERROR";
	
	public virtual void  Awake()
	{
		// Survives scene loads so the fetched time stays available.
		DontDestroyOnLoad(gameObject);
    }
	
	public virtual IEnumerator  getTime()
	{
	  	if (Application.internetReachability!=NetworkReachability.NotReachable)
		{
			WWW timerOnline = new WWW("http://www.clockservice.example/clock/clock.php");
	   	 	yield return timerOnline;
			
			if (timerOnline.error == null)
			{
	        	currentDate = timerOnline.text;
	      	} else {
	       	 currentDate = "ERROR";
	      	}
		} else {
			currentDate = "ERROR";
		}
  	}

	
	/// <summary>
	/// Returns currentDate minus the date saved under key d, in hours; e.g. a saved date one day
	/// and six hours earlier gives 30.
	/// </summary>
	public virtual float checkInterval(string d)
	{
		float hoursPassed;
		if (currentDate!="ERROR")
		{
			string currentObjectDate = PlayerPrefs.GetString(d);
			if (currentObjectDate!="ERROR")
			{
				
				
				System.DateTime dateTimece = System.DateTime.Parse(currentDate);
				System.DateTime dateTimecap = System.DateTime.Parse(currentObjectDate);
				
				System.TimeSpan timeDiff = dateTimece - dateTimecap;
				float tempDiff = (float) timeDiff.TotalHours;
				hoursPassed = tempDiff;
				
	        } else {
				
				// A saved "ERROR" triggers a new fetch to store the time, and this call returns 0.
				StartCoroutine(updateObjectDate(d));
				hoursPassed = 0;
	        }
	    } else {
			hoursPassed = 0;
		}
	  	return hoursPassed;
	}
	
	 /// <summary>
	 /// Saves the fetched server text under key t, or "ERROR" if the request fails.
	 /// </summary>
	 public virtual IEnumerator updateObjectDate(string t)
		{
		
	    		WWW timerOnline = new WWW("http://www.clockservice.example/clock/clock.php");
	    		yield return timerOnline;
	    		if (timerOnline.error == null){
	    		  	PlayerPrefs.SetString(t,timerOnline.text);
	    		} else {
	    		  PlayerPrefs.SetString(t,"ERROR");
	    		}  
	  	}
}
