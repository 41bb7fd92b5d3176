// Stands in for the engine's input: keys, mouse and touches, fed by EngineHost.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public partial struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 rawPosition { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
		public float pressure { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41,
		Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
		LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadPeriod = 266, KeypadDivide = 267, KeypadMultiply = 268, KeypadMinus = 269, KeypadPlus = 270, KeypadEnter = 271, KeypadEquals = 272,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
		Numlock = 300, CapsLock = 301, ScrollLock = 302, RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306,
		RightAlt = 307, LeftAlt = 308, RightCommand = 309, RightApple = 309, LeftCommand = 310, LeftApple = 310, LeftWindows = 311, RightWindows = 312,
		AltGr = 313, Help = 315, Print = 316, SysReq = 317, Break = 318, Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
	}

	public static partial class Input
	{
		static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly Queue<Touch?> touchQueue = new Queue<Touch?>();
		static bool holding;
		static Vector2 holdPos, lastPos;
		static Touch? cur;
		static Vector3 mouse;

		public static bool anyKey => down.Count > 0 || cur != null;
		public static bool anyKeyDown => down.Count > 0 || cur?.phase == TouchPhase.Began;
		public static string inputString => "";
		public static bool multiTouchEnabled { get; set; } = true;
		public static bool simulateMouseWithTouches { get; set; } = true;
		public static bool touchSupported => Application.isMobilePlatform;
		public static bool mousePresent => !Application.isMobilePlatform;
		public static Vector3 acceleration => Vector3.zero;
		public static Vector2 mouseScrollDelta => Vector2.zero;
		public static Vector3 mousePosition => mouse;

		public static bool GetKey(KeyCode key) => down.Contains(key) || (key == KeyCode.Mouse0 && GetMouseButton(0));
		public static bool GetKeyDown(KeyCode key) => down.Contains(key) || (key == KeyCode.Mouse0 && GetMouseButtonDown(0));
		public static bool GetKeyUp(KeyCode key) => up.Contains(key) || (key == KeyCode.Mouse0 && GetMouseButtonUp(0));
		public static bool GetKey(string name) => GetKey(Code(name));
		public static bool GetKeyDown(string name) => GetKeyDown(Code(name));
		public static bool GetKeyUp(string name) => GetKeyUp(Code(name));
		public static bool GetButton(string name) => false;
		public static bool GetButtonDown(string name) => false;
		public static bool GetButtonUp(string name) => false;
		public static float GetAxis(string name) => 0f;
		public static float GetAxisRaw(string name) => 0f;

		// The engine's key names: "a", "1", "[1]" (keypad), "escape", "left shift", "up", "f1"...
		internal static string KeyName(KeyCode k)
		{
			if (k >= KeyCode.A && k <= KeyCode.Z || k >= KeyCode.Exclaim && k <= KeyCode.BackQuote && (k < KeyCode.Alpha0 || k > KeyCode.Alpha9)) return ((char)k).ToString();
			if (k >= KeyCode.Alpha0 && k <= KeyCode.Alpha9) return ((char)k).ToString();
			if (k >= KeyCode.Keypad0 && k <= KeyCode.Keypad9) return "[" + (k - KeyCode.Keypad0) + "]";
			switch (k)
			{
				case KeyCode.KeypadPeriod: return "[.]";
				case KeyCode.KeypadDivide: return "[/]";
				case KeyCode.KeypadMultiply: return "[*]";
				case KeyCode.KeypadMinus: return "[-]";
				case KeyCode.KeypadPlus: return "[+]";
				case KeyCode.KeypadEquals: return "equals";
				case KeyCode.KeypadEnter: return "enter";
				case KeyCode.UpArrow: return "up";
				case KeyCode.DownArrow: return "down";
				case KeyCode.LeftArrow: return "left";
				case KeyCode.RightArrow: return "right";
				case KeyCode.PageUp: return "page up";
				case KeyCode.PageDown: return "page down";
				case KeyCode.CapsLock: return "caps lock";
				case KeyCode.ScrollLock: return "scroll lock";
				case KeyCode.Numlock: return "numlock";
				case KeyCode.Mouse0: case KeyCode.Mouse1: case KeyCode.Mouse2: case KeyCode.Mouse3: case KeyCode.Mouse4: case KeyCode.Mouse5: case KeyCode.Mouse6:
					return "mouse " + (k - KeyCode.Mouse0);
			}
			string n = k.ToString();
			foreach (string side in new[] { "Left", "Right" })
				if (n.StartsWith(side) && n.Length > side.Length && k > KeyCode.Numlock) return side.ToLowerInvariant() + " " + n.Substring(side.Length).ToLowerInvariant();
			return n.ToLowerInvariant();
		}

		static KeyCode Code(string name)
		{
			foreach (KeyCode k in Enum.GetValues(typeof(KeyCode))) if (k != KeyCode.None && KeyName(k) == name) return k;
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		public static bool GetMouseButton(int button) => button == 0 && cur != null && cur.Value.phase != TouchPhase.Ended && cur.Value.phase != TouchPhase.Canceled;
		public static bool GetMouseButtonDown(int button) => button == 0 && cur?.phase == TouchPhase.Began;
		public static bool GetMouseButtonUp(int button) => button == 0 && cur?.phase == TouchPhase.Ended;

		public static int touchCount => cur != null ? 1 : 0;
		public static Touch GetTouch(int index)
		{
			if (index != 0 || cur == null) throw new ArgumentException("Index out of bounds.");
			return cur.Value;
		}
		public static Touch[] touches => cur != null ? new[] { cur.Value } : new Touch[0];

		internal static void PressKey(KeyCode key) => queued.Add(key);
		internal static void Tap(Vector2 pos)
		{
			touchQueue.Enqueue(new Touch { position = pos, phase = TouchPhase.Began, tapCount = 1 });
			touchQueue.Enqueue(new Touch { position = pos, phase = TouchPhase.Ended, tapCount = 1 });
		}
		internal static void Hold(Vector2 pos)
		{
			if (!holding) touchQueue.Enqueue(new Touch { position = pos, phase = TouchPhase.Began, tapCount = 1 });
			holding = true;
			holdPos = pos;
		}
		internal static void Release()
		{
			if (!holding) return;
			holding = false;
			touchQueue.Enqueue(new Touch { position = holdPos, phase = TouchPhase.Ended, tapCount = 1 });
		}

		// Called at the start of each frame: what was queued becomes this frame's input.
		internal static void BeginFrame()
		{
			up.Clear();
			up.UnionWith(down);
			down.Clear();
			down.UnionWith(queued);
			queued.Clear();
			if (touchQueue.Count > 0) cur = touchQueue.Dequeue();
			else if (holding) cur = new Touch { position = holdPos, phase = holdPos == lastPos ? TouchPhase.Stationary : TouchPhase.Moved, tapCount = 1 };
			else cur = null;
			if (cur != null)
			{
				Touch t = cur.Value;
				t.deltaPosition = t.phase == TouchPhase.Began ? Vector2.zero : t.position - lastPos;
				t.deltaTime = Time.deltaTime;
				t.rawPosition = t.position;
				cur = t;
				lastPos = t.position;
				mouse = t.position;
			}
		}
	}
}
