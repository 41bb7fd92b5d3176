// Stands in for NGUI's helpers: NGUITools and NGUIMath.
using UnityEngine;

public static class NGUITools
{
	/// <summary>The top object of go's hierarchy.</summary>
	public static GameObject GetRoot(GameObject go)
	{
		Transform t = go.transform;
		while (t.parent != null) t = t.parent;
		return t.gameObject;
	}

	/// <summary>A copy of prefab under parent, at its origin with no rotation and unit scale.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
		}
		return go;
	}

	/// <summary>The first T on go or on one of its parents, or null.</summary>
	public static T FindInParents<T>(GameObject go) where T : class
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T c = find<T>(t.gameObject);
			if (c != null) return c;
		}
		return null;
	}

	/// <summary>The first T on go, without making one (a placeholder's GetComponent would).</summary>
	internal static T find<T>(GameObject go) where T : class
	{
		T[] all = go.GetComponents<T>();
		return all.Length > 0 ? all[0] : null;
	}
}

public static class NGUIMath
{
	/// <summary>
	/// The box around the widgets at and below trans (enabled ones on active objects, unless
	/// considerInactive), in trans's local space; an empty box at 0 when there are none.
	/// </summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform trans, bool considerInactive = false)
	{
		bool any = false;
		Vector3 min = Vector3.zero, max = Vector3.zero;
		foreach (UIWidget w in trans.GetComponentsInChildren<UIWidget>(considerInactive))
		{
			if (!considerInactive && !w.enabled) continue;
			Vector4 d = w.drawingDimensions;
			foreach (Vector3 corner in new[] { new Vector3(d.x, d.y), new Vector3(d.z, d.w) })
			{
				Vector3 p = trans.InverseTransformPoint(w.transform.TransformPoint(corner));
				min = any ? Vector3.Min(min, p) : p;
				max = any ? Vector3.Max(max, p) : p;
				any = true;
			}
		}
		return new Bounds((min + max) * 0.5f, max - min);
	}
}
