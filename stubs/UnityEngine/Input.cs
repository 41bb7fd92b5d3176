// Stands in for the engine's input: keys, mouse and touches, fed by EngineHost.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Ended = 3 }

	public partial struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		Backspace = 8, Escape = 27, Comma = 44,
		I = 105, O = 111,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, KeypadPeriod = 266
	}

	public static partial class Input
	{
		static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		static readonly Queue<Touch?> touchQueue = new Queue<Touch?>();
		static Vector2 lastPos;
		static Touch? cur;
		static Vector3 mouse;

		public static Vector3 mousePosition => mouse;
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyDown(string name) => GetKeyDown(Code(name));

		// The engine's key names: "i", "1", "[1]" (keypad), "[.]", "escape"...
		internal static string KeyName(KeyCode k)
		{
			if (k >= KeyCode.Comma && k <= KeyCode.O) return ((char)k).ToString();
			if (k >= KeyCode.Keypad0 && k <= KeyCode.Keypad9) return "[" + (k - KeyCode.Keypad0) + "]";
			if (k == KeyCode.KeypadPeriod) return "[.]";
			return k.ToString().ToLowerInvariant();
		}

		static KeyCode Code(string name)
		{
			foreach (KeyCode k in Enum.GetValues(typeof(KeyCode))) if (KeyName(k) == name) return k;
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		/// <summary>
		/// Stays true only on the frame a tap begins, because EngineHost.Tap queues its release for
		/// the next frame. Unity's GetMouseButton stays true for every frame the button is held.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && cur?.phase == TouchPhase.Began;
		public static bool GetMouseButtonDown(int button) => button == 0 && cur?.phase == TouchPhase.Began;
		public static bool GetMouseButtonUp(int button) => button == 0 && cur?.phase == TouchPhase.Ended;

		public static int touchCount => cur != null ? 1 : 0;
		public static Touch GetTouch(int index)
		{
			if (index != 0 || cur == null) throw new ArgumentException("Index out of bounds.");
			return cur.Value;
		}

		internal static void PressKey(KeyCode key) => queued.Add(key);
		internal static void Tap(Vector2 pos)
		{
			touchQueue.Enqueue(new Touch { position = pos, phase = TouchPhase.Began });
			touchQueue.Enqueue(new Touch { position = pos, phase = TouchPhase.Ended });
		}

		// Called at the start of each frame: what was queued becomes this frame's input.
		internal static void BeginFrame()
		{
			down.Clear();
			down.UnionWith(queued);
			queued.Clear();
			cur = touchQueue.Count > 0 ? touchQueue.Dequeue() : null;
			if (cur != null)
			{
				Touch t = cur.Value;
				t.deltaPosition = t.phase == TouchPhase.Began ? Vector2.zero : t.position - lastPos;
				cur = t;
				lastPos = t.position;
				mouse = t.position;
			}
		}
	}
}
