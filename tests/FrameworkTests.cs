/*
 * Tests the framework classes in process. Page is a minimal Activity that marks itself opened or
 * closed. FreshManager resets the ActivityManager singleton before each navigation test, and those
 * tests expect init to put a screen in the manager's history. Other tests evaluate table formulas
 * with FormulaUtils, check Point's bonus curve, and check ListUtils.IsContained. Shared static
 * state is why the class sits in the "engine" collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The rules of the framework classes: navigation, open/close, formulas, points, lists.</summary>
[Collection("engine")]
public class FrameworkTests
{
	/// <summary>A screen as the game's activities write one.</summary>
	class Page : Activity
	{
		public override bool init()
		{
			// base.init returns false on a repeated call, and the state is then left as it was.
			if (!base.init()) return false;
			setState = State.OPENED;
			return true;
		}

		public override bool finish()
		{
			if (!base.finish()) return false;
			setState = State.CLOSED;
			return true;
		}
	}

	static Page Open(string name)
	{
		Page screen = new GameObject(name).AddComponent<Page>();
		screen.init();
		return screen;
	}

	// The manager is a process-wide singleton: each test starts from a new one.
	static ActivityManager FreshManager()
	{
		// Clears the private static _instance so that getInstance builds a new manager; if the
		// field is renamed, GetField returns null and this line throws.
		typeof(ActivityManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		return ActivityManager.getInstance();
	}

	[Fact]
	public void ActivityRefusesASecondInitOrFinish()
	{
		FreshManager();
		Page screen = new GameObject("screen").AddComponent<Page>();
		Assert.True(screen.init());
		Assert.False(screen.init());
		Assert.True(screen.finish());
		Assert.False(screen.finish());
	}

	[Fact]
	public void BackReopensThePreviousScreenAndAtTheRootAsksToExit()
	{
		ActivityManager manager = FreshManager();
		int exits = 0;
		manager.OnExitRequestTrigger += () => exits++;
		Page menu = Open("menu"), learn = Open("learn");
		// Closing menu first mirrors the game; back must then reopen it from history rather than
		// find it open.
		menu.finish(); // a menu closes itself when it opens the next screen
		manager.back();
		Assert.Equal(Activity.State.CLOSED, learn.state);
		Assert.Equal(Activity.State.OPENED, menu.state);
		Assert.Equal(0, exits);
		// At the root, back has no earlier screen and raises the exit request instead.
		manager.back();
		Assert.Equal(1, exits);
	}

	[Fact]
	public void BackAndHomeGoToTheirSubscribersFirst()
	{
		ActivityManager manager = FreshManager();
		int backs = 0, homes = 0;
		Page menu = Open("menu"), exercise = Open("exercise");
		manager.OnBackRequestTrigger += () => backs++;
		manager.OnHomeRequestTrigger += () => homes++;
		// With subscribers attached, the requests go to them, and exercise stays open.
		manager.back();
		manager.home();
		Assert.Equal((1, 1), (backs, homes));
		Assert.Equal(Activity.State.OPENED, exercise.state);
	}

	[Fact]
	public void HomeClosesAllButTheExceptionsAndReopensTheMainMenu()
	{
		ActivityManager manager = FreshManager();
		Page bar = new GameObject("bar").AddComponent<Page>();
		// Registered before init, so home leaves bar open while closing the others.
		manager.addActivityToExceptionList(bar);
		bar.init();
		Page menu = Open("menu"), family = Open("family");
		menu.finish();
		Page visor = Open("visor");
		manager.home();
		Assert.Equal(Activity.State.CLOSED, family.state);
		Assert.Equal(Activity.State.CLOSED, visor.state);
		Assert.Equal(Activity.State.OPENED, menu.state);
		Assert.Equal(Activity.State.OPENED, bar.state);
	}

	[Fact]
	public void FormulaTokensSplitTheTablesNotation()
	{
		Tables.Load();
		var fu = new FormulaUtils();
		// Pins how the tokenizer splits table notation: each symbol is its own token, and a
		// multi-digit number such as "12" stays one token.
		Assert.Equal(new[] { "{", "R", "<", "2", ">", "*", "a", "^", "3", "|", "12", "}" },
			fu.GetTokensFromExpression(GeometryData.geometries["geo1"].volumeFormulaDraw, false));
		Assert.Equal(new[] { "2", "*", "A", "_", "B", "+", "3", "*", "A", "_", "L" },
			fu.GetTokensFromExpression(GeometryData.geometries["geo6"].areaFormulaDraw.Split(';')[0]));
		Assert.Equal(new[] { "cm", "^", "3" }, fu.GetTokensFromExpression("cm^3"));
	}

	[Fact]
	public void FormulaValuesOfTableFormulas()
	{
		Tables.Load();
		var fu = new FormulaUtils();
		// Builds a FormulaClass from a table eval string and evaluates it with the given variable
		// values.
		Func<string, (string, double)[], double> calc = (id, vars) =>
			fu.Calculate(new FormulaClass(id), vars.ToDictionary(v => v.Item1, v => v.Item2));
		Geometry tetra = GeometryData.geometries["geo1"], pyramid = GeometryData.geometries["geo28"], frustum = GeometryData.geometries["geo46"];
		// Tetrahedron volume a³√2/12 with a = 2 is √2·8/12 ≈ 0.943, compared to 9 decimals.
		Assert.Equal(Math.Sqrt(2) * 8 / 12, calc(tetra.volumeFormulaEval, new[] { ("a", 2.0) }), 9);
		Assert.Equal(8 + 2 * Math.Sqrt(13) + 4 * Math.Sqrt(10), calc(pyramid.areaFormulaEval, new[] { ("a", 2.0), ("t", 4.0), ("h", 3.0) }), 9);
		// Frustum volume πh(r² + rs + s²)/3 with r = 2, s = 1, h = 3 gives π·3·7/3 = 7π.
		Assert.Equal(7 * Math.PI, calc(frustum.volumeFormulaEval, new[] { ("r", 2.0), ("s", 1.0), ("h", 3.0) }), 9);
	}

	/// <summary>Each formula the calculus exercise can ask evaluates with only the solid's own variables.</summary>
	[Fact]
	public void EveryAskedFormulaEvaluatesWithItsSolidsVariables()
	{
		Tables.Load();
		var fu = new FormulaUtils();
		foreach (Geometry geo in GeometryData.geometries.Values.Where(g => g.hasFormula))
		{
			// Every variable is set to 2.0; each formula must then give a positive, finite value.
			var values = geo.variables.ToDictionary(v => v, v => 2.0);
			foreach (string code in geo.formulas)
			{
				// V and A use the solid's own formulas; F, B and L map to its general, base and
				// lateral faces, and any other code to its second lateral face.
				string text = code == "V" ? geo.volumeFormulaEval : code == "A" ? geo.areaFormulaEval
					: GeometryData.faces[code == "F" ? geo.faceGeneral : code == "B" ? geo.faceBase : code == "L" ? geo.faceLateral : geo.faceLateral2].areaFormulaEval;
				double value = fu.Calculate(new FormulaClass(text), values);
				Assert.True(value > 0 && !double.IsInfinity(value), geo.id + " " + code + ": " + text);
			}
		}
	}

	[Fact]
	public void PointsKeepTheWholeBonusUntilItsWindowAndNoneAfter()
	{
		// These are static settings, so they stay changed for later tests in the collection.
		Point.bonus_time_init = 10;
		Point.bonus_time_finish = 30;
		// Up to bonus_time_init the whole bonus is kept; it then decreases, and from
		// bonus_time_finish on only basePoints remain.
		Assert.Equal(Point.getPoints(10), Point.getPoints(1));
		Assert.True(Point.getPoints(20) < Point.getPoints(10));
		Assert.True(Point.getPoints(20) > Point.getPoints(30));
		Assert.Equal(Point.basePoints, Point.getPoints(30));
		Assert.Equal(Point.basePoints, Point.getPoints(90));
	}

	[Fact]
	public void IsContainedWantsEveryItemInTheSet()
	{
		var set = new List<string> { "char1", "char2", "char3" };
		// Order does not matter; the result is true only if each item is in the set.
		Assert.True(ListUtils.getInstance().IsContained(new[] { "char3", "char1" }, set));
		Assert.False(ListUtils.getInstance().IsContained(new[] { "char1", "char4" }, set));
	}
}
