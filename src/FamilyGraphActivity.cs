/*
 * Runs the family graph screen. Awake finds the FamilyGraphGUI object, Start gives that GUI this
 * game object and the names of seven handler methods, and init and finish show and hide the GUI
 * while setting the activity state. Every handler follows the same pattern with seven private
 * flags. If its flag is clear, it plays the button sound, selects its family in the GUI, clears
 * every flag and then sets its own. If its flag is set, it plays the toggle sound, selects NONE
 * and clears every flag. So at most one flag is true, and it matches the last family given to
 * SelectFamily.
 */
using UnityEngine;


/// <summary>
/// Esta clase se encarga de gestionar la activity del Family Graph para procesar los eventos.
/// Lo que hace es inicilizar su gui que le corresponde que es _familyGraphGUI , cuyo scrit se encarga de
/// cargar las imagenes y configurar los botones. Cada botón selecciona su familia en la GUI y, si ya
/// estaba seleccionada, la deselecciona.
/// </summary>

public class FamilyGraphActivity : Activity {
	//Singleton:
	protected static Activity _instance;
	/// <summary>
	/// Awake sets this from the scene object named FamilyGraphGUI, so any value assigned to this
	/// public field beforehand is replaced.
	/// </summary>
	public FamilyGraphGUI _familyGraphGUI;
    
    /// <summary>
    /// One flag per button. A flag is true only while its family is the current selection; any
    /// handler call, init or finish clears the others.
    /// </summary>
    private bool _isPrismSelected;
	private bool _isRegularSelected;
	private bool _isPyramidSelected;
	private bool _isRevolutionSelected;
    private bool _isGeometrySelected;
    private bool _isPolyhedronSelected;
    private bool _isIrregularSelected;
    
	public static FamilyGraphActivity instance {
		get { return (FamilyGraphActivity) getInstanceFromParent("FamilyGraphActivity", ref _instance); }
	}

	// Use this for initialization
	void Awake () {
		// This is done in Awake so the GUI reference exists before Start, which Unity runs later,
		// configures the buttons with it.
		this._familyGraphGUI = GameObject.Find("FamilyGraphGUI").GetComponent<FamilyGraphGUI>();
	}
	
	void Start () {
		// The strings are the names of the private handler methods in this class, so renaming a
		// handler means changing its string here too.
		this._familyGraphGUI.configureAllButtons(
			gameObject,
			"GeometryButtonMethod",
            "RevolutionButtonMethod",
            "PolyhedronsButtonMethod",
            "IrregularButtonMethod",
			"RegularButtonMethod",
			"PrismButtonMethod",
			"PyramidButtonMethod"
			);
		
	}

	public override bool init(){
		if (!base.init()) return false;
        // Clears the flags so the first press of any button after opening selects its family
        // instead of deselecting it, in step with the NONE selection below.
        this.ResetPopupLogic();
        
		this._familyGraphGUI.show();
        this._familyGraphGUI.SelectFamily(FamilyGraphGUI.Family.NONE);

        // Loads the top bar with the back button and the default NONE configuration.
        GeometryBarActivity.instance.LoadConfiguration(true);
		unfreeze ();
		setState = State.OPENED;
		return true;
	}
	
	public override bool finish(){
		if (!base.finish()) return false;
		
		// If the GUI's tween was left away from its start value, it is put back to from and
		// rewound, so the next show begins at the start.
		if(_familyGraphGUI.tween.value != _familyGraphGUI.tween.from)
		{
			_familyGraphGUI.tween.value = _familyGraphGUI.tween.from;
			_familyGraphGUI.tween.ResetToBeginning();
		}
		
        this._familyGraphGUI.hide();
        // Clears the flags on closing as well, so a later opening never starts from a stale
        // selection.
        this.ResetPopupLogic();

        setState = State.CLOSED;
		return true;
	}

	// ------------------------------------------------------------------------   
	// GEOMETRY FAMILY SELECTED
	private void GeometryButtonMethod(){
        if (!this._isGeometrySelected)
        {
            SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);
            this._familyGraphGUI.SelectFamily(FamilyGraphGUI.Family.GEOMETRY);
            // Clearing every flag must come before setting this one. In the other order the reset
            // would clear it again, and a second press would select the family instead of
            // deselecting it.
            ResetPopupLogic();
            this._isGeometrySelected = true;
        }
        else
        {
            SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle);
            // Second press on the same button: the GUI goes back to NONE and every flag clears.
            // Pressing this button three times therefore selects GEOMETRY, then NONE, then
            // GEOMETRY again.
            this._familyGraphGUI.SelectFamily(FamilyGraphGUI.Family.NONE);
            ResetPopupLogic();
        }
	}

    // ------------------------------------------------------------------------       
    // REVOLUTION FAMILY SELECTED
    private void RevolutionButtonMethod()
    {
        if (!this._isRevolutionSelected)
        {
            SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);
            this._familyGraphGUI.SelectFamily(FamilyGraphGUI.Family.REVOLUTION);
            ResetPopupLogic();
            this._isRevolutionSelected = true;
        }
        else
        {
            SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle);
            this._familyGraphGUI.SelectFamily(FamilyGraphGUI.Family.NONE);
            ResetPopupLogic();
        }
    }

    // ------------------------------------------------------------------------   
    // POLYEDRON FAMILY SELECTED
    private void PolyhedronsButtonMethod()
    {
        if (!this._isPolyhedronSelected)
        {
            SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);
            this._familyGraphGUI.SelectFamily(FamilyGraphGUI.Family.POLYHEDRONS);
            ResetPopupLogic();
            this._isPolyhedronSelected = true;
        }
        else
        {
            SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle);
            this._familyGraphGUI.SelectFamily(FamilyGraphGUI.Family.NONE);
            ResetPopupLogic();
        }
    }

    // ------------------------------------------------------------------------   
    // IRREGULAR FAMILY SELECTED
    private void IrregularButtonMethod()
    {
        if (!this._isIrregularSelected)
        {
            SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);
            this._familyGraphGUI.SelectFamily(FamilyGraphGUI.Family.IRREGULAR);
            ResetPopupLogic();
            this._isIrregularSelected = true;
        }
        else
        {
            SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle);
            this._familyGraphGUI.SelectFamily(FamilyGraphGUI.Family.NONE);
            ResetPopupLogic();
        }
    }

	// ------------------------------------------------------------------------   
	// REGULAR FAMILY SELECTED
	private void RegularButtonMethod(){
        if (!this._isRegularSelected)
        {
            SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);
            this._familyGraphGUI.SelectFamily(FamilyGraphGUI.Family.REGULAR);
            ResetPopupLogic();
            this._isRegularSelected = true;
        }
        else
        {
            SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle);
            this._familyGraphGUI.SelectFamily(FamilyGraphGUI.Family.NONE);
            ResetPopupLogic();
        }
	}
	
	// ------------------------------------------------------------------------   
	// PRISM FAMILY SELECTED
	private void PrismButtonMethod(){
        if (!this._isPrismSelected)
        {
            SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);
            this._familyGraphGUI.SelectFamily(FamilyGraphGUI.Family.PRISM);
            ResetPopupLogic();
            this._isPrismSelected = true;
        }
        else
        {
            SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle);
            this._familyGraphGUI.SelectFamily(FamilyGraphGUI.Family.NONE);
            ResetPopupLogic();
        }
	}
	
	// ------------------------------------------------------------------------   
	// PYRAMID FAMILY SELECTED
	private void PyramidButtonMethod(){
        if (!this._isPyramidSelected)
        {
            SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);
            // Switching example with Prism then Pyramid: Pyramid's flag is still clear, so PYRAMID
            // is selected and the reset drops Prism's flag. A later Prism press then selects PRISM
            // rather than clearing it.
            this._familyGraphGUI.SelectFamily(FamilyGraphGUI.Family.PYRAMID);
            ResetPopupLogic();
            this._isPyramidSelected = true;
        }
        else
        {
            SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle);
            this._familyGraphGUI.SelectFamily(FamilyGraphGUI.Family.NONE);
            ResetPopupLogic();
        }
	}
	
	/// <summary>
	/// Clears all seven flags. It is called by init, by finish and by every handler, and a handler
	/// that selects a family sets its own flag only after this call.
	/// </summary>
	private void ResetPopupLogic(){
		this._isRegularSelected = false;
		this._isRevolutionSelected = false;
		this._isPrismSelected = false;
		this._isPyramidSelected = false;
        this._isGeometrySelected = false;
        this._isPolyhedronSelected = false;
        this._isIrregularSelected = false;
    }
}
