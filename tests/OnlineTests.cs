/*
 * Checks the online mode through the player's clicks. Each test opens the lobby from the menu,
 * plays the server's side with "server ..." commands, and reads what the client sends from the
 * "Send: ..." lines it prints. ClientScript keeps its status, isPvP and connection as static state
 * that outlives a test, so Dispose puts that state back after each one.
 */
using System;
using System.Collections;
using Example;
using PlayerIOClient;
using UnityEngine;
using Xunit;
using S = ClientScript.Status;

public class OnlineTests : IDisposable
{
	/// <summary>
	/// The second player's connection. Only RivalParty's join callback sets it, and Dispose
	/// disconnects it when a test opened one.
	/// </summary>
	Connection rival;

	// Leaves no connection, party or online status to the next test.
	public void Dispose()
	{
		// Disconnects only while isPvP is set, then forces the status to NONE, so a test that
		// ended mid-race does not leak its online state into the next one.
		if (ClientScript.isPvP) ClientScript.Disconnect();
		ClientScript.status = S.NONE;
		rival?.Disconnect();
		// A test command switches Silent on, and it would stay set for later tests unless it is
		// reset here.
		Connection.Silent = false;
	}

	internal static void Lobby()
	{
		Play.ToMenu();
		Play.Click("Online");
	}

	// Another player's party, kept by the server stand-in.
	void RivalParty()
	{
		// rival is set only inside the join callback, so the Send below needs that callback to
		// have run before Connect returns.
		PlayerIO.Connect("game", "Public", "Alice", null, null, c => c.Multiplayer.CreateJoinRoom("waiting0", "WaitingRoom", true, null, null, con => rival = con, e => { }), e => { });
		rival.Send("Create", 0, 2, "Dunes", "Alice");
	}

	internal static void CreateParty()
	{
		Play.Click("Create race");
		Play.Do("type 960 50 Bob");
		Play.Click("Track 2");
	}

	[Fact]
	public void CreatingAPartySendsItAndTheLoaderLoadsTheOnlineRace()
	{
		Lobby();
		CreateParty();
		Assert.Contains("Send: Create 1 1 Valley Bob", Play.Printed(() => Play.Click("Create")));
		Assert.Equal(S.WAITING_OPPONENT, ClientScript.status);
		Assert.Equal(3, Application.loadedLevel);
		Play.Frames(300);
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void TheLobbyListsPartiesGoesBackAndJoinsOne()
	{
		Lobby();
		RivalParty();
		Assert.Contains("Send: GetListParty", Play.Printed(() => Play.Click("Refresh")));
		Assert.NotNull(Play.Item("Alice : Dunes"));
		Play.Click("Back");
		Assert.False(ClientScript.isPvP);
		Play.Click("Online");
		Assert.Contains("Send: Connect", Play.Printed(() => Play.Click("Alice : Dunes")));
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal("Dunes", PlayerPrefs.GetString("LoadLevelName"));
		Assert.Equal(4, PlayerPrefs.GetInt("LevelLoad"));
	}

	[Fact]
	public void AnUnansweredPingDropsTheLobbyWithANotice()
	{
		Lobby();
		Play.Do("set Connection.Silent true");
		Play.Frames(600);
		Assert.False(ClientScript.isPvP);
		Assert.True(Play.Shows("Connection to the server lost"));
		Play.Click("OK");
		Assert.NotNull(Play.Item("Tournaments"));
	}

	[Fact]
	public void TheOnlineRaceSendsTheBikeAndMovesTheOpponentOverTheTrack()
	{
		Lobby();
		CreateParty();
		Play.Do("set ClientScript.enemyBike null");
		Play.Click("Create");
		Play.Do("server SinToClient 59.73 0 0 1 0 0 0");
		Assert.Equal(S.GAME, ClientScript.status);
		Play.Frames(300);
		Play.Do("server SinToClient 59.73 0 0 1 0 0 0", "set Moto.Transform.position 20,3");
		Assert.Equal(S.GAME, ClientScript.status);
		Assert.Contains("Send: SinToServer 20 3 0 ", Play.Printed(() => Play.Frames(100)));
		Vector3 enemy = Commands.FindObject("Enemy").transform.position;
		Assert.Equal(60, enemy.x, 0.01);
		// The sent y of 3 is expected back scaled by 6.25/7 and raised by 1.2, which gives about
		// 3.88.
		Assert.Equal(3 * 6.25 / 7 + 1.2, enemy.y, 0.01);
		Assert.Contains("Send: Win", Play.Printed(() => Play.Do("trigger Finish Moto")));
	}

	/// <summary>The race's screen online: waiting, ready, a crash lost, again, a win, and leave to the lobby.</summary>
	[Fact]
	public void AnOnlineRaceIsLostOnACrashPlayedAgainWonAndLeftToTheLobby()
	{
		Lobby();
		CreateParty();
		Play.Click("Create");
		Play.Frames(300);
		Assert.True(Play.Shows("WAITING_OPPONENT"));
		Play.Do("server firstMess", "frames 1");
		Play.Click("Ready");
		Assert.Equal(S.WAITING_OPPONENT2, ClientScript.status);
		Play.Do("server ReadyAll");
		Assert.Contains("Send: Loose", Play.Printed(() => Play.Do("collide " + RaceTests.Head + " Ground 1")));
		Play.Do("server YouLoose", "frames 1");
		Assert.True(Play.Shows("LOOSE"));
		Assert.Contains("Send: Ready", Play.Printed(() => Play.Click("Again")));
		// Again clears the crash flag left by the head hit, so that crash does not carry into the
		// rematch.
		Assert.False(Play.Get<MyTerrain>("Main Camera").DeadTime);
		Play.Do("server ReadyAll", "trigger Finish Moto", "server YouWin", "frames 1");
		Assert.True(Play.Shows("WIN") && Play.Item("Again") != null);
		Assert.Contains("Send: LeftGame", Play.Printed(() => Play.Click("Leave")));
		Play.Frames(10);
		Assert.Equal(0, Application.loadedLevel);
		Assert.NotNull(Play.Item("Create race"));
	}

	[Fact]
	public void ServerMessagesSetTheOnlineStatus()
	{
		Play.Launch();
		ClientScript.Connect("Racer");
		Assert.Equal(S.CREATEPARTY, ClientScript.status);
		// The messages are sent in turn and each is checked against the status it should leave, so
		// every step starts from the status the one before it set.
		foreach ((string message, S status) in new[] { ("CreateNewRoom", S.WAITING_OPPONENT), ("ReadyAll", S.GAME), ("YouLoose", S.LOOSE), ("YouWin", S.WIN), ("ChangeRoom", S.CREATEPARTY), ("ChoosesStart 3 7", S.CONNECTING) })
		{
			Play.Do("server " + message);
			Assert.Equal(status, ClientScript.status);
		}
		// The 7 sent back matches the second number of the earlier ChoosesStart 3 7.
		Assert.Contains("Send: startRaceW 7 ", Play.Printed(() => Play.Do("server firstMess")));
		Assert.Equal(S.ANSWER_READY, ClientScript.status);
		Play.Do("server startRaceToClient 2 3");
		Assert.Equal((2, 3), (ClientScript.enemyMotoNum, ClientScript.enemyWheelNum));
		// The fields after the leading 1 fill one party: id 5, tournament 0, item 2, track Dunes,
		// name Alice.
		Play.Do("server ListParty 1 5 0 2 Dunes Alice");
		ClientScript.Party party = ClientScript.ListAvailableParty()[0];
		Assert.Equal((5, 0, 2, "Dunes", "Alice"), (party.id, party.tournamentPos, party.itemPos, party.trackName, party.namename));

		// With isPvP off, YouWin leaves the status where it was, at ANSWER_READY.
		ClientScript.isPvP = false;
		Play.Do("server YouWin");
		Assert.Equal(S.ANSWER_READY, ClientScript.status);
		ClientScript.isPvP = true;

		Assert.Contains("Send: Create", Play.Printed(() => Play.Do("server LeftOpponent")));
		Assert.Equal(S.WAITING_OPPONENT, ClientScript.status);
		Play.Do("set ClientScript.timerUnSinc 0");
		// With timerUnSinc at 0, twenty pings send no Create and the twenty-first does, which pins
		// the resend to that ping.
		Assert.DoesNotContain("Send: Create", Play.Printed(() => { for (int i = 0; i < 20; i++) Play.Do("server ping 0"); }));
		Assert.Contains("Send: Create", Play.Printed(() => Play.Do("server ping 0")));
	}

	[Fact]
	public void CalculateDeltaYLiftsAPointUnderTheTrackOntoIt()
	{
		ArrayList track = new ArrayList { new Vector2(0, 0), new Vector2(10, 10), new Vector2(20, 0) };
		// The track is 5 high at x 5 and at x 15. A point at y 0 therefore needs a lift of 5 and
		// one at y 2 needs 3, while a point at y 8 already lies above the track and gets 0.
		Assert.Equal(5f, ClientScript.calculateDeltaY(5, 0, track));
		Assert.Equal(3f, ClientScript.calculateDeltaY(15, 2, track));
		Assert.Equal(0f, ClientScript.calculateDeltaY(5, 8, track));
	}
}
