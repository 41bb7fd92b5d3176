/*
 * Drives the start screen and menus through the host: reaching the main menu, going into Learn and
 * back, the cover and its play event, the bar's back and home buttons, the sound toggle, and the
 * loading overlay. CoverPlayTests calls the cover's Init directly in process.
 */
using System;
using quarolio.pelvezo.utils;
using UnityEngine;
using Xunit;

/// <summary>The start and the menus, through the program as the host starts it.</summary>
public class MenuTests
{
	// The output of each `show`, in order.
	static string[] Shows(string commands) =>
		HostRun.Run(commands).Split("== show", StringSplitOptions.None)[1..];

	[Fact]
	public void StartReachesTheMainMenuWithItsTitle()
	{
		string output = HostRun.Run("show");
		Assert.Contains("/UI Root/MainMenuGUI/HeaderLabel: SOLID GEOMETRY", output);
		Assert.Contains("MainMenuGUI/LearnButton/UILabel: LEARN", output);
	}

	[Fact]
	public void LearnToAFamilyScreenAndEscapeBackToTheMainMenu()
	{
		string[] s = Shows("click LearnButton\nshow\nclick PrismFamily/ButtonSendMessage\nshow\nkey escape\nshow\nkey escape\nshow");
		Assert.Contains("LearnMenuGUI/HeaderLabel: CHOOSE A FAMILY", s[0]);
		Assert.Contains("LearnMenuGUI/RevolutionFamily/UILabel: BODIES OF REVOLUTION", s[0]);
		Assert.DoesNotContain("LearnMenuGUI", s[1]);
		Assert.DoesNotContain("MainMenuGUI", s[1]);
		Assert.Contains("LearnMenuGUI/HeaderLabel: CHOOSE A FAMILY", s[2]);
		Assert.Contains("MainMenuGUI/HeaderLabel: SOLID GEOMETRY", s[3]);
		Assert.DoesNotContain("LearnMenuGUI", s[3]);
	}

	[Fact]
	public void EscapeAtTheMainMenuGoesToTheCoverAndPlayBringsTheMenuBack()
	{
		// Escape at the main menu leaves for the cover; sending Init with the UI Root stands for
		// pressing play.
		string[] s = Shows("key escape\nshow\nsend GeometryMainMenuActivity Init UI Root\nshow\nclick LearnButton\nshow");
		Assert.DoesNotContain("MainMenuGUI", s[0]);
		Assert.Contains("MainMenuGUI/HeaderLabel: SOLID GEOMETRY", s[1]);
		Assert.Contains("LearnMenuGUI/HeaderLabel: CHOOSE A FAMILY", s[2]);
	}

	// Home must empty the history down to the main menu: a later escape there goes to the cover.
	[Fact]
	public void TheBarsBackAndHomeButtonsGoBackOneScreenAndHome()
	{
		string[] s = Shows("click LearnButton\nclick PrismFamily/ButtonSendMessage\nclick backButton\nshow\n"
			+ "click RegularFamily/ButtonSendMessage\nclick homeButton\nshow\nkey escape\nshow");
		Assert.Contains("LearnMenuGUI/HeaderLabel: CHOOSE A FAMILY", s[0]);
		Assert.Contains("MainMenuGUI/HeaderLabel: SOLID GEOMETRY", s[1]);
		Assert.DoesNotContain("LearnMenuGUI", s[1]);
		// Home left only the main menu in history, so escape goes to the cover and the show prints
		// nothing.
		Assert.Equal("", s[2].Trim());
	}

	[Fact]
	public void TheSoundToggleIsKeptWhenOptionsOpenAgain()
	{
		string[] s = Shows("click OptionsButton\nshow\nclick SoundToggle\nkey escape\nclick OptionsButton\nshow");
		Assert.Contains("OptionsGUI/SoundToggle/UILabel: Sound: on", s[0]);
		Assert.Contains("OptionsGUI/SoundToggle/UILabel: Sound: off", s[1]);
	}

	[Fact]
	public void TheLoadingOverlayShowsThenFadesAndHidesItself()
	{
		string[] s = Shows("click ExercisesButton\nclick TrueButton\nclick ExerciseTFConfigurationGUI/FamilyBox/PrismCheck\n"
			+ "click ExerciseTFConfigurationGUI/StartButton/ButtonSendMessage\nshow\nwait 2\nshow");
		// The overlay shows straight after start and is gone once the wait lets it fade.
		Assert.Contains("/UI Root/LoadingGUI/LoadingLabel: Loading...", s[0]);
		Assert.DoesNotContain("LoadingGUI", s[1]);
	}
}

/// <summary>The cover's play event, called directly.</summary>
[Collection("engine")]
public class CoverPlayTests
{
	[Fact]
	public void PlayShowsTheUiRootAgainWithInputOn()
	{
		GameObject holder = new GameObject("cover play test");
		// The holder and the root start inactive and input starts off, so the asserts show that
		// Init itself turns them on.
		holder.SetActive(false);
		GeometryMainMenuActivity menu = holder.AddComponent<GeometryMainMenuActivity>();
		GameObject uiRoot = new GameObject("cover play test root");
		uiRoot.SetActive(false);
		InputBase.instance.enabled = false;
		menu.Init(uiRoot);
		Assert.True(uiRoot.activeSelf);
		Assert.True(InputBase.instance.enabled);
		UnityEngine.Object.Destroy(holder);
		UnityEngine.Object.Destroy(uiRoot);
	}
}
