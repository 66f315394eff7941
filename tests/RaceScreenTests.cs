/*
 * Checks the race's result, pause and crash screens by racing a track through RaceTests.Race and
 * clicking their buttons, then checks the scene and prefs they leave behind.
 */
using UnityEngine;
using Xunit;

/// <summary>The race's screen (GUIController) and the way back to the menu.</summary>
public class RaceScreenTests
{
	/// <summary>
	/// Looked up anew on each read, so they find the objects of whichever scene is loaded after a
	/// click.
	/// </summary>
	static GameInfo Info { get { return Play.Get<GameInfo>("Manager"); } }
	static GameGUI Menu { get { return Play.Get<GameGUI>("Main Camera"); } }

	/// <summary>
	/// Crosses the start gate, rides 50 frames, crosses the finish, then waits 100 frames for the
	/// result screen to be drawn.
	/// </summary>
	static void Finish()
	{
		Play.Do("trigger Start Moto", "frames 50", "trigger Finish Moto");
		Play.Frames(100);
	}

	[Fact]
	public void AFinishedRaceGoesBackToTheTrackListWithTheNextTrackOpen()
	{
		RaceTests.Race();
		Finish();
		Assert.True(Play.Shows("Gold") && Play.Shows(Info.timerFormatted));
		Assert.NotNull(Play.Item("Next"));
		Play.Click("Tracks");
		Play.Frames(10);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal("Track", Menu._GlobalPos);
		Assert.True(Play.Shows("2/2"));
		Assert.Equal(0, PlayerPrefs.GetInt("ReturnAfterTrack"));
	}

	[Fact]
	public void NextStartsTheNextTrackAsItsCardDoes()
	{
		RaceTests.Race();
		Finish();
		Play.Click("Next");
		Assert.Equal(3, Application.loadedLevel);
		// Next stores index 1 and the name Valley before the loader runs, and 150 frames later
		// scene 1 is loaded.
		Assert.Equal(1, PlayerPrefs.GetInt("LevelInTournament"));
		Assert.Equal("Valley", PlayerPrefs.GetString("LoadLevelName"));
		Play.Frames(150);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void APauseStopsTheTimeUntilResumed()
	{
		RaceTests.Race();
		Play.Do("trigger Start Moto", "frames 50");
		Play.Click("Pause");
		float paused = Info.currentTime;
		Play.Frames(100);
		Assert.Equal(paused, Info.currentTime);
		Assert.Equal(0, Time.timeScale);
		Play.Click("Resume");
		Play.Frames(50);
		// The 50 frames after Resume add about one second, which puts each frame at 0.02 s of race
		// time.
		Assert.Equal(paused + 1, Info.currentTime, 1);
	}

	[Fact]
	public void ACrashRestartsTheRaceOrGoesBackToTheMainMenu()
	{
		RaceTests.Race();
		Play.Do("collide " + RaceTests.Head + " Ground 1", "frames 1");
		Assert.True(Play.Shows("Crash"));
		Play.Click("Restart");
		Assert.Equal(1, Application.loadedLevel);
		Assert.False(Play.Get<MyTerrain>("Main Camera").DeadTime);
		Assert.True(Play.Get<Controller2D>("Moto").enabled);

		Play.Do("collide " + RaceTests.Head + " Ground 1", "frames 1");
		Play.Click("Main menu");
		Play.Frames(10);
		Assert.Equal("MainMenu", Menu.menuPosition);
		Assert.True(Play.Shows("Tournaments"));
	}
}
