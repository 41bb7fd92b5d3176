// Stand-in only: what the console host drives in place of the engine's player loop.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		public static string ResourcesPath;            // folder Resources.Load reads
		public static string PlayerPrefsPath;          // file for PlayerPrefs, null = memory only
		public static float FrameStep = 1f / 30f;      // seconds per frame
		public static RuntimePlatform Platform = RuntimePlatform.LinuxPlayer; // what Application.platform answers
		public static bool QuitRequested;              // set by Application.Quit
		public static int ScreenWidth = 1280, ScreenHeight = 720; // what Screen.width/height answer
		public static GameObject PointerTarget;        // what Physics.Raycast hits

		// An active placeholder object: missing children, components and scene references are made on demand.
		public static GameObject CreatePlaceholder(string name, Transform parent = null)
		{
			GameObject go = new GameObject(name, true) { placeholder = true };
			if (parent != null) { go.asset = false; go.tr.p = parent; parent.kids.Add(go.tr); }
			else { go.asset = false; Engine.roots.Add(go.tr); }
			return go;
		}

		// A placeholder prefab for Resources.Load: not in the scene, so it gets no life-cycle messages until copied.
		// One named after a concrete subclass of an abstract component class holds it from the start, so it wakes when copied.
		internal static GameObject CreateAsset(string name)
		{
			GameObject go = new GameObject(name, true) { placeholder = true };
			System.Type held = System.AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null && typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && t.BaseType.IsAbstract);
			if (held != null) Engine.AddComponent(go, held, false);
			return go;
		}

		// Builds a scene as the engine loads one: no Awake or OnEnable runs inside build; afterwards every
		// live component gets them in hierarchy order, so each Awake can already find every scene object.
		public static void LoadScene(System.Action build)
		{
			Engine.loading = true;
			try { build(); }
			finally { Engine.loading = false; }
			Engine.WakeAll();
		}

		public static void RunFrame() => Engine.RunFrame();

		// Every live GameObject in the scene, roots and descendants, active or not, in hierarchy order.
		public static IEnumerable<GameObject> AllObjects() => Engine.SceneTransforms().Select(t => t.go).ToList();

		public static void PressKey(KeyCode key) => Input.PressKey(key);
		public static void Tap(Vector2 screenPos) => Input.Tap(screenPos);
	}
}
