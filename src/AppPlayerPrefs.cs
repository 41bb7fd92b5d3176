using UnityEngine;

/// <summary>
/// Settings shared by the apps, kept in PlayerPrefs.
/// </summary>
public class AppPlayerPrefs
{
	public enum FenvidexProjects {Geometry};

	/// <summary>
	/// True while the visor is in AR mode.
	/// </summary>
	public static bool AR
	{
		get { return PlayerPrefs.GetInt("AR") == 1; }
		set { PlayerPrefs.SetInt("AR", value ? 1 : 0); }
	}

	/// <summary>
	/// Left for left-to-right languages, Right for right-to-left ones (the _AR layouts).
	/// </summary>
	public static TextAlignment textAlignment
	{
		get { return (TextAlignment)PlayerPrefs.GetInt("textAlignment", (int)TextAlignment.Left); }
	}

	/// <summary>
	/// The options screen's sound toggle.
	/// </summary>
	public static bool sound
	{
		get { return PlayerPrefs.GetInt("sound", 1) == 1; }
		set { PlayerPrefs.SetInt("sound", value ? 1 : 0); }
	}

	public static FenvidexProjects projectName
	{
		set { PlayerPrefs.SetString("projectName", value.ToString()); }
	}

	/// <summary>
	/// Writes the defaults on the first launch only.
	/// </summary>
	public static void checkFirstInit()
	{
		if (PlayerPrefs.GetInt("firstInit") != 1)
		{
			AR = false;
			PlayerPrefs.SetInt("textAlignment", (int)TextAlignment.Left);
			PlayerPrefs.SetInt("firstInit", 1);
		}
	}
}
