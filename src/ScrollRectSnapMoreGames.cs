/*
 * A ScrollRect that, after its normal drag handling, tells the ScrollRectSnapValuesMoreGames on
 * the same object when a drag moves and when it ends, so snapping can stop and restart. Without
 * that component these calls throw.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;

public class ScrollRectSnapMoreGames : ScrollRect
{
    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);
        transform.GetComponent<ScrollRectSnapValuesMoreGames>().OnDrag();
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);
        transform.GetComponent<ScrollRectSnapValuesMoreGames>().DragEnd();
    }
}
