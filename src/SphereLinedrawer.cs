/*
 * Draws no edges, since the empty drawEdges override never calls base.drawEdges; the info lines
 * join the parent's rad1/rad2 children with radiusMat and alt1/alt2 with heigthMat.
 */
using UnityEngine;

public class SphereLinedrawer : LineDrawer 
{
    #region Constructor
    public SphereLinedrawer()
    {
    }
    #endregion

    #region Public methods

    public override void drawEdges()
    {
    }

    public override void drawInfoLines()
    {
        drawLine(transform.parent.FindChildByName("rad1"), transform.parent.FindChildByName("rad2"), radiusMat, true);
        drawLine(transform.parent.FindChildByName("alt1"), transform.parent.FindChildByName("alt2"), heigthMat, true);
    }
    #endregion

}
