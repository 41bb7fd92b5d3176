/*
 * Drives the screen shown during the exercise: a header with question counter, timer and score, a
 * check button, a results popup with a reset button, a legend and a time-over label. The header
 * box and the results panel each have a left-aligned and a right-aligned variant.
 * GetAlignmentObjects picks one by AppPlayerPrefs.textAlignment on Awake and on every show, fades
 * the other to alpha 0 and rebinds the label fields. configureAllButtons wires the reset button of
 * the variant picked at that moment, so it has to run after the show() that fixes the alignment.
 */
using UnityEngine;

/**
 * This is the GUI of the ExerciseMatrix with the logic of all the buttons
 */
public class ExerciseMatrixGUI : Gui {
	// OBJECTS
	[HideInInspector]
	public GameObject checkButton;
	[HideInInspector]
	public GameObject resetButton;

	/// <summary>
	/// popupResults is the backdrop, and messageResults is the results panel for the current
	/// alignment, set by GetAlignmentObjects.
	/// </summary>
	[HideInInspector]
	public GameObject popupResults;
	[HideInInspector]
	public GameObject messageResults;
	[HideInInspector]
	public UILabel resultsRight;
	[HideInInspector]
	public UILabel resultsWrong;
	[HideInInspector]
	public UILabel resultsScore;
	[HideInInspector]
	public UILabel resultsTime;
	
	[HideInInspector]
	public UILabel resultsTitleLabel;
	[HideInInspector]
	public UILabel resultsRightLabel;
	[HideInInspector]
	public UILabel resultsWrongLabel;
	[HideInInspector]
	public UILabel resultsScoreLabel;
	[HideInInspector]
	public UILabel resultsTimeLabel;
	[HideInInspector]
	public UILabel resultsResetLabel;

	/// <summary>
	/// Set by GetAlignmentObjects to "HeaderBox" or "HeaderBox_AR". Its labels are rebound from it
	/// each time.
	/// </summary>
	private GameObject headerBox;
	private UILabel headerLabel;
	private UILabel questionTopLabel;
	private UILabel timeTopLabelText;
	private UILabel timeTopLabel;
	private UILabel scoreTopLabelText;
	private UILabel scoreTopLabel;
	
	//INSTRUCTIONS
	[HideInInspector]
	public GameObject timeOverObject;
	[HideInInspector]
	public UILabel timeOverLabel;

	/// <summary>
	/// Both legend variants stay referenced, so ShowLegend can hide one and show the other without
	/// a lookup.
	/// </summary>
	[HideInInspector]
	public GameObject legend;
	[HideInInspector]
	public GameObject legendAr;

	
	//BUTTONS
	private UILabel checkButtonLabel;

	private UILabel legendRight;
	private UILabel legendWrong;
	private UILabel legendUnpicked;
	private UILabel legendRightAr;
	private UILabel legendWrongAr;
	private UILabel legendUnpickedAr;

	// LANGUAGE SHEETS
	private string languageSheet = "ExerciseMatrix";
	private string languageSheetGeneral = "ExerciseGeneral" ; 

	protected override void Awake() {
		base.Awake();
        GetComponent<UIPanel>().SetAnchor(NGUITools.GetRoot(gameObject), 65, 0, 0, 0);
        
		this.checkButton = this.getChild("CheckButton");

		this.checkButtonLabel = this.getComponentInChildren<UILabel>("CheckLabel");
		// This header label is replaced by the one inside the chosen header box when
		// GetAlignmentObjects runs a few lines later.
		this.headerLabel = this.getComponentInChildren<UILabel>("HeaderLabel");

		this.popupResults = this.getChild("PopupResults");

		// Found by name and turned off at the end of Awake. Showing it is left to the caller
		// through the public field.
		this.timeOverObject = this.getChild("TimeOverLabel");
		this.timeOverLabel = timeOverObject.GetComponent<UILabel>();

		this.legend = this.getChild("Legend");
		this.legendAr = this.getChild("Legend_AR");

		this.legendRight = this.getComponentInChildren<UILabel>("LegendRightLabel");
		this.legendWrong = this.getComponentInChildren<UILabel>("LegendWrongLabel");
		this.legendUnpicked = this.getComponentInChildren<UILabel>("LegendUnpickedLabel");

		this.legendRightAr = this.getComponentInChildren<UILabel>("LegendRightLabel_AR");
		this.legendWrongAr = this.getComponentInChildren<UILabel>("LegendWrongLabel_AR");
		this.legendUnpickedAr = this.getComponentInChildren<UILabel>("LegendUnpickedLabel_AR");

		// Must run before hide(). refresh writes to the results and header labels that this call
		// binds.
		GetAlignmentObjects();

		// Closing the results backdrop also deactivates the results panel.
		this.popupResults.GetComponent<PopupScript>().OnPopupClose += HideResults;
		
		this.timeOverObject.SetActive(false);

		this.hide();
	}

	public override void show() {
		GetAlignmentObjects();
		base.show();

		Analytics.GetInstance().SendScreen("Exercise Matrix");
	}

	/// <summary>
	/// Takes the exercise title from the matrix sheet and all other text from the general sheet.
	/// Both legend variants get their text here, so switching between them later needs no new
	/// refresh. The base refresh runs last.
	/// </summary>
	public override void refresh() {
		headerLabel.text = Language.Get("exercise_matrix_name", languageSheet).ToUpper();
	    timeOverLabel.text = Language.Get("timeover", languageSheetGeneral).ToUpper();
		
		resultsTitleLabel.text = Language.Get("results_title", languageSheetGeneral).ToUpper();
		resultsRightLabel.text = Language.Get("results_right", languageSheetGeneral);
		resultsWrongLabel.text = Language.Get("results_wrong", languageSheetGeneral);
		resultsScoreLabel.text = Language.Get("results_score", languageSheetGeneral);
		resultsTimeLabel.text = Language.Get("results_time", languageSheetGeneral);
		resultsResetLabel.text = Language.Get("results_reset", languageSheetGeneral).ToUpper();
		checkButtonLabel.text = Language.Get("check", languageSheetGeneral).ToUpper();

		legendRight.text = Language.Get("rights",languageSheetGeneral).ToUpper();
		legendWrong.text = Language.Get("wrongs", languageSheetGeneral).ToUpper();
		legendUnpicked.text = Language.Get("unpickeds", languageSheetGeneral).ToUpper();

		legendRightAr.text = Language.Get("rights",languageSheetGeneral).ToUpper();
		legendWrongAr.text = Language.Get("wrongs", languageSheetGeneral).ToUpper();
		legendUnpickedAr.text = Language.Get("unpickeds", languageSheetGeneral).ToUpper();

        base.refresh();
	}

	/// <summary>
	/// The header variants are faded through UIWidget alpha and the results variants through
	/// UIPanel alpha. Left picks the plain names and Right picks the "_AR" names. Every label field
	/// and resetButton are then looked up inside the chosen pair.
	/// </summary>
	public void GetAlignmentObjects() {

		if (headerBox != null) {
			headerBox.GetComponent<UIWidget>().alpha = 0;
		}

		if (messageResults != null ) {
			messageResults.GetComponent<UIPanel>().alpha = 0;
		}

		if(AppPlayerPrefs.textAlignment == TextAlignment.Left) {
			headerBox  = this.getChild("HeaderBox");
			messageResults = this.getChild("MessageResults");
		}

		if(AppPlayerPrefs.textAlignment == TextAlignment.Right) {	
			headerBox  = this.getChild("HeaderBox_AR");
			messageResults = this.getChild("MessageResults_AR");
		}

		headerBox.GetComponent<UIWidget>().alpha = 1;
		messageResults.GetComponent<UIPanel>().alpha = 1;

		resetButton = messageResults.transform.FindChildByName("ResetButton").gameObject;

		this.headerLabel = headerBox.transform.FindChildByName ("HeaderLabel").GetComponent<UILabel>();
		this.questionTopLabel = headerBox.transform.FindChildByName ("QuestionLabel").GetComponent<UILabel>();
		this.timeTopLabelText = headerBox.transform.FindChildByName ("TimeLabel").GetComponent<UILabel>();
		this.timeTopLabel = headerBox.transform.FindChildByName ("TimeNumberLabel").GetComponent<UILabel>();
		this.scoreTopLabelText = headerBox.transform.FindChildByName ("ScoreLabel").GetComponent<UILabel>();
		this.scoreTopLabel = headerBox.transform.FindChildByName ("ScoreNumberLabel").GetComponent<UILabel>();

		this.resultsTitleLabel = messageResults.transform.FindChildByName ("ResultsTitleLabel").GetComponent<UILabel>();
		this.resultsRightLabel = messageResults.transform.FindChildByName ("RightResultsLabel").GetComponent<UILabel>();
		this.resultsRight = messageResults.transform.FindChildByName ("RightResultsLabelNumber").GetComponent<UILabel>();
		this.resultsWrongLabel = messageResults.transform.FindChildByName ("WrongResultsLabel").GetComponent<UILabel>();
		this.resultsWrong = messageResults.transform.FindChildByName ("WrongResultsLabelNumber").GetComponent<UILabel>();
		this.resultsScoreLabel = messageResults.transform.FindChildByName ("ScoreResultsLabel").GetComponent<UILabel>();
		this.resultsScore = messageResults.transform.FindChildByName ("ScoreResultsLabelNumber").GetComponent<UILabel>();
		this.resultsTime = messageResults.transform.FindChildByName ("TimeResultsLabelNumber").GetComponent<UILabel>();
		this.resultsTimeLabel = messageResults.transform.FindChildByName ("TimeResultsLabel").GetComponent<UILabel>();
		this.resultsResetLabel = messageResults.transform.FindChildByName ("ResetLabel").GetComponent<UILabel>();

	}

	public void configureAllButtons(GameObject parent, string checkButtonFunction, string resetButtonFunction) {
		ButtonSendMessage messageScriptCheck = checkButton.GetComponentInChildren<ButtonSendMessage>();
		messageScriptCheck.target = parent;
		messageScriptCheck.message = checkButtonFunction;

		ButtonSendMessage messageScriptReset = resetButton.GetComponent<ButtonSendMessage>();
		messageScriptReset.target = parent;
		messageScriptReset.message = resetButtonFunction;
	}

	/// <summary>
	/// time is in seconds. For example, 125 gives minutes 2 and seconds 125 - 120 = 5, shown as
	/// "2:05".
	/// </summary>
	public void SetResultsScore( int right, int wrong, int score, int time ) {
		resultsRight.text = right.ToString();
		resultsWrong.text = wrong.ToString();
		resultsScore.text = score.ToString();

		int minutes = time/60;
		int seconds = time - (minutes*60);
		string timeString = minutes+":"+seconds.ToString("00");

		resultsTime.text = timeString;
	}

	/// <summary>
	/// Both legends are faded out first. Unless hide is true, only one comes back: the plain legend
	/// for Left alignment, and the "_AR" legend for any other alignment. Passing true leaves both
	/// hidden.
	/// </summary>
	public void ShowLegend( bool hide = false ) {
		this.legend.GetComponent<UIWidget>().alpha = 0;
		this.legendAr.GetComponent<UIWidget>().alpha = 0;

		if(!hide) {
			if( AppPlayerPrefs.textAlignment == TextAlignment.Left ) {
				this.legend.GetComponent<UIWidget>().alpha = 1;
			} else {
				this.legendAr.GetComponent<UIWidget>().alpha = 1;
			}
		}

	}

	/// <summary>
	/// Turns on both the backdrop and the panel for the current alignment. HideResults and the
	/// backdrop's close event turn off the same pair.
	/// </summary>
	public void ShowResults() {
		popupResults.SetActive( true );
		messageResults.SetActive(true);
	}
	
	public void HideResults() {
		popupResults.SetActive( false );
		messageResults.SetActive(false);
	}

	/// <summary>
	/// For example, to 3 with the default total gives "3/10".
	/// </summary>
	public void SetNumberOfQuestion( int to, int total = 10 ) {
		questionTopLabel.text = to.ToString() + "/" + total.ToString();
	}

	/// <summary>
	/// The "score" caption is reapplied on every call, so it follows the current language and the
	/// current header variant.
	/// </summary>
	public void SetScore( int to ) {
		scoreTopLabelText.text = Language.Get("score", languageSheetGeneral).ToUpper();
		scoreTopLabel.text = to.ToString();
	}

	/// <summary>
	/// to is in seconds. For example, 75 gives minutes 1 and seconds 15, shown as "1:15". The
	/// seconds are padded to two digits, and the minutes are not.
	/// </summary>
	public void SetTime( int to ) {
		timeTopLabelText.text = Language.Get("time", languageSheetGeneral).ToUpper();

		int minutes = to/60;
		int seconds = to - (minutes*60);
		string timeString = minutes+":"+seconds.ToString("00");

		timeTopLabel.text = timeString;
	}

}
