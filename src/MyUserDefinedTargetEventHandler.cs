using System.Collections.Generic;
using UnityEngine;
using Vuforia;

/// <summary>
/// On the UDT's UserDefinedTargetBuilder: makes marker1 of each target built from the camera
/// picture, and tells its observers and listeners when marker1 is made or removed.
/// </summary>
public class MyUserDefinedTargetEventHandler : MonoBehaviour, IUserDefinedTargetEventHandler, Observable
{
	public delegate void onCreateMarker1();
	public onCreateMarker1 onCreateMarker1Trigger;
	public delegate void onRemoveMarker1();
	public onRemoveMarker1 onRemoveMarker1Trigger;

	private List<Observer> observers = new List<Observer>();
	private GameObject marker1;

	void Start()
	{
		GetComponent<UserDefinedTargetBuildingBehaviour>().RegisterEventHandler(this);
	}

	public void Attach(Observer observer)
	{
		observers.Add(observer);
		observer.setObservable(this);
	}

	/// <summary>
	/// A new target replaces marker1: the old one is reported removed and destroyed, without
	/// what sits on it.
	/// </summary>
	public void OnNewTrackableSource(TrackableSource trackableSource)
	{
		if (marker1 != null)
		{
			ClickPlayActivity.instance.isMarkerDefined = false;
			if (onRemoveMarker1Trigger != null)
				onRemoveMarker1Trigger();
			notifyObservers();
			marker1.transform.DetachChildren();
			DestroyImmediate(marker1);
		}

		marker1 = new GameObject("marker1");
		marker1.AddComponent<TrackableBehaviour>();
		marker1.AddComponent<MyTrackableEventHandler>();
		ClickPlayActivity.instance.isMarkerDefined = true;
		if (onCreateMarker1Trigger != null)
			onCreateMarker1Trigger();
		notifyObservers();
	}

	private void notifyObservers()
	{
		foreach (Observer observer in observers)
			observer.update(ClickPlayActivity.instance.isMarkerDefined);
	}
}
