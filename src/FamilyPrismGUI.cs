/*
 * Runs the prism family screen: a scroll view of twelve family boxes whose buttons a caller wires
 * to one message, with the scroll content faded in a few frames after each show.
 */
using UnityEngine;
using System.Collections;

public class FamilyPrismGUI : Gui {
	
	private const int _numberButtons = 12;
	
	/// <summary>
	/// Filled in Awake by child name; array index and the number in a name differ because no box
	/// numbered 6 is looked up, so index 5 is 7FamilyBoxDouble.
	/// </summary>
	private GameObject[] _buttons = new GameObject[ _numberButtons ];
	UIScrollView _scroll;
	TweenAlpha _tween;
	
	override protected void Awake(){

		base.Awake();

		GetComponent<UIPanel>().SetAnchor(NGUITools.GetRoot(this.gameObject), 65, 0, 0, 0);

		_scroll						= getComponentInChildren<UIScrollView>("Scroll");
		_tween						= getComponentInChildren<TweenAlpha>("Scroll");
		
		_buttons[ 0 ] = getChild("1FamilyBoxSingle");
		_buttons[ 1 ] = getChild("2FamilyBoxDouble");
		_buttons[ 2 ] = getChild("3FamilyBoxDouble");
		_buttons[ 3 ] = getChild("4FamilyBoxSingle");
		_buttons[ 4 ] = getChild("5FamilyBoxTriple");
		_buttons[ 5 ] = getChild("7FamilyBoxDouble");
		_buttons[ 6 ] = getChild("8FamilyBoxSingle");
		_buttons[ 7 ] = getChild("9FamilyBoxSingle");
		_buttons[ 8 ] = getChild("10FamilyBoxDouble");
		_buttons[ 9 ] = getChild("11FamilyBoxDouble");
		_buttons[ 10 ] = getChild("12FamilyBoxSingle");
		_buttons[ 11 ] = getChild("13FamilyBoxTriple");
		
		this.hide();
	}
	
	public override void show(){
		// Puts the scroll's TweenAlpha back at its from value before the panel becomes visible, so
		// the content starts from the tween's first state rather than where the last show left it.
		_tween.enabled = true;
		_tween.value = _tween.from;
		_tween.ResetToBeginning();
		base.show();
		Analytics.GetInstance().SendScreen("Family Prism");

		StartCoroutine(showCoroutine());
	}
	
	/// <summary>
	/// Waits to the end of five frames, resets the scroll, waits five more, then plays the fade-in.
	/// </summary>
	IEnumerator showCoroutine(){
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		_scroll.ResetPosition();
		
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		_tween.PlayForward();
	}
	
	/// <summary>
	/// Resetting before hiding means the next show opens at the scroll's start position.
	/// </summary>
	public override void hide(){
		_scroll.ResetPosition();
		base.hide();
	}
	
	public void configureAllButtons(GameObject parent, string selectionBtnFunc){
		
		for(int i = 0; i < _numberButtons; i++){
			// Every box must hold a FamilyButtonSendMessage; each one gets parent as its target
			// and selectionBtnFunc as its message.
			FamilyButtonSendMessage familyButton = _buttons[i].GetComponentInChildren<FamilyButtonSendMessage>();
			familyButton.target = parent;
			familyButton.message = selectionBtnFunc;
		}
	}
}
