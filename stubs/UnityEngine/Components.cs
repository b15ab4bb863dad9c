// Stand-in for Unity's built-in components and assets: renderers, GUI elements, camera, colliders, rigidbody, audio,
// textures and text assets. Nothing is drawn or heard; they hold the state the game sets and reads.
using System;

namespace UnityEngine
{
	public enum TextAlignment { Left, Center, Right }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32,
		FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Texture : Object
	{
		public int width = 64, height = 64;
		public Texture() { name = string.Empty; }
	}
	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
	public class Sprite : Object { }
	public class Font : Object { }
	public class Shader : Object
	{
		/// <summary>
		/// Returns a new shader for any name, unlike Unity, which returns null when no such shader
		/// exists.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}
	public class AudioClip : Object
	{
		/// <summary>
		/// Every clip lasts 1 second here, unlike Unity, where length is the clip's real duration.
		/// </summary>
		public float length = 1f;
	}
	public class TextAsset : Object
	{
		private readonly string content;
		public TextAsset(string text) { content = text; }
		public string text { get { return content; } }
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(content); } }
	}

	public class Material : Object
	{
		private readonly System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();
		public Shader shader;
		public Material() { color = Color.white; }
		public Material(Material source) { color = source.color; mainTexture = source.mainTexture; shader = source.shader; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
		public void SetColor(string property, Color c) { properties[property] = c; }
		public Color GetColor(string property) { return properties.TryGetValue(property, out object v) ? (Color)v : Color.white; }
		public void SetTexture(string property, Texture t) { properties[property] = t; }
		public Texture GetTexture(string property) { return properties.TryGetValue(property, out object v) ? (Texture)v : null; }
		public void SetFloat(string property, float f) { properties[property] = f; }
		public void SetTextureOffset(string property, Vector2 offset) { if (property == "_MainTex") mainTextureOffset = offset; else properties[property + "_ST"] = offset; }
		public float GetFloat(string property) { return properties.TryGetValue(property, out object v) ? (float)v : 0f; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		private Material[] mats = { new Material() };
		public Material material { get { return mats[0]; } set { mats[0] = value; } }
		/// <summary>
		/// material and sharedMaterial give the same object here, unlike Unity, where reading
		/// material makes a per-renderer copy.
		/// </summary>
		public Material sharedMaterial { get { return mats[0]; } set { mats[0] = value; } }
		public Material[] materials { get { return mats; } set { mats = value; } }
		public Material[] sharedMaterials { get { return mats; } set { mats = value; } }
		internal bool seen;
		public bool isVisible { get { return seen; } }
		public int sortingOrder;
		/// <summary>
		/// A box from the transform's position and scale, unlike Unity, which bounds the drawn
		/// mesh.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
		internal override Component CloneShell()
		{
			var r = (Renderer)base.CloneShell();
			r.mats = Array.ConvertAll(mats, m => new Material(m));
			return r;
		}
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
	public struct Particle
	{
		public Vector3 position, velocity;
		public float size, energy;
		public Color color;
	}
	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public bool enabled = true;
		public float minEmission, maxEmission, minSize, maxSize;
		public Vector3 localVelocity, worldVelocity;
		public Particle[] particles = new Particle[0];
		/// <summary>
		/// Emit and ClearParticles do nothing here, unlike Unity's emitter, which adds or clears
		/// particles.
		/// </summary>
		public void Emit() { }
		public void ClearParticles() { }
	}
	public class ParticleSystem : Component
	{
		public void Play() { }
		public void Stop() { }
	}

	public class GUIElement : Behaviour
	{
		internal virtual Rect ScreenRect() { return new Rect(0, 0, 0, 0); }
		public Rect GetScreenRect() { return ScreenRect(); }
		public bool HitTest(Vector3 screenPosition) { return enabled && gameObject.activeInHierarchy && ScreenRect().Contains(screenPosition); }
		public bool HitTest(Vector3 screenPosition, Camera camera) { return HitTest(screenPosition); }
	}
	/// <summary>A screen-space image: its rectangle is the viewport position times the screen, the scale times the screen, plus pixelInset.</summary>
	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		internal override Rect ScreenRect()
		{
			Vector3 p = transform.position, s = transform.lossyScale;
			float w = Screen.width, h = Screen.height;
			return new Rect(p.x * w - s.x * w * 0.5f + pixelInset.x, p.y * h - s.y * h * 0.5f + pixelInset.y,
				s.x * w + pixelInset.width, s.y * h + pixelInset.height);
		}
	}
	public class GUIText : GUIElement
	{
		public string text = string.Empty;
		public Color color = Color.white;
		private Material mat = new Material();
		public Material material { get { return mat; } set { mat = value; } }
		public int fontSize;
		public Font font;
		public Vector2 pixelOffset;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public float lineSpacing = 1f;
		internal override Component CloneShell()
		{
			var t = (GUIText)base.CloneShell();
			t.mat = new Material(mat);
			return t;
		}
	}
	public class TextMesh : Component
	{
		public string text = string.Empty;
		public Color color = Color.white;
		public float characterSize = 1f;
		public int fontSize;
		public TextAnchor anchor;
		public TextAlignment alignment;
	}

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f, farClipPlane = 1000f;
		public float depth;
		public Rect rect = new Rect(0, 0, 1, 1);
		public void ResetAspect() { }
		public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
		public Color backgroundColor;
		/// <summary>
		/// Always the screen's ratio here, unlike Unity, where aspect can be set and follows the
		/// viewport rect.
		/// </summary>
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Loop.AllObjects())
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
				return null;
			}
		}
		private float HalfHeight(float distance) { return orthographic ? orthographicSize : distance * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float hh = HalfHeight(p.z), hw = hh * aspect;
			float vx = (p.x / Screen.width - 0.5f) * 2f, vy = (p.y / Screen.height - 0.5f) * 2f;
			return transform.position + transform.right * (vx * hw) + transform.up * (vy * hh) + transform.forward * p.z;
		}
		public Vector3 ViewportToWorldPoint(Vector3 p) { return ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z)); }
		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			float hh = HalfHeight(local.z), hw = hh * aspect;
			if (hh == 0) hh = hw = 1e-6f;
			return new Vector3((local.x / hw * 0.5f + 0.5f) * Screen.width, (local.y / hh * 0.5f + 0.5f) * Screen.height, local.z);
		}
		public Vector3 WorldToViewportPoint(Vector3 world)
		{
			Vector3 s = WorldToScreenPoint(world);
			return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
		}
		// Whether any part of the box is in front of the camera and inside its view.
		internal bool Sees(Bounds b)
		{
			Quaternion toCamera = Quaternion.Inverse(transform.rotation);
			Vector3 local = toCamera * (b.center - transform.position);
			float reach = b.extents.magnitude, hh = HalfHeight(Math.Max(local.z, nearClipPlane)), hw = hh * aspect;
			return local.z + reach > nearClipPlane && Math.Abs(local.x) - reach <= hw && Math.Abs(local.y) - reach <= hh;
		}
		public Ray ScreenPointToRay(Vector3 p)
		{
			if (orthographic) return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), transform.forward);
			Vector3 far = ScreenToWorldPoint(new Vector3(p.x, p.y, 1f));
			return new Ray(transform.position, far - transform.position);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(s.x * size.x), Math.Abs(s.y * size.y), Math.Abs(s.z * size.z)));
			}
		}
		public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			// Every collider is tested as its axis-aligned box here, so SphereCollider's radius is
			// unused, unlike Unity, which tests the real shape.
			if (!enabled || !gameObject.activeInHierarchy || !bounds.IntersectRay(ray, out float d) || d > maxDistance) return false;
			hit.distance = d;
			hit.point = ray.GetPoint(d);
			hit.collider = this;
			// The normal is the reversed ray direction, unlike Unity, where it is the surface
			// normal at the hit.
			hit.normal = -ray.direction;
			return true;
		}
	}
	public class BoxCollider : Collider { }
	public class SphereCollider : Collider { public float radius = 0.5f; }
	public class MeshCollider : Collider { }
	public class CapsuleCollider : Collider { }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool isKinematic;
		public bool useGravity = true;
		public float mass = 1f, drag, angularDrag = 0.05f;
		public RigidbodyConstraints constraints;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		// Forces change the velocity as the physics engine would at the next step.
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			switch (mode)
			{
				case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }
		public void AddRelativeForce(Vector3 force) { AddForce(transform.TransformDirection(force)); }
		public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.TransformDirection(force), mode); }
		public void AddRelativeTorque(Vector3 torque) { AddTorque(transform.TransformDirection(torque)); }
		public void AddRelativeTorque(Vector3 torque, ForceMode mode) { AddTorque(transform.TransformDirection(torque), mode); }
		public Vector3 GetPointVelocity(Vector3 worldPoint) { return velocity + Vector3.Cross(angularVelocity, worldPoint - transform.position); }
		public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }
		/// <summary>
		/// Torque is divided by mass here, unlike Unity, which uses the inertia tensor;
		/// Acceleration and VelocityChange act like Force.
		/// </summary>
		public void AddTorque(Vector3 torque, ForceMode mode) { if (!isKinematic) angularVelocity += mode == ForceMode.Impulse ? torque / mass : torque / mass * Time.fixedDeltaTime; }
		public void AddTorque(float x, float y, float z) { AddTorque(new Vector3(x, y, z)); }
		public void MovePosition(Vector3 p) { transform.position = p; }
		public void Sleep() { velocity = angularVelocity = Vector3.zero; }
		// The physics engine's step (collisions are the host's part): gravity and a ConstantForce change the velocity, drag slows it,
		// frozen axes stay still, and the body moves and turns by its velocities.
		internal void Step(float dt)
		{
			if (isKinematic || !gameObject.activeInHierarchy) return;
			ConstantForce cf = GetComponent<ConstantForce>();
			Vector3 force = cf != null && cf.enabled ? cf.force + transform.TransformDirection(cf.relativeForce) : Vector3.zero;
			velocity = (velocity + ((useGravity ? Physics.gravity : Vector3.zero) + force / mass) * dt) * Mathf.Clamp01(1f - drag * dt);
			angularVelocity *= Mathf.Clamp01(1f - angularDrag * dt);
			for (int i = 0; i < 3; i++)
			{
				if (((int)constraints & (2 << i)) != 0) velocity[i] = 0f;
				if (((int)constraints & (16 << i)) != 0) angularVelocity[i] = 0f;
			}
			transform.position += velocity * dt;
			transform.rotation = Quaternion.Euler(angularVelocity * (Mathf.Rad2Deg * dt)) * transform.rotation;
		}
	}

	/// <summary>A constant push on the rigidbody, applied at each physics step.</summary>
	public class ConstantForce : Behaviour
	{
		public Vector3 force, relativeForce, torque, relativeTorque;
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
		public Collider thisCollider, otherCollider;
	}
	/// <summary>What the host hands to OnCollisionEnter/Stay/Exit, as the physics engine would.</summary>
	public class Collision
	{
		public Collider collider;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts = new ContactPoint[0];
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.GetComponent<Rigidbody>() : null; } }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, spatialBlend;
		public bool loop, mute, playOnAwake = true;
		private bool playing;
		public bool isPlaying { get { return playing; } }
		public float time;
		/// <summary>
		/// isPlaying stays true until Stop or Pause here, unlike Unity, where it turns false when a
		/// non-looping clip ends.
		/// </summary>
		public void Play() { playing = clip != null; }
		public void Play(ulong delay) { Play(); }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
		/// <summary>
		/// Only records the clip and ignores volumeScale, where Unity plays the clip over the
		/// source.
		/// </summary>
		public void PlayOneShot(AudioClip c) { lastOneShot = c; }
		public void PlayOneShot(AudioClip c, float volumeScale) { lastOneShot = c; }
		/// <summary>The clip last played with PlayOneShot, for the host to read.</summary>
		public AudioClip lastOneShot;
	}
	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}
	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
	}
	public class Animation : Behaviour
	{
		public bool Play() { return true; }
		public bool Play(string name) { return true; }
		public void Stop() { }
		/// <summary>
		/// Always false here, unlike Unity, where it reports a playing clip; Play also returns true
		/// without playing.
		/// </summary>
		public bool isPlaying { get { return false; } }
	}
}
