/*
 * Full-screen loading overlay anchored to the UI root with zero offsets. ShowLoadingScreen shows
 * it at full opacity, and BeginTween plays the container's alpha tween, whose finish callback
 * hides the panel, so the two calls in that order fade it out and hide it.
 */
using UnityEngine;

public class LoadingGUI : Gui
{
    private const string _languageSheetGeneral = "Geometry_General"; //languages sheet name

    private GameObject _screen;
    private TweenAlpha _tween;
    private UILabel _label;

    protected override void Awake ()
    {
        base.Awake();
        GetComponent<UIPanel>().SetAnchor(NGUITools.GetRoot(gameObject), 0, 0, 0, 0);
        _screen = getChild("Container");
        _tween = _screen.GetComponent<TweenAlpha>();
        _label = getComponentInChildren<UILabel>("LoadingLabel");
        // Registered once in Awake, so every finished playback of the tween hides the panel.
        EventDelegate.Add(_tween.onFinished, OnTweenFinish);
        _screen.SetActive(true);
        hide();
	}

    public override void refresh()
    {
        _label.text = Language.Get("loading", _languageSheetGeneral);
    }

    void OnTweenFinish()
    {
        hide();
    }

    public void ShowLoadingScreen()
    {
        show();
        // The tween drives this container's alpha, so opacity is forced back to 1 after an earlier
        // fade.
        getComponentInChildren<UISprite>("Container").alpha = 1;
    }

    public void BeginTween()
    {
        _tween.enabled = true;
        _tween.ResetToBeginning();
        _tween.PlayForward();
    }
}
