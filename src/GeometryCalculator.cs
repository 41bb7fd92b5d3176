/*
 * Computes apothems and the rhombus edge from a solid's or face's size values. Shapes are chosen
 * by substring tests on names, and the first matching branch wins. Names that match no branch give
 * 0.
 */
using UnityEngine;

public static class GeometryCalculator
{
	public static float pi = Mathf.PI;

	/// <summary>
	/// Each rhombus side is the hypotenuse of the half diagonals.
	/// </summary>
	public static float EdgeRhombus(Geometry geo){
		return (Mathf.Sqrt(Mathf.Pow (geo.Diagonal1, 2) + Mathf.Pow (geo.Diagonal2, 2)) / 2);
	}


	/// <summary>
	/// For square bases the apothem is sqrt(h² + (a/2)²): h 2 and a 1 give about 2.06. Triangle
	/// bases use the inradius √3/6·a instead of a/2. The prism_triangle branch returns only that
	/// inradius, about 0.289 for edge 1.
	/// </summary>
	public static float PyramidApotheme(Geometry geo){
		if(geo.objectName.Contains("pyramid_square"))  {
			return Mathf.Sqrt(geo.Height*geo.Height + Mathf.Pow((geo.Edge/2),2));
		}else if(geo.objectName.Contains("pyramid_triangle"))  {
			return Mathf.Sqrt(geo.Height*geo.Height + Mathf.Pow(((Mathf.Sqrt (3)) / 6) * geo.Edge, 2));
		}else if(geo.objectName.Contains("pyramid_pentagon"))  {
			return 1;
		}else if(geo.objectName.Contains("pyramid_hexagon"))  {
			return 1;
		}else if(geo.objectName.Contains("prism_square"))  {
			return Mathf.Sqrt(geo.Height*geo.Height + Mathf.Pow((geo.Edge/2),2));
		}else if(geo.objectName.Contains("prism_triangle"))  {
			return (((Mathf.Sqrt (3)) / 6) * geo.Edge);
		}else if(geo.objectName.Contains("prism_pentagon"))  {
			return 1;
		}else if(geo.objectName.Contains("prism_hexagon"))  {
			return 1;
		}else
			return 0;
	}

	/// <summary>
	/// Polygon inradius a/(2·tan(π/n)): edge 1 on a hexagon gives about 0.866, and a square gives
	/// edge/2. A null shape throws.
	/// </summary>
	public static float BaseApotheme(Face fa, float edge){
		if(fa.shape.Contains("pentagon"))  {
			return (edge / (2 * Mathf.Tan(pi / 5)));
		}else if(fa.shape.Contains("hexagon"))  {
			return (edge / (2 * Mathf.Tan(pi / 6)));
		}else if(fa.shape.Contains("heptagon"))  {
			return (edge / (2 * Mathf.Tan(pi / 7)));
		}else if(fa.shape.Contains("square"))  {
			return (edge / 2);
		}else if(fa.shape.Contains("triangle"))  {
			return (edge / (2 * Mathf.Tan(pi / 3)));
		}
		return 0;
	}
	/// <summary>
	/// Same formulas, taking the edge from the face's geometry.
	/// </summary>
	public static float BaseApotheme(Face fa){
		if(fa.shape.Contains("pentagon"))  {
			return (fa.myGeometry.Edge / (2 * Mathf.Tan(pi / 5)));
		}else if(fa.shape.Contains("hexagon"))  {
			return (fa.Edge / (2 * Mathf.Tan(pi / 6)));
		}else if(fa.shape.Contains("heptagon"))  {
			return (fa.Edge / (2 * Mathf.Tan(pi / 7)));
		}else if(fa.shape.Contains("square"))  {
			return (fa.Edge / 2);
		}else if(fa.shape.Contains("triangle"))  {
			return (fa.Edge / (2 * Mathf.Tan(pi / 3)));
		}
		return 0;
	}
}
