using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The calculus exercise: a round through the program, and the rule that grades a slot.</summary>
[Collection("engine")]
public class CalculusTests
{
	const string Open = "click ExercisesButton\nclick CalculusButton\n";
	// Prisms, two questions.
	const string Configure = "click PrismCheck\nclick ExercisesBox/ButtonSendMessage\nclick PopupExercises/ButtonLess\nclick PopupExercises/ButtonLess\n" +
		"click PopupExercises/ButtonLess\nclick PopupExercises/AcceptButton/Button\n";
	const string Start = "click StartButton/ButtonSendMessage\nwait 1\n";
	const string Check = "click ExerciseCalculusGUI/CheckButton/ButtonSendMessage\n";

	[Fact]
	public void ARoundWithOneQuestionRightAndOneWrongEndsInTheResults()
	{
		// Random is seeded alike in every run, so a first run reads both questions: start is refused
		// with no family picked, then both are checked blank.
		string[] look = HostRun.Run(Open + Start + "show\nclick PopupAcceptButton\n" + Configure + Start + "show\n" + Check + Check + "wait 1\nshow").Split("== show\n");
		Assert.Contains("PopupGUI/PopupText: Pick at least one family to start.", look[1]);
		Assert.DoesNotContain("ExerciseCalculusGUI", look[1]);
		double[] first = RightValues(look[2]), second = RightValues(look[3]);
		Assert.Contains("ExerciseCalculusGUI/CheckLabel: CHECK", look[2]);
		Assert.Contains("ExerciseCalculusGUI/CheckButton/UILabel: CHECK", look[3]);

		// The first question: slot 1 right and slot 2 wrong on the numpad, the rest left empty;
		// the second all right on the keyboard.
		string run = Open + Configure + Start + Numpad(1, first[0]) + Numpad(2, first[1] + 1) + Check + "show\n" + Check + "wait 1\n";
		for (int i = 0; i < second.Length; i++)
			run += Keyboard(i + 1, second[i]);
		string[] s = HostRun.Run(run + Check + Check + "show\nclick ResetButton\nshow").Split("== show\n");

		Assert.Contains("CheckButton/UILabel: NEXT", s[1]);
		Assert.DoesNotContain("FormulaInput1/CorrectionLabel", s[1]);
		for (int i = 1; i < first.Length; i++)
			Assert.Contains($"FormulaInput{i + 1}/CorrectionLabel: {Math.Round(first[i], 1)}", s[1]);
		Assert.Contains("MessageResults/RightResultsLabelNumber: 1\n", s[2]);
		Assert.Contains("MessageResults/WrongResultsLabelNumber: 1\n", s[2]);
		Assert.True(int.Parse(Line(s[2], "ScoreResultsLabelNumber")) > 0);
		Assert.Matches(@"TimeResultsLabelNumber: 0:\d\d\n", s[2]);
		Assert.Contains("ExerciseCalculusConfigurationGUI/HeaderLabel: EXERCISE SETTINGS", s[3]);
		Assert.Contains("ExerciseCalculusConfigurationGUI/ExercisesBox/ValueLabel: 2", s[3]);
	}

	// A slot counts when it is the right value rounded to a tenth, or that value ± 0.05 rounded.
	[Fact]
	public void ASlotCountsWithinHalfATenthOfTheRightValueAndAnEmptySlotNever()
	{
		ExerciseCalculusUtils utils = ExerciseCalculusUtils.getInstance();
		typeof(ExerciseCalculusUtils).GetField("correctValues", BindingFlags.Instance | BindingFlags.NonPublic)
			.SetValue(utils, new[] { 6.93, 6.93, 6.93, 2.57, 2.57, 2.57, 2.57 });
		// -999.9 is what an empty slot reads as.
		List<bool> marks = utils.CheckCorrectness(new[] { 6.9, 7.0, 6.8, 2.6, 2.5, 2.7, -999.9 });
		Assert.Equal(new[] { true, true, false, true, true, false, false }, marks);
	}

	// The numpad types a dot: the answer reads the same where the culture writes a comma.
	[Fact]
	public void AnAnswerTypedWithADotReadsTheSameInACommaCulture()
	{
		Tables.Load();
		CalculusFormulas2 formulas = EngineHost.CreatePlaceholder("CalculusCultureTest").AddComponent<CalculusFormulas2>();
		formulas.SetFormulaSet(new[] { "V" });
		((UILabel[])typeof(CalculusFormulas2).GetField("formulaLabel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(formulas))[0].text = "12.5";
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try { Assert.Equal(new[] { 12.5 }, formulas.GetValues()); }
		finally { CultureInfo.CurrentCulture = culture; }
	}

	// The right values of a question from what it shows: the solid's name and its given values,
	// through the tables' formulas.
	static double[] RightValues(string shown)
	{
		Tables.Load();
		Geometry geo = GeometryData.geometries.Values.First(g => g.Name == Line(shown, "ExerciseCalculusGUI/NameLabel"));
		var values = new Dictionary<string, double>();
		foreach (string label in shown.Split('\n').Where(l => l.Contains("/VariablesBox/VariableLabel")))
		{
			string[] given = label.Substring(label.IndexOf(": ") + 2).Split(" = ");
			string key = geo.variables.First(v => Language.Get(v, "VariablesFormulas") == given[0]);
			values[key] = double.Parse(given[1].Replace("cm", ""), CultureInfo.InvariantCulture);
		}
		var formulas = new FormulaUtils();
		return geo.formulas.Select(code => formulas.Calculate(new FormulaClass(code switch
		{
			"V" => geo.volumeFormulaEval,
			"A" => geo.areaFormulaEval,
			"F" => GeometryData.faces[geo.faceGeneral].areaFormulaEval,
			"B" => GeometryData.faces[geo.faceBase].areaFormulaEval,
			"L" => GeometryData.faces[geo.faceLateral].areaFormulaEval,
			_ => GeometryData.faces[geo.faceLateral2].areaFormulaEval,
		}), values)).ToArray();
	}

	static string Line(string shown, string path) =>
		shown.Split('\n').First(l => l.Contains(path + ": ")).Split(": ", 2)[1];

	static string Numpad(int slot, double value) =>
		$"click FormulaInput{slot}/ButtonSendMessage\n" + string.Concat(Tenth(value).Select(c => "click Numpad/" + (c == '.' ? "DOT" : c.ToString()) + "\n"));

	static string Keyboard(int slot, double value) =>
		$"click FormulaInput{slot}/ButtonSendMessage\n" + string.Concat(Tenth(value).Select(c => "key " + (c == '.' ? "KeypadPeriod" : "Keypad" + c) + "\n"));

	static string Tenth(double value) => Math.Round(value, 1).ToString("0.0", CultureInfo.InvariantCulture);
}
