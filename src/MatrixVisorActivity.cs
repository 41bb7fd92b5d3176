/*
 * Runs the matrix visor screen as an Activity. init shows its GUI, sets the bar to the NONE
 * configuration and subscribes to the manager's back and home requests, and finish undoes these
 * and hides the geometry. A back request leaves at once through the manager's back. A home request
 * first asks for confirmation in a two-button popup, whose callback resets the exercise number and
 * pops every activity. wasBackRequest carries which request arrived from its handler to Exit.
 */
using UnityEngine;

/// <summary>
/// <c>MatrixVisorActivity</c> class
/// </summary>
public class MatrixVisorActivity : Activity 
{
	/// <summary>
	/// Backing field that the instance getter fills through getInstanceFromParent.
	/// </summary>
	protected static Activity _instance;
	private bool wasBackRequest;

	private MatrixVisorGUI _matrixVisorGUI;

	/// <value><c>instance</c> reference to inherited Activity instance</value>
	public static MatrixVisorActivity instance
	{
		get
		{
			return (MatrixVisorActivity) Activity.getInstanceFromParent("MatrixVisorActivity", ref _instance);
		}
	}

	//###################################################################################################################
	#region Initializations and Finishes

	/// <summary>
	/// Method <c>Awake</c> Initial setup 
	/// </summary>
	void Awake() 
	{
		_matrixVisorGUI = GameObject.Find("MatrixVisorGUI").GetComponent<MatrixVisorGUI>();
	}

	/// <summary><c>init</c> Method</summary>
	public override bool init() 
	{
		// If the base init declines, false is returned before the bar, GUI or subscriptions are
		// touched.
		if (!base.init())
			return false;

		GeometryBarActivity.instance.LoadConfiguration(true, (int) GeometryBarActivity.Configurations.NONE, false);
		_matrixVisorGUI.show();

		// These handlers are removed in both finish and Exit; removing a handler that is no longer
		// attached has no effect in C#.
		ActivityManager.getInstance().OnBackRequestTrigger += OnBackRequest;
		ActivityManager.getInstance().OnHomeRequestTrigger += OnHomeRequest;

		unfreeze();
		setState = State.OPENED;
		return true;
	}

	/// <summary><c>finish</c> Method</summary>
	public override bool finish() 
	{
		if (!base.finish())
			return false;

		GeometryVisorActivity.instance.hideGeometry(true);

		ActivityManager.getInstance().OnBackRequestTrigger -= OnBackRequest;
		ActivityManager.getInstance().OnHomeRequestTrigger -= OnHomeRequest;

		_matrixVisorGUI.hide();
		setState = State.CLOSED;

		return true;
	}

	private void OnBackRequest()
	{
		Debug.Log("OnBackRequest");
		wasBackRequest = true;
		Exit();
	}
	private void OnHomeRequest()
	{
		Debug.Log("OnHomeRequest");
		wasBackRequest = false;
		// The popup calls back by the method name "ClosePopupExit" on this gameObject, so renaming
		// that method breaks the confirmation.
		PopupActivity.instance.ShowPopupTwoButtons(Language.Get("close_message", "ExerciseGeneral"),
			gameObject, "ClosePopupExit", false
		);
	}
	private void ClosePopupExit()
	{
		PopupActivity.instance.ClosePopup();
		ExerciseMatrixUtils.getInstance().exerciseNumber = 0;
		Exit();
	}

	private void Exit()
	{
		// Handlers are removed first, so no further back or home request reaches this activity
		// while the manager leaves it.
		ActivityManager.getInstance().OnBackRequestTrigger -= OnBackRequest;
		ActivityManager.getInstance().OnHomeRequestTrigger -= OnHomeRequest;
		if (wasBackRequest)
			ActivityManager.getInstance().back();
		else
			ActivityManager.getInstance().popAll();
	}

	#endregion
	//###################################################################################################################
}
