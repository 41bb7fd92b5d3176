using UnityEngine;

/// <summary>
/// Help of the AR screen, about the printed marker2. Its Marker2Button picks that marker.
/// </summary>
public class ClickPlayHelp : MonoBehaviour
{
	public delegate void onSelectMarker2();
	public onSelectMarker2 onSelectMarker2Trigger;

	private void SelectMarker2ButtonMethod()
	{
		if (onSelectMarker2Trigger != null)
			onSelectMarker2Trigger();
	}
}
