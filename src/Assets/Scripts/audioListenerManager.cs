/*
 * Pauses all audio when passed true and resumes it when passed false.
 */
using UnityEngine;

[System.Serializable]
public class audioListenerManager : MonoBehaviour{
	public virtual void soundListener(bool b)
	{
		AudioListener.pause = b;
	}
}
