using UnityEngine;
using Xunit;

public class LaunchTests
{
	[Fact]
	public void FirstLaunchSeedsTheSaveAndShowsTheMainMenu()
	{
		Play.ToMenu();
		Assert.Equal(2, PlayerPrefs.GetInt("GameDataSave"));
		Assert.True(Play.Shows("Tournaments"));
	}
}
