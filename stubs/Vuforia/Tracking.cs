// Stands in for the Vuforia SDK's tracking: the device camera, markers it finds or loses, and targets built from its picture.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
	/// <summary>
	/// The AR camera. Markers are tracked only while it is enabled.
	/// </summary>
	public class VuforiaBehaviour : MonoBehaviour
	{
		internal static bool running;

		void OnEnable() { running = true; }

		void OnDisable() { running = false; }
	}

	public interface ITrackableEventHandler
	{
		void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
	}

	/// <summary>
	/// A marker, known by its object's name. Each frame it reports to its handlers when it is
	/// found (the camera runs and the marker is in front of it) or lost.
	/// </summary>
	public class TrackableBehaviour : MonoBehaviour
	{
		public enum Status { UNKNOWN, NOT_FOUND, TRACKED }

		// Names of the markers in front of the device camera.
		static readonly HashSet<string> inView = new HashSet<string>();

		readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

		public Status CurrentStatus { get; private set; }

		/// <summary>
		/// The host's marker verb: puts the marker in front of the device camera, or takes it away.
		/// </summary>
		public static void SetMarkerVisible(string markerName, bool visible)
		{
			if (visible)
				inView.Add(markerName);
			else
				inView.Remove(markerName);
		}

		/// <summary>
		/// A handler registered while the marker is tracked is told so at once.
		/// </summary>
		public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
		{
			handlers.Add(handler);
			if (CurrentStatus == Status.TRACKED)
				handler.OnTrackableStateChanged(Status.UNKNOWN, CurrentStatus);
		}

		void Update()
		{
			Status status = !VuforiaBehaviour.running ? Status.UNKNOWN : inView.Contains(name) ? Status.TRACKED : Status.NOT_FOUND;
			if (status == CurrentStatus)
				return;
			Status previous = CurrentStatus;
			CurrentStatus = status;
			foreach (ITrackableEventHandler handler in handlers.ToArray())
				handler.OnTrackableStateChanged(previous, status);
		}
	}

	/// <summary>
	/// What a user-defined target is built from: the camera picture.
	/// </summary>
	public class TrackableSource
	{
	}

	public interface IUserDefinedTargetEventHandler
	{
		void OnNewTrackableSource(TrackableSource trackableSource);
	}

	/// <summary>
	/// Builds a target from what the device camera sees, while scanning.
	/// </summary>
	public class UserDefinedTargetBuildingBehaviour : MonoBehaviour
	{
		readonly List<IUserDefinedTargetEventHandler> handlers = new List<IUserDefinedTargetEventHandler>();
		bool scanning;

		public void RegisterEventHandler(IUserDefinedTargetEventHandler handler)
		{
			handlers.Add(handler);
		}

		public void StartScanning() { scanning = true; }

		public void StopScanning() { scanning = false; }

		/// <summary>
		/// The target targetName is made of the camera picture, so it is in front of the camera.
		/// </summary>
		public void BuildNewTarget(string targetName, float screenSizeWidth)
		{
			if (!scanning)
				return;
			TrackableBehaviour.SetMarkerVisible(targetName, true);
			foreach (IUserDefinedTargetEventHandler handler in handlers)
				handler.OnNewTrackableSource(new TrackableSource());
		}
	}
}
