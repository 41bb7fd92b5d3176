using UnityEngine;

/// <summary>
/// Exercise menu screen. Its buttons and labels are looked up and written by GeometryExerciseMenuActivity.
/// </summary>
public class ExerciseMenuGUI : Gui
{
	protected override void Awake()
	{
		base.Awake();
		hide();
	}

	/// <summary>
	/// stuff colours every text but the header.
	/// </summary>
	public void SetColors(Color headerBar, Color background, Color headerText, Color stuff)
	{
		getComponentInChildren<UISprite>("HeaderBar").color = headerBar;
		getComponentInChildren<UISprite>("Background").color = background;
		foreach (UILabel label in GetComponentsInChildren<UILabel>(true))
			label.color = stuff;
		getComponentInChildren<UILabel>("HeaderLabel").color = headerText;
	}
}
