/*
 * Loads the tables through Tables.Load and checks them in two ways. It checks their shape: counts,
 * links between solids, faces, characteristics and tips, and Euler's formula on the polyhedra. It
 * also checks their texts: every literal Language.Get key in src, and every key the loaded tables
 * imply, must appear in its language sheet. SrcDir and Keys find the source folder and parse one
 * sheet file into a key set, so the text checks read the sheets straight from src.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The nine tables as MainActivity loads them, and the language keys that src and the tables read.</summary>
[Collection("engine")]
public class DataTests
{
	/// <summary>
	/// Walks up from the test binary folder until a folder holds src/Geometry.csproj; if no
	/// ancestor holds it, dir becomes null and the loop throws.
	/// </summary>
	static string SrcDir()
	{
		var dir = new DirectoryInfo(AppContext.BaseDirectory);
		while (!File.Exists(Path.Combine(dir.FullName, "src", "Geometry.csproj"))) dir = dir.Parent;
		return Path.Combine(dir.FullName, "src");
	}

	static HashSet<string> Keys(string sheet)
	{
		string path = Path.Combine(SrcDir(), "Resources", "Languages", sheet + ".txt");
		// A missing sheet gives an empty set, so each key asked of it is reported as missing
		// instead of throwing.
		if (!File.Exists(path)) return new HashSet<string>();
		// Lines are trimmed, and blank, '#' and '='-less lines are dropped; the key is the trimmed
		// text before the first '=', so "  geo1 = X" gives "geo1".
		return new HashSet<string>(File.ReadAllLines(path).Select(l => l.Trim())
			.Where(l => l.Length > 0 && l[0] != '#' && l.Contains('=')).Select(l => l.Substring(0, l.IndexOf('=')).Trim()));
	}

	[Fact]
	public void TablesLoadIntoLinkedSolids()
	{
		Tables.Load();
		// These counts are pinned to the table rows; adding or removing a row means updating them.
		Assert.Equal(52, GeometryData.geometries.Count);
		Assert.Equal(52, GeometryData.instantiatedGeometry.Count);
		Assert.Equal(46, GeometryData.characteristics.Count);
		foreach (Geometry geo in GeometryData.geometries.Values)
		{
			Assert.NotNull(geo.geoComposition);
			Assert.NotEmpty(geo.geoComposition.subIDs);
			Assert.NotEmpty(geo.geoCharacteristics);
			// A null entry would be a characteristic link that did not resolve to a loaded
			// characteristic.
			Assert.DoesNotContain(null, geo.geoCharacteristics);
			Assert.True(GeometryData.faces.ContainsKey(geo.faceGeneral), geo.id + " has no general face");
			// An empty obliqueID means no twin; otherwise the link must point both ways, geoA to
			// geoB and geoB back to geoA.
			if (geo.obliqueID != "") Assert.Equal(geo.id, GeometryData.geometries[geo.obliqueID].obliqueID);
		}
		Assert.All(GeometryData.tipsGeometry.Keys, id => Assert.Contains(id, GeometryData.geometries.Keys));
		Assert.Equal("tetrahedron", GeometryData.geometries["geo1"].objectName);
		Assert.Equal("hexahedron", GeometryData.geometries["geo2"].objectName);
	}

	[Fact]
	public void PolyhedraKeepEulersFormula()
	{
		Tables.Load();
		foreach (Geometry geo in GeometryData.geometries.Values.Where(g => g.family == Geometry.Family.POLYHEDRON))
			Assert.True(geo.verticesNumber + geo.facesNumber == geo.edgesNumber + 2, geo.id + " breaks V - E + F = 2");
	}

	/// <summary>Language.Get("key", "Sheet") and Language.Get("key", sheetConstant) with the constant set to a literal in the same file.</summary>
	[Fact]
	public void EveryLiteralKeyInSrcIsInItsSheet()
	{
		var missing = new List<string>();
		int found = 0;
		foreach (string file in Directory.GetFiles(SrcDir(), "*.cs"))
		{
			string text = File.ReadAllText(file);
			// Group 1 is the key, group 2 a literal sheet, and group 3 an identifier (optionally
			// after "this.") naming the sheet.
			foreach (Match m in Regex.Matches(text, @"Language\.Get\s*\(\s*""([^""]+)""\s*,\s*(?:""([^""]+)""|(?:this\.)?(\w+))\s*\)"))
			{
				string sheet = m.Groups[2].Success ? m.Groups[2].Value
					: Regex.Match(text, @"\b" + m.Groups[3].Value + @"\s*=\s*""([^""]+)""").Groups[1].Value;
				// If no such assignment is found, the sheet comes back "", and the call is skipped
				// and not counted.
				if (sheet == "") continue;
				found++;
				if (!Keys(sheet).Contains(m.Groups[1].Value)) missing.Add(Path.GetFileName(file) + ": " + sheet + "/" + m.Groups[1].Value);
			}
		}
		// Guards against the regex quietly matching nothing, which would make the empty-missing
		// check pass vacuously.
		Assert.True(found > 50, "only " + found + " literal keys found");
		Assert.Empty(missing);
	}

	[Fact]
	public void EveryIdInTheTablesHasItsTexts()
	{
		Tables.Load();
		var need = new List<(string sheet, string key)>();
		foreach (Geometry geo in GeometryData.geometries.Values)
		{
			need.Add(("GeometryNames", geo.id));
			need.Add(("Definitions", geo.id + "_def"));
			// Each variable, formula and legend code k needs both k and "formula_" + k in
			// VariablesFormulas.
			foreach (string k in geo.variables.Concat(geo.formulas).Concat(geo.legend))
			{
				need.Add(("VariablesFormulas", k));
				need.Add(("VariablesFormulas", "formula_" + k));
			}
			foreach (string part in geo.geoComposition.subIDs)
			{
				need.Add(("Compositions", part));
				need.Add(("Compositions", part + "d"));
			}
		}
		need.AddRange(GeometryData.faces.Keys.Select(k => ("FaceNames", k)));
		need.AddRange(GeometryData.characteristics.Keys.Select(k => ("Characteristics", k)));
		need.AddRange(GeometryData.tipsGeneral.Concat(GeometryData.tipsRegular).Concat(GeometryData.tipsPrism)
			.Concat(GeometryData.tipsPyramid).Concat(GeometryData.tipsRevolution)
			.Concat(GeometryData.tipsGeometry.Values.SelectMany(t => t)).Select(k => ("Tips", k)));
		// Reports each missing pair as "sheet/key", so the failure lists every absent text at
		// once.
		Assert.Empty(need.Where(n => !Keys(n.sheet).Contains(n.key)).Select(n => n.sheet + "/" + n.key));
	}
}
