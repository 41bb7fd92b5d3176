// Stands in for the engine's services: Application, Debug, Screen, Time, PlayerPrefs, Resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5, WindowsEditor = 7,
		IPhonePlayer = 8, XBOX360 = 10, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17, WSAPlayerX86 = 18, WSAPlayerX64 = 19, WSAPlayerARM = 20, tvOS = 31
	}
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German,
		Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian,
		SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian = 18
	}
	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
	public static partial class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }

	public static partial class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		static LogCallback registered;
		public static event LogCallback logMessageReceived;
		internal static string levelRequested;

		public static RuntimePlatform platform => EngineHost.Platform;
		public static bool isEditor => false;
		public static bool isPlaying => true;
		public static bool isMobilePlatform => platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;
		public static bool isConsolePlatform => false;
		public static bool isFocused => true;
		public static SystemLanguage systemLanguage => SystemLanguage.English;
		public static string persistentDataPath { get; } = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "engine-persistent")).FullName;
		public static string temporaryCachePath => Path.GetTempPath();
		public static string dataPath => AppContext.BaseDirectory;
		public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		public static string version => "1.0";
		public static string unityVersion => "5.6.0f1";
		public static string productName => "Geometry";
		public static string companyName => "";
		public static string identifier => "";
		public static string bundleIdentifier => identifier;
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static int loadedLevel => 0;
		public static string loadedLevelName => levelRequested ?? "Main";
		public static int levelCount => 1;

		[Obsolete] public static void RegisterLogCallback(LogCallback handler) => registered = handler;
		[Obsolete] public static void RegisterLogCallbackThreaded(LogCallback handler) => registered = handler;
		internal static void Log(string message, string stack, LogType type)
		{
			registered?.Invoke(message, stack, type);
			logMessageReceived?.Invoke(message, stack, type);
		}

		public static void OpenURL(string url) => Console.Out.WriteLine("open URL: " + url);
		public static void Quit() { EngineHost.QuitRequested = true; Console.Error.WriteLine("quit"); }
		public static void CancelQuit() { }
		public static void LoadLevel(string name) { levelRequested = name; Console.Out.WriteLine("load level: " + name); }
		public static void LoadLevel(int index) => LoadLevel(index.ToString());
		public static AsyncOperation LoadLevelAsync(string name) { LoadLevel(name); return new AsyncOperation(); }
		public static AsyncOperation LoadLevelAsync(int index) { LoadLevel(index); return new AsyncOperation(); }
		public static void LoadLevelAdditive(string name) => LoadLevel(name);
		public static void CaptureScreenshot(string filename) { }
	}

	public static partial class Debug
	{
		public static bool isDebugBuild => false;
		public static bool developerConsoleVisible { get; set; }
		static void Write(object message, LogType type)
		{
			string s = message?.ToString() ?? "Null";
			Console.Error.WriteLine(s);
			Application.Log(s, "", type);
		}
		public static void Log(object message) => Write(message, LogType.Log);
		public static void Log(object message, Object context) => Write(message, LogType.Log);
		public static void LogFormat(string format, params object[] args) => Write(string.Format(format, args), LogType.Log);
		public static void LogWarning(object message) => Write(message, LogType.Warning);
		public static void LogWarning(object message, Object context) => Write(message, LogType.Warning);
		public static void LogWarningFormat(string format, params object[] args) => Write(string.Format(format, args), LogType.Warning);
		public static void LogError(object message) => Write(message, LogType.Error);
		public static void LogError(object message, Object context) => Write(message, LogType.Error);
		public static void LogErrorFormat(string format, params object[] args) => Write(string.Format(format, args), LogType.Error);
		public static void LogException(Exception exception)
		{
			Console.Error.WriteLine(exception);
			Application.Log(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception);
		}
		public static void LogException(Exception exception, Object context) => LogException(exception);
		public static void Assert(bool condition) { if (!condition) Write("Assertion failed", LogType.Assert); }
		public static void Assert(bool condition, object message) { if (!condition) Write(message, LogType.Assert); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void Break() { }
	}

	public partial struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public int refreshRate { get; set; }
	}

	public static partial class Screen
	{
		public static int width => EngineHost.ScreenWidth;
		public static int height => EngineHost.ScreenHeight;
		public static float dpi => 96f;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static bool fullScreen { get; set; } = true;
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;
		public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };
		public static Resolution[] resolutions => new[] { currentResolution };
		public static void SetResolution(int width, int height, bool fullscreen) { EngineHost.ScreenWidth = width; EngineHost.ScreenHeight = height; }
	}

	public static partial class Time
	{
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float smoothDeltaTime => deltaTime;
		public static float time { get; private set; }
		public static float unscaledTime => realtimeSinceStartup;
		public static float timeSinceLevelLoad => time;
		public static float realtimeSinceStartup { get; private set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float fixedTime => time;
		public static float maximumDeltaTime { get; set; } = 0.333f;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }
		public static int captureFramerate { get; set; }
		internal static void Advance()
		{
			frameCount++;
			unscaledDeltaTime = EngineHost.FrameStep;
			deltaTime = EngineHost.FrameStep * timeScale;
			realtimeSinceStartup += unscaledDeltaTime;
			time += deltaTime;
		}
	}

	// Kept in EngineHost.PlayerPrefsPath when set, one "key<TAB>type<TAB>value" line each (type i, f or s;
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
						prefs[k] = p[1] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : p[1] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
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
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? "");
		public static int GetInt(string key) => Get(key, 0);
		public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);
		public static float GetFloat(string key) => Get(key, 0f);
		public static float GetFloat(string key, float defaultValue) => Get(key, defaultValue);
		public static string GetString(string key) => Get(key, "");
		public static string GetString(string key, string defaultValue) => Get(key, defaultValue);
		public static bool HasKey(string key) => Prefs().ContainsKey(key);
		public static void DeleteKey(string key) { if (Prefs().Remove(key)) Save(); }
		public static void DeleteAll() { Prefs().Clear(); Save(); }
		public static void Save()
		{
			string path = EngineHost.PlayerPrefsPath;
			if (path == null) return;
			Prefs();
			File.WriteAllLines(path, prefs.Select(kv => Escape(kv.Key) + "\t" + (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t"
				+ Escape(kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
		}
	}

	public sealed partial class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	public static partial class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
		public static ResourceRequest LoadAsync(string path) => new ResourceRequest { asset = Load(path) };
		public static ResourceRequest LoadAsync<T>(string path) where T : Object => new ResourceRequest { asset = Load<T>(path) };
		public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));
		public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
		public static Object[] LoadAll(string path, Type type)
		{
			string dir = EngineHost.ResourcesPath == null ? null : Path.Combine(EngineHost.ResourcesPath, path);
			if (dir == null || !Directory.Exists(dir) || !type.IsAssignableFrom(typeof(TextAsset))) return new Object[0];
			return Directory.GetFiles(dir).Select(f => Load((path + "/" + Path.GetFileNameWithoutExtension(f)).TrimStart('/'), type)).Where(o => o != null).ToArray();
		}
		public static void UnloadAsset(Object asset) { }
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();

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
			else if (type.IsAssignableFrom(typeof(Texture2D))) o = new Texture2D(2, 2) { name = name };
			else if (type == typeof(Material)) o = new Material((Shader)null) { name = name };
			else if (type == typeof(TextAsset)) o = new TextAsset("") { name = name };
			else if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract) { o = ScriptableObject.CreateInstance(type); o.name = name; }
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
