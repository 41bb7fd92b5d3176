/*
 * Draws a truncated cone's two rings of edges, walking the nodeA chain and drawing the matching
 * nodeB segment alongside each nodeA segment.
 */
using UnityEngine;
using System;

public class ConeTruncateLinedrawer : LineDrawer {
	public override void drawEdges() {
		Transform currentNode = getNodeByStartName("nodeA1");
		Transform nextNode;
		int i = 1;
		// When nodeA(i+1) is missing, the last nodes are joined back to nodeA1 and nodeB1 to close
		// both rings. With nodeA1..nodeA4 present it draws A1-A2, A2-A3, A3-A4 and then A4-A1,
		// plus the same for B.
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
				drawLine(currentNode, getNodeByStartName("nodeA1"), edgeMat);
				drawLine(getNodeByStartName("nodeB"+i), getNodeByStartName("nodeB1"), edgeMat);
			}
			currentNode = nextNode;
			i++;
		}

	}

	public override void drawInfoLines() {
		drawLine (transform.parent.FindChildByName("rad1"),transform.parent.FindChildByName("rad2"),radiusMat, true);
		drawLine (transform.parent.FindChildByName("alt1"),transform.parent.FindChildByName("alt2"),heigthMat, true);
	}

	/// <summary>
	/// Same lookup as in the cone drawer: names must start with "node", and a "UNC" suffix on the
	/// prefix also matches.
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
