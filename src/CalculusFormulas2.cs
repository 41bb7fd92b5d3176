/*
 * Drives a panel of up to four formula slots: each slot shows a localized name, the formula's left
 * side, a unit, and an input field that a shared numpad types into. Awake looks up every slot's
 * child widgets by name once and stores them in parallel four-element arrays indexed by slot. One
 * of the two SetFormulaSet overloads chooses how many slots are visible and fills their text,
 * either from a list of formula keys or from a preset collection. It also hides any marks left
 * from a previous check. GetValues then reads the typed answers for the active slots, and
 * SetCorrectness shows right or wrong marks, with the expected value under each wrong one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class CalculusFormulas2 : MonoBehaviour
{
	/// <summary>
	/// All slot arrays below are parallel: index i in each one refers to the widgets under the
	/// child object "FormulaInput{i+1}" (or "FormulaName{i+1}" for the name labels), and every
	/// array has exactly four entries.
	/// </summary>
	GameObject[] formulaObjects;
	UILabel[] formulaNameLabels;
	FormulaLabel[] formulaLeftLabels;
	FormulaLabel[] formulaRightLabels;
	UILabel[] formulaLabel;
	ButtonSendMessage[] formulaButton;
	UISprite[] formulaBackground;
	/// <summary>
	/// Unit labels for the correction line, shown beside the expected value only when a slot is
	/// answered wrong; they always get the same unit text as formulaRightLabels at the same index.
	/// </summary>
	FormulaLabel[] formulaRightLabels2;
	/// <summary>
	/// correctionLabel holds the expected value for a wrong answer and solLabel is its caption;
	/// both stay hidden until SetCorrectness marks that slot wrong.
	/// </summary>
	UILabel[] correctionLabel;
	UILabel[] solLabel;
	/// <summary>
	/// Right and wrong mark objects per slot; SetFormulaSet hides both, and SetCorrectness then
	/// shows exactly one of them per checked slot.
	/// </summary>
	GameObject[] rightSprite;
	GameObject[] wrongSprite;



	/// <summary>
	/// Last preset chosen by the integer overload of SetFormulaSet; the string overload leaves it
	/// unchanged.
	/// </summary>
	private FormulaCollections formulaCollection;

	/// <summary>
	/// MAX_FORMULACOLLECTIONS (value 4) only marks the count of presets; passing it to
	/// SetFormulaSet(int) reaches the switch's default branch.
	/// </summary>
	public enum FormulaCollections
	{
		SPHERE,
		REGULAR_NOVOL,
		REGULAR,
		REST,
		MAX_FORMULACOLLECTIONS
	}

	/// <summary>
	/// Localization sheet name passed to every Language.Get call in this class.
	/// </summary>
	string sheet = "VariablesFormulas";

	/// <summary>
	/// Key suffixes per preset, in slot order; the number of entries in each array is the number of
	/// slots that preset shows (2, 2, 3 and 4).
	/// </summary>
	string[] textOfFormulasSphere = new string[] { "_total", "_volume" };
	string[] textOfFormulasRegular_novol = new string[] { "_face", "_total" };
	string[] textOfFormulasRegular = new string[] { "_face", "_total", "_volume" };
	string[] textOfFormulasRest = new string[] { "_base", "_side", "_total", "_volume" };

	/// <summary>
	/// Key prefixes: "text" + suffix gives a slot's display name key, and "formula" + suffix gives
	/// its formula key. For example, "text" + "_volume" gives "text_volume".
	/// </summary>
	string text = "text";
	string formula = "formula";

	/// <summary>
	/// Number of active slots; GetValues reads exactly this many inputs, so it must match the
	/// layout from the most recent SetFormulaSet call.
	/// </summary>
	int numberOfFormulas = 4;	

	/// <summary>
	/// Caches every slot widget by child name and applies the shared styling. It must run before
	/// either SetFormulaSet overload, SetInput or SetCorrectness, since all of them index these
	/// arrays. A missing child name makes the lookup chain fail here, during Awake.
	/// </summary>
	void Awake()
    {
		//Set up Formula Panel
		formulaNameLabels = new UILabel[4];
		formulaNameLabels[0] = transform.FindChildByName("FormulaName1").GetComponentInChildren<UILabel>();
		formulaNameLabels[1] = transform.FindChildByName("FormulaName2").GetComponentInChildren<UILabel>();
		formulaNameLabels[2] = transform.FindChildByName("FormulaName3").GetComponentInChildren<UILabel>();
		formulaNameLabels[3] = transform.FindChildByName("FormulaName4").GetComponentInChildren<UILabel>();
		// Only slots zero and one are switched on here; slots two and three keep their scene state
		// until a SetFormulaSet call decides their visibility.
		formulaNameLabels[0].gameObject.SetActive(true);
		formulaNameLabels[1].gameObject.SetActive(true);
		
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
		// The left labels, unit labels and correction unit labels all get the same color and font,
		// so the formula text and units look alike.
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

		formulaLabel = new UILabel[4];
		formulaLabel[0] = formulaObjects[0].transform.FindChildByName("Input").GetComponent<UILabel>();
		formulaLabel[1] = formulaObjects[1].transform.FindChildByName("Input").GetComponent<UILabel>();
		formulaLabel[2] = formulaObjects[2].transform.FindChildByName("Input").GetComponent<UILabel>();
		formulaLabel[3] = formulaObjects[3].transform.FindChildByName("Input").GetComponent<UILabel>();

		formulaBackground = new UISprite[4];
		formulaBackground[0] = formulaObjects[0].transform.FindChildByName("Background").GetComponent<UISprite>();
		formulaBackground[1] = formulaObjects[1].transform.FindChildByName("Background").GetComponent<UISprite>();
		formulaBackground[2] = formulaObjects[2].transform.FindChildByName("Background").GetComponent<UISprite>();
		formulaBackground[3] = formulaObjects[3].transform.FindChildByName("Background").GetComponent<UISprite>();
		// All input highlights start invisible; SetInput later makes only the selected slot's
		// background opaque.
		formulaBackground[0].alpha = 0.0f;
		formulaBackground[1].alpha = 0.0f;
		formulaBackground[2].alpha = 0.0f;
		formulaBackground[3].alpha = 0.0f;

		formulaButton = new ButtonSendMessage[4];
		formulaButton[0] = formulaObjects[0].GetComponentInChildren<ButtonSendMessage>();
		formulaButton[1] = formulaObjects[1].GetComponentInChildren<ButtonSendMessage>();
		formulaButton[2] = formulaObjects[2].GetComponentInChildren<ButtonSendMessage>();
		formulaButton[3] = formulaObjects[3].GetComponentInChildren<ButtonSendMessage>();
		// Each slot's button sends "SetInput" with its own index to this object, which is how a
		// tap on slot i reaches SetInput(i).
		formulaButton[0].Set(this.gameObject, "SetInput", 0);
		formulaButton[1].Set(this.gameObject, "SetInput", 1);
		formulaButton[2].Set(this.gameObject, "SetInput", 2);
		formulaButton[3].Set(this.gameObject, "SetInput", 3);

		//Set up answer panel
		rightSprite = new GameObject[4];
		// Answer panel widgets live inside each slot's input object, so hiding a slot also hides
		// its marks and correction text.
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
	/// Called through the slot buttons. It routes numpad input to slot which's input label and
	/// highlights only that slot. The which value must be between 0 and 3, or the array lookup
	/// throws.
	/// </summary>
	void SetInput(int which)
	{
		// The numpad singleton receives the target UILabel by message, so later key presses edit
		// formulaLabel[which] directly.
		Numpad.instance.gameObject.SendMessage("SetInput", formulaLabel[which]);

		// Loops over all four backgrounds, including hidden slots, so exactly one highlight is
		// visible. For example, which = 2 leaves alpha values 0, 0, 1, 0.
		for (int i = 0; i < formulaBackground.Length; i++)
		{
			if (i == which)
			{
				formulaBackground[i].alpha = 1.0f;
			}
			else
			{
				formulaBackground[i].alpha = 0.0f;
			}
		}
	}

	/// <summary>
	/// Shows one slot per entry in formulas, using each entry as a localization key for the name
	/// and "formula_" + entry for the left side. The left side is followed by " = ". The unit text
	/// follows fixed rules for each count: with three or four entries, only the last slot is cm^3.
	/// With one entry, that slot is cm^3.
	/// </summary>
	public void SetFormulaSet(string[] formulas)
	{
		FormulaUtils formulaUtils = new FormulaUtils();

		// Clears marks, correction text and correction units on all four slots first, so nothing
		// from a previous check shows on the new set.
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


		// Sets the count that GetValues uses; the default branch below lowers it to 1 for lengths
		// other than 1 to 4.
		numberOfFormulas = formulas.Length;

		switch (numberOfFormulas)
		{
			case 1:
				formulaNameLabels[1].gameObject.SetActive(false);
				formulaNameLabels[2].gameObject.SetActive(false);
				formulaNameLabels[3].gameObject.SetActive(false);
				formulaObjects[1].SetActive(false);
				formulaObjects[2].SetActive(false);
				formulaObjects[3].SetActive(false);
				formulaNameLabels[0].text = Language.Get(formulas[0], sheet);
				// Key example: an entry "V" looks up "V" for the name and "formula_V" for the left
				// side. The translated formula then gets " = " appended before it is split into
				// tokens.
				formulaLeftLabels[0].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(this.formula + "_" + formulas[0], sheet) + " = "));
				formulaRightLabels[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^3"));
				formulaRightLabels2[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^3"));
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
				formulaLeftLabels[0].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(this.formula + "_" + formulas[0], sheet) + " = "));
				formulaLeftLabels[1].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(this.formula + "_" + formulas[1], sheet) + " = "));
				formulaRightLabels[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^2"));
				formulaRightLabels2[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^2"));
				// With two entries, the second slot's unit depends on its key: exactly "V" gives
				// cm^3, and any other key gives cm^2. The first slot is always cm^2 in this case.
				if (formulas[1].Equals("V"))
				{
					formulaRightLabels[1].SetTokens(formulaUtils.GetTokensFromExpression("cm^3"));
					formulaRightLabels2[1].SetTokens(formulaUtils.GetTokensFromExpression("cm^3"));
				}
				else
				{
					formulaRightLabels[1].SetTokens(formulaUtils.GetTokensFromExpression("cm^2"));
					formulaRightLabels2[1].SetTokens(formulaUtils.GetTokensFromExpression("cm^2"));
				}
				break;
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
				formulaLeftLabels[0].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(this.formula + "_" + formulas[0], sheet) + " = "));
				formulaLeftLabels[1].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(this.formula + "_" + formulas[1], sheet) + " = "));
				formulaLeftLabels[2].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(this.formula + "_" + formulas[2], sheet) + " = "));
				formulaRightLabels[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^2"));
				formulaRightLabels[1].SetTokens(formulaUtils.GetTokensFromExpression("cm^2"));
				formulaRightLabels[2].SetTokens(formulaUtils.GetTokensFromExpression("cm^3"));

				formulaRightLabels2[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^2"));
				formulaRightLabels2[1].SetTokens(formulaUtils.GetTokensFromExpression("cm^2"));
				formulaRightLabels2[2].SetTokens(formulaUtils.GetTokensFromExpression("cm^3"));
				break;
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
				formulaLeftLabels[0].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(this.formula + "_" + formulas[0], sheet) + " = "));
				formulaLeftLabels[1].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(this.formula + "_" + formulas[1], sheet) + " = "));
				formulaLeftLabels[2].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(this.formula + "_" + formulas[2], sheet) + " = "));
				formulaLeftLabels[3].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(this.formula + "_" + formulas[3], sheet) + " = "));
				formulaRightLabels[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^2"));
				formulaRightLabels[1].SetTokens(formulaUtils.GetTokensFromExpression("cm^2"));
				formulaRightLabels[2].SetTokens(formulaUtils.GetTokensFromExpression("cm^2"));
				formulaRightLabels[3].SetTokens(formulaUtils.GetTokensFromExpression("cm^3"));

				formulaRightLabels2[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^2"));
				formulaRightLabels2[1].SetTokens(formulaUtils.GetTokensFromExpression("cm^2"));
				formulaRightLabels2[2].SetTokens(formulaUtils.GetTokensFromExpression("cm^2"));
				formulaRightLabels2[3].SetTokens(formulaUtils.GetTokensFromExpression("cm^3"));
				break;
			// Any other length, zero or more than four, is laid out like a single formula using
			// only formulas[0]. An empty array therefore throws at that index, and entries past
			// the first are ignored.
			default:
				numberOfFormulas = 1;
				formulaNameLabels[1].gameObject.SetActive(false);
				formulaNameLabels[2].gameObject.SetActive(false);
				formulaNameLabels[3].gameObject.SetActive(false);
				formulaObjects[1].SetActive(false);
				formulaObjects[2].SetActive(false);
				formulaObjects[3].SetActive(false);
				formulaNameLabels[0].text = Language.Get(formulas[0], sheet);
				formulaLeftLabels[0].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(this.formula + "_" + formulas[0], sheet) + " = "));
				formulaRightLabels[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^3"));
				formulaRightLabels2[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^3"));
				break;
		}
	}

	/// <summary>
	/// Lays out a preset collection chosen by its enum value. Name keys are "text" + suffix and
	/// formula keys are "formula" + suffix, built from the suffix arrays. Unlike the string
	/// overload, no " = " is appended to the formula text.
	/// </summary>
	public void SetFormulaSet(int to)
	{

		// Any integer is accepted by the cast; values outside the four named presets, including
		// MAX_FORMULACOLLECTIONS, go to the default branch.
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
		// Slot one may have been hidden by a one-formula string set; slot zero is never hidden.
		formulaNameLabels[1].gameObject.SetActive(true);
		formulaObjects[1].SetActive(true);

		// Each branch sets numberOfFormulas to its suffix array's length and shows only that many
		// slots. The last slot gets cm^3 except in REGULAR_NOVOL, where both slots are cm^2.
		switch (formulaCollection)
		{
			case FormulaCollections.SPHERE:

				numberOfFormulas = 2;

				formulaNameLabels[2].gameObject.SetActive(false);
				formulaNameLabels[3].gameObject.SetActive(false);
				formulaObjects[2].SetActive(false);
				formulaObjects[3].SetActive(false);
				// SPHERE example: slot zero reads keys "text_total" and "formula_total", and slot
				// one reads "text_volume" and "formula_volume".
				formulaNameLabels[0].text = Language.Get(text + textOfFormulasSphere[0], sheet);
				formulaNameLabels[1].text = Language.Get(text + textOfFormulasSphere[1], sheet);
				formulaLeftLabels[0].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(this.formula + textOfFormulasSphere[0], sheet)));
				formulaLeftLabels[1].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(this.formula + textOfFormulasSphere[1], sheet)));
				formulaRightLabels[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^2"));
				formulaRightLabels[1].SetTokens(formulaUtils.GetTokensFromExpression("cm^3"));

				formulaRightLabels2[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^2"));
				formulaRightLabels2[1].SetTokens(formulaUtils.GetTokensFromExpression("cm^3"));
				break;
			case FormulaCollections.REGULAR_NOVOL:

				numberOfFormulas = 2;

				formulaNameLabels[2].gameObject.SetActive(false);
				formulaNameLabels[3].gameObject.SetActive(false);
				formulaObjects[2].SetActive(false);
				formulaObjects[3].SetActive(false);
				formulaNameLabels[0].text = Language.Get(text + textOfFormulasRegular_novol[0], sheet);
				formulaNameLabels[1].text = Language.Get(text + textOfFormulasRegular_novol[1], sheet);
				formulaLeftLabels[0].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(this.formula + textOfFormulasRegular_novol[0], sheet)));
				formulaLeftLabels[1].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(this.formula + textOfFormulasRegular_novol[1], sheet)));
				formulaRightLabels[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^2"));
				formulaRightLabels[1].SetTokens(formulaUtils.GetTokensFromExpression("cm^2"));

				formulaRightLabels2[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^2"));
				formulaRightLabels2[1].SetTokens(formulaUtils.GetTokensFromExpression("cm^2"));
				break;
			case FormulaCollections.REGULAR:

				numberOfFormulas = 3;

				formulaNameLabels[2].gameObject.SetActive(true);
				formulaNameLabels[3].gameObject.SetActive(false);
				formulaObjects[2].SetActive(true);
				formulaObjects[3].SetActive(false);
				formulaNameLabels[0].text = Language.Get(text + textOfFormulasRegular[0], sheet);
				formulaNameLabels[1].text = Language.Get(text + textOfFormulasRegular[1], sheet);
				formulaNameLabels[2].text = Language.Get(text + textOfFormulasRegular[2], sheet);
				formulaLeftLabels[0].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(this.formula + textOfFormulasRegular[0], sheet)));
				formulaLeftLabels[1].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(this.formula + textOfFormulasRegular[1], sheet)));
				formulaLeftLabels[2].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(this.formula + textOfFormulasRegular[2], sheet)));
				formulaRightLabels[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^2"));
				formulaRightLabels[1].SetTokens(formulaUtils.GetTokensFromExpression("cm^2"));
				formulaRightLabels[2].SetTokens(formulaUtils.GetTokensFromExpression("cm^3"));

				formulaRightLabels2[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^2"));
				formulaRightLabels2[1].SetTokens(formulaUtils.GetTokensFromExpression("cm^2"));
				formulaRightLabels2[2].SetTokens(formulaUtils.GetTokensFromExpression("cm^3"));
				break;
			// REST is the only branch that uses all four slots; it also turns on name label zero
			// again, which no other path in the class turns off.
			case FormulaCollections.REST:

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
				formulaLeftLabels[0].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(this.formula + textOfFormulasRest[0], sheet)));
				formulaLeftLabels[1].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(this.formula + textOfFormulasRest[1], sheet)));
				formulaLeftLabels[2].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(this.formula + textOfFormulasRest[2], sheet)));
				formulaLeftLabels[3].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(this.formula + textOfFormulasRest[3], sheet)));
				formulaRightLabels[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^2"));
				formulaRightLabels[1].SetTokens(formulaUtils.GetTokensFromExpression("cm^2"));
				formulaRightLabels[2].SetTokens(formulaUtils.GetTokensFromExpression("cm^2"));
				formulaRightLabels[3].SetTokens(formulaUtils.GetTokensFromExpression("cm^3"));

				formulaRightLabels2[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^2"));
				formulaRightLabels2[1].SetTokens( formulaUtils.GetTokensFromExpression("cm^2"));
				formulaRightLabels2[2].SetTokens(formulaUtils.GetTokensFromExpression("cm^2"));
				formulaRightLabels2[3].SetTokens(formulaUtils.GetTokensFromExpression("cm^3"));
				break;
			// Unknown values get the same two-slot layout as SPHERE.
			default:

				numberOfFormulas = 2;

				formulaNameLabels[2].gameObject.SetActive(false);
				formulaNameLabels[3].gameObject.SetActive(false);
				formulaObjects[2].SetActive(false);
				formulaObjects[3].SetActive(false);
				formulaNameLabels[0].text = Language.Get(text + textOfFormulasSphere[0], sheet);
				formulaNameLabels[1].text = Language.Get(text + textOfFormulasSphere[1], sheet);
				formulaLeftLabels[0].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(this.formula + textOfFormulasSphere[0], sheet)));
				formulaLeftLabels[1].SetTokens(formulaUtils.GetTokensFromExpression(Language.Get(this.formula + textOfFormulasSphere[1], sheet)));
				formulaRightLabels[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^2"));
				formulaRightLabels[1].SetTokens(formulaUtils.GetTokensFromExpression("cm^3"));

				formulaRightLabels2[0].SetTokens(formulaUtils.GetTokensFromExpression("cm^2"));
				formulaRightLabels2[1].SetTokens(formulaUtils.GetTokensFromExpression("cm^3"));
				break;
		}
	}

	/// <summary>
	/// Returns one number per active slot, in slot order, with each value rounded to one decimal.
	/// Text that is not a plain number throws FormatException from double.Parse.
	/// </summary>
	public double[] GetValues()
	{
		// The length follows the last layout, not the four arrays, so hidden slots are never read.
		double[] result = new double[numberOfFormulas];

		for (int i = 0; i < numberOfFormulas; i++)
		{
			string inputText = formulaLabel[i].text;
			// An empty field is turned into -999.9 so that double.Parse does not throw and the
			// slot still yields a number; the caller sees -999.9 for every blank answer. The numpad
			// types a dot, so the text is read with the invariant culture.
			if (inputText == string.Empty)
			{
				inputText = "-999.9";
			}
			// Rounding example: an input of "12.34" parses to 12.34 and is stored as 12.3, and a
			// blank input comes back as -999.9.
			double answer = Math.Round(double.Parse(inputText, CultureInfo.InvariantCulture), 1);
			result[i] = answer;
		}
		return result;
	}

	/// <summary>
	/// Marks each checked slot right or wrong. corrects[i] and values[i] refer to slot i, and
	/// values holds the expected answers. corrects must not have more than four entries, and values
	/// must be at least as long as corrects.
	/// </summary>
	public void SetCorrectness(List<bool> corrects, double[] values)
	{
		// The loop length comes only from corrects; slots past its count keep the marks that
		// SetFormulaSet hid.
		int numberOfValues = corrects.Count;

		// Clears the current UIInput selection before the results are shown.
		UIInput.selection = null;

		for (int i = 0; i < numberOfValues; i++)
		{
			rightSprite[i].SetActive(corrects[i]);
			wrongSprite[i].SetActive(!corrects[i]);
			// A wrong slot gets the wrong-answer color on its button label and shows the caption,
			// the expected value and its unit. A right slot only changes the label color. Neither
			// branch hides anything, so resetting the panel is left to the next SetFormulaSet
			// call.
			if (!corrects[i])
			{
				formulaButton[i].gameObject.GetComponent<UILabel>().color = new Color32(182, 13, 13, 255);
				// The expected value is rounded to one decimal before display. For example,
				// 50.2655 shows as 50.3.
				correctionLabel[i].text = Math.Round(values[i], 1).ToString();
				solLabel[i].gameObject.SetActive(true);
				correctionLabel[i].gameObject.SetActive(true);
				formulaRightLabels2[i].gameObject.SetActive(true);
			}
			else
			{
				formulaButton[i].gameObject.GetComponent<UILabel>().color = new Color32(138, 177, 1, 255);	
			}
		}
	}

	void RoundValue(int decimals = 1)
	{
	}
}
