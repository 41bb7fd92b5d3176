/*
 * Runs the geometry exercise menu. Start looks up the menu GUI, its three exercise buttons, the
 * header and the button labels by name, binds each button to a handler here and sets the colors.
 * init opens the menu with the top bar in its NONE configuration and alternate base color. While
 * the menu is open, Update rewrites the label texts every frame, and finish hides it. Each handler
 * plays the menu sound, opens one exercise configuration activity, then hides and finishes this
 * menu.
 */
using UnityEngine;
using System;

/// <summary>
/// Esta clase se encarga de gestionar la activity del Exercise del Mneu geometria,y para processar los eventos.
/// Lo que hace es inicilizar su gui que le corresponde que es ExerciseMenuGUI_Control , cuyo scrit se encarga de
/// cargar las imagenes y configurar los botones.Es un poco mas complicada porque cada boton debe de ir a su menu respectivo
/// </summary>
public class GeometryExerciseMenuActivity : BaseExerciseMenuActivity {

	private const string languageSheet = "Geometry_General";
	private const string languageSheetFigures = "Geometry_General";
	//Singleton:
	protected static Activity _instance;
	private GameObject calculusButton;
	private GameObject matrixButton;
    private GameObject tfButton;
	private UILabel headerLabel;
	private UILabel calculusLabel;
	private UILabel matrixLabel;
    private UILabel tfLabel;

	public static GeometryExerciseMenuActivity instance {
		get { return (GeometryExerciseMenuActivity) getInstanceFromParent("GeometryExerciseMenuActivity", ref _instance); }
	}
	
	void Start () {
		this.ExerciseMenuGUI_Control = GameObject.Find("ExerciseMenuGUI").GetComponent<ExerciseMenuGUI>();
		this.calculusButton = this.ExerciseMenuGUI_Control.transform.FindChildByName("CalculusButton").gameObject;
		// The matrix exercise button is found under the name GuessButton, and its handler is
		// guessButtonMethod.
		this.matrixButton = this.ExerciseMenuGUI_Control.transform.FindChildByName("GuessButton").gameObject;
		this.tfButton = this.ExerciseMenuGUI_Control.transform.FindChildByName("TrueButton").gameObject;
		this.headerLabel = this.ExerciseMenuGUI_Control.transform.FindChildByName("HeaderLabel").GetComponent<UILabel>();
		// Each label is the first UILabel Unity finds on or under its button.
		this.calculusLabel = calculusButton.GetComponentInChildren<UILabel>();
		this.matrixLabel = matrixButton.GetComponentInChildren<UILabel>();
        this.tfLabel = tfButton.GetComponentInChildren<UILabel>();

		// Handlers are passed by method name, so renaming one of the private methods below means
		// changing its string here.
		ExerciseMenuGUI_Control.configureButton(this.calculusButton, gameObject, "calculusButtonMethod");
		ExerciseMenuGUI_Control.configureButton(this.matrixButton, gameObject, "guessButtonMethod");
        ExerciseMenuGUI_Control.configureButton(this.tfButton, gameObject, "trueButtonMethod");

        SetColors(
			new Color32(0, 130, 255, 255),
			new Color32(0, 104, 204, 255),
			new Color32(76, 167, 255, 255),
			Color.white
		);
	}

	public override bool init(){
		if (!base.init()) return false;
		setState = State.OPENING;
		// Passes no back button, the NONE configuration and the alternate base color.
		GeometryBarActivity.instance.LoadConfiguration(false, (int) GeometryBarActivity.Configurations.NONE, true);

		unfreeze();
		this.ExerciseMenuGUI_Control.show();
		setState = State.OPENED;
		return true;
	}

	void Update () {
		//To fit language between game changes
		if(state == State.OPENED) {
			// This runs only in the OPENED state, so texts refresh every frame while the menu is
			// open and stay untouched while it is opening, closing or closed.
			this.headerLabel.text = Language.Get("pick_exercise", languageSheet).ToUpper();
			this.calculusLabel.text = Language.Get("calculus", languageSheet).ToUpper();
			this.matrixLabel.text = Language.Get("guess", languageSheet).ToUpper();
			this.tfLabel.text = Language.Get("truefalse", languageSheet).ToUpper();
		}
	}
	
	public override bool finish(){
		if (!base.finish()) return false;
		
		// The state moves through CLOSING to CLOSED around hiding the GUI.
		setState = State.CLOSING;
		this.ExerciseMenuGUI_Control.hide();
		setState = State.CLOSED;
		return true;
	}
	
	// ------------------------------------------------------------------------   
	// calculusButtonMethod
	private void calculusButtonMethod (){
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);
		// The configuration activity is initialized before this menu is hidden and finished; the
		// other two handlers follow the same order.
		ExerciseCalculusConfigurationActivity.instance.init();
		ExerciseMenuGUI_Control.hide();
		finish();
	}
	
	// ------------------------------------------------------------------------   
	// guessButtonMethod
	private void guessButtonMethod(){
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);
		ExerciseMatrixConfigurationActivity.instance.init();
		ExerciseMenuGUI_Control.hide();
		finish();
	}

	// ------------------------------------------------------------------------   
	// trueButtonMethod
	private void trueButtonMethod(){
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);
		ExerciseTFConfigurationActivity.instance.init();
		ExerciseMenuGUI_Control.hide();
		finish();
	}
}
