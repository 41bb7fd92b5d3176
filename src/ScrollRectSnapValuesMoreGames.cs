/*
 * Snaps a scroll view to evenly spaced page positions. Drag events from ScrollRectSnapMoreGames
 * cancel any snap, and on release they start a countdown of snapWaitingTime. When the countdown
 * runs out, Update picks the nearest page point on each enabled axis and eases the normalized
 * position toward it each frame until the two are approximately equal. Because inertiaLeftTime
 * starts at 0, the first frames also count down and snap once to the nearest page.
 */
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

[AddComponentMenu("UI/ScrollRect_Snap_V_H", 30), RequireComponent(typeof(ScrollRect))]
public class ScrollRectSnapValuesMoreGames : MonoBehaviour
{

    /// <summary>
    /// Normalized page positions, spread from 0 to 1.
    /// </summary>
    private float[] points;
    private float stepSize;
    private ScrollRectSnapMoreGames scroll;

    private bool LerpH;
    private float targetH;
    private bool LerpV;
    private float targetV;

    private float inertiaLeftTime;
    [Tooltip("how many screens or pages are there within the content (steps)")]
    public int screens = 1;
    public float snapWaitingTime = 0.2f;
    public float snapSpeed = 0.1f;
    [Tooltip("Snap horizontally")]
    public bool snapInH = true;
    [Tooltip("Snap vertically")]
    public bool snapInV = true;

    private void Start()
    {
        // Needs the ScrollRectSnapMoreGames subclass; with only a plain ScrollRect, scroll stays
        // null.
        scroll = gameObject.GetComponent<ScrollRectSnapMoreGames>();

        if (screens > 0)
        {
            points = new float[screens];
            // With screens = 5, stepSize is 0.25 and points are 0, 0.25, 0.5, 0.75, 1. With
            // screens = 1 the only point is 0.
            stepSize = 1.0f / Mathf.Max(screens - 1, 1);
            for (int i = 0; i < screens; i++)
            {
                points[i] = i * stepSize;
            }
        }
        else
        {
            // With screens at zero or below, 0 is the only snap target.
            points = new float[1];
        }
    }

    private void Update()
    {
        if (inertiaLeftTime < 0)
        {
            if (LerpH == true)
            {
                // Moves 10*snapSpeed*deltaTime of the remaining distance each frame. With
                // snapSpeed 0.1 at 60 frames per second that is about 1.7% per frame, an easing
                // that slows near the target.
                scroll.horizontalNormalizedPosition = Mathf.Lerp(scroll.horizontalNormalizedPosition, targetH, 10 * snapSpeed * Time.deltaTime);
                if (Mathf.Approximately(scroll.horizontalNormalizedPosition, targetH))
                {
                    LerpH = false;
                }
            }
            if (LerpV == true)
            {
                scroll.verticalNormalizedPosition = Mathf.Lerp(scroll.verticalNormalizedPosition, targetV, 10 * snapSpeed * Time.deltaTime);
                if (Mathf.Approximately(scroll.verticalNormalizedPosition, targetV))
                {
                    LerpV = false;
                }
            }

        }
        else
        {
            inertiaLeftTime -= Time.deltaTime;
            // Only the frame that crosses below zero chooses targets; later frames take the lerp
            // branch above.
            if (inertiaLeftTime < 0)
            {
                if (scroll.horizontal == true && snapInH)
                {
                    // FindNearest returns the index of the nearest page point.
                    targetH = points[FindNearest(scroll.horizontalNormalizedPosition, points)];

                    LerpH = true;
                }
                if (scroll.vertical == true && snapInV)
                {
                    targetV = points[FindNearest(scroll.verticalNormalizedPosition, points)];

                    LerpV = true;
                }
            }
        }

    }
    public void DragEnd()
    {
        // Restarts the countdown; while it is positive, Update does no snapping.
        inertiaLeftTime = snapWaitingTime;
    }

    public void OnDrag()
    {
        // Stops any snap in progress so that it does not fight the drag.
        LerpH = false;
        LerpV = false;
    }

    /// <summary>
    /// Returns the index of the closest value; ties keep the lower index, and an empty array gives
    /// 0. With five points and f = 0.6 the distances are 0.6, 0.35, 0.1, 0.15 and 0.4, so index 2
    /// (0.5) is returned.
    /// </summary>
    private int FindNearest(float f, float[] array)
    {
        float distance = Mathf.Infinity;
        int output = 0;
        for (int i = 0; i < array.Length; i++)
        {
            if (Mathf.Abs(array[i] - f) < distance)
            {
                distance = Mathf.Abs(array[i] - f);
                output = i;
            }
        }

        return output;
    }

}
