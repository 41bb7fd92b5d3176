/*
 * Draws a cylinder's two rings of edges from nodeA and nodeB child transforms, and around fold
 * animations adds the side lines A1-B1 and A65-B65. Start subscribes to the MonoGeometry begin and
 * finish events. onAnimationBegin adds line3 and line4 when the animation starts folded.
 * onAnimationFinish adds line1 and line2 when it ends unfolded, and destroys all four when it ends
 * folded.
 */
using UnityEngine;
using System;

public class CylinderLinedrawer : LineDrawer {

	private GameObject line1;
	private GameObject line2;
	private GameObject line3;
	private GameObject line4;

	// Use this for initialization
	void Start () {
		gameObject.transform.GetComponent<MonoGeometry>().OnAnimationFinishTrigger += onAnimationFinish;
		gameObject.transform.GetComponent<MonoGeometry>().OnAnimationBeginTrigger += onAnimationBegin;	
	}

	public override void drawEdges() {
		// The walk starts from nodeA1 even though the oblique chords are drawn before it.
		Transform currentNode = getNodeByStartName("nodeA1");

		// Oblique shapes get one extra chord per ring: nodeB1-nodeB32 and nodeA1-nodeA32.
		if(gameObject.name.Contains("oblique")){
		drawLine(getNodeByStartName("nodeB1"),getNodeByStartName("nodeB32"),edgeMat);
			drawLine(getNodeByStartName("nodeA1"),getNodeByStartName("nodeA32"),edgeMat);
		}
		Transform nextNode;
		int i = 1;
		// Draws A(i)-A(i+1) and B(i)-B(i+1) for each consecutive pair of nodeA indices. The B ring
		// follows the A indices, so B nodes beyond the last A index are never joined, and no
		// segment closes either ring.
		while(currentNode)
		{
			nextNode = getNodeByStartName("nodeA" + (i+1));
			if(nextNode)
			{
				drawLine(currentNode, nextNode, edgeMat);
				drawLine(getNodeByStartName("nodeB"+i), getNodeByStartName("nodeB"+(i+1)) , edgeMat);
			}
			else
			{
			}
			currentNode = nextNode;
			i++;
		}
	}

	void onAnimationFinish(){
		if(!gameObject.transform.GetComponent<MonoGeometry>().isFolded()){
			line1=drawLine (getNodeByStartName ("nodeA1"),getNodeByStartName ("nodeB1"),edgeMat);
			// If nodeA65 or nodeB65 is absent, drawLine returns null and line2 stays null.
			line2=drawLine (getNodeByStartName ("nodeA65"),getNodeByStartName ("nodeB65"),edgeMat);
		}else{
			Destroy (line1);
			Destroy (line2);
			Destroy (line3);
			Destroy (line4);

		}

	}
	void onAnimationBegin(){
		if(gameObject.transform.GetComponent<MonoGeometry>().isFolded()){
			line3=drawLine (getNodeByStartName ("nodeA1"),getNodeByStartName ("nodeB1"),edgeMat);

			line4=drawLine (getNodeByStartName ("nodeA65"),getNodeByStartName ("nodeB65"),edgeMat);
		}else{

		}
	}

	public override void drawInfoLines() {
		drawLine (transform.parent.FindChildByName("rad1"),transform.parent.FindChildByName("rad2"),radiusMat, true);
		drawLine (transform.parent.FindChildByName("alt1"),transform.parent.FindChildByName("alt2"),heigthMat, true);
	}

	/// <summary>
	/// Lookup that only accepts names starting with "node", and also matches the prefix followed by
	/// "UNC".
	/// </summary>
	Transform getNodeByStartName(string nodeName)
	{
		Transform[] trans = this.gameObject.GetComponentsInChildren<Transform>();
		foreach (Transform item in trans) {
			if (item.name.StartsWith ("node")) {
				if (item.name.Split (splitter_char) [0] == nodeName || item.name.Split (splitter_char) [0] == nodeName + "UNC") {
					return item;
				}
			}
		}
		return null;
	}
}
