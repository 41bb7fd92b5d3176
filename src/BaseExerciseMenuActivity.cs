using UnityEngine;

/// <summary>
/// Exercise menu base; the subclass finds the ExerciseMenuGUI and passes its colours.
/// </summary>
public abstract class BaseExerciseMenuActivity : Activity
{
	protected ExerciseMenuGUI ExerciseMenuGUI_Control;

	protected void SetColors(Color headerBar, Color background, Color headerText, Color stuff)
	{
		ExerciseMenuGUI_Control.SetColors(headerBar, background, headerText, stuff);
	}
}
