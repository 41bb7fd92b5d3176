// Stands in for the engine's services: Application, Debug, Screen, Time, PlayerPrefs, Resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Engine services backed by a host: platform and screen size come from EngineHost, logs go to
	/// standard error and to the one handler given to RegisterLogCallback, and Time moves by a
	/// fixed EngineHost.FrameStep each frame instead of by measured time as in Unity. PlayerPrefs
	/// are written to a text file on every set, where Unity writes them on Save or quit.
	/// Resources.Load reads any matching file as a TextAsset and, for a path with no file, gives a
	/// placeholder where Unity gives null.
	/// </summary>
	public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7,
		IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16
	}

	public static partial class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		static LogCallback registered;

		public static RuntimePlatform platform => EngineHost.Platform;

		[Obsolete] public static void RegisterLogCallback(LogCallback handler) => registered = handler;
		internal static void Log(string message, string stack, LogType type) => registered?.Invoke(message, stack, type);

		/// <summary>
		/// Only prints the address; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) => Console.Out.WriteLine("open URL: " + url);
		public static void Quit() { EngineHost.QuitRequested = true; Console.Error.WriteLine("quit"); }
	}

	public static partial class Debug
	{
		public static bool isDebugBuild => false;
		static void Write(object message, LogType type)
		{
			string s = message?.ToString() ?? "Null";
			Console.Error.WriteLine(s);
			Application.Log(s, "", type);
		}
		public static void Log(object message) => Write(message, LogType.Log);
		public static void LogWarning(object message) => Write(message, LogType.Warning);
		public static void LogError(object message) => Write(message, LogType.Error);
		public static void LogException(Exception exception)
		{
			Console.Error.WriteLine(exception);
			Application.Log(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception);
		}
	}

	public static partial class Screen
	{
		public static int width => EngineHost.ScreenWidth;
		public static int height => EngineHost.ScreenHeight;
	}

	public static partial class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }
		internal static void Advance()
		{
			frameCount++;
			deltaTime = EngineHost.FrameStep;
			time += deltaTime;
		}
	}

	// Kept in EngineHost.PlayerPrefsPath when set, one "key<TAB>type<TAB>value" line each (type i or s;
	// backslash, tab and newline escaped as \\ \t \n), rewritten on every change; in memory when the path is null.
	public static partial class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		static string loadedFrom;

		static Dictionary<string, object> Prefs()
		{
			string path = EngineHost.PlayerPrefsPath;
			if (path != loadedFrom)
			{
				loadedFrom = path;
				prefs.Clear();
				if (path != null && File.Exists(path))
					foreach (string line in File.ReadAllLines(path))
					{
						string[] p = line.Split('\t');
						if (p.Length < 3) continue;
						string k = Unescape(p[0]), v = Unescape(p[2]);
						prefs[k] = p[1] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : (object)v;
					}
			}
			return prefs;
		}
		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return b.ToString();
		}
		static void Set(string key, object value) { Prefs()[key] = value; Save(); }
		static T Get<T>(string key, T d) => Prefs().TryGetValue(key, out object v) && v is T t ? t : d;

		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? "");
		public static int GetInt(string key) => Get(key, 0);
		public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);
		public static void Save()
		{
			string path = EngineHost.PlayerPrefsPath;
			if (path == null) return;
			Prefs();
			File.WriteAllLines(path, prefs.Select(kv => Escape(kv.Key) + "\t" + (kv.Value is int ? "i" : "s") + "\t"
				+ Escape(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
		}
	}

	public static partial class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

		// A file <ResourcesPath>/<path>.<any extension> is a TextAsset; a path with no file gives a blank placeholder of the asked type.
		public static Object Load(string path, Type type)
		{
			string file = Lookup(path);
			bool prefab = type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
			string key = path + "|" + (file != null ? "file" : prefab ? "prefab" : type.FullName);
			if (cache.TryGetValue(key, out Object o) && !o.destroyed) return type.IsInstanceOfType(o) ? o : o is GameObject g && typeof(Component).IsAssignableFrom(type) ? g.GetComponent(type) : null;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (file != null) o = new TextAsset(File.ReadAllBytes(file)) { name = name };
			else if (prefab) o = EngineHost.CreateAsset(name);
			else if (type == typeof(TextAsset)) o = new TextAsset("") { name = name };
			else if (!type.IsAbstract) { o = (Object)Activator.CreateInstance(type, true); o.name = name; }
			else return null;
			cache[key] = o;
			return type.IsInstanceOfType(o) ? o : o is GameObject go && typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : null;
		}

		static string Lookup(string path)
		{
			if (EngineHost.ResourcesPath == null) return null;
			string full = Path.Combine(EngineHost.ResourcesPath, path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			string stem = Path.GetFileName(full);
			return Directory.GetFiles(dir).FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), stem, StringComparison.OrdinalIgnoreCase));
		}
	}
}
