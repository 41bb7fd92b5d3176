using UnityEngine;

/// <summary>
/// Screen of ClickPlayActivity: how to place the solid, the button that makes marker1 of what the
/// camera sees and, in help, the button that picks the printed marker2.
/// </summary>
public class ClickPlayUserGUI : Gui
{
	private const string sheet = "Geometry_General";

	public ClickPlayHelp help;

	protected override void Awake()
	{
		base.Awake();
		configureButton(help.transform.FindChildByName("Marker2Button").gameObject, help.gameObject, "SelectMarker2ButtonMethod");
		hide();
	}

	public override void refresh()
	{
		getComponentInChildren<UILabel>("ScanLabel").text = Language.Get("ar_scan", sheet);
		getComponentInChildren<UILabel>("DefineMarkerLabel").text = Language.Get("ar_define_marker", sheet);
		getComponentInChildren<UILabel>("Marker2Label").text = Language.Get("ar_marker2", sheet);
	}

	public void configureAllButtons(GameObject target, string defineMarkerMethod)
	{
		configureButton(getChild("DefineMarkerButton"), target, defineMarkerMethod);
	}
}
