using UnityEngine;

/// <summary>
/// Top bar: a background with its shadow, back and home buttons, and the bar configurations that
/// GeometryBarActivity adds under it.
/// </summary>
public class BarGUI : Gui
{
	public UISprite backgroundSprite;
	public UISprite shadowSprite;
	public GameObject backButton;
	public GameObject homeButton;

	protected override void Awake()
	{
		base.Awake();
		hide();
	}

	public void configureAllButtons(GameObject target, string backMethod, string homeMethod)
	{
		configureButton(backButton, target, backMethod);
		configureButton(homeButton, target, homeMethod);
	}
}
