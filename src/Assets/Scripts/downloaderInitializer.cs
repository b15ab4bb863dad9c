/*
 * Fetches localized text "localization_453" from the "localizationManager" object, logs it, and
 * passes it to this object's "setLocaManager" receivers.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class downloaderInitializer : MonoBehaviour{
	public virtual IEnumerator Start()
	{
		GameObject obLoca = GameObject.Find("localizationManager");
		// Yielding a plain object only delays the rest of this method by one frame.
		yield return obLoca;
		
		localizationManager locaScript = obLoca.GetComponent(typeof(localizationManager)) as localizationManager;
		string txtLoading = (string)locaScript.getTextLocalized("localization_453");
		print(txtLoading);
		
		// The message fails if no component on this object handles setLocaManager.
		this.gameObject.SendMessage("setLocaManager",txtLoading);
	}
}
