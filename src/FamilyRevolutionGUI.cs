/*
 * Shows four family buttons inside a scroll view. Awake anchors the panel with a left offset of 65
 * from the UI root, caches the scroll view, its alpha tween and the four button objects, then
 * hides the panel. show rewinds the tween, reports the screen to analytics and starts a coroutine
 * that waits several frames, resets the scroll and then fades the content in. configureAllButtons
 * reads the cached buttons, so it only works after Awake has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class FamilyRevolutionGUI : Gui
{
    private const int _numberButtons = 4;
    private UIScrollView _scroll;
    private TweenAlpha _tween;
    /// <summary>
    /// The loops walk exactly _numberButtons slots, so adding a button means raising the constant
    /// and filling the new slot in Awake.
    /// </summary>
    private GameObject[] _buttons = new GameObject[_numberButtons];

    protected override void Awake()
    {
        base.Awake();
        GetComponent<UIPanel>().SetAnchor(NGUITools.GetRoot(gameObject), 65, 0, 0, 0);
        _scroll = getComponentInChildren<UIScrollView>("Scroll");
        _tween = getComponentInChildren<TweenAlpha>("Scroll");

        _buttons[0] = getChild("1FamilyBoxSingle");
        _buttons[1] = getChild("2FamilyBoxDouble");
        _buttons[2] = getChild("3FamilyBoxDouble");
        _buttons[3] = getChild("4FamilyBoxSingle");

        hide();
    }

    public override void show()
    {
        _tween.enabled = true;
        // Forcing the value to the start alpha before rewinding puts the content at its starting
        // opacity at once, before the coroutine plays the fade.
        _tween.value = _tween.from;
        _tween.ResetToBeginning();
        base.show();
        Analytics.GetInstance().SendScreen("Family Revolution");
        StartCoroutine(showCoroutine());
    }

    public override void hide()
    {
        _scroll.ResetPosition();
        base.hide();
    }

    public void configureAllButtons(GameObject parent, string selectionButtonMethod)
    {
        // Each button's FamilyButtonSendMessage is pointed at the given object and method name, so
        // a press calls that method on parent.
        for (int i = 0; i < _numberButtons; i++)
        {
            var familyButton = _buttons[i].GetComponentInChildren<FamilyButtonSendMessage>();
            familyButton.target = parent;
            familyButton.message = selectionButtonMethod;
        }
    }

    /// <summary>
    /// Waits five end-of-frame points before resetting the scroll and five more before fading in,
    /// so the reset and the fade both happen frames after show.
    /// </summary>
    private System.Collections.IEnumerator showCoroutine()
    {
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
}
