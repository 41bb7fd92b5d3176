/*
 * A true/false row that marks a pick with the Picked sprite and grades by label colour; its public
 * members match those of TrueFalseBoxScript.
 */
using UnityEngine;

public class TrueFalseBoxScript_old : MonoBehaviour {

	[HideInInspector]
	public string id;

	UISprite pickedSprite;
	UISprite unpickedSprite;
	UISprite rightSprite;
	UISprite wrongSprite;
	UILabel textLabel;
	UIToggle toggle;

	/// <summary>
	/// Label colours: colorDefault after Set, and colorRight or colorWrong after Correctness.
	/// </summary>
	Color32 colorDefault = new Color32(0,65,127,255);
	Color32 colorWrong = new Color32(183,13,13,255); //B70D0D
	Color32 colorRight = new Color32(138,178,0,255);
	
	void Awake(){
		id = "char1";
		pickedSprite = this.transform.FindChildByName("Picked").GetComponent<UISprite>();
		rightSprite = this.transform.FindChildByName("Right").GetComponent<UISprite>();
		wrongSprite = this.transform.FindChildByName("Wrong").GetComponent<UISprite>();
		unpickedSprite = this.transform.FindChildByName("Unpicked").GetComponent<UISprite>();

		textLabel = GetComponentInChildren<UILabel>();
		textLabel.fontSize = fontSize;
		
		toggle = GetComponent<UIToggle>();
		
		Set();
	}
	const int fontSize = 23;
	//Changes shown characteristic
	public void Set(string whichChar = ""){
		// Hides all four sprites, Unpicked included, and restores the default colour; nothing in
		// this class shows Unpicked again.
		unpickedSprite.alpha = 0;
		pickedSprite.alpha = 0;
		rightSprite.alpha = 0;
		wrongSprite.alpha = 0;
		textLabel.color = colorDefault;

		id = whichChar;
		if(!id.Equals(string.Empty)) { textLabel.text = GeometryData.characteristics[id].Text; }
	}

	public delegate void onRemovePress(string id);
	public onRemovePress onRemovePressTrigger;

	public void Select(){
		// Picked is visible exactly while the toggle is on.
		pickedSprite.alpha = toggle.value ? 1 : 0;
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
		unpickedSprite.alpha = 0;
		pickedSprite.alpha = 0;
		rightSprite.alpha = 0;
		wrongSprite.alpha = 0;

		// Picked stays visible for both SELECTED states and any unlisted state; the label turns
		// colorRight for SELECTED_CORRECT, DESELECTED_CORRECT and unlisted states, and colorWrong
		// for the two INCORRECT states.
		switch(to){
		case TFState.SELECTED_CORRECT:
			pickedSprite.alpha = 1;
			textLabel.color = colorRight;
			break;
		case TFState.SELECTED_INCORRECT:
			pickedSprite.alpha = 1;
			textLabel.color = colorWrong;
			break;
		case TFState.DESELECTED_CORRECT:
			textLabel.color = colorRight;
			break;
		case TFState.DESELECTED_INCORRECT:
			textLabel.color = colorWrong;
			break;
		default:
			pickedSprite.alpha = 1;
			textLabel.color = colorRight;
			break;
		}

	}

	public void Correct(){
		// Disables the toggle's BoxCollider so the row no longer takes input; Incorrect is
		// identical.
		toggle.GetComponent<BoxCollider>().enabled = false;
	}

	public void Incorrect(){
		toggle.GetComponent<BoxCollider>().enabled = false;
	}

	public bool GetValue(){
		return toggle.value;
	}
}
