/*
 * Drives one true/false answer row: Set shows a characteristic's text and clears the marks, Select
 * redraws the filled true or false box when the toggle changes, and Correctness plus Correct or
 * Incorrect show a result mark and lock the row.
 */
using UnityEngine;

public class TrueFalseBoxScript : MonoBehaviour {

	[HideInInspector]
	public string id;

	UISprite rightSprite;
	UISprite wrongSprite;
	UILabel textLabel;
	UIToggle toggle;
	UISprite trueBox;
	UISprite trueFill;
	UISprite falseFill;

	void Awake(){
		// Set() below replaces this default with an empty id, leaving the label text as the prefab
		// has it.
		id = "char1";
		rightSprite = this.transform.FindChildByName("Right").GetComponent<UISprite>();
		wrongSprite = this.transform.FindChildByName("Wrong").GetComponent<UISprite>();
		trueBox = this.transform.FindChildByName("TrueBox").GetComponent<UISprite>();
		trueFill = this.transform.FindChildByName("TrueFill").GetComponent<UISprite>();
		falseFill = this.transform.FindChildByName("FalseFill").GetComponent<UISprite>();

		textLabel = GetComponentInChildren<UILabel>();
		textLabel.fontSize = fontSize;
		
		toggle = GetComponent<UIToggle>();
		
		Set();
	}
	const int fontSize = 23;
	//Changes shown characteristic
	public void Set(string whichChar = ""){
		trueFill.alpha = 0;
		falseFill.alpha = 1;
		rightSprite.alpha = 0;
		wrongSprite.alpha = 0;

		id = whichChar;
		// An empty id leaves the label text unchanged; any other id is looked up in
		// GeometryData.characteristics.
		if(!id.Equals(string.Empty)) { textLabel.text = GeometryData.characteristics[id].Text; }
	}

	public delegate void onRemovePress(string id);
	public onRemovePress onRemovePressTrigger;

	public void Select(){
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle, 0f, false, 1f);

		// Toggle on fills the true box and clears the false box; off does the reverse, matching
		// the state Set starts from.
		if (toggle.value){
			trueFill.alpha = 1;
			falseFill.alpha = 0;
		}else{
			trueFill.alpha = 0;
			falseFill.alpha = 1;
		}
		trueBox.Update();
	}

	public enum TFState
	{
		DEFAULT,
		SELECTED_CORRECT,
		SELECTED_INCORRECT,
		DESELECTED_CORRECT,
		DESELECTED_INCORRECT,
		MAX_STATES
	}

	public void Correctness(TFState to){
		rightSprite.alpha = 0;
		wrongSprite.alpha = 0;

		// SELECTED_CORRECT, DESELECTED_INCORRECT and any unlisted state show the right mark;
		// SELECTED_INCORRECT and DESELECTED_CORRECT show the wrong mark.
		switch(to){
		case TFState.SELECTED_CORRECT:
			rightSprite.alpha = 1;
			break;
		case TFState.SELECTED_INCORRECT:
			wrongSprite.alpha = 1;
			break;
		case TFState.DESELECTED_CORRECT:
			wrongSprite.alpha = 1;
			break;
		case TFState.DESELECTED_INCORRECT:
			rightSprite.alpha = 1;
			break;
		default:
			rightSprite.alpha = 1;
			break;
		}

	}

	public void Correct(){
		// Disabling the toggle's BoxCollider removes the collider NGUI hits for input, so the
		// answer can no longer be changed; Incorrect does the same.
		toggle.GetComponent<BoxCollider>().enabled = false;
	}

	public void Incorrect(){
		toggle.GetComponent<BoxCollider>().enabled = false;
	}

	public bool GetValue(){
		return toggle.value;
	}
}
