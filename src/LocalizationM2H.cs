/*
 * On each enable, fills the sibling Text from Language.Get using both fields; if either field is
 * empty, the text is left unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizationM2H : MonoBehaviour
{
    public string localizedKey;
    public string sheetTitle;
     
	void OnEnable ()
	{
	    if (!string.IsNullOrEmpty(localizedKey) && !string.IsNullOrEmpty(sheetTitle))
	        GetComponent<Text>().text = Language.Get(localizedKey, sheetTitle);
	}
}
