/*
 * Runs a timed true/false exercise round on top of the shared ExerciseTFUtils instance, which
 * holds the question state, the timer and the scores. init subscribes the back and home handlers
 * and binds the question box. It then either starts a fresh round or, for a round already under
 * way, restores the check button label. Update ticks the timer while the activity is opened. The
 * check button alternates between grading the answer and advancing, and a time-out presses it for
 * the player. ExerciseNext either shows the results and sends an analytics event, or builds the
 * next question and shows its geometry in the visor.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
 * ExerciseTFActivity.
 */
public class ExerciseTFActivity : Activity {
	// Singleton
	protected static Activity _instance = null;
	public static ExerciseTFActivity instance{
		get{return (ExerciseTFActivity) Activity.getInstanceFromParent("ExerciseTFActivity", ref _instance);}
	}
	
	// GUI
	public ExerciseTFGUI exerciseTFGUI;

	private int rightAnswers;
	private bool _isBackRequest;
	
	//Sample Variables
	bool _isCorrectMode;
	private ExerciseTFUtils exercise;
    private bool isFirstTime;
	//Methods 
	
	void Awake(){
		exerciseTFGUI = GameObject.Find("ExerciseTFGUI").GetComponent<ExerciseTFGUI>();
		exercise = ExerciseTFUtils.getInstance();
	}
	
	void Start () {
		exerciseTFGUI.configureAllButtons(this.gameObject,
		                                  "checkButtonMethod",
		                                  "resetButtonMethod");
	}
	
	// Use this for initialization
	public override bool init(){
		
		if(!base.init())
			return false;
		// Makes the first ExerciseNext after any init skip the loading screen.
		this.isFirstTime = true;
		ActivityManager.getInstance().OnBackRequestTrigger += OnBackRequest;
		ActivityManager.getInstance().OnHomeRequestTrigger += OnHomeRequest;

		exerciseTFGUI.show();
		exercise.SetGUI(exerciseTFGUI.GetComponentInChildren<TFQuestionBoxScript>());
		// exerciseNumber 0 means no question has been built yet; otherwise the round resumes with
		// the button label matching the current mode.
		if (this.exercise.exerciseNumber == 0) {
			this.ExerciseReset();
			StartCoroutine(ExerciseNext());
		} else {
			if (_isCorrectMode) {
				exerciseTFGUI.checkButton.GetComponentInChildren<UILabel> ().text = Language.Get ("next", "ExerciseGeneral").ToUpper ();
			} else {
				exerciseTFGUI.checkButton.GetComponentInChildren<UILabel> ().text = Language.Get ("check", "ExerciseGeneral").ToUpper ();
			}
			exerciseTFGUI.HideResults();
		}

		unfreeze();
		setState = State.OPENED;
		return true;
	}
	
	void Update () {
		// The countdown only advances while the state is OPENED.
		if (this._state == State.OPENED) {
			exercise.CheckTime();
		}
	}
	
	// Finish call when well (user push back)
	public override bool finish(){
		if(!base.finish())
			return false;
		
		ActivityManager.getInstance().OnBackRequestTrigger -= OnBackRequest;
		ActivityManager.getInstance().OnHomeRequestTrigger -= OnHomeRequest;

		exerciseTFGUI.hide();
		
		setState = State.CLOSED;
		return true;
	}

	private void checkButtonMethod() {
		// The first press grades the answer and the second advances to the next question.
		if (_isCorrectMode == false) {
			SetCorrectedMode();
		} else {
			StartCoroutine(ExerciseNext());
		}
	}
	
	private void resetButtonMethod() {
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button, 0.0f, false, 1.0f);
		ExerciseReset();
		
		// Clears the round, then hands control back to the configuration screen and closes this
		// one.
		ExerciseTFConfigurationActivity.instance.init();
		exerciseTFGUI.hide();
		this.finish();
	}
	
	private void SetCorrectedMode() {
		// Stop the clock
		exercise.StopTimer();

		// Save the time of the correct answer to calculate the score
		this.exercise.SaveTime();

		exerciseTFGUI.checkButton.GetComponentInChildren<UILabel>().text = Language.Get("next", "ExerciseGeneral").ToUpper();
		
		// A score is saved only for a correct answer; a wrong answer stores a time but no score.
		if (this.exercise.CheckCorrectness())
		{
			SoundManagerActivity.instance.PlaySound(SoundManagerActivity.exercise_correct, 0.0f, false, 1.0f);
			this.exercise.SaveScore();
			rightAnswers++;
		}
		else 
		{
			SoundManagerActivity.instance.PlaySound(SoundManagerActivity.exercise_wrong, 0.0f, false, 1.0f);
		}
		
		exercise.SetTopLabels(this.exercise.GetRemainingTime(),this.exercise.GetTotalScore(),this.exercise.exerciseNumber);
		// The next press of the check button goes to ExerciseNext.
		_isCorrectMode = true;
	}
	
	
	private void ExerciseReset() {
		this.exercise.ResetTimer();
		rightAnswers = 0;
		this.exercise.exerciseNumber = 0;
		exerciseTFGUI.timeOverObject.SetActive(false);
		// StartRound is called after exerciseNumber has been set to zero.
		this.exercise.StartRound();
		exerciseTFGUI.HideResults();
		_isCorrectMode = false;
	}
	
	private IEnumerator ExerciseNext() {
		exerciseTFGUI.timeOverObject.SetActive(false);

		// Stop the clock while doing the animation between exercises
		exercise.StopTimer();

		exerciseTFGUI.legend.SetActive (false);
		// exerciseNumber counts the questions already built, so it reaches totalExercises once the
		// last question has been answered.
		if (this.exercise.IsRoundFinished()) {
			// El bucle se termina
			float ratio = (float)rightAnswers/(float)exercise.totalExercises;
			Printer.Log("ratio: " + ratio + " (" + rightAnswers + ", " + exercise.totalExercises + ")", Printer.Filter.ANALYTICS);
			/** Analytics */
			Analytics.GetInstance().SendEvent("Exercise", "Finish exercise truefalse", ratio.ToString());
			exerciseTFGUI.SetResultsScore(rightAnswers, exercise.totalExercises-rightAnswers, exercise.GetTotalScore(), exercise.GetTotalTime());
			exerciseTFGUI.ShowResults();
		} else {
			// Left in corrected mode after the results, so the check button cannot grade the last question again.
			_isCorrectMode = false;
			exerciseTFGUI.checkButton.GetComponentInChildren<UILabel>().text = Language.Get("check", "ExerciseGeneral").ToUpper();
            if (isFirstTime)
            {
                this.isFirstTime = false;
            }
            else
            {
                LoadingActivity.instance.ShowLoadingScreen();
                StartCoroutine(CoroutineHack());
            }
			// Seven end-of-frame waits pass before the question is built, while the loading
			// screen, if shown, stays on screen.
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
			// Incremented before the question is built, so exerciseNumber is 1-based for the
			// question on screen.
			this.exercise.exerciseNumber++;
			this.exercise.CalculateNewExercise();
			StartCoroutine(this.exerciseTFGUI.FixQuestionScroll());
			this.exercise.SetTopLabels(this.exercise.GetRemainingTime(),this.exercise.GetTotalScore(),this.exercise.exerciseNumber);
			// Restart the timer
			this.exercise.ResetTimer();
			GameObject geometryObject = GeometryData.getGeometryObject(this.exercise.geo.id);
			GeometryVisorActivity.instance.showGeometry(geometryObject, false, false, true,
			                                            GeometryVisorActivity.Aligment.RIGHT, 50, 0, 25);
			GeometryVisorActivity.instance.setBackground(GeometryVisorActivity.BackgroundType.SOLID);
		}
	}

    private IEnumerator CoroutineHack()
    {
        // Three end-of-frame waits pass before the loading screen's tween begins.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        LoadingActivity.instance.BeginTween();
    }
	
	// Quit
	private void OnBackRequest() {
		// Records which request opened the popup; Exit uses it to go back one step or to pop
		// everything.
		_isBackRequest = true;
		PopupActivity.instance.ShowPopupTwoButtons(Language.Get("close_message", "ExerciseGeneral"), this.gameObject, "Exit");
	}
	
	private void OnHomeRequest() {
		_isBackRequest = false;
		PopupActivity.instance.ShowPopupTwoButtons(Language.Get("close_message", "ExerciseGeneral"), this.gameObject, "Exit");
	}
	
	private void Exit() {
		// The round is reset before leaving, so a later init starts fresh at exerciseNumber 0.
		this.ExerciseReset();
		PopupActivity.instance.ClosePopup();
		ActivityManager.getInstance().OnBackRequestTrigger -= OnBackRequest;
		ActivityManager.getInstance().OnHomeRequestTrigger -= OnHomeRequest;
		if (_isBackRequest)
			ActivityManager.getInstance().back();
		else
			ActivityManager.getInstance().popAll();
	}

	public void ProcessTimeOver() {
		exerciseTFGUI.timeOverObject.SetActive(true);
		// Grades the current answer as if the player had pressed check.
		this.checkButtonMethod();
	}
}
