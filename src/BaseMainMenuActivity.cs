using UnityEngine;

/// <summary>
/// Main menu base: finds the MainMenuGUI, colours it with the subclass's FillColors, and gives
/// each menu button its sound; the exit button asks the ActivityManager to exit.
/// </summary>
public abstract class BaseMainMenuActivity : Activity
{
	protected MainMenuGUI MainMenuGUI_Control;

	protected Color colorHeaderBar;
	protected Color colorLearnBar;
	protected Color colorExercisesBar;
	protected Color colorOptionsBar;
	protected Color colorOptionsButton;
	protected Color colorText;

	protected virtual void Awake()
	{
		MainMenuGUI_Control = GameObject.Find("MainMenuGUI").GetComponent<MainMenuGUI>();
		FillColors();
		MainMenuGUI_Control.SetColors(colorHeaderBar, colorLearnBar, colorExercisesBar, colorOptionsBar, colorOptionsButton, colorText);
	}

	protected virtual void FillColors()
	{
	}

	protected virtual void learnButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);
	}

	protected virtual void exercisesButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);
	}

	protected virtual void optionsButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);
	}

	// Reached by message from the exit button.
	protected void ExitButtonMethod()
	{
		ActivityManager.getInstance().exit();
	}
}
