// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour):
// names, parents and children, Find, GetComponent(s), AddComponent, Destroy, Instantiate, DontDestroyOnLoad, active.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideAndDontSave = 61 }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

	public class Object
	{
		private string objectName = string.Empty;
		internal bool destroyed;
		private static int nextId = 1;
		private readonly int id = nextId++;
		public HideFlags hideFlags;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public int GetInstanceID() { return id; }

		private static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ob ? this == ob : (o == null && IsNull(this)); }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Loop.ScheduleDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Loop.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		public static Object Instantiate(Object original) { return Instantiate(original, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Instantiate(original, (Transform t) => { t.position = position; t.rotation = rotation; });
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Instantiate((Object)original, position, rotation);
		}
		private static Object Instantiate(Object original, Action<Transform> place)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return (Object)original.MemberwiseClone();
			var map = new Dictionary<Object, Object>();
			GameObject copy = source.CloneInto(null, map);
			foreach (var pair in map) if (pair.Value is Component c) c.RemapFrom((Component)pair.Key, map);
			copy.name = source.name + "(Clone)";
			place?.Invoke(copy.transform);
			copy.EnterScene();
			return map[original];
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (var o in FindObjectsOfType(type)) return o;
			return null;
		}
		public static Object[] FindObjectsOfType(Type type)
		{
			var list = new List<Object>();
			// Inactive GameObjects and their components are included here. Unity's
			// FindObjectsOfType skips objects that are not active.
			foreach (GameObject go in Loop.AllObjects())
			{
				if (type.IsInstanceOfType(go)) list.Add(go);
				foreach (Component c in go.components) if (type.IsInstanceOfType(c)) list.Add(c);
			}
			return list.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool inScene;
		internal bool keep;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		public GameObject(string name, params Type[] types) : this(name, true)
		{
			foreach (Type t in types) AddComponent(t);
		}
		internal GameObject(string name, bool inSceneNow)
		{
			this.name = name;
			AddComponentInternal(new Transform());
			if (inSceneNow) { inScene = true; Loop.AddRoot(this); }
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy
		{
			get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			activeSelfValue = value;
			if (value && inScene) Loop.WakeUp(this);
		}
		public void SetActiveRecursively(bool value)
		{
			foreach (Transform child in transform.ChildList()) child.gameObject.SetActiveRecursively(value);
			SetActive(value);
		}
		public bool CompareTag(string t) { return tag == t; }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (c.GetType().Name == type && !c.destroyed) return c;
			return null;
		}
		public Component[] GetComponents(Type type)
		{
			return components.FindAll(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray();
		}
		public T[] GetComponents<T>() where T : class { return Array.ConvertAll(GetComponents(typeof(T)), c => c as T); }
		public Component GetComponentInChildren(Type type)
		{
			Component[] all = GetComponentsInChildren(type);
			return all.Length > 0 ? all[0] : null;
		}
		public T GetComponentInChildren<T>() where T : class { return GetComponentInChildren(typeof(T)) as T; }
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			var list = new List<Component>();
			if (includeInactive || activeInHierarchy) list.AddRange(GetComponents(type));
			foreach (Transform child in transform.ChildList())
				list.AddRange(child.gameObject.GetComponentsInChildren(type, includeInactive));
			return list.ToArray();
		}
		public T[] GetComponentsInChildren<T>() where T : class { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class
		{
			return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => c as T);
		}

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			AddComponentInternal(c);
			if (inScene && activeInHierarchy) Loop.WakeUp(this);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string type) { return AddComponent(Loop.FindType(type)); }
		internal void AddComponentInternal(Component c)
		{
			c.owner = this;
			components.Add(c);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Loop.Deliver(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object value) { BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Broadcast(methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
		private bool Broadcast(string methodName, object value)
		{
			if (!activeInHierarchy) return false;
			bool found = Loop.Deliver(this, methodName, value);
			foreach (Transform child in transform.ChildList()) found |= child.gameObject.Broadcast(methodName, value);
			return found;
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split('/');
				foreach (GameObject root in Loop.Roots())
				{
					if (root.name != parts[0] || !root.activeInHierarchy) continue;
					Transform t = parts.Length == 1 ? root.transform : root.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			foreach (GameObject go in Loop.AllObjects()) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		/// <summary>
		/// A tag that was never defined gives an empty array in this stub. Unity throws a
		/// UnityException for an undefined tag.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var list = new List<GameObject>();
			foreach (GameObject go in Loop.AllObjects()) if (go.tag == tag && go.activeInHierarchy) list.Add(go);
			return list.ToArray();
		}
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			// Every primitive gets a plain Renderer and a BoxCollider in this stub. Unity adds a
			// MeshFilter, a MeshRenderer and a collider that matches the shape, such as a
			// SphereCollider, CapsuleCollider or MeshCollider.
			var go = new GameObject(type.ToString());
			go.AddComponent<Renderer>();
			go.AddComponent<BoxCollider>();
			return go;
		}

		// A prefab read by Resources.Load lives outside the scene until it is instantiated.
		internal static GameObject CreateOutsideScene(string name) { return new GameObject(name, false); }

		internal GameObject CloneInto(Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(name, false);
			copy.activeSelfValue = activeSelfValue;
			copy.tag = tag;
			copy.layer = layer;
			map[this] = copy;
			copy.components.Clear();
			foreach (Component c in components)
			{
				if (c.destroyed) continue;
				Component cc = c.CloneShell();
				copy.AddComponentInternal(cc);
				map[c] = cc;
			}
			var tr = copy.transform;
			tr.CopyPose(transform);
			if (parent != null) tr.AttachTo(parent);
			foreach (Transform child in transform.ChildList()) child.gameObject.CloneInto(tr, map);
			return copy;
		}

		internal void EnterScene()
		{
			if (transform.parent == null) Loop.AddRoot(this);
			MarkInScene();
			if (activeInHierarchy) Loop.WakeUp(this);
		}
		private void MarkInScene()
		{
			inScene = true;
			foreach (Transform child in transform.ChildList()) child.gameObject.MarkInScene();
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public Renderer renderer { get { return owner.renderer; } }
		public Collider collider { get { return owner.collider; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public AudioSource audio { get { return owner.audio; } }
		public Camera camera { get { return owner.camera; } }
		public GUIText guiText { get { return owner.guiText; } }
		public GUITexture guiTexture { get { return owner.guiTexture; } }
		public ParticleEmitter particleEmitter { get { return owner.particleEmitter; } }

		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
		public Component GetComponent(string type) { return owner.GetComponent(type); }
		public Component[] GetComponents(Type type) { return owner.GetComponents(type); }
		public T[] GetComponents<T>() where T : class { return owner.GetComponents<T>(); }
		public Component GetComponentInChildren(Type type) { return owner.GetComponentInChildren(type); }
		public T GetComponentInChildren<T>() where T : class { return owner.GetComponentInChildren<T>(); }
		public Component[] GetComponentsInChildren(Type type) { return owner.GetComponentsInChildren(type); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return owner.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>() where T : class { return owner.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class { return owner.GetComponentsInChildren<T>(includeInactive); }
		public bool CompareTag(string t) { return owner.tag == t; }

		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { owner.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object value) { owner.BroadcastMessage(methodName, value); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { owner.BroadcastMessage(methodName, value, options); }

		// Instantiate: a new instance (constructor defaults), then the serialized (public) fields copied, as Unity does.
		internal virtual Component CloneShell()
		{
			var copy = (Component)Activator.CreateInstance(GetType(), true);
			for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f)) f.SetValue(copy, Copy(f.GetValue(this)));
			return copy;
		}
		private static object Copy(object v)
		{
			if (v is Array a) return a.Clone();
			if (v is System.Collections.IList l && v.GetType().IsGenericType) return Activator.CreateInstance(v.GetType(), l);
			return v;
		}
		internal static bool Serialized(FieldInfo f)
		{
			if (f.IsNotSerialized || f.IsInitOnly) return false;
			if (f.DeclaringType.Namespace == "UnityEngine") return true;
			return (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && SerializedType(f.FieldType);
		}
		// What Unity's serializer keeps: plain values, engine structs, object references, and arrays or lists of them.
		private static bool SerializedType(Type t)
		{
			if (t.IsArray) return SerializedType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializedType(t.GetGenericArguments()[0]);
			// Custom classes and structs marked [Serializable] are not kept here, so Instantiate
			// leaves such fields at their constructor defaults, while Unity's serializer copies
			// them. Arrays and lists are copied as new containers that hold the same elements.
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsValueType && t.Namespace == "UnityEngine");
		}
		// References to objects inside the copied hierarchy point at their copies.
		internal void RemapFrom(Component source, Dictionary<Object, Object> map)
		{
			for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!Serialized(f)) continue;
					object v = f.GetValue(this);
					// Only single Object fields and Object arrays are pointed at the copies.
					// References held in a List<T> still point at the originals, whereas Unity's
					// Instantiate remaps them too.
					if (v is Object o && map.TryGetValue(o, out Object m)) f.SetValue(this, m);
					else if (v is Object[] arr)
						for (int i = 0; i < arr.Length; i++)
							if (arr[i] != null && map.TryGetValue(arr[i], out Object mi)) arr[i] = mi;
				}
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
	/// <summary>
	/// The constructor ignores its type, and AddComponent here never adds the required component,
	/// as Unity does.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }

	public class Behaviour : Component
	{
		private bool enabledValue = true;
		/// <summary>
		/// Setting enabled only stores the flag in this stub. Unity also sends OnEnable or
		/// OnDisable when the change takes effect on an active object.
		/// </summary>
		public bool enabled { get { return enabledValue; } set { enabledValue = value; } }
		public bool isActiveAndEnabled { get { return enabledValue && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool started;
		public bool useGUILayout = true;

		public Coroutine StartCoroutine(IEnumerator routine) { return Loop.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			object r = Loop.Call(this, methodName, value, true);
			return r is IEnumerator e ? Loop.StartCoroutine(this, e, methodName) : null;
		}
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
		public void StopCoroutine(string methodName) { Loop.StopCoroutines(this, methodName); }
		public void StopCoroutine(IEnumerator routine) { Loop.StopCoroutine(this, routine); }
		public void StopAllCoroutines() { Loop.StopCoroutines(this, null); }

		public void Invoke(string methodName, float time) { Loop.Invoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Loop.Invoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Loop.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Loop.CancelInvoke(this, methodName); }
		public bool IsInvoking(string methodName) { return Loop.IsInvoking(this, methodName); }
		public bool IsInvoking() { return Loop.IsInvoking(this, null); }

		public static void print(object message) { Debug.Log(message); }
	}
}
