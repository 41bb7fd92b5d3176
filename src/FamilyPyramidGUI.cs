/*
 * Runs the pyramid family screen the same way: ten family boxes in a scroll view, wired by the
 * caller to one message and faded in some frames after show.
 */
using UnityEngine;
using System.Collections;

public class FamilyPyramidGUI : Gui {
	
	private const int _numberButtons = 10;
	
	/// <summary>
	/// Box names skip 5 and 10, so array index and the number in a name don't match; index 4 is
	/// 6FamilyBoxDouble.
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
		_buttons[ 4 ] = getChild("6FamilyBoxDouble");
		_buttons[ 5 ] = getChild("7FamilyBoxSingle");
		_buttons[ 6 ] = getChild("8FamilyBoxSingle");
		_buttons[ 7 ] = getChild("9FamilyBoxDouble");
		_buttons[ 8 ] = getChild("11FamilyBoxTriple");
		_buttons[ 9 ] = getChild("12FamilyBoxTriple");
		
		this.hide();
	}
	
	public override void show(){
		// Enabling the tween and moving it back to from before base.show keeps the list at its
		// starting alpha until showCoroutine plays it forward.
		_tween.enabled = true;
		_tween.value = _tween.from;
		_tween.ResetToBeginning();
		base.show();
		Analytics.GetInstance().SendScreen("Family Pyramid");
		StartCoroutine(showCoroutine());
	}
	
	/// <summary>
	/// Ten end-of-frame waits in total: ResetPosition comes after the fifth and PlayForward after
	/// the tenth.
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
	
	public override void hide(){
		// The position is reset on hide too, so the list reopens at its start.
		_scroll.ResetPosition();
		base.hide();
	}
	
	public void configureAllButtons(GameObject parent, string selectionBtnFunc){
		
		for(int i = 0; i < _numberButtons; i++){
			FamilyButtonSendMessage familyButton = _buttons[i].GetComponentInChildren<FamilyButtonSendMessage>();
			familyButton.target = parent;
			familyButton.message = selectionBtnFunc;
		}
	}
}
