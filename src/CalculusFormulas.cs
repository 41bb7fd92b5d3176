/*
 * Drives a panel of up to four formula rows, each with a name label, a left-hand expression, an
 * input field, a unit label, right/wrong sprites and a correction line. Awake caches each row's
 * widgets into parallel four-slot arrays, so index i in every array refers to the same row. Either
 * SetFormulaSet overload chooses how many rows are visible, fills them from the localisation
 * sheet, hides feedback left by an earlier check and stores the row count in numberOfFormulas.
 * GetValues reads that many inputs as numbers rounded to one decimal. SetCorrectness takes per-row
 * verdicts and expected values, colours each row and reveals corrections for wrong ones.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

public class CalculusFormulas : MonoBehaviour {

    /// <summary>
    /// Layouts chosen by the int overload of SetFormulaSet; the int is cast straight to this enum,
    /// so its numeric values are the public contract. MAX_FORMULACOLLECTIONS evaluates to 4 and is
    /// a count, not a layout; passing it lands in that overload's default branch, which draws the
    /// SPHERE layout.
    /// </summary>
    public enum FormulaCollections
    {
        SPHERE = 0,
        REGULAR_NOVOL = 1,
        REGULAR = 2,
        REST = 3,
        MAX_FORMULACOLLECTIONS
    }

    /// <summary>
    /// Root object of each input row; hiding one hides its input, labels, sprites and correction
    /// together.
    /// </summary>
    private GameObject[] formulaObjects;
    private UILabel[] formulaNameLabels;
    private FormulaLabel[] formulaLeftLabels;
    private FormulaLabel[] formulaRightLabels;
    private UIInput[] formulaInput;
    /// <summary>
    /// Unit label beside the correction line; it stays hidden until SetCorrectness marks that row
    /// wrong.
    /// </summary>
    private FormulaLabel[] formulaRightLabels2;
    private UILabel[] correctionLabel;
    private UILabel[] solLabel;
	private GameObject[] rightSprite;
	private GameObject[] wrongSprite;

    /// <summary>
    /// Localisation sheet used for every Language.Get lookup in this class.
    /// </summary>
    private string sheet = "VariablesFormulas";
    private FormulaCollections formulaCollection;

    /// <summary>
    /// Key suffixes for the int overload: a row's name key is text plus the suffix and its
    /// expression key is formula plus the suffix. For example, "_total" gives "text_total" and
    /// "formula_total". Each array's order fixes the row order and must match the unit pattern
    /// chosen in the matching case.
    /// </summary>
    private string[] textOfFormulasSphere = { "_total", "_volume" };
    private string[] textOfFormulasRegular_novol = { "_face", "_total" };
    private string[] textOfFormulasRegular = { "_face", "_total", "_volume" };
    private string[] textOfFormulasRest = { "_base", "_side", "_total", "_volume" };
    /// <summary>
    /// Prefixes joined to the suffixes above; the string-array overload also uses formula, but
    /// inserts an extra "_" before the key.
    /// </summary>
    private string text = "text";
    private string formula = "formula";

    /// <summary>
    /// Number of rows GetValues reads. It stays 4 until a SetFormulaSet call overwrites it.
    /// </summary>
    private int numberOfFormulas = 4;


    // Use this for initialization
    void Awake()
    {
        // The scene must contain children with exactly these names. Only rows 0 and 1 are switched
        // on here; rows 2 and 3 keep whatever state the scene gave them until a SetFormulaSet call
        // sets them.
        formulaNameLabels = new UILabel[4];
        formulaNameLabels[0] = transform.FindChildByName("FormulaName1").GetComponentInChildren<UILabel>();
        formulaNameLabels[1] = transform.FindChildByName("FormulaName2").GetComponentInChildren<UILabel>();
        formulaNameLabels[2] = transform.FindChildByName("FormulaName3").GetComponentInChildren<UILabel>();
        formulaNameLabels[3] = transform.FindChildByName("FormulaName4").GetComponentInChildren<UILabel>();
        formulaNameLabels[0].gameObject.SetActive(true);
        formulaNameLabels[1].gameObject.SetActive(true);

        // Every lookup below searches under these row objects, so each row must carry its own
        // LeftLabel, RightLabel, Right, Wrong, SolLabel, CorrectionLabel and SolRightLabel
        // children.
        formulaObjects = new GameObject[4];
        formulaObjects[0] = transform.FindChildByName("FormulaInput1").gameObject;
        formulaObjects[1] = transform.FindChildByName("FormulaInput2").gameObject;
        formulaObjects[2] = transform.FindChildByName("FormulaInput3").gameObject;
        formulaObjects[3] = transform.FindChildByName("FormulaInput4").gameObject;
        formulaObjects[0].SetActive(true);
        formulaObjects[1].SetActive(true);

        formulaLeftLabels = new FormulaLabel[4];
        formulaLeftLabels[0] = formulaObjects[0].transform.FindChildByName("LeftLabel").GetComponent<FormulaLabel>();
        formulaLeftLabels[1] = formulaObjects[1].transform.FindChildByName("LeftLabel").GetComponent<FormulaLabel>();
        formulaLeftLabels[2] = formulaObjects[2].transform.FindChildByName("LeftLabel").GetComponent<FormulaLabel>();
        formulaLeftLabels[3] = formulaObjects[3].transform.FindChildByName("LeftLabel").GetComponent<FormulaLabel>();
        // Left and right labels of all four rows get the same colour and font once here;
        // SetFormulaSet only replaces their tokens, never their style.
        formulaLeftLabels[0].SetColor(new Color32(0, 104, 204, 255));
        formulaLeftLabels[1].SetColor(new Color32(0, 104, 204, 255));
        formulaLeftLabels[2].SetColor(new Color32(0, 104, 204, 255));
        formulaLeftLabels[3].SetColor(new Color32(0, 104, 204, 255));
        formulaLeftLabels[0].SetFont(FormulaLabel.FontType.OPENSANS_REGULAR);
        formulaLeftLabels[1].SetFont(FormulaLabel.FontType.OPENSANS_REGULAR);
        formulaLeftLabels[2].SetFont(FormulaLabel.FontType.OPENSANS_REGULAR);
        formulaLeftLabels[3].SetFont(FormulaLabel.FontType.OPENSANS_REGULAR);

        formulaRightLabels = new FormulaLabel[4];
        formulaRightLabels[0] = formulaObjects[0].transform.FindChildByName("RightLabel").GetComponent<FormulaLabel>();
        formulaRightLabels[1] = formulaObjects[1].transform.FindChildByName("RightLabel").GetComponent<FormulaLabel>();
        formulaRightLabels[2] = formulaObjects[2].transform.FindChildByName("RightLabel").GetComponent<FormulaLabel>();
        formulaRightLabels[3] = formulaObjects[3].transform.FindChildByName("RightLabel").GetComponent<FormulaLabel>();
        formulaRightLabels[0].SetColor(new Color32(0, 104, 204, 255));
        formulaRightLabels[1].SetColor(new Color32(0, 104, 204, 255));
        formulaRightLabels[2].SetColor(new Color32(0, 104, 204, 255));
        formulaRightLabels[3].SetColor(new Color32(0, 104, 204, 255));
        formulaRightLabels[0].SetFont(FormulaLabel.FontType.OPENSANS_REGULAR);
        formulaRightLabels[1].SetFont(FormulaLabel.FontType.OPENSANS_REGULAR);
        formulaRightLabels[2].SetFont(FormulaLabel.FontType.OPENSANS_REGULAR);
        formulaRightLabels[3].SetFont(FormulaLabel.FontType.OPENSANS_REGULAR);

        formulaInput = new UIInput[4];
        // Takes the first UIInput found under each row. SetCorrectness later fetches a UILabel and
        // a UIInput from that same GameObject, so both components must sit on one object.
        formulaInput[0] = formulaObjects[0].GetComponentInChildren<UIInput>();
        formulaInput[1] = formulaObjects[1].GetComponentInChildren<UIInput>();
        formulaInput[2] = formulaObjects[2].GetComponentInChildren<UIInput>();
        formulaInput[3] = formulaObjects[3].GetComponentInChildren<UIInput>();
        // EventDelegate binds by the method name string, so this text must keep matching the name
        // of the method declared at the end of the class.
        formulaInput[0].onChange.Add(new EventDelegate(this, "RoundValue"));
        formulaInput[1].onChange.Add(new EventDelegate(this, "RoundValue"));
        formulaInput[2].onChange.Add(new EventDelegate(this, "RoundValue"));
        formulaInput[3].onChange.Add(new EventDelegate(this, "RoundValue"));

		// Feedback sprites, one pair per row; SetFormulaSet hides both, and SetCorrectness shows
		// exactly one of the pair for each checked row.
		rightSprite = new GameObject[4];
		rightSprite[0] = formulaObjects[0].transform.FindChildByName("Right").gameObject;
		rightSprite[1] = formulaObjects[1].transform.FindChildByName("Right").gameObject;
		rightSprite[2] = formulaObjects[2].transform.FindChildByName("Right").gameObject;
		rightSprite[3] = formulaObjects[3].transform.FindChildByName("Right").gameObject;
		wrongSprite = new GameObject[4];
		wrongSprite[0] = formulaObjects[0].transform.FindChildByName("Wrong").gameObject;
		wrongSprite[1] = formulaObjects[1].transform.FindChildByName("Wrong").gameObject;
		wrongSprite[2] = formulaObjects[2].transform.FindChildByName("Wrong").gameObject;
		wrongSprite[3] = formulaObjects[3].transform.FindChildByName("Wrong").gameObject;

        solLabel = new UILabel[4];
        solLabel[0] = formulaObjects[0].transform.FindChildByName("SolLabel").GetComponent<UILabel>();
        solLabel[1] = formulaObjects[1].transform.FindChildByName("SolLabel").GetComponent<UILabel>();
        solLabel[2] = formulaObjects[2].transform.FindChildByName("SolLabel").GetComponent<UILabel>();
        solLabel[3] = formulaObjects[3].transform.FindChildByName("SolLabel").GetComponent<UILabel>();

        correctionLabel = new UILabel[4];
        correctionLabel[0] = formulaObjects[0].transform.FindChildByName("CorrectionLabel").GetComponent<UILabel>();
        correctionLabel[1] = formulaObjects[1].transform.FindChildByName("CorrectionLabel").GetComponent<UILabel>();
        correctionLabel[2] = formulaObjects[2].transform.FindChildByName("CorrectionLabel").GetComponent<UILabel>();
        correctionLabel[3] = formulaObjects[3].transform.FindChildByName("CorrectionLabel").GetComponent<UILabel>();

        // Same styling as the right-hand labels, so the correction line's unit matches the unit
        // beside the input.
        formulaRightLabels2 = new FormulaLabel[4];
        formulaRightLabels2[0] = formulaObjects[0].transform.FindChildByName("SolRightLabel").GetComponent<FormulaLabel>();
        formulaRightLabels2[1] = formulaObjects[1].transform.FindChildByName("SolRightLabel").GetComponent<FormulaLabel>();
        formulaRightLabels2[2] = formulaObjects[2].transform.FindChildByName("SolRightLabel").GetComponent<FormulaLabel>();
        formulaRightLabels2[3] = formulaObjects[3].transform.FindChildByName("SolRightLabel").GetComponent<FormulaLabel>();
        formulaRightLabels2[0].SetColor(new Color32(0, 104, 204, 255));
        formulaRightLabels2[1].SetColor(new Color32(0, 104, 204, 255));
        formulaRightLabels2[2].SetColor(new Color32(0, 104, 204, 255));
        formulaRightLabels2[3].SetColor(new Color32(0, 104, 204, 255));
        formulaRightLabels2[0].SetFont(FormulaLabel.FontType.OPENSANS_REGULAR);
        formulaRightLabels2[1].SetFont(FormulaLabel.FontType.OPENSANS_REGULAR);
        formulaRightLabels2[2].SetFont(FormulaLabel.FontType.OPENSANS_REGULAR);
        formulaRightLabels2[3].SetFont(FormulaLabel.FontType.OPENSANS_REGULAR);

    }

    /// <summary>
    /// Lays out rows from caller-supplied keys, one row per key, in order. Each key is looked up
    /// directly as the row name, and "formula_" plus the key as the expression, with " = "
    /// appended. Between one and four keys are expected. More than four fall to the default branch
    /// and show only the first row, and an empty array also reaches default, where reading
    /// formulas[0] throws IndexOutOfRangeException.
    /// </summary>
    public void SetFormulaSet(string[] formulas)
    {

		// A fresh tokenizer per call; every expression and unit string below goes through it
		// before reaching a FormulaLabel.
		FormulaUtils formulaUtils = new FormulaUtils ();

		// Clears verdict feedback from the previous SetCorrectness call on all four rows,
		// including rows about to be hidden, so a row shown again later starts clean.
		for ( int i = 0; i < 4; i++ ) {
			rightSprite [i].SetActive(false);
			wrongSprite [i].SetActive(false);
		}
        solLabel[0].gameObject.SetActive(false);
        solLabel[1].gameObject.SetActive(false);
        solLabel[2].gameObject.SetActive(false);
        solLabel[3].gameObject.SetActive(false);
        correctionLabel[0].gameObject.SetActive(false);
        correctionLabel[1].gameObject.SetActive(false);
        correctionLabel[2].gameObject.SetActive(false);
        correctionLabel[3].gameObject.SetActive(false);
        formulaRightLabels2[0].gameObject.SetActive(false);
        formulaRightLabels2[1].gameObject.SetActive(false);
        formulaRightLabels2[2].gameObject.SetActive(false);
        formulaRightLabels2[3].gameObject.SetActive(false);
        // Only activeTextColor is restored here. The label colour, selection colour and caret
        // colour that SetCorrectness sets are left as they were.
        formulaInput[0].activeTextColor = new Color32(0, 103, 202, 255);
        formulaInput[1].activeTextColor = new Color32(0, 103, 202, 255);
        formulaInput[2].activeTextColor = new Color32(0, 103, 202, 255);
        formulaInput[3].activeTextColor = new Color32(0, 103, 202, 255);

        // The array length becomes the row count for GetValues, except in the default branch,
        // which forces it back to 1.
        numberOfFormulas = formulas.Length;
        switch (numberOfFormulas)
        {
            // A single row is taken as a volume, so its unit is cm^3; rows 1 to 3 are hidden,
            // including row 1, which Awake had shown.
            case 1:
                formulaNameLabels[1].gameObject.SetActive(false);
                formulaNameLabels[2].gameObject.SetActive(false);
                formulaNameLabels[3].gameObject.SetActive(false);
                formulaObjects[1].SetActive(false);
                formulaObjects[2].SetActive(false);
                formulaObjects[3].SetActive(false);
                formulaNameLabels[0].text = Language.Get(formulas[0], sheet);
                // For a key of "V", the expression text is the sheet entry for "formula_V"
                // followed by " = ", and that joined string is what gets tokenized.
                formulaLeftLabels[0].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(formula + "_" + formulas[0], sheet) + " = ", false));
                formulaRightLabels[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^3", false));
                formulaRightLabels2[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^3", false));
                break;
            case 2:
                formulaNameLabels[1].gameObject.SetActive(true);
                formulaNameLabels[2].gameObject.SetActive(false);
                formulaNameLabels[3].gameObject.SetActive(false);
                formulaObjects[1].SetActive(true);
                formulaObjects[2].SetActive(false);
                formulaObjects[3].SetActive(false);
                formulaNameLabels[0].text = Language.Get(formulas[0], sheet);
                formulaNameLabels[1].text = Language.Get(formulas[1], sheet);
                // Row 0 is always an area here; only row 1's unit depends on its key.
                formulaLeftLabels[0].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(formula + "_" + formulas[0], sheet) + " = ", false));
                formulaLeftLabels[1].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(formula + "_" + formulas[1], sheet) + " = ", false));
                formulaRightLabels[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^2", false));
                formulaRightLabels2[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^2", false));
                // An exact, case-sensitive match on "V" makes row 1 a volume in cm^3; any other
                // key is treated as an area in cm^2.
                if (formulas[1].Equals("V"))
                {
                    formulaRightLabels[1].SetTokens(formulaUtils.GetTokensFromExpression("cm^3", false));
                    formulaRightLabels2[1].SetTokens(formulaUtils.GetTokensFromExpression("cm^3", false));
                }
                else
                {
                    formulaRightLabels[1].SetTokens(formulaUtils.GetTokensFromExpression("cm^2", false));
                    formulaRightLabels2[1].SetTokens(formulaUtils.GetTokensFromExpression("cm^2", false));
                }
                break;
            // Three rows: two areas, then a volume in the last row.
            case 3:
                formulaNameLabels[1].gameObject.SetActive(true);
                formulaNameLabels[2].gameObject.SetActive(true);
                formulaNameLabels[3].gameObject.SetActive(false);
                formulaObjects[1].SetActive(true);
                formulaObjects[2].SetActive(true);
                formulaObjects[3].SetActive(false);
                formulaNameLabels[0].text = Language.Get(formulas[0], sheet);
                formulaNameLabels[1].text = Language.Get(formulas[1], sheet);
                formulaNameLabels[2].text = Language.Get(formulas[2], sheet);
                formulaLeftLabels[0].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(formula + "_" + formulas[0], sheet) + " = ", false));
                formulaLeftLabels[1].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(formula + "_" + formulas[1], sheet) + " = ", false));
                formulaLeftLabels[2].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(formula + "_" + formulas[2], sheet) + " = ", false));
                formulaRightLabels[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^2", false));
                formulaRightLabels[1].SetTokens(formulaUtils.GetTokensFromExpression("cm^2", false));
                formulaRightLabels[2].SetTokens(formulaUtils.GetTokensFromExpression("cm^3", false));
                formulaRightLabels2[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^2", false));
                formulaRightLabels2[1].SetTokens(formulaUtils.GetTokensFromExpression("cm^2", false));
                formulaRightLabels2[2].SetTokens(formulaUtils.GetTokensFromExpression("cm^3", false));
                break;
            // Four rows: three areas, then a volume in the last row. Rows 1 to 3 are all made
            // visible.
            case 4:
                formulaNameLabels[1].gameObject.SetActive(true);
                formulaNameLabels[2].gameObject.SetActive(true);
                formulaNameLabels[3].gameObject.SetActive(true);
                formulaObjects[1].SetActive(true);
                formulaObjects[2].SetActive(true);
                formulaObjects[3].SetActive(true);
                formulaNameLabels[0].text = Language.Get(formulas[0], sheet);
                formulaNameLabels[1].text = Language.Get(formulas[1], sheet);
                formulaNameLabels[2].text = Language.Get(formulas[2], sheet);
                formulaNameLabels[3].text = Language.Get(formulas[3], sheet);
                formulaLeftLabels[0].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(formula + "_" + formulas[0], sheet) + " = ", false));
                formulaLeftLabels[1].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(formula + "_" + formulas[1], sheet) + " = ", false));
                formulaLeftLabels[2].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(formula + "_" + formulas[2], sheet) + " = ", false));
                formulaLeftLabels[3].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(formula + "_" + formulas[3], sheet) + " = ", false));
                formulaRightLabels[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^2", false));
                formulaRightLabels[1].SetTokens(formulaUtils.GetTokensFromExpression("cm^2", false));
                formulaRightLabels[2].SetTokens(formulaUtils.GetTokensFromExpression("cm^2", false));
                formulaRightLabels[3].SetTokens(formulaUtils.GetTokensFromExpression("cm^3", false));
                formulaRightLabels2[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^2", false));
                formulaRightLabels2[1].SetTokens(formulaUtils.GetTokensFromExpression("cm^2", false));
                formulaRightLabels2[2].SetTokens(formulaUtils.GetTokensFromExpression("cm^2", false));
                formulaRightLabels2[3].SetTokens(formulaUtils.GetTokensFromExpression("cm^3", false));
                break;
            // Covers an empty array and arrays longer than four. It behaves like case 1 and sets
            // the count to 1, so GetValues reads only the first input even when more keys were
            // passed.
            default:
                numberOfFormulas = 1;
                formulaNameLabels[1].gameObject.SetActive(false);
                formulaNameLabels[2].gameObject.SetActive(false);
                formulaNameLabels[3].gameObject.SetActive(false);
                formulaObjects[1].SetActive(false);
                formulaObjects[2].SetActive(false);
                formulaObjects[3].SetActive(false);
                formulaNameLabels[0].text = Language.Get(formulas[0], sheet);
                formulaLeftLabels[0].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(formula + "_" + formulas[0], sheet) + " = ", false));
                formulaRightLabels[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^3", false));
                formulaRightLabels2[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^3", false));
                break;
        }
    }

    /// <summary>
    /// Lays out one of the fixed collections by its enum value; the int is cast without a range
    /// check. Row names come from "text" plus a suffix and expressions from "formula" plus the same
    /// suffix, with no " = " appended here, unlike the string-array overload. Row 1, which the
    /// one-key string set hides, is shown again; row 0 is never hidden.
    /// </summary>
    public void SetFormulaSet(int to)
    {
        // The value is stored before the switch, so an out-of-range int still leaves its cast
        // value in the field.
        formulaCollection = (FormulaCollections)to;

        FormulaUtils formulaUtils = new FormulaUtils();

        for (int i = 0; i < 4; i++)
        {
            rightSprite[i].SetActive(false);
            wrongSprite[i].SetActive(false);
        }
        solLabel[0].gameObject.SetActive(false);
        solLabel[1].gameObject.SetActive(false);
        solLabel[2].gameObject.SetActive(false);
        solLabel[3].gameObject.SetActive(false);
        correctionLabel[0].gameObject.SetActive(false);
        correctionLabel[1].gameObject.SetActive(false);
        correctionLabel[2].gameObject.SetActive(false);
        correctionLabel[3].gameObject.SetActive(false);
        formulaRightLabels2[0].gameObject.SetActive(false);
        formulaRightLabels2[1].gameObject.SetActive(false);
        formulaRightLabels2[2].gameObject.SetActive(false);
        formulaRightLabels2[3].gameObject.SetActive(false);
        formulaInput[0].activeTextColor = new Color32(0, 103, 202, 255);
        formulaInput[1].activeTextColor = new Color32(0, 103, 202, 255);
        formulaInput[2].activeTextColor = new Color32(0, 103, 202, 255);
        formulaInput[3].activeTextColor = new Color32(0, 103, 202, 255);
        // Row 1 is shown before the switch because every branch below uses at least two rows; each
        // branch then decides rows 2 and 3 only.
        formulaNameLabels[1].gameObject.SetActive(true);
        formulaObjects[1].SetActive(true);
        
        switch (formulaCollection)
        {
            // Sphere: total area in cm^2, then volume in cm^3. Rows 2 and 3 are hidden, so
            // GetValues reads two inputs.
            case FormulaCollections.SPHERE:
                numberOfFormulas = 2;
                formulaNameLabels[2].gameObject.SetActive(false);
                formulaNameLabels[3].gameObject.SetActive(false);
                formulaObjects[2].SetActive(false);
                formulaObjects[3].SetActive(false);
                formulaNameLabels[0].text = Language.Get(text + textOfFormulasSphere[0], sheet);
                formulaNameLabels[1].text = Language.Get(text + textOfFormulasSphere[1], sheet);
                formulaLeftLabels[0].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(formula + textOfFormulasSphere[0], sheet), false));
                formulaLeftLabels[1].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(formula + textOfFormulasSphere[1], sheet), false));
                formulaRightLabels[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^2", false));
                formulaRightLabels[1].SetTokens(formulaUtils.GetTokensFromExpression("cm^3", false));
                formulaRightLabels2[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^2", false));
                formulaRightLabels2[1].SetTokens(formulaUtils.GetTokensFromExpression("cm^3", false));
                break;
            // REGULAR_NOVOL has no volume row: face and total areas in cm².
            case FormulaCollections.REGULAR_NOVOL:
                numberOfFormulas = 2;
                formulaNameLabels[2].gameObject.SetActive(false);
                formulaNameLabels[3].gameObject.SetActive(false);
                formulaObjects[2].SetActive(false);
                formulaObjects[3].SetActive(false);
                formulaNameLabels[0].text = Language.Get(text + textOfFormulasRegular_novol[0], sheet);
                formulaNameLabels[1].text = Language.Get(text + textOfFormulasRegular_novol[1], sheet);
                formulaLeftLabels[0].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(formula + textOfFormulasRegular_novol[0], sheet), false));
                formulaLeftLabels[1].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(formula + textOfFormulasRegular_novol[1], sheet), false));
                formulaRightLabels[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^2", false));
                formulaRightLabels[1].SetTokens(formulaUtils.GetTokensFromExpression("cm^2", false));
                formulaRightLabels2[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^2", false));
                formulaRightLabels2[1].SetTokens(formulaUtils.GetTokensFromExpression("cm^2", false));
                break;
            // Face and total areas in cm^2, then volume in cm^3; row 2 is shown and row 3 hidden.
            case FormulaCollections.REGULAR:
                numberOfFormulas = 3;
                formulaNameLabels[2].gameObject.SetActive(true);
                formulaNameLabels[3].gameObject.SetActive(false);
                formulaObjects[2].SetActive(true);
                formulaObjects[3].SetActive(false);
                formulaNameLabels[0].text = Language.Get(text + textOfFormulasRegular[0], sheet);
                formulaNameLabels[1].text = Language.Get(text + textOfFormulasRegular[1], sheet);
                formulaNameLabels[2].text = Language.Get(text + textOfFormulasRegular[2], sheet);
                formulaLeftLabels[0].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(formula + textOfFormulasRegular[0], sheet), false));
                formulaLeftLabels[1].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(formula + textOfFormulasRegular[1], sheet), false));
                formulaLeftLabels[2].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(formula + textOfFormulasRegular[2], sheet), false));
                formulaRightLabels[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^2", false));
                formulaRightLabels[1].SetTokens(formulaUtils.GetTokensFromExpression("cm^2", false));
                formulaRightLabels[2].SetTokens(formulaUtils.GetTokensFromExpression("cm^3", false));
                formulaRightLabels2[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^2", false));
                formulaRightLabels2[1].SetTokens(formulaUtils.GetTokensFromExpression("cm^2", false));
                formulaRightLabels2[2].SetTokens(formulaUtils.GetTokensFromExpression("cm^3", false));
                break;
            // Base, side and total areas in cm² followed by volume in cm³.
            case FormulaCollections.REST:
                // All four rows are used, so nothing is hidden. The name labels are re-enabled
                // explicitly and the row objects switched on.
                numberOfFormulas = 4;
                formulaNameLabels[0].gameObject.SetActive(true);
                formulaNameLabels[1].gameObject.SetActive(true);
                formulaNameLabels[2].gameObject.SetActive(true);
                formulaNameLabels[3].gameObject.SetActive(true);
                formulaNameLabels[0].text = Language.Get(text + textOfFormulasRest[0], sheet);
                formulaNameLabels[1].text = Language.Get(text + textOfFormulasRest[1], sheet);
                formulaNameLabels[2].text = Language.Get(text + textOfFormulasRest[2], sheet);
                formulaNameLabels[3].text = Language.Get(text + textOfFormulasRest[3], sheet);
                formulaObjects[2].SetActive(true);
                formulaObjects[3].SetActive(true);
                formulaLeftLabels[0].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(formula + textOfFormulasRest[0], sheet), false));
                formulaLeftLabels[1].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(formula + textOfFormulasRest[1], sheet), false));
                formulaLeftLabels[2].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(formula + textOfFormulasRest[2], sheet), false));
                formulaLeftLabels[3].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(formula + textOfFormulasRest[3], sheet), false));
                formulaRightLabels[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^2", false));
                formulaRightLabels[1].SetTokens(formulaUtils.GetTokensFromExpression("cm^2", false));
                formulaRightLabels[2].SetTokens(formulaUtils.GetTokensFromExpression("cm^2", false));
                formulaRightLabels[3].SetTokens(formulaUtils.GetTokensFromExpression("cm^3", false));
                formulaRightLabels2[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^2", false));
                formulaRightLabels2[1].SetTokens(formulaUtils.GetTokensFromExpression("cm^2", false));
                formulaRightLabels2[2].SetTokens(formulaUtils.GetTokensFromExpression("cm^2", false));
                formulaRightLabels2[3].SetTokens(formulaUtils.GetTokensFromExpression("cm^3", false));
                break;
            // Any value outside 0 to 3, including MAX_FORMULACOLLECTIONS, gets the sphere keys and
            // units with a count of 2.
            default:
                numberOfFormulas = 2;
                formulaNameLabels[2].gameObject.SetActive(false);
                formulaNameLabels[3].gameObject.SetActive(false);
                formulaObjects[2].SetActive(false);
                formulaObjects[3].SetActive(false);
                formulaNameLabels[0].text = Language.Get(text + textOfFormulasSphere[0], sheet);
                formulaNameLabels[1].text = Language.Get(text + textOfFormulasSphere[1], sheet);
                formulaLeftLabels[0].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(formula + textOfFormulasSphere[0], sheet), false));
                formulaLeftLabels[1].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(formula + textOfFormulasSphere[1], sheet), false));
                formulaRightLabels[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^2", false));
                formulaRightLabels[1].SetTokens(formulaUtils.GetTokensFromExpression("cm^3", false));
                formulaRightLabels2[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^2", false));
                formulaRightLabels2[1].SetTokens(formulaUtils.GetTokensFromExpression("cm^3", false));
                break;
        }
    }

    /// <summary>
    /// Returns one entry per visible row, in row order, sized by numberOfFormulas from the last
    /// SetFormulaSet call. Rows hidden by the layout are never read. With the count of 2 set by
    /// SPHERE, only inputs 0 and 1 are parsed.
    /// </summary>
    public double[] GetValues() {
        double[] values = new double[numberOfFormulas];
        for (int i = 0; i < numberOfFormulas; i++)
        {
            string str = formulaInput[i].value;
            // An empty or non-numeric input becomes the sentinel -999.9, so it still yields a
            // number and is graded like any other value. A comma or a dot is the decimal
            // separator, whatever the device's culture.
            double value;
            // NumberStyles.Float accepts a sign, an exponent and surrounding spaces, but no group
            // separator. So "3,5" parses to 3.5, while "1,234.5" becomes "1.234.5" after the
            // replace, fails to parse and takes the sentinel.
            if (!double.TryParse(str.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out value)) {
                value = -999.9;
            }
            // Rounding happens after parsing, so 3.14 becomes 3.1 and the sentinel stays -999.9.
            // Math.Round with a digit count uses round-half-to-even, so an exact tie moves to the
            // even last digit.
            value = Math.Round(value, 1);
            values[i] = value;
        }
        return values;
    }

    /// <summary>
    /// corrects[i] and values[i] describe row i, in the same order GetValues returned. The loop
    /// length comes from corrects.Count, so values must hold at least that many entries, and more
    /// than four verdicts would index past the four-slot arrays. Rows beyond the count keep the
    /// hidden feedback that SetFormulaSet left.
    /// </summary>
    public void SetCorrectness(List<bool> corrects, double[] values)
    {
        int n = corrects.Count;
        // Clearing the static selection takes focus off any input before the colours change, so no
        // field is still being edited while the verdict is shown.
        UIInput.selection = null;
        for (int i = 0; i < n; i++) {
			// Exactly one sprite of the pair is visible for each checked row.
			rightSprite [i].SetActive (corrects [i]);
			wrongSprite [i].SetActive (!corrects [i]);

			if (!corrects[i]) {
                // A wrong row gets one colour for its label, selection, caret and active text, so
                // the field reads the same whether or not it is focused.
                formulaInput[i].gameObject.GetComponent<UILabel>().color = new Color32(182, 13, 13, 255);
                formulaInput[i].gameObject.GetComponent<UIInput>().selectionColor = new Color32(182, 13, 13, 255);
                formulaInput[i].gameObject.GetComponent<UIInput>().caretColor = new Color32(182, 13, 13, 255);
                formulaInput[i].gameObject.GetComponent<UIInput>().activeTextColor = new Color32(182, 13, 13, 255);

                // The expected value is shown rounded to one decimal using the current culture's
                // ToString, so on some devices it appears with a comma; for example, 12.34 shows
                // as 12.3.
                correctionLabel[i].text = Math.Round(values[i], 1).ToString();
                // Reveals the solution caption, the expected value and its unit; all three stay
                // visible until the next SetFormulaSet call hides them.
                solLabel[i].gameObject.SetActive(true);
                correctionLabel[i].gameObject.SetActive(true);
                formulaRightLabels2[i].gameObject.SetActive(true);
            }
            else {
                // A right row gets the second colour on the same four properties; no correction
                // line is shown.
                formulaInput[i].gameObject.GetComponent<UILabel>().color = new Color32(138, 177, 1, 255);
                formulaInput[i].gameObject.GetComponent<UIInput>().selectionColor = new Color32(138, 177, 1, 255);
                formulaInput[i].gameObject.GetComponent<UIInput>().caretColor = new Color32(138, 177, 1, 255);
                formulaInput[i].gameObject.GetComponent<UIInput>().activeTextColor = new Color32(138, 177, 1, 255);
            }
		}
    }

    private void RoundValue(int decimals = 1)
    {
        
    }
	
}
