using UnityEngine;

/// <summary>
/// Message popup: a text, an accept button and a cancel button shown for two-button popups. Its
/// backdrop (this object) holds the PopupScript.
/// </summary>
public class PopupGUI : Gui
{
	private const string sheet = "ExerciseGeneral";

	private UILabel textLabel;
	private GameObject acceptButton;
	private GameObject cancelButton;

	protected override void Awake()
	{
		base.Awake();
		textLabel = getComponentInChildren<UILabel>("PopupText");
		acceptButton = getChild("PopupAcceptButton");
		cancelButton = getChild("PopupCancelButton");
		hide();
	}

	public override void refresh()
	{
		acceptButton.GetComponentInChildren<UILabel>(true).text = Language.Get("accept", sheet).ToUpper();
		cancelButton.GetComponentInChildren<UILabel>(true).text = Language.Get("cancel", sheet).ToUpper();
	}

	public void SetPopup(string text, bool twoButtons)
	{
		textLabel.text = text;
		cancelButton.SetActive(twoButtons);
	}

	public void configureAllButtons(GameObject target, string acceptMethod, string cancelMethod)
	{
		configureButton(acceptButton, target, acceptMethod);
		configureButton(cancelButton, target, cancelMethod);
	}
}
