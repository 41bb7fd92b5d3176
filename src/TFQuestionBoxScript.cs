/*
 * Builds the true/false question list: setQuestionBox clears the ScrollviewQuestion child, creates
 * one box per entry of chars from a prefab chosen by text alignment, chains each box under the one
 * before, and stretches the scrollable background around them. Callers set chars with SetChars
 * before building, read answers with GetSelected, and later pass per-id results to
 * SetCharsCorrectness, which locks each named box and shows its mark.
 */
using UnityEngine;
using System.Collections.Generic;

public class TFQuestionBoxScript : MonoBehaviour {
	private GameObject parent;
	public GameObject scrollview;
	public UISprite scrollable;
	private string sheet = "ExerciseGeneral";
	
	private GameObject checkButton;
	private GameObject topLabels;
	private GameObject trueFalseBoxPrefab;

	private string trueFalseBoxName = "TrueFalseBox";
	private string arabTermination = "_AR";
	
	private UIPanel helperPanel;
	private List<string> chars;

	private GameObject[ ] trueFalseBoxes;

	void Awake(){
		parent = scrollview;
		// parent ends up as the ScrollviewQuestion child, which carries the UIPanel, the
		// UIScrollView and all generated boxes.
		parent = this.transform.FindChildByName("ScrollviewQuestion").gameObject;
		
		checkButton = this.transform.FindChildByName("CheckButton").gameObject;

		helperPanel = parent.GetComponent<UIPanel>();
		chars = new List<string>();

		loadPrefabs();
	}

	public void SetChars(List<string> to){
		// Copies the entries, so later changes to the caller's list don't reach chars; GetChars,
		// by contrast, returns the live list itself.
		chars.Clear();
		foreach(string s in to){
			chars.Add(s);
		}
	}

	public List<string> GetChars(){
		return chars;
	}

	public Dictionary<string, bool> GetSelected(){
		Dictionary<string, bool> dict = new Dictionary<string, bool>();
		// Only boxes on active objects are collected, and two boxes sharing an id make
		// Dictionary.Add throw.
		TrueFalseBoxScript[] theboxes = GetComponentsInChildren<TrueFalseBoxScript>();

		foreach(TrueFalseBoxScript box in theboxes){
			dict.Add(box.id, box.GetValue());
		}

		return dict;
	}

	public void SetCharsCorrectness(Dictionary<string, bool> correct, Dictionary<string, TrueFalseBoxScript.TFState> correctness){
		TrueFalseBoxScript[] theboxes = GetComponentsInChildren<TrueFalseBoxScript>();

		foreach(TrueFalseBoxScript box in theboxes){
			// An id missing from either dictionary leaves that part of the box unchanged; Correct
			// and Incorrect both disable the box's collider.
			if(correct.ContainsKey(box.id)){
				if(correct[box.id]){	box.Correct(); }
				else{					box.Incorrect(); }
			}
			if(correctness.ContainsKey(box.id)) { box.Correctness(correctness[box.id]); }
		}
	}

	public void setQuestionBox()
	{
		cleanQuestionBox("ScrollableBackground");
		
		// chars must hold at least one entry, since the anchoring below reads trueFalseBoxes[0].
		trueFalseBoxes = new GameObject[chars.Count];
		bool firstTime = true;
		
		//Add boxes
		for(int i = 0; i < chars.Count; i++){
			if(firstTime)
			{
				// Only the first box hangs from parent; each later box hangs from the box before
				// it, so the list stacks downward.
				trueFalseBoxes[i] = addTrueFalseBox(chars[i], parent, firstTime);
				firstTime = false;
			}
			else
			{
				trueFalseBoxes[i] = addTrueFalseBox(chars[i], trueFalseBoxes[i-1]);
			}
		}
		setRemoveButtons();

		helperPanel.ResetAnchors();
        helperPanel.UpdateAnchors();
		
		setButtonQuestionBox(checkButton, Language.Get("check", sheet).ToUpper());
		
		// The background runs from the top of the first box to 12 units below the bottom of the
		// last, across the full width of scrollview.
		scrollable.topAnchor.target = trueFalseBoxes[0].transform;
		scrollable.topAnchor.Set(1, 0);
		scrollable.bottomAnchor.target = trueFalseBoxes[trueFalseBoxes.Length-1].transform;
		scrollable.bottomAnchor.Set(0, -12);
		scrollable.leftAnchor.target = scrollview.transform;
		scrollable.leftAnchor.Set(0, 0);
		scrollable.rightAnchor.target = scrollview.transform;
		scrollable.rightAnchor.Set(1, 0);
		
		scrollable.ResetAnchors();
		parent.GetComponent<UIScrollView>().ResetPosition();
	}

	public void setRemoveButtons()
	{
		TrueFalseBoxScript[] theboxes = GetComponentsInChildren<TrueFalseBoxScript>();
		foreach(TrueFalseBoxScript box in theboxes){
			box.onRemovePressTrigger += OnSelectChar;
		}
	}

	public void OnSelectChar(string id){
		Debug.Log("A char was selected: " + id);
	}

	void loadPrefabs()
	{
		// Left-aligned text uses the TrueFalseBox prefab; any other alignment appends _AR to the
		// name.
		trueFalseBoxPrefab = Resources.Load(AppPlayerPrefs.textAlignment == TextAlignment.Left ? trueFalseBoxName : trueFalseBoxName + arabTermination) as GameObject;

		if(trueFalseBoxPrefab == null){
			Debug.LogError("Couldn't load a prefab for QuestionPanel in ExerciseTF");
		}
	}
	
	void cleanQuestionBox(string exception = "") {
		parent.GetComponent<UIScrollView>().ResetPosition();
		loadPrefabs();
		List<GameObject> toKill = new List<GameObject>();
		// Children are gathered into a list first and destroyed in a second pass, skipping any
		// child whose name equals exception.
		foreach (Transform child in parent.transform) {
			toKill.Add(child.gameObject);
		}
		foreach (GameObject obj in toKill) {
			if(obj.name != exception) {
				Destroy(obj);
			}
		}
		parent.GetComponent<UIScrollView>().ResetPosition();
	}
	
	/// All box-drawing functions after this
	/// 
	GameObject addTrueFalseBox(string text, GameObject topAnchor, bool isFirst = false)
	{
		GameObject newBox = NGUITools.AddChild(parent, trueFalseBoxPrefab);
		newBox.name = "TrueFalseBox";
		TrueFalseBoxScript newBoxScript = newBox.GetComponent<TrueFalseBoxScript>();
		newBoxScript.Set(text);

		//position
		float x = 0;
		float height = -80;
		UIWidget uiwidget = newBox.GetComponent<UIWidget>();
		uiwidget.CreatePanel();
		uiwidget.topAnchor.target = topAnchor.transform;
		uiwidget.bottomAnchor.target = topAnchor.transform;
		uiwidget.leftAnchor.target = topAnchor.transform;
		uiwidget.leftAnchor.Set(0, 0);
		uiwidget.rightAnchor.target = topAnchor.transform;

		// The first box has its top on topAnchor's top, its bottom 80 below it, and its right edge
		// at 67% of the width plus 100. Each later box puts its top on the previous box's bottom,
		// is 80 tall and copies that box's left and right edges, so every box keeps the first
		// one's width.
		if(isFirst)
		{
			uiwidget.topAnchor.Set(1, x);
			uiwidget.bottomAnchor.Set(1, x + height);
			uiwidget.rightAnchor.Set(.67f, 100);
		}
		else
		{
			uiwidget.topAnchor.Set(0, x);
			uiwidget.bottomAnchor.Set(0, x + height);
			uiwidget.rightAnchor.Set(1,0);
		}

		uiwidget.ResetAnchors();
		uiwidget.UpdateAnchors();
		
		return newBox;
	}

	void setButtonQuestionBox(GameObject newBox, string text)
	{
		newBox.name = "CheckButton";
		UILabel textLabel = newBox.GetComponentInChildren<UILabel>();
		textLabel.text = text;
		UIWidget uiwidget = newBox.GetComponent<UIWidget>();
		uiwidget.CreatePanel();
		
		//position
		float y = -310;
		float x = -313;
		float width = 250;
		uiwidget.leftAnchor.target = parent.transform;
		// Centres a 250-wide button on parent, with the left edge at the midpoint minus 125 and
		// the right at the midpoint plus 125; only the sides are anchored, so localPosition
		// supplies the vertical place.
		uiwidget.leftAnchor.Set(.5f, -width / 2);
		uiwidget.rightAnchor.target = parent.transform;
		uiwidget.rightAnchor.Set(.5f, width / 2);
		uiwidget.ResetAnchors();
		uiwidget.transform.localPosition = new Vector3(x, y);
	}
}
