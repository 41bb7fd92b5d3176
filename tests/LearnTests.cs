/*
 * Drives the Learn screens through the host, one process per test. OpenSolid builds the script
 * that opens a solid from its family screen. Formulas rebuilds the formula panel's printed labels
 * into whole formulas. The tests check the visor header and description, the formula panel, the
 * family graph popup, the oblique twin swap, the fact popup, and the visor tutorial.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The Learn part through the program: family screens, the family graph and the visor.</summary>
public class LearnTests
{
	const string Visor = "/UI Root/VisorGUI/";
	const string Description = Visor + "PanelDescription/ScrollviewDescription/";

	/// <summary>
	/// Clicks Learn and the family's button, then sends the solid id to the family activity's
	/// selection method.
	/// </summary>
	static string OpenSolid(string family, string id) =>
		"click LearnButton\nclick " + family + "Family/ButtonSendMessage\nsend Family" + family + "Activity selectionButtonMethod " + id + "\n";

	/// <summary>The formula panel's formulas, one string each, its tokens joined and a fraction's bar written "/".</summary>
	static List<string> Formulas(string output)
	{
		const string box = Visor + "PanelFormula/ScrollviewFormula/FormulaBox/";
		string all = "", previous = "";
		// Labels are joined in printed order, so the panel's print order decides the formula text.
		foreach (string line in output.Split('\n').Where(l => l.StartsWith(box)))
		{
			int colon = line.IndexOf(": ", box.Length);
			string path = line.Substring(box.Length, colon - box.Length);
			// A "/" goes in only when entering the fraction's bottom from outside it, so a bottom
			// of several labels gets one bar.
			if (path.StartsWith("Fraction/Bottom/") && !previous.StartsWith("Fraction/Bottom/")) all += "/";
			all += line.Substring(colon + 2);
			previous = path;
		}
		// The lookahead splits before each "A = " or "V = " and keeps the prefix; the empty
		// leading piece is dropped.
		return Regex.Split(all, "(?=[AV] = )").Where(f => f.Length > 0).ToList();
	}

	[Fact]
	public void FamilyBoxOpensTheSolidInTheVisorAndEscapeLeavesIt()
	{
		string output = HostRun.Run(OpenSolid("Prism", "geo6") + "show\nclick DescriptionButton\nwait 2\nshow\nkey escape\nwait 1\nshow");
		// shows[0] is the text before the first show, so shows[1] is the first show's output.
		string[] shows = output.Split("== show");
		Assert.Contains(Visor + "HeaderLabel: TRIANGULAR PRISM", shows[1]);
		Assert.DoesNotContain("PanelDescription/", shows[1]);
		Assert.Contains(Description + "ContentBox/UILabel: A prism whose two bases are equilateral triangles and whose lateral faces are rectangles.", shows[2]);
		Assert.Contains(Description + "ContentBox/UILabel: - Vertices: 6", shows[2]);
		Assert.Contains(Description + "ContentBox/UILabel: - Faces: 5", shows[2]);
		Assert.Contains(Description + "ContentBox/UILabel: - Edges: 9", shows[2]);
		Assert.Contains(Description + "CompositionBox/nameLabel: BASES", shows[2]);
		Assert.Contains(Description + "CharacteristicBox/UILabel: - It is a prism.", shows[2]);
		Assert.DoesNotContain("VisorGUI", shows[3]);
	}

	[Theory]
	[InlineData("Regular", "geo2", "A = 6 a2", "V = a3")]
	[InlineData("Prism", "geo6", "A = 3 a2/2 + 3 a h", "V = 3 a2 h/4")]
	[InlineData("Pyramid", "geo30", "A = AB + 6 AL", "V = AB h/3")]
	[InlineData("Revolution", "geo48", "A = 2 π r2 + 2 π r h", "V = π r2 h")]
	public void FormulaPanelShowsTheSolidsAreaAndVolume(string family, string id, string area, string volume)
	{
		// The wait gives the formula panel time to open before show.
		string output = HostRun.Run(OpenSolid(family, id) + "click FormulaButton\nwait 2\nshow");
		List<string> formulas = Formulas(output);
		Assert.Contains(area, formulas);
		Assert.Contains(volume, formulas);
		Assert.Contains(Visor + "PanelFormula/ScrollviewFormula/ContentBox/UILabel: Volume of the solid", output);
	}

	[Fact]
	public void GraphNodeTapShowsItsFamilyAndASecondTapHidesIt()
	{
		const string popup = "/UI Root/FamilyGraphGUI/Popup/";
		// The second tap on the same label hides the popup; escape then returns to the Learn menu.
		string output = HostRun.Run("click LearnButton\nclick GraphButton\nclick FamilyGraphGUI/PyramidLabel\nwait 1\nshow\n" +
			"click FamilyGraphGUI/PyramidLabel\nwait 1\nshow\nkey escape\nwait 1\nshow");
		string[] shows = output.Split("== show");
		Assert.Contains(popup + "NameLabel: PYRAMIDS", shows[1]);
		Assert.Contains(popup + "DescriptionLabel: ", shows[1]);
		Assert.DoesNotContain(popup, shows[2]);
		Assert.Contains("/UI Root/LearnMenuGUI/HeaderLabel: CHOOSE A FAMILY", shows[3]);
	}

	[Fact]
	public void ObliqueButtonSwapsToTheTwinAndBack()
	{
		string output = HostRun.Run(OpenSolid("Revolution", "geo44") + "click DescriptionButton\nwait 2\nclick ObliqueButton\nshow\nclick ObliqueButton\nshow");
		string[] shows = output.Split("== show");
		Assert.Contains(Visor + "HeaderLabel: OBLIQUE CONE", shows[1]);
		Assert.DoesNotContain("PanelDescription/", shows[1]);
		Assert.Contains(Visor + "HeaderLabel: CONE", shows[2]);
	}

	[Fact]
	public void FactButtonShowsTheSolidsOwnTipFirstAndTheDimClosesIt()
	{
		string output = HostRun.Run(OpenSolid("Revolution", "geo44") + "click FactButton\nshow\nclick FactDim\nshow");
		string[] shows = output.Split("== show");
		Assert.Contains(Visor + "FactPopup/FactText: Unrolled, the lateral surface of a cone is a circular sector.", shows[1]);
		Assert.DoesNotContain("FactPopup", shows[2]);
	}

	[Fact]
	public void VisorTutorialShowsOnTheFirstVisitOnly()
	{
		// After the first visit closes the tutorial, opening another solid must not show it again.
		string output = HostRun.Run(OpenSolid("Regular", "geo2") + "show\nclick TutorialVisor\nkey escape\nwait 1\nsend FamilyRegularActivity selectionButtonMethod geo1\nshow");
		string[] shows = output.Split("== show");
		Assert.Contains("/UI Root/TutorialGUI/UnfoldTitle: UNFOLD", shows[1]);
		Assert.Contains(Visor + "HeaderLabel: TETRAHEDRON", shows[2]);
		Assert.DoesNotContain("TutorialGUI", shows[2]);
	}
}
