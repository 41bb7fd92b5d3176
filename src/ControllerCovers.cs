/*
 * Keeps a horizontal strip of covers looping by jumping each cover 11100 units across once its
 * position, offset by this container's x, leaves the range from -3000 to 3000.
 */
using UnityEngine;

public class ControllerCovers : MonoBehaviour {

    public System.Collections.Generic.List<RectTransform> covers = new System.Collections.Generic.List<RectTransform>();

    void Update()
    {
        for (int i = 0; i < covers.Count; i++)
        {
            // Example: with the container at x -500 and a cover at 3600, the sum 3100 exceeds
            // 3000, so the cover moves to -7500. There is one jump per frame at most.
            if (covers[i].transform.localPosition.x + transform.localPosition.x > 3000)
            {
                covers[i].transform.localPosition = new Vector3(covers[i].transform.localPosition.x - 11100, covers[i].transform.localPosition.y, covers[i].transform.localPosition.z);
            }
            else if (covers[i].transform.localPosition.x + transform.localPosition.x < -3000)
            {
                covers[i].transform.localPosition = new Vector3(covers[i].transform.localPosition.x + 11100, covers[i].transform.localPosition.y, covers[i].transform.localPosition.z);
            }
        }
    }
}
