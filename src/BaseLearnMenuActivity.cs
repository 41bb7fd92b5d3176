/*
 * Each learn menu finds LearnMenuGUI once in Awake and fills its colour fields through the
 * subclass's FillColors.
 */
using UnityEngine;

/// <summary>
/// Learn menu base: finds the LearnMenuGUI and colours it on every opening.
/// </summary>
public abstract class BaseLearnMenuActivity : Activity
{
	public LearnMenuGUI LearnMenuGUI_Control;

	protected Color colorBackground;
	protected Color colorHeaderBar;
	protected Color colorHeaderText;
	protected Color colorStuff;

	protected virtual void Awake()
	{
		LearnMenuGUI_Control = GameObject.Find("LearnMenuGUI").GetComponent<LearnMenuGUI>();
		FillColors();
	}

	public override bool init()
	{
		if (!base.init())
			return false;
		// Only reached when base.init accepts, so an activity that is not closed is not
		// recoloured.
		SetColors();
		return true;
	}

	protected virtual void FillColors()
	{
	}

	protected virtual void SetColors()
	{
		LearnMenuGUI_Control.SetColors(colorHeaderBar, colorBackground, colorHeaderText, colorStuff);
	}
}
