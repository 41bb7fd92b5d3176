using System;
using UnityEngine;

/// <summary>
/// Depth-first searches of a transform's descendants.
/// </summary>
public static class Extensions
{
	/// <summary>
	/// The first descendant with that name, else t.Find(name).
	/// </summary>
	public static Transform FindChildByName(this Transform t, string name)
	{
		return Search(t, child => child.name == name) ?? t.Find(name);
	}

	/// <summary>
	/// The first descendant whose name starts with prefix, else null.
	/// </summary>
	public static Transform FindChildStartingWith(this Transform t, string prefix)
	{
		return Search(t, child => child.name.StartsWith(prefix));
	}

	private static Transform Search(Transform t, Func<Transform, bool> match)
	{
		foreach (Transform child in t)
		{
			if (match(child))
				return child;
			Transform found = Search(child, match);
			if (found != null)
				return found;
		}
		return null;
	}
}
