// Stand-in for the Unity player loop: the scene's objects, Awake/Start/Update/FixedUpdate/LateUpdate/OnGUI each frame,
// OnBecameVisible/OnBecameInvisible as renderers enter and leave the main camera's view,
// messages by name, coroutines, Invoke, deferred Destroy and level loading. Time is simulated: a frame is Loop.step seconds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string method;
		internal IEnumerator routine;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float resumeAt;
		internal bool done;
	}
	public class AsyncOperation : YieldInstruction
	{
		internal bool finished;
		public bool isDone { get { return finished; } }
		/// <summary>
		/// Only 0 or 1 here, unlike Unity, where progress rises as the level loads.
		/// </summary>
		public float progress { get { return finished ? 1f : 0f; } }
		public bool allowSceneActivation = true;
	}

	public static class Loop
	{
		/// <summary>
		/// Each frame lasts exactly this many simulated seconds, unlike Unity, where frame time
		/// follows the real clock.
		/// </summary>
		public static float step = 0.02f;
		private static readonly List<GameObject> roots = new List<GameObject>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<Invocation> invokes = new List<Invocation>();
		private static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static string pendingLevel;
		internal static AsyncOperation pendingLoad;

		/// <summary>Called with the level's name after LoadLevel has cleared the scene: the host puts that scene's objects in place.</summary>
		public static Action<string> levelLoaded;

		private class Invocation { public MonoBehaviour owner; public string method; public float at, repeat; }

		internal static void AddRoot(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }
		internal static void RemoveRoot(GameObject go) { roots.Remove(go); }
		internal static List<GameObject> Roots() { return roots.FindAll(r => !r.destroyed); }
		internal static List<GameObject> AllObjects()
		{
			var all = new List<GameObject>();
			foreach (GameObject r in Roots()) Collect(r, all);
			return all;
		}
		private static void Collect(GameObject go, List<GameObject> all)
		{
			if (go.destroyed) return;
			all.Add(go);
			foreach (Transform c in go.transform.ChildList()) Collect(c.gameObject, all);
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name, false) ?? a.GetType("UnityEngine." + name, false);
				if (t != null) return t;
			}
			throw new ArgumentException("No component type named " + name);
		}

		/// <summary>Empties the scene, the timers and the time: a fresh player.</summary>
		public static void Reset()
		{
			foreach (GameObject r in Roots()) Destroyed(r);
			roots.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear();
			pendingLevel = null; pendingLoad = null; levelLoaded = null;
			Time.Reset();
			Input.Reset();
			Application.Reset();
			Handheld.lastMovie = null;
			Debug.messages.Clear();
		}

		// Awake (and OnEnable) for every component of an active object that has not had it yet.
		internal static void WakeUp(GameObject go)
		{
			if (!go.inScene || !go.activeInHierarchy || go.destroyed) return;
			foreach (Component c in new List<Component>(go.components))
			{
				if (c.awoken || c.destroyed) continue;
				c.awoken = true;
				if (c is MonoBehaviour mb)
				{
					Call(mb, "Awake", null, false);
					if (mb.enabled) Call(mb, "OnEnable", null, false);
				}
			}
			foreach (Transform child in go.transform.ChildList()) WakeUp(child.gameObject);
		}

		public static void Run(int frames) { for (int i = 0; i < frames; i++) Frame(); }
		public static void RunSeconds(float seconds) { float end = Time.realtimeSinceStartup + seconds; while (Time.realtimeSinceStartup < end) Frame(); }

		public static void Frame()
		{
			Time.Advance(step);
			var all = new List<Component>();
			foreach (GameObject go in AllObjects()) all.AddRange(go.components);
			List<MonoBehaviour> live = all.FindAll(c => c is MonoBehaviour mb && mb.awoken).ConvertAll(c => (MonoBehaviour)c);
			foreach (MonoBehaviour mb in live)
				if (!mb.started && Runs(mb))
				{
					mb.started = true;
					object r = Call(mb, "Start", null, false);
					if (r is IEnumerator e) StartCoroutine(mb, e, "Start");
				}
			if (Time.timeScale > 0f)
			{
				// FixedUpdate runs exactly once per frame here, unlike Unity, which runs it as
				// often as elapsed time requires, possibly not at all.
				foreach (MonoBehaviour mb in live) if (mb.started && Runs(mb)) Call(mb, "FixedUpdate", null, false);
				foreach (Component c in all) if (c is Rigidbody rb && !rb.destroyed) rb.Step(Time.fixedDeltaTime);
				Resume(c => c.wait is WaitForFixedUpdate);
			}
			foreach (MonoBehaviour mb in live) if (mb.started && Runs(mb)) Call(mb, "Update", null, false);
			RunInvokes();
			Resume(Ready);
			foreach (MonoBehaviour mb in live) if (mb.started && Runs(mb)) Call(mb, "LateUpdate", null, false);
			Camera cam = Camera.main;
			foreach (Component c in all)
			{
				if (!(c is Renderer r) || r.destroyed) continue;
				// Only the main camera counts here; Unity fires these callbacks for any camera,
				// the editor's scene view included.
				bool seen = cam != null && r.enabled && r.gameObject.activeInHierarchy && cam.Sees(r.bounds);
				if (seen == r.seen) continue;
				r.seen = seen;
				Deliver(r.gameObject, seen ? "OnBecameVisible" : "OnBecameInvisible", null);
			}
			// Called once per frame here, unlike Unity, which calls OnGUI once per GUI event,
			// often several times a frame.
			foreach (MonoBehaviour mb in live) if (mb.started && Runs(mb)) Call(mb, "OnGUI", null, false);
			DestroyPending(); // objects destroyed during the frame are gone before its end, as in Unity
			Resume(c => c.wait is WaitForEndOfFrame);
			DestroyPending();
			LoadPending();
			Input.EndFrame();
		}

		private static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy && mb.gameObject.inScene; }
		// ---- messages ----
		private static MethodInfo Find(Type type, string name, object value)
		{
			string key = type.FullName + ":" + name + ":" + (value == null ? "" : value.GetType().FullName);
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			MethodInfo best = null;
			for (Type t = type; t != null && best == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) { best = m; break; }
					if (ps.Length == 0 && best == null) best = m;
					if (ps.Length == 1 && best == null && value == null) best = m;
				}
			methods[key] = best;
			return best;
		}

		/// <summary>Calls a message on one behaviour; an IEnumerator result is returned to the caller. Exceptions are logged.</summary>
		internal static object Call(MonoBehaviour mb, string name, object value, bool required)
		{
			MethodInfo m = Find(mb.GetType(), name, value);
			if (m == null)
			{
				if (required) Debug.LogError("Trying to call " + name + " on " + mb.name + ", which has no such method");
				return null;
			}
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}

		/// <summary>SendMessage: every behaviour of the object with the method gets it; IEnumerator methods run as coroutines.</summary>
		internal static bool Deliver(GameObject go, string name, object value)
		{
			if (!go.activeInHierarchy) return false;
			bool found = false;
			foreach (Component c in new List<Component>(go.components))
			{
				if (!(c is MonoBehaviour mb) || c.destroyed || Find(mb.GetType(), name, value) == null) continue;
				found = true;
				object r = Call(mb, name, value, false);
				if (r is IEnumerator e) StartCoroutine(mb, e, name);
			}
			return found;
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			var co = new Coroutine { owner = owner, method = method, routine = routine };
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}
		internal static void StopCoroutines(MonoBehaviour owner, string method)
		{
			foreach (Coroutine c in coroutines) if (c.owner == (object)owner && (method == null || c.method == method)) c.done = true;
		}
		internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine c in coroutines) if (c.owner == (object)owner && c.routine == routine) c.done = true;
		}
		private static void Step(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.done = true; return; }
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.wait = y;
				if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
				if (y is WWW www) www.Fetch();
				return;
			}
		}
		private static bool Ready(Coroutine c)
		{
			object w = c.wait;
			if (w is WaitForSeconds) return Time.time >= c.resumeAt;
			if (w is WaitForFixedUpdate || w is WaitForEndOfFrame) return false;
			if (w is Coroutine other) return other.done;
			if (w is AsyncOperation op) return op.isDone;
			if (w is WWW www) return www.isDone;
			return true;
		}
		private static void Resume(Predicate<Coroutine> ready)
		{
			foreach (Coroutine co in new List<Coroutine>(coroutines))
			{
				if (co.done) continue;
				MonoBehaviour o = co.owner;
				if (o.destroyed || !o.gameObject.activeInHierarchy) { co.done = true; continue; }
				if (ready(co)) Step(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---- Invoke ----
		internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + time, repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
		}
		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return invokes.Exists(i => i.owner == (object)owner && (method == null || i.method == method));
		}
		private static void RunInvokes()
		{
			foreach (Invocation i in new List<Invocation>(invokes))
			{
				if (Time.time < i.at || !invokes.Contains(i)) continue;
				if (i.repeat > 0f) i.at += i.repeat; else invokes.Remove(i);
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (i.owner.gameObject.activeInHierarchy) Call(i.owner, i.method, null, true);
			}
		}

		// ---- Destroy ----
		internal static void ScheduleDestroy(Object obj, float t) { pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		private static void DestroyPending()
		{
			foreach (var p in new List<KeyValuePair<Object, float>>(pendingDestroy))
				if (p.Value <= Time.time) { pendingDestroy.Remove(p); if (!p.Key.destroyed) DestroyNow(p.Key); }
		}
		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				go.transform.Detach();
				roots.Remove(go);
				Destroyed(go);
			}
			else if (obj is Component c)
			{
				// Destroying a Transform removes its whole GameObject here, unlike Unity, which
				// refuses and logs an error.
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				// No OnDisable comes before OnDestroy here, unlike Unity, which disables an
				// enabled behaviour as it is destroyed.
				if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy", null, false);
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}
		private static void Destroyed(GameObject go)
		{
			foreach (Transform child in go.transform.ChildList()) Destroyed(child.gameObject);
			foreach (Component c in go.components)
			{
				if (c is MonoBehaviour mb && mb.awoken && !c.destroyed) Call(mb, "OnDestroy", null, false);
				c.destroyed = true;
			}
			go.destroyed = true;
		}

		// ---- levels ----
		private static void LoadPending()
		{
			if (pendingLevel == null) return;
			string level = pendingLevel;
			AsyncOperation op = pendingLoad;
			pendingLevel = null; pendingLoad = null;
			foreach (GameObject r in Roots()) if (!r.keep) DestroyNow(r);
			Application.loadedLevelName = level;
			Debug.Log("Loaded level " + level);
			levelLoaded?.Invoke(level);
			if (op != null) op.finished = true;
		}
	}
}
