using System.Collections.Generic;
using UnityEngine;
using Vuforia;

/// <summary>
/// On each marker: tells its listeners when the camera finds or loses the marker. A lost marker
/// lets go of what sits on it and hides it; the visor puts the solid back once the marker is found,
/// and showChild shows it again.
/// </summary>
public class MyTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
{
	public delegate void onTrackableFound();
	public delegate void onTrackableLost();
	public onTrackableFound onTrackableFoundTrigger;
	public onTrackableLost onTrackableLostTrigger;

	/// <summary>
	/// True while the camera tracks the marker.
	/// </summary>
	[HideInInspector]
	public bool warper_visible;

	// What the marker hid when it was lost.
	private List<GameObject> hidden = new List<GameObject>();

	void Start()
	{
		GetComponent<TrackableBehaviour>().RegisterTrackableEventHandler(this);
	}

	public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus)
	{
		warper_visible = newStatus == TrackableBehaviour.Status.TRACKED;
		if (warper_visible)
		{
			showChild();
			if (onTrackableFoundTrigger != null)
				onTrackableFoundTrigger();
			return;
		}

		while (transform.childCount > 0)
		{
			GameObject child = transform.GetChild(0).gameObject;
			if (child.activeSelf)
				hidden.Add(child);
			child.SetActive(false);
			child.transform.parent = null;
		}
		if (onTrackableLostTrigger != null)
			onTrackableLostTrigger();
	}

	/// <summary>
	/// Shows what sits on the marker, with what the marker hid when it was lost.
	/// </summary>
	public void showChild()
	{
		foreach (Transform child in transform)
			if (hidden.Remove(child.gameObject))
				child.gameObject.SetActive(true);
		foreach (Renderer childRenderer in GetComponentsInChildren<Renderer>(true))
			childRenderer.enabled = true;
	}
}
