// Stands in for the engine's rendering, physics, animation and audio components: they keep what is set on them and draw, collide or play nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TextAlignment { Left = 0, Right = 2 }

	public partial class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		internal Material() { }
		public Material(Material source) { name = source.name; foreach (KeyValuePair<string, object> kv in source.props) props[kv.Key] = kv.Value; }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		T Get<T>(string n, T d) => props.TryGetValue(n, out object v) && v is T t ? t : d;
		public Texture GetTexture(string n) => Get<Texture>(n, null);
		public void SetTexture(string n, Texture t) => props[n] = t;
	}

	public partial class Texture : Object { }
	public partial class Texture2D : Texture { }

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
		public Mesh sharedMesh { get; set; }
	}

	public partial class Renderer : Component
	{
		Material[] _shared = new Material[0];
		// A renderer of the scene that no art fills holds one blank material.
		Material[] shared { get => _shared.Length == 0 && gameObject.placeholder ? (_shared = new[] { new Material() }) : _shared; set => _shared = value; }
		bool instanced;
		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get => shared.Length > 0 ? shared[0] : null; set => shared = new[] { value }; }
		public Material material
		{
			get
			{
				if (!instanced && shared.Length > 0 && shared[0] != null) { shared[0] = new Material(shared[0]) { name = shared[0].name + " (Instance)" }; instanced = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; instanced = true; }
		}
		public bool castShadows { get; set; } = true;
		public bool receiveShadows { get; set; } = true;
	}
	public partial class MeshRenderer : Renderer { }

	public partial class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[0];
		public bool useWorldSpace { get; set; } = true;
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
		public int positionCount { get => points.Length; set => Array.Resize(ref points, Math.Max(0, value)); }
		[Obsolete] public void SetVertexCount(int count) => positionCount = count;
		[Obsolete] public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetPosition(int index, Vector3 position) => points[index] = position;
	}

	public partial class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane { get; set; } = 0.3f;
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
		public int pixelWidth => (int)pixelRect.width;
		public int pixelHeight => (int)pixelRect.height;
		public float aspect => pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f;

		public static Camera main
		{
			get
			{
				Camera c = (Camera)Engine.SceneObjects(typeof(Camera)).FirstOrDefault(o => ((Camera)o).enabled && ((Camera)o).gameObject.tag == "MainCamera");
				return c ?? GameObject.Find("Main Camera")?.GetComponent<Camera>();
			}
		}

		// Half extents of the view at depth z in camera space.
		Vector2 Half(float z) => orthographic ? new Vector2(orthographicSize * aspect, orthographicSize)
			: new Vector2(Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z * aspect, Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z);
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector2 h = Half(v.z);
			return transform.TransformPoint(new Vector3((v.x * 2f - 1f) * h.x, (v.y * 2f - 1f) * h.y, v.z));
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
		public Vector3 ScreenToViewportPoint(Vector3 s) { Rect r = pixelRect; return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z); }
		public Ray ViewportPointToRay(Vector3 v)
		{
			Vector3 near = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
			Vector3 far = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane + 1f));
			return new Ray(orthographic ? near : transform.position, far - near);
		}
		public Ray ScreenPointToRay(Vector3 s) => ViewportPointToRay(ScreenToViewportPoint(s));
	}

	public partial class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}
	public partial class BoxCollider : Collider { }
	public partial class MeshCollider : Collider
	{
		public Mesh sharedMesh { get; set; }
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
			Collider c = (Collider)Engine.GetComponent(t, typeof(Collider), false) ?? t.AddComponent<BoxCollider>();
			if (!c.enabled) return false;
			float d = Vector3.Distance(ray.origin, t.transform.position);
			if (d > maxDistance) return false;
			hit = new RaycastHit { collider = c };
			return true;
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Hit(ray, float.PositiveInfinity, DefaultRaycastLayers, out hitInfo);
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) => RaycastAll(ray, maxDistance, DefaultRaycastLayers);
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask) => Hit(ray, maxDistance, layerMask, out RaycastHit h) ? new[] { h } : new RaycastHit[0];
	}

	public partial class AnimationClip : Object
	{
		public float length { get; set; }
	}

	public partial class AnimationState
	{
		public AnimationClip clip { get; internal set; }
		public float speed { get; set; } = 1f;
		public float time { get; set; }
		public float normalizedTime { get => length > 0f ? time / length : time; set => time = length > 0f ? value * length : value; }
		public float length => clip != null ? clip.length : 0f;
	}

	public partial class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationClip main;
		public AnimationClip clip { get => main; set { main = value; if (value != null) AddClip(value, value.name); } }
		// On a placeholder a missing state is made with a blank clip (the clips are prefab content).
		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState s) && gameObject.placeholder) AddClip(new AnimationClip { name = name }, name);
				return states.TryGetValue(name, out s) ? s : null;
			}
		}
		public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { clip = clip };
		// A clip with no length ends at once, so nothing is ever playing.
		public bool IsPlaying(string name) => false;
		public bool Play()
		{
			AnimationState s = main != null ? this[main.name] : null;
			if (s == null) return false;
			s.time = s.length;
			return true;
		}
	}

	public partial class Animator : Behaviour
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public void SetTrigger(string name) => values[name] = true;
	}

	public partial class AudioClip : Object { }

	public partial class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public void Play() { }
		public void PlayDelayed(float delay) => Play();
	}
}
