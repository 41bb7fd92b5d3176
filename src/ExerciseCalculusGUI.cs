/*
 * Runs the on-screen view of a calculus exercise. It shows a header with question number, time and
 * score, a check button, a numpad that also takes keys from the physical keyboard, and a results
 * popup. The header box and results message each exist in a left and an "_AR" copy.
 * GetAlignmentObjects picks the copy for the current alignment on Awake and on every show, and the
 * public result fields and resetButton point into that copy. A parent wires check and reset
 * through configureAllButtons and pushes values through the setters.
 */
using UnityEngine;
using System.Collections;

public class ExerciseCalculusGUI : Gui {

	[HideInInspector]
	public GameObject checkButton, resetButton;
	UILabel geoName;
	
	// Results popup
	[HideInInspector]
	public GameObject popupResults, messageResults;
	[HideInInspector]
	public UILabel resultsRight, resultsWrong, resultsScore, resultsTime;
	[HideInInspector]
	public UILabel resultsTitleLabel, resultsRightLabel, resultsWrongLabel, resultsScoreLabel, resultsTimeLabel, resultsResetLabel;

	// Aligment Objects
	GameObject headerBox;
	UILabel headerLabel, questionTopLabel, timeTopLabelText, timeTopLabel, scoreTopLabelText, scoreTopLabel;
	
	// Time Over Logic
	[HideInInspector]
	public GameObject timeOverObject;
	[HideInInspector]
	public UILabel timeOverLabel;
	
	// Exercise buttons
	UILabel checkButtonLabel;
	Numpad numpad;
	
	string sheetCalculus = "ExerciseCalculus";
	string sheetGeneral = "ExerciseGeneral";
	
	protected override void Awake () {
		base.Awake();		
		
		this.GetComponent<UIPanel>().SetAnchor(NGUITools.GetRoot(this.gameObject), 65, 0, 0, 0);
		
		checkButton = getChild("CheckButton");

		checkButtonLabel = this.getComponentInChildren<UILabel>("CheckLabel");
		geoName = this.getComponentInChildren<UILabel>("NameLabel");
		
		
		popupResults = getChild("PopupResults");
		
		// GetAlignmentObjects replaces this right after with the label inside the chosen header
		// box, which is the one refresh then writes to.
		headerLabel = this.getComponentInChildren<UILabel>("HeaderLabel");
		
		timeOverObject = getChild("TimeOverLabel");
		
		timeOverLabel = timeOverObject.GetComponent<UILabel>();
		
		// The numpad is looked up only if the field is still null.
		numpad = numpad ?? this.getComponentInChildren<Numpad>("Numpad");
		
		GetAlignmentObjects();
		
		// Closing the results popup runs HideResults, which also deactivates the results message.
		popupResults.GetComponent<PopupScript>().OnPopupClose += HideResults;

		// The time-over label starts inactive. Other code reaches it through the public
		// timeOverObject.
		timeOverObject.SetActive(false);
	
		hide();
	}
	
	public override void show () {
		
		GetAlignmentObjects();
		base.show();
		Analytics.GetInstance().SendScreen("Exercise Calculus");
		
	}
	
	/// <summary>
	/// The results labels written here belong to the copy chosen by GetAlignmentObjects, so refresh
	/// has to come after it.
	/// </summary>
	public override void refresh () {
		
		headerLabel.text = Language.Get("exercise_calculus_name", sheetCalculus).ToUpper();
		
		timeOverLabel.text = Language.Get("timeover", sheetGeneral).ToUpper();
		
		resultsTitleLabel.text = Language.Get("results_title", sheetGeneral).ToUpper();
		resultsRightLabel.text = Language.Get("results_right", sheetGeneral);
		resultsWrongLabel.text = Language.Get("results_wrong", sheetGeneral);
		resultsScoreLabel.text = Language.Get("results_score", sheetGeneral);
		resultsTimeLabel.text = Language.Get("results_time", sheetGeneral);
		resultsResetLabel.text = Language.Get("results_reset", sheetGeneral).ToUpper();
		
		checkButtonLabel.text = Language.Get("check", sheetGeneral).ToUpper();
		
		base.refresh();
	}
	
	/// <summary>
	/// Maps physical keys to numpad indices: Keypad1–Keypad9 go to 0–8, Keypad0 to 9, comma or
	/// keypad period to 10, and Backspace to 11. For example, Keypad5 calls PressButton(4). Because
	/// of the else-if chain, at most one key is handled per frame.
	/// </summary>
	void Update ()
    { 
        if( Input.GetKeyDown (KeyCode.Keypad1))
        {
            print ("Keypad1 was pressed");
			numpad.PressButton(0);
        }
        else if( Input.GetKeyDown (KeyCode.Keypad2))
        {
            print ("Keypad2 was pressed");
			numpad.PressButton(1);
        }
        else if( Input.GetKeyDown (KeyCode.Keypad3))
        {
            print ("Keypad3 was pressed");
			numpad.PressButton(2);
        }
        else if( Input.GetKeyDown (KeyCode.Keypad4))
        {
            print ("Keypad4 was pressed");
			numpad.PressButton(3);
        }
        else if( Input.GetKeyDown (KeyCode.Keypad5))
        {
            print ("Keypad5 was pressed");
			numpad.PressButton(4);
        }
        else if( Input.GetKeyDown (KeyCode.Keypad6))
        {
            print ("Keypad6 was pressed");
			numpad.PressButton(5);
        }
        else if( Input.GetKeyDown (KeyCode.Keypad7))
        {
            print ("Keypad7 was pressed");
			numpad.PressButton(6);
        }
        else if( Input.GetKeyDown (KeyCode.Keypad8))
        {
            print ("Keypad8 was pressed");
			numpad.PressButton(7);
        }
        else if( Input.GetKeyDown (KeyCode.Keypad9))
        {
            print ("Keypad9 was pressed");
			numpad.PressButton(8);
        }
        else if( Input.GetKeyDown (KeyCode.Keypad0))
        {
            print ("Keypad0 was pressed");
			numpad.PressButton(9);
        }
        else if( Input.GetKeyDown (KeyCode.Comma) || Input.GetKeyDown(KeyCode.KeypadPeriod))
        {
            print ("KeypadPeriod was pressed");
			numpad.PressButton(10);
        }
        else if( Input.GetKeyDown (KeyCode.Backspace))
        {
            print ("Keypad0 was pressed");
			numpad.PressButton(11);
        }
}
	
	/// <summary>
	/// Fades the old header box (a UIWidget) and results message (a UIPanel) to alpha 0, then shows
	/// the copies for the current alignment and reads every header and results label from them.
	/// Left uses "HeaderBox" and "MessageResults", Right uses the "_AR" names.
	/// </summary>
	void GetAlignmentObjects() {
		
		if (headerBox != null) {
			headerBox.GetComponent<UIWidget>().alpha = 0;
		}
		
		if (messageResults != null) {
			messageResults.GetComponent<UIPanel>().alpha = 0;
		}
		
		if(AppPlayerPrefs.textAlignment == TextAlignment.Left) { 
			headerBox = getChild("HeaderBox");
			messageResults = getChild("MessageResults");
		}
		if(AppPlayerPrefs.textAlignment == TextAlignment.Right) { 
			headerBox = getChild("HeaderBox_AR");
			messageResults = getChild("MessageResults_AR");
		}		
		headerBox.GetComponent<UIWidget>().alpha = 1;
		messageResults.GetComponent<UIPanel>().alpha = 1;
		
		// resetButton comes from the current results copy, so configureAllButtons wires only the
		// copy selected when it runs.
		resetButton = messageResults.transform.FindChildByName("ResetButton").gameObject;
		
		
		
		headerLabel = headerBox.transform.FindChildByName("HeaderLabel").GetComponent<UILabel>();
		questionTopLabel = headerBox.transform.FindChildByName("QuestionLabel").GetComponent<UILabel>();
		timeTopLabelText = headerBox.transform.FindChildByName("TimeLabel").GetComponent<UILabel>();
		timeTopLabel  = headerBox.transform.FindChildByName("TimeNumberLabel").GetComponent<UILabel>();
		scoreTopLabelText =  headerBox.transform.FindChildByName("ScoreLabel").GetComponent<UILabel>();
		scoreTopLabel  = headerBox.transform.FindChildByName("ScoreNumberLabel").GetComponent<UILabel>();
		
		
		resultsTitleLabel = messageResults.transform.FindChildByName("ResultsTitleLabel").GetComponent<UILabel>();
		
		resultsRightLabel = messageResults.transform.FindChildByName("RightResultsLabel").GetComponent<UILabel>();
		resultsRight = messageResults.transform.FindChildByName("RightResultsLabelNumber").GetComponent<UILabel>();
		
		resultsWrongLabel = messageResults.transform.FindChildByName("WrongResultsLabel").GetComponent<UILabel>();
		resultsWrong = messageResults.transform.FindChildByName("WrongResultsLabelNumber").GetComponent<UILabel>();
		
		resultsScoreLabel = messageResults.transform.FindChildByName("ScoreResultsLabel").GetComponent<UILabel>();
		resultsScore = messageResults.transform.FindChildByName("ScoreResultsLabelNumber").GetComponent<UILabel>();
		
		resultsTime = messageResults.transform.FindChildByName("TimeResultsLabelNumber").GetComponent<UILabel>();
		resultsTimeLabel = messageResults.transform.FindChildByName("TimeResultsLabel").GetComponent<UILabel>();
		
		resultsResetLabel = messageResults.transform.FindChildByName("ResetLabel").GetComponent<UILabel>();
		
		
	}
	
	/// <summary>
	/// The check script is found in the check button's children, while the reset script must sit on
	/// the reset object itself. Each is given parent and a method name through Set.
	/// </summary>
	public void configureAllButtons(GameObject parent, string checkButtonFunction, string resetButtonFunction)
	{
		ButtonSendMessage checkButtonScript = checkButton.GetComponentInChildren<ButtonSendMessage>();
		ButtonSendMessage resetButtonScript = resetButton.GetComponent<ButtonSendMessage>();
		
		checkButtonScript.Set(parent, checkButtonFunction);
		resetButtonScript.Set(parent, resetButtonFunction);
	}
	
	/// <summary>
	/// time is in seconds, and the seconds part equals time % 60 for non-negative values. For
	/// example, 125 gives minutes 2 and seconds 5, shown as "2:05". A negative time gives a
	/// negative seconds part, such as "0:-05" for -5.
	/// </summary>
	public void SetResultsScore(int right, int wrong, int score, int time) {
		
		resultsRight.text = right.ToString();
		resultsWrong.text = wrong.ToString();
		resultsScore.text = score.ToString();
		int minutes = time / 60;
		int seconds = time - (60 * minutes);
		string timeText = minutes + ":" + seconds.ToString("00");
		
		resultsTime.text = timeText;
	}

	
	/// <summary>
	/// Activates both the backdrop and the aligned message. HideResults turns off the same pair.
	/// </summary>
	public void ShowResults() {
		
		popupResults.SetActive(true);
		messageResults.SetActive(true);
	}
	
	public void HideResults() {
		
		popupResults.SetActive(false);
		messageResults.SetActive(false);
	}
	
	/// <summary>
	/// total defaults to 10, so setNumberOfQuestion(3) shows "3/10".
	/// </summary>
	public void setNumberOfQuestion(int to, int total = 10) {
		
		questionTopLabel.text = to.ToString() + "/" + total.ToString();
	}
	
	/// <summary>
	/// The caption is reset to the current language here because refresh does not set the header's
	/// score and time captions.
	/// </summary>
	public void setScore(int to) {
		
		scoreTopLabelText.text = Language.Get("score", sheetGeneral).ToUpper();
		scoreTopLabel.text = to.ToString();
	}
	
	/// <summary>
	/// Same format as SetResultsScore: 59 shows "0:59" and 600 shows "10:00".
	/// </summary>
	public void setTime(int to) {
		
		timeTopLabelText.text = Language.Get("time", sheetGeneral).ToUpper();
		
		int minutes = to / 60;
		int seconds = to - (60 * minutes);
		string timeText = minutes + ":" + seconds.ToString("00");
		
		timeTopLabel.text = timeText;		
	}
	
	public void SetGeometryName(string to) {
		
		geoName.text = to;
	}
	
	/// <summary>
	/// Must be started as a coroutine. It waits for five end-of-frame yields, then calls
	/// CheckFractions on each FormulaLabel child. GetComponentsInChildren without includeInactive
	/// skips inactive objects, so only formulas active at that moment are checked.
	/// </summary>
	public IEnumerator FixFormulas () {
		
		int framesToWait = 0;
		
		while (framesToWait < 5) {
			yield return new WaitForEndOfFrame();
		framesToWait++;
		}
		
		FormulaLabel[] formulas = GetComponentsInChildren<FormulaLabel>();
		foreach (FormulaLabel formula in formulas) {
			formula.CheckFractions();
		}
	}
}
