/*
 * Holds one solid's data: its classification, counts, formula strings, characteristics, faces and
 * size values. Lengths are stored in private fields, while the apothems and rhombus edge are
 * computed on demand by GeometryCalculator. Texts come from Language by id, and the base apothem
 * looks up its face in GeometryData.faces by the faceBase or faceGeneral key.
 */
using UnityEngine;
using System.Collections.Generic;

public class Geometry {
	// Tags used by scene objects
	public string objectName;

	// Identification string used to search for texts in the language dictionary
	public string id;

	// Pentagonal prism, dodecahedron, etc.
	public Family family;
	public PolyType polyType;
	public IrregularPolyType irregularPolyType;
	public bool isOblique;
	public string obliqueID;
	public bool hasIrregularBase;
	public bool hasFormula;
	
	
	public string areaFormulaDraw;
	public string areaFormulaEval;
	public string volumeFormulaDraw;
	public string volumeFormulaEval;

	public uint verticesNumber;
	public uint facesNumber;
	public uint edgesNumber;

	public string[] variables;
	public string[] formulas;
	public string[] legend;
	public List<Characteristic> geoCharacteristics = new List<Characteristic>();
	public List<Face> geoFaces = new List<Face>();
	public Composition geoComposition;
	public bool hasValidFace;
//Atributos para las compo de cada cara
	public string faceGeneral;
	public string faceBase;
	public string faceLateral;
	public string faceLateral2;
	
	private string translationsSheet = "GeometryNames";

	// name of the geometry (DO NOT CONFUSE WITH NAME OF THE GAME OBJECT)
	private string _name;

	/// <summary>
	/// Default size of edge 1, height 2 and diagonals 1 until a caller sets other values.
	/// </summary>
	private float _edge = 1f; //longitud de lados
	private float _edge2 = 1f; //longitud de lados
	private float _height = 2f; // longitud de alturas
	private float _diagonal1 = 1f;
	private float _diagonal2 = 1f;
	private float _radius = 1f;
	

	//Geometry size
	public float Edge {
		get {
			return _edge; 
		}
		set {
			_edge = value;
		}
	}
	public float Edge2 {
		get {
			return _edge2; 
		}
		set {
			_edge2 = value;
		}
	}
	public float Height {
		get {
			return _height; 
		}
		set {
			_height = value;
		}
	}
	public float Diagonal1 {
		get{
			return _diagonal1;
		}
		set{
			_diagonal1 = value;
		}
	}
	public float Diagonal2 {
		get{
			return _diagonal2;
		}
		set{
			_diagonal2 = value;
		}
	}
	/// <summary>
	/// The getter derives the edge from the half diagonals, so diagonals 1 and 1 give about 0.707.
	/// The setter writes Edge instead, so setting this does not change what it returns.
	/// </summary>
	public float EdgeRhombus {
		get{
			return GeometryCalculator.EdgeRhombus(this);
		}
		set{
			_edge = value;
		}
	}
	/// <summary>
	/// Same value as ApothemPyramid; the private setter ignores assignments.
	/// </summary>
	public float ApothemFace {
		get {
				return GeometryCalculator.PyramidApotheme (this);
			}
			private set {
			}
	
	}
	public float ApothemPyramid {
		get {
			return GeometryCalculator.PyramidApotheme (this);
			
		}
		private set {
		}
		
	}
	/// <summary>
	/// Uses the base face when faceBase is set and otherwise the general face, always with this
	/// geometry's Edge.
	/// </summary>
	public float ApothemBase {
		get{
			return GeometryCalculator.BaseApotheme (faceBase != null? GeometryData.faces[faceBase] : GeometryData.faces[faceGeneral], Edge);			
			}
		
		private set {
		}
	}
	
	public float Radius {
		get{
			return _radius;
		}
		set{
			_radius = value;
		}
	}
	
	/// <summary>
	/// Definition key is the id plus "_def" in the Definitions sheet.
	/// </summary>
	public string Definition {
		get {
			return Language.Get(id.ToString() + "_def", "Definitions");
		}
	}
	
	public string Name {
		get {
			return Language.Get(id.ToString(), translationsSheet);
		}
	}

	public IList<Characteristic> Characteristics {
		get {
			return geoCharacteristics;
		}
	}

	public Composition Compositions {
		get {
			return geoComposition;
		}
	}

	/// <summary>
	/// Every read logs the face count.
	/// </summary>
	public IList<Face> Faces{
		get{
			Debug.Log (geoFaces.Count);
			return geoFaces;
		}
	}

	public enum Family {REV_BODY, POLYHEDRON};
	public enum PolyType {EMPTY, REGULAR, IRREGULAR};
	public enum IrregularPolyType {EMPTY, PRISM, PYRAMID};
}
