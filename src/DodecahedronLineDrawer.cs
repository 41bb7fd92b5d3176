/*
 * Draws a dodecahedron's edges as a chain over consecutive nodeA indices plus a fixed list of
 * extra segments, and adds one info line with the side material.
 */
using UnityEngine;

public class DodecahedronLineDrawer : LineDrawer {

	public override void drawEdges() {
		// Clears the lines from any earlier call before drawing new ones.
		base.drawEdges();
		// Uses the base lookup, which needs an exact match on the name before the first '-'.
		Transform currentNode = getNodeByStartName("nodeA1");
		Transform nextNode;
		int i = 1;
		// Joins nodeA1-nodeA2, nodeA2-nodeA3, ... and stops at the first missing index.
		while(currentNode)
		{
			nextNode = getNodeByStartName("nodeA" + (i+1));
			if(nextNode)
				drawLine(currentNode, nextNode, edgeMat);
			currentNode = nextNode;
			i++;
		}

		// crosses
		drawLine(getNodeByStartName("nodeA1"),getNodeByStartName("nodeA38"),edgeMat);
		drawLine(getNodeByStartName("nodeA1"),getNodeByStartName("nodeA20"),edgeMat);
		drawLine(getNodeByStartName("nodeA2"),getNodeByStartName("nodeA18"),edgeMat);
		drawLine(getNodeByStartName("nodeA2"),getNodeByStartName("nodeA6"),edgeMat);
		drawLine(getNodeByStartName("nodeA6"),getNodeByStartName("nodeA10"),edgeMat);
		drawLine(getNodeByStartName("nodeA14"),getNodeByStartName("nodeA18"),edgeMat);
		drawLine(getNodeByStartName("nodeA14"),getNodeByStartName("nodeA10"),edgeMat);

		drawLine(getNodeByStartName("nodeA21"),getNodeByStartName("nodeA37"),edgeMat);
		drawLine(getNodeByStartName("nodeA21"),getNodeByStartName("nodeA25"),edgeMat);
		drawLine(getNodeByStartName("nodeA29"),getNodeByStartName("nodeA25"),edgeMat);
		drawLine(getNodeByStartName("nodeA29"),getNodeByStartName("nodeA33"),edgeMat);
		drawLine(getNodeByStartName("nodeA33"),getNodeByStartName("nodeA37"),edgeMat);

	}

	public override void drawInfoLines() {
		// Looked up under the parent, not this object. The line goes to the info list, so
		// hideInfoLines and showInfoLines can toggle it.
		Transform nodeA = transform.parent.FindChildByName("a10");
		Transform nodeB = transform.parent.FindChildByName("b9");
		drawLine (nodeA, nodeB, sideMat, true);
	}
}
