using UnityEngine;

/// <summary>
/// Main menu screen: a header, the learn, exercises and options buttons on coloured bars, and an
/// exit button. The header text is written by GeometryMainMenuActivity.
/// </summary>
public class MainMenuGUI : Gui
{
	private const string sheet = "Geometry_General";

	// Child "XButton" holds the button, its label is under it; key "x" gives the label's text.
	private static readonly string[] names = { "Learn", "Exercises", "Options", "Exit" };
	private GameObject[] buttons = new GameObject[names.Length];
	private UILabel[] labels = new UILabel[names.Length];

	protected override void Awake()
	{
		base.Awake();
		for (int i = 0; i < names.Length; i++) {
			buttons[i] = getChild(names[i] + "Button");
			labels[i] = buttons[i].GetComponentInChildren<UILabel>(true);
		}
		hide();
	}

	public override void refresh()
	{
		for (int i = 0; i < names.Length; i++)
			labels[i].text = Language.Get(names[i].ToLower(), sheet).ToUpper();
	}

	public void configureAllButtons(GameObject target, string learnMethod, string exercisesMethod, string optionsMethod, string exitMethod)
	{
		string[] methods = { learnMethod, exercisesMethod, optionsMethod, exitMethod };
		for (int i = 0; i < names.Length; i++)
			configureButton(buttons[i], target, methods[i]);
	}

	public void SetColors(Color headerBar, Color learnBar, Color exercisesBar, Color optionsBar, Color optionsButton, Color text)
	{
		getComponentInChildren<UISprite>("HeaderBar").color = headerBar;
		buttons[0].GetComponent<UISprite>().color = learnBar;
		buttons[1].GetComponent<UISprite>().color = exercisesBar;
		getComponentInChildren<UISprite>("OptionsBar").color = optionsBar;
		buttons[2].GetComponent<UISprite>().color = optionsButton;
		getComponentInChildren<UILabel>("HeaderLabel").color = text;
		foreach (UILabel label in labels)
			label.color = text;
	}
}
