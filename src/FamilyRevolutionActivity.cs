using UnityEngine;

/// <summary>
/// Esta clase se encarga de gestionar la activity del Family Revolution, y casi calcadito, la de poliedros regulares paraprocesar los eventos.
/// Lo que hace es inicilizar su gui que le corresponde que es _familyRevolutionGUI , cuyo scrit se encarga de
/// cargar las imagenes y configurar los botones.La mecánica en si es así:
/// 1.- El padre le da a un botón y selecciona una geometría, bien desde su gui, con el boton al padre, con un clic largo, etc
/// 2.- La propia GUI activa un metodo de callback metido en la clase FamilyRevolutionActivity.
/// 3.- Este callback, esta según las preferencias de diseño, usa a GeometryVisorActivity, haciendoles una llamada a su método
/// showGeometry, pasandole el gameObject al que pertenece la clase de la geometria y activando y desactivando parametros.
/// 4.- Finalmente, cambiamos de activity a VisorActivity y la geometria se muestra por pantalla y sigue la magia...
///  porque esta todo muy bien hecho y separao algo que dicen que mola.
/// </summary>

public class FamilyRevolutionActivity : Activity {
	//Singleton:
	protected static Activity _instance;
	/// <summary>
	/// The component is found by name in Awake, so an object called FamilyRevolutionGUI must exist
	/// in the scene.
	/// </summary>
	private FamilyRevolutionGUI _familyRevolutionGUI;
	
	public static FamilyRevolutionActivity instance {
		get
		{
			return (FamilyRevolutionActivity) getInstanceFromParent("FamilyRevolutionActivity", ref _instance);
		}
	}

	// Use this for initialization
	void Awake () {
		this._familyRevolutionGUI = GameObject.Find("FamilyRevolutionGUI").GetComponent<FamilyRevolutionGUI>();
	}
	
	void Start () {
		this._familyRevolutionGUI.configureAllButtons(
			gameObject,
			"selectionButtonMethod"
		);
	}

	public override bool init(){
		if (!base.init()) return false;

		GeometryBarActivity.instance.LoadConfiguration(true);
		this._familyRevolutionGUI.show();
		unfreeze ();
		setState = State.OPENED;
		return true;
	}
	
	public override bool finish(){
		if (!base.finish()) return false;
		
		this._familyRevolutionGUI.hide();
		setState = State.CLOSED;
		return true;
	}
	
	// ------------------------------------------------------------------------   
	// seleccionButtonMethod
	private void selectionButtonMethod(string geoId){
		//cogemos el gameObject de la class geometria que le corresponde, seleccionandolo mediante el geoId de la funcion, que se lo pasa mediante
		//el setIdentifier de la clase GeometryObject que se lo da a cada boton en el init de la clase FamilyRevolutionGUI. 
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);
		GameObject revolution = GeometryData.getGeometryObject(geoId);
		// The error is logged and the lookup result, null or not, is still passed to showGeometry.
		if(revolution == null) {
			Debug.LogError("Couldn't retrieve the GeometryData for the id: " + geoId);
		}
		//Se lo metemos a GEOMETRYVISOR 
		GeometryVisorActivity.instance.setBackground(GeometryVisorActivity.BackgroundType.GRADIENT);
		GeometryVisorActivity.instance.showGeometry(revolution,
		                                            true,
		                                            true,
		                                            true,
		                                            GeometryVisorActivity.Aligment.CENTER,
		                                            0.0f,
		                                            0.0f,
		                                            35.0f);

		// The viewer is started before this activity finishes and hides itself.
		VisorActivity.instance.init();
		this._familyRevolutionGUI.hide();
		finish();
	}
}
