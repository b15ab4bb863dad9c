/*
 * Holds two icon textures and a GUITexture reference that are set in the inspector.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class getConnected : UnityEngine.MonoBehaviour
{
	public UnityEngine.Texture2D ico_connected;
	public UnityEngine.Texture2D ico_deconnected;
	public UnityEngine.GUITexture ico;
}
