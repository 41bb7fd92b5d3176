using UnityEngine;

/// <summary>
/// Sits on a popup's backdrop: a click on it closes the popup through OnPopupClose.
/// </summary>
public class PopupScript : MonoBehaviour
{
	public delegate void onPopupClose();
	public onPopupClose OnPopupClose;

	void OnClick()
	{
		if (OnPopupClose != null)
			OnPopupClose();
	}
}
