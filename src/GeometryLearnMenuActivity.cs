/*
 * Drives the geometry learn menu, which offers four figure families: prism, pyramid, regular and
 * revolution. Start caches each family's object and label under LearnMenuGUI_Control and wires
 * each family's button, by method name, to one of the four button methods. init opens the menu and
 * sets the shared bar. Update rewrites every label from the language sheets while the menu is
 * OPENED. A button press opens the matching family activity and then finishes this menu.
 */
using UnityEngine;

public class GeometryLearnMenuActivity : BaseLearnMenuActivity
{
	
	/// <summary>
	/// Sheet passed to Language.Get for the header text; the figure family names come from the
	/// second sheet.
	/// </summary>
	private const string languageSheet = "Geometry_General";
	private const string languageSheetFigures = "GeometryNames";
	
	
	/*NGUI*/
	private GameObject prismFamily;
	private GameObject pyramidFamily;
	private GameObject regularFamily;
	private GameObject revolutionFamily;
	
	/*LABELS*/
	private UILabel headerLabel;
	private UILabel prismLabel;
	private UILabel pyramidLabel;
	private UILabel regularLabel;
	private UILabel revolutionLabel;
	
	
	#region static accesors
	protected static Activity _instance = null;
	public static GeometryLearnMenuActivity instance
	{
		get
		{
			return (GeometryLearnMenuActivity)Activity.getInstanceFromParent("GeometryLearnMenuActivity",ref _instance);
		}
	}
	#endregion
	
	
	// Use this for initialization
	void Start ()
	{
		prismFamily = LearnMenuGUI_Control.transform.FindChildByName("PrismFamily").gameObject;
		pyramidFamily = LearnMenuGUI_Control.transform.FindChildByName("PyramidFamily").gameObject;
		regularFamily = LearnMenuGUI_Control.transform.FindChildByName("RegularFamily").gameObject;
		revolutionFamily = LearnMenuGUI_Control.transform.FindChildByName("RevolutionFamily").gameObject;
		

		
		// The header is looked up by name, but each family label is simply the first UILabel
		// GetComponentInChildren finds under that family, so the name label must be the first one
		// found there.
		headerLabel = LearnMenuGUI_Control.transform.FindChildByName("HeaderLabel").GetComponent<UILabel>();
		prismLabel = prismFamily.GetComponentInChildren<UILabel>();
		pyramidLabel = pyramidFamily.GetComponentInChildren<UILabel>();
		regularLabel = regularFamily.GetComponentInChildren<UILabel>();
		revolutionLabel = revolutionFamily.GetComponentInChildren<UILabel>();
		
		// The method name is passed as a string, so it must match one of the button methods below
		// exactly; renaming a method without changing its string here unbinds that button.
		LearnMenuGUI_Control.configureButton(prismFamily.GetComponentInChildren<ButtonSendMessage>().gameObject, base.gameObject, "prismButtonMethod");
		
		LearnMenuGUI_Control.configureButton(pyramidFamily.GetComponentInChildren<ButtonSendMessage>().gameObject, base.gameObject, "pyramidButtonMethod");
			
		LearnMenuGUI_Control.configureButton(regularFamily.GetComponentInChildren<ButtonSendMessage>().gameObject, base.gameObject, "regularButtonMethod");
		
		LearnMenuGUI_Control.configureButton(revolutionFamily.GetComponentInChildren<ButtonSendMessage>().gameObject, base.gameObject, "revolutionButtonMethod");
	}
	
	public override bool init ()
	{
		if (!base.init ())
			return false;
		
		// State goes to OPENING and reaches OPENED only after the bar is configured and the GUI
		// shown, so Update does not fill the labels while the menu is still opening.
		setState = Activity.State.OPENING;
		
		// Bar configuration used by this menu; the main and options menus pass NONE as the middle
		// argument instead.
		GeometryBarActivity.instance.LoadConfiguration(false,(int) GeometryBarActivity.Configurations.LEARN,false);
		
		unfreeze();//Begin update method
		
		LearnMenuGUI_Control.show();
		
		setState = Activity.State.OPENED;

		return true;
	}
	
	
	
	protected override void FillColors ()
	{
		colorBackground = new Color32(0,104,204,255);
		colorHeaderBar = new Color32(0,130,255,255);
		colorHeaderText = new Color32(0,65,127,255);
		colorStuff = Color.white;
	}
	
	protected override void SetColors ()
	{
		base.SetColors ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Labels are refreshed every frame rather than once, so the text follows whatever
		// Language.Get returns at that moment; all of it is upper-cased.
		if (state == Activity.State.OPENED)
		{
			headerLabel.text = Language.Get("pick_learn",languageSheet).ToUpper();
			regularLabel.text = Language.Get("fam_regular",languageSheetFigures).ToUpper();
			prismLabel.text = Language.Get("fam_prism",languageSheetFigures).ToUpper();
			pyramidLabel.text = Language.Get("fam_pyramid",languageSheetFigures).ToUpper();
			revolutionLabel.text = Language.Get("fam_revolution",languageSheetFigures).ToUpper();
		}
	}
	
	public override bool finish()
	{
		// If the base refuses to finish, the GUI stays shown and the state is left as it was.
		if (!base.finish())
			return false;
		
		setState = Activity.State.CLOSING;
		LearnMenuGUI_Control.hide();
		setState = Activity.State.CLOSED;
		return true;
	}
	
	#region /*Button method event*/
	
	void regularButtonMethod()
	{
		// Opens the regular-family activity before finishing this menu; the other three button
		// methods follow the same order for their own family.
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);
		FamilyRegularActivity.instance.init();
		LearnMenuGUI_Control.hide();
		this.finish();
	}
	
	void prismButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);
		FamilyPrismActivity.instance.init();
		LearnMenuGUI_Control.hide();
		this.finish();
	}
	
	void pyramidButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);
		FamilyPyramidActivity.instance.init();
		LearnMenuGUI_Control.hide();
		this.finish();
	}
	
	void revolutionButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);
		FamilyRevolutionActivity.instance.init();
		LearnMenuGUI_Control.hide();
		this.finish();
	}
	

	
	#endregion
	
}
