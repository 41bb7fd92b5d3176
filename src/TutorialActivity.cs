using UnityEngine;

/// <summary>
/// <c>TutorialActivity</c> class
/// </summary>
public class TutorialActivity : Activity 
{
	protected static Activity _instance;
	public TutorialGUI tutorialGUI;

	/// <value><c>instance</c> reference to inherited Activity instance</value>
	public static TutorialActivity instance
	{
		get
		{
			return (TutorialActivity) Activity.getInstanceFromParent("TutorialActivity", ref _instance);
		}
	}

	//###################################################################################################################
	#region Initializations and Finishes

	/// <summary>
	/// Method <c>Awake</c> Initial setup 
	/// </summary>
	void Awake() 
	{
		tutorialGUI = GameObject.Find("TutorialGUI").GetComponent<TutorialGUI>();
		
		// On the exception list, the tutorial stays outside the manager's back and popAll
		// handling.
		ActivityManager.getInstance().addActivityToExceptionList(this);
		
		//if you add more methods for the buttons of tutorial GUI, the strings below should be updated
		tutorialGUI.configureAllButtons(gameObject, "CloseTutorialButtonMethod");
	}
	
	/// <summary><c>init</c> Method</summary>
	public override bool init() 
	{
		if(!base.init())
			return false;
		
		tutorialGUI.show();
		
		unfreeze();
		setState = State.OPENED;
		return true;
	}
	
	/// <summary><c>finish</c> Method</summary>
	public override bool finish() 
	{
		if(!base.finish())
			return false;
		
		tutorialGUI.hide();

		// Unlike the other activities, finish freezes the tutorial after hiding it.
		freeze();
		setState = State.CLOSED;
		return true;
	}
	
	#endregion
	//###################################################################################################################

	#region In TutorialActivity.cs, provide a method for each clickable button on the Tutorial GUI

	//CloseTutorialButtonMethod
	private void CloseTutorialButtonMethod()
	{
		// The flag is saved before hiding, so the visor tutorial is not shown again.
		GeometryPlayerPrefs.tutorialVisorFinished = true;
		instance.tutorialGUI.HideTutorialVisor();
	}

	#endregion
}
