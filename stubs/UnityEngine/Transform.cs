// Stands in for the engine's Transform and RectTransform: hierarchy, lookups and real local/world placement.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Transform : Component, IEnumerable
	{
		internal Transform p;
		internal List<Transform> kids = new List<Transform>();
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;

		public Transform parent { get => p; set => SetParent(value, true); }
		public Transform root { get { Transform t = this; while (t.p != null) t = t.p; return t; } }
		public int childCount => kids.Count;
		public Transform GetChild(int index) => kids[index];
		public void DetachChildren() { foreach (Transform c in kids.ToArray()) c.SetParent(null, true); }
		public IEnumerator GetEnumerator() { for (int i = 0; i < kids.Count; i++) yield return kids[i]; }
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (newParent == p) return;
			for (Transform t = newParent; t != null; t = t.p) if (t == this) return;
			Vector3 wp = position, sc = lossyScale; Quaternion wr = rotation;
			bool was = go.live, wasAsset = !go.inScene;
			if (p != null) p.kids.Remove(this); else Engine.roots.Remove(this);
			p = newParent;
			go.asset = p == null && wasAsset;
			if (p != null) p.kids.Add(this);
			else if (!wasAsset) Engine.roots.Add(this);
			if (worldPositionStays)
			{
				position = wp; rotation = wr;
				Vector3 ps = p != null ? p.lossyScale : Vector3.one;
				ls = new Vector3(Div(sc.x, ps.x), Div(sc.y, ps.y), Div(sc.z, ps.z));
			}
			if (was != go.live) Engine.ActivationChanged(go, was);
		}
		static float Div(float a, float b) => b == 0f ? a : a / b;

		public Transform Find(string n) => Engine.FindChild(this, n);

		public Vector3 localPosition { get => lp; set => lp = value; }
		/// <summary>
		/// localRotation, localEulerAngles and eulerAngles have no getter in this stub, unlike
		/// Unity, where all three can be read.
		/// </summary>
		public Quaternion localRotation { set => lr = Quaternion.Normalize(value); }
		public Vector3 localScale { get => ls; set => ls = value; }
		public Vector3 localEulerAngles { set => lr = Quaternion.Euler(value); }
		public Vector3 position
		{
			get => p != null ? p.TransformPoint(lp) : lp;
			set => lp = p != null ? p.InverseTransformPoint(value) : value;
		}
		public Quaternion rotation
		{
			get => p != null ? p.rotation * lr : lr;
			set => lr = Quaternion.Normalize(p != null ? Quaternion.Inverse(p.rotation) * value : value);
		}
		public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => p != null ? Vector3.Scale(p.lossyScale, ls) : ls;
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 up => rotation * Vector3.up;
		public Vector3 right => rotation * Vector3.right;

		public Vector3 TransformPoint(Vector3 v) { v = lr * Vector3.Scale(ls, v) + lp; return p != null ? p.TransformPoint(v) : v; }
		public Vector3 InverseTransformPoint(Vector3 v)
		{
			if (p != null) v = p.InverseTransformPoint(v);
			v = Quaternion.Inverse(lr) * (v - lp);
			return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
		}
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}

	public sealed partial class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
	}
}
