/*
 * Describes one face of a geometry. Its size values come from the owning Geometry, or from
 * GeometryCalculator formulas, so myGeometry must be set before any measurement is read.
 */
using UnityEngine;
using System.Collections.Generic;

public class Face {
	private const string translationsSheet = "FaceNames";
	public string areaFormulaEval;
	public string shape;
	public faceType type;
	public string id;
	public uint sides;
	public Geometry myGeometry;
	public bool isBase;
	public bool isLateral;
	public bool isLateral2;
	public string variables;
	public List<string> areaFormulaDraw = new List<string>();

	public string Name {
		get {
			return Language.Get(id.ToString(), translationsSheet);
		}
	}
	/// <summary>
	/// Regular polygon perimeter: five sides with edge 1 give 5.
	/// </summary>
	public float Perimeter {
		get {
			return sides*Edge;
		}
	}
	public float ApothemBase {
		get{
			return GeometryCalculator.BaseApotheme (this);
		}
	}

	public float Edge {
		get{
			return myGeometry.Edge;
		}
	}
	/// <summary>
	/// For pyramids, a face's height is the slant apothem from the tip, not the solid's height.
	/// </summary>
	public float Height {
		get{
			if (myGeometry.objectName.Contains ("pyramid")) {
				return ApothemPyramid;
			}
			return myGeometry.Height;
		}
	}
	public float Diagonal1 {
		get{
			return myGeometry.Diagonal1;
		}
	}
	public float Diagonal2 {
		get{
			return myGeometry.Diagonal2;
		}
	}
	public float ApothemPyramid {
		get{
			return GeometryCalculator.PyramidApotheme (myGeometry);
		}
	}
	public float Radius {
		get{
			return myGeometry.Radius;
		}
	}
	public enum faceType {ROUND, REGULAR, IRREGULAR};
}
