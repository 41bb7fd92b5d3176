/*
 * Lets the player set up a matrix exercise series before it starts. Stepper buttons move the time,
 * the number of exercises and the number of characteristics within fixed limits, and toggles
 * record the chosen families and options. Start hands all choices to
 * ExerciseMatrixUtils.ConfigureExercise and saves them as the defaults for the next visit. Then,
 * if at least one family is chosen, it shows the loading screen, and after three frames it opens
 * ExerciseMatrixActivity and closes this screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ExerciseMatrixConfigurationActivity : Activity 
{
	/// <summary>
	/// Time limits in seconds; with step 20 and the default 60, the reachable values are 20, 40,
	/// 60, 80, 100 and 120.
	/// </summary>
	private const int timeMax = 120;
	private const int timeMin = 20;
	private const int timeStep = 20;
	
	/// <summary>
	/// The exercise count stays between 2 and 20.
	/// </summary>
	private const int exercisesMax = 20;
	private const int exercisesMin = 2;
	private const int exercisesStep = 1;
	
	/// <summary>
	/// The characteristic count stays between 1 and 4.
	/// </summary>
	private const int characteristicsMax = 4;
	private const int characteristicsMin = 1;
	private const int characteristicsStep = 1;
	
	protected static Activity _instance;
	public static new ExerciseMatrixConfigurationActivity instance {
		get {
			return (ExerciseMatrixConfigurationActivity) getInstanceFromParent("ExerciseMatrixConfigurationActivity", ref _instance);
		}
		
	}

	private ExerciseMatrixConfigurationGUI ExerciseMatrixConfigurationGUI_Control;
	
	private int pickedTime;
	private int pickedExercises;
	private int pickedCharacteristics;

	/// <summary>
	/// Overwritten by ProcessOptions, so each init starts from the last configuration that was
	/// started.
	/// </summary>
	private int timeDefault = 60;
	private int exercisesDefault = 5;
	private int characteristicsDefault = 2;

	/// <summary>
	/// Indexed by the ExerciseMatrixUtils enums and not reset in init, so they keep the last toggle
	/// states between visits.
	/// </summary>
	private bool[] pickedFamilies = new bool[(int) ExerciseMatrixUtils.Family.MAX_FAMILYTYPES];
	private bool[] pickedOptions = new bool[(int) ExerciseMatrixUtils.Options.MAX_OPTIONS];
	
	private void Awake()
	{
		ExerciseMatrixConfigurationGUI_Control = GameObject.Find("ExerciseMatrixConfigurationGUI").
			GetComponent<ExerciseMatrixConfigurationGUI>();
	}
	
	public override bool init()
	{
		if (!base.init()) {
			return false;
		}
		
		setState = State.OPENING;
		
		pickedTime = timeDefault;
		pickedExercises = exercisesDefault;
		pickedCharacteristics = characteristicsDefault;

		// Splits seconds for the label into minutes and remainder: 60 gives 1 and 0, and 80 gives
		// 1 and 20.
		int minutes = pickedTime/60;
		int seconds = pickedTime - 60 * minutes;

		ExerciseMatrixConfigurationGUI_Control.UpdateTimeLabel(minutes, seconds);
		ExerciseMatrixConfigurationGUI_Control.UpdateExercisesLabel(pickedExercises);
		ExerciseMatrixConfigurationGUI_Control.UpdateCharacteristicsLabel(pickedCharacteristics);
		
		ExerciseMatrixConfigurationGUI_Control.show();
		unfreeze();

		// The handlers read UIToggle.current, the toggle that raised the change, to store its new
		// value.
		EventDelegate.Add (ExerciseMatrixConfigurationGUI_Control.familyPrismToggle.onChange, OnPrismToggle);
		EventDelegate.Add (ExerciseMatrixConfigurationGUI_Control.familyRegularToggle.onChange, OnRegularToggle);
		EventDelegate.Add (ExerciseMatrixConfigurationGUI_Control.familyRevolutionToggle.onChange, OnRevolutionToggle);
		EventDelegate.Add (ExerciseMatrixConfigurationGUI_Control.familyPyramidToggle.onChange, OnPyramidToggle);

		EventDelegate.Add (ExerciseMatrixConfigurationGUI_Control.propertyObliqueToggle.onChange, OnObliqueToggle);
		EventDelegate.Add (ExerciseMatrixConfigurationGUI_Control.propertyIrregularToggle.onChange, OnIrregularToggle);
		
        GeometryBarActivity.instance.LoadConfiguration(true, (int) GeometryBarActivity.Configurations.NONE, false);
		
		setState = State.OPENED;
		return true;
		
	}
	
	public override bool finish()
	{
		if (!base.finish()) {
			return false;
		}
		ExerciseMatrixConfigurationGUI_Control.hide();
		setState = State.CLOSED;
		return true;
		
	}
	
	
	private void Start()
	{
		// Handlers are bound by method name, so these strings must match the method names below.
		ExerciseMatrixConfigurationGUI_Control.configureAllButtons(this.gameObject, 
		                                                      "startButtonMethod", 
		                                                      "timeButtonMethod", 
		                                                      "exercisesButtonMethod", 
		                                                      "characteristicsButtonMethod", 
		                                                      "timeMoreMethod", "timeLessMethod",
		                                                      "exercisesMoreMethod", "exercisesLessMethod",
		                                                      "characteristicsMoreMethod",
		                                                      "characteristicsLessMethod",
		                                                      "acceptButtonMethod");
	}
	
	#region GUIMethods
	
	private void startButtonMethod()
	{
		// Runs before validation, so the utils are configured and the defaults saved even when
		// starting is then refused.
		ProcessOptions();
		
		if (!ProcessErrors()) {
			LoadingActivity.instance.ShowLoadingScreen();
			// The three-frame wait lets the loading screen appear before the exercise screen is
			// built.
			StartCoroutine(CoroutineHack());
		}
	}

	private IEnumerator CoroutineHack() {
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();

		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);
		// The exercise screen opens before this one finishes, and the loading tween starts last.
		ExerciseMatrixActivity.instance.init();

		Analytics.GetInstance().SendEvent("Exercise", "Begin exercise matrix");

		finish();
		LoadingActivity.instance.BeginTween();

	}
	
	/// <summary>
	/// Returns true and shows an error popup when no family is picked; a true result stops the
	/// start.
	/// </summary>
	private bool ProcessErrors()
	{
		bool error = false;
		
		if (!pickedFamilies[(int) ExerciseMatrixUtils.Family.REVOLUTION] && 
			!pickedFamilies[(int) ExerciseMatrixUtils.Family.REGULAR_POLYHEDRON] && 
		    !pickedFamilies[(int) ExerciseMatrixUtils.Family.PYRAMID] &&
			!pickedFamilies[(int) ExerciseMatrixUtils.Family.PRISM]) {
			
			error = true;
			PopupActivity.instance.ShowPopupOneButton(Language.Get("error_more_families","ExerciseGeneral"), null, null, false);
			
		}
		
		return error;
	}
	
	private void timeButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);
		ExerciseMatrixConfigurationGUI_Control.ShowPopup();
		ExerciseMatrixConfigurationGUI_Control.ShowPopupTime();
	}
	
	private void exercisesButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);
		ExerciseMatrixConfigurationGUI_Control.ShowPopup();
		ExerciseMatrixConfigurationGUI_Control.ShowPopupExercises();
	}

	private void characteristicsButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);
		ExerciseMatrixConfigurationGUI_Control.ShowPopup();
		ExerciseMatrixConfigurationGUI_Control.ShowPopupCharacteristics();
	}

	private void timeMoreMethod()
	{
		// Checking before adding keeps pickedTime at or below timeMax, because every reachable
		// value is a multiple of the step: from 100 it goes to 120, and at 120 nothing changes.
		if (pickedTime < timeMax) {

			SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle);

			pickedTime += timeStep;
			
			int minutes = pickedTime/60;
			int seconds = pickedTime - 60 * minutes;
			
			ExerciseMatrixConfigurationGUI_Control.UpdateTimeLabel(minutes, seconds);
		}	
	}
	
	private void timeLessMethod()
	{
		// Mirrors timeMoreMethod: from 20 nothing changes, so pickedTime never drops below
		// timeMin.
		if (pickedTime > timeMin) {

			SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle);

			pickedTime -= timeStep;
			
			int minutes = pickedTime/60;
			int seconds = pickedTime - 60 * minutes;
			
			ExerciseMatrixConfigurationGUI_Control.UpdateTimeLabel(minutes, seconds);
		}
	}
	
	private void exercisesMoreMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle);

		// Capped at exercisesMax; the label is refreshed on every press.
		if (pickedExercises < exercisesMax) {
			pickedExercises++;
		}
		ExerciseMatrixConfigurationGUI_Control.UpdateExercisesLabel(pickedExercises);
	}
	
	private void exercisesLessMethod()
	{
		// Stops at exercisesMin; the sound and label update happen only when the count actually
		// changes.
		if (pickedExercises > exercisesMin) {

			SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle);

			pickedExercises--;
			ExerciseMatrixConfigurationGUI_Control.UpdateExercisesLabel(pickedExercises);
		}
	}
	
	private void characteristicsMoreMethod()
	{
		// Stops at characteristicsMax; the sound and label update happen only on a change.
		if (pickedCharacteristics < characteristicsMax) {

			SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle);

			pickedCharacteristics++;
			ExerciseMatrixConfigurationGUI_Control.UpdateCharacteristicsLabel(pickedCharacteristics);
		}
	}
	
	private void characteristicsLessMethod()
	{
		if (pickedCharacteristics > characteristicsMin) {

			SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle);

			pickedCharacteristics--;
			ExerciseMatrixConfigurationGUI_Control.UpdateCharacteristicsLabel(pickedCharacteristics);
		}
	}
	
	private void errorCloseMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);
		ExerciseMatrixConfigurationGUI_Control.HidePopups();
	}

	private void acceptButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);
		ExerciseMatrixConfigurationGUI_Control.HidePopups();
	}
	
	private void ProcessOptions()
	{
		// Turns the flag array into the list of families that ConfigureExercise receives.
		List <ExerciseMatrixUtils.Family> finalFamilies = new List<ExerciseMatrixUtils.Family>();
		
		if (pickedFamilies[(int) ExerciseMatrixUtils.Family.PRISM]) {
			finalFamilies.Add(ExerciseMatrixUtils.Family.PRISM);
		}
		if (pickedFamilies[(int) ExerciseMatrixUtils.Family.REVOLUTION]) {
			finalFamilies.Add(ExerciseMatrixUtils.Family.REVOLUTION);
		}
		if (pickedFamilies[(int) ExerciseMatrixUtils.Family.REGULAR_POLYHEDRON]) {
			finalFamilies.Add(ExerciseMatrixUtils.Family.REGULAR_POLYHEDRON);
		}
		if (pickedFamilies[(int) ExerciseMatrixUtils.Family.PYRAMID]) {
			finalFamilies.Add(ExerciseMatrixUtils.Family.PYRAMID);
		}
		
		exercisesDefault = pickedExercises;
		characteristicsDefault = pickedCharacteristics;
		timeDefault = pickedTime;

		// Passes the GENERAL threshold, the two option flags, and the picked characteristic count,
		// exercise count and time in seconds.
		ExerciseMatrixUtils.getInstance().ConfigureExercise(finalFamilies, 
		                     ExerciseMatrixUtils.Threshold.GENERAL,
		                     pickedOptions[(int) ExerciseMatrixUtils.Options.OBLIQUE], 
							pickedOptions[(int) ExerciseMatrixUtils.Options.IRREGULAR_BASE],
		                     pickedCharacteristics, 
		                     pickedExercises, pickedTime);
		
	}
	
	private void OnPrismToggle()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle);
		// Stores the new state only; the family list is built when start is pressed.
		pickedFamilies[(int) ExerciseMatrixUtils.Family.PRISM] = UIToggle.current.value;
	}
	
	private void OnPyramidToggle()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle);
		pickedFamilies[(int) ExerciseMatrixUtils.Family.PYRAMID] = UIToggle.current.value;
	}

	private void OnRegularToggle()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle);
		pickedFamilies[(int) ExerciseMatrixUtils.Family.REGULAR_POLYHEDRON] = UIToggle.current.value;
	}

	private void OnRevolutionToggle()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle);
		pickedFamilies[(int) ExerciseMatrixUtils.Family.REVOLUTION] = UIToggle.current.value;
	}
	
	private void OnObliqueToggle()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle);
		// Options are stored the same way and read in ProcessOptions.
		pickedOptions[(int) ExerciseMatrixUtils.Options.OBLIQUE] = UIToggle.current.value;
	}
	
	private void OnIrregularToggle()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle);
		pickedOptions[(int) ExerciseMatrixUtils.Options.IRREGULAR_BASE] = UIToggle.current.value;
	}
	
	#endregion
}
