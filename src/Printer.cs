using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Debug log that prints only the categories in filter, with the time and the caller's place.
/// </summary>
public class Printer
{
	[Flags]
	public enum Filter {FLOW = 1, INPUT = 2, EXERCISE = 4, ANALYTICS = 8};

	public static bool showTime;
	public static bool showTag;
	public static Filter filter;

	public static void Log(string message, Filter category = Filter.FLOW, [CallerFilePath] string file = "", [CallerLineNumber] int line = 0)
	{
		if ((filter & category) == 0)
			return;
		string head = showTime ? Time.time.ToString("F2") + " " : "";
		if (showTag)
			head += Path.GetFileName(file) + ": Line " + line + " ";
		Debug.Log(head + message);
	}
}
