/*
 * Draws a hexahedron's edges from consecutive nodeA indices plus six fixed extra segments, and one
 * info line between a1 and a2.
 */
using UnityEngine;

public class HexahedronLineDrawer : LineDrawer {

	public override void drawEdges() {
		// Destroys the edges from any earlier draw first.
		base.drawEdges();
		Transform currentNode = getNodeByStartName("nodeA1");
		Transform nextNode;
		int i = 1;
		// Stops at the first missing nodeA index; each pair found before that is joined.
		while(currentNode)
		{
			nextNode = getNodeByStartName("nodeA" + (i+1));
			if(nextNode)
				drawLine(currentNode, nextNode, edgeMat);
			currentNode = nextNode;
			i++;
		}

		// Cross
		drawLine(getNodeByStartName("nodeA1"),getNodeByStartName("nodeA14"),edgeMat);
		drawLine(getNodeByStartName("nodeA1"),getNodeByStartName("nodeA12"),edgeMat);
		drawLine(getNodeByStartName("nodeA1"),getNodeByStartName("nodeA4"),edgeMat);
		drawLine(getNodeByStartName("nodeA9"),getNodeByStartName("nodeA12"),edgeMat);
		drawLine(getNodeByStartName("nodeA9"),getNodeByStartName("nodeA4"),edgeMat);
		drawLine(getNodeByStartName("nodeA8"),getNodeByStartName("nodeA5"),edgeMat);
	}

	public override void drawInfoLines() {
		// Info endpoints come from the parent, outside the hierarchy searched by the edge lookups.
		Transform nodeA = transform.parent.FindChildByName("a1");
		Transform nodeB = transform.parent.FindChildByName("a2");
		drawLine (nodeA, nodeB, sideMat, true);
	}
}
