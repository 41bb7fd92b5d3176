using System.Collections.Generic;

public class ListUtils
{
	private static ListUtils _instance = null;

	public static ListUtils getInstance()
	{
		if (_instance == null)
			_instance = new ListUtils();
		return _instance;
	}

	/// <summary>
	/// A new List holding the items in random order; the given list is left as it is.
	/// </summary>
	public static List<T> Shuffle<T>(IEnumerable<T> items)
	{
		List<T> list = new List<T>(items);
		for (int i = list.Count - 1; i > 0; i--)
		{
			int j = UnityEngine.Random.Range(0, i + 1);
			T swap = list[i];
			list[i] = list[j];
			list[j] = swap;
		}
		return list;
	}

	/// <summary>
	/// True when every item of subset is in set.
	/// </summary>
	public bool IsContained<T>(IEnumerable<T> subset, List<T> set)
	{
		foreach (T item in subset)
		{
			if (!set.Contains(item))
				return false;
		}
		return true;
	}
}
