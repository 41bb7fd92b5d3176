/*
 * Draws edges from named child nodes: a ring of numbered nodeB children, a line from each of them
 * to nodeA1, and one extra line chosen by a shape word in the GameObject's name. Nodes are found
 * by getNodeByStartName, which compares the part of a child's name before splitter_char. The info
 * lines join the parent's lad1/lad2 children with sideMat and alt1/alt2 with heigthMat.
 */
using UnityEngine;

public class PyramidLineDrawer : LineDrawer
{
    #region Constructor

    public PyramidLineDrawer()
    {
    }

    #endregion 

    #region Public methods

    public override void drawEdges()
    {
        base.drawEdges();

        Transform startTransform = getNodeByStartName("nodeB1");
        Transform endTransform = null;
        int i = 1;

        // Example with nodeB1 to nodeB4: passes 1 to 3 draw B1-B2, B2-B3 and B3-B4 plus their
        // lines to nodeA1; pass 4 finds no nodeB5 and draws B4 to nodeA1; the loop then ends with
        // i at 5.
        while (startTransform)
        {

            endTransform = getNodeByStartName("nodeB" + (i + 1));

            if (endTransform)
            {
                drawLine(startTransform, endTransform, edgeMat, false);

                // A start node whose name contains UNC keeps its ring edges but gets no line to
                // nodeA1; the last node, handled in the else branch, gets that line regardless.
                if (!startTransform.name.Contains("UNC")) 
                {
                    drawLine(getNodeByStartName("nodeB" + i), getNodeByStartName("nodeA1"), edgeMat, false);
                }
            }
            else
            {
                drawLine(startTransform, getNodeByStartName("nodeA1"), edgeMat, false);
            }

            startTransform = endTransform;
            i++;
        }

        // After the loop i-1 is the last index found, so when the MonoGeometry is not animated
        // this closes the ring from that node back to nodeB1.
        if (!gameObject.GetComponent<MonoGeometry>().isAnimated)
        {
            drawLine(getNodeByStartName("nodeB1"), getNodeByStartName("nodeB" + (i - 1)), edgeMat, false);
        }

        // Only the first shape word that matches adds its extra line.
        if (gameObject.name.Contains("pyramid"))
        {
            if (gameObject.name.Contains("heptagon"))
            {
                drawLine(transform.FindChildStartingWith("nodeB4-"), transform.FindChildStartingWith("nodeB10-"), edgeMat, false);
            }
            else if (gameObject.name.Contains("triangle"))
            {
                drawLine(transform.FindChildStartingWith("nodeB2-"), transform.FindChildStartingWith("nodeB4-"), edgeMat, false);
            }
            else if (gameObject.name.Contains("square"))
            {
                drawLine(transform.FindChildStartingWith("nodeB3-"), transform.FindChildStartingWith("nodeB6-"), edgeMat, false);
            }
            else if (gameObject.name.Contains("pentagon"))
            {
                drawLine(transform.FindChildStartingWith("nodeB7-"), transform.FindChildStartingWith("nodeB3-"), edgeMat, false);
            }
            else if (gameObject.name.Contains("hexagon"))
            {
                drawLine(transform.FindChildStartingWith("nodeB9-"), transform.FindChildStartingWith("nodeB4-"), edgeMat, false);
            }
            else if (gameObject.name.Contains("rectangle")) 
			{
				drawLine(transform.FindChildStartingWith("nodeB3-"), transform.FindChildStartingWith("nodeB6-"), edgeMat, false);
			}
        }
    }

    public override void drawInfoLines()
    {
        drawLine(transform.parent.FindChildStartingWith("lad1"), transform.parent.FindChildStartingWith("lad2"), sideMat, true);
        drawLine(transform.parent.FindChildStartingWith("alt1"), transform.parent.FindChildStartingWith("alt2"), heigthMat, true);
    }

    #endregion
    #region Private methods
    /// <summary>
    /// Returns the first node in GetComponentsInChildren order whose name starts with node and
    /// whose text before the first splitter_char equals nodeName or nodeName plus UNC, or null when
    /// none does.
    /// </summary>
    private Transform getNodeByStartName(string nodeName)
    {
        Transform[] nodes = gameObject.GetComponentsInChildren<Transform>();

        foreach (Transform node in nodes) 
		{
			if(node.name.StartsWith("node"))
			{
				if (node.name.Split(splitter_char)[0] == nodeName || node.name.Split(splitter_char)[0] == nodeName + "UNC")
				{
					return node;
				}
			}
        }
        return null;
    }
    #endregion

}
