// Stand-in for the Unity engine (not Unity's code): the built-in components. Drawing and sound output are plain; Engine moves the bodies and reports contacts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class RequireComponent : Attribute
	{
		internal Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class Texture : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Material(Material source)
		{
			name = source.name; color = source.color; mainTexture = source.mainTexture;
			colors = new Dictionary<string, Color>(source.colors);
		}
		public Material(string name) { this.name = name; }
		public Color GetColor(string property) { return property == "_Color" ? color : colors.TryGetValue(property, out Color c) ? c : Color.black; }
		public void SetColor(string property, Color c) { if (property == "_Color") color = c; else colors[property] = c; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material own;
		public Material sharedMaterial;
		// The renderer's own copy, made on first use (also of a material assigned to it, which other renderers may share).
		public Material material
		{
			get { if (own == null && sharedMaterial != null) own = sharedMaterial = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" }; return own; }
			set { sharedMaterial = value; own = null; }
		}
		internal void ForgetCopies() { own = null; }
		/// <summary>
		/// A box the size of the object's world scale around its position, unturned and not fitted
		/// to any mesh; Unity's bounds enclose the rendered mesh in world space.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}
	public class MeshRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public float depth, fieldOfView = 60;
		float? aspectSet;
		public float aspect { get { return aspectSet ?? (float)Screen.width / Screen.height; } set { aspectSet = value; } }
		// The enabled, live camera tagged MainCamera.
		public static Camera mainCamera
		{
			get { return Engine.Live().Where(g => g.tag == "MainCamera").Select(g => g.camera).FirstOrDefault(c => c != null && c.enabled); }
		}
		float Tan { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((l.x / (l.z * Tan * aspect) + 1) / 2 * Screen.width, (l.y / (l.z * Tan) + 1) / 2 * Screen.height, l.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Vector3 l = new Vector3((s.x / Screen.width * 2 - 1) * s.z * Tan * aspect, (s.y / Screen.height * 2 - 1) * s.z * Tan, s.z);
			return transform.position + transform.rotation * l;
		}
	}

	public class Light : Behaviour { public float intensity = 1; public Color color = Color.white; }
	public class Animation : Behaviour { }
	public class ParticleEmitter : Component { public bool emit = true; public bool enabled = true; }

	public class TextMesh : Component { public string text = ""; public float characterSize = 1; }

	public class AudioClip : Object { public float length = 1; }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		float until = -1;
		/// <summary>
		/// No sound plays: Play only sets how long isPlaying stays true (the clip's length, endless
		/// when looping, none without a clip), while Unity plays the clip.
		/// </summary>
		public void Play() { until = clip == null ? Time.time : loop ? float.MaxValue : Time.time + clip.length; }
		public void Stop() { until = -1; }
		public bool isPlaying { get { return Time.time < until; } }
	}

	public static class AudioListener { public static float volume = 1; }

	public static class RenderSettings { public static Material skybox; public static float haloStrength; }

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
	}
	public class BoxCollider : Collider { }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32,
		FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public RigidbodyConstraints constraints;
		public bool freezeRotation;
		// ForceMode.Force on a mass of 1: the force over one physics step.
		public void AddForce(Vector3 f) { velocity += f * Engine.FrameTime; }
	}

	public struct ContactPoint { public Vector3 point, normal; }
	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts = new ContactPoint[0];
		public Transform transform { get { return gameObject.transform; } }
		public Collider collider { get { return gameObject.collider; } }
	}
	public struct RaycastHit { public Transform transform; }

	public static class Physics
	{
		public static void IgnoreCollision(Collider a, Collider b) { Engine.ignored.Add((a, b)); }
		// Not simulated: a line meets nothing.
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit) { hit = new RaycastHit(); return false; }
	}

	public class GUIStyle
	{
		/// <summary>
		/// The name is ignored and a blank style made; Unity looks the named style up in the
		/// current GUI skin.
		/// </summary>
		public static implicit operator GUIStyle(string name) { return new GUIStyle(); }
	}

	public static class GUI
	{
		// True when a tap ends inside the rect this frame (GUI rects have their origin at the top left).
		public static bool Button(Rect r, string text) { return Input.GetMouseButtonUp(0) && r.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)); }
		public static bool Button(Rect r, string text, GUIStyle style) { return Button(r, text); }
		/// <summary>
		/// Labels and boxes draw nothing here; Unity draws them.
		/// </summary>
		public static void Label(Rect r, string text, GUIStyle style) { }
		public static void Box(Rect r, string text) { }
	}
}
