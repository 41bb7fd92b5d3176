using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>In-process tests share the engine's and the game's static state: they run in this one collection.</summary>
[CollectionDefinition("engine", DisableParallelization = true)]
public class EngineCollection { }

/// <summary>Loads the nine tables once, as MainActivity.Awake loads them.</summary>
static class Tables
{
	static bool loaded;

	public static void Load()
	{
		if (loaded) return;
		EngineHost.ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		GeometryData.cacheDataAndInstantiation("Faces", "Characteristics", "Geometries", "Compositions", "Geometry-Characteristics", "Geometry-Faces", "Geometry-Compositions", "characteristicsProperties", "Tips");
		loaded = true;
	}
}
