/*
 * Matrix exercise viewer panel, anchored with a left offset of 65 from the UI root and hidden on
 * Awake. On Start every scroll view beneath it is set to vertical scrolling with content pinned
 * top-left. show also reports the screen to analytics, and refresh writes the localized header in
 * upper case.
 */
using UnityEngine;

public class MatrixVisorGUI : Gui
{
    private const string _languageSheetExercise = "ExerciseMatrix"; //languages sheet name
    private const string _languageSheetGeneral = "ExerciseGeneral"; //languages sheet name

    private UILabel _headerLabel;

    protected override void Awake()
    {
        base.Awake();
        GetComponent<UIPanel>().SetAnchor(NGUITools.GetRoot(gameObject), 65, 0, 0, 0);
        _headerLabel = getComponentInChildren<UILabel>("HeaderLabel");
        hide();
    }

    void Start()
    {
        foreach (UIScrollView scroller in GetComponentsInChildren<UIScrollView>())
        {
            scroller.contentPivot = UIWidget.Pivot.TopLeft;
            scroller.movement = UIScrollView.Movement.Vertical;
            // Resetting after the pivot and movement change moves each view's content to the new
            // top-left starting position.
            scroller.ResetPosition();
        }
    }

    public override void show()
    {
        base.show();
        Analytics.GetInstance().SendScreen("Matrix Visor");
    }

    public override void refresh()
    {
        _headerLabel.text = Language.Get("exercise_matrix_name", _languageSheetExercise).ToUpper();
    }
}
