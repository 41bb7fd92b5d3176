using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Screen for the calculus exercise. It drives the ExerciseCalculusUtils timer and score, the
/// check/next toggle, and the results view.
/// </summary>
public class ExerciseCalculusActivity : Activity
{
	#region static accesors
	protected static Activity _instance;
	public static ExerciseCalculusActivity instance {
		get {
			return (ExerciseCalculusActivity) getInstanceFromParent("ExerciseCalculusActivity", ref _instance);
		}
	}
	#endregion

	public ExerciseCalculusGUI exerciseCalculusGUI;
	private int rightAnswers;
	private bool wasBackRequest;
	/// <summary>
	/// When true, the answer has been checked and the same button advances to the next question.
	/// </summary>
	private bool inCorrectMode;

	private ExerciseCalculusUtils exercise;

	private bool isFirstTime;

	private void Awake()
	{
		exerciseCalculusGUI = GameObject.Find("ExerciseCalculusGUI").GetComponent<ExerciseCalculusGUI>();
		exercise = ExerciseCalculusUtils.getInstance();
	}

	public override bool init()
	{
		if (!base.init()) {
			return false;
		}

		setState = State.OPENING;

		isFirstTime = true;

		ActivityManager.getInstance().OnBackRequestTrigger += this.OnBackRequest;
		ActivityManager.getInstance().OnHomeRequestTrigger += this.OnHomeRequest;

		exerciseCalculusGUI.show();
		// Wired after show(), which picks the reset button of the current text direction.
		exerciseCalculusGUI.configureAllButtons(this.gameObject, "checkButtonMethod", "resetButtonMethod");
		exercise.SetGUI(exerciseCalculusGUI.GetComponentInChildren<CalculusQuestionBoxScript>());

		// When exerciseNumber is 0, a new round starts. Otherwise the current question resumes
		// and only the button label is restored.
		if (exercise.exerciseNumber == 0) {
			ExerciseReset();
			StartCoroutine(ExerciseNext());
		} else {
			exerciseCalculusGUI.checkButton.GetComponentInChildren<UILabel>().text =
				Language.Get(inCorrectMode ? "next" : "check", "ExerciseGeneral").ToUpper();
			exerciseCalculusGUI.HideResults();
		}
		unfreeze();

		setState = State.OPENED;
		return true;
	}

	private void Update()
	{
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

		CloseNumpad();
		exerciseCalculusGUI.hide();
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

	/// <summary>
	/// The question counts as right only when every slot is right. Its time is saved either way,
	/// its score only when right.
	/// </summary>
	private void SetCorrectedMode()
	{
		exercise.StopTimer();
		exercise.SaveTime();

		CalculusFormulas2 formulas = exerciseCalculusGUI.GetComponentInChildren<CalculusFormulas2>();
		List<bool> corrects = exercise.CheckCorrectness(formulas.GetValues());
		formulas.SetCorrectness(corrects, exercise.GetCorrectValues());

		if (!corrects.Contains(false)) {
			SoundManagerActivity.instance.PlaySound(SoundManagerActivity.exercise_correct);
			exercise.SaveScore();
			rightAnswers++;
		} else {
			SoundManagerActivity.instance.PlaySound(SoundManagerActivity.exercise_wrong);
		}
		CloseNumpad();

		exerciseCalculusGUI.checkButton.GetComponentInChildren<UILabel>().text =
			Language.Get("next", "ExerciseGeneral").ToUpper();

		exercise.SetTopLabels(exercise.GetRemainingTime(), exercise.GetTotalScore(),
			exercise.exerciseNumber);

		inCorrectMode = true;
	}

	private void resetButtonMethod() {
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);
		ExerciseReset();
		ExerciseCalculusConfigurationActivity.instance.init();
		exerciseCalculusGUI.hide();
		finish();
	}

	private void ExerciseReset()
	{
		exercise.ResetTimer();
		rightAnswers = 0;
		exercise.exerciseNumber = 0;
		exerciseCalculusGUI.timeOverObject.SetActive(false);
		// ConfigureExercise does not shuffle, so each round is shuffled here.
		exercise.StartRound();
		exerciseCalculusGUI.HideResults();
		CloseNumpad();
		inCorrectMode = false;
	}

	private IEnumerator ExerciseNext()
	{
		inCorrectMode = false;
		exerciseCalculusGUI.timeOverObject.SetActive(false);
		exercise.StopTimer();

		if (exercise.exerciseNumber >= exercise.totalExercises) {
			float ratio = (float)rightAnswers / exercise.totalExercises;
			Analytics.GetInstance().SendEvent("Exercise", "Finish exercise calculus", ratio.ToString());

			exerciseCalculusGUI.SetResultsScore(rightAnswers, exercise.totalExercises -
				rightAnswers, exercise.GetTotalScore(), exercise.GetTotalTime());
			exerciseCalculusGUI.ShowResults();
			// Pressing the button again after the results are closed shows them again instead of
			// grading the last question twice.
			inCorrectMode = true;
		} else {
			exerciseCalculusGUI.checkButton.GetComponentInChildren<UILabel>().text =
				Language.Get("check", "ExerciseGeneral").ToUpper();
			// The first question skips the loading screen. Later questions show it while the next
			// one is built.
			if (isFirstTime) {
				isFirstTime = false;
			} else {
				LoadingActivity.instance.ShowLoadingScreen();
				StartCoroutine(CoroutineHack());
			}

			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();

			// Incremented first: SaveTime and SaveScore index exerciseNumber-1.
			exercise.exerciseNumber++;
			exercise.CalculateNewExercise();
			StartCoroutine(exerciseCalculusGUI.FixFormulas());

			exercise.SetTopLabels(exercise.GetRemainingTime(), exercise.GetTotalScore(),
				exercise.exerciseNumber);
			// The timer restarts only after the new question is shown.
			exercise.ResetTimer();
		}
	}

	private IEnumerator CoroutineHack() {
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();

		LoadingActivity.instance.BeginTween();
	}

	/// <summary>
	/// Hides the numpad and unbinds its label; Close is private, so it is reached by message.
	/// </summary>
	private void CloseNumpad()
	{
		Numpad.instance.gameObject.SendMessage("Close");
	}

	#endregion

	private void OnBackRequest()
	{
		wasBackRequest = true;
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

		ActivityManager.getInstance().OnBackRequestTrigger -= this.OnBackRequest;
		ActivityManager.getInstance().OnHomeRequestTrigger -= this.OnHomeRequest;

		if (wasBackRequest) {
			ActivityManager.getInstance().back();
		} else {
			ActivityManager.getInstance().popAll();
		}
	}

	/// <summary>
	/// Grades what has been typed, as a press of check would; a blank slot counts as wrong.
	/// </summary>
	public void ProcessTimeOver() {
		exerciseCalculusGUI.timeOverObject.SetActive(true);
		checkButtonMethod();
	}
}
