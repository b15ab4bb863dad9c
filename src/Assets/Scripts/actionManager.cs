/*
 * Inactivity timer that outlives scene loads. Any left-button press restarts it, and once
 * timerAction seconds pass without one it restarts itself and, only on the "newMap" level, asks
 * the main camera to show the "noaction" popup.
 */
using UnityEngine;

[System.Serializable]
public class actionManager : MonoBehaviour{
	public float timerAction;
	public float initTime;
	public float currentTime;
	private bool activated = true;
	private GameObject manager;
	
	public virtual void Start()
	{
		DontDestroyOnLoad(this.gameObject);
		initTime = Time.time;
	}
	
	/// <summary>
	/// Reactivating restarts the countdown so the time spent inactive is not counted.
	/// </summary>
	public virtual void setActive(bool b)
	{
		if(b)
		{
			initTime = Time.time;
		}
		activated = b;
	}
	
	public virtual void Update()
	{
		if(activated)
		{
			currentTime = Time.time - initTime;
			
			if(Input.GetMouseButtonDown(0))
			{
				initTime = Time.time;
			}
			
			if(currentTime >= timerAction)
			{
				// While paused, nothing fires or resets, and the check repeats on later frames.
				if(Time.timeScale == 0)
					return;
				
				initTime = Time.time;
				if(Application.loadedLevelName == "newMap")
					Camera.main.SendMessage ("setPopup", "noaction");
			}
		}
	}
}
