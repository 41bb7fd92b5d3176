/*
 * Keeps a two-point LineRenderer's ends on two transforms, copying their world positions every
 * LateUpdate while updating is enabled.
 */
using UnityEngine;

public class LineUpdater : MonoBehaviour {

	private LineRenderer lineRenderer;

	public Transform p1,p2;

	private bool update = true;

	void Start () {
		lineRenderer = GetComponent<LineRenderer> ();
	}

	public void updateLine(bool b){
		update = b;
	}

	public void setPositions(Transform pt1, Transform pt2){
		p1 = pt1;
		p2 = pt2;
	}


	
	// Update is called once per frame
	void LateUpdate () {
		// p1 and p2 must already be set through setPositions, and lineRenderer is fetched in
		// Start.
		if(update){
			lineRenderer.SetPosition (0, p1.position);
			lineRenderer.SetPosition (1, p2.position);
		}
		}
}
