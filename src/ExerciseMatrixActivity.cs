/*
 * Runs the matrix exercise screen on top of the shared ExerciseMatrixUtils instance. init shows
 * the GUI and hooks the back and home triggers. It then either starts a fresh series or, when an
 * exercise is already in progress, only restores the legend and check button for the current mode.
 * The check button alternates through inCorrectMode: the first press stops the clock, saves the
 * time and, if the matrix is right, the score, and the next press runs ExerciseNext, which builds
 * a new exercise or shows the results once the round is finished. Update drives the countdown
 * while the screen is open.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ExerciseMatrixActivity : Activity 
{
	protected static Activity _instance;
	public static new ExerciseMatrixActivity instance {
		get {
			return (ExerciseMatrixActivity) getInstanceFromParent("ExerciseMatrixActivity", 
                                                                              ref _instance);
		}
	}
	
	public ExerciseMatrixGUI exerciseMatrixGUI;
	private int rightAnswers;
	private bool wasBackRequest;
	/// <summary>
	/// True after an answer has been checked and before the next exercise starts; decides what the
	/// check button does and which label it shows.
	/// </summary>
	private bool inCorrectMode;
	
	private ExerciseMatrixUtils exercise;
	private GameObject tutorial;
	
	/// <summary>
	/// Lets the first ExerciseNext after init skip the loading screen.
	/// </summary>
	private bool isFirstTime;

	private void Start(){
		// Buttons are bound by method name, so renaming checkButtonMethod or resetButtonMethod
		// breaks them.
		exerciseMatrixGUI.configureAllButtons(this.gameObject, "checkButtonMethod", "resetButtonMethod");
	}

	private void Awake()
	{
		exerciseMatrixGUI = GameObject.Find("ExerciseMatrixGUI").GetComponent<ExerciseMatrixGUI>();
		exercise = ExerciseMatrixUtils.getInstance();

        tutorial = TutorialActivity.instance.tutorialGUI.transform.FindChildByName("TutorialMatrix").gameObject;
        if (!GeometryPlayerPrefs.tutorialMatrixFinished) {
            tutorial.transform.FindChildByName("TutorialLabel").GetComponent<UILabel>().text = 
                Language.Get("drag_info","ExerciseMatrix");
        }
	}
	
	public override bool init()
	{
		if (!base.init()) {
			return false;
		}
		
		setState = State.OPENING;	

        GeometryBarActivity.instance.LoadConfiguration(true, (int) GeometryBarActivity.Configurations.EXERCISE_MATRIX, false);

		isFirstTime = true;
		
		// Subscribe to trigger methods
		ActivityManager.getInstance().OnBackRequestTrigger += this.OnBackRequest;
		ActivityManager.getInstance().OnHomeRequestTrigger += this.OnHomeRequest;
		
		exerciseMatrixGUI.show();
		exercise.SetGUI(exerciseMatrixGUI.GetComponentInChildren<MatrixQuestionBoxScript>(),
			exerciseMatrixGUI.GetComponentInChildren<MatrixMatrixBoxScript>());
		
		// exerciseNumber stays above zero after this activity finishes, as in SwitchToMatrixVisor,
		// so reopening resumes the same exercise instead of starting over.
		if (exercise.exerciseNumber == 0) {
			ExerciseReset();
			StartCoroutine(ExerciseNext());
		} else {
			if (inCorrectMode) {
				exerciseMatrixGUI.ShowLegend(false);	
				exerciseMatrixGUI.checkButton.GetComponentInChildren<UILabel>().text = 
					Language.Get("next", "ExerciseGeneral").ToUpper();
			} else {
				exerciseMatrixGUI.ShowLegend(true);	
				exerciseMatrixGUI.checkButton.GetComponentInChildren<UILabel>().text = 
					Language.Get("check", "ExerciseGeneral").ToUpper();
			}
			exerciseMatrixGUI.HideResults();
		}
        if (!GeometryPlayerPrefs.tutorialMatrixFinished) {
            TutorialActivity.instance.tutorialGUI.ShowTutorialMatrix();
        }
		unfreeze();
		
		setState = State.OPENED;
		return true;
	}
	
	private void Update()
	{
		// Ticks only while opened, so the clock does not run while the screen is opening or
		// closed.
		if (_state == State.OPENED) {
			exercise.CheckTime();
		}
	}
	
	public override bool finish()
	{
		if (!base.finish()) {
			return false;
		}
		ActivityManager.getInstance().OnBackRequestTrigger -= this.OnBackRequest;
		ActivityManager.getInstance().OnHomeRequestTrigger -= this.OnHomeRequest;
		
		TutorialActivity.instance.tutorialGUI.ForceHideTutorialMatrix();
		exerciseMatrixGUI.hide();
		setState = State.CLOSED;
		return true;	
	}
	
	#region GUIMethods
	
	private void checkButtonMethod()
	{
		if (!inCorrectMode) {
			SetCorrectedMode();
		} else {
			StartCoroutine(ExerciseNext());
		}
	}
	
	private void SetCorrectedMode()
	{
		exerciseMatrixGUI.ShowLegend(false);
		exercise.StopTimer();
		exercise.SaveTime();
		
		if (exerciseMatrixGUI.GetComponentInChildren<MatrixMatrixBoxScript>().CheckCorrectness()) {
			SoundManagerActivity.instance.PlaySound(SoundManagerActivity.exercise_correct);
            exercise.SaveScore();
            // rightAnswers counts only correct answers; it feeds the ratio and the results shown
            // at round end.
            rightAnswers++;
		} else {
			SoundManagerActivity.instance.PlaySound(SoundManagerActivity.exercise_wrong);
		}

		exerciseMatrixGUI.checkButton.GetComponentInChildren<UILabel>().text = 
			Language.Get("next", "ExerciseGeneral").ToUpper();

		
		exercise.SetTopLabels(exercise.GetRemainingTime(), exercise.GetTotalScore(), 
			exercise.exerciseNumber);
		
		inCorrectMode = true;
	}

	private void resetButtonMethod() {
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);
		ExerciseReset();
		ExerciseMatrixConfigurationActivity.instance.init();
		exerciseMatrixGUI.hide();
		finish();
	}
	
	private void ExerciseReset()
	{
		exercise.ResetTimer();
		rightAnswers = 0;
		exercise.exerciseNumber = 0;
		exerciseMatrixGUI.timeOverObject.SetActive(false);
		exerciseMatrixGUI.HideResults();
		inCorrectMode = false;
	}
	
	private IEnumerator ExerciseNext()
	{
		inCorrectMode = false;
		exerciseMatrixGUI.timeOverObject.SetActive(false);
		exercise.StopTimer();
		exerciseMatrixGUI.ShowLegend(true);
		
		if (exercise.IsRoundFinished()) {
			// Cast to float so that 3 right out of 5 gives 0.6 rather than integer division's 0.
			float ratio = (float)rightAnswers / exercise.totalExercises;
			Analytics.GetInstance().SendEvent("Exercise", "Finish exercise matrix", ratio.ToString());
			
			exerciseMatrixGUI.SetResultsScore(rightAnswers, exercise.totalExercises - 
				rightAnswers, exercise.GetTotalScore(), exercise.GetTotalTime());
			exerciseMatrixGUI.ShowResults();
			
		} else {
			exerciseMatrixGUI.checkButton.GetComponentInChildren<UILabel>().text = 
				Language.Get("check", "ExerciseGeneral").ToUpper();
			if(isFirstTime)
			{
				isFirstTime = false;
			}
			else{
				LoadingActivity.instance.ShowLoadingScreen();
				StartCoroutine(CoroutineHack());
			}

			// Several frames pass so the loading screen is drawn before the new exercise is built.
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();

			// Incremented before the exercise is built, so exerciseNumber is the 1-based number of
			// the exercise on screen.
			exercise.exerciseNumber ++;
			exercise.CalculateNewExercise();

			exercise.SetTopLabels(exercise.GetRemainingTime(), exercise.GetTotalScore(), 
				exercise.exerciseNumber);
			// The clock restarts only after the new exercise and the labels are in place.
			exercise.ResetTimer();
		}
	}
	
	/// <summary>
	/// Waits three frames after the loading screen is shown, then starts its tween.
	/// </summary>
	private IEnumerator CoroutineHack() {
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		LoadingActivity.instance.BeginTween();
	}
	
	#endregion
	
	private void OnBackRequest()
	{
		wasBackRequest = true;
		// On confirmation the popup calls Exit by name; wasBackRequest records which request
		// opened it.
		PopupActivity.instance.ShowPopupTwoButtons(Language.Get("close_message", "ExerciseGeneral"),
	                                      this.gameObject, "Exit", false);
	}
	
	private void OnHomeRequest()
	{
		wasBackRequest = false;
		PopupActivity.instance.ShowPopupTwoButtons(Language.Get("close_message", "ExerciseGeneral"),
	                                      this.gameObject, "Exit", false);
	}
	
	private void Exit()
	{
		ExerciseReset();
		PopupActivity.instance.ClosePopup();
		
		// Also removed in finish; removing a handler that is not subscribed does nothing in C#.
		ActivityManager.getInstance().OnBackRequestTrigger -= this.OnBackRequest;
		ActivityManager.getInstance().OnHomeRequestTrigger -= this.OnHomeRequest;
		
		
		// A back request returns one activity, a home request pops all of them.
		if (wasBackRequest) {
			ActivityManager.getInstance().back();	
		} else {
			ActivityManager.getInstance().popAll();	
		}
		
	}

	/// <summary>
	/// Shows the chosen geometry centred in the visor on a gradient background, opens the matrix
	/// visor and finishes this screen; the exercise state in the shared utils is kept for the
	/// return.
	/// </summary>
	public void SwitchToMatrixVisor(string whichGeo = "geo1") {
		GameObject go = GeometryData.getGeometryObject (whichGeo);

		GeometryVisorActivity.instance.showGeometry (
			go,false,true,true
			,GeometryVisorActivity.Aligment.CENTER, 0, 0, 35);
		GeometryVisorActivity.instance.setBackground (GeometryVisorActivity.BackgroundType.GRADIENT);
		MatrixVisorActivity.instance.init ();
		finish();
	}

	/// <summary>
	/// Reached when the countdown runs out; marks time over and then runs the same path as pressing
	/// check.
	/// </summary>
	public void ProcessTimeOver() {
        exerciseMatrixGUI.timeOverObject.SetActive(true);
        checkButtonMethod ();
    }
}
