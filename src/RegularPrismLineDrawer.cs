/*
 * Draws edges from two rings of numbered child nodes, nodeA and nodeB: consecutive nodes on each
 * ring are joined, each nodeA is joined to the nodeB of the same number, and a shape word in the
 * GameObject's name adds one extra line on each ring. Nodes are looked up with getNodeByStartName.
 * The info lines join the parent's lad1/lad2 children with sideMat and alt1/alt2 with heigthMat.
 */
using UnityEngine;

public class RegularPrismLineDrawer : LineDrawer  
{
    #region Constructor
    
    public RegularPrismLineDrawer()
    {

    }

    #endregion 

    #region Public methods

    public override void drawEdges()
    {
        // Call the parent method
        base.drawEdges();

        Transform startTransform = getNodeByStartName("nodeA1");
        Transform endTransform = null; 
        int i = 1;

        // The loop walks nodeA only and looks up the nodeB of the same numbers. Unity objects test
        // false when null or destroyed, so the loop ends at the first missing nodeA number.
        while (startTransform)
        {
            
            endTransform = getNodeByStartName("nodeA" + (i + 1));
			
			if (endTransform)
            {
                drawLine(startTransform, endTransform, edgeMat, false);
                drawLine(getNodeByStartName("nodeB" + i), getNodeByStartName("nodeB" + (i + 1)), edgeMat, false);

                // A nodeA whose name contains UNC keeps its ring edges but gets no line to its
                // nodeB; the last nodeA, handled in the else branch, always gets that line.
                if (!startTransform.name.Contains("UNC")) 
                {
                    drawLine(getNodeByStartName("nodeA" + i), getNodeByStartName("nodeB" + i), edgeMat, false);
                }
            }
            else
            {
                drawLine(startTransform, getNodeByStartName("nodeB" + i), edgeMat, false);
            }
            
            startTransform = endTransform;
            i++;
        }

        // Example with six nodes per ring: passes 1 to 5 draw the ring segments and side lines,
        // pass 6 draws nodeA6 to nodeB6, and i ends at 7. Here i-1 = 6 closes both rings unless
        // the MonoGeometry is animated.
        if (!gameObject.GetComponent<MonoGeometry>().isAnimated)
        {
            drawLine(getNodeByStartName("nodeA1"), getNodeByStartName("nodeA" + (i-1)), edgeMat, false);
            drawLine(getNodeByStartName("nodeB1"), getNodeByStartName("nodeB" + (i-1)), edgeMat, false);
        }

        if (gameObject.name.Contains("prism"))
        {
            if (gameObject.name.Contains("triangle"))
            {
                drawLine(transform.FindChildStartingWith("nodeA4-"), transform.FindChildStartingWith("nodeA2-"), edgeMat, false);
                drawLine(transform.FindChildStartingWith("nodeB4-"), transform.FindChildStartingWith("nodeB2-"), edgeMat, false);
            }
            else if (gameObject.name.Contains("hexagon"))
            {
                drawLine(transform.FindChildStartingWith("nodeA8-"), transform.FindChildStartingWith("nodeA3-"), edgeMat, false);
                drawLine(transform.FindChildStartingWith("nodeB8-"), transform.FindChildStartingWith("nodeB3-"), edgeMat, false);
            }
            else if (gameObject.name.Contains("heptagon"))
            {
                drawLine(transform.FindChildStartingWith("nodeA10-"), transform.FindChildStartingWith("nodeA4-"), edgeMat, false);
                drawLine(transform.FindChildStartingWith("nodeB10-"), transform.FindChildStartingWith("nodeB4-"), edgeMat, false);
            }
            else if (gameObject.name.Contains("pentagon"))
            {
                drawLine(transform.FindChildStartingWith("nodeA7-"), transform.FindChildStartingWith("nodeA3-"), edgeMat, false);
                drawLine(transform.FindChildStartingWith("nodeB7-"), transform.FindChildStartingWith("nodeB3-"), edgeMat, false);
            }
			else if (gameObject.name.Contains("square"))
            {
                drawLine(transform.FindChildStartingWith("nodeA5-"), transform.FindChildStartingWith("nodeA2-"), edgeMat, false);
                drawLine(transform.FindChildStartingWith("nodeB5-"), transform.FindChildStartingWith("nodeB2-"), edgeMat, false);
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
    /// Returns the first child in GetComponentsInChildren order whose name starts with node and
    /// whose text before the first splitter_char is nodeName or nodeName plus UNC, or null if none
    /// matches.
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
