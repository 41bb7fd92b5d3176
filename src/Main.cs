/*
 * Awake starts analytics and, on a platform without AR, destroys the AR scene objects found by
 * name. Start then initialises the main activity.
 */
using UnityEngine;

public class Main : MonoBehaviour
{
	void Start () {
        MainActivity.instance.init();
    }

    void Awake()
    {
        Analytics.GetInstance().Begin();
        if (!Platform.AR())
        {
            Destroy(GameObject.Find("marker2"));
            Destroy(GameObject.Find("UDT"));
            Destroy(GameObject.Find("ARCamera"));
            Destroy(GameObject.Find("BackgroundCamera(Clone)"));
        }
    }

    /// <summary>
    /// Goes back through the loader when a CanvasLoader object exists; otherwise it returns to the
    /// cover.
    /// </summary>
    private void quitApp()
    {
        if (GameObject.Find("CanvasLoader") != null)
        {
            LoadMainScene.instance.GoToBackOrExit();
        }
        else
        {
            GeometryMainMenuActivity.instance.BackToCover();
        }
    }
}
