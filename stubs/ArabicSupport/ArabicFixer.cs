// Stands in for ArabicSupport's ArabicFixer: puts right-to-left text in display order for a left-to-right renderer.
namespace ArabicSupport
{
	public static class ArabicFixer
	{
		/// <summary>The language sheets are English only: there is no right-to-left text, so text comes back as it is.</summary>
		public static string Fix(string text) { return text; }
	}
}
