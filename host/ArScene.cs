// The AR scene roots (Main.Awake destroys them outside AR) and the host's marker verb.
using System;
using UnityEngine;
using Vuforia;

static class ArScene
{
	public static void Build()
	{
		Root("ARCamera", typeof(Camera), typeof(VuforiaBehaviour));
		GameObject builder = EngineHost.CreatePlaceholder("UserDefinedTargetBuilder", Root("UDT").transform);
		builder.AddComponent<UserDefinedTargetBuildingBehaviour>();
		builder.AddComponent<MyUserDefinedTargetEventHandler>();
		Root("marker2", typeof(TrackableBehaviour), typeof(MyTrackableEventHandler));
	}

	static GameObject Root(string name, params Type[] components)
	{
		GameObject go = EngineHost.CreatePlaceholder(name);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	public static void SetMarker(string name, bool visible) => TrackableBehaviour.SetMarkerVisible(name, visible);
}
