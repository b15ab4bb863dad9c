/*
 * Keeps this GameObject alive across scene loads.
 */
using UnityEngine;

[System.Serializable]
public class dontDestroy : MonoBehaviour{
	public virtual void Start()
	{
		DontDestroyOnLoad(this.gameObject);
	}
}
