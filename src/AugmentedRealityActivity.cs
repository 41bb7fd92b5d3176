using UnityEngine;

/// <summary>
/// Switches the visor between the AR camera (the device camera, which tracks the markers) and
/// noARCamera (the solid on its background).
/// </summary>
public class AugmentedRealityActivity : Activity
{
	/// <summary>
	/// The camera in use: noARCamera, or the device camera of the AR camera.
	/// </summary>
	public enum CAMSTATE { NOARCAM, DEVICECAM }

	public static CAMSTATE camState = CAMSTATE.NOARCAM;

	#region static accesors
	protected static Activity _instance = null;
	public static AugmentedRealityActivity instance
	{
		get
		{
			return (AugmentedRealityActivity)Activity.getInstanceFromParent("AugmentedRealityActivity", ref _instance);
		}
	}
	#endregion

	public GameObject _ARCameraGO;
	private GameObject noARCamera;

	void Awake()
	{
		// Not a screen of its own: back() never closes it.
		ActivityManager.getInstance().addActivityToExceptionList(this);
	}

	public override bool init()
	{
		if (!base.init())
			return false;

		// Found here, once every scene root is active; toggleMode turns them off and on.
		_ARCameraGO = GameObject.Find("ARCamera");
		noARCamera = GameObject.Find("noARCamera");
		setState = Activity.State.OPENED;
		return true;
	}

	/// <summary>
	/// "AR" turns the AR camera on and noARCamera off; "noAR" does the reverse.
	/// </summary>
	public void toggleMode(string mode)
	{
		bool ar = mode == "AR";
		noARCamera.SetActive(!ar);
		_ARCameraGO.SetActive(ar);
		camState = ar ? CAMSTATE.DEVICECAM : CAMSTATE.NOARCAM;
	}
}
