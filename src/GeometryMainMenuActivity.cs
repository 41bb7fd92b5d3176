/*
 * Main menu of the geometry app: it routes the learn, exercises and options buttons to their
 * activities and handles the back/exit request. init subscribes OnExitRequest to the
 * ActivityManager's exit event and finish removes it, so the two must stay paired or a second
 * handler would be added. Each button method opens the next activity, slides the bar right and
 * then finishes this menu.
 */
using UnityEngine;
using quarolio.pelvezo.utils;

public class GeometryMainMenuActivity : BaseMainMenuActivity
{
	/* AR or NoAR flow */
	public GameObject coverIntro;
	
	#region static accesors
	protected static Activity _instance = null;
	public static GeometryMainMenuActivity instance
	{
		get
		{
			return (GeometryMainMenuActivity)Activity.getInstanceFromParent("GeometryMainMenuActivity",ref _instance);
		}
	}
	#endregion
	
	
	// Use this for initialization
	void Start ()
	{

		
		// Button handlers are bound by name strings, in learn, exercises, options, exit order.
		MainMenuGUI_Control.configureAllButtons(
			base.gameObject,
			"learnButtonMethod",
			"exercisesButtonMethod",
			"optionsButtonMethod",
			"ExitButtonMethod");
		
	}
	
	public void Init(GameObject uiRoot)
	{
		uiRoot.SetActive(true);
		InputBase.instance.enabled = true;
	}
	
	/// <summary>
	/// Reverse of Init: input is switched off and the cover is shown before the UI Root is
	/// deactivated; GameObject.Find only finds active objects, so this works only while the root is
	/// still active.
	/// </summary>
	public void BackToCover(){
		InputBase.instance.enabled = false;
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);
		coverIntro.SetActive(true);
		GameObject.Find("UI Root").SetActive(false);
	}
	
	public override bool init ()
	{
		if (!base.init ())
			return false;
		
		ActivityManager.getInstance().OnExitRequestTrigger += OnExitRequest;
		GeometryBarActivity.instance.LoadConfiguration(false,(int) GeometryBarActivity.Configurations.NONE,false);
		GeometryBarActivity.instance.MoveLeft();
		MainMenuGUI_Control.show();
		unfreeze();
		setState = Activity.State.OPENED;
		
		return true;
	}
	
	

	void Update()
	{
		// The header is looked up and rewritten every frame, so it follows the current language.
		MainMenuGUI_Control.transform.FindChildByName("HeaderLabel").GetComponent<UILabel>().text = Language.Get("title", "Geometry_General").ToUpper();
	}

	public override bool finish()
	{ 
		if (!base.finish ()) {
			return false;
		}
		
		ActivityManager.getInstance().OnExitRequestTrigger -= OnExitRequest;
		MainMenuGUI_Control.hide();
		setState = Activity.State.CLOSED;
		return true;
	}
	

	
	protected override void FillColors ()
	{
		colorHeaderBar = new Color32(0,65,127,255);
		
		colorLearnBar = new Color32(0,104,204,255);
		colorExercisesBar = new Color32(0,130,255,255);
		colorOptionsBar = new Color32(0,65,127,255);
	
		colorOptionsButton = new Color32(0,104,204,255);
		
		colorText = Color.white;
	}
	
	#region event methods
	
	protected override void learnButtonMethod()
	{
		base.learnButtonMethod();
		GeometryLearnMenuActivity.instance.init();
		GeometryBarActivity.instance.MoveRight();
		this.finish();
	}
	
	protected override void exercisesButtonMethod()
	{
		base.exercisesButtonMethod();
		GeometryExerciseMenuActivity.instance.init();
		GeometryBarActivity.instance.MoveRight();
		this.finish();
	}
	
	protected override void optionsButtonMethod()
	{
		base.optionsButtonMethod();
		// The bar is set to NONE here before options init, which loads NONE again with its last
		// flag set to true.
		GeometryBarActivity.instance.LoadConfiguration(false,(int) GeometryBarActivity.Configurations.NONE,false);
		GeometryOptionsActivity.instance.init();
		GeometryBarActivity.instance.MoveRight();
		this.finish();
	}
	#endregion
	
	void OnExitRequest ()
	{
		// When a CanvasLoader object exists, the exit is handed to LoadMainScene; otherwise the
		// app returns to the cover screen.
		if (GameObject.Find("CanvasLoader") != null) {
			LoadMainScene.instance.GoToBackOrExit ();
		} else {
			instance.BackToCover();
		}

	}
	
}
