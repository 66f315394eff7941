using UnityEngine;
using Xunit;
using S = ClientScript.Status;

/// <summary>Job 17 and 20: the race's screen (GUIController) and the way back to the menu.</summary>
public class RaceScreenTests
{
	const string Head = "Moto/Biker/Rider/Body/Head";

	static GameInfo Info { get { return Play.Get<GameInfo>("Manager"); } }
	static GameGUI Menu { get { return Play.Get<GameGUI>("Main Camera"); } }

	/// <summary>The first tournament's first track card, as the player starts it, into the race.</summary>
	static void Race()
	{
		ClientScript.isPvP = false;
		Play.ToMenu();
		Play.Click("Tournaments");
		Play.Click(928, 560);
		Play.Click(928, 560);
		Play.Frames(150);
		Assert.Equal(1, Application.loadedLevel);
	}

	static void Finish()
	{
		Play.Do("trigger Start Moto", "frames 50", "trigger Finish Moto");
		Play.Frames(100);
	}

	[Fact]
	public void AFinishedRaceGoesBackToTheTrackListWithTheNextTrackOpen()
	{
		Race();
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
		Race();
		Finish();
		Play.Click("Next");
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelInTournament"));
		Assert.Equal("Valley", PlayerPrefs.GetString("LoadLevelName"));
		Play.Frames(150);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void APauseStopsTheTimeUntilResumed()
	{
		Race();
		Play.Do("trigger Start Moto", "frames 50");
		Play.Click("Pause");
		float paused = Info.currentTime;
		Play.Frames(100);
		Assert.Equal(paused, Info.currentTime);
		Assert.Equal(0, Time.timeScale);
		Play.Click("Resume");
		Play.Frames(50);
		Assert.Equal(paused + 1, Info.currentTime, 1);
	}

	[Fact]
	public void ACrashRestartsTheRaceOrGoesBackToTheMainMenu()
	{
		Race();
		Play.Do("collide " + Head + " Ground 1", "frames 1");
		Assert.True(Play.Shows("Crash"));
		Play.Click("Restart");
		Assert.Equal(1, Application.loadedLevel);
		Assert.False(Play.Get<MyTerrain>("Main Camera").DeadTime);
		Assert.True(Play.Get<Controller2D>("Moto").enabled);

		Play.Do("collide " + Head + " Ground 1", "frames 1");
		Play.Click("Main menu");
		Play.Frames(10);
		Assert.Equal("MainMenu", Menu.menuPosition);
		Assert.True(Play.Shows("Tournaments"));
	}

	[Fact]
	public void AnOnlineRaceIsLostOnACrashPlayedAgainWonAndLeftToTheLobby()
	{
		try
		{
			Play.ToMenu();
			Play.Click("Online");
			Play.Click("Create race");
			Play.Do("type 960 50 Bob");
			Play.Click("Track 2");
			Play.Click("Create");
			Play.Frames(300);
			Assert.True(Play.Shows("WAITING_OPPONENT"));
			Play.Do("server firstMess", "frames 1");
			Play.Click("Ready");
			Assert.Equal(S.WAITING_OPPONENT2, ClientScript.status);
			Play.Do("server ReadyAll");
			Assert.Contains("Send: Loose", Play.Printed(() => Play.Do("collide " + Head + " Ground 1")));
			Play.Do("server YouLoose", "frames 1");
			Assert.True(Play.Shows("LOOSE"));
			Assert.Contains("Send: Ready", Play.Printed(() => Play.Click("Again")));
			Assert.False(Play.Get<MyTerrain>("Main Camera").DeadTime);
			Play.Do("server ReadyAll");
			Finish();
			Play.Do("server YouWin", "frames 1");
			Assert.True(Play.Shows("WIN") && Play.Item("Again") != null);
			Assert.Contains("Send: LeftGame", Play.Printed(() => Play.Click("Leave")));
			Play.Frames(10);
			Assert.Equal(0, Application.loadedLevel);
			Assert.NotNull(Play.Item("Create race"));
		}
		finally
		{
			if (ClientScript.isPvP) ClientScript.Disconnect();
			ClientScript.status = S.NONE;
		}
	}
}
