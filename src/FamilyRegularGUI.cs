/*
 * Runs the regular family screen: five family boxes in a scroll view, faded in after a staged
 * delay on show and wired by the caller to a single message.
 */
using UnityEngine;
using System.Collections;

public class FamilyRegularGUI : Gui {
	
	private const int _numberButtons = 5;
	
	private GameObject[] _buttons = new GameObject[ _numberButtons ];
	UIScrollView _scroll;
	TweenAlpha _tween;
	
	override protected void Awake(){
		base.Awake();

		GetComponent<UIPanel>().SetAnchor(NGUITools.GetRoot(this.gameObject), 65, 0, 0, 0);
		
		_scroll						= getComponentInChildren<UIScrollView>("Scroll");
		_tween						= getComponentInChildren<TweenAlpha>("Scroll");
		
		// Boxes are found with FindChildByName rather than getChild; here the names are numbered 1
		// to 5 in index order.
		_buttons[ 0 ] = transform.FindChildByName("1FamilyBoxSingle").gameObject;
		_buttons[ 1 ] = transform.FindChildByName("2FamilyBoxDouble").gameObject;
		_buttons[ 2 ] = transform.FindChildByName("3FamilyBoxDouble").gameObject;
		_buttons[ 3 ] = transform.FindChildByName("4FamilyBoxSingle").gameObject;
		_buttons[ 4 ] = transform.FindChildByName("5FamilyBoxTriple").gameObject;
		
		this.hide();
	}
	
	public override void show(){
		// The tween is rewound to from before the panel shows, so the fade always starts from the
		// same alpha.
		_tween.enabled = true;
		_tween.value = _tween.from;
		_tween.ResetToBeginning();
		base.show();
		Analytics.GetInstance().SendScreen("Family Regular");
		StartCoroutine(showCoroutine());
	}
	
	IEnumerator showCoroutine(){
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		// The scroll resets only after five frame ends, and the fade-in waits five more.
		_scroll.ResetPosition();
		
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		_tween.PlayForward();
	}
	
	public override void hide(){
		_scroll.ResetPosition();
		base.hide();
	}
	
	public void configureAllButtons(GameObject parent, string selectionBtnFunc){
		
		for(int i = 0; i < _numberButtons; i++){
			// The first FamilyButtonSendMessage under each box receives parent and the message
			// name; a box without one makes the loop throw.
			FamilyButtonSendMessage familyButton = _buttons[i].GetComponentInChildren<FamilyButtonSendMessage>();
			familyButton.target = parent;
			familyButton.message = selectionBtnFunc;
		}
	}
}
