// Stands in for the outside iTween library (a tweening script, plus this game's own setCallbackItem): only the members the game calls.
// Each tween is an iTween component on its object that runs over the loop's simulated time and sends its callbacks by SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class iTween : MonoBehaviour
{
	// This game's addition: while set, the callbacks of tweens launched without an explicit "...target" go to this object.
	private static GameObject callbackItem;

	// The kind of tween (move, scale, rotate, color, audio, shake, value) and its arguments, keys in lower case. Public as in
	// iTween, so that a copy made by Instantiate runs the same tween from its own state.
	public string type;
	public Hashtable tweenArguments;

	private bool begun, stopped, reverse, realTime, local;
	private float waited, runningTime, lastRealTime, time;
	private string ease, loopType;
	private Vector3 from, to, shakeOffset;
	private Vector3[] spline;
	private float fromValue, toValue, fromPitch, toPitch;
	private AudioSource source;
	private readonly List<ColorSlot> colors = new List<ColorSlot>();

	private class ColorSlot { public Func<Color> get; public Action<Color> set; public Color from, to; }

	// ---- the calls ----
	public static Hashtable Hash(params object[] args)
	{
		if (args.Length % 2 != 0)
		{
			Debug.LogError("Tween Error: Hash requires an even number of arguments!");
			return null;
		}
		var table = new Hashtable(args.Length / 2);
		for (int i = 0; i < args.Length - 1; i += 2) table.Add(args[i], args[i + 1]);
		return table;
	}

	public static void setCallbackItem(GameObject item) { callbackItem = item; }

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Clean(args), "move"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Clean(args), "scale"); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Clean(args), "rotate"); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, Clean(args), "shake"); }
	public static void AudioTo(GameObject target, Hashtable args) { Launch(target, Clean(args), "audio"); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Clean(args), "value"); }

	/// <summary>Tweens the colours the object shows; with includechildren (the default) its children get tweens of their own, without callbacks.</summary>
	public static void ColorTo(GameObject target, Hashtable args)
	{
		args = Clean(args);
		if (Bool(args, "includechildren", true))
			foreach (Transform child in target.transform)
			{
				var copy = (Hashtable)args.Clone();
				copy["ischild"] = true;
				ColorTo(child.gameObject, copy);
			}
		Launch(target, args, "color");
	}

	/// <summary>A ColorTo of the alpha alone ("alpha" or "amount").</summary>
	public static void FadeTo(GameObject target, Hashtable args)
	{
		args = Clean(args);
		if (args.Contains("amount")) args["a"] = args["amount"];
		else if (args.Contains("alpha")) args["a"] = args["alpha"];
		ColorTo(target, args);
	}

	/// <summary>Called each frame: moves the object part of the way to the target (a SmoothDamp over time * 0.05, as iTween).</summary>
	public static void MoveUpdate(GameObject target, Hashtable args)
	{
		args = Clean(args);
		bool isLocal = Bool(args, "islocal", false);
		Transform t = target.transform;
		Vector3 current = isLocal ? t.localPosition : t.position;
		Vector3 goal = Goal(args, "position", current, isLocal);
		Vector3 velocity = Vector3.zero;
		Vector3 next = Vector3.SmoothDamp(current, goal, ref velocity, Float(args, "time", 1f) * 0.05f);
		if (isLocal) t.localPosition = next; else t.position = next;
	}

	/// <summary>Stops and removes the object's tweens.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>()) tween.Dispose();
	}

	/// <summary>Puts the object at percent (0..1) along the Catmull-Rom spline through the nodes, each segment an equal share, as iTween.</summary>
	public static void PutOnPath(GameObject target, Vector3[] path, float percent)
	{
		target.transform.position = Interp(PathControlPointGenerator(path), percent);
	}

	// ---- the spline (iTween's PathControlPointGenerator and Interp) ----
	private static Vector3[] PathControlPointGenerator(Vector3[] path)
	{
		var pts = new Vector3[path.Length + 2];
		Array.Copy(path, 0, pts, 1, path.Length);
		int last = pts.Length - 1;
		pts[0] = pts[1] + (pts[1] - pts[2]);
		pts[last] = pts[last - 1] + (pts[last - 1] - pts[last - 2]);
		if (pts[1] == pts[last - 1])
		{
			// a closed path: the ends continue around the loop
			pts[0] = pts[last - 2];
			pts[last] = pts[2];
		}
		return pts;
	}

	private static Vector3 Interp(Vector3[] pts, float t)
	{
		int sections = pts.Length - 3;
		int i = Math.Max(0, Math.Min(Mathf.FloorToInt(t * sections), sections - 1));
		float u = t * sections - i;
		Vector3 a = pts[i], b = pts[i + 1], c = pts[i + 2], d = pts[i + 3];
		return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
	}

	// ---- arguments ----
	private static Hashtable Clean(Hashtable args)
	{
		var clean = new Hashtable();
		foreach (DictionaryEntry e in args) clean[e.Key.ToString().ToLowerInvariant()] = e.Value;
		return clean;
	}

	private static float Float(Hashtable args, string key, float fallback)
	{
		return args[key] == null ? fallback : Convert.ToSingle(args[key], CultureInfo.InvariantCulture);
	}

	private static bool Bool(Hashtable args, string key, bool fallback)
	{
		return args[key] == null ? fallback : Convert.ToBoolean(args[key], CultureInfo.InvariantCulture);
	}

	// The target vector: the whole one under key (a Vector3, or a Transform's), else current with x, y, z replaced.
	private static Vector3 Goal(Hashtable args, string key, Vector3 current, bool isLocal)
	{
		object v = args[key];
		if (v is Vector3 vector) return vector;
		if (v is Transform t)
		{
			if (key == "scale") return t.localScale;
			if (key == "rotation") return isLocal ? t.localEulerAngles : t.eulerAngles;
			return isLocal ? t.localPosition : t.position;
		}
		return new Vector3(Float(args, "x", current.x), Float(args, "y", current.y), Float(args, "z", current.z));
	}

	private static void Launch(GameObject target, Hashtable args, string type)
	{
		if (callbackItem != null)
			foreach (string callback in new[] { "oncomplete", "onupdate" })
				if (args.Contains(callback) && !args.Contains(callback + "target")) args[callback + "target"] = callbackItem;
		var tween = (iTween)target.AddComponent(typeof(iTween));
		tween.type = type;
		tween.tweenArguments = args;
	}

	// ---- the running tween ----
	private void Awake() { lastRealTime = Time.realtimeSinceStartup; }

	private void Update()
	{
		if (stopped) return;
		if (tweenArguments == null) { Dispose(); return; }
		realTime = Bool(tweenArguments, "ignoretimescale", false);
		float now = Time.realtimeSinceStartup;
		float dt = realTime ? now - lastRealTime : Time.deltaTime;
		lastRealTime = now;
		if (!begun)
		{
			waited += dt;
			float delay = Float(tweenArguments, "delay", 0f);
			if (waited < delay) return;
			dt = waited - delay;
			Begin();
			if (stopped) return;
		}
		runningTime += dt;
		float percentage = time <= 0f ? 1f : Mathf.Clamp01(runningTime / time);
		Apply(reverse ? 1f - percentage : percentage);
		CallBack("onupdate");
		if (percentage < 1f) return;
		if (loopType == "none") Dispose();
		else
		{
			runningTime = 0f;
			if (loopType == "pingpong") reverse = !reverse;
			else Apply(0f);
		}
		CallBack("oncomplete");
	}

	// Reads the start values when the tween starts (after its delay) and replaces a running tween of the same kind,
	// unless that one has the very same arguments: then this one goes, as in iTween.
	private void Begin()
	{
		begun = true;
		time = Float(tweenArguments, "time", 1f);
		local = Bool(tweenArguments, "islocal", false);
		ease = (tweenArguments["easetype"] ?? "easeOutExpo").ToString().ToLowerInvariant();
		if (float.IsNaN(Ease(ease, 0.5f)))
		{
			Debug.LogWarning("iTween: Unsupported easeType supplied! Default will be used.");
			ease = "easeoutexpo";
		}
		loopType = (tweenArguments["looptype"] ?? "none").ToString().ToLowerInvariant();
		if (type != "value")
			foreach (iTween other in GetComponents<iTween>())
			{
				if (other == this || other.stopped || !other.begun || other.type != type) continue;
				if (SameArguments(other.tweenArguments, tweenArguments)) { Dispose(); return; }
				other.Dispose();
			}
		Transform t = transform;
		switch (type)
		{
			case "move":
				from = local ? t.localPosition : t.position;
				if (tweenArguments["path"] is Array path)
				{
					var nodes = new List<Vector3>();
					if (Bool(tweenArguments, "movetopath", true)) nodes.Add(from);
					foreach (object node in path) nodes.Add(node is Transform nt ? (local ? nt.localPosition : nt.position) : (Vector3)node);
					spline = PathControlPointGenerator(nodes.ToArray());
				}
				else to = Goal(tweenArguments, "position", from, local);
				break;
			case "scale":
				from = t.localScale;
				to = Goal(tweenArguments, "scale", from, local);
				break;
			case "rotate":
				from = local ? t.localEulerAngles : t.eulerAngles;
				to = Goal(tweenArguments, "rotation", from, local);
				to = new Vector3(Shortest(from.x, to.x), Shortest(from.y, to.y), Shortest(from.z, to.z));
				break;
			case "shake":
				to = Goal(tweenArguments, "amount", Vector3.zero, local);
				break;
			case "color":
				ColorSlots();
				break;
			case "audio":
				source = tweenArguments["audiosource"] as AudioSource ?? GetComponent<AudioSource>();
				if (source == null) { Debug.LogError("iTween Error: AudioTo requires an AudioSource."); Dispose(); return; }
				fromValue = source.volume;
				toValue = Float(tweenArguments, "volume", fromValue);
				fromPitch = source.pitch;
				toPitch = Float(tweenArguments, "pitch", fromPitch);
				break;
			case "value":
				fromValue = Float(tweenArguments, "from", 0f);
				toValue = Float(tweenArguments, "to", 0f);
				break;
		}
	}

	private static bool SameArguments(Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count) return false;
		foreach (DictionaryEntry e in b)
			if (!a.Contains(e.Key) || !Equals(a[e.Key], e.Value)) return false;
		return true;
	}

	private static float Shortest(float from, float to)
	{
		float d = (to - from) % 360f;
		if (d > 180f) d -= 360f; else if (d < -180f) d += 360f;
		return from + d;
	}

	// Every colour the object shows, each tweened from its own value: GUITexture, GUIText (color and material), renderer materials, TextMesh, Light.
	private void ColorSlots()
	{
		if (GetComponent<GUITexture>() is GUITexture gt) Slot(() => gt.color, c => gt.color = c);
		if (GetComponent<GUIText>() is GUIText text)
		{
			Slot(() => text.color, c => text.color = c);
			Slot(() => text.material.color, c => text.material.color = c);
		}
		if (GetComponent<Renderer>() is Renderer r)
			foreach (Material m in r.materials) Slot(() => m.color, c => m.color = c);
		if (GetComponent<TextMesh>() is TextMesh mesh) Slot(() => mesh.color, c => mesh.color = c);
		if (GetComponent<Light>() is Light light) Slot(() => light.color, c => light.color = c);
	}

	private void Slot(Func<Color> get, Action<Color> set)
	{
		Color start = get();
		Color end = tweenArguments["color"] is Color c ? c : new Color(Float(tweenArguments, "r", start.r), Float(tweenArguments, "g", start.g),
			Float(tweenArguments, "b", start.b), Float(tweenArguments, "a", start.a));
		colors.Add(new ColorSlot { get = get, set = set, from = start, to = end });
	}

	private float currentValue;

	private void Apply(float percentage)
	{
		float e = percentage >= 1f ? 1f : percentage <= 0f ? 0f : Ease(ease, percentage);
		Transform t = transform;
		switch (type)
		{
			case "move":
				Vector3 p = spline != null ? Interp(spline, Mathf.Clamp01(e)) : from + (to - from) * e;
				if (local) t.localPosition = p; else t.position = p;
				break;
			case "scale":
				t.localScale = from + (to - from) * e;
				break;
			case "rotate":
				Quaternion q = Quaternion.Euler(from + (to - from) * e);
				if (local) t.localRotation = q; else t.rotation = q;
				break;
			case "shake":
				// the last offset comes off, a smaller random one goes on; at the end none is left
				Vector3 at = (local ? t.localPosition : t.position) - shakeOffset;
				float left = 1f - percentage;
				shakeOffset = new Vector3(UnityEngine.Random.Range(-to.x * left, to.x * left), UnityEngine.Random.Range(-to.y * left, to.y * left),
					UnityEngine.Random.Range(-to.z * left, to.z * left));
				if (local) t.localPosition = at + shakeOffset; else t.position = at + shakeOffset;
				break;
			case "color":
				foreach (ColorSlot s in colors)
					s.set(new Color(s.from.r + (s.to.r - s.from.r) * e, s.from.g + (s.to.g - s.from.g) * e,
						s.from.b + (s.to.b - s.from.b) * e, s.from.a + (s.to.a - s.from.a) * e));
				break;
			case "audio":
				if (source == null) break;
				source.volume = fromValue + (toValue - fromValue) * e;
				source.pitch = fromPitch + (toPitch - fromPitch) * e;
				break;
			case "value":
				currentValue = fromValue + (toValue - fromValue) * e;
				break;
		}
	}

	// SendMessage to the "...target" object (or this one) with the "...params"; a value tween's onupdate gets the value. Children of a ColorTo stay silent.
	private void CallBack(string callback)
	{
		if (tweenArguments[callback] == null || tweenArguments.Contains("ischild")) return;
		GameObject target = tweenArguments.Contains(callback + "target") ? (GameObject)tweenArguments[callback + "target"] : gameObject;
		object value = type == "value" && callback == "onupdate" ? currentValue : tweenArguments[callback + "params"];
		target.SendMessage(tweenArguments[callback].ToString(), value, SendMessageOptions.DontRequireReceiver);
	}

	private void Dispose()
	{
		stopped = true;
		Destroy(this);
	}

	// The ease curves the game names, as fractions of the way (0 at the start, 1 at the end); NaN for a name not known.
	private static float Ease(string name, float t)
	{
		switch (name)
		{
			case "linear": return t;
			case "easeoutsine": return Mathf.Sin(t * Mathf.PI * 0.5f);
			case "easeinoutsine": return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
			case "easeoutcirc": return Mathf.Sqrt(1f - (t - 1f) * (t - 1f));
			case "easeoutexpo": return 1f - Mathf.Pow(2f, -10f * t);
			case "easeoutelastic":
				if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
				return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - 0.075f) * (2f * Mathf.PI) / 0.3f) + 1f;
			case "spring":
				t = Mathf.Clamp01(t);
				return (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
			case "easeoutbounce":
				if (t < 1f / 2.75f) return 7.5625f * t * t;
				if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
				if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
				t -= 2.625f / 2.75f;
				return 7.5625f * t * t + 0.984375f;
			default: return float.NaN;
		}
	}
}
