using UnityEngine;

/// <summary>
/// <c>Banner</c> class
/// </summary>
public class Banner : MonoBehaviour 
{
	void Start() 
	{
		// The banner text is set once at start from the Launcher language sheet.
		GetComponent<UILabel>().text = Language.Get("banner_text", "Launcher");
	}
}
