using UnityEngine;

/// <summary>
/// Options screen: a header and the sound on/off toggle.
/// </summary>
public class OptionsGUI : Gui
{
	private const string sheet = "Geometry_General";

	/// <summary>
	/// The widgets that OptionsActivity.FillColors colours, in its order.
	/// </summary>
	public UIWidget[] colouredWidgets = new UIWidget[0];

	public UIToggle soundToggle;
	private UILabel headerLabel;
	private UILabel soundLabel;

	protected override void Awake()
	{
		base.Awake();
		soundToggle = getComponentInChildren<UIToggle>("SoundToggle");
		soundLabel = soundToggle.GetComponentInChildren<UILabel>(true);
		headerLabel = getComponentInChildren<UILabel>("HeaderLabel");
		hide();
	}

	public override void refresh()
	{
		headerLabel.text = Language.Get("options", sheet).ToUpper();
		soundLabel.text = Language.Get(soundToggle.value ? "sound_on" : "sound_off", sheet);
	}

	public void SetColors(Color[] colors)
	{
		for (int i = 0; i < colors.Length && i < colouredWidgets.Length; i++)
			colouredWidgets[i].color = colors[i];
	}
}
