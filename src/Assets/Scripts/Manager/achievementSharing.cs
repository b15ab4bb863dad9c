/*
 * Attachable component whose only method, Main, does nothing.
 */
using UnityEngine;

[System.Serializable]
public class achievementSharing : MonoBehaviour {

	public void Main () {
	
	}
}
