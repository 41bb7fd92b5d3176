using UnityEngine;

/// <summary>
/// The top bar, open for the whole session: shows one configuration of buttons at a time, a back
/// button on the screens that ask for it and a home button right of the main menu.
/// </summary>
public abstract class BaseBarActivity : Activity
{
	protected BarGUI barGUI;
	protected GameObject[] configurations;
	protected float shadowAlpha;
	private int currentConfiguration;

	public Color backgroundColor;
	public Color baseColor;
	public Color alternateColor;
	public Color dynamicColor;
	public Color highlightColor;
	public Color selectedColor;
	public Color blockedColor;

	/// <summary>
	/// The base part of the subclass's Awake. The bar stays out of back and popAll.
	/// </summary>
	protected void GetBaseStuff()
	{
		barGUI = GameObject.Find("BarGUI").GetComponent<BarGUI>();
		shadowAlpha = barGUI.shadowSprite.alpha;
		FillColors();
		barGUI.backButton.GetComponent<UISprite>().color = backgroundColor;
		barGUI.homeButton.GetComponent<UISprite>().color = backgroundColor;
		barGUI.configureAllButtons(gameObject, "backButtonMethod", "homeButtonMethod");
		ActivityManager.getInstance().addActivityToExceptionList(this);
	}

	protected virtual void FillColors()
	{
	}

	public override bool init()
	{
		if (!base.init())
			return false;
		foreach (GameObject configuration in configurations)
			if (configuration != null)
				configuration.SetActive(false);
		barGUI.show();
		setState = State.OPENED;
		return true;
	}

	/// <summary>
	/// Finishes the configuration shown and inits configurations[conf] at once (0 has none). Only
	/// screens with a back button get the opaque background and its shadow.
	/// </summary>
	public virtual void LoadConfiguration(bool isBackButton, int conf, bool alternateBaseColor)
	{
		if (configurations[currentConfiguration] != null) {
			configurations[currentConfiguration].GetComponent<BarConfiguration>().finish();
			configurations[currentConfiguration].SetActive(false);
		}
		currentConfiguration = conf;
		if (configurations[conf] != null) {
			configurations[conf].SetActive(true);
			configurations[conf].GetComponent<BarConfiguration>().init();
		}
		barGUI.backButton.SetActive(isBackButton);
		barGUI.backgroundSprite.color = alternateBaseColor ? alternateColor : baseColor;
		barGUI.backgroundSprite.alpha = isBackButton ? 1f : 0f;
		barGUI.shadowSprite.alpha = isBackButton ? shadowAlpha : 0f;
	}

	// Back to the main menu position: no home button.
	public void MoveLeft()
	{
		barGUI.homeButton.SetActive(false);
	}

	// Away from the main menu: the home button shows.
	public void MoveRight()
	{
		barGUI.homeButton.SetActive(true);
	}

	protected void backButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.back);
		ActivityManager.getInstance().back();
	}

	protected void homeButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);
		ActivityManager.getInstance().home();
	}
}
