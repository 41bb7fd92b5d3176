/*
 * Draws edges by chaining numbered nodeA children in order and adding four fixed cross lines; the
 * info line joins the parent's a2 and a3 children with sideMat.
 */
using UnityEngine;

public class TetrahedronLineDrawer : LineDrawer 
{
    #region Constructor
    #endregion 


    #region Public method

    public TetrahedronLineDrawer()
    {
    }

    public override void drawEdges()
    {
        // Call the parent method
        base.drawEdges();

        Transform startTransform = getNodeByStartName("nodeA1");
        Transform endTransform = null;
        int i = 1;

        // The chain stops at the first missing number and is not closed back to nodeA1.
        while (startTransform)
        {

            endTransform = getNodeByStartName("nodeA" + (i + 1));

            if (endTransform)
            {
                drawLine(startTransform, endTransform, edgeMat, false);
            }

            startTransform = endTransform;
            i++;
        }

        // These fixed pairs name nodes up to nodeA6 and supply the links between non-consecutive
        // numbers, which the loop never draws.
        drawLine(getNodeByStartName("nodeA1"), getNodeByStartName("nodeA6"), edgeMat, false);
        drawLine(getNodeByStartName("nodeA1"), getNodeByStartName("nodeA3"), edgeMat, false);
        drawLine(getNodeByStartName("nodeA1"), getNodeByStartName("nodeA5"), edgeMat, false);
        drawLine(getNodeByStartName("nodeA3"), getNodeByStartName("nodeA5"), edgeMat, false);
    }

    public override void drawInfoLines()
    {
        Transform a = transform.parent.FindChildByName("a2");
        Transform b = transform.parent.FindChildByName("a3");
        drawLine(a, b, sideMat, true);
    }
    #endregion


}
