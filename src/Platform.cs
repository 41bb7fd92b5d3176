using UnityEngine;

/// <summary>
/// What the running platform offers.
/// </summary>
public class Platform
{
	/// <summary>
	/// True on phones and tablets, where the AR camera runs.
	/// </summary>
	public static bool AR()
	{
		return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
	}

	/// <summary>
	/// True on Windows, Mac and Linux, built or in the editor.
	/// </summary>
	public static bool PC()
	{
		switch (Application.platform)
		{
		case RuntimePlatform.WindowsPlayer:
		case RuntimePlatform.WindowsEditor:
		case RuntimePlatform.OSXPlayer:
		case RuntimePlatform.OSXEditor:
		case RuntimePlatform.LinuxPlayer:
		case RuntimePlatform.LinuxEditor:
			return true;
		default:
			return false;
		}
	}
}
