// Stands in for the engine's rendering, physics, animation and audio components: they keep what is set on them and draw, collide or play nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TextAlignment { Left = 0, Right = 2 }

	public partial class Material : Object
	{
		internal Material() { }
		public Texture mainTexture;
	}

	public partial class Texture : Object { }

	public partial class TextAsset : Object
	{
		byte[] data;
		public TextAsset(string text) { data = System.Text.Encoding.UTF8.GetBytes(text); }
		internal TextAsset(byte[] bytes) { data = bytes; }
		public string text
		{
			get
			{
				string s = System.Text.Encoding.UTF8.GetString(data);
				return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
			}
		}
		public override string ToString() => text;
	}

	public partial class Mesh : Object { }

	public partial class MeshFilter : Component
	{
		/// <summary>
		/// This has no setter and no backing value, so it always reads null here, unlike Unity,
		/// where sharedMesh can be read and written.
		/// </summary>
		public Mesh sharedMesh { get; }
	}

	public partial class Renderer : Component
	{
		Material[] _shared = new Material[0];
		// A renderer of the scene that no art fills holds one blank material.
		Material[] shared { get => _shared.Length == 0 && gameObject.placeholder ? (_shared = new[] { new Material() }) : _shared; set => _shared = value; }
		public bool enabled = true;
		public Material sharedMaterial { get => shared.Length > 0 ? shared[0] : null; set => shared = new[] { value }; }
		public Material material { set => sharedMaterial = value; }
		public bool castShadows = true, receiveShadows = true;
	}
	public partial class MeshRenderer : Renderer { }

	public partial class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[0];
		float startWidth = 1f, endWidth = 1f;
		public bool useWorldSpace = true;
		[Obsolete] public void SetVertexCount(int count) => Array.Resize(ref points, Math.Max(0, count));
		[Obsolete] public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetPosition(int index, Vector3 position) => points[index] = position;
	}

	public partial class Camera : Behaviour
	{
		// A perspective view over the whole screen.
		const float fieldOfView = 60f, nearClipPlane = 0.3f;
		/// <summary>
		/// Always the whole screen in this stub, whereas Unity scales it by the camera's normalized
		/// viewport rect.
		/// </summary>
		public Rect pixelRect => new Rect(0, 0, Screen.width, Screen.height);
		public int pixelWidth => (int)pixelRect.width;
		public int pixelHeight => (int)pixelRect.height;
		public float aspect => pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f;

		public static Camera main
		{
			get
			{
				return (Camera)Engine.SceneObjects(typeof(Camera)).FirstOrDefault(o => ((Camera)o).enabled && ((Camera)o).gameObject.tag == "MainCamera");
			}
		}

		// Half extents of the view at depth z in camera space.
		Vector2 Half(float z) => new Vector2(Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z * aspect, Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z);
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector2 h = Half(v.z);
			return transform.TransformPoint(new Vector3((v.x * 2f - 1f) * h.x, (v.y * 2f - 1f) * h.y, v.z));
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
		public Vector3 ScreenToViewportPoint(Vector3 s) { Rect r = pixelRect; return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z); }
		// From the camera through the point on the near plane.
		public Ray ViewportPointToRay(Vector3 v) => new Ray(transform.position, ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane)) - transform.position);
		public Ray ScreenPointToRay(Vector3 s) => ViewportPointToRay(ScreenToViewportPoint(s));
	}

	public partial class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}
	public partial class BoxCollider : Collider { }
	public partial class MeshCollider : Collider
	{
		public Mesh sharedMesh;
	}

	public partial struct RaycastHit
	{
		public Collider collider { get; set; }
		public Transform transform => collider != null ? collider.transform : null;
	}

	public static partial class Physics
	{
		public const int DefaultRaycastLayers = -5;

		// The stand-in's one hit: the collider of what the host put under the pointer.
		static bool Hit(Ray ray, float maxDistance, int mask, out RaycastHit hit)
		{
			hit = new RaycastHit();
			GameObject t = EngineHost.PointerTarget;
			if (t == null || t.destroyed || !t.activeInHierarchy || (mask & (1 << t.layer)) == 0) return false;
			// A target with no collider gets a BoxCollider added, whereas Unity's raycast never
			// adds components and misses objects that have none.
			Collider c = (Collider)Engine.GetComponent(t, typeof(Collider), false) ?? t.AddComponent<BoxCollider>();
			if (!c.enabled) return false;
			// The ray's direction is never used here and the distance is to the object's origin,
			// unlike Unity, which measures along the ray to the collider's surface.
			float d = Vector3.Distance(ray.origin, t.transform.position);
			if (d > maxDistance) return false;
			hit = new RaycastHit { collider = c };
			return true;
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Hit(ray, float.PositiveInfinity, DefaultRaycastLayers, out hitInfo);
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) => RaycastAll(ray, maxDistance, DefaultRaycastLayers);
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask) => Hit(ray, maxDistance, layerMask, out RaycastHit h) ? new[] { h } : new RaycastHit[0];
	}

	public partial class AnimationClip : Object { }

	public partial class AnimationState
	{
		public float speed = 1f, normalizedTime;
	}

	public partial class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		// The clips are prefab content: there is none, and so nothing ever plays.
		public AnimationClip clip { get; }
		// On a placeholder a missing state is made.
		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState s) && gameObject.placeholder) states[name] = s = new AnimationState();
				return s;
			}
		}
		public bool IsPlaying(string name) => false;
		public bool Play() => false;
	}

	public partial class Animator : Behaviour
	{
		/// <summary>
		/// The body is empty, so no parameter is set, whereas Unity's Animator sets the named
		/// trigger parameter.
		/// </summary>
		public void SetTrigger(string name) { }
	}

	public partial class AudioClip : Object { }

	public partial class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		/// <summary>
		/// Nothing plays in this stub and PlayDelayed drops its delay, whereas Unity plays the
		/// clip, after that delay in seconds for PlayDelayed.
		/// </summary>
		public void Play() { }
		public void PlayDelayed(float delay) => Play();
	}
}
