// Stand-in for Unity's player services: Time, Input, Screen, Application, PlayerPrefs, Debug, WWW, Physics,
// Handheld (movies) and Social (Game Center). Input and the screen are set by the host; devices only record what was asked.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		private static float scaledTime, realTime, delta;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static int frameCount;
		public static float time { get { return scaledTime; } }
		public static float deltaTime { get { return delta; } }
		public static float realtimeSinceStartup { get { return realTime; } }
		/// <summary>
		/// Unlike Unity, which counts this from the last level load, this stub returns the same
		/// scaled time as time, which goes back to zero only in Reset.
		/// </summary>
		public static float timeSinceLevelLoad { get { return scaledTime; } }
		internal static void Advance(float step)
		{
			delta = step * timeScale;
			scaledTime += delta;
			realTime += step;
			// Unlike Unity, where fixedDeltaTime keeps whatever value the game sets, this stub
			// overwrites it each frame with the unscaled step. A value the game sets lasts only
			// until the next Advance.
			fixedDeltaTime = step;
			frameCount++;
		}
		internal static void Reset() { scaledTime = realTime = delta = 0f; timeScale = 1f; frameCount = 0; }
	}

	public enum KeyCode { None = 0, Escape = 27, Space = 32, Return = 13, Menu = 319 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		/// <summary>The touches of this frame, set by the host.</summary>
		public static readonly List<Touch> touches = new List<Touch>();
		private static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
		private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		private static readonly HashSet<string> buttonsDown = new HashSet<string>();
		public static bool multiTouchEnabled = true;

		/// <summary>The host presses or releases a mouse button; Down/Up hold for the next frame.</summary>
		public static void SetMouseButton(int button, bool pressed)
		{
			if (pressed && !held[button]) down[button] = true;
			if (!pressed && held[button]) up[button] = true;
			held[button] = pressed;
		}
		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		public static void PressButton(string name) { buttonsDown.Add(name); }
		public static bool GetMouseButton(int button) { return held[button]; }
		public static bool GetMouseButtonDown(int button) { return down[button]; }
		public static bool GetMouseButtonUp(int button) { return up[button]; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		/// <summary>
		/// Unlike Unity, where GetKey stays true for every frame a key is held, this stub answers
		/// the same as GetKeyDown. It is true only in the frame PressKey was called, until EndFrame
		/// clears it.
		/// </summary>
		public static bool GetKey(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetButtonDown(string name) { return buttonsDown.Contains(name); }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		internal static void EndFrame()
		{
			Array.Clear(down, 0, 3); Array.Clear(up, 0, 3);
			keysDown.Clear(); buttonsDown.Clear();
		}
		internal static void Reset()
		{
			EndFrame(); Array.Clear(held, 0, 3); touches.Clear();
			mousePosition = acceleration = Vector3.zero;
		}
	}

	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }
	public static class Screen
	{
		public static int width = 1024, height = 768;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
		public static float dpi = 160f;
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage { English, French, German, Spanish, Italian, Portuguese, Japanese, Chinese, Korean, Russian, Unknown }
	public enum RuntimePlatform { WindowsPlayer, OSXPlayer, IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		public static string loadedLevelName = string.Empty;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int targetFrameRate = -1;
		public static bool isPlaying = true;
		/// <summary>What the game asked the device to open, and whether it asked to quit.</summary>
		public static readonly List<string> openedURLs = new List<string>();
		public static bool quitRequested;

		public static void LoadLevel(string name) { Loop.pendingLevel = name; }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			Loop.pendingLevel = name;
			return Loop.pendingLoad = new AsyncOperation();
		}
		public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("OpenURL " + url); }
		public static void Quit() { quitRequested = true; PlayerPrefs.Save(); }
		internal static void Reset() { loadedLevelName = string.Empty; openedURLs.Clear(); quitRequested = false; internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; systemLanguage = SystemLanguage.English; }
	}

	/// <summary>A key/value store kept in memory; Save() (and quit) writes it to the file named by PlayerPrefs.path, if any.</summary>
	public static class PlayerPrefs
	{
		/// <summary>The file the values are kept in: the PLAYERPREFS_FILE environment setting, or none.</summary>
		public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
		private static Dictionary<string, object> values;

		private static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (!string.IsNullOrEmpty(path) && File.Exists(path))
					foreach (string line in File.ReadAllLines(path))
					{
						string[] p = line.Split('\t');
						if (p.Length < 3) continue;
						string v = Uri.UnescapeDataString(p[2]), k = Uri.UnescapeDataString(p[1]);
						values[k] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : p[0] == "f" ? (object)float.Parse(v, CultureInfo.InvariantCulture) : v;
					}
				return values;
			}
		}
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? string.Empty; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }
		public static void Save()
		{
			if (string.IsNullOrEmpty(path)) return;
			var sb = new StringBuilder();
			foreach (var kv in Values)
			{
				string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				sb.Append(t).Append('\t').Append(Uri.EscapeDataString(kv.Key)).Append('\t')
					.Append(Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))).Append('\n');
			}
			File.WriteAllText(path, sb.ToString());
		}
		/// <summary>Forgets the values in memory so that the next read loads the file again (a new start of the player).</summary>
		public static void Reload() { values = null; }
	}

	public static class Debug
	{
		/// <summary>Everything logged, in order, for the host to read; echo also writes it to the console.</summary>
		public static readonly List<string> messages = new List<string>();
		public static bool echo;
		private static void Write(string s)
		{
			messages.Add(s);
			if (echo) Console.WriteLine(s);
		}
		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Write("Warning: " + message); }
		public static void LogError(object message) { Write("Error: " + message); }
		public static void LogException(Exception e) { Write(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
	}

	/// <summary>No network here: the game's clock server answers the current date and time (WWW.clock); any other address errors, as offline.</summary>
	public class WWW : YieldInstruction
	{
		public static Func<DateTime> clock = () => DateTime.Now;
		private readonly string address;
		private bool fetched;
		private string body = string.Empty, failure;
		public WWW(string url) { address = url; }
		public WWW(string url, WWWForm form) { address = url; }
		public string url { get { return address; } }
		internal void Fetch()
		{
			if (fetched) return;
			fetched = true;
			if (Application.internetReachability == NetworkReachability.NotReachable) failure = "Could not resolve host";
			else if (address.EndsWith("/clock.php")) body = clock().ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
			else failure = "Could not resolve host: " + new Uri(address).Host;
		}
		/// <summary>
		/// Unlike Unity, where a request finishes over later frames, this stub answers at once on
		/// the first read. isDone is always true and progress is always 1.
		/// </summary>
		public bool isDone { get { Fetch(); return true; } }
		public float progress { get { return 1f; } }
		public string error { get { Fetch(); return failure; } }
		public string text { get { Fetch(); return body; } }
		public byte[] bytes { get { return Encoding.UTF8.GetBytes(text); } }
		public string data { get { return text; } }
		/// <summary>
		/// Unlike Unity, which decodes the downloaded image, this stub returns a new blank texture
		/// on each read.
		/// </summary>
		public Texture2D texture { get { return new Texture2D(); } }
	}
	public class WWWForm
	{
		public readonly Dictionary<string, string> fields = new Dictionary<string, string>();
		public void AddField(string name, string value) { fields[name] = value; }
		public void AddField(string name, int value) { fields[name] = value.ToString(CultureInfo.InvariantCulture); }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, Mathf.Infinity); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			bool any = false;
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
				if (((Collider)o).Raycast(ray, out RaycastHit h, maxDistance) && (!any || h.distance < hit.distance)) { hit = h; any = true; }
			return any;
		}
		/// <summary>
		/// The layer mask is ignored here, unlike Unity, which tests only colliders on layers in
		/// the mask; every collider in the scene is tried.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) { return Raycast(ray, out hit, maxDistance); }
		public static bool Raycast(Ray ray, float maxDistance) { return Raycast(ray, out RaycastHit hit, maxDistance); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) { return Raycast(new Ray(origin, direction), out hit, maxDistance); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { return Raycast(new Ray(origin, direction), out hit, Mathf.Infinity); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) { return Raycast(new Ray(origin, direction), maxDistance); }
	}

	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
	public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }
	/// <summary>The device's movie player: records the movie asked for and returns at once.</summary>
	public static class Handheld
	{
		public static string lastMovie;
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			lastMovie = path;
			Debug.Log("PlayFullScreenMovie " + path);
			return true;
		}
		public static bool PlayFullScreenMovie(string path) { return PlayFullScreenMovie(path, Color.black, FullScreenMovieControlMode.Full); }
	}

	/// <summary>Game Center, a sign-in service that is not rebuilt: the local user is never signed in.</summary>
	public static class Social
	{
		public sealed class LocalUser
		{
			public bool authenticated { get { return false; } }
			public string userName { get { return string.Empty; } }
			public void Authenticate(Action<bool> callback) { callback?.Invoke(false); }
		}
		public static readonly LocalUser localUser = new LocalUser();
		public static void ShowAchievementsUI() { Debug.Log("Social: not signed in"); }
		public static void ShowLeaderboardUI() { Debug.Log("Social: not signed in"); }
		public static void ReportProgress(string id, double progress, Action<bool> callback) { callback?.Invoke(false); }
		public static void ReportScore(long score, string board, Action<bool> callback) { callback?.Invoke(false); }
	}

	/// <summary>The device keyboard: opens, and holds the text the host types.</summary>
	public class TouchScreenKeyboard
	{
		public static TouchScreenKeyboard last;
		public string text;
		public bool active = true, done;
		public static TouchScreenKeyboard Open(string text) { return last = new TouchScreenKeyboard { text = text }; }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type) { return Open(text); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection) { return Open(text); }
	}
	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }
}
