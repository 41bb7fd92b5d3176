using UnityEngine;
using System;
using System.IO;

/// <summary>
/// <c>MainActivity</c> class
/// Main class that has the lifecycle methods and never changes during app use.
/// Initializes key variables that remain constant, and after more initilizations, sets and runs the program.
/// </summary>
public class MainActivity : Activity, Observer 
{
	protected static Activity _instance;
	private string filePath = "c:/dropbox/log-geometry.txt";

	/// <value>
	/// <c>instance</c> reference to inherited Activity instance
	/// </value>
	public static MainActivity instance
	{
		get
		{
			return (MainActivity) Activity.getInstanceFromParent("MainActivity", ref _instance);
		}
	}

	/// <summary>
	/// Method <c>setObservable</c> Makes MainActivity receive messages about marker status (detection and loss) from other Activities
	/// </summary>
	/// <param name="observable">An object that other Activities declare as an observable and post messages to it</param>
	public void setObservable(Observable observable)
	{
	}

	/// <summary>
	/// Method <c>update</c> Processes messages received about the marker detection and loss from GeometryVisorActivity
	/// </summary>
	/// <param name="obj">Object to pass to the observer. It can be a simple variable like "true" or "false"
	/// or can be a reference to the observable (in this case "{observable}") so as to avoid to make the class static</param>
	public void update(object obj = null) 
	{
		// The marker flag is read from ClickPlayActivity rather than from obj, so the argument
		// passed by the observable is ignored here.
		if(ClickPlayActivity.instance.isMarkerDefined)
		{
			GeometryVisorActivity.instance.attachToMarker1();
		}
		else
		{
			// Unparenting first keeps the geometry from following the lost marker's transform
			// before it is hidden.
			GeometryVisorActivity.instance.currentGeometry.transform.parent = null;
			GeometryVisorActivity.instance.currentGeometry.hideChild();
		}
	}
		
	void OnEnable()
    {
        // The log callback is registered only in debug builds, so release builds never write the
        // log file.
        if (Debug.isDebugBuild)
            Application.RegisterLogCallback(HandleLog);
    }
    
    void OnDisable()
    {
		// Clearing the callback on disable stops HandleLog from running after this object is
		// inactive.
		Application.RegisterLogCallback(null);
	}
    
    /// <summary>
	/// Method <c>Awake</c> Initial setup for AppPlayerPref and GeometryPlayerPref classes 
	/// </summary>
    void Awake() 
	{
		// Player preference defaults must exist before any activity reads them in its own Awake or
		// init.
		AppPlayerPrefs.checkFirstInit();
		GeometryPlayerPrefs.checkFirstInit();
		
		// All tables are cached in Awake so that Start and later activity inits can look up
		// geometries, characteristics and tips.
		GeometryData.cacheDataAndInstantiation("Faces", "Characteristics", "Geometries", "Compositions", "Geometry-Characteristics", "Geometry-Faces", "Geometry-Compositions", "characteristicsProperties", "Tips");
		
		// Being on the exception list keeps this root activity out of the manager's back and
		// popAll handling.
		ActivityManager.getInstance().addActivityToExceptionList(this);
	}

	/// <summary>
	/// Method <c>Start</c> Initializes SoundManagerActivity 
	/// </summary>
	void Start() 
	{
        //initialization
        SoundManagerActivity.instance.init();

		//debug
        Printer.showTime = true; //Mostrar o tempo em que a mensagem e debugada
        Printer.showTag = true; //Mostrar onde a mensagem f√≠ debugada, com o nome: DebugScript.cs: Linha X
        Printer.filter = Printer.Filter.FLOW | Printer.Filter.INPUT;

		// The bar is initialised before the main menu, whose init may load a bar configuration.
		GeometryBarActivity.instance.init();
		
		if (!Platform.AR())
		{
			// On platforms without AR the marker handler is never attached, so update is never
			// called there.
			Debug.LogWarning("Vuforia doesn't support standalone versions. There's no AR in Windows, Mac and Linux.");
		}
		else
		{
			GameObject.Find("UserDefinedTargetBuilder").GetComponent<MyUserDefinedTargetEventHandler>().Attach(this);
			AugmentedRealityActivity.instance.init();
			// The app always starts in noAR mode even when AR is available.
			AugmentedRealityActivity.instance.toggleMode("noAR"); ;
		}

        GeometryOptionsActivity.instance.FillColors(new Color32(0, 56, 102, 255), new Color32(0, 104, 204, 255), new Color32(0, 56, 102, 255),
                                                    Color.white, new Color32(0, 104, 204, 255), Color.white, Color.white, new Color32(0, 104, 204, 255),
                                                    new Color32(0, 128, 220, 255), new Color32(0, 104, 204, 255), new Color32(0, 23, 51, 255));

		// The main menu is opened last, after sound, bar and AR setup it may depend on.
		GeometryMainMenuActivity.instance.init();
	}

	/// <summary>
	/// Method <c>Update</c> catches escape key pressing and back several backactivities 
	/// </summary>
	void Update() 
	{
		if (Input.GetKeyDown("escape"))
			ActivityManager.getInstance().back();
		// The i and o keys reset the tutorial flags so the visor and matrix tutorials can be shown
		// again.
		if (Input.GetKeyDown("i"))
			GeometryPlayerPrefs.tutorialVisorFinished = false;
		if (Input.GetKeyDown("o"))
			GeometryPlayerPrefs.tutorialMatrixFinished = false;
	}

	void HandleLog(string logString, string stackTrace, LogType type)
	{
	    // The file is opened in append mode and closed for each message, so every log line is
	    // flushed at once. Where its folder does not exist nothing is written.
	    if (!Directory.Exists(Path.GetDirectoryName(filePath)))
	        return;
	    using (var writer = new StreamWriter(filePath, true))
	    {
			writer.WriteLine("[ GEOMETRY ] " + logString);
		}
	}
}
