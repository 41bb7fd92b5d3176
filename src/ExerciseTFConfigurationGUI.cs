/*
 * Drives the setup screen shown before a true/false exercise. It caches the time, exercise-count
 * and characteristics boxes, their three popups, and the family and property checkbox groups. It
 * fills them with localized text and wires their buttons to callbacks on a caller-supplied object.
 * The family and property groups exist in a left-aligned and a right-aligned copy.
 * GetOptionObjects picks one copy from AppPlayerPrefs.textAlignment and repoints the label and
 * toggle fields, so refresh and any reading of the toggles must come after it. Awake and show both
 * run it, and show closes every popup afterwards.
 */
using UnityEngine;

public class ExerciseTFConfigurationGUI : Gui {
  /// <summary>
  /// Localization sheet passed to every Language.Get call in refresh.
  /// </summary>
  private string sheet = "ExerciseGeneral";
  private GameObject startButton;
  private GameObject timeBox;
  private GameObject exercisesBox;
  private GameObject characteristicsBox;
  
  [HideInInspector]
  public UILabel headerLabel, buttonLabel, timePopupLabel, exercisesPopupLabel, characteristicsPopupLabel, timeLabel, exercisesLabel, characteristicsLabel;
  
  /// <summary>
  /// Family box currently on screen. It is null until the first GetOptionObjects, which replaces it
  /// with the left or right copy on every call.
  /// </summary>
  private GameObject familyBox;
  [HideInInspector]
  public UILabel familiesLabel, prismLabel, regularLabel, revolutionLabel, pyramidLabel;
  [HideInInspector]
  public UIToggle familyPrismToggle, familyRegularToggle, familyRevolutionToggle, familyPyramidToggle;
  
  private GameObject propertiesBox;
  [HideInInspector]
  public UILabel propertiesLabel, obliqueLabel, irregularLabel;
  [HideInInspector]
  public UIToggle propertyObliqueToggle, propertyIrregularToggle;
  
  [HideInInspector]
  public GameObject popup, messageTime, popupTimeMoreButton, popupTimeLessButton, popupTimeAcceptButton;
  [HideInInspector]
  public UILabel popupTimeAcceptLabel;
  [HideInInspector]
  public GameObject messageExercises, popupExercisesMoreButton, popupExercisesLessButton, popupExercisesAcceptButton;
  [HideInInspector]
  public UILabel popupExercisesAcceptLabel;
  [HideInInspector]
  public GameObject messageCharacteristics, popupCharacteristicsMoreButton, popupCharacteristicsLessButton, popupCharacteristicsAcceptButton;
  [HideInInspector]
  public UILabel popupCharacteristicsAcceptLabel;
  

  protected override void Awake() {
    base.Awake();
    this.GetComponent<UIPanel>().SetAnchor(NGUITools.GetRoot(this.gameObject),65,0,0,0);
    
    startButton = getChild("StartButton");
    timeBox = getChild("TimeBox");
    exercisesBox = getChild("ExercisesBox");
    characteristicsBox = getChild("CharacteristicsBox");
    
    // header and button
    headerLabel = getComponentInChildren<UILabel>("HeaderLabel");
    buttonLabel = getComponentInChildren<UILabel>("StartLabel");
    timeLabel = getComponentInChildren<UILabel>("TimeLabel");
    exercisesLabel = getComponentInChildren<UILabel>("ExercisesLabel");
    characteristicsLabel = getComponentInChildren<UILabel>("CharacteristicsLabel");
    timePopupLabel = getComponentInChildren<UILabel>("TimePopupLabel");
    exercisesPopupLabel = getComponentInChildren<UILabel>("ExercisesPopupLabel");
    characteristicsPopupLabel = getComponentInChildren<UILabel>("CharacteristicsPopupLabel");
    
    // These family and property labels are replaced at the end of Awake by GetOptionObjects with
    // the copies inside the selected box, so only those later references are the ones refresh
    // writes to.
    familiesLabel = getComponentInChildren<UILabel>("FamilyLabel");
    propertiesLabel = getComponentInChildren<UILabel>("PropertiesLabel");
    prismLabel = getComponentInChildren<UILabel>("PrismLabel");
    regularLabel = getComponentInChildren<UILabel>("RegularLabel");
    revolutionLabel = getComponentInChildren<UILabel>("RevolutionLabel");
    pyramidLabel = getComponentInChildren<UILabel>("PyramidLabel");
    obliqueLabel = getComponentInChildren<UILabel>("ObliqueLabel");
    irregularLabel = getComponentInChildren<UILabel>("IrregularLabel");
    
    popup = getChild("Popup");
    messageTime = getChild("PopupTime");
    messageExercises = getChild("PopupExercises");
    messageCharacteristics = getChild("PopupCharacteristics");
    // Closing the popup through PopupScript hides the backdrop and all three messages together via
    // HidePopups.
    popup.GetComponent<PopupScript>().OnPopupClose += HidePopups;
    
    // More, less and accept buttons are looked up under each message object, since every popup
    // holds buttons with the same names.
    popupTimeMoreButton = messageTime.transform.FindChildByName("ButtonMore").gameObject;
    popupTimeLessButton = messageTime.transform.FindChildByName("ButtonLess").gameObject;
    popupTimeAcceptButton = messageTime.transform.FindChildByName("AcceptButton").gameObject;
    // The accept labels are found by their distinct names across the whole panel rather than under
    // each message object.
    popupTimeAcceptLabel = getComponentInChildren<UILabel>("AcceptTimeLabel");
    
    popupExercisesMoreButton = messageExercises.transform.FindChildByName("ButtonMore").gameObject;
    popupExercisesLessButton = messageExercises.transform.FindChildByName("ButtonLess").gameObject;
    popupExercisesAcceptButton = messageExercises.transform.FindChildByName("AcceptButton").gameObject;
    popupExercisesAcceptLabel = getComponentInChildren<UILabel>("AcceptExercisesLabel");
    
    popupCharacteristicsMoreButton = messageCharacteristics.transform.FindChildByName("ButtonMore").gameObject;
    popupCharacteristicsLessButton = messageCharacteristics.transform.FindChildByName("ButtonLess").gameObject;
    popupCharacteristicsAcceptButton = messageCharacteristics.transform.FindChildByName("AcceptButton").gameObject;
    popupCharacteristicsAcceptLabel = getComponentInChildren<UILabel>("AcceptCharacteristicsLabel");

    GetOptionObjects();

    // The panel is hidden only after every reference above has been cached.
    hide();
  }

  /// <summary>
  /// Reselects the option boxes before showing, so an alignment changed since Awake takes effect,
  /// then closes any popup left open from an earlier visit.
  /// </summary>
  public override void show(){
    GetOptionObjects();
    base.show();
    Analytics.GetInstance().SendScreen("Exercise Truefalse Configuration");
    HidePopups();
  }
  
  /// <summary>
  /// Writes localized text into whichever labels the last GetOptionObjects chose. Headings are
  /// upper-cased, while the option names are kept as the sheet gives them. The popup titles reuse
  /// the exercises and characteristics keys, and all three accept labels share the accept key.
  /// </summary>
  public override void refresh() {
    headerLabel.text = Language.Get("configuration", sheet).ToUpper();
    buttonLabel.text = Language.Get("start", sheet).ToUpper();
    
    familiesLabel.text = Language.Get("families", sheet).ToUpper();
    propertiesLabel.text = Language.Get("properties", sheet).ToUpper();
    
    timeLabel.text = Language.Get("time", sheet).ToUpper();
    exercisesLabel.text = Language.Get("exercises", sheet).ToUpper();
    characteristicsLabel.text = Language.Get("characteristics", sheet).ToUpper();
    
    timePopupLabel.text = Language.Get("answer_time", sheet).ToUpper();
    exercisesPopupLabel.text = Language.Get("exercises", sheet).ToUpper();
    characteristicsPopupLabel.text = Language.Get("characteristics", sheet).ToUpper();
    
    prismLabel.text = Language.Get("prism", sheet);
    regularLabel.text = Language.Get("regular", sheet);
    revolutionLabel.text = Language.Get("revolution", sheet);
    pyramidLabel.text = Language.Get("pyramid", sheet);
    obliqueLabel.text = Language.Get("oblique", sheet);
    irregularLabel.text = Language.Get("irregular", sheet);
    
    popupExercisesAcceptLabel.text = Language.Get("accept", sheet).ToUpper();
    popupTimeAcceptLabel.text = Language.Get("accept", sheet).ToUpper();
    popupCharacteristicsAcceptLabel.text = Language.Get("accept", sheet).ToUpper();
  }
  
  /// <summary>
  /// Points each button's ButtonSendMessage at parent with the given message name, so it needs the
  /// objects cached in Awake. The three box buttons reach the component with
  /// GetComponentInChildren, while the more and less buttons carry it on themselves.
  /// </summary>
  public void configureAllButtons(GameObject parent, 
                                    string startButtonFunction,
                                    string popupTimeButtonFunction,
                                    string popupExercisesButtonFunction,
                                    string popupCharacteristicsButtonFunction,
                                    string timeMoreFunction,
                                    string timeLessFunction,
                                    string exercisesMoreFunction,
                                    string exercisesLessFunction,
                                    string characteristicsMoreFunction,
                                    string characteristicsLessFunction,
                                    string acceptButtonFunction) {
    startButton.GetComponentInChildren<ButtonSendMessage>().target = parent;
    startButton.GetComponentInChildren<ButtonSendMessage>().message = startButtonFunction;
    
    timeBox.GetComponentInChildren<ButtonSendMessage>().target = parent;
    timeBox.GetComponentInChildren<ButtonSendMessage>().message = popupTimeButtonFunction;
    exercisesBox.GetComponentInChildren<ButtonSendMessage>().target = parent;
    exercisesBox.GetComponentInChildren<ButtonSendMessage>().message = popupExercisesButtonFunction;
    characteristicsBox.GetComponentInChildren<ButtonSendMessage>().target = parent;
    characteristicsBox.GetComponentInChildren<ButtonSendMessage>().message = popupCharacteristicsButtonFunction;
    
    popupTimeMoreButton.GetComponent<ButtonSendMessage>().target = parent;         
    popupTimeMoreButton.GetComponent<ButtonSendMessage>().message = timeMoreFunction;
    popupTimeLessButton.GetComponent<ButtonSendMessage>().target = parent;         
    popupTimeLessButton.GetComponent<ButtonSendMessage>().message = timeLessFunction;
    
    popupExercisesMoreButton.GetComponent<ButtonSendMessage>().target = parent;         
    popupExercisesMoreButton.GetComponent<ButtonSendMessage>().message = exercisesMoreFunction;
    popupExercisesLessButton.GetComponent<ButtonSendMessage>().target = parent;         
    popupExercisesLessButton.GetComponent<ButtonSendMessage>().message = exercisesLessFunction;
    
    popupCharacteristicsMoreButton.GetComponent<ButtonSendMessage>().target = parent;         
    popupCharacteristicsMoreButton.GetComponent<ButtonSendMessage>().message = characteristicsMoreFunction;
    popupCharacteristicsLessButton.GetComponent<ButtonSendMessage>().target = parent;         
    popupCharacteristicsLessButton.GetComponent<ButtonSendMessage>().message = characteristicsLessFunction;
    
    // The accept buttons hold their ButtonSendMessage on a child named Button. All three receive
    // the same acceptButtonFunction, so the message name alone does not tell the receiver which
    // popup was accepted.
    ButtonSendMessage foundSendMessage = popupTimeAcceptButton.transform.FindChildByName("Button").GetComponent<ButtonSendMessage>();
    foundSendMessage.target = parent; 
    foundSendMessage.message = acceptButtonFunction; 
    
    foundSendMessage = popupExercisesAcceptButton.transform.FindChildByName("Button").GetComponent<ButtonSendMessage>();
    foundSendMessage.target = parent; 
    foundSendMessage.message = acceptButtonFunction;
    
    foundSendMessage = popupCharacteristicsAcceptButton.transform.FindChildByName("Button").GetComponent<ButtonSendMessage>();
    foundSendMessage.target = parent; 
    foundSendMessage.message = acceptButtonFunction;    
  }
  
  public void GetOptionObjects()
  {
    // Makes the boxes chosen on the previous call invisible before choosing again. If the
    // alignment has not changed, the same boxes are picked and set back to alpha 1 below.
    if(familyBox != null){
      familyBox.GetComponent<UIPanel>().alpha = 0;
    }      
    if(propertiesBox != null){
      propertiesBox.GetComponent<UIPanel>().alpha = 0;
    }      
    
    // Left picks the plain boxes and Right the _AR copies. Any other alignment leaves the previous
    // selection in place.
    if(AppPlayerPrefs.textAlignment == TextAlignment.Left){
      familyBox = getChild("FamilyBox");
      propertiesBox = getChild("PropertiesBox");
    }
    
    if(AppPlayerPrefs.textAlignment == TextAlignment.Right){
      familyBox = getChild("FamilyBox_AR");
      propertiesBox = getChild("PropertiesBox_AR");
    }
    
    familyBox.GetComponent<UIPanel>().alpha = 1;
    propertiesBox.GetComponent<UIPanel>().alpha = 1;
    
    // Labels and toggles are re-read from the chosen boxes on every call, so they always point
    // into the copy that is visible.
    familiesLabel = familyBox.transform.FindChildByName("FamilyLabel").GetComponent<UILabel>();
    prismLabel = familyBox.transform.FindChildByName("PrismLabel").GetComponent<UILabel>();
    regularLabel = familyBox.transform.FindChildByName("RegularLabel").GetComponent<UILabel>();
    revolutionLabel = familyBox.transform.FindChildByName("RevolutionLabel").GetComponent<UILabel>();
    pyramidLabel = familyBox.transform.FindChildByName("PyramidLabel").GetComponent<UILabel>();
    
    propertiesLabel = propertiesBox.transform.FindChildByName("PropertiesLabel").GetComponent<UILabel>();
    obliqueLabel = propertiesBox.transform.FindChildByName("ObliqueLabel").GetComponent<UILabel>();
    irregularLabel = propertiesBox.transform.FindChildByName("IrregularLabel").GetComponent<UILabel>();
    
    familyPrismToggle = familyBox.transform.FindChildByName("PrismCheck").GetComponent<UIToggle>();
    familyRegularToggle = familyBox.transform.FindChildByName("RegularCheck").GetComponent<UIToggle>();
    familyRevolutionToggle = familyBox.transform.FindChildByName("RevolutionCheck").GetComponent<UIToggle>();
    familyPyramidToggle = familyBox.transform.FindChildByName("PyramidCheck").GetComponent<UIToggle>();
    
    propertyObliqueToggle = propertiesBox.transform.FindChildByName("ObliqueCheck").GetComponent<UIToggle>();
    propertyIrregularToggle = propertiesBox.transform.FindChildByName("IrregularCheck").GetComponent<UIToggle>();
  }

  /// <summary>
  /// Only activates the shared backdrop. One of the ShowPopup methods below is also needed to show
  /// a message on it.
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

  /// <summary>
  /// Turns off the backdrop and all three messages at once, whichever of them was open, so it can
  /// be called when none is shown.
  /// </summary>
  public void HidePopups() {
    popup.SetActive(false);
    messageTime.SetActive(false);
    messageExercises.SetActive(false);
    messageCharacteristics.SetActive(false);
  }

  public void UpdateTimeLabel(int minutes, int seconds) {
    // Writes the same text to the box and to the time popup so both stay in step. Seconds are
    // zero-padded but not wrapped: (2, 5) gives 2:05, while (0, 75) gives 0:75.
    timeBox.transform.FindChildByName("ValueLabel").GetComponent<UILabel>().text = minutes + ":" + seconds.ToString("00");
    messageTime.transform.FindChildByName("ValueLabel").GetComponent<UILabel>().text = minutes + ":" + seconds.ToString("00");
  }

  public void UpdateExercisesLabel(int to) {
    // Sets the count both on the box and inside its popup, so a value of 10 shows as 10 in both
    // places.
    exercisesBox.transform.FindChildByName("ValueLabel").GetComponent<UILabel>().text = to.ToString();
    messageExercises.transform.FindChildByName("ValueLabel").GetComponent<UILabel>().text = to.ToString();
  }

  public void UpdateCharacteristicsLabel(int to) {
    // Same pattern as UpdateExercisesLabel, applied to the characteristics box and its popup.
    characteristicsBox.transform.FindChildByName("ValueLabel").GetComponent<UILabel>().text = to.ToString();
    messageCharacteristics.transform.FindChildByName("ValueLabel").GetComponent<UILabel>().text = to.ToString();
  }

}
