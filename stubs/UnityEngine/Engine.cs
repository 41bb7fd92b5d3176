// Stands in for the engine's native core: scene roots, life-cycle messages, lookups, placeholders, Instantiate, Destroy, coroutines and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace UnityEngine
{
	/// <summary>
	/// Runs the scene in place of the native engine: roots hold the hierarchy, components are made
	/// by reflection, and life-cycle messages are called by name. Each RunFrame call runs one frame
	/// in this order: Start, Update, coroutines, LateUpdate, end-of-frame coroutines, then destroys
	/// that are due. Objects flagged as placeholders behave differently from anything in Unity.
	/// Looking up a missing child or component on them makes a blank one instead of giving nothing,
	/// and their components get their public reference fields filled.
	/// </summary>
	internal static class Engine
	{
		internal static readonly List<Transform> roots = new List<Transform>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		static bool inFrame, inEndOfFrame;
		internal static bool loading;
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		#region hierarchy
		internal static IEnumerable<Transform> Descendants(Transform t, bool self)
		{
			if (self) yield return t;
			for (int i = 0; i < t.kids.Count; i++) foreach (Transform d in Descendants(t.kids[i], true)) yield return d;
		}

		internal static IEnumerable<Transform> SceneTransforms() => roots.ToArray().SelectMany(r => Descendants(r, true)).Where(t => !t.destroyed);

		internal static IEnumerable<Object> SceneObjects(Type type) =>
			type == typeof(GameObject) ? SceneTransforms().Select(t => t.go).Where(g => g.activeInHierarchy).Cast<Object>()
			: SceneTransforms().Where(t => t.go.activeInHierarchy).SelectMany(t => t.go.components).Where(type.IsInstanceOfType).Cast<Object>();

		static Transform Child(Transform t, string n) => t.kids.FirstOrDefault(k => k.go.name == n);

		internal static Transform FindChild(Transform t, string path)
		{
			foreach (string n in path.Split('/'))
			{
				Transform c = Child(t, n);
				if (c == null)
				{
					// Under a placeholder each missing step of the path is made as a blank child,
					// so the lookup goes on; under any other object a missing step gives null, as
					// Unity's child lookup does.
					if (!t.go.placeholder) return null;
					c = EngineHost.CreatePlaceholder(n, t).tr;
				}
				t = c;
			}
			return t;
		}

		internal static GameObject Find(string name)
		{
			if (!name.Contains('/')) return SceneTransforms().FirstOrDefault(t => t.go.name == name && t.go.activeInHierarchy)?.go;
			string[] parts = name.TrimStart('/').Split('/');
			IEnumerable<Transform> starts = name.StartsWith("/") ? roots.ToArray() : SceneTransforms();
			foreach (Transform s in starts.Where(s => s.go.name == parts[0]))
			{
				Transform t = s;
				for (int i = 1; i < parts.Length && t != null; i++) t = Child(t, parts[i]);
				if (t != null && t.go.activeInHierarchy) return t.go;
			}
			return null;
		}
		#endregion

		#region components
		internal static Component AddComponent(GameObject go, Type type, bool awake)
		{
			if (type == typeof(Transform)) return go.tr;
			if (type == typeof(RectTransform)) return ToRect(go);
			if (type.IsAbstract)
			{
				// Unity refuses every abstract type with this error; only a placeholder gets past
				// it here, by way of Concrete.
				if (!go.placeholder) { Debug.LogError("Cannot add component of type '" + type.Name + "' because it is abstract."); return null; }
				type = Concrete(type);
			}
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!go.components.Any(rc.m_Type0.IsInstanceOfType)) AddComponent(go, rc.m_Type0, awake);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = go;
			go.components.Add(c);
			if (go.placeholder) FillFields(c);
			if (awake && !loading && c is MonoBehaviour mb && go.live) Wake(mb);
			return c;
		}

		static RectTransform ToRect(GameObject go)
		{
			if (go.tr is RectTransform r) return r;
			Transform o = go.tr;
			r = new RectTransform { go = go, p = o.p, kids = o.kids, lp = o.lp, lr = o.lr, ls = o.ls };
			foreach (Transform k in r.kids) k.p = r;
			List<Transform> list = o.p != null ? o.p.kids : roots;
			int i = list.IndexOf(o);
			if (i >= 0) list[i] = r;
			go.components[0] = r;
			go.tr = r;
			o.destroyed = true;
			return r;
		}

		internal static Component GetComponent(GameObject go, Type type, bool create)
		{
			foreach (Component c in go.components) if (type.IsInstanceOfType(c)) return c;
			if (type == typeof(RectTransform) && go.placeholder) return ToRect(go);
			// Only a placeholder gets a component made on request; on an ordinary object a missing
			// type gives null, as Unity's GetComponent always does.
			return create && go.placeholder && typeof(Component).IsAssignableFrom(type) ? AddComponent(go, type, true) : null;
		}

		internal static IEnumerable<Component> InChildren(GameObject go, Type type, bool includeInactive) =>
			Descendants(go.tr, true).Where(t => includeInactive || t.go.activeInHierarchy).SelectMany(t => t.go.components).Where(type.IsInstanceOfType);

		internal static Component GetComponentInChildren(GameObject go, Type type, bool includeInactive)
		{
			Component c = InChildren(go, type, includeInactive).FirstOrDefault();
			if (c != null || !go.placeholder || !typeof(Component).IsAssignableFrom(type)) return c;
			c = InChildren(go, type, true).FirstOrDefault();
			// When a placeholder has no such component anywhere below it, inactive children
			// included, a new blank child named after the type is made to hold one, where Unity
			// would give null.
			return c ?? AddComponent(EngineHost.CreatePlaceholder(type.Name, go.tr), type, true);
		}

		static readonly List<Component> filling = new List<Component>();

		// Fills the scene references a placeholder's component would have had: a blank child per null field.
		// A field of a type already being filled further up gets that component instead (no endless nesting).
		// A field of a game class that the scene holds on an object named after the class gets that one.
		static void FillFields(Component c)
		{
			filling.Add(c);
			try
			{
				for (Type t = c.GetType(); t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(All | BindingFlags.DeclaredOnly))
					{
						if (f.IsInitOnly || f.IsNotSerialized || !f.IsPublic) continue;
						Type ft = f.FieldType;
						// A serialized array is never null in a loaded scene: with no scene content it is empty.
						if (ft.IsArray) { if (f.GetValue(c) == null) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0)); continue; }
						if (ft != typeof(GameObject) && !typeof(Component).IsAssignableFrom(ft)) continue;
						if (f.GetValue(c) != null) continue;
						Component up = filling.LastOrDefault(ft.IsInstanceOfType);
						if (up != null) { f.SetValue(c, up); continue; }
						// A game class that the scene holds on an object named after it is that object's component.
						Component held = ft.Assembly == typeof(Engine).Assembly ? null : SceneTransforms().Where(s => s.go.name == ft.Name).SelectMany(s => s.go.components).FirstOrDefault(ft.IsInstanceOfType);
						if (held != null) { f.SetValue(c, held); continue; }
						GameObject child = EngineHost.CreatePlaceholder(f.Name, c.transform);
						f.SetValue(c, ft == typeof(GameObject) ? child : (object)GetComponent(child, ft, true));
					}
			}
			finally { filling.Remove(c); }
		}

		static readonly Dictionary<Type, Type> concrete = new Dictionary<Type, Type>();
		static ModuleBuilder module;

		// A subclass made at run time whose abstract members do nothing and return defaults.
		static Type Concrete(Type t)
		{
			if (concrete.TryGetValue(t, out Type ct)) return ct;
			module ??= AssemblyBuilder.DefineDynamicAssembly(new AssemblyName("Placeholders"), AssemblyBuilderAccess.Run).DefineDynamicModule("Placeholders");
			TypeBuilder tb = module.DefineType("Blank" + t.Name + concrete.Count, TypeAttributes.Public | TypeAttributes.Class, t);
			tb.DefineDefaultConstructor(MethodAttributes.Public);
			foreach (MethodInfo m in t.GetMethods(All).Where(m => m.IsAbstract))
			{
				MethodAttributes acc = m.Attributes & MethodAttributes.MemberAccessMask;
				if (acc == MethodAttributes.FamORAssem) acc = MethodAttributes.Family;
				MethodBuilder mb = tb.DefineMethod(m.Name, acc | MethodAttributes.Virtual | MethodAttributes.HideBySig, m.ReturnType, m.GetParameters().Select(p => p.ParameterType).ToArray());
				ILGenerator il = mb.GetILGenerator();
				if (m.ReturnType != typeof(void))
				{
					if (m.ReturnType.IsValueType) il.Emit(OpCodes.Ldloc, il.DeclareLocal(m.ReturnType));
					else il.Emit(OpCodes.Ldnull);
				}
				il.Emit(OpCodes.Ret);
				tb.DefineMethodOverride(mb, m);
			}
			return concrete[t] = tb.CreateType();
		}
		#endregion

		#region messages
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Methods(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo[] ms)) return ms;
			ms = new MethodInfo[0];
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && ms.Length == 0; t = t.BaseType)
				ms = t.GetMethods(All | BindingFlags.DeclaredOnly).Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition).ToArray();
			return methods[(type, name)] = ms;
		}

		// Calls a message method (private ones too); exceptions are logged as the engine does.
		internal static object CallMessage(MonoBehaviour mb, string name, object value, bool withValue, out bool found)
		{
			MethodInfo[] ms = Methods(mb.GetType(), name);
			found = ms.Length > 0;
			if (!found) return null;
			MethodInfo m = (withValue && value != null ? ms.FirstOrDefault(x => x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType.IsInstanceOfType(value)) : null)
				?? ms.FirstOrDefault(x => x.GetParameters().Length == 0) ?? ms[0];
			object[] args = null;
			if (m.GetParameters().Length == 1)
			{
				Type pt = m.GetParameters()[0].ParameterType;
				object v = value;
				if (v != null && !pt.IsInstanceOfType(v))
				{
					try { v = Convert.ChangeType(v, pt); }
					catch (Exception) { Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + ": argument type mismatch"); return null; }
				}
				args = new[] { v ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
			}
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
		}

		static void Life(MonoBehaviour mb, string name)
		{
			object r = CallMessage(mb, name, null, false, out bool found);
			if (r is IEnumerator e && mb.go.live) StartCoroutine(mb, e, null);
		}

		internal static void Send(IList<GameObject> gos, string name, object value, SendMessageOptions options)
		{
			bool any = false;
			foreach (GameObject g in gos.ToArray())
			{
				if (g.destroyed || !g.activeInHierarchy) continue;
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
				{
					if (mb.destroyed) continue;
					CallMessage(mb, name, value, true, out bool found);
					any |= found;
				}
			}
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}
		#endregion

		#region activation
		static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; Life(mb, "Awake"); }
			if (mb.on && mb.go.live && !mb.destroyed) Life(mb, "OnEnable");
		}

		static IEnumerable<Transform> ActiveBelow(Transform t) { yield return t; foreach (Transform k in t.kids.ToArray()) if (k.go.self) foreach (Transform d in ActiveBelow(k)) yield return d; }

		internal static void ActivationChanged(GameObject go, bool was)
		{
			bool now = go.live;
			if (was == now || loading) return;
			foreach (Transform t in ActiveBelow(go.tr).ToList())
				foreach (MonoBehaviour mb in t.go.components.OfType<MonoBehaviour>().ToArray())
				{
					if (mb.destroyed) continue;
					if (now) { if (t.go.live) Wake(mb); }
					else
					{
						if (mb.awoken && mb.on) Life(mb, "OnDisable");
						StopCoroutines(mb, c => true);
					}
				}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!(b is MonoBehaviour mb) || b.go == null || !b.go.live || b.destroyed) return;
			if (b.on) Wake(mb);
			else if (mb.awoken) Life(mb, "OnDisable");
		}
		#endregion

		// After a scene load: Awake and OnEnable for everything live that has not woken yet, in hierarchy order.
		internal static void WakeAll()
		{
			foreach (Transform r in roots.ToArray())
				if (r.go.live)
					foreach (Transform t in ActiveBelow(r).ToList())
						foreach (MonoBehaviour mb in t.go.components.OfType<MonoBehaviour>().ToArray())
							if (!mb.destroyed && !mb.awoken && t.go.live) Wake(mb);
		}

		#region destroy and instantiate
		internal static void QueueDestroy(Object o, float t) => pendingDestroy.Add(new KeyValuePair<Object, float>(o, Time.time + t));

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				if (go.live) { go.self = false; ActivationChanged(go, true); }
				List<Transform> all = Descendants(go.tr, true).ToList();
				foreach (Transform t in all)
					foreach (MonoBehaviour mb in t.go.components.OfType<MonoBehaviour>().ToArray())
						if (mb.awoken && !mb.destroyed) Life(mb, "OnDestroy");
				if (go.tr.p != null) go.tr.p.kids.Remove(go.tr); else roots.Remove(go.tr);
				foreach (Transform t in all)
				{
					t.go.destroyed = true;
					foreach (Component c in t.go.components) Gone(c);
				}
			}
			else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (o is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					if (mb.awoken && mb.on && mb.go.live) Life(mb, "OnDisable");
					if (mb.awoken) Life(mb, "OnDestroy");
				}
				c.go.components.Remove(c);
				Gone(c);
			}
			else o.destroyed = true;
		}

		static void Gone(Component c)
		{
			c.destroyed = true;
			if (!(c is MonoBehaviour mb)) return;
			StopCoroutines(mb, x => true);
		}

		static readonly MethodInfo clone = typeof(object).GetMethod("MemberwiseClone", All);

		internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Tuple<Vector3, Quaternion> at)
		{
			if ((object)original == null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.go;
			if (src == null)
			{
				Object copy = (Object)clone.Invoke(original, null);
				copy.Renew();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>();
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = Copy(src, null, map, pairs);
			foreach (KeyValuePair<Component, Component> kv in pairs) CopyFields(kv.Key, kv.Value, map);
			root.name = src.name + "(Clone)";
			Transform rt = root.tr;
			root.asset = false;
			if (parent != null) { rt.p = parent; parent.kids.Add(rt); }
			else roots.Add(rt);
			if (at != null) { rt.position = at.Item1; rt.rotation = at.Item2; }
			else if (parent == null || worldSpace) { rt.position = src.tr.position; rt.rotation = src.tr.rotation; }
			ActivationChanged(root, false);
			return (Object)map[original];
		}

		static GameObject Copy(GameObject s, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject c = new GameObject(s.name, true) { self = s.self, tag = s.tag, layer = s.layer, placeholder = s.placeholder, asset = false };
			if (s.tr is RectTransform) ToRect(c);
			c.tr.lp = s.tr.lp; c.tr.lr = s.tr.lr; c.tr.ls = s.tr.ls;
			if (parent != null) { c.tr.p = parent; parent.kids.Add(c.tr); }
			map[s] = c; map[s.tr] = c.tr;
			if (s.tr is RectTransform) pairs.Add(new KeyValuePair<Component, Component>(s.tr, c.tr));
			foreach (Component sc in s.components.Skip(1))
			{
				Component cc = (Component)Activator.CreateInstance(sc.GetType(), true);
				cc.go = c;
				if (sc is Behaviour sb) ((Behaviour)cc).on = sb.on;
				c.components.Add(cc);
				map[sc] = cc;
				pairs.Add(new KeyValuePair<Component, Component>(sc, cc));
			}
			foreach (Transform k in s.tr.kids) Copy(k.go, c.tr, map, pairs);
			return c;
		}

		static void CopyFields(object s, object c, Dictionary<object, object> map)
		{
			// Every instance field that is not readonly, NonSerialized or a delegate is copied,
			// private ones included. Unity's Instantiate copies only serialized fields, so a plain
			// private field keeps its default in a Unity clone but keeps the source's value here.
			for (Type t = s.GetType(); t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(All | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType))
						f.SetValue(c, Remap(f.GetValue(s), map, 0));
		}

		static object Remap(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			if (v is Object) return map.TryGetValue(v, out object m) ? m : v;
			if (v is Array a)
			{
				Array na = (Array)a.Clone();
				if (!a.GetType().GetElementType().IsPrimitive) for (int i = 0; i < na.Length; i++) na.SetValue(Remap(a.GetValue(i), map, depth), i);
				return na;
			}
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList nl = (IList)Activator.CreateInstance(t);
				foreach (object x in (IList)v) nl.Add(Remap(x, map, depth));
				return nl;
			}
			if (!t.IsValueType && t.IsSerializable && depth < 5 && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly)
			{
				if (map.TryGetValue(v, out object done)) return done;
				object c = clone.Invoke(v, null);
				map[v] = c;
				CopyFieldsPlain(v, c, map, depth + 1);
				return c;
			}
			return v;
		}

		static void CopyFieldsPlain(object s, object c, Dictionary<object, object> map, int depth)
		{
			for (Type t = s.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(All | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsNotSerialized) f.SetValue(c, Remap(f.GetValue(s), map, depth));
		}
		#endregion

		#region coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string method)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (!mb.go.live)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = mb, method = method };
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in coroutines.Where(c => c.owner == mb && which(c)).ToList()) { c.done = true; coroutines.Remove(c); }
		}

		static void Step(Coroutine c)
		{
			while (!c.done)
			{
				if (c.stack.Count == 0) { c.done = true; break; }
				IEnumerator e = c.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); c.done = true; break; }
				if (!more) { c.stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.wait = y;
				c.frame = Time.frameCount + (y is WaitForEndOfFrame && inFrame && !inEndOfFrame ? 0 : 1);
				if (y is WaitForSeconds w) c.until = Time.time + w.seconds;
				return;
			}
			coroutines.Remove(c);
			// A coroutine that waited on this one goes on at once.
			foreach (Coroutine p in coroutines.Where(x => x.wait == c && !x.done).ToList()) Step(p);
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			if (Time.frameCount < c.frame || (c.wait is WaitForEndOfFrame) != endOfFrame) return false;
			switch (c.wait)
			{
				case WaitForSeconds _: return Time.time >= c.until;
				case Coroutine sub: return sub.done;
				default: return true;
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed) { c.done = true; coroutines.Remove(c); continue; }
				if (Ready(c, endOfFrame)) Step(c);
			}
		}
		#endregion

		internal static void RunFrame()
		{
			inFrame = true;
			try
			{
				Input.BeginFrame();
				Time.Advance();
				List<MonoBehaviour> all = SceneTransforms().Where(t => t.go.live).SelectMany(t => t.go.components.OfType<MonoBehaviour>()).ToList();
				bool Runs(MonoBehaviour m) => !m.destroyed && m.on && m.go.live;
				// Only Start, Update and LateUpdate are called each frame; Unity also runs
				// FixedUpdate, physics and rendering, and none of these happens here.
				foreach (MonoBehaviour m in all) if (!m.started && Runs(m)) { m.started = true; Life(m, "Start"); }
				foreach (MonoBehaviour m in all) if (m.started && Runs(m)) Life(m, "Update");
				RunCoroutines(false);
				foreach (MonoBehaviour m in all) if (m.started && Runs(m)) Life(m, "LateUpdate");
				inEndOfFrame = true;
				RunCoroutines(true);
				foreach (KeyValuePair<Object, float> kv in pendingDestroy.ToArray())
					if (kv.Value <= Time.time) { pendingDestroy.Remove(kv); DestroyNow(kv.Key); }
			}
			finally { inFrame = inEndOfFrame = false; }
		}
	}
}
