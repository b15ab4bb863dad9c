/*
 * Fills this object's TextMesh with localized text once the localization manager has finished
 * loading. Start polls the manager every frame, looks up the key localization_<id>, and passes the
 * result through textSplitter.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class getLocalizedText3D : UnityEngine.MonoBehaviour
{
	private localizationManager locaManager;

	public int id;

	public IEnumerator Start()
	{
		UnityEngine.GameObject obLocaManager = UnityEngine.GameObject.Find("localizationManager");
		this.locaManager = (localizationManager)obLocaManager.GetComponent(typeof(localizationManager));
		// Yields one frame at a time until the manager has filled its table, so the lookup is not
		// made before the strings exist.
		while (!this.locaManager.loaded)
		{
			yield return null;
		}
		UnityEngine.TextMesh txt = (UnityEngine.TextMesh)((UnityEngine.Component)this).gameObject.GetComponent(typeof(UnityEngine.TextMesh));
		// For example, id 5 produces the key "localization_5".
		object textLocalized = this.locaManager.getTextLocalized(RuntimeServices.op_Addition("localization_", (object)this.id));
		if (!(textLocalized is string))
		{
			textLocalized = RuntimeServices.Coerce(textLocalized, typeof(string));
		}
		txt.text = this.textSplitter((string)textLocalized);
	}

	public virtual string textSplitter(string t)
	{
		UnityScript.Lang.Array array = (UnityScript.Lang.Array)(System.Array)t.Split('|');
		string text = default(string);
		// For example, "Hello|World" splits into two parts and becomes "Hello\nWorld". Text with
		// no '|' is returned unchanged.
		if (array.length > 1)
		{
			for (int i = 0; i < array.length; i++)
			{
				object obj = array[i];
				if (!(obj is string))
				{
					obj = RuntimeServices.Coerce(obj, typeof(string));
				}
				string text2 = (string)obj;
				if (i > 0)
				{
					text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition("\n", text2));
				}
				else
				{
					text = RuntimeServices.op_Addition(text, text2);
				}
			}
			return text;
		}
		return t;
	}
}
