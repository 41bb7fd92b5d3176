using UnityEngine;

/// <summary>
/// Activity that shows and hides the loading screen through LoadingGUI.
/// </summary>
public class LoadingActivity : Activity
{
	/* De momento sólo va a contener los enums para saber de donde se viene, ya que LoadMainScene ya tiene instancia y se puede acceder */	
	#region static accesors
	
	protected static Activity _instance = null;
	public static LoadingActivity instance
	{
		get
		{
			return (LoadingActivity)Activity.getInstanceFromParent("LoadingActivity",ref _instance);
		}
	}
	
	#endregion			// Static Accesor
	
	#region			Variables

	private LoadingGUI _loadingGUI;

	#endregion		// Variables

	/// <summary>
	/// Added to the exception list so the back button cannot close the loading screen.
	/// </summary>
	void Awake() {
		_loadingGUI = GameObject.Find ("LoadingGUI").GetComponent<LoadingGUI>();

		// NOS APUNTAMOS CON ESTA ACTIVIDAD A LA EXCEPTION LIST PARA QUE NO SE PUEDA SALIR CON EL BOTÓN DE BACK
		ActivityManager.getInstance().addActivityToExceptionList(this);
	}

	public override bool init()
	{
		if (!base.init())
			return false;

		// Turn on GUI
		_loadingGUI.show ();
		unfreeze();			// resume update method and make visible the user interface

		// Set status
		setState = Activity.State.OPENED;

		return true;
	}
	
	// close is called just one time 
	public override bool finish()
	{
		// The GUI is hidden and updates frozen only when the base finish accepts the close.
		if (!base.finish())
			return false;

		// Close menu
		_loadingGUI.hide ();
		// Set status
		freeze();			// stops calling OnUpdate and makes the UI invisible
		setState = Activity.State.CLOSED;

		return true;
	}

	public void ShowLoadingScreen() {
		_loadingGUI.ShowLoadingScreen ();
	}

	public void BeginTween() {
		_loadingGUI.BeginTween ();
	}

}
