// Stands in for ArabicSupport's ArabicFixer: puts right-to-left text in display order for a left-to-right renderer.
using System.Text.RegularExpressions;

namespace ArabicSupport
{
	public static class ArabicFixer
	{
		const string rtl = "\u0590-\u08FF\uFB1D-\uFDFF\uFE70-\uFEFF";
		static readonly Regex ltrRun = new Regex("[^" + rtl + "\\s]+(?:\\s+[^" + rtl + "\\s]+)*");

		/// <summary>
		/// Each line holding right-to-left letters is reversed, keeping runs of other words (Latin,
		/// numbers) in reading order. Letters are not reshaped.
		/// </summary>
		public static string Fix(string text)
		{
			if (string.IsNullOrEmpty(text) || !Regex.IsMatch(text, "[" + rtl + "]")) return text;
			string[] lines = text.Split('\n');
			for (int i = 0; i < lines.Length; i++)
			{
				char[] c = lines[i].ToCharArray();
				System.Array.Reverse(c);
				lines[i] = ltrRun.Replace(new string(c), m => { char[] r = m.Value.ToCharArray(); System.Array.Reverse(r); return new string(r); });
			}
			return string.Join("\n", lines);
		}
	}
}
