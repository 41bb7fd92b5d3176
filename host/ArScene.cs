// The AR scene roots (Main.Awake destroys them outside AR).
using UnityEngine;
using Vuforia;

static class ArScene
{
	public static void Build()
	{
		// Named ARCamera because AugmentedRealityActivity.init looks it up by that name.
		GameObject camera = EngineHost.CreatePlaceholder("ARCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<VuforiaBehaviour>();
		// Parented under a UDT root so ClickPlayActivity.init finds it at the path
		// /UDT/UserDefinedTargetBuilder.
		GameObject builder = EngineHost.CreatePlaceholder("UserDefinedTargetBuilder", EngineHost.CreatePlaceholder("UDT").transform);
		builder.AddComponent<UserDefinedTargetBuildingBehaviour>();
		builder.AddComponent<MyUserDefinedTargetEventHandler>();
		// The printed marker2, the one the AR help's Marker2Button selects.
		GameObject marker = EngineHost.CreatePlaceholder("marker2");
		marker.AddComponent<TrackableBehaviour>();
		marker.AddComponent<MyTrackableEventHandler>();
	}
}
