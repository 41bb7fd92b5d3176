using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The matrix ("guess") exercise: its grid rule, and a round through the program.</summary>
[Collection("engine")]
public class MatrixExerciseTests
{
	/// <summary>
	/// For every family and every count of characteristics: the cells that count as right are
	/// exactly the shown solids having every asked characteristic, and there is at least one.
	/// </summary>
	[Fact]
	public void RightCellsAreExactlyTheShownSolidsWithEveryAskedCharacteristic()
	{
		Tables.Load();
		Random.InitState(0);
		GameObject screen = EngineHost.CreatePlaceholder("MatrixGridTest");
		MatrixQuestionBoxScript questionBox = screen.GetComponentInChildren<MatrixQuestionBoxScript>();
		MatrixMatrixBoxScript grid = screen.GetComponentInChildren<MatrixMatrixBoxScript>();
		ExerciseMatrixUtils utils = ExerciseMatrixUtils.getInstance();
		utils.SetGUI(questionBox, grid);
		var byText = GeometryData.characteristics.Values.GroupBy(c => "- " + c.Text).ToDictionary(g => g.Key, g => g.First().id);

		for (int family = 0; family < (int)ExerciseMatrixUtils.Family.MAX_FAMILYTYPES; family++)
			for (int chars = 1; chars <= 4; chars++)
				for (int round = 0; round < 3; round++)
				{
					utils.ConfigureExercise(new List<ExerciseMatrixUtils.Family> { (ExerciseMatrixUtils.Family)family },
						ExerciseMatrixUtils.Threshold.GENERAL, false, false, chars, 5, 60);
					utils.CalculateNewExercise();
					EngineHost.RunFrame(); // the last question's labels are destroyed at the frame's end

					string[] asked = questionBox.parent.GetComponentsInChildren<UILabel>()
						.Where(l => l.name == "QuestionBox").Select(l => byText[l.text]).ToArray();
					Assert.Equal(chars, asked.Length);
					int right = 0;
					foreach (MatrixButtonScript cell in grid.matrixItem.Where(c => c.id != null))
					{
						bool hasAll = asked.All(a => GeometryData.geometries[cell.id].Characteristics.Any(c => c.id == a));
						// Left unselected, a cell counts as wrong only when its solid was to be picked.
						Assert.Equal(hasAll, !cell.checkCorrectness());
						if (hasAll) right++;
					}
					Assert.True(right > 0, "no right cell for family " + family + " with " + chars + " characteristics");
				}
	}

	/// <summary>The oblique and irregular-base options ban those solids when set, and only then.</summary>
	[Fact]
	public void ObliqueAndIrregularBaseOptionsBanThoseSolidsOnlyWhenSet()
	{
		Tables.Load();
		ExerciseMatrixUtils utils = ExerciseMatrixUtils.getInstance();
		FieldInfo banned = typeof(ExerciseMatrixUtils).GetField("bannedGeometries", BindingFlags.Instance | BindingFlags.NonPublic);
		var prisms = new List<ExerciseMatrixUtils.Family> { ExerciseMatrixUtils.Family.PRISM };

		utils.ConfigureExercise(prisms, ExerciseMatrixUtils.Threshold.GENERAL, false, false);
		List<Geometry> kept = GeometryData.geometries.Values.Where(g => !((List<string>)banned.GetValue(utils)).Contains(g.id)).ToList();
		Assert.Contains(kept, g => g.isOblique);
		Assert.Contains(kept, g => g.hasIrregularBase);

		utils.ConfigureExercise(prisms, ExerciseMatrixUtils.Threshold.GENERAL, true, true);
		kept = GeometryData.geometries.Values.Where(g => !((List<string>)banned.GetValue(utils)).Contains(g.id)).ToList();
		Assert.NotEmpty(kept);
		Assert.DoesNotContain(kept, g => g.isOblique || g.hasIrregularBase);
	}

	const string Start = @"click ExercisesButton
click GuessButton
click ExerciseMatrixConfigurationGUI/ExercisesBox/ButtonSendMessage
click ExerciseMatrixConfigurationGUI/PopupExercises/ButtonLess
click ExerciseMatrixConfigurationGUI/PopupExercises/ButtonLess
click ExerciseMatrixConfigurationGUI/PopupExercises/ButtonLess
click ExerciseMatrixConfigurationGUI/PopupExercises/AcceptButton/Button
click ExerciseMatrixConfigurationGUI/FamilyBox/PrismCheck
click ExerciseMatrixConfigurationGUI/StartButton/ButtonSendMessage
wait 1
";
	const string Check = "click ExerciseMatrixGUI/CheckButton/ButtonSendMessage\n";

	static string[] Lines(string output, string part) =>
		output.Split('\n').Where(l => l.Contains(part)).ToArray();

	/// <summary>
	/// A round of two: the first question answered by tapping exactly the right cells (worked out
	/// from the tables and what the first run shows; each run repeats the same questions), the
	/// second checked with nothing picked.
	/// </summary>
	[Fact]
	public void ARoundOfTwoEndsInTheResultsWithOneRightAndOneWrong()
	{
		Tables.Load();
		string first = HostRun.Run(Start + "show");
		Assert.Contains("/HeaderBox/QuestionLabel: 1/2", first);
		var byText = GeometryData.characteristics.Values.GroupBy(c => "- " + c.Text).ToDictionary(g => g.Key, g => g.First().id);
		string[] asked = Lines(first, "/parent/QuestionBox: ").Select(l => byText[l.Substring(l.IndexOf(": ") + 2).Trim()]).ToArray();
		string taps = "";
		foreach (string cell in Lines(first, "/MatrixMatrixBoxScript/MatrixItem-"))
		{
			string item = cell.Split('/')[4], geo = cell.Substring(cell.IndexOf('[') + 1).TrimEnd(']', '\r');
			if (asked.All(a => GeometryData.geometries[geo].Characteristics.Any(c => c.id == a)))
				taps += "click " + item + "/ButtonSendMessage\n";
		}
		Assert.NotEqual("", taps);

		string output = HostRun.Run(Start + taps + Check + "show\n" + Check + "wait 1\nshow\n" + Check + Check + "wait 1\nshow");
		string[] shows = output.Split("== show");
		Assert.Contains("/ExerciseMatrixGUI/CheckButton/UILabel: NEXT", shows[1]);
		Assert.Contains("/ExerciseMatrixGUI/CheckLabel: CHECK", shows[1]);
		Assert.DoesNotContain("/HeaderBox/ScoreNumberLabel: 0\n", shows[1]);
		Assert.Contains("/ExerciseMatrixGUI/CheckButton/UILabel: CHECK", shows[2]);
		Assert.Contains("/MessageResults/RightResultsLabelNumber: 1", shows[3]);
		Assert.Contains("/MessageResults/WrongResultsLabelNumber: 1", shows[3]);
		Assert.Contains("/MessageResults/ResultsTitleLabel: RESULTS", shows[3]);
	}

	/// <summary>A cell dropped on the visor surface opens the matrix visor; escape returns to the same question, asking nothing.</summary>
	[Fact]
	public void DragToTheVisorAndEscapeReturnsToTheSameQuestion()
	{
		string[] shows = HostRun.Run(Start + "show\ndrag MatrixItem-2 GeometryDragDropSurface\nshow\nkey escape\nshow").Split("== show");
		string[] question = Lines(shows[1], "/parent/QuestionBox: ");
		Assert.NotEmpty(question);
		Assert.Contains("/MatrixVisorGUI/HeaderLabel: GUESS THE SOLID", shows[2]);
		Assert.Empty(Lines(shows[2], "/parent/QuestionBox: "));
		Assert.Equal(question, Lines(shows[3], "/parent/QuestionBox: "));
		Assert.Equal(Lines(shows[1], "/MatrixItem-"), Lines(shows[3], "/MatrixItem-"));
		Assert.Contains("/HeaderBox/QuestionLabel: 1/2", shows[3]);
		Assert.DoesNotContain("PopupText", shows[3]);
		Assert.DoesNotContain("MatrixVisorGUI", shows[3]);
	}
}
