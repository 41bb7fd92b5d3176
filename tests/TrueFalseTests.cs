using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The true/false exercise: its round through the program, and the rule its questions follow.</summary>
[Collection("engine")]
public class TrueFalseTests
{
	// Exercise menu → true/false configuration with 2 exercises of 3 statements.
	const string Config = @"click ExercisesButton
click TrueButton
click ExerciseTFConfigurationGUI/ExercisesBox/ButtonSendMessage
click ExerciseTFConfigurationGUI/PopupExercises/ButtonLess
click ExerciseTFConfigurationGUI/PopupExercises/ButtonLess
click ExerciseTFConfigurationGUI/PopupExercises/ButtonLess
click ExerciseTFConfigurationGUI/PopupExercises/AcceptButton/Button
click ExerciseTFConfigurationGUI/CharacteristicsBox/ButtonSendMessage
click ExerciseTFConfigurationGUI/PopupCharacteristics/ButtonLess
click ExerciseTFConfigurationGUI/PopupCharacteristics/AcceptButton/Button
";
	const string Start = "click ExerciseTFConfigurationGUI/StartButton/ButtonSendMessage\n";
	const string Check = "click ExerciseTFGUI/CheckButton/ButtonSendMessage\n";
	const string Row = "/TFQuestionBoxScript/ScrollviewQuestion/TrueFalseBox/UILabel: ";

	[Fact]
	public void ARoundOfTwoEndsInTheResults()
	{
		Tables.Load();
		// Prisms and pyramids; the first question is left all false, which is wrong: every question has a true statement.
		string round = Config + "click ExerciseTFConfigurationGUI/FamilyBox/PrismCheck\nclick ExerciseTFConfigurationGUI/FamilyBox/PyramidCheck\n" + Start + Check + Check;
		string probe = HostRun.Run(round + "show");
		Assert.Contains("ExerciseTFGUI/HeaderBox/QuestionLabel: 2/2", probe);
		// The next question is to be checked, and the button says so.
		Assert.Contains("ExerciseTFGUI/CheckButton/UILabel: CHECK", probe);
		Assert.Contains("ExerciseTFGUI/CheckLabel: CHECK", probe);
		List<string> ids = probe.Split('\n').Where(l => l.Contains(Row))
			.Select(l => GeometryData.characteristics.Values.Single(c => c.Text == l.Substring(l.IndexOf(Row) + Row.Length).TrimEnd('\r')).id).ToList();
		Assert.Equal(3, ids.Count);

		// The solid is no label: the second question is answered as each solid of the tables would be, until one is judged right.
		IEnumerable<string> answers = GeometryData.geometries.Values
			.Select(g => string.Concat(ids.Select((id, i) => g.Characteristics.Any(c => c.id == id) ? "click TFQuestionBoxScript/ScrollviewQuestion/TrueFalseBox#" + (i + 1) + "\n" : "")))
			.Where(a => a.Length > 0).Distinct();
		string results = answers.Select(a => HostRun.Run(round + a + Check + "show\n" + Check + "show\nclick ExerciseTFGUI/PopupResults\n" + Check + Check + "show"))
			.FirstOrDefault(o => o.Contains("RightResultsLabelNumber: 1"));
		Assert.NotNull(results);
		Assert.Contains("ExerciseTFGUI/HeaderBox/ScoreNumberLabel: 200", results);
		Assert.Contains("MessageResults/WrongResultsLabelNumber: 1", results);
		Assert.Contains("MessageResults/ScoreResultsLabelNumber: 200", results);
		Assert.Matches("MessageResults/TimeResultsLabelNumber: 0:0[1-9]", results);
		// Closed and opened again with the check button, the results do not grade the last question twice.
		string again = results.Substring(results.LastIndexOf("== show"));
		Assert.Contains("RightResultsLabelNumber: 1", again);
		Assert.Contains("WrongResultsLabelNumber: 1", again);

		string reset = HostRun.Run(round + Check + Check + "click ExerciseTFGUI/MessageResults/ResetButton\nshow");
		Assert.Contains("ExerciseTFConfigurationGUI/ExercisesBox/ValueLabel: 2", reset.Substring(reset.LastIndexOf("== show")));
	}

	[Fact]
	public void StartWithNoFamilyIsRefused()
	{
		string output = HostRun.Run(Config + "click ExerciseTFConfigurationGUI/FamilyBox/PrismCheck\nclick ExerciseTFConfigurationGUI/FamilyBox/PrismCheck\n" + Start + "show");
		Assert.Contains("PopupGUI/PopupText: Pick at least one family to start.", output);
		Assert.DoesNotContain("ExerciseTFGUI/HeaderBox", output);
	}

	[Fact]
	public void TrueStatementsAreTheSolidsAndNoneShareAGroup()
	{
		Tables.Load();
		ExerciseTFUtils exercise = ExerciseTFUtils.getInstance();
		foreach (ExerciseTFUtils.Family family in new[] { ExerciseTFUtils.Family.REGULAR_POLYHEDRON, ExerciseTFUtils.Family.PYRAMID, ExerciseTFUtils.Family.REVOLUTION, ExerciseTFUtils.Family.PRISM })
			for (int n = 3; n <= 6; n++)
			{
				exercise.ConfigureExercise(new List<ExerciseTFUtils.Family> { family }, ExerciseTFUtils.Threshold.GENERAL, false, false, n, 2, 60);
				exercise.StartRound();
				for (int q = 0; q < 10; q++)
				{
					TFQuestionBoxScript box = EngineHost.CreatePlaceholder("TFQuestionBox").AddComponent<TFQuestionBoxScript>();
					exercise.SetGUI(box);
					exercise.CalculateNewExercise();
					Geometry geo = exercise.geo;
					Assert.Equal(family, geo.family == Geometry.Family.REV_BODY ? ExerciseTFUtils.Family.REVOLUTION
						: geo.polyType == Geometry.PolyType.REGULAR ? ExerciseTFUtils.Family.REGULAR_POLYHEDRON
						: geo.irregularPolyType == Geometry.IrregularPolyType.PRISM ? ExerciseTFUtils.Family.PRISM : ExerciseTFUtils.Family.PYRAMID);
					List<string> chars = box.GetChars();
					Assert.Equal(n, chars.Distinct().Count());
					List<string> groups = chars.Where(GeometryData.characteristicGroups.ContainsKey).SelectMany(c => GeometryData.characteristicGroups[c]).Where(g => g != "*").ToList();
					Assert.Equal(groups.Count, groups.Distinct().Count());

					// Answered by the tables the question is right; any one row changed makes it wrong.
					TrueFalseBoxScript[] rows = box.GetComponentsInChildren<TrueFalseBoxScript>();
					foreach (TrueFalseBoxScript row in rows)
						row.GetComponent<UIToggle>().value = geo.Characteristics.Any(c => c.id == row.id);
					Assert.True(exercise.CheckCorrectness());
					UIToggle one = rows[q % n].GetComponent<UIToggle>();
					one.value = !one.value;
					Assert.False(exercise.CheckCorrectness());
				}
			}
	}
}
