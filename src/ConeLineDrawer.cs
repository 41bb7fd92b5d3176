/*
 * Draws a cone's outline as line segments between named child node transforms. It also adds or
 * removes two extra lines from nodeB1 and nodeB63 to nodeA1 as a fold animation starts and
 * finishes. drawEdges walks the nodeB chain. Start hooks two handlers onto the MonoGeometry
 * events, and those handlers keep the extra lines in four fields so that a later finish while
 * folded can destroy them. Every line is made by the base drawLine, so the lines also land in its
 * edge list.
 */
using UnityEngine;
using System;

public class ConeLinedrawer : LineDrawer {

	private GameObject line1;
	private GameObject line2;
	private GameObject line3;
	private GameObject line4;

	// Use this for initialization
	void Start () {
		// GetComponent returns null when this object has no MonoGeometry, and these subscriptions
		// then throw.
		gameObject.transform.GetComponent<MonoGeometry>().OnAnimationFinishTrigger += onAnimationFinish;
		gameObject.transform.GetComponent<MonoGeometry>().OnAnimationBeginTrigger += onAnimationBegin;	
	}

	public override void drawEdges() {
		if(gameObject.name.Contains("oblique")){
			drawLine(getNodeByStartName("nodeB1"),getNodeByStartName("nodeB32"),edgeMat);
		}
		Transform currentNode = getNodeByStartName("nodeB1");
		Transform nextNode;
		int i = 1;
		// Drawn on every call, apart from the chain below; drawLine skips it if either node is
		// absent.
		drawLine(getNodeByStartName("nodeB48"),getNodeByStartName("nodeB17"),edgeMat);
		// Walks nodeB1, nodeB2, ... joining each node to the next, and stops at the first missing
		// index. A gap therefore ends the chain, and no closing segment back to nodeB1 is drawn.
		// Each lookup scans every child transform.
		while(currentNode)
		{
			nextNode = getNodeByStartName("nodeB" + (i+1));
			if(nextNode)
			{
				drawLine(currentNode, nextNode, edgeMat);
			
			}
			currentNode = nextNode;
			i++;
		}
			

	}

	void onAnimationFinish(){
		// Finishing unfolded adds line1 and line2; finishing folded destroys those and the pair
		// made by onAnimationBegin.
		if(!gameObject.transform.GetComponent<MonoGeometry>().isFolded()){
			line1=drawLine (getNodeByStartName ("nodeB63"),getNodeByStartName ("nodeA1"),edgeMat);
			line2=drawLine (getNodeByStartName ("nodeB1"),getNodeByStartName ("nodeA1"),edgeMat);
		}else{
			Destroy (line1);
			Destroy (line2);
			Destroy (line3);
			Destroy (line4);

		}
		}


	void onAnimationBegin(){
		if(gameObject.transform.GetComponent<MonoGeometry>().isFolded()){
			line3=drawLine (getNodeByStartName ("nodeB63"),getNodeByStartName ("nodeA1"),edgeMat);
			line4=drawLine (getNodeByStartName ("nodeB1"),getNodeByStartName ("nodeA1"),edgeMat);
		}
	}

	public override void drawInfoLines() {
		drawLine (transform.parent.FindChildByName("rad1"),transform.parent.FindChildByName("rad2"),radiusMat, true);
		drawLine (transform.parent.FindChildByName("alt1"),transform.parent.FindChildByName("alt2"),heigthMat, true);
	}

	/// <summary>
	/// Hides the base lookup: it only considers names starting with "node", and it also accepts the
	/// name plus "UNC" before the first splitter_char, so "nodeB1UNC-x" matches "nodeB1". The first
	/// match in GetComponentsInChildren order wins.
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
