/*
 * Collects the solid families, the seconds per answer and the question count, then starts the
 * calculus exercise. init loads time and count from the remembered defaults, shows the GUI, reads
 * the four family toggles and hooks their onChange handlers. Start wires the buttons by method
 * name. The plus and minus buttons move time and count within fixed bounds. The start button runs
 * ProcessOptions, which hands the choice to ExerciseCalculusUtils. Unless no family is picked, it
 * shows the loading screen, and a coroutine then inits the exercise activity and finishes this
 * one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Configuration screen for the calculus exercise. It collects families, answer time and question
/// count, then starts ExerciseCalculusActivity.
/// </summary>
public class ExerciseCalculusConfigurationActivity : Activity
{
	/// <summary>
	/// Time is in seconds and moves in steps of 20 between 60 and 300; from the default of 120
	/// every step lands exactly on a bound.
	/// </summary>
	private const int timeMax = 300;
	private const int timeMin = 60;
	private const int timeStep = 20;

	/// <summary>
	/// The question count moves by one between 2 and 10.
	/// </summary>
	private const int exercisesMax = 10;
	private const int exercisesMin = 2;
	private const int exercisesStep = 1;

	#region static accesors
	/// <summary>
	/// This is passed by ref to getInstanceFromParent together with the class name.
	/// </summary>
	protected static Activity _instance;
	public static ExerciseCalculusConfigurationActivity instance {
		get {
			return (ExerciseCalculusConfigurationActivity) getInstanceFromParent("ExerciseCalculusConfigurationActivity", ref _instance);
		}
	}
	#endregion

	private ExerciseCalculusConfigurationGUI gui;

	private int pickedTime;
	private int pickedExercises;

	// ProcessOptions writes the last started values back, so the screen reopens with them.
	private int timeDefault = 120;
	private int exercisesDefault = 5;

	/// <summary>
	/// Each slot is indexed by a Family value cast to int, so the array must be MAX_FAMILYTYPES
	/// long.
	/// </summary>
	private bool[] pickedFamilies = new bool[(int) ExerciseCalculusUtils.Family.MAX_FAMILYTYPES];

	private void Awake()
	{
		// Awake finds the GUI by object name so that Start and init, which run later, can use it.
		gui = GameObject.Find("ExerciseCalculusConfigurationGUI").GetComponent<ExerciseCalculusConfigurationGUI>();
	}

	private void Start()
	{
		// These strings must match the private method names below, because the buttons reach them
		// as messages and not by reference.
		gui.configureAllButtons(this.gameObject,
		                        "startButtonMethod",
		                        "timeButtonMethod",
		                        "exercisesButtonMethod",
		                        "timeMoreMethod", "timeLessMethod",
		                        "exercisesMoreMethod", "exercisesLessMethod",
		                        "acceptButtonMethod");
	}

	public override bool init()
	{
		if (!base.init()) {
			return false;
		}

		setState = State.OPENING;

		// Each opening starts from the defaults, which hold the values of the last start.
		pickedTime = timeDefault;
		pickedExercises = exercisesDefault;

		// The label gets minutes and seconds, so 140 becomes 2 and 20.
		gui.UpdateTimeLabel(pickedTime / 60, pickedTime % 60);
		gui.UpdateExercisesLabel(pickedExercises);

		gui.show();
		unfreeze();

		// show() rebinds the toggles to the box of the current text direction, so they are read
		// and hooked afterwards. Reading them catches onChange events fired before the hook.
		pickedFamilies[(int) ExerciseCalculusUtils.Family.PRISM] = gui.familyPrismToggle.value;
		pickedFamilies[(int) ExerciseCalculusUtils.Family.REGULAR_POLYHEDRON] = gui.familyRegularToggle.value;
		pickedFamilies[(int) ExerciseCalculusUtils.Family.REVOLUTION] = gui.familyRevolutionToggle.value;
		pickedFamilies[(int) ExerciseCalculusUtils.Family.PYRAMID] = gui.familyPyramidToggle.value;

		EventDelegate.Add(gui.familyPrismToggle.onChange, OnPrismToggle);
		EventDelegate.Add(gui.familyRegularToggle.onChange, OnRegularToggle);
		EventDelegate.Add(gui.familyRevolutionToggle.onChange, OnRevolutionToggle);
		EventDelegate.Add(gui.familyPyramidToggle.onChange, OnPyramidToggle);

		GeometryBarActivity.instance.LoadConfiguration(true, (int) GeometryBarActivity.Configurations.NONE, false);

		setState = State.OPENED;
		return true;
	}

	public override bool finish()
	{
		if (!base.finish()) {
			return false;
		}
		gui.hide();
		setState = State.CLOSED;
		return true;
	}

	#region GUIMethods

	private void startButtonMethod()
	{
		// ProcessOptions runs before the empty check, so the defaults are saved and
		// ConfigureExercise is called even when the start is refused.
		ProcessOptions();

		// An empty family list leaves no solid to ask about, so the exercise is not started.
		if (!pickedFamilies[(int) ExerciseCalculusUtils.Family.REVOLUTION] &&
			!pickedFamilies[(int) ExerciseCalculusUtils.Family.REGULAR_POLYHEDRON] &&
			!pickedFamilies[(int) ExerciseCalculusUtils.Family.PYRAMID] &&
			!pickedFamilies[(int) ExerciseCalculusUtils.Family.PRISM]) {
			PopupActivity.instance.ShowPopupOneButton(Language.Get("error_more_families", "ExerciseGeneral"));
		} else {
			LoadingActivity.instance.ShowLoadingScreen();
			// The exercise is not started here but three frames later, in the coroutine.
			StartCoroutine(CoroutineHack());
		}
	}

	/// <summary>
	/// These frames let the loading screen appear before the exercise screen initializes.
	/// </summary>
	private IEnumerator CoroutineHack() {
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();

		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);
		// The exercise screen is inited before this screen is finished and before the loading
		// tween begins.
		ExerciseCalculusActivity.instance.init();

		Analytics.GetInstance().SendEvent("Exercise", "Begin exercise calculus");

		finish();
		LoadingActivity.instance.BeginTween();
	}

	private void timeButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);
		// ShowPopup is called first, then the content of the time popup is shown.
		gui.ShowPopup();
		gui.ShowPopupTime();
	}

	private void exercisesButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);
		gui.ShowPopup();
		gui.ShowPopupExercises();
	}

	private void timeMoreMethod()
	{
		// 280 passes the check and becomes 300; at 300 the check fails and nothing happens.
		if (pickedTime < timeMax) {
			SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle);
			pickedTime += timeStep;
			gui.UpdateTimeLabel(pickedTime / 60, pickedTime % 60);
		}
	}

	private void timeLessMethod()
	{
		// 80 becomes 60; at 60 the check fails, so the time never drops below the minimum.
		if (pickedTime > timeMin) {
			SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle);
			pickedTime -= timeStep;
			gui.UpdateTimeLabel(pickedTime / 60, pickedTime % 60);
		}
	}

	private void exercisesMoreMethod()
	{
		// From 9 the count becomes 10; at 10 the press has no effect.
		if (pickedExercises < exercisesMax) {
			SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle);
			pickedExercises += exercisesStep;
			gui.UpdateExercisesLabel(pickedExercises);
		}
	}

	private void exercisesLessMethod()
	{
		// From 3 the count becomes 2; at 2 the press has no effect.
		if (pickedExercises > exercisesMin) {
			SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle);
			pickedExercises -= exercisesStep;
			gui.UpdateExercisesLabel(pickedExercises);
		}
	}

	/// <summary>
	/// Both popups' accept buttons send this message.
	/// </summary>
	private void acceptButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);
		// Both popups close here.
		gui.HidePopups();
	}

	/// <summary>
	/// The list is built in a fixed order (prism, revolution, regular polyhedron, pyramid),
	/// whatever order the toggles were clicked in.
	/// </summary>
	private void ProcessOptions()
	{
		List<ExerciseCalculusUtils.Family> families = new List<ExerciseCalculusUtils.Family>();

		if (pickedFamilies[(int) ExerciseCalculusUtils.Family.PRISM]) {
			families.Add(ExerciseCalculusUtils.Family.PRISM);
		}
		if (pickedFamilies[(int) ExerciseCalculusUtils.Family.REVOLUTION]) {
			families.Add(ExerciseCalculusUtils.Family.REVOLUTION);
		}
		if (pickedFamilies[(int) ExerciseCalculusUtils.Family.REGULAR_POLYHEDRON]) {
			families.Add(ExerciseCalculusUtils.Family.REGULAR_POLYHEDRON);
		}
		if (pickedFamilies[(int) ExerciseCalculusUtils.Family.PYRAMID]) {
			families.Add(ExerciseCalculusUtils.Family.PYRAMID);
		}

		// These values are stored so that the next init reopens with them.
		exercisesDefault = pickedExercises;
		timeDefault = pickedTime;

		ExerciseCalculusUtils.getInstance().ConfigureExercise(families, pickedExercises, pickedTime);
	}

	private void OnPrismToggle()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle);
		// UIToggle.current is the toggle whose onChange is firing; each handler writes only its
		// own family's slot.
		pickedFamilies[(int) ExerciseCalculusUtils.Family.PRISM] = UIToggle.current.value;
	}

	private void OnPyramidToggle()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle);
		pickedFamilies[(int) ExerciseCalculusUtils.Family.PYRAMID] = UIToggle.current.value;
	}

	private void OnRegularToggle()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle);
		pickedFamilies[(int) ExerciseCalculusUtils.Family.REGULAR_POLYHEDRON] = UIToggle.current.value;
	}

	private void OnRevolutionToggle()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle);
		pickedFamilies[(int) ExerciseCalculusUtils.Family.REVOLUTION] = UIToggle.current.value;
	}

	#endregion
}
