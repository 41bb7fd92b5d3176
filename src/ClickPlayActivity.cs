using UnityEngine;
using Vuforia;

/// <summary>
/// The AR screen over the camera picture: the user makes marker1 of what the camera sees, or
/// picks the printed marker2. The visor puts the solid on the marker found.
/// </summary>
public class ClickPlayActivity : Activity
{
	#region static accesors
	protected static Activity _instance = null;
	public static ClickPlayActivity instance
	{
		get
		{
			return (ClickPlayActivity)Activity.getInstanceFromParent("ClickPlayActivity", ref _instance);
		}
	}
	#endregion

	/// <summary>
	/// True once marker1 is made; MyUserDefinedTargetEventHandler keeps it.
	/// </summary>
	[HideInInspector]
	public bool isMarkerDefined;
	/// <summary>
	/// True while the user's marker1 is in use, false once the printed marker2 is picked.
	/// </summary>
	[HideInInspector]
	public bool isUDT = true;

	public ClickPlayUserGUI clickPlayUserGUI;
	private UserDefinedTargetBuildingBehaviour targetBuilder;

	void Awake()
	{
		clickPlayUserGUI = GameObject.Find("ClickPlayUserGUI").GetComponent<ClickPlayUserGUI>();
		clickPlayUserGUI.configureAllButtons(gameObject, "DefineMarkerButtonMethod");
		clickPlayUserGUI.help.onSelectMarker2Trigger += SelectMarker2;
		// Not in the back history: leaving the visor closes it.
		ActivityManager.getInstance().addActivityToExceptionList(this);
	}

	public override bool init()
	{
		if (!base.init())
			return false;

		// Found here: the AR roots are active only after every Awake.
		targetBuilder = GameObject.Find("/UDT/UserDefinedTargetBuilder").GetComponent<UserDefinedTargetBuildingBehaviour>();
		clickPlayUserGUI.show();
		setState = Activity.State.OPENED;
		return true;
	}

	public override bool finish()
	{
		if (!base.finish())
			return false;

		targetBuilder.StopScanning();
		clickPlayUserGUI.hide();
		setState = Activity.State.CLOSED;
		return true;
	}

	/// <summary>
	/// From now on the camera picture can be made into marker1.
	/// </summary>
	public void StartScanning()
	{
		targetBuilder.StartScanning();
	}

	// DefineMarkerButton: what the camera sees becomes marker1.
	private void DefineMarkerButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);
		isUDT = true;
		targetBuilder.BuildNewTarget("marker1", 1f);
	}

	// The help's Marker2Button: the printed marker2 is used.
	private void SelectMarker2()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);
		isUDT = false;
	}
}
