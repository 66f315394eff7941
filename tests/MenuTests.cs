using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static GameGUI Gui { get { return Play.Get<GameGUI>("Main Camera"); } }
	static GameData Data { get { return Play.Get<GameData>("GameData"); } }

	public MenuTests()
	{
		ClientScript.isPvP = false;
		ClientScript.status = ClientScript.Status.NONE;
	}

	/// <summary>Seeds a first save (Backspace wipes it only in the editor), keeps one button background across frames, loads the save on the next launch, wipes an old save with the notice; Escape quits.</summary>
	[Fact]
	public void LaunchSeedsLoadsAndWipesTheSave()
	{
		string prefs = Play.ToMenu();
		Assert.Equal(2, PlayerPrefs.GetInt("GameDataSave"));
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Assert.Equal(1, PlayerPrefs.GetInt("Music"));
		Assert.Equal(new[] { true, false, false, false }, PlayerPrefsX.GetBoolArray("Data_itemIsMine"));
		Assert.Equal(new[] { true, false, false, false }, PlayerPrefsX.GetBoolArray("WheelData_itemIsMine"));
		Assert.Equal(2, PlayerPrefsX.GetBoolArray("BonuseTourFirst").Length);
		Assert.Equal(new[] { false, true }, PlayerPrefsX.GetBoolArray("PackOpenSet"));
		Assert.True(Play.Shows("Tournaments"));
		Play.Do("key Backspace");
		Assert.Equal(2, PlayerPrefs.GetInt("GameDataSave"));
		Texture background = Gui.GreenBtn.normal.background;
		Play.Frames(1);
		Assert.Same(background, Gui.GreenBtn.normal.background);

		GameData.MyGold = 345;
		GameData.SaveCurrency();
		Data.SetBuyBike(2);
		Data._TurnamentData[0].Tracks[0]._itemLevelPosition = 1;
		Data.SetDataTour();
		Play.Do("quit");
		GameData.MyGold = 0;
		Play.ToMenu(prefs);
		Assert.Equal(345, GameData.MyGold);
		Assert.True(Data._BikeData[2]._itemBought);
		Assert.Equal(1, Data._TurnamentData[0].Tracks[0]._itemLevelPosition);

		PlayerPrefs.SetInt("GameDataSave", 1);
		Play.Do("quit");
		Play.ToMenu(prefs);
		Assert.Equal(-1, PlayerPrefs.GetInt("GameDataSave"));
		Assert.Empty(PlayerPrefsX.GetBoolArray("Data_itemBought"));
		Assert.True(Play.Shows(Gui.InfoLangText[11]));
		Play.Do("quit");
		Play.ToMenu(prefs);
		Assert.Equal(500, GameData.MyBrilliant);

		Play.ToMenu();
		Play.Do("key Escape");
		Assert.True(EngineHost.QuitRequested);
	}

	/// <summary>The tournament carousel by arrow, keys and drag, the locked notice, an open tournament's tracks, back and Escape.</summary>
	[Fact]
	public void TournamentCarouselOpensTracks()
	{
		Play.ToMenu();
		Play.Click("Tournaments");
		Assert.True(Play.Shows("1/2"));
		Play.Click(1700, 500);
		Assert.True(Play.Shows("2/2"));
		Play.Do("key LeftArrow");
		Assert.True(Play.Shows("1/2"));
		Play.Do("touch 1000 500 Began", "touch 800 500 Moved", "touch 800 500 Ended");
		Assert.True(Play.Shows("2/2"));

		Play.Click("Pro");
		Assert.True(Play.Shows(Gui.HelpText[30]));
		Play.Click("ОК");
		Assert.False(Play.Shows(Gui.HelpText[30]));

		Play.Do("key A");
		Play.Click(900, 500);
		Assert.True(Play.Shows("1/2") && !Play.Shows("Rookie"));
		Play.Do("key Escape");
		Assert.True(Play.Shows("Rookie"));
		Play.Click(900, 500);
		Play.Click("");
		Assert.True(Play.Shows("Rookie"));
		Play.Do("key Escape");
		Assert.True(Play.Shows("Tournaments"));
	}

	/// <summary>A track card stores the race's keys and opens the loader, whose bar runs to 100 and loads the race.</summary>
	[Fact]
	public void TrackCardLoadsTheRaceThroughTheLoader()
	{
		Play.ToMenu();
		Data._TurnamentData[0].Tracks[1]._itemOpened = true;
		PlayerPrefs.SetInt("Tournament", 1);
		Play.Click("Tournaments");
		Play.Click(900, 500);
		Play.Do("key RightArrow");
		Play.Click(900, 500);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelLoad"));
		Assert.Equal(0, PlayerPrefs.GetInt("Tournament"));
		Assert.Equal(1, PlayerPrefs.GetInt("LevelInTournament"));
		Assert.Equal(1, PlayerPrefs.GetInt("NowLoadInt"));
		Assert.Equal("Valley", PlayerPrefs.GetString("LoadLevelName"));
		LoaderGUI loader = Play.Get<LoaderGUI>("Main Camera");
		Play.Frames(99);
		Assert.Equal(3, Application.loadedLevel);
		Play.Frames(2);
		Assert.Equal(100f, loader._load);
		Assert.Equal(1, Application.loadedLevel);
	}

	/// <summary>The profile shows currencies, deaths, bikes (a hidden one not bought left out) and wheels owned, tracks won and a tournament's time.</summary>
	[Fact]
	public void ProfileShowsTheProgress()
	{
		Play.ToMenu();
		GameData.MyGold = 1234;
		GameData.MyBrilliant = 56;
		PlayerPrefs.SetInt("DeadCount", 78);
		Data.SetBuyBike(2);
		Data.SetBuyWheel(3);
		GameData.TrackData[] rookie = Data._TurnamentData[0].Tracks;
		rookie[0]._itemLevelPosition = 1;
		rookie[0]._itemPositionTime = 10.5f;
		rookie[1]._itemPositionTime = 20f;
		Play.Click("Profile");
		foreach (string text in new[] { "1234", "56", "78", "2/4", "1/4", "00:00:30:500" })
			Assert.True(Play.Shows(text), text);
		Assert.Equal(2, EngineHost.LastGUI.Count(i => i.Text == "2/4"));
		Play.Click("");
		Assert.True(Play.Shows("Tournaments"));
		Data.SetHideBike(3);
		Play.Click("Profile");
		Assert.True(Play.Shows("2/3"));
	}

	/// <summary>The music and sound switches mute the menu, the control style is stored, FAQ and Facebook open their pages.</summary>
	[Fact]
	public void SettingsSwitchSoundAndOpenLinks()
	{
		Play.ToMenu();
		Play.Click("");
		Play.Click(635, 270);
		Play.Click(635, 390);
		Assert.Equal(0, PlayerPrefs.GetInt("Music"));
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.False(Play.Get<SoundController>("SoundControlle").MainMusic.enabled);
		Assert.Equal(0f, Gui.ButtonSound.volume);
		Play.Click(635, 390);
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Play.Click(1295, 700);
		Assert.Equal(1, PlayerPrefs.GetInt("Control"));
		Play.Click(645, 700);
		Assert.Equal(0, PlayerPrefs.GetInt("Control"));
		Assert.Contains("OpenURL: https://community.example/faq", Play.Printed(() => Play.Click("FAQ")));
		Assert.Contains("OpenURL: https://www.facebook.com/dialog/feed", Play.Printed(() => Play.Click("FACEBOOK")));
		Play.Click(Gui.HelpButtonText[0]);
		Assert.True(Play.Shows("Tournaments"));
	}

	/// <summary>The Facebook share on the main menu pays 12 crystals once and saves them.</summary>
	[Fact]
	public void FacebookShareRewardsOnce()
	{
		Play.ToMenu();
		GameData.MyBrilliant = 5;
		Assert.Contains("OpenURL: https://www.facebook.com/dialog/feed", Play.Printed(() => Play.Click("FB_Bg")));
		Assert.Equal(17, GameData.MyBrilliant);
		Assert.Equal(17, PlayerPrefs.GetInt("BrilliantCount"));
		Assert.Null(Play.Item("FB_Bg"));
		Play.Click(1500, 1000);
		Assert.Equal(17, GameData.MyBrilliant);
	}

	/// <summary>GameData.SetMineBike: an index of 100 or more fits the bike 100 below it.</summary>
	[Fact]
	public void SetMineBikeTakesOffTheHundredOffset()
	{
		Play.ToMenu();
		Data.SetMineBike(102);
		Assert.Equal(new[] { false, false, true, false }, PlayerPrefsX.GetBoolArray("Data_itemIsMine"));
		Assert.Equal(3, PlayerPrefs.GetInt("MotoNum"));
		Assert.True(Data._BikeData[2]._itemIsMine);
	}
}
