/*
 * Drives the exercise's configuration screen. Awake caches the boxes, labels and popup panels by
 * name and wires the popup backdrop's close event. refresh fills every label with localized text,
 * and configureAllButtons points each button at a parent object through a message name. The family
 * and property checkboxes come from one of two box variants chosen by text alignment.
 * GetOptionObjects picks that variant and runs again on each show, so toggle and label fields
 * follow the current alignment. The Update*Label methods write each value both to its box on the
 * screen and to the matching popup.
 */
using UnityEngine;

/**
 * This is the GUI of the ExerciseMatrix configuration with the logic of all the buttons
 */
public class ExerciseMatrixConfigurationGUI : Gui {
	// OBJECTS
	private GameObject startButton;

	/// <summary>
	/// Each of these boxes holds a ButtonSendMessage that configureAllButtons wires to open a
	/// popup, and a "ValueLabel" child that the Update*Label methods overwrite.
	/// </summary>
	private GameObject timeBox;
	private GameObject exercisesBox;
	private GameObject characteristicsBox;
	private UILabel headerLabel;
	private UILabel buttonLabel;

	private UILabel timeLabel;
	private UILabel exercisesLabel;
	private UILabel characteristicsLabel;
	private UILabel timePopupLabel;
	private UILabel exercisesPopupLabel;
	private UILabel characteristicsPopupLabel;

	/// <summary>
	/// Holds the family checkbox box for the current alignment. GetOptionObjects replaces it and
	/// fades the previous one to alpha 0 before switching.
	/// </summary>
	private GameObject familyBox;
	private UILabel familiesLabel;
	private UILabel prismLabel;
	private UILabel regularLabel;
	private UILabel revolutionLabel;
	private UILabel pyramidLabel;

	/// <summary>
	/// The toggles are public so the caller can read which families and properties are selected.
	/// GetOptionObjects reassigns them, so a reference kept from before a later show() can belong
	/// to the box that was just faded out.
	/// </summary>
	[HideInInspector]
	public UIToggle familyPrismToggle;
	[HideInInspector]
	public UIToggle familyRegularToggle;
	[HideInInspector]
	public UIToggle familyRevolutionToggle;
	[HideInInspector]
	public UIToggle familyPyramidToggle;


	private GameObject propertiesBox;
	private UILabel propertiesLabel;
	private UILabel obliqueLabel;
	private UILabel irregularLabel;

	[HideInInspector]
	public UIToggle propertyObliqueToggle;
	[HideInInspector]
	public UIToggle propertyIrregularToggle;

	/// <summary>
	/// popup is the shared backdrop. messageTime, messageExercises and messageCharacteristics are
	/// the three panels shown over it, and each has its own More, Less and Accept buttons.
	/// </summary>
	[HideInInspector]
	public GameObject popup;
	[HideInInspector]
	public GameObject messageTime;
    [HideInInspector]
	public GameObject popupTimeMoreButton;
	[HideInInspector]
	public GameObject popupTimeLessButton;
	[HideInInspector]
	public GameObject popupTimeAcceptButton;
	[HideInInspector]
	public UILabel popupTimeAcceptLabel;

	[HideInInspector]
	public GameObject messageExercises;
	[HideInInspector]
	public GameObject popupExercisesMoreButton;
	[HideInInspector]
	public GameObject popupExercisesLessButton;
	[HideInInspector]
	public GameObject popupExercisesAcceptButton;
	[HideInInspector]
	public UILabel popupExercisesAcceptLabel;

	[HideInInspector]
	public GameObject messageCharacteristics;
	[HideInInspector]
	public GameObject popupCharacteristicsMoreButton;
	[HideInInspector]
	public GameObject popupCharacteristicsLessButton;
	[HideInInspector]
	public GameObject popupCharacteristicsAcceptButton;
	[HideInInspector]
	public UILabel popupCharacteristicsAcceptLabel;


	// LANGUAGE SHEETS
	private string _languageSheetExercise = "ExerciseGeneral";

	/// <summary>
	/// Every lookup here is by child name, so renaming an object in the scene breaks this method.
	/// It hides the GUI as its last step, after all fields are set.
	/// </summary>
	protected override void Awake() {
		base.Awake();
        // Anchors the panel to the NGUI root with left, bottom, right and top offsets of 65, 0, 0
        // and 0.
        GetComponent<UIPanel>().SetAnchor(NGUITools.GetRoot(gameObject), 65, 0, 0, 0);

		startButton = this.getChild("StartButton");
		timeBox = this.getChild("TimeBox");
		exercisesBox = this.getChild("ExercisesBox");
		characteristicsBox = this.getChild("CharacteristicsBox");
		// The family and property labels found here are replaced by GetOptionObjects with the ones
		// inside the chosen alignment box.
		headerLabel = this.getComponentInChildren<UILabel>("HeaderLabel");
		buttonLabel = this.getComponentInChildren<UILabel>("StartLabel");
		familiesLabel = this.getComponentInChildren<UILabel>("FamilyLabel");
		propertiesLabel = this.getComponentInChildren<UILabel>("PropertiesLabel");
		timeLabel = this.getComponentInChildren<UILabel>("TimeLabel");
		exercisesLabel = this.getComponentInChildren<UILabel>("ExercisesLabel");
		characteristicsLabel = this.getComponentInChildren<UILabel>("CharacteristicsLabel");
		
		timePopupLabel = this.getComponentInChildren<UILabel>("TimePopupLabel");
		exercisesPopupLabel = this.getComponentInChildren<UILabel>("ExercisesPopupLabel");
		characteristicsPopupLabel = this.getComponentInChildren<UILabel>("CharacteristicsPopupLabel");
		prismLabel = this.getComponentInChildren<UILabel>("PrismLabel");
		regularLabel = this.getComponentInChildren<UILabel>("RegularLabel");
		revolutionLabel = this.getComponentInChildren<UILabel>("RevolutionLabel");
		pyramidLabel = this.getComponentInChildren<UILabel>("PyramidLabel");
		obliqueLabel = this.getComponentInChildren<UILabel>("ObliqueLabel");
		irregularLabel = this.getComponentInChildren<UILabel>("IrregularLabel");


		this.popup = this.getChild("Popup");
		this.messageTime = this.getChild("PopupTime");
		this.messageExercises = this.getChild("PopupExercises");
		this.messageCharacteristics = this.getChild("PopupCharacteristics");
		
		// Closing the backdrop also deactivates all three panels, so no panel stays visible
		// without its backdrop.
		popup.GetComponent<PopupScript>().OnPopupClose += HidePopups;

		// The More, Less and Accept buttons are searched inside each panel because all three
		// panels use the same child names. The accept labels have unique names and are found on
		// the whole GUI.
		this.popupTimeMoreButton = this.messageTime.transform.FindChildByName("ButtonMore").gameObject;
		this.popupTimeLessButton = this.messageTime.transform.FindChildByName("ButtonLess").gameObject;
		this.popupTimeAcceptButton = this.messageTime.transform.FindChildByName("AcceptButton").gameObject;
		this.popupTimeAcceptLabel = this.getComponentInChildren<UILabel>("AcceptTimeLabel");
		
		this.popupExercisesMoreButton = this.messageExercises.transform.FindChildByName("ButtonMore").gameObject;
		this.popupExercisesLessButton = this.messageExercises.transform.FindChildByName("ButtonLess").gameObject;
		this.popupExercisesAcceptButton = this.messageExercises.transform.FindChildByName("AcceptButton").gameObject;
		this.popupExercisesAcceptLabel = this.getComponentInChildren<UILabel>("AcceptExercisesLabel");
		
		this.popupCharacteristicsMoreButton = this.messageCharacteristics.transform.FindChildByName("ButtonMore").gameObject;
		this.popupCharacteristicsLessButton = this.messageCharacteristics.transform.FindChildByName("ButtonLess").gameObject;
		this.popupCharacteristicsAcceptButton = this.messageCharacteristics.transform.FindChildByName("AcceptButton").gameObject;
		this.popupCharacteristicsAcceptLabel = this.getComponentInChildren<UILabel>("AcceptCharacteristicsLabel");

		// Must run before hide() and before any refresh. Otherwise the toggles and option labels
		// are still unset.
		GetOptionObjects();

		this.hide();
	}

	/// <summary>
	/// Re-picks the option boxes before showing, so an alignment change made while the screen was
	/// hidden takes effect. It then clears any popup left open from the last visit.
	/// </summary>
	public override void show() {
		this.GetOptionObjects();
		base.show();

		Analytics.GetInstance().SendScreen("Exercise Matrix Configuration");
		HidePopups();
	}

	/// <summary>
	/// The family and property text goes to whichever box variant GetOptionObjects picked last.
	/// Section headings are upper-cased, but option names keep the case of the language sheet.
	/// </summary>
	public override void refresh() {
		headerLabel.text = Language.Get("configuration", _languageSheetExercise).ToUpper();
		buttonLabel.text = Language.Get("start", _languageSheetExercise).ToUpper();
		familiesLabel.text = Language.Get("families", _languageSheetExercise).ToUpper();
		propertiesLabel.text = Language.Get("properties", _languageSheetExercise).ToUpper();
		timeLabel.text = Language.Get("time", _languageSheetExercise).ToUpper();
		exercisesLabel.text = Language.Get("exercises", _languageSheetExercise).ToUpper();
		characteristicsLabel.text = Language.Get("characteristics", _languageSheetExercise).ToUpper();
		
		timePopupLabel.text = Language.Get("answer_time", _languageSheetExercise).ToUpper();
		exercisesPopupLabel.text = Language.Get("exercises", _languageSheetExercise).ToUpper();
		characteristicsPopupLabel.text = Language.Get("characteristics", _languageSheetExercise).ToUpper();
		
		prismLabel.text = Language.Get("prism", _languageSheetExercise);
		regularLabel.text = Language.Get("regular", _languageSheetExercise);
		revolutionLabel.text = Language.Get("revolution", _languageSheetExercise);
		pyramidLabel.text = Language.Get("pyramid", _languageSheetExercise);
		
		obliqueLabel.text = Language.Get("oblique", _languageSheetExercise);
		irregularLabel.text = Language.Get("irregular", _languageSheetExercise);
		
		popupExercisesAcceptLabel.text = Language.Get("accept", _languageSheetExercise).ToUpper();
		popupTimeAcceptLabel.text = Language.Get("accept", _languageSheetExercise).ToUpper();
		popupCharacteristicsAcceptLabel.text = Language.Get("accept", _languageSheetExercise).ToUpper();
	}

	/// <summary>
	/// Sets the target to parent and the message name on each ButtonSendMessage. All three accept
	/// buttons get the same acceptButtonFunction, so the parent receives one message no matter
	/// which popup was accepted. This must run after Awake, because it reads the button fields
	/// found there.
	/// </summary>
	public void configureAllButtons( GameObject parent, string startButtonFunction, string popupTimeButtonFunction, string popupExercisesButtonFunction, string popupCharacteristicsButtonFunction, string timeMoreFunction, string timeLessFunction, string exercisesMoreFunction, string exercisesLessFunction, string characteristicsMoreFunction, string characteristicsLessFunction, string acceptButtonFunction) {
		// The box buttons use GetComponentInChildren because their script sits below the box. The
		// More and Less buttons use GetComponent because the script is on the button object
		// itself.
		ButtonSendMessage messageScriptStart = startButton.GetComponentInChildren<ButtonSendMessage>();
		messageScriptStart.target = parent;
		messageScriptStart.message = startButtonFunction;

		ButtonSendMessage messageScriptPopupTime = timeBox.GetComponentInChildren<ButtonSendMessage>();
		messageScriptPopupTime.target = parent;
		messageScriptPopupTime.message = popupTimeButtonFunction;

		ButtonSendMessage messageScriptPopupExercises = exercisesBox.GetComponentInChildren<ButtonSendMessage>();
		messageScriptPopupExercises.target = parent;
		messageScriptPopupExercises.message = popupExercisesButtonFunction;

		ButtonSendMessage messageScriptPopupCharacteristics = characteristicsBox.GetComponentInChildren<ButtonSendMessage>();
		messageScriptPopupCharacteristics.target = parent;
		messageScriptPopupCharacteristics.message = popupCharacteristicsButtonFunction;

		// Time
		ButtonSendMessage messageTimeMore = popupTimeMoreButton.GetComponent<ButtonSendMessage>();
		messageTimeMore.target = parent;
		messageTimeMore.message = timeMoreFunction;

		ButtonSendMessage messageTimeLess = popupTimeLessButton.GetComponent<ButtonSendMessage>();
		messageTimeLess.target = parent;
		messageTimeLess.message = timeLessFunction;

		// Exercises
		ButtonSendMessage messageExercisesMore = popupExercisesMoreButton.GetComponent<ButtonSendMessage>();
		messageExercisesMore.target = parent;
		messageExercisesMore.message = exercisesMoreFunction;

		ButtonSendMessage messageExercisesLess = popupExercisesLessButton.GetComponent<ButtonSendMessage>();
		messageExercisesLess.target = parent;
		messageExercisesLess.message = exercisesLessFunction;

		// Characteristics
		ButtonSendMessage messageCharacteristicsMore = popupCharacteristicsMoreButton.GetComponent<ButtonSendMessage>();
		messageCharacteristicsMore.target = parent;
		messageCharacteristicsMore.message = characteristicsMoreFunction;

		ButtonSendMessage messageCharacteristicsLess = popupCharacteristicsLessButton.GetComponent<ButtonSendMessage>();
		messageCharacteristicsLess.target = parent;
		messageCharacteristicsLess.message = characteristicsLessFunction;

		// Accept Buttons
		ButtonSendMessage messageAcceptTime = popupTimeAcceptButton.transform.FindChildByName("Button").GetComponent<ButtonSendMessage>();
		messageAcceptTime.target = parent;
		messageAcceptTime.message = acceptButtonFunction;

		ButtonSendMessage messageAcceptExercises = popupExercisesAcceptButton.transform.FindChildByName("Button").GetComponent<ButtonSendMessage>();
		messageAcceptExercises.target = parent;
		messageAcceptExercises.message = acceptButtonFunction;

		ButtonSendMessage messageAcceptCharacteristics = popupCharacteristicsAcceptButton.transform.FindChildByName("Button").GetComponent<ButtonSendMessage>();
		messageAcceptCharacteristics.target = parent;
		messageAcceptCharacteristics.message = acceptButtonFunction;
	}

	/// <summary>
	/// Left alignment selects "FamilyBox" and "PropertiesBox", and Right alignment selects the
	/// "_AR" variants. The chosen pair is shown with alpha 1, and the labels and toggles are then
	/// looked up inside it.
	/// </summary>
	public void GetOptionObjects() {

		// On the first call from Awake no box has been chosen yet, so the null checks skip the
		// fade-out.
		if (familyBox != null) {
			familyBox.GetComponent<UIPanel>().alpha = 0;
		}

		if (propertiesBox != null) {
			propertiesBox.GetComponent<UIPanel>().alpha = 0;
		}

		if(AppPlayerPrefs.textAlignment == TextAlignment.Left) {
			familyBox  = this.getChild("FamilyBox");
			propertiesBox  = this.getChild("PropertiesBox");
		}

		if(AppPlayerPrefs.textAlignment == TextAlignment.Right) {	
			familyBox  = this.getChild("FamilyBox_AR");
			propertiesBox  = this.getChild("PropertiesBox_AR");
		}

		familyBox.GetComponent<UIPanel>().alpha = 1;
		propertiesBox.GetComponent<UIPanel>().alpha = 1;

		// Both variants use the same child names, so these lookups must run after the box is
		// chosen to bind to the visible one.
		familiesLabel = familyBox.transform.FindChildByName ("FamilyLabel").GetComponent<UILabel>();
		prismLabel = familyBox.transform.FindChildByName ("PrismLabel").GetComponent<UILabel>();
		regularLabel = familyBox.transform.FindChildByName ("RegularLabel").GetComponent<UILabel>();
		revolutionLabel = familyBox.transform.FindChildByName ("RevolutionLabel").GetComponent<UILabel>();
		pyramidLabel = familyBox.transform.FindChildByName ("PyramidLabel").GetComponent<UILabel>();

		propertiesLabel = propertiesBox.transform.FindChildByName ("PropertiesLabel").GetComponent<UILabel>();
		obliqueLabel = propertiesBox.transform.FindChildByName ("ObliqueLabel").GetComponent<UILabel>();
		irregularLabel = propertiesBox.transform.FindChildByName ("IrregularLabel").GetComponent<UILabel>();

		familyPrismToggle = familyBox.transform.FindChildByName ("PrismCheck").GetComponent<UIToggle>();
		familyRegularToggle = familyBox.transform.FindChildByName ("RegularCheck").GetComponent<UIToggle>();
		familyRevolutionToggle = familyBox.transform.FindChildByName ("RevolutionCheck").GetComponent<UIToggle>();
		familyPyramidToggle = familyBox.transform.FindChildByName ("PyramidCheck").GetComponent<UIToggle>();

		propertyObliqueToggle = propertiesBox.transform.FindChildByName ("ObliqueCheck").GetComponent<UIToggle>();
		propertyIrregularToggle = propertiesBox.transform.FindChildByName ("IrregularCheck").GetComponent<UIToggle>();
	}

	/// <summary>
	/// Shows only the backdrop. Each panel has its own Show method, while HidePopups turns the
	/// backdrop and all panels off together.
	/// </summary>
	public void ShowPopup() {
		popup.SetActive(true);
	}

	public void ShowPopupTime() {
		messageTime.SetActive(true);
	}

	public void ShowPopupExercises() {
		messageExercises.SetActive(true);
	}

	public void ShowPopupCharacteristics() {
		messageCharacteristics.SetActive(true);
	}

	public void HidePopups() {
		popup.SetActive(false);
		messageTime.SetActive(false);
		messageExercises.SetActive(false);
		messageCharacteristics.SetActive(false);
	}
	

	/// <summary>
	/// The minutes are not padded, and the seconds are padded to two digits. For example, minutes 1
	/// and seconds 5 give "1:05", and 12 and 30 give "12:30". A seconds value of 60 or more is
	/// printed as it is and is not carried into the minutes.
	/// </summary>
	public void UpdateTimeLabel(int minutes, int seconds) {
		timeBox.transform.FindChildByName ("ValueLabel").GetComponent<UILabel>().text = minutes+":" + seconds.ToString("00");
		messageTime.transform.FindChildByName ("ValueLabel").GetComponent<UILabel>().text = minutes+":" + seconds.ToString("00");
	}

	/// <summary>
	/// The same number goes to the box and to its popup, so both show one value while the popup is
	/// open.
	/// </summary>
	public void UpdateExercisesLabel(int to) {
		exercisesBox.transform.FindChildByName ("ValueLabel").GetComponent<UILabel>().text = to.ToString();
		messageExercises.transform.FindChildByName ("ValueLabel").GetComponent<UILabel>().text = to.ToString();
	}

	public void UpdateCharacteristicsLabel(int to) {
		characteristicsBox.transform.FindChildByName ("ValueLabel").GetComponent<UILabel>().text = to.ToString();
		messageCharacteristics.transform.FindChildByName ("ValueLabel").GetComponent<UILabel>().text = to.ToString();
	}

}
