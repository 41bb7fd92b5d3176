using Xunit;

/// <summary>The start and the menus, through the program as the host starts it.</summary>
public class MenuTests
{
	[Fact]
	public void StartReachesTheMainMenuWithItsTitle()
	{
		string output = HostRun.Run("show");
		Assert.Contains("/UI Root/MainMenuGUI/HeaderLabel: SOLID GEOMETRY", output);
		Assert.Contains("MainMenuGUI/LearnButton/UILabel: LEARN", output);
	}
}
