/*
 * Stores two tutorial-finished flags in PlayerPrefs as the integers 1 and 0. On the first run for
 * the geometry project it also resets both flags and sets the project name before marking that
 * setup as done.
 */
using UnityEngine;

public class GeometryPlayerPrefs
{
    public static bool tutorialVisorFinished
    {
        get
        {
            // A key that was never written reads as 0, so an unset flag counts as not finished.
            return PlayerPrefs.GetInt("tutorialVisorFinished") == 1 ? true : false;
        }
        set
        {
            PlayerPrefs.SetInt("tutorialVisorFinished", value == true ? 1 : 0);
        }
    }
    public static bool tutorialMatrixFinished
    {
        get
        {
            return PlayerPrefs.GetInt("tutorialMatrixFinished") == 1 ? true : false;
        }
        set
        {
            PlayerPrefs.SetInt("tutorialMatrixFinished", value == true ? 1 : 0);
        }
    }

    public static void checkFirstInit()
    {
        if (PlayerPrefs.GetInt("firstInitGeometry") != 1)
        {
            //Se inicializa por primera vez... => F el tutorial
            GeometryPlayerPrefs.tutorialVisorFinished = false;
            GeometryPlayerPrefs.tutorialMatrixFinished = false;
            AppPlayerPrefs.projectName = AppPlayerPrefs.FenvidexProjects.Geometry;
            // The marker is written last. After that, every call sees 1 and skips the reset.
            PlayerPrefs.SetInt("firstInitGeometry", 1);
        }
    }
}
