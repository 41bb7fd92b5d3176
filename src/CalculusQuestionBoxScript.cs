/*
 * Builds a calculus question panel under parent: a bold title, a box of variable values and a
 * formulas box, stacked top to bottom, then restyles and moves the existing check button.
 * setFormulas must be called before setQuestionBox. Each build first clears every child of parent
 * except the one named CheckButton, then creates each new child anchored to the one above it.
 * Prefabs are chosen by the text alignment setting, with arabTermination added to their resource
 * names when alignment is not Left. They are reloaded on every rebuild, so a changed setting takes
 * effect.
 */
using UnityEngine;
using System.Collections.Generic;

public class CalculusQuestionBoxScript : MonoBehaviour {

    public enum VariableCollections {
        HEPT_PENT,
        RHOMBUS,
        REVOLUTION,
        PRISM_PYRAMID,
        REGULAR,

        /// <summary>
        /// Count sentinel, equal to 5, the number of real entries above it.
        /// </summary>
        MAX_VARIABLECOLLECTIONS
    };


    public enum FormulaCollections {
        ONE,
        TWO,
        THREE,
        FOUR,

        /// <summary>
        /// Count sentinel, equal to 4, the number of real entries above it.
        /// </summary>
        MAX_FORMULACOLLECTIONS
    }


    /// <summary>
    /// Container that every generated child is added to and anchored within; its children are
    /// destroyed on each rebuild, except the check button.
    /// </summary>
    public GameObject parent;
    /// <summary>
    /// Looked up once in Awake and reused on each rebuild, which is why the clean step must spare
    /// the child named CheckButton.
    /// </summary>
    GameObject checkButton;

    GameObject questionBoxLabelBoldPrefab;
    GameObject questionBoxVariablesPrefab;

    GameObject calculusFormulasPrefab;
    /// <summary>
    /// Formula set handed unchanged to the CalculusFormulas2 component; it stays null until
    /// setFormulas is called.
    /// </summary>
    string[] formulas;

    string languageSheet = "ExerciseCalculus";
    string languageSheetGeneral = "ExerciseGeneral";

    string questionBoxLabelBoldName = "QuestionBoxLabelBold";
    string questionBoxVariablesName = "VariablesBox";

    string calculusFormulasName = "CalculusFormulas2";

    string arabTermination = "_AR";


    /// <summary>
    /// Holds the most recent variables box; each setQuestionBox call replaces it, so
    /// GetVariablesScript returns null only before the first build.
    /// </summary>
    GameObject variablesBox;
    CalculusVariableBoxScript scriptVariableBox;


    void Awake() {
        setVariables(VariableCollections.HEPT_PENT);
        // Prefabs load here and again in every clean step, since the alignment setting can change
        // between builds.
        loadPrefabs();
        checkButton = transform.FindChildByName("CheckButton").gameObject;
    }


    public CalculusVariableBoxScript GetVariablesScript() {
        if (variablesBox == null) { return null; }
        return variablesBox.GetComponent<CalculusVariableBoxScript>();
    }


    public void setVariables(VariableCollections vari) {
    }


    public void setFormulas(string[] formulas) {
        this.formulas = formulas;
    }


    /// <summary>
    /// v goes straight to CalculusVariableBoxScript.SetVariables, which shows one label per entry,
    /// up to three.
    /// </summary>
    public void setQuestionBox(Dictionary<string, double> v = null) {
        //clean box before appending
        cleanQuestionBox("CheckButton");


        //add title label
        GameObject title;
        title = addLabelQuestionBoldBox(Language.Get("exercise_calculus_question", languageSheet), parent);



        // Anchored to the title; the formulas box is then anchored to this box, so the order of
        // creation sets the vertical stacking.
        variablesBox = setVariablesBox(title, v);
        //add formulas
        addCalculusFormulas("CalculusFormulas", variablesBox, formulas);


        //add more stuff
        setButtonQuestionBox(checkButton, Language.Get("check", languageSheetGeneral).ToUpper());


        //refresh the UI to make it fit on screen
        parent.GetComponent<UIPanel>().ResetAnchors();
    }


    /// <summary>
    /// Left alignment loads the plain resource names; any other alignment appends arabTermination,
    /// so QuestionBoxLabelBold becomes QuestionBoxLabelBold_AR. A failed load is only logged.
    /// </summary>
    void loadPrefabs() {
        if (AppPlayerPrefs.textAlignment == TextAlignment.Left) {
            calculusFormulasPrefab = Resources.Load(calculusFormulasName) as GameObject;
            questionBoxVariablesPrefab = Resources.Load(questionBoxVariablesName) as GameObject;
            questionBoxLabelBoldPrefab = Resources.Load(questionBoxLabelBoldName) as GameObject;
        }
        else {
            calculusFormulasPrefab = Resources.Load(calculusFormulasName + arabTermination) as GameObject;
            questionBoxVariablesPrefab = Resources.Load(questionBoxVariablesName + arabTermination) as GameObject;
            questionBoxLabelBoldPrefab = Resources.Load(questionBoxLabelBoldName + arabTermination) as GameObject;
        }

        if (calculusFormulasPrefab == null || questionBoxLabelBoldPrefab == null || questionBoxVariablesPrefab == null) {
            Debug.LogError("Couldn't load a prefab for QuestionPanel in ExerciseCalculus");
        }

    }

    void cleanQuestionBox() {
        //load the prefabs
        loadPrefabs();


        // Children are gathered into a list first so the hierarchy is not changed while it is
        // being enumerated; the one named CheckButton survives.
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
    /// Works like the parameterless overload but spares whichever child has the given name;
    /// setQuestionBox passes CheckButton.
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
    
    
    GameObject addLabelQuestionBoldBox(string text, GameObject topAnchor) {
        GameObject newBox = NGUITools.AddChild(parent, questionBoxLabelBoldPrefab);
        newBox.name = "Title";

        UILabel box = newBox.GetComponent<UILabel>();
        box.CreatePanel();

        box.text = text;


        // Anchors are relative to topAnchor: top edge 30 below its top (relative 1.0), bottom edge
        // at -30 + -100 = -130, and 50 in from each side, giving a label 100 units tall.
        float offset = -30.0f;
        float fromSideX = 50.0f;
        float toBottomY = -100.0f;

        box.SetAnchor(topAnchor, 0, 0, 0, 0);
        box.topAnchor.Set(1.0f, offset);
        box.bottomAnchor.Set(1.0f, offset + toBottomY);
        box.leftAnchor.Set(0.0f, fromSideX);
        box.rightAnchor.Set(1.0f, -fromSideX);
        box.ResetAnchors();


        return newBox;
    }




    /// <summary>
    /// The variable labels are filled before the panel is anchored. Its top sits 20 below the
    /// bottom of topAnchor (relative 0.0) and its bottom at -20 + -120 = -140, so the box is 120
    /// tall. Only top and bottom are set here; left and right keep the zero offsets from SetAnchor.
    /// </summary>
    GameObject setVariablesBox(GameObject topAnchor, Dictionary<string, double> v) {
        GameObject newBox = NGUITools.AddChild(parent, questionBoxVariablesPrefab);
        newBox.name = "VariablesBox";

        scriptVariableBox = newBox.GetComponent<CalculusVariableBoxScript>();
        scriptVariableBox.SetVariables(v);


        float offset = -20.0f;
        float toBottomY = -120.0f;

        UIPanel box = newBox.GetComponent<UIPanel>();
        box.SetAnchor(topAnchor, 0, 0, 0, 0);
        box.topAnchor.Set(0.0f, offset);
        box.bottomAnchor.Set(0.0f, offset + toBottomY);
        box.ResetAnchors();
        box.UpdateAnchors();

        return newBox;
    }




    /// <summary>
    /// which is handed to CalculusFormulas2.SetFormulaSet. The box starts 20 below topAnchor's
    /// bottom and ends at -20 + -240 = -260, so it is 240 tall; SetAnchor's third offset, 20, moves
    /// the right edge.
    /// </summary>
    GameObject addCalculusFormulas(string name, GameObject topAnchor, string[] which) {
        GameObject newBox = NGUITools.AddChild(parent, calculusFormulasPrefab);
        newBox.name = name;


        newBox.GetComponent<CalculusFormulas2>().SetFormulaSet(which);

        
        float offset = -20.0f;
        float fromTopX = 20.0f;
        float toBottomY = -240.0f;

        UIWidget box = newBox.GetComponent<UIWidget>();
        box.CreatePanel();
        box.SetAnchor(topAnchor, 0, 0, (0 + (int)fromTopX), 0);
        box.topAnchor.Set(0.0f, offset);
        box.bottomAnchor.Set(0.0f, (offset + toBottomY));
        box.ResetAnchors();
        box.UpdateAnchors();

        return newBox;
    }






    /// <summary>
    /// The existing button object is reused and renamed CheckButton so the next clean pass still
    /// spares it.
    /// </summary>
    void setButtonQuestionBox(GameObject newBox, string text) {
        newBox.name = "CheckButton";


        //get Label and change text
        newBox.GetComponentInChildren<UILabel>().text = text;


        float yOffset = -310.0f;
        float xOffset = -313.0f;
        float toSideXY = 250.0f; //size of the button




        UIWidget box = newBox.GetComponent<UIWidget>();

        box.CreatePanel();

        // Horizontal anchors center the button on parent, at -250/2 and +250/2, which is 125
        // either side of the middle for a width of 250.
        box.leftAnchor.target = parent.transform;
        box.leftAnchor.Set(0.5f, -toSideXY / 2);
        box.rightAnchor.target = parent.transform;
        box.rightAnchor.Set(0.5f, toSideXY / 2);

        box.ResetAnchors();
        box.UpdateAnchors();
        // Position is set after the anchors are refreshed, placing the button at (-313, -310) in
        // the parent's local space.
        box.transform.localPosition = new Vector3(xOffset, yOffset);
    }

}
