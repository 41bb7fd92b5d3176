/*
 * Draws edges by chaining numbered nodeA children in order and then adding a fixed list of cross
 * lines; the info line joins the parent's a4 and a3 children with sideMat.
 */
using UnityEngine;

public class OctahedronLineDrawer : LineDrawer  
{
    #region Constructor
    public OctahedronLineDrawer()
    {
    }
    #endregion

    #region Public methods

    public override void drawEdges()
    {
        base.drawEdges();

        Transform startTransform = getNodeByStartName("nodeA1");
        Transform endTransform = null;
        int i = 1;

        // The node found for i+1 becomes the next start, so the loop stops at the first missing
        // number; the chain covers nodeA1 up to the last consecutive index and is not closed back
        // to nodeA1.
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
        // These pairs are hard-coded and name nodes up to nodeA10, so renumbering the children
        // changes which cross edges appear.
        drawLine(getNodeByStartName("nodeA1"), getNodeByStartName("nodeA10"), edgeMat, false);
        drawLine(getNodeByStartName("nodeA1"), getNodeByStartName("nodeA9"), edgeMat, false);
        drawLine(getNodeByStartName("nodeA1"), getNodeByStartName("nodeA8"), edgeMat, false);
        drawLine(getNodeByStartName("nodeA1"), getNodeByStartName("nodeA3"), edgeMat, false);

        drawLine(getNodeByStartName("nodeA6"), getNodeByStartName("nodeA4"), edgeMat, false);
        drawLine(getNodeByStartName("nodeA6"), getNodeByStartName("nodeA3"), edgeMat, false);
        drawLine(getNodeByStartName("nodeA6"), getNodeByStartName("nodeA8"), edgeMat, false);

        drawLine(getNodeByStartName("nodeA3"), getNodeByStartName("nodeA8"), edgeMat, false);
    }

    public override void drawInfoLines()
    {
        Transform a = transform.parent.FindChildByName("a4");
        Transform b = transform.parent.FindChildByName("a3");
        drawLine(a, b, sideMat, true);
    }
    #endregion

}
