/*
 * Runs the family graph screen: seven labels that act as buttons for geometry families, a header,
 * and a popup that shows one family's name, definition and picture. Awake looks up every child by
 * name and hides the panel, refresh fills all label texts from the language sheets, and
 * configureAllButtons wires each label's ButtonSendMessage to an object the caller supplies.
 * SelectFamily then fills the popup and fades it in for a chosen family, or fades it out for NONE.
 */
using UnityEngine;

public class FamilyGraphGUI : Gui {
	
	//Sheets
	private string sheetNames = "GeometryNames";
	/// <summary>
	/// sheetNames holds family names, this Definitions sheet holds the popup's definition texts,
	/// and sheet holds the header text.
	/// </summary>
	private string sheetDefinitions = "Definitions";

	private string sheet = "Geometry_General";

	/// <summary>
	/// Families the popup can show; NONE closes the popup, while MAX_VALUES, like any other
	/// unlisted value, reaches the default case, changes nothing and still runs ForceFix.
	/// </summary>
	public enum Family {
		NONE = 0,
		PRISM,
		REVOLUTION,
		REGULAR,
		PYRAMID,
		GEOMETRY,
		POLYHEDRONS,
		IRREGULAR,
		MAX_VALUES
	}
	
	GameObject geometryButton;
	GameObject revolutionButton;
	GameObject polyhedronsButton;
	GameObject irregularButton;
	GameObject regularButton;
	GameObject prismButton;
	GameObject pyramidButton;
	
	UILabel headerLabel;
	UILabel geometryLabel;
	UILabel revolutionLabel;
	UILabel polyhedronsLabel;
	UILabel irregularLabel;
	UILabel regularLabel;
	UILabel prismLabel;
	UILabel pyramidLabel;
	
	/// <summary>
	/// The popup's TweenAlpha, the same component SelectFamily reverses for NONE; PlayForward fades
	/// the popup in.
	/// </summary>
	[HideInInspector]
	public TweenAlpha tween;
	GameObject popup;
	UILabel nameLabel;
	UILabel descriptionLabel;
	GameObject sprite;

	override protected void Awake(){
		base.Awake();

		// Stretches the panel over the UI root with an offset of 65 on the left edge and zero on
		// the other three.
		GetComponent<UIPanel>().SetAnchor(NGUITools.GetRoot(this.gameObject), 65, 0, 0, 0);
		
		geometryButton			= getChild("GeometryLabel");
		revolutionButton		= getChild("RevolutionLabel");
		polyhedronsButton		= getChild("PolyhedronsLabel");
		irregularButton			= getChild("IrregularLabel");
		regularButton			= getChild("RegularLabel");
		prismButton				= getChild("PrismLabel");
		pyramidButton			= getChild("PyramidLabel");

		// Each button object carries its own UILabel, so the texts written in refresh land on the
		// buttons themselves.
		geometryLabel			= geometryButton.GetComponent<UILabel>();
		revolutionLabel			= revolutionButton.GetComponent<UILabel>();
		polyhedronsLabel		= polyhedronsButton.GetComponent<UILabel>();
		irregularLabel			= irregularButton.GetComponent<UILabel>();
		regularLabel			= regularButton.GetComponent<UILabel>();
		prismLabel				= prismButton.GetComponent<UILabel>();
		pyramidLabel			= pyramidButton.GetComponent<UILabel>();

		popup = getChild("Popup");
		tween = popup.GetComponent<TweenAlpha>();

		nameLabel = getComponentInChildren<UILabel>("NameLabel");
		descriptionLabel = getComponentInChildren<UILabel>("DescriptionLabel");
		sprite = getChild("Sprite");
		
		headerLabel				= getComponentInChildren<UILabel>("HeaderLabel");
		
		// The screen starts hidden until show is called.
		this.hide();
	}

	public override void show(){
		base.show();
		// Each show reports a Family Graph screen view to analytics.
		Analytics.GetInstance().SendScreen("Family Graph");
	}

	override public void refresh(){
		base.refresh();
		
		// Every text is read again from the language sheets on each call, so a refresh after a
		// language change updates the whole screen; all of them are upper-cased.
		headerLabel.text				= Language.Get("family_graph", sheet).ToUpper();
		geometryLabel.text				= Language.Get("geometry", sheetNames).ToUpper();
		revolutionLabel.text			= Language.Get("fam_revolution", sheetNames).ToUpper();
		polyhedronsLabel.text			= Language.Get("polyhedron", sheetNames).ToUpper();
		irregularLabel.text				= Language.Get("irregular", sheetNames).ToUpper();
		regularLabel.text				= Language.Get("regular", sheetNames).ToUpper();
		prismLabel.text					= Language.Get("fam_prism", sheetNames).ToUpper();
		pyramidLabel.text				= Language.Get("fam_pyramid", sheetNames).ToUpper();
	}
	
	/// <summary>
	/// Each string is paired with the button of the same name and passed with parent to that
	/// button's ButtonSendMessage.Set, so the arguments must come in the order geometry,
	/// revolution, polyhedrons, irregular, regular, prism, pyramid.
	/// </summary>
	public void configureAllButtons(GameObject parent, string geometry, string revolution, string polyhedrons, string irregular,
	                                string regular, string prism, string pyramid){
		ButtonSendMessage button_geometry			= geometryButton.GetComponent<ButtonSendMessage>();
		ButtonSendMessage button_revolution			= revolutionButton.GetComponent<ButtonSendMessage>();
		ButtonSendMessage button_polyhedrons		= polyhedronsButton.GetComponent<ButtonSendMessage>();
		ButtonSendMessage button_irregular			= irregularButton.GetComponent<ButtonSendMessage>();
		ButtonSendMessage button_regular			= regularButton.GetComponent<ButtonSendMessage>();
		ButtonSendMessage button_prism				= prismButton.GetComponent<ButtonSendMessage>();
		ButtonSendMessage button_pyramid			= pyramidButton.GetComponent<ButtonSendMessage>();

		button_geometry.Set(parent, geometry);
		button_revolution.Set(parent, revolution);
		button_polyhedrons.Set(parent, polyhedrons);
		button_irregular.Set(parent, irregular);
		button_regular.Set(parent, regular);
		button_prism.Set(parent, prism);
		button_pyramid.Set(parent, pyramid);
	}

	/// <summary>
	/// Each listed family writes its upper-cased name from the names sheet, its definition from the
	/// Definitions sheet without case change, and a sprite name into the popup, then plays the
	/// fade-in; PRISM, for example, shows fam_prism, prism_definition and geo10_small.
	/// </summary>
	public void SelectFamily(Family which = Family.NONE){
		switch(which){
		case Family.NONE:
			// Fades the popup out without touching its texts, so the last family's content stays
			// in place while it fades.
			popup.GetComponent<TweenAlpha>().PlayReverse();
			break;
		case Family.PRISM:
			nameLabel.GetComponent<UILabel>().text = Language.Get("fam_prism", sheetNames).ToUpper();
			descriptionLabel.GetComponent<UILabel>().text = Language.Get("prism_definition", sheetDefinitions);
			sprite.GetComponent<UISprite>().spriteName = "geo10_small";
			tween.PlayForward();
			break;
		case Family.REVOLUTION:
			nameLabel.GetComponent<UILabel>().text = Language.Get("fam_revolution", sheetNames).ToUpper();
			descriptionLabel.GetComponent<UILabel>().text = Language.Get("revolution_definition", sheetDefinitions);
			sprite.GetComponent<UISprite>().spriteName = "geo48_small";
			tween.PlayForward();
			break;
		case Family.REGULAR:
			nameLabel.GetComponent<UILabel>().text = Language.Get("regular", sheetNames).ToUpper();
			descriptionLabel.GetComponent<UILabel>().text = Language.Get("regular_definition", sheetDefinitions);
			sprite.GetComponent<UISprite>().spriteName = "geo2_small";
			tween.PlayForward();
			break;
		case Family.PYRAMID:
			nameLabel.GetComponent<UILabel>().text = Language.Get("fam_pyramid", sheetNames).ToUpper();
			descriptionLabel.GetComponent<UILabel>().text = Language.Get("pyramid_definition", sheetDefinitions);
			sprite.GetComponent<UISprite>().spriteName = "geo30_small";
			tween.PlayForward();
			break;
		case Family.GEOMETRY:
			nameLabel.GetComponent<UILabel>().text = Language.Get("geometry", sheetNames).ToUpper();
			descriptionLabel.GetComponent<UILabel>().text = Language.Get("geometry_definition", sheetDefinitions);
			// GEOMETRY, REGULAR and POLYHEDRONS all use the same picture, and PYRAMID shares its
			// picture with IRREGULAR.
			sprite.GetComponent<UISprite>().spriteName = "geo2_small";
			tween.PlayForward();
			break;
		case Family.POLYHEDRONS:
			nameLabel.GetComponent<UILabel>().text = Language.Get("polyhedron", sheetNames).ToUpper();
			descriptionLabel.GetComponent<UILabel>().text = Language.Get("polyhedron_definition", sheetDefinitions);
			sprite.GetComponent<UISprite>().spriteName = "geo2_small";
			tween.PlayForward();
			break;
		case Family.IRREGULAR:
			nameLabel.GetComponent<UILabel>().text = Language.Get("irregular", sheetNames).ToUpper();
			descriptionLabel.GetComponent<UILabel>().text = Language.Get("irregular_definition", sheetDefinitions);
			sprite.GetComponent<UISprite>().spriteName = "geo30_small";
			tween.PlayForward();
			break;
		default:
			break;
		}
		// Runs after every branch, NONE and default included, on the description label's
		// ArabianThingie.
		descriptionLabel.gameObject.GetComponent<ArabianThingie>().ForceFix();
	}
}
