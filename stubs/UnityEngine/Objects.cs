// Stands in for the engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, coroutines and script attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public partial class Object
	{
		static int nextId;
		int id = ++nextId;
		internal bool destroyed;
		internal void Renew() { id = ++nextId; destroyed = false; }
		string objName = "";
		public virtual string name { get => objName; set => objName = value; }
		public override int GetHashCode() => id;
		public override bool Equals(object o) => o is Object u ? this == u : o == null && destroyed;
		public override string ToString() => name + " (" + GetType().FullName + ")";
		static bool IsNull(Object o) => (object)o == null || o.destroyed;
		public static bool operator ==(Object a, Object b) { bool an = IsNull(a), bn = IsNull(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Engine.QueueDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }
		public static Object Instantiate(Object original) => Engine.Instantiate(original, null, false, null);
		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
	}

	public sealed partial class GameObject : Object
	{
		internal Transform tr;
		internal readonly List<Component> components = new List<Component>();
		internal bool self = true, placeholder, asset;
		/// <summary>
		/// Any int is kept as the layer here, whereas Unity accepts only layers 0 to 31 and reports
		/// an error for others.
		/// </summary>
		public int layer { get; set; }
		/// <summary>
		/// Any string is kept as the tag in this stub, unlike Unity, which throws when the tag is
		/// not defined in the project's tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			this.asset = asset;
			tr = new Transform();
			tr.go = this;
			components.Add(tr);
			if (!asset) Engine.roots.Add(tr);
		}

		public Transform transform => tr;
		public GameObject gameObject => this;
		public bool activeSelf => self;
		public bool activeInHierarchy => self && (tr.parent == null || tr.parent.gameObject.activeInHierarchy);
		// Live: active in a scene (not a Resources asset); only live objects get life-cycle messages.
		internal bool live => activeInHierarchy && !tr.root.gameObject.asset;
		internal bool inScene => !tr.root.gameObject.asset;

		public void SetActive(bool value)
		{
			if (self == value) return;
			bool was = live;
			self = value;
			Engine.ActivationChanged(this, was);
		}
		/// <summary>
		/// The body is empty, so nothing is posed, whereas Unity sets the object's animated
		/// properties to the clip's values at that time.
		/// </summary>
		public void SampleAnimation(AnimationClip clip, float time) { }
		public Camera camera => GetComponent<Camera>();

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type) => Engine.AddComponent(this, type, true);
		public Component GetComponent(Type type) => Engine.GetComponent(this, type, true);
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public Component GetComponentInChildren(Type type, bool includeInactive) => Engine.GetComponentInChildren(this, type, includeInactive);
		public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T), false);
		public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => Engine.InChildren(this, typeof(T), includeInactive).Cast<T>().ToArray();

		public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => Engine.Send(new[] { this }, methodName, value, options);

		public static GameObject Find(string name) => Engine.Find(name);
	}

	public partial class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go.tr;
		public override string name { get => go.name; set => go.name = value; }
		public T GetComponent<T>() => go.GetComponent<T>();
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
		public T GetComponentInChildren<T>(bool includeInactive) => go.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
	}

	public partial class Behaviour : Component
	{
		internal bool on = true;
		public bool enabled
		{
			get => on;
			set { if (on == value) return; on = value; Engine.EnabledChanged(this); }
		}
	}

	public partial class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public static void print(object message) => Debug.Log(message);

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			object r = Engine.CallMessage(this, methodName, value, true, out bool found);
			if (!found) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return r is IEnumerator e ? Engine.StartCoroutine(this, e, methodName) : null;
		}
		public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, c => c.method == methodName);
	}

	public sealed partial class WaitForEndOfFrame { }
	public sealed partial class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed partial class Coroutine
	{
		internal MonoBehaviour owner;
		internal string method;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal int frame;
		internal float until;
		internal bool done;
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed partial class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed partial class RequireComponent : Attribute
	{
		public Type m_Type0;
		/// <summary>
		/// Only the one-type constructor exists here, whereas Unity also takes two or three
		/// required types through m_Type1 and m_Type2.
		/// </summary>
		public RequireComponent(Type t) { m_Type0 = t; }
	}
	[AttributeUsage(AttributeTargets.Class)] public sealed partial class AddComponentMenu : Attribute
	{
		/// <summary>
		/// Both arguments are dropped here, unlike Unity, which keeps them as componentMenu and
		/// componentOrder.
		/// </summary>
		public AddComponentMenu(string menuName, int order) { }
	}
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public partial class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
}
