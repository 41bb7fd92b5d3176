using UnityEngine;

/// <summary>
/// Shows a message popup over the current screen. Accept sends the given message to the target;
/// cancel and the backdrop only close it.
/// </summary>
public class PopupActivity : Activity
{
	#region static accesors
	protected static Activity _instance = null;
	public static PopupActivity instance
	{
		get
		{
			return (PopupActivity)Activity.getInstanceFromParent("PopupActivity", ref _instance);
		}
	}
	#endregion

	private PopupGUI popupGUI;
	private GameObject target;
	private string acceptMessage;
	private bool closeOnAccept;

	void Awake()
	{
		popupGUI = GameObject.Find("PopupGUI").GetComponent<PopupGUI>();
		popupGUI.configureAllButtons(gameObject, "acceptButtonMethod", "ClosePopup");
		popupGUI.GetComponent<PopupScript>().OnPopupClose += ClosePopup;
	}

	/// <summary>
	/// Without a target, accept only closes the popup.
	/// </summary>
	public void ShowPopupOneButton(string text, GameObject target = null, string acceptMessage = null, bool closeOnAccept = false)
	{
		ShowPopup(text, target, acceptMessage, closeOnAccept, false);
	}

	/// <summary>
	/// Unless closeOnAccept, the target closes the popup itself.
	/// </summary>
	public void ShowPopupTwoButtons(string text, GameObject target, string acceptMessage, bool closeOnAccept = false)
	{
		ShowPopup(text, target, acceptMessage, closeOnAccept, true);
	}

	public void ClosePopup()
	{
		popupGUI.hide();
	}

	private void ShowPopup(string text, GameObject target, string acceptMessage, bool closeOnAccept, bool twoButtons)
	{
		this.target = target;
		this.acceptMessage = acceptMessage;
		this.closeOnAccept = closeOnAccept;
		popupGUI.SetPopup(text, twoButtons);
		popupGUI.show();
	}

	private void acceptButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);
		if (closeOnAccept || target == null)
			ClosePopup();
		if (target != null)
			target.SendMessage(acceptMessage);
	}
}
