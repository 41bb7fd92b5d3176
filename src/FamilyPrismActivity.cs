using UnityEngine;

/// <summary>
/// Esta clase se encarga de gestionar la activity del Family Prism, y casi calcadito, la de poliedros regulares paraprocesar los eventos.
/// Lo que hace es inicilizar su gui que le corresponde que es _familyPrismGUI , cuyo scrit se encarga de
/// cargar las imagenes y configurar los botones.La mecánica en si es así:
/// 1.- El padre le da a un botón y selecciona una geometría, bien desde su gui, con el boton al padre, con un clic largo, etc
/// 2.- La propia GUI activa un metodo de callback metido en la clase FamilyPrismActivity.
/// 3.- Este callback, esta según las preferencias de diseño, usa a GeometryVisorActivity, haciendoles una llamada a su método
/// showGeometry, pasandole el gameObject al que pertenece la clase de la geometria y activando y desactivando parametros.
/// 4.- Finalmente, cambiamos de activity a VisorActivity y la geometria se muestra por pantalla y sigue la magia...
///  porque esta todo muy bien hecho y separao algo que dicen que mola.
/// </summary>

public class FamilyPrismActivity : Activity {
	//Singleton:
	protected static Activity _instance;
	/// <summary>
	/// The component is found by name in Awake, so an object called FamilyPrismGUI must exist in
	/// the scene.
	/// </summary>
	private FamilyPrismGUI _familyPrismGUI;
	
	public static FamilyPrismActivity instance {
		get
		{
			return (FamilyPrismActivity) getInstanceFromParent("FamilyPrismActivity", ref _instance);
		}
	}

	// Use this for initialization
	void Awake () {
		this._familyPrismGUI = GameObject.Find("FamilyPrismGUI").GetComponent<FamilyPrismGUI>();
	}
	
	void Start () {
		this._familyPrismGUI.configureAllButtons(
			gameObject,
			"selectionButtonMethod"
		);
	}


	public override bool init(){
		if (!base.init()) return false;
		
		GeometryBarActivity.instance.LoadConfiguration(true);
		this._familyPrismGUI.show();
		unfreeze ();
		setState = State.OPENED;
		return true;
		
	}
	
	public override bool finish(){
		if (!base.finish()) return false;
		
		this._familyPrismGUI.hide();
		setState = State.CLOSED;
		return true;
	}
	
	// ------------------------------------------------------------------------   
	// OPEN GEOMETRY
	private void selectionButtonMethod(string geoId){
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);
		//cogemos el gameObject de la class geometria que le corresponde, seleccionandolo mediante el geoId de la funcion, que se lo pasa mediante
		//el setIdentifier de la clase GeometryObject que se lo da a cada boton en el init de la clase FamilyPrismGUI. 
		GameObject prism = GeometryData.getGeometryObject(geoId);
		// If the lookup fails, this class falls back to geo1, so the viewer still gets an object.
		if(prism == null) {
			Debug.LogError("Couldn't retrieve the GeometryData for the id: " + geoId);
			prism = GeometryData.getGeometryObject("geo1");
		}
		//Se lo metemos a GEOMETRYVISOR 
		GeometryVisorActivity.instance.setBackground(GeometryVisorActivity.BackgroundType.GRADIENT);
		GeometryVisorActivity.instance.showGeometry(prism,
		                                            true,
		                                            true,
		                                            true,
		                                            GeometryVisorActivity.Aligment.CENTER,
		                                            0.0f,
		                                            0.0f,
		                                            35.0f);

		// The viewer is started before this activity finishes and hides itself.
		VisorActivity.instance.init();
		this._familyPrismGUI.hide();
		finish();
	}
}
