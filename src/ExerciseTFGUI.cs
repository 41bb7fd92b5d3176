/*
 * Runs the in-exercise view of a true/false exercise. It shows a header with question number, time
 * and score, a check button, true/false help labels, a scrolling question text, and a results
 * popup with a reset button. The header and results message come in left-aligned and right-aligned
 * copies. GetAlignmentObjects selects one copy from AppPlayerPrefs.textAlignment on Awake and on
 * every show, repointing the label fields and resetButton. refresh then localizes those labels and
 * shows the matching help box. Callers push values in through the Set methods and through
 * FixQuestionScroll, which has to be run as a coroutine.
 */
using System;
using UnityEngine;
using System.Collections;

public class ExerciseTFGUI : Gui {
	
	/// <summary>
	/// Exercise-specific strings come from sheetTF, while shared strings such as results, score and
	/// time come from sheet.
	/// </summary>
	private string sheetTF = "ExerciseTF";
	private string sheet = "ExerciseGeneral";
	[HideInInspector]
	public UnityEngine.GameObject checkButton;
	private UnityEngine.GameObject resetButton;
	[HideInInspector]
	public UnityEngine.GameObject popupResults;
	[HideInInspector]
	public UnityEngine.GameObject messageResults;
	[HideInInspector]
	public UILabel resultsRight, resultsWrong, resultsScore, resultsTime, resultsTitleLabel, resultsRightLabel, resultsWrongLabel, resultsScoreLabel, resultsTimeLabel, resultsResetLabel;
	UILabel  _questionLabel;
	private UILabel checkButtonLabel;

	private GameObject headerBox;
	private UILabel headerLabel, questionTopLabel, timeTopLabelText, timeTopLabel, scoreTopLabelText, scoreTopLabel;

	private GameObject helpBox, helpBoxAr;
	private UILabel tLabel, fLabel, tLabelAr, fLabelAr;

	private UILabel _legendRight, _legendWrong;

	private UIPanel questionScrollPanel;
	private UIScrollView questionScroll;
	private TweenAlpha questionTween;

	[HideInInspector]
	public GameObject legend, timeOverObject;
	private UILabel timeOverLabel;

	protected override void Awake() {
		base.Awake();
		this.GetComponent<UIPanel>().SetAnchor(NGUITools.GetRoot(this.gameObject),65,0,0,0);

		// upper content
		checkButton = getChild("CheckButton");
		checkButtonLabel = getComponentInChildren<UILabel>("CheckLabel");
		// help content
		helpBox = getChild("HelpBox");
		helpBoxAr = getChild("HelpBox_AR");
		tLabel = getComponentInChildren<UILabel>("TLabel");
		fLabel = getComponentInChildren<UILabel>("FLabel");
		tLabelAr = getComponentInChildren<UILabel>("TLabel_AR");
		fLabelAr = getComponentInChildren<UILabel>("FLabel_AR");
		
		// main question content
		_questionLabel = getComponentInChildren<UILabel>("QuestionBoxLabelBold");
		
		// popup results
		popupResults = getChild("PopupResults");
		
		// text overlay
		timeOverObject = getChild("TimeOverLabel");
		timeOverLabel = timeOverObject.GetComponent<UILabel>();
		
		// legend
		legend = getChild("Legend");
		_legendRight = getComponentInChildren<UILabel>("LegendRightLabel");
		_legendWrong = getComponentInChildren<UILabel>("LegendWrongLabel");
		
		// left and right stuff
		GetAlignmentObjects();
		
		// The panel, scroll view and alpha tween all sit on the same ScrollviewQuestion object and
		// are driven together by FixQuestionScroll.
		questionScrollPanel = getComponentInChildren<UIPanel>("ScrollviewQuestion");
		questionScroll = getComponentInChildren<UIScrollView>("ScrollviewQuestion");
		questionTween = getComponentInChildren<TweenAlpha>("ScrollviewQuestion");
		
		// Closing the results popup through PopupScript routes to HideResults, which also hides
		// the selected results message.
		popupResults.GetComponent<PopupScript>().OnPopupClose += HideResults;
		
		// The time-over overlay starts inactive, although refresh still sets its text.
		timeOverObject.SetActive(false);
		
		// close panel
		hide();
	}

	/// <summary>
	/// Reselects the aligned header and results objects before showing. If the alignment changed,
	/// resetButton now points to the other copy, which only gets its target and message when
	/// configureAllButtons runs again.
	/// </summary>
	public override void show(){
		GetAlignmentObjects();
		base.show();
		
		Analytics.GetInstance().SendScreen("Exercise Truefalse");
	}

	/// <summary>
	/// Must follow GetAlignmentObjects, since the header and results labels written here are the
	/// ones it chose.
	/// </summary>
	public override void refresh() {
		// header
		headerLabel.text = Language.Get("exercise_tf_name", sheetTF).ToUpper();
		
		// main question
		_questionLabel.text = Language.Get("exercise_tf_question", sheetTF);
		
		// time over
		timeOverLabel.text = Language.Get("timeover", sheet).ToUpper();
		
		// results
		resultsTitleLabel.text = Language.Get("results_title", sheet).ToUpper();
		resultsRightLabel.text =Language.Get("results_right", sheet);
		resultsWrongLabel.text = Language.Get("results_wrong", sheet);
		resultsScoreLabel.text = Language.Get("results_score", sheet);
		resultsTimeLabel.text  = Language.Get("results_time", sheet);
		resultsResetLabel.text = Language.Get("results_reset", sheet).ToUpper();
		checkButtonLabel.text = Language.Get("check", sheet).ToUpper();
		
		// help buttons
		tLabel.text = Language.Get("true_initial", sheetTF).ToUpper(); 
		fLabel.text = Language.Get("false_initial", sheetTF).ToUpper();
		tLabelAr.text = Language.Get("true_initial", sheetTF).ToUpper();
		fLabelAr.text = Language.Get("false_initial", sheetTF).ToUpper();
		
		_legendRight.text = Language.Get("rights", sheet).ToUpper();
		_legendWrong.text = Language.Get("wrongs", sheet).ToUpper();
		
		// Both help boxes stay active and only their alpha switches. Every alignment other than
		// Left takes the right-to-left layout here.
		if(AppPlayerPrefs.textAlignment == TextAlignment.Left){
			helpBox.GetComponent<UIWidget>().alpha = 1;
			helpBoxAr.GetComponent<UIWidget>().alpha = 0;
			_questionLabel.alignment = NGUIText.Alignment.Left;
		}
		else{
			helpBox.GetComponent<UIWidget>().alpha = 0;
			helpBoxAr.GetComponent<UIWidget>().alpha = 1;
			_questionLabel.alignment = NGUIText.Alignment.Right;
		}
	}

	private void GetAlignmentObjects(){
		
		// Hides the previously chosen copies first, so an unchanged alignment simply selects and
		// re-shows the same ones below. The header fades through its UIWidget and the results
		// message through its UIPanel.
		if(headerBox != null){
			headerBox.GetComponent<UIWidget>().alpha = 0;
		}		
		if(messageResults != null){
			messageResults.GetComponent<UIPanel>().alpha = 0;
		}
		
		// Left selects the plain objects and Right the _AR ones. Any other value keeps the
		// previous selection.
		if(AppPlayerPrefs.textAlignment == TextAlignment.Left){
			headerBox = getChild("HeaderBox");
			messageResults = getChild("MessageResults");
		}
		
		if(AppPlayerPrefs.textAlignment == TextAlignment.Right){
			headerBox = getChild("HeaderBox_AR");
			messageResults = getChild("MessageResults_AR");
		}
		
		headerBox.GetComponent<UIWidget>().alpha = 1;
		messageResults.GetComponent<UIPanel>().alpha = 1;
		
		// resetButton lives inside the chosen results message, so it changes with the alignment.
		resetButton = messageResults.transform.FindChildByName("ResetButton").gameObject;
		
		headerLabel = headerBox.transform.FindChildByName("HeaderLabel").GetComponent<UILabel>();
		questionTopLabel = headerBox.transform.FindChildByName("QuestionLabel").GetComponent<UILabel>();
		timeTopLabelText = headerBox.transform.FindChildByName("TimeLabel").GetComponent<UILabel>();
		timeTopLabel = headerBox.transform.FindChildByName("TimeNumberLabel").GetComponent<UILabel>();
		scoreTopLabelText = headerBox.transform.FindChildByName("ScoreLabel").GetComponent<UILabel>();
		scoreTopLabel = headerBox.transform.FindChildByName("ScoreNumberLabel").GetComponent<UILabel>();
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

	public void configureAllButtons(GameObject parent, 
                                    string checkButtonFunction,
                                    string resetButtonFunction) {
    // The check button's ButtonSendMessage sits on a child, while the reset button's sits on the
    // object itself.
    ButtonSendMessage foundSendMessage = checkButton.GetComponentInChildren<ButtonSendMessage>();
    foundSendMessage.target = parent; 
    foundSendMessage.message = checkButtonFunction;   
    
    foundSendMessage = resetButton.GetComponent<ButtonSendMessage>();
    foundSendMessage.target = parent; 
    foundSendMessage.message = resetButtonFunction;   
  }
  
  /// <summary>
  /// time is in seconds. For example, 125 gives min 2 and seg 125 - 120 = 5, shown as 2:05.
  /// </summary>
  public void SetResultsScore(int right, int wrong, int score, int time) {
    resultsRight.text = right.ToString();
    resultsWrong.text = wrong.ToString();
    resultsScore.text = score.ToString();

    int min = time / 60;
    int seg = time - (60 * min);
    string timeTo = min + ":" + seg.ToString("00");

    resultsTime.text = timeTo;
  }  
  
  /// <summary>
  /// Activates both the backdrop and the currently selected results message, since both are needed
  /// for the popup to appear.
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
  /// total defaults to 10, so SetNumberOfQuestion(3) shows 3/10.
  /// </summary>
  public void SetNumberOfQuestion(int to, int total = 10) {
    questionTopLabel.text = to.ToString() + "/" + total.ToString();
  } 
  
  /// <summary>
  /// Also re-localizes the caption on every call, which keeps it filled after the header copy has
  /// been switched.
  /// </summary>
  public void SetScore(int to) {
    scoreTopLabelText.text = Language.Get("score", sheet).ToUpper();
    scoreTopLabel.text = to.ToString();
  }
  
  /// <summary>
  /// Same conversion as SetResultsScore: 59 seconds gives 0:59 and 60 gives 1:00.
  /// </summary>
  public void SetTime(int to) {
    timeTopLabelText.text = Language.Get("time", sheet).ToUpper();
    
    int min = to / 60;
    int seg = to - (60 * min);
    string timeTo = min + ":" + seg.ToString("00");
    
    timeTopLabel.text = timeTo;
  }   
  
  /// <summary>
  /// Has to be started as a coroutine. It rewinds the fade tween, holds the panel at 0.01 alpha and
  /// resets the scroll to the top. It then waits five end-of-frame steps, resets the position once
  /// more and plays the fade-in.
  /// </summary>
  public IEnumerator FixQuestionScroll() {    
    questionScroll.contentPivot = UIWidget.Pivot.Top;
    questionScroll.movement = UIScrollView.Movement.Vertical;

    // Setting value to from before ResetToBeginning starts the question at the tween's starting
    // alpha rather than where a previous run stopped.
    questionTween.value = questionTween.from;
    questionTween.ResetToBeginning();
    
    questionScrollPanel.alpha = 0.01f;
    questionScroll.ResetPosition();

	int framesToWait = 0;
    while(framesToWait < 5) {
      yield return new WaitForEndOfFrame();
      framesToWait ++;
    }

    questionScroll.ResetPosition();
    questionTween.PlayForward();
  }
}
