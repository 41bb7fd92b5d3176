using ArabicSupport;
using UnityEngine;

/// <summary>
/// Re-shapes the text of the UILabel beside it; ArabicFixer leaves text with no right-to-left
/// letters as it is.
/// </summary>
public class ArabianThingie : MonoBehaviour
{
	public void ForceFix()
	{
		UILabel label = GetComponent<UILabel>();
		label.text = ArabicFixer.Fix(label.text);
	}
}
