using UnityEngine;

/// <summary>
/// Sits on the launcher's "CanvasLoader" when the game is started from a shared launcher.
/// </summary>
public class LoadMainScene : MonoBehaviour
{
	public static LoadMainScene instance;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Leaves the game; the launcher's own scene is not part of this project.
	/// </summary>
	public void GoToBackOrExit()
	{
		Application.Quit();
	}
}
