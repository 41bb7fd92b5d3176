// The start: builds the scene's root objects for the game assembly, runs frames and turns typed
// commands into input, in place of the Unity player.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// The loaded Geometry assembly: BuildScene takes its component types from it, and Find falls
	/// back to it.
	/// </summary>
	static Assembly game;
	/// <summary>
	/// Seconds of frames run after each acting command, so its effects play out before the next
	/// line is read.
	/// </summary>
	const float Settle = 0.5f;

	public static int Main(string[] args)
	{
		bool android = false;
		string prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Geometry", "prefs.txt");
		for (int i = 0; i < args.Length; i++)
		{
			// Any value other than Android (in any case) gives LinuxPlayer; a flag given last with
			// no value is ignored, and an unparsable seed throws out of Main.
			if (args[i] == "--platform" && i + 1 < args.Length) android = args[++i].Equals("Android", StringComparison.OrdinalIgnoreCase);
			else if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
			else if (args[i] == "--seed" && i + 1 < args.Length) UnityEngine.Random.InitState(int.Parse(args[++i], CultureInfo.InvariantCulture));
		}
		// A relative --prefs path is resolved against the current directory.
		Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(prefs)));
		EngineHost.PlayerPrefsPath = prefs;
		EngineHost.ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		EngineHost.Platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
		game = Assembly.Load("Geometry");

		BuildScene();
		// Two seconds of frames let the scene start up before the first command is read.
		Run(2f);
		string line;
		// QuitRequested is checked before each read; end of input also ends the loop, and a
		// failing command only prints its message.
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0) continue;
			if (line == "quit") break;
			try { Command(line); }
			catch (Exception e) { Console.WriteLine("error: " + e.Message); }
		}
		return 0;
	}

	/// <summary>The scene roots that the code finds by name, as the scene would hold them; GUIs wake first.</summary>
	static void BuildScene()
	{
		// Sorted by name with an ordinal comparer, so objects are created in the same order on
		// every run, whatever order reflection returns.
		Type[] types = game.GetTypes().Where(t => t.IsClass && !t.IsAbstract && typeof(MonoBehaviour).IsAssignableFrom(t)).OrderBy(t => t.Name, StringComparer.Ordinal).ToArray();
		EngineHost.LoadScene(() =>
		{
			GameObject uiRoot = EngineHost.CreatePlaceholder("UI Root");
			EngineHost.CreatePlaceholder("Camera", uiRoot.transform).AddComponent<Camera>();
			// Activity Awake methods look up their GUIs by name, such as LearnMenuGUI, so the GUIs
			// are created before any activity.
			foreach (Type t in types.Where(t => t.Name.EndsWith("GUI"))) EngineHost.CreatePlaceholder(t.Name, uiRoot.transform).AddComponent(t);
			// Must follow the GUIs: it looks up VisorGUI, FamilyGraphGUI and TutorialGUI under
			// uiRoot.
			SceneContent.Build(uiRoot.transform);
			GameObject mainCamera = EngineHost.CreatePlaceholder("Main Camera");
			// The MainCamera tag is what Unity's Camera.main returns.
			mainCamera.tag = "MainCamera";
			mainCamera.AddComponent<Camera>();
			GameObject noARCamera = EngineHost.CreatePlaceholder("noARCamera");
			noARCamera.AddComponent<Camera>();
			EngineHost.CreatePlaceholder("Plane", noARCamera.transform);
			foreach (Type t in types.Where(t => t.Name.EndsWith("Activity"))) EngineHost.CreatePlaceholder(t.Name).AddComponent(t);
			ArScene.Build();
			EngineHost.CreatePlaceholder("Main").AddComponent(game.GetType("Main"));
		});
	}

	static void Run(float seconds)
	{
		// frames = ceil(seconds / FrameStep), at least 1: with a FrameStep of 0.02, Settle gives
		// 25 frames, and Run(0) still runs one.
		int frames = Math.Max(1, (int)Math.Ceiling(seconds / EngineHost.FrameStep));
		for (int i = 0; i < frames && !EngineHost.QuitRequested; i++) EngineHost.RunFrame();
	}

	static void Command(string line)
	{
		// A missing argument throws an index error, which Main prints as an error.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w[0])
		{
			case "click":
				// No error when nothing receives OnClick.
				Find(w[1]).SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				break;
			case "send":
				// The words after the method are joined back with single spaces, so runs of spaces
				// become one.
				Send(Find(w[1]), w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null);
				break;
			case "drag":
				Drag(Find(w[1]), Find(w[2]));
				break;
			case "tap":
				// The tap at screen centre reaches this object through PointerTarget, which is
				// cleared after two frames.
				EngineHost.PointerTarget = Find(w[1]);
				EngineHost.Tap(new Vector2(Screen.width / 2f, Screen.height / 2f));
				Run(2 * EngineHost.FrameStep);
				EngineHost.PointerTarget = null;
				break;
			case "key":
				// The key name is matched in any case.
				EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
				break;
			case "marker":
				// Shown unless the third word is exactly off.
				Vuforia.TrackableBehaviour.SetMarkerVisible(w[1], w.Length < 3 || w[2] != "off");
				break;
			case "wait":
				// wait, show and unknown commands return without the settle frames.
				Run(float.Parse(w[1], CultureInfo.InvariantCulture));
				return;
			case "show":
				Show();
				return;
			default:
				Console.WriteLine("unknown command: " + w[0]);
				return;
		}
		Run(Settle);
	}

	/// <summary>An event the scene would have wired: the method gets ARG converted to its parameter's type.</summary>
	static void Send(GameObject go, string method, string arg)
	{
		// With no argument the message goes out with no parameter.
		if (arg == null) { go.SendMessage(method); return; }
		// Searches each component and its base classes up to MonoBehaviour. The first
		// one-parameter method with this name sets how ARG converts: case-insensitive enum parse,
		// Find for a GameObject, otherwise invariant-culture Convert, so "3" becomes 3 for an int.
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
			for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == 1);
				if (m == null) continue;
				Type p = m.GetParameters()[0].ParameterType;
				object value = p.IsEnum ? Enum.Parse(p, arg, true) : p == typeof(GameObject) ? Find(arg) : Convert.ChangeType(arg, p, CultureInfo.InvariantCulture);
				go.SendMessage(method, value);
				return;
			}
		// No such method was found, so the raw string is sent.
		go.SendMessage(method, arg);
	}

	static void Drag(GameObject item, GameObject surface)
	{
		// Runs NGUI's private handlers in drag order, start then release onto the surface.
		UIDragDropItem drag = item.GetComponentInChildren<UIDragDropItem>();
		const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		typeof(UIDragDropItem).GetMethod("OnDragDropStart", any, null, Type.EmptyTypes, null).Invoke(drag, null);
		typeof(UIDragDropItem).GetMethod("OnDragDropRelease", any, null, new[] { typeof(GameObject) }, null).Invoke(drag, new object[] { surface });
	}

	/// <summary>Prints the path and text of each label a person would see (NGUI labels, uGUI texts), and the picture name of each sprite that has one, in brackets.</summary>
	static void Show()
	{
		Console.WriteLine("== show");
		foreach (GameObject go in EngineHost.AllObjects())
		{
			// Labels and sprites must also pass Visible; uGUI texts need only be enabled.
			if (!go.activeInHierarchy) continue;
			foreach (UILabel label in go.GetComponents<UILabel>())
				if (label.enabled && Visible(go.transform) && !string.IsNullOrEmpty(label.text))
					Console.WriteLine(PathOf(go.transform) + ": " + label.text.Replace("\n", "\\n"));
			foreach (UnityEngine.UI.Text text in go.GetComponents<UnityEngine.UI.Text>())
				if (text.enabled && !string.IsNullOrEmpty(text.text))
					Console.WriteLine(PathOf(go.transform) + ": " + text.text.Replace("\n", "\\n"));
			foreach (UISprite sprite in go.GetComponents<UISprite>())
				if (sprite.enabled && Visible(go.transform) && !string.IsNullOrEmpty(sprite.spriteName))
					Console.WriteLine(PathOf(go.transform) + ": [" + sprite.spriteName + "]");
		}
	}

	static bool Visible(Transform t)
	{
		// Walks from t up to the root. Any enabled UIRect with alpha at or below zero hides it, so
		// a label under the Popup panel stays hidden while that panel's alpha is 0.
		for (; t != null; t = t.parent)
			foreach (UIRect rect in t.GetComponents<UIRect>())
				if (rect.enabled && rect.alpha <= 0f) return false;
		return true;
	}

	/// <summary>
	/// A root named UI Root with a child Camera gives /UI Root/Camera.
	/// </summary>
	static string PathOf(Transform t) => t.parent == null ? "/" + t.name : PathOf(t.parent) + "/" + t.name;

	/// <summary>PATH is a name or a /-path (a leading / anchors it at a root), with #N for the Nth of several.</summary>
	static GameObject Find(string path)
	{
		int nth = 1, hash = path.LastIndexOf('#');
		// A '#' at position 0 stays part of the name; "Label#2" gives nth 2 and the path Label,
		// and a non-numeric N throws.
		if (hash > 0) { nth = int.Parse(path.Substring(hash + 1)); path = path.Substring(0, hash); }
		// Without a leading slash the end of the path must match "/" + path, so Button matches
		// /A/Button but not /A/OkButton.
		var all = EngineHost.AllObjects().Where(g => path.StartsWith("/") ? PathOf(g.transform) == path : PathOf(g.transform).EndsWith("/" + path)).ToList();
		// Active matches come first, then inactive ones; an nth past the end gives null.
		var found = all.Where(g => g.activeInHierarchy).Concat(all.Where(g => !g.activeInHierarchy)).ElementAtOrDefault(nth - 1);
		if (found != null) return found;
		// An object named after a component class that the scene would hold is made with it when first addressed.
		Type type = path.Contains('/') ? null : game.GetType(path);
		// A path containing '/' never reaches this fallback. Once made, the object is found by
		// name on later calls.
		if (type == null || !typeof(Component).IsAssignableFrom(type)) throw new ArgumentException("no object " + path);
		GameObject go = EngineHost.CreatePlaceholder(path);
		go.AddComponent(type);
		return go;
	}
}
