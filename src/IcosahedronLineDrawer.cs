/*
 * Draws an icosahedron's edges as a chain through consecutive nodeA indices, then twenty fixed
 * segments between chosen nodeA nodes. It also adds one info line between b4 and b5, found under
 * the parent.
 */
using UnityEngine;

public class IcosahedronLineDrawer : LineDrawer {

	public override void drawEdges() {
		// Clears earlier edges so repeated calls do not stack lines.
		base.drawEdges();
		Transform currentNode = getNodeByStartName("nodeA1");
		Transform nextNode;
		int i = 1;
		// Each iteration runs one lookup that scans all child transforms, so the chain costs one
		// full scan per node.
		while(currentNode)
		{
			nextNode = getNodeByStartName("nodeA" + (i+1));
			if(nextNode)
				drawLine(currentNode, nextNode, edgeMat);
			currentNode = nextNode;
			i++;
		}

		// cross
		drawLine(getNodeByStartName("nodeA1"),getNodeByStartName("nodeA3"),edgeMat);
		// drawLine skips each fixed segment whose node is missing, so a renamed node drops its
		// lines without any error.
		drawLine(getNodeByStartName("nodeA1"),getNodeByStartName("nodeA22"),edgeMat);
		drawLine(getNodeByStartName("nodeA1"),getNodeByStartName("nodeA12"),edgeMat);
		drawLine(getNodeByStartName("nodeA1"),getNodeByStartName("nodeA14"),edgeMat);
		drawLine(getNodeByStartName("nodeA1"),getNodeByStartName("nodeA21"),edgeMat);

		// Endpoints are matched exactly on the text before the first '-', through the base lookup.
		drawLine(getNodeByStartName("nodeA3"),getNodeByStartName("nodeA12"),edgeMat);
		drawLine(getNodeByStartName("nodeA3"),getNodeByStartName("nodeA10"),edgeMat);
		drawLine(getNodeByStartName("nodeA3"),getNodeByStartName("nodeA5"),edgeMat);

		drawLine(getNodeByStartName("nodeA5"),getNodeByStartName("nodeA7"),edgeMat);
		drawLine(getNodeByStartName("nodeA5"),getNodeByStartName("nodeA8"),edgeMat);
		drawLine(getNodeByStartName("nodeA5"),getNodeByStartName("nodeA10"),edgeMat);

		drawLine(getNodeByStartName("nodeA8"),getNodeByStartName("nodeA10"),edgeMat);

		drawLine(getNodeByStartName("nodeA10"),getNodeByStartName("nodeA12"),edgeMat);

		drawLine(getNodeByStartName("nodeA12"),getNodeByStartName("nodeA14"),edgeMat);

		drawLine(getNodeByStartName("nodeA14"),getNodeByStartName("nodeA21"),edgeMat);
		drawLine(getNodeByStartName("nodeA14"),getNodeByStartName("nodeA16"),edgeMat);

		drawLine(getNodeByStartName("nodeA16"),getNodeByStartName("nodeA21"),edgeMat);
		drawLine(getNodeByStartName("nodeA16"),getNodeByStartName("nodeA18"),edgeMat);
		drawLine(getNodeByStartName("nodeA16"),getNodeByStartName("nodeA19"),edgeMat);

		drawLine(getNodeByStartName("nodeA19"),getNodeByStartName("nodeA21"),edgeMat);
	}

	public override void drawInfoLines() {
		// Kept in the info list, so hideInfoLines and showInfoLines toggle it without destroying
		// it.
		Transform nodeA = transform.parent.FindChildByName("b4");
		Transform nodeB = transform.parent.FindChildByName("b5");
		drawLine (nodeA, nodeB, sideMat, true);
	}
}
