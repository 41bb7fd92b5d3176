/*
 * Base for the shape line drawers: it loads shared materials, builds two-point LineRenderer
 * objects between transforms, and keeps them in an edge list and an info list. Subclasses
 * implement drawEdges and drawInfoLines with drawLine and a name-prefix node lookup. deleteEdges
 * destroys only edge lines, while info lines are only hidden or shown.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public abstract class LineDrawer : MonoBehaviour {
	
	/// <summary>
	/// Static, so every drawer shares the materials loaded by the most recent Awake.
	/// </summary>
	public static Material edgeMat;
	public static Material sideMat;
	public static Material apothemMat;
	public static Material heigthMat;
	public static Material radiusMat;
	private List<GameObject> _linesList = new List<GameObject>();
	private List<GameObject> _infoList = new List<GameObject>();
	protected char splitter_char = '-';


	void Awake()
	{
		// Resources.Load returns null for a missing asset, and the as-cast then leaves that
		// material null.
		edgeMat = (Resources.Load ("Materials/EdgesMaterial") as Material);
		sideMat = (Resources.Load ("Materials/SideMaterial") as Material);
		apothemMat = (Resources.Load ("Materials/ApothemMaterial") as Material);
		heigthMat = (Resources.Load ("Materials/HeigthMaterial") as Material);
		radiusMat = (Resources.Load ("Materials/RadiusMaterial") as Material);
	}

	public virtual void drawEdges()
	{
		deleteEdges();
	}

	public abstract void drawInfoLines();
	
	public void deleteEdges()
	{
		foreach (var item in _linesList) {
			Destroy(item);
		}
		_linesList.Clear();
	}
	
	public void hideInfoLines()
	{
		foreach (var item in _infoList) {
			item.SetActive (false);
		}
	}

	public void showInfoLines()
	{
		foreach (var item in _infoList) {
			item.SetActive (true);
		}
	}

	public void updateLines(bool b){
	}


	protected Transform getNodeByStartName(string name)
	{
		Transform[] trans = this.gameObject.GetComponentsInChildren<Transform>();
		foreach (Transform item in trans) {
			// Compares the text before the first splitter_char exactly, so "nodeA1-x" matches
			// "nodeA1" but not "nodeA12". A name without the splitter is compared whole.
			if (item.name.Split (splitter_char) [0] == name) {
				return item;
			}
		}
		return null;
	}

	protected void scaleLines()
	{
		this.transform.localScale = new Vector3(1.1f,1.1f,1.1f);
	}

	protected GameObject drawLine(Transform p1, Transform p2, Material mat, bool isInfo = false) 
	{
		// Returns null and creates nothing when either endpoint is missing, so calls that name
		// absent nodes draw nothing.
		if (p1 != null && p2 != null) {
			var myLine = new GameObject ();
			myLine.layer = 9;
			myLine.name = "Line_";
			myLine.transform.parent = this.transform;
			myLine.gameObject.AddComponent<LineRenderer> ();
			// LineUpdater keeps the ends following p1 and p2 every frame. The SetPosition calls
			// below give correct positions before its first LateUpdate.
			myLine.AddComponent<LineUpdater> ().setPositions (p1, p2);
			LineRenderer lr = myLine.GetComponent<LineRenderer> ();
			lr.SetVertexCount (2);
			lr.material = mat;
			lr.SetWidth (0.7f, 0.7f);
			// Info lines go to the list that hideInfoLines and showInfoLines toggle; edge lines go
			// to the list that deleteEdges destroys.
			if (isInfo) {
				_infoList.Add (myLine);
			} else {
				_linesList.Add (myLine);
			}
			lr.useWorldSpace = true;
			lr.castShadows = false;
			lr.receiveShadows = false;
			lr.SetPosition (0, p1.position);
			lr.SetPosition (1, p2.position);
			return myLine;
		}
		return null;
	}
}
