/*
 * Fills parent with a matrix question: a bold title, then one dashed label per characteristic key,
 * each anchored 20 below the one before, then restyles and moves the existing check button. Each
 * build first reloads prefabs for the current text alignment. It then destroys every child of
 * parent except the one named CheckButton. Each characteristic key's display text is looked up in
 * GeometryData.characteristics.
 */
using UnityEngine;
using System.Collections.Generic;

public class MatrixQuestionBoxScript : MonoBehaviour {

    public GameObject parent;
    GameObject checkButton;

    GameObject topLabels;


    GameObject questionBoxLabelPrefab;
    GameObject questionBoxLabelBoldPrefab;

    string languageSheet = "ExerciseMatrix";
    string languageSheetGeneral = "ExerciseGeneral";

    string questionBoxLabelName = "QuestionBoxLabel";
    string questionBoxLabelBoldName = "QuestionBoxLabelBold";

    string arabTermination = "_AR";



    void Awake() {

        loadPrefabs();
        // Found once and reused; its CheckButton name keeps it alive through each clean pass.
        checkButton = transform.FindChildByName("CheckButton").gameObject;
    }


    /// <summary>
    /// chars holds keys into GeometryData.characteristics; previousLabel walks down the list so
    /// each label hangs under the one before.
    /// </summary>
    public void setQuestionBox(string[] chars = null) {

        //clean box before appending
        cleanQuestionBox("CheckButton");


        //add title label
        GameObject previousLabel;
        previousLabel = addLabelQuestionBoldBox(Language.Get("exercise_matrix_question", languageSheet), parent);

        //add characteristics
        for (int i = 0; i < chars.Length; ++i) {
            string unpunctuated = GeometryData.characteristics[chars[i]].Text;

            previousLabel = addLabelQuestionBox(unpunctuated, previousLabel);
        }



        //add more stuff
        setButtonQuestionBox(checkButton, Language.Get("check", languageSheetGeneral).ToUpper());


        //refresh the UI to make it fit on screen
        parent.GetComponent<UIPanel>().ResetAnchors();
    }

    /// <summary>
    /// Any alignment other than Left appends arabTermination to both resource names; a failed load
    /// is only logged.
    /// </summary>
    void loadPrefabs () {
        if (AppPlayerPrefs.textAlignment == TextAlignment.Left) {
            questionBoxLabelPrefab = Resources.Load(questionBoxLabelName) as GameObject;
            questionBoxLabelBoldPrefab = Resources.Load(questionBoxLabelBoldName) as GameObject;
        }
        else {
            questionBoxLabelPrefab = Resources.Load(questionBoxLabelName + arabTermination) as GameObject;
            questionBoxLabelBoldPrefab = Resources.Load(questionBoxLabelBoldName + arabTermination) as GameObject;
        }

        if (questionBoxLabelPrefab == null || questionBoxLabelBoldPrefab == null) {
            Debug.LogError("Couldn't load a prefab for QuestionPanel in ExerciseMatrix");
        }
    }

    void cleanQuestionBox() {
        //load the prefabs
        loadPrefabs();


        // Children are copied to a list before any is destroyed, so the hierarchy is not changed
        // while it is being enumerated.
        List<GameObject> destroyables = new List<GameObject>();
        foreach (Transform child in parent.transform) {
            destroyables.Add(child.gameObject);
        }
        foreach (GameObject child in destroyables) {
            if (child.name != "CheckButton") {
                Destroy(child);
            }
        }
    }

    /// <summary>
    /// Spares the child whose name equals exception; setQuestionBox passes CheckButton.
    /// </summary>
    void cleanQuestionBox(string exception) {
        //load the prefabs
        loadPrefabs();


        List<GameObject> destroyables = new List<GameObject>();
        foreach (Transform child in parent.transform) {
            destroyables.Add(child.gameObject);
        }
        foreach (GameObject child in destroyables) {
            if (child.name != exception) {
                Destroy(child);
            }
        }
    }

    /// <summary>
    /// The dash goes on the leading side for the alignment: "- text" for Left and "text -" for
    /// Right; any other alignment keeps the prefab's text. Top, left and right anchor to topAnchor:
    /// top 20 below its bottom edge (relative 0.0), with both sides flush with it.
    /// </summary>
    GameObject addLabelQuestionBox(string text, GameObject topAnchor) {
        GameObject newBox = NGUITools.AddChild(parent, questionBoxLabelPrefab);
        newBox.name = "QuestionBox";

        UILabel box = newBox.GetComponent<UILabel>();
        box.CreatePanel();

        if (AppPlayerPrefs.textAlignment == TextAlignment.Left) {
            box.text = "- " + text;
        }
        else if (AppPlayerPrefs.textAlignment == TextAlignment.Right) {
            box.text = text + " -";
        }
        

        float offset = -20.0f;
        box.topAnchor.target = topAnchor.transform;
        box.leftAnchor.target = topAnchor.transform;
        box.rightAnchor.target = topAnchor.transform;

        box.topAnchor.Set(0.0f, offset);
        box.leftAnchor.Set(0.0f, 0.0f);
        box.rightAnchor.Set(1.0f, 0.0f);

        box.ResetAnchors();

        return newBox;
    }


    GameObject addLabelQuestionBoldBox(string text, GameObject topAnchor) {
        GameObject newBox = NGUITools.AddChild(parent, questionBoxLabelBoldPrefab);
        newBox.name = "Title";

        UILabel box = newBox.GetComponent<UILabel>();
        box.CreatePanel();

        box.text = text;


        // Top 30 below parent's top, bottom at -30 + -60 = -90, and 50 in from each side, giving a
        // title 60 units tall.
        float offset = -30.0f;
        float fromSideX = 50.0f;
        float toBottomY = -60.0f;

        box.SetAnchor(topAnchor, 0, 0, 0, 0);
        box.topAnchor.Set(1.0f, offset);
        box.bottomAnchor.Set(1.0f, offset + toBottomY);
        box.leftAnchor.Set(0.0f, fromSideX);
        box.rightAnchor.Set(1.0f, - fromSideX);
        box.ResetAnchors();


        return newBox;
    }



    void setButtonQuestionBox(GameObject newBox, string text) {
        newBox.name = "CheckButton";


        //get Label and change text
        newBox.GetComponentInChildren<UILabel>().text = text;


        UIWidget box = newBox.GetComponent<UIWidget>();
        box.CreatePanel();


        float yOffset = -310.0f;
        float xOffset = -313.0f;
        float toSideXY = 250.0f; //size of the button

        // Centers the button horizontally on parent, 125 each side for a width of 250, then places
        // it at (-313, -310) once the anchors are reset.
        box.leftAnchor.target = parent.transform;
        box.leftAnchor.Set(0.5f, -toSideXY / 2);
        box.rightAnchor.target = parent.transform;
        box.rightAnchor.Set(0.5f, toSideXY / 2);

        box.ResetAnchors();
        box.transform.localPosition = new Vector3(xOffset, yOffset);
    }

}
