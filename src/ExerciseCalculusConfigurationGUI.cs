/*
 * Drives the setup screen for the calculus exercise. Awake finds the child objects and labels,
 * links the shared popup's close event to HidePopups, picks the family panel for the current text
 * direction, and hides the screen. A parent object then calls configureAllButtons so every button
 * sends a message to one of the parent's methods, and it pushes the shown values back through
 * UpdateTimeLabel and UpdateExercisesLabel. refresh fills the labels from the "ExerciseGeneral"
 * sheet, including the family labels, so GetOptionObjects must have run before it.
 */
using UnityEngine;

public class ExerciseCalculusConfigurationGUI : Gui {

	GameObject startButton, timeBox, exercisesBox;
	UILabel headerLabel, buttonLabel, timeLabel, exercisesLabel, timePopupLabel, exercisesPopupLabel;
	GameObject familyBox;
	UILabel familiesLabel, prismLabel, regularLabel, revolutionLabel, pyramidLabel;
	/// <summary>
	/// These toggles are public so other code can read which families are chosen. GetOptionObjects
	/// reassigns them each time it runs, so a reference kept from before an alignment change points
	/// at the faded-out panel.
	/// </summary>
	[HideInInspector]
	public UIToggle familyPrismToggle, familyRegularToggle, familyRevolutionToggle, familyPyramidToggle;
	GameObject popup, popupTime, popupTimeMoreButton, popupTimeLessButton, popupTimeAcceptButton;
	UILabel popupTimeAcceptLabel;
	GameObject popupExercises, popupExercisesMoreButton, popupExercisesLessButton, popupExercisesAcceptButton;
	UILabel popupExercisesAcceptLabel;
	
	/// <summary>
	/// Sheet name passed to every Language.Get call in refresh.
	/// </summary>
	string languageSheet = "ExerciseGeneral";
	
	protected override void Awake () {
		base.Awake();
		
		// Anchors the panel to the NGUI root of this object so it follows that root's bounds with
		// the given offsets.
		this.GetComponent<UIPanel>().SetAnchor(NGUITools.GetRoot(this.gameObject), 65, 0, 0, 0);
		
		startButton = getChild("StartButton");
		timeBox = getChild("TimeBox");
		exercisesBox = getChild("ExercisesBox");
		headerLabel = this.getComponentInChildren<UILabel>("HeaderLabel");
		buttonLabel = this.getComponentInChildren<UILabel>("StartLabel");
		timeLabel = this.getComponentInChildren<UILabel>("TimeLabel");
		exercisesLabel = this.getComponentInChildren<UILabel>("ExercisesLabel");
		timePopupLabel = this.getComponentInChildren<UILabel>("TimePopupLabel");
		exercisesPopupLabel = this.getComponentInChildren<UILabel>("ExercisesPopupLabel");
		
		popup = transform.FindChildByName("Popup").gameObject;
		popupTime = transform.FindChildByName("PopupTime").gameObject;
		popupExercises = transform.FindChildByName("PopupExercises").gameObject;
		
		// Closing the shared popup also deactivates the time and exercises popups, because
		// HidePopups turns off all three.
		popup.GetComponent<PopupScript>().OnPopupClose += HidePopups;
		
		popupTimeMoreButton = popupTime.transform.FindChildByName("ButtonMore").gameObject;
		popupTimeLessButton = popupTime.transform.FindChildByName("ButtonLess").gameObject;
		popupTimeAcceptButton = popupTime.transform.FindChildByName("AcceptButton").gameObject;
		// Unlike the buttons, the accept labels are searched by name from this whole object, not
		// from inside their popup.
		popupTimeAcceptLabel = this.getComponentInChildren<UILabel>("AcceptTimeLabel");
		
		popupExercisesMoreButton = popupExercises.transform.FindChildByName("ButtonMore").gameObject;
		popupExercisesLessButton = popupExercises.transform.FindChildByName("ButtonLess").gameObject;
		popupExercisesAcceptButton = popupExercises.transform.FindChildByName("AcceptButton").gameObject;
		popupExercisesAcceptLabel = this.getComponentInChildren<UILabel>("AcceptExercisesLabel");
		
		// Runs before hide so the family labels and toggles exist before refresh writes to them.
		GetOptionObjects();
		
		hide();
	}
	
	/// <summary>
	/// GetOptionObjects runs again so a text-alignment change since Awake swaps the family panel.
	/// HidePopups runs after base.show so the screen always opens with no popup active.
	/// </summary>
	public override void show () {
		GetOptionObjects();
		
		base.show();
		
		Analytics.GetInstance().SendScreen("Exercise Calculus Configuration");

		HidePopups();
	}
	
	public override void refresh () {
		
		
		headerLabel.text = Language.Get("configuration", languageSheet).ToUpper();
		buttonLabel.text = Language.Get("start", languageSheet).ToUpper();
		
		familiesLabel.text = Language.Get("families", languageSheet).ToUpper();
		
		timeLabel.text = Language.Get("time", languageSheet).ToUpper();
		exercisesLabel.text = Language.Get("exercises", languageSheet).ToUpper();
		
		timePopupLabel.text = Language.Get("answer_time", languageSheet).ToUpper();
		exercisesPopupLabel.text = Language.Get("exercises", languageSheet).ToUpper();
		
		prismLabel.text = Language.Get("prism", languageSheet);
		regularLabel.text = Language.Get("regular", languageSheet);
		revolutionLabel.text = Language.Get("revolution", languageSheet);
		pyramidLabel.text = Language.Get("pyramid", languageSheet);
		
		popupExercisesAcceptLabel.text = Language.Get("accept", languageSheet).ToUpper();
		popupTimeAcceptLabel.text = Language.Get("accept", languageSheet).ToUpper();
		
		
	}
	
	
	public override void hide () {
		
		base.hide();
	}
	
	/// <summary>
	/// Every button uses a ButtonSendMessage that sends its message string to parent. Both accept
	/// buttons get the same acceptButtonFunction, so that message alone does not say which popup
	/// was accepted. This needs the objects found in Awake.
	/// </summary>
	public void configureAllButtons(GameObject parent, string startButtonFunction, string popupTimeButtonFunction, string popupExercisesButtonFunction, string timeMoreFunction, string timeLessFunction, string exercisesMoreFunction, string exercisesLessFunction, string acceptButtonFunction) {
		startButton.GetComponentInChildren<ButtonSendMessage>().target = parent;
		startButton.GetComponentInChildren<ButtonSendMessage>().message = startButtonFunction;
		
		timeBox.GetComponentInChildren<ButtonSendMessage>().target = parent;
		timeBox.GetComponentInChildren<ButtonSendMessage>().message = popupTimeButtonFunction;
		
		exercisesBox.GetComponentInChildren<ButtonSendMessage>().target = parent;
		exercisesBox.GetComponentInChildren<ButtonSendMessage>().message = popupExercisesButtonFunction;
		
		popupTimeMoreButton.GetComponent<ButtonSendMessage>().target = parent;
		popupTimeMoreButton.GetComponent<ButtonSendMessage>().message = timeMoreFunction;
		
		popupTimeLessButton.GetComponent<ButtonSendMessage>().target = parent;
		popupTimeLessButton.GetComponent<ButtonSendMessage>().message = timeLessFunction;
		
		popupExercisesMoreButton.GetComponent<ButtonSendMessage>().target = parent;
		popupExercisesMoreButton.GetComponent<ButtonSendMessage>().message = exercisesMoreFunction;
		
		popupExercisesLessButton.GetComponent<ButtonSendMessage>().target = parent;
		popupExercisesLessButton.GetComponent<ButtonSendMessage>().message = exercisesLessFunction;
		
		// The accept buttons keep their ButtonSendMessage on a child named "Button", not on the
		// accept object itself.
		ButtonSendMessage acceptTimeScript = popupTimeAcceptButton.transform.FindChildByName("Button").GetComponent<ButtonSendMessage>();
		acceptTimeScript.target = parent;
		acceptTimeScript.message = acceptButtonFunction;
		
		ButtonSendMessage acceptExercisesScript = popupExercisesAcceptButton.transform.FindChildByName("Button").GetComponent<ButtonSendMessage>();
		acceptExercisesScript.target = parent;
		acceptExercisesScript.message = acceptButtonFunction;
	}
	
	/// <summary>
	/// The previous panel is faded to alpha 0 before a new one is chosen, so only the selected
	/// panel stays visible. For example, with Right alignment "FamilyBox_AR" is shown and
	/// "FamilyBox" is faded if it was chosen before. The labels and toggles are then read from the
	/// chosen panel.
	/// </summary>
	public void GetOptionObjects() {
		
		if (familyBox != null) {
			familyBox.GetComponent<UIPanel>().alpha = 0;
		}
		
		if(AppPlayerPrefs.textAlignment == TextAlignment.Left) { 
			familyBox = getChild("FamilyBox");
		}
		if(AppPlayerPrefs.textAlignment == TextAlignment.Right) { 
			familyBox = getChild("FamilyBox_AR");
		}
	
		familyBox.GetComponent<UIPanel>().alpha = 1;
		
		familiesLabel = familyBox.transform.FindChildByName("FamilyLabel").GetComponent<UILabel>();
		prismLabel = familyBox.transform.FindChildByName("PrismLabel").GetComponent<UILabel>();
		regularLabel = familyBox.transform.FindChildByName("RegularLabel").GetComponent<UILabel>();
		revolutionLabel = familyBox.transform.FindChildByName("RevolutionLabel").GetComponent<UILabel>();
		pyramidLabel = familyBox.transform.FindChildByName("PyramidLabel").GetComponent<UILabel>();
		
		familyPrismToggle = familyBox.transform.FindChildByName("PrismCheck").GetComponent<UIToggle>();
		familyRegularToggle = familyBox.transform.FindChildByName("RegularCheck").GetComponent<UIToggle>();
		familyRevolutionToggle = familyBox.transform.FindChildByName("RevolutionCheck").GetComponent<UIToggle>();
		familyPyramidToggle = familyBox.transform.FindChildByName("PyramidCheck").GetComponent<UIToggle>();
	}
	
	/// <summary>
	/// Activates only the shared backdrop. The time and exercises popups are separate objects with
	/// their own Show methods, and HidePopups turns off all three.
	/// </summary>
	public void ShowPopup() {
		
		popup.SetActive(true);		
	}
	
	public void ShowPopupTime() {
		
		popupTime.SetActive(true);		
	}
	
	public void ShowPopupExercises() {
		
		popupExercises.SetActive(true);		
	}
	
	public void HidePopups() {
		popup.SetActive(false);
		popupTime.SetActive(false);
		popupExercises.SetActive(false);
	}
	
	/// <summary>
	/// Writes the same text to the summary box and the time popup. Seconds are padded to two digits
	/// but not wrapped: (2, 5) gives "2:05", while (1, 75) would give "1:75", so seconds should be
	/// 0–59.
	/// </summary>
	public void UpdateTimeLabel(int minutes, int seconds) {
		timeBox.transform.FindChildByName("ValueLabel").GetComponent<UILabel>().text = minutes.ToString() + ":" + seconds.ToString("00");
		popupTime.transform.FindChildByName("ValueLabel").GetComponent<UILabel>().text = minutes.ToString() + ":" + seconds.ToString("00");
		
	}
	/// <summary>
	/// Shows the same count in the summary box and in the exercises popup.
	/// </summary>
	public void UpdateExercisesLabel(int to) {
		exercisesBox.transform.FindChildByName("ValueLabel").GetComponent<UILabel>().text = to.ToString();
		popupExercises.transform.FindChildByName("ValueLabel").GetComponent<UILabel>().text = to.ToString();
	}
}
