// Stands in for the engine's rendering, physics, animation and audio components: they keep what is set on them and draw, collide or play nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
	public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left = 0, Center = 1, Right = 2 }

	public partial class Shader : Object
	{
		public static Shader Find(string name) => new Shader { name = name };
	}

	public partial class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Shader shader { get; set; }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; name = source.name; foreach (KeyValuePair<string, object> kv in source.props) props[kv.Key] = kv.Value; }
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public Vector2 mainTextureOffset { get => Get("_MainTex_ST", Vector2.zero); set => props["_MainTex_ST"] = value; }
		public Vector2 mainTextureScale { get => Get("_MainTex_Scale", Vector2.one); set => props["_MainTex_Scale"] = value; }
		public int renderQueue { get; set; } = -1;
		T Get<T>(string n, T d) => props.TryGetValue(n, out object v) && v is T t ? t : d;
		public bool HasProperty(string n) => props.ContainsKey(n);
		public Color GetColor(string n) => Get(n, Color.white);
		public void SetColor(string n, Color c) => props[n] = c;
		public Texture GetTexture(string n) => Get<Texture>(n, null);
		public void SetTexture(string n, Texture t) => props[n] = t;
		public float GetFloat(string n) => Get(n, 0f);
		public void SetFloat(string n, float v) => props[n] = v;
		public int GetInt(string n) => Get(n, 0);
		public void SetInt(string n, int v) => props[n] = v;
		public Vector4 GetVector(string n) => Get(n, Vector4.zero);
		public void SetVector(string n, Vector4 v) => props[n] = v;
		public void CopyPropertiesFromMaterial(Material m) { foreach (KeyValuePair<string, object> kv in m.props) props[kv.Key] = kv.Value; }
	}

	public partial class Texture : Object
	{
		public virtual int width { get; set; } = 2;
		public virtual int height { get; set; } = 2;
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public TextureWrapMode wrapMode { get; set; }
		public int anisoLevel { get; set; } = 1;
	}

	public partial class Texture2D : Texture
	{
		Color[] pixels;
		public TextureFormat format { get; }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; this.format = format; pixels = new Color[Math.Max(0, width * height)]; }
		public Color GetPixel(int x, int y) => x >= 0 && y >= 0 && x < width && y < height ? pixels[y * width + x] : Color.clear;
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
		public Color[] GetPixels() => (Color[])pixels.Clone();
		public void SetPixels(Color[] c) { pixels = (Color[])c.Clone(); }
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public bool LoadImage(byte[] data) => data != null && data.Length > 0;
		public byte[] EncodeToPNG() => new byte[0];
		public static Texture2D whiteTexture => new Texture2D(4, 4);
		public static Texture2D blackTexture => new Texture2D(4, 4);
	}

	public partial class Font : Object
	{
		public Font() { }
		public Font(string name) { this.name = name; }
		public Material material { get; set; }
		public bool dynamic => true;
		public int fontSize { get; set; } = 16;
		public bool HasCharacter(char c) => true;
		public void RequestCharactersInTexture(string characters, int size = 0, FontStyle style = FontStyle.Normal) { }
		public static event Action<Font> textureRebuilt;
	}

	public partial class TextAsset : Object
	{
		byte[] data;
		public TextAsset() : this("") { }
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
		public byte[] bytes => data;
		public override string ToString() => text;
	}

	public partial class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
		public Color32[] colors32 { get; set; } = new Color32[0];
		public int[] triangles { get; set; } = new int[0];
		public int vertexCount => vertices.Length;
		public int subMeshCount { get; set; } = 1;
		public Bounds bounds { get; set; }
		public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
		public void RecalculateNormals() { }
		public void RecalculateBounds()
		{
			if (vertices.Length == 0) { bounds = new Bounds(); return; }
			Bounds b = new Bounds(vertices[0], Vector3.zero);
			foreach (Vector3 v in vertices) b.Encapsulate(v);
			bounds = b;
		}
		public void MarkDynamic() { }
		public int[] GetTriangles(int submesh) => triangles;
		public void SetTriangles(int[] t, int submesh) => triangles = t;
	}

	public partial class MeshFilter : Component
	{
		Mesh own;
		public Mesh sharedMesh { get; set; }
		public Mesh mesh { get => own ??= sharedMesh != null ? Object.Instantiate(sharedMesh) : (sharedMesh = new Mesh()); set => sharedMesh = own = value; }
	}

	public partial class Renderer : Component
	{
		Material[] _shared = new Material[0];
		// A renderer of the scene that no art fills holds one blank material.
		Material[] shared { get => _shared.Length == 0 && gameObject.placeholder ? (_shared = new[] { new Material((Shader)null) }) : _shared; set => _shared = value; }
		bool instanced;
		public bool enabled { get; set; } = true;
		public bool isVisible => enabled && gameObject.activeInHierarchy;
		public Material sharedMaterial { get => shared.Length > 0 ? shared[0] : null; set => shared = new[] { value }; }
		public Material[] sharedMaterials { get => shared; set => shared = value ?? new Material[0]; }
		public Material material
		{
			get
			{
				if (!instanced && shared.Length > 0 && shared[0] != null) { shared[0] = new Material(shared[0]) { name = shared[0].name + " (Instance)" }; instanced = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; instanced = true; }
		}
		public Material[] materials { get => shared; set => shared = value; }
		public bool castShadows { get; set; } = true;
		public bool receiveShadows { get; set; } = true;
		public int sortingOrder { get; set; }
		public int sortingLayerID { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public Bounds bounds => new Bounds(transform.position, Vector3.zero);
	}
	public partial class MeshRenderer : Renderer { }

	public partial class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[0];
		public bool useWorldSpace { get; set; } = true;
		public bool loop { get; set; }
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
		public float widthMultiplier { get; set; } = 1f;
		public Color startColor { get; set; } = Color.white;
		public Color endColor { get; set; } = Color.white;
		public int positionCount { get => points.Length; set => Array.Resize(ref points, Math.Max(0, value)); }
		public int numPositions { get => positionCount; set => positionCount = value; }
		[Obsolete] public void SetVertexCount(int count) => positionCount = count;
		[Obsolete] public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		[Obsolete] public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public void SetPosition(int index, Vector3 position) => points[index] = position;
		public Vector3 GetPosition(int index) => points[index];
		public void SetPositions(Vector3[] positions) { points = (Vector3[])positions.Clone(); }
		public int GetPositions(Vector3[] positions) { Array.Copy(points, positions, Math.Min(points.Length, positions.Length)); return points.Length; }
	}

	public partial class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public int eventMask { get; set; } = -1;
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public bool useOcclusionCulling { get; set; } = true;
		public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
		public int pixelWidth => (int)pixelRect.width;
		public int pixelHeight => (int)pixelRect.height;
		public float aspect { get => pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f; set { } }
		public Matrix4x4 worldToCameraMatrix => transform.worldToLocalMatrix;
		public Matrix4x4 cameraToWorldMatrix => transform.localToWorldMatrix;

		public static Camera main
		{
			get
			{
				Camera c = (Camera)Engine.SceneObjects(typeof(Camera)).FirstOrDefault(o => ((Camera)o).enabled && ((Camera)o).gameObject.tag == "MainCamera");
				return c ?? GameObject.Find("Main Camera")?.GetComponent<Camera>();
			}
		}
		public static Camera current => main;
		public static Camera[] allCameras => Engine.SceneObjects(typeof(Camera)).Cast<Camera>().Where(c => c.enabled).ToArray();
		public static int allCamerasCount => allCameras.Length;

		// Half extents of the view at depth z in camera space.
		Vector2 Half(float z) => orthographic ? new Vector2(orthographicSize * aspect, orthographicSize)
			: new Vector2(Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z * aspect, Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z);
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 l = transform.InverseTransformPoint(p);
			Vector2 h = Half(l.z);
			return new Vector3(h.x != 0f ? (l.x / h.x + 1f) * 0.5f : 0.5f, h.y != 0f ? (l.y / h.y + 1f) * 0.5f : 0.5f, l.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector2 h = Half(v.z);
			return transform.TransformPoint(new Vector3((v.x * 2f - 1f) * h.x, (v.y * 2f - 1f) * h.y, v.z));
		}
		public Vector3 WorldToScreenPoint(Vector3 p) => ViewportToScreenPoint(WorldToViewportPoint(p));
		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
		public Vector3 ScreenToViewportPoint(Vector3 s) { Rect r = pixelRect; return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z); }
		public Vector3 ViewportToScreenPoint(Vector3 v) { Rect r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
		public Ray ViewportPointToRay(Vector3 v)
		{
			Vector3 near = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
			Vector3 far = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane + 1f));
			return new Ray(orthographic ? near : transform.position, far - near);
		}
		public Ray ScreenPointToRay(Vector3 s) => ViewportPointToRay(ScreenToViewportPoint(s));
		public void Render() { }
		public void ResetAspect() { }
	}

	public partial class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
		public Bounds bounds => new Bounds(transform.position, Vector3.zero);
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit { collider = this, point = transform.position, distance = Vector3.Distance(ray.origin, transform.position) };
			return EngineHost.PointerTarget != null && EngineHost.PointerTarget == gameObject && enabled;
		}
	}
	public partial class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}
	public partial class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
	}
	public partial class MeshCollider : Collider
	{
		public Mesh sharedMesh { get; set; }
		public bool convex { get; set; }
	}

	public partial class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public void AddForce(Vector3 force) { }
		public void AddTorque(Vector3 torque) { }
		public void MovePosition(Vector3 p) => transform.position = p;
		public void MoveRotation(Quaternion r) => transform.rotation = r;
	}

	public partial struct RaycastHit
	{
		public Collider collider { get; set; }
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Transform transform => collider != null ? collider.transform : null;
		public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
	}

	public static partial class Physics
	{
		public const int DefaultRaycastLayers = -5, AllLayers = -1, IgnoreRaycastLayer = 4;
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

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
			hit = new RaycastHit { collider = c, point = t.transform.position, normal = -ray.direction, distance = d };
			return true;
		}
		public static bool Raycast(Ray ray) => Hit(ray, float.PositiveInfinity, DefaultRaycastLayers, out RaycastHit h);
		public static bool Raycast(Ray ray, float maxDistance) => Hit(ray, maxDistance, DefaultRaycastLayers, out RaycastHit h);
		public static bool Raycast(Ray ray, float maxDistance, int layerMask) => Hit(ray, maxDistance, layerMask, out RaycastHit h);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Hit(ray, float.PositiveInfinity, DefaultRaycastLayers, out hitInfo);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Hit(ray, maxDistance, DefaultRaycastLayers, out hitInfo);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) => Hit(ray, maxDistance, layerMask, out hitInfo);
		public static bool Raycast(Vector3 origin, Vector3 direction) => Raycast(new Ray(origin, direction));
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => Raycast(new Ray(origin, direction), maxDistance);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) => Raycast(new Ray(origin, direction), out hitInfo);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) => Raycast(new Ray(origin, direction), out hitInfo, maxDistance);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) => Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
		public static RaycastHit[] RaycastAll(Ray ray) => RaycastAll(ray, float.PositiveInfinity, DefaultRaycastLayers);
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) => RaycastAll(ray, maxDistance, DefaultRaycastLayers);
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask) => Hit(ray, maxDistance, layerMask, out RaycastHit h) ? new[] { h } : new RaycastHit[0];
	}

	public partial class AnimationClip : Object
	{
		public float length { get; set; }
		public float frameRate { get; set; } = 60f;
		public WrapMode wrapMode { get; set; }
		public bool legacy { get; set; } = true;
		public void SampleAnimation(GameObject go, float time) { }
	}

	public partial class AnimationState
	{
		public AnimationClip clip { get; internal set; }
		public string name { get; set; }
		public bool enabled { get; set; }
		public float weight { get; set; }
		public float speed { get; set; } = 1f;
		public float time { get; set; }
		public float normalizedTime { get => length > 0f ? time / length : time; set => time = length > 0f ? value * length : value; }
		public float normalizedSpeed { get => length > 0f ? speed / length : speed; set => speed = length > 0f ? value * length : value; }
		public float length => clip != null ? clip.length : 0f;
		public WrapMode wrapMode { get; set; }
		public int layer { get; set; }
	}

	public partial class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationClip main;
		public AnimationClip clip { get => main; set { main = value; if (value != null) AddClip(value, value.name); } }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }
		public bool animatePhysics { get; set; }
		// On a placeholder a missing state is made with a blank clip (the clips are prefab content).
		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState s) && gameObject.placeholder) AddClip(new AnimationClip { name = name }, name);
				return states.TryGetValue(name, out s) ? s : null;
			}
		}
		public int GetClipCount() => states.Count;
		public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { clip = clip, name = newName };
		public void RemoveClip(string clipName) => states.Remove(clipName);
		public AnimationClip GetClip(string name) => this[name]?.clip;
		// A clip with no length ends at once, so nothing is ever playing.
		public bool isPlaying => false;
		public bool IsPlaying(string name) => false;
		public bool Play() => main != null && Play(main.name);
		public bool Play(PlayMode mode) => Play();
		public bool Play(string animation) => Play(animation, PlayMode.StopSameLayer);
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = this[animation];
			if (s == null) return false;
			s.time = s.length; s.enabled = false;
			return true;
		}
		public void CrossFade(string animation) => Play(animation);
		public void CrossFade(string animation, float fadeLength) => Play(animation);
		public void CrossFade(string animation, float fadeLength, PlayMode mode) => Play(animation);
		public AnimationState PlayQueued(string animation) { Play(animation); return this[animation]; }
		public AnimationState PlayQueued(string animation, QueueMode queue) => PlayQueued(animation);
		public void Blend(string animation, float targetWeight = 1f, float fadeLength = 0.3f) { }
		public void Stop() { }
		public void Stop(string name) { }
		public void Rewind() { foreach (AnimationState s in states.Values) s.time = 0f; }
		public void Rewind(string name) { if (this[name] != null) this[name].time = 0f; }
		public void Sample() { }
		public IEnumerator GetEnumerator() => states.Values.ToList().GetEnumerator();
	}

	public partial class RuntimeAnimatorController : Object { }

	public partial class Animator : Behaviour
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; }
		public string lastPlayed { get; private set; }
		public void SetTrigger(string name) => values[name] = true;
		public void ResetTrigger(string name) => values[name] = false;
		public void SetBool(string name, bool value) => values[name] = value;
		public bool GetBool(string name) => values.TryGetValue(name, out object v) && v is bool b && b;
		public void SetFloat(string name, float value) => values[name] = value;
		public float GetFloat(string name) => values.TryGetValue(name, out object v) && v is float f ? f : 0f;
		public void SetInteger(string name, int value) => values[name] = value;
		public int GetInteger(string name) => values.TryGetValue(name, out object v) && v is int i ? i : 0;
		public void Play(string stateName) => lastPlayed = stateName;
		public void Play(string stateName, int layer) => lastPlayed = stateName;
		public void Play(string stateName, int layer, float normalizedTime) => lastPlayed = stateName;
		public void CrossFade(string stateName, float transitionDuration) => lastPlayed = stateName;
		public void Rebind() { }
	}

	public partial class AudioClip : Object
	{
		public float length { get; set; }
		public int samples { get; set; }
		public int channels { get; set; } = 1;
		public int frequency { get; set; } = 44100;
	}

	public partial class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	public partial class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public AudioClip lastPlayed { get; private set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float time { get; set; }
		public float spatialBlend { get; set; }
		public float panStereo { get; set; }
		public int priority { get; set; } = 128;
		public bool isPlaying => false;
		public void Play() => lastPlayed = clip;
		public void Play(ulong delay) => Play();
		public void PlayDelayed(float delay) => Play();
		public void PlayOneShot(AudioClip clip) => lastPlayed = clip;
		public void PlayOneShot(AudioClip clip, float volumeScale) => lastPlayed = clip;
		public void Stop() { }
		public void Pause() { }
		public void UnPause() { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}
}
