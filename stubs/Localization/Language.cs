// Stands in for the localization package's Language: texts by key from the sheets in Resources/Languages.
//
// Sheet format (src/Resources/Languages/<Sheet>.txt, English only): one entry a line, `key=text`,
// split at the first '='; key and text are trimmed of surrounding spaces; `\n` in the text stands
// for a newline; blank lines and lines starting with '#' are ignored.
using System.Collections.Generic;
using UnityEngine;

public static class Language
{
	static readonly Dictionary<string, Dictionary<string, string>> sheets = new Dictionary<string, Dictionary<string, string>>();

	/// <summary>The text of key in sheet; the key itself (with a warning) when the sheet lacks it.</summary>
	public static string Get(string key, string sheet)
	{
		string text;
		if (load(sheet).TryGetValue(key, out text)) return text;
		Debug.LogWarning("Language: no key '" + key + "' in sheet '" + sheet + "'");
		return key;
	}

	static Dictionary<string, string> load(string sheet)
	{
		Dictionary<string, string> entries;
		if (sheets.TryGetValue(sheet, out entries)) return entries;
		entries = new Dictionary<string, string>();
		foreach (string raw in Resources.Load<TextAsset>("Languages/" + sheet).text.Split('\n'))
		{
			string line = raw.Trim();
			int eq = line.IndexOf('=');
			if (eq < 0 || line[0] == '#') continue;
			entries[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
		}
		sheets[sheet] = entries;
		return entries;
	}
}
