/*
 * Loads a table of localized strings once, keeps it across scene loads, and returns strings by
 * key. Awake reads the device language. If getDataOnline is set and the network is reachable,
 * Start tries a remote file for that language and then the remote English file. Failing those, it
 * uses bundled Resources files, first for the language and then for English. The XML is parsed
 * into a hashtable with the keys localization_1 to localization_n, and loaded is set last so that
 * readers can poll it.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class localizationManager : UnityEngine.MonoBehaviour
{
	private string language;

	private string localizationData;

	private XMLParser parser;

	private System.Collections.Hashtable localizationHash;

	public bool getDataOnline;

	public bool loaded;

	public localizationManager()
	{
		// This is the default language until Awake replaces it with the name of the device's
		// system language.
		this.language = "French";
		this.localizationHash = new System.Collections.Hashtable();
	}

	public void Awake()
	{
		this.language = UnityEngine.Application.systemLanguage.ToString();
		UnityEngine.Object.DontDestroyOnLoad((UnityEngine.Object)((UnityEngine.Component)this).gameObject);
	}

	public IEnumerator Start()
	{
		UnityEngine.MonoBehaviour.print((object)RuntimeServices.op_Addition("LANGUAGE SELECTED : ", this.language));
		if (this.getDataOnline && UnityEngine.Application.internetReachability != UnityEngine.NetworkReachability.NotReachable)
		{
			UnityEngine.WWW onlineParameter = new UnityEngine.WWW(RuntimeServices.op_Addition(RuntimeServices.op_Addition("http://www.localization-host.example/files/monkey/LearnToFlyTemp/localization_", this.language), ".xml"));
			yield return onlineParameter;
			// If the download for this language failed, it retries once with the English file.
			if (onlineParameter.error != null)
			{
				onlineParameter = new UnityEngine.WWW("http://www.localization-host.example/files/monkey/LearnToFlyTemp/localization_English.xml");
				yield return onlineParameter;
			}
			if (onlineParameter.error == null)
			{
				this.localizationData = onlineParameter.text;
			}
		}
		// This runs when the online fetch was skipped or returned errors.
		if (this.localizationData == null)
		{
			UnityEngine.TextAsset asset = (UnityEngine.TextAsset)UnityEngine.Resources.Load(RuntimeServices.op_Addition("XML/localization_", this.language), typeof(UnityEngine.TextAsset));
			if (asset == null)
			{
				asset = (UnityEngine.TextAsset)UnityEngine.Resources.Load("XML/localization_English", typeof(UnityEngine.TextAsset));
			}
			this.localizationData = asset.text;
		}
		this.parser = new XMLParser();
		XMLNode node = this.parser.Parse(this.localizationData);
		// The root's nb attribute gives the number of entries, numbered from 1: nb = 3 reads
		// localization_1 to localization_3.
		string strNb = node.GetValue("localization>0>@nb");
		int nb = UnityBuiltins.parseInt(strNb);
		for (int i = 0; i < nb; i++)
		{
			string value = node.GetValue(RuntimeServices.op_Addition(RuntimeServices.op_Addition("localization>0>localization_", (object)(i + 1)), ">0>_text"));
			this.localizationHash.Add(RuntimeServices.op_Addition("localization_", (object)(i + 1)), (object)value);
		}
		this.loaded = true;
	}

	/// <summary>
	/// Returns null for an unknown key, or for any key before loading has finished.
	/// </summary>
	public virtual object getTextLocalized(string type)
	{
		return this.localizationHash[type];
	}
}
