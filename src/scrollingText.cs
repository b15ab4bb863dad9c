/*
 * Composes a line of saved best scores and scrolls it as a marquee through the GUIText on the same
 * object. Start waits for the localizationManager to finish loading, then either builds the text
 * and calls NewText or destroys the object. LateUpdate restarts the scroll through NewText
 * whenever text changes, and otherwise moves a start index forward by elapsed time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class scrollingText : MonoBehaviour
{
	public float charactersPerSecond = 8f;

	public string text = String.Empty;

	private string textUsing;

	private string scrollBasis;

	private string scrollText;

	private int currChar;

	private float timer;

	public int lengthMax = 24;

	private bool oneTurn;

	private localizationManager locaManager;

	public virtual IEnumerator Start()
	{
		GameObject obLocaManager = GameObject.Find("localizationManager");
		locaManager = ((localizationManager)(obLocaManager.GetComponent(typeof(localizationManager))));
		// Polls once per frame, so the labels are read only after loading finishes.
		while (!locaManager.loaded)
		{
			yield return null;
		}
		// A saved maxDistance of zero or less removes the whole object.
		if (PlayerPrefs.GetInt("maxDistance") > 0)
		{
			text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(locaManager.getTextLocalized("localization_433"), string.Empty), (object)PlayerPrefs.GetInt("maxDistance")), string.Empty), locaManager.getTextLocalized("localization_434")), string.Empty), (object)PlayerPrefs.GetInt("maxAltitude")), string.Empty), locaManager.getTextLocalized("localization_435")), string.Empty), (object)PlayerPrefs.GetInt("maxVol")), string.Empty), locaManager.getTextLocalized("localization_436")), string.Empty), (object)PlayerPrefs.GetInt("maxDestruction")), string.Empty), locaManager.getTextLocalized("localization_437")), string.Empty), (object)PlayerPrefs.GetInt("maxVitesse")), " km/h - ");
			NewText();
		}
		else
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void LateUpdate()
	{
		if (textUsing != text)
		{
			NewText();
		}
		float charInterval = 1f / charactersPerSecond;
		// Steps only once more than one character interval has built up, and never for empty text.
		if (!(timer <= charInterval) && textUsing.Length > 0)
		{
			// With 8 characters per second the interval is 0.125, so a timer of 0.3 gives 2 steps
			// and leaves 0.05.
			int fwdChars = Mathf.FloorToInt(timer / charInterval);
			currChar = (currChar + fwdChars) % textUsing.Length;
			timer -= (float)fwdChars * charInterval;
			scrollText = scrollBasis.Substring(currChar, lengthMax);
			oneTurn = true;
		}
		timer += Time.deltaTime;
		// The GUIText keeps its existing text until the first step.
		if (oneTurn)
		{
			((GUIText)GetComponent(typeof(GUIText))).text = scrollText;
		}
	}

	public virtual void NewText()
	{
		textUsing = text;
		// Doubling the text lets a window that starts near the end wrap around to the beginning.
		scrollBasis = RuntimeServices.op_Addition(textUsing, textUsing);
		currChar = 0;
		scrollText = scrollBasis.Substring(currChar, textUsing.Length);
		timer = 0;
	}

	public virtual void Main()
	{
	}
}
