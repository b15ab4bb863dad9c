// Stand-in for the analytics plugin on the "unityAnalytics" object: custom events are recorded and logged, not sent.
using System.Collections.Generic;
using UnityEngine;

public class unityAnalytics : MonoBehaviour
{
	/// <summary>The custom events, in the order the game sent them.</summary>
	public readonly List<string> events = new List<string>();

	public virtual void Awake() { DontDestroyOnLoad(gameObject); }

	public virtual void customEvent(string name)
	{
		events.Add(name);
		Debug.Log("Analytics: " + name);
	}
}
