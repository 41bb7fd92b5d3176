using UnityEngine;

/// <summary>
/// Options screen base: the sound toggle, kept in AppPlayerPrefs.sound, which
/// SoundManagerActivity obeys.
/// </summary>
public abstract class OptionsActivity : Activity
{
	private OptionsGUI optionsGUI;

	protected virtual void Awake()
	{
		optionsGUI = GameObject.Find("OptionsGUI").GetComponent<OptionsGUI>();
	}

	/// <summary>
	/// Colours the screen's widgets, in the order the screen lists them.
	/// </summary>
	public void FillColors(params Color[] colors)
	{
		optionsGUI.SetColors(colors);
	}

	public override bool init()
	{
		if (!base.init())
			return false;
		// The handler is added only now (once), so neither the toggle's Start nor this line
		// writes the option back.
		optionsGUI.soundToggle.value = AppPlayerPrefs.sound;
		EventDelegate.Add(optionsGUI.soundToggle.onChange, OnSoundToggle);
		optionsGUI.show();
		setState = State.OPENED;
		return true;
	}

	public override bool finish()
	{
		if (!base.finish())
			return false;
		optionsGUI.hide();
		setState = State.CLOSED;
		return true;
	}

	private void OnSoundToggle()
	{
		AppPlayerPrefs.sound = UIToggle.current.value;
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle);
		optionsGUI.refresh();
	}
}
