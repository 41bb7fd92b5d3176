/*
 * Drives the setup screen for the true/false exercise: toggles for four families and two options,
 * plus stepper popups for time, question count and characteristic count. The toggle handlers copy
 * each toggle's value into the picked arrays. The more/less handlers keep each value within its
 * range and refresh the labels. On start, ProcessOptions configures ExerciseTFUtils and keeps the
 * picks as the next defaults. The screen then shows an error if no family is picked, or shows the
 * loading screen and a few frames later opens ExerciseTFActivity and closes itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
 * ExerciseTFConfigurationActivity.
 */
public class ExerciseTFConfigurationActivity : Activity {
	// Singleton
	protected static Activity _instance = null;
	public static ExerciseTFConfigurationActivity instance{
		get{return (ExerciseTFConfigurationActivity) Activity.getInstanceFromParent("ExerciseTFConfigurationActivity", ref _instance);}
	}
	
	// GUI
	private ExerciseTFConfigurationGUI _exerciseTFConfigurationGUI;

	//--NEW TYPE OF CONFIG SCREEN
	private bool[] _pickedFamilies = new bool[(int) ExerciseTFUtils.Family.MAX_FAMILYTYPES];
	/// <summary>
	/// Seconds; shown as minutes and seconds.
	/// </summary>
	private int _pickedTime;
	private int _pickedExercises;
	private int _pickedCharacteristics;
	private bool[] _pickedOptions = new bool[(int) ExerciseTFUtils.Options.MAX_OPTIONS];

	/// <summary>
	/// ProcessOptions overwrites these defaults, so reopening the screen restores the values of the
	/// last start.
	/// </summary>
	private int timeDefault = 60;
	private int exercisesDefault = 5;
	private int characteristicsDefault = 4;
	/// <summary>
	/// Time runs from 60 to 200 seconds in steps of 20; for example, 200 shows as 3:20.
	/// </summary>
	private const int timeMax = 200;
	private const int timeMin = 60;
	private const int timeStep = 20;
	private const int exercisesMax = 10;
	private const int exercisesMin = 2;
	private const int exercisesStep = 1;
	private const int characteristicsMax = 6;
	private const int characteristicsMin = 3;
	private const int characteristicsStep = 1;

	void Awake(){
		_exerciseTFConfigurationGUI = GameObject.Find("ExerciseTFConfigurationGUI").GetComponent<ExerciseTFConfigurationGUI>();
	}
	
	void Start () {
		_exerciseTFConfigurationGUI.configureAllButtons(this.gameObject,
		                                                "startButtonMethod",
		                                                "timeButtonMethod",
		                                                "exercisesButtonMethod",
		                                                "characteristicsButtonMethod",
		                                                "timeMoreMethod",
		                                                "timeLessMethod",
		                                                "exercisesMoreMethod",
		                                                "exercisesLessMethod",
		                                                "characteristicsMoreMethod",
		                                                "characteristicsLessMethod",
		                                                "acceptButtonMethod");
	}
	
	// Use this for initialization
	public override bool init(){
		if(!base.init())
			return false;

		// GUI

		//--NEW TYPE OF CONFIG SCREEN
		_pickedTime = timeDefault;
		_pickedExercises = exercisesDefault;
		_pickedCharacteristics = characteristicsDefault;

		// Splits the seconds for the label: 80 gives 1 minute and 20 seconds.
		int minutes = _pickedTime/60;
		int seconds = _pickedTime-60*minutes;

		_exerciseTFConfigurationGUI.UpdateTimeLabel(minutes, seconds);
		_exerciseTFConfigurationGUI.UpdateExercisesLabel(_pickedExercises);
		_exerciseTFConfigurationGUI.UpdateCharacteristicsLabel(_pickedCharacteristics);

		_exerciseTFConfigurationGUI.show();
		unfreeze();

		// Handlers are added on every init; each writes the toggle's new value into
		// _pickedFamilies or _pickedOptions.
		EventDelegate.Add(_exerciseTFConfigurationGUI.familyPrismToggle.onChange, OnPrismToggle);
		EventDelegate.Add(_exerciseTFConfigurationGUI.familyRegularToggle.onChange, OnRegularToggle);
		EventDelegate.Add(_exerciseTFConfigurationGUI.familyRevolutionToggle.onChange, OnRevolutionToggle);
		EventDelegate.Add(_exerciseTFConfigurationGUI.familyPyramidToggle.onChange, OnPyramidToggle);
		EventDelegate.Add(_exerciseTFConfigurationGUI.propertyObliqueToggle.onChange, OnObliqueToggle);
		EventDelegate.Add(_exerciseTFConfigurationGUI.propertyIrregularToggle.onChange, OnIrregularToggle);
		
		//Toggle bar for exercise
		GeometryBarActivity.instance.LoadConfiguration(true, (int) GeometryBarActivity.Configurations.NONE, false);
		
		setState = State.OPENED;
		return true;
	}
	
	// Finish call when well (user push back)
	public override bool finish(){
		if(!base.finish())
			return false;

		_exerciseTFConfigurationGUI.hide();
		
		setState = State.CLOSED;
		return true;
	}
	
	private void startButtonMethod() {

		// Runs before the check, so ExerciseTFUtils is configured and the defaults are saved even
		// when the error popup then blocks the start.
		ProcessOptions();

		// The characteristic count cannot go below 3 through these controls, so the error shows
		// whenever no family is picked.
		if (!_pickedFamilies[(int) ExerciseTFUtils.Family.REVOLUTION] && !_pickedFamilies[(int) ExerciseTFUtils.Family.REGULAR_POLYHEDRON] && !_pickedFamilies[(int) ExerciseTFUtils.Family.PYRAMID] && !_pickedFamilies[(int) ExerciseTFUtils.Family.PRISM] && (_pickedCharacteristics > 2)) {
			PopupActivity.instance.ShowPopupOneButton(Language.Get("error_more_families", "ExerciseGeneral"));
		} else {
			LoadingActivity.instance.ShowLoadingScreen();
			// Starting one frame later lets the loading screen appear before the exercise is set
			// up.
			StartCoroutine(CoroutineHack());
		}
	}

    private IEnumerator CoroutineHack()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0.0f, false, 1.0f);
        // The exercise activity is initialised before this screen finishes, while the loading
        // screen is still up.
        ExerciseTFActivity.instance.init();

        /** Analytics */
        Analytics.GetInstance().SendEvent("Exercise", "Begin exercise truefalse");
        this.finish();
        LoadingActivity.instance.BeginTween();
    }
	
	private void timeButtonMethod() {
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button, 0.0f, false, 1.0f);

		_exerciseTFConfigurationGUI.ShowPopup();
		_exerciseTFConfigurationGUI.ShowPopupTime();

	}
	
	private void exercisesButtonMethod() {
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button, 0.0f, false, 1.0f);

		_exerciseTFConfigurationGUI.ShowPopup();
		_exerciseTFConfigurationGUI.ShowPopupExercises();
	}
	private void characteristicsButtonMethod() {
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button, 0.0f, false, 1.0f);

		_exerciseTFConfigurationGUI.ShowPopup();
		_exerciseTFConfigurationGUI.ShowPopupCharacteristics();
	}
	
	private void timeMoreMethod() {
		// At the upper bound no step is taken and no sound plays, but the label is still redrawn.
		if (_pickedTime < timeMax) {
			SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle, 0.0f, false, 1.0f);
			_pickedTime += timeStep;
		}
		int minutes = _pickedTime/60;
		int seconds = _pickedTime-60*minutes;
		
		_exerciseTFConfigurationGUI.UpdateTimeLabel(minutes, seconds);
	}
	
	private void timeLessMethod() {
		// At the lower bound nothing happens; here the label is redrawn only when the value
		// changes.
		if (_pickedTime > timeMin) {
			SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle, 0.0f, false, 1.0f);

			_pickedTime -= timeStep;
			int minutes = _pickedTime/60;
			int seconds = _pickedTime-60*minutes;
			
			_exerciseTFConfigurationGUI.UpdateTimeLabel(minutes, seconds);
		}
	}
	
	private void exercisesMoreMethod() {
		// The question count stays within 2 to 10.
		if (_pickedExercises < exercisesMax) {
			SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle, 0.0f, false, 1.0f);

			_pickedExercises++;
			_exerciseTFConfigurationGUI.UpdateExercisesLabel(_pickedExercises);
		}
	}
	
	private void exercisesLessMethod() {
		if (_pickedExercises > exercisesMin) {
			SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle, 0.0f, false, 1.0f);

			_pickedExercises--;
			_exerciseTFConfigurationGUI.UpdateExercisesLabel(_pickedExercises);
		}
	}
	
	private void characteristicsMoreMethod() {
		// The characteristic count stays within 3 to 6.
		if (_pickedCharacteristics < characteristicsMax) {
			SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle, 0.0f, false, 1.0f);

			_pickedCharacteristics++;
			_exerciseTFConfigurationGUI.UpdateCharacteristicsLabel(_pickedCharacteristics);
		}
	}
	
	private void characteristicsLessMethod() {
		if (_pickedCharacteristics > characteristicsMin) {
			SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle, 0.0f, false, 1.0f);

			_pickedCharacteristics--;
			_exerciseTFConfigurationGUI.UpdateCharacteristicsLabel(_pickedCharacteristics);
		}
	}
	
	private void errorCloseMethod() {
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button, 0.0f, false, 1.0f);

		_exerciseTFConfigurationGUI.HidePopups();
	}
	
	private void acceptButtonMethod() {
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button, 0.0f, false, 1.0f);

		// Closes whichever stepper popup is open; the picked value has already been stored by the
		// more/less handlers.
		_exerciseTFConfigurationGUI.HidePopups();
	}

	private void ProcessOptions() {

		// Families are added in the order PRISM, REVOLUTION, REGULAR_POLYHEDRON, PYRAMID. The two
		// option flags are passed as the fourth and fifth arguments.
		List<ExerciseTFUtils.Family> families = new List<ExerciseTFUtils.Family>();
		if(_pickedFamilies[(int) ExerciseTFUtils.Family.PRISM]) {
			families.Add(ExerciseTFUtils.Family.PRISM);
		} 
		if(_pickedFamilies[(int) ExerciseTFUtils.Family.REVOLUTION]) {
			families.Add(ExerciseTFUtils.Family.REVOLUTION);
		} 
		if(_pickedFamilies[(int) ExerciseTFUtils.Family.REGULAR_POLYHEDRON]) {
			families.Add(ExerciseTFUtils.Family.REGULAR_POLYHEDRON);
		} 
		if(_pickedFamilies[(int) ExerciseTFUtils.Family.PYRAMID]) {
			families.Add(ExerciseTFUtils.Family.PYRAMID);
		}

		this.exercisesDefault = _pickedExercises;
		this.characteristicsDefault = _pickedCharacteristics;
		this.timeDefault = _pickedTime;
		// The picked time is passed in seconds, matching the range 60 to 200.
		ExerciseTFUtils.getInstance().ConfigureExercise(families,
		ExerciseTFUtils.Threshold.GENERAL,
		                                              _pickedOptions[(int) ExerciseTFUtils.Options.OBLIQUE],
		                                              _pickedOptions[(int) ExerciseTFUtils.Options.IRREGULAR_BASE],
		                                              _pickedCharacteristics,
		                                              _pickedExercises,
		                                              _pickedTime);
	}

	private void OnPrismToggle() {
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle, 0.0f, false, 1.0f);
		// UIToggle.current is the toggle raising the onChange event, so its value is the new
		// state.
		_pickedFamilies[(int) ExerciseTFUtils.Family.PRISM] = UIToggle.current.value;
	}
	
	private void OnPyramidToggle() {
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle, 0.0f, false, 1.0f);
		_pickedFamilies[(int) ExerciseTFUtils.Family.PYRAMID] = UIToggle.current.value;
	}
	
	private void OnRegularToggle() {
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle, 0.0f, false, 1.0f);
		_pickedFamilies[(int) ExerciseTFUtils.Family.REGULAR_POLYHEDRON] = UIToggle.current.value;
	}
	
	private void OnRevolutionToggle() {
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle, 0.0f, false, 1.0f);
		_pickedFamilies[(int) ExerciseTFUtils.Family.REVOLUTION] = UIToggle.current.value;
	}

	private void OnObliqueToggle() {
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle, 0.0f, false, 1.0f);
		_pickedOptions[(int) ExerciseTFUtils.Options.OBLIQUE] = UIToggle.current.value;
	}
	
	private void OnIrregularToggle() {
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle, 0.0f, false, 1.0f);
		_pickedOptions[(int) ExerciseTFUtils.Options.IRREGULAR_BASE] = UIToggle.current.value;
	}
}
