using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class RaceTests
{
	const string Front = "Moto/Chassis/Suspension/FrontWhellPivot/FrontWheel";
	const string Back = "Moto/Chassis/Suspension/Chep/BackWheel";
	internal const string Head = "Moto/Biker/Rider/Body/Head";

	static Controller2D Bike { get { return Play.Get<Controller2D>("Moto"); } }
	static MyTerrain Terrain { get { return Play.Get<MyTerrain>("Main Camera"); } }
	static GameInfo Info { get { return Play.Get<GameInfo>("Manager"); } }

	/// <summary>The menu with `bike` and `wheel` fitted, then the card of track `level` of the first tournament and the loader into the race.</summary>
	internal static void Race(int level = 0, int sound = 1, int bike = 0, int wheel = 0)
	{
		ClientScript.isPvP = false;
		Play.ToMenu();
		PlayerPrefs.SetInt("Sound", sound);
		PlayerPrefs.SetInt("Music", sound);
		GameData data = Play.Get<GameData>("GameData");
		data._TurnamentData[0].Tracks[level]._itemOpened = true;
		data.SetMineBike(bike);
		data.SetMineWheel(wheel);
		Play.Click("Tournaments");
		Play.Click(900, 500);
		if (level > 0) Play.Do("key RightArrow");
		Play.Click(900, 500);
		Play.Frames(105);
		Assert.Equal(1, Application.loadedLevel);
	}

	static Vector2 Point(int i) { return (Vector2)Terrain.pointsCoord[i]; }

	static Vector3 At(string name) { return Commands.FindObject(name).transform.position; }

	/// <summary>The picked track's level of the shipped file becomes the ground, the gates, the bike's start and the camera; the list loads another; another card races its own level.</summary>
	[Fact]
	public void TrackIsReadFromTheLevelsFile()
	{
		Race();
		Assert.Equal(25, Terrain.pointsCoord.Count);
		Assert.Equal(new Vector2(4, 0), Point(0));
		Assert.Equal(new Vector2(54, 0), Point(1));
		Assert.Equal(new Vector2(62, 2), Point(2));
		Assert.Equal(new Vector2(328, 0), Point(24));
		Vector2[] ground = Play.Get<PolygonCollider2D>("Ground").points;
		Assert.Equal(27, ground.Length);
		Assert.Equal(new Vector2(4, -10), ground[26]);
		Assert.Equal(new Vector3(4, 0, 0), At("Start"));
		Assert.Equal(new Vector3(328, 0, 0), At("Finish"));
		Assert.Equal(new Vector3(4, 1.2f, 0), At("Moto"));
		Assert.Equal(4, At("Main Camera").x, 3);

		Play.Click("Загрузить из оригинала");
		Assert.True(new[] { "Meadow", "Valley", "Dunes", "Rocks" }.All(n => Play.Item(n) != null));
		Play.Click("Valley");
		Assert.Equal(29, Terrain.pointsCoord.Count);
		Assert.Null(Play.Item("Valley"));

		Race(1);
		Assert.Equal(new[] { new Vector2(4, 0), new Vector2(54, 0), new Vector2(61, 3) }, Terrain.pointsCoord.Cast<Vector2>().Take(3));
		Assert.Equal(new Vector2(336, 0), Point(28));
	}

	/// <summary>MRGReader: big-endian header and level ints; a -1 byte escapes to two full ints, the height reset to 0 above 127.</summary>
	[Fact]
	public void LevelFileIsBigEndianWithAFullWidthEscape()
	{
		List<byte> file = new List<byte>();
		void Int(int v) { file.AddRange(BitConverter.GetBytes(v).Reverse()); }
		Int(1);
		Int(377);
		file.AddRange(System.Text.Encoding.ASCII.GetBytes("Meadow\0"));
		Int(0);
		Int(0);
		while (file.Count < 378) file.Add(0);
		Int(0); Int(0); Int(0); Int(0);
		file.AddRange(new byte[] { 0, 4 });
		Int(500);
		Int(-250);
		file.AddRange(new byte[] { 10, 0xFB, 0xFF });
		Int(-1000);
		Int(200);
		file.Add(0xFF);
		Int(1000);
		Int(-50);
		string dir = Directory.CreateTempSubdirectory().FullName;
		File.WriteAllBytes(Path.Combine(dir, "levels.mrg"), file.ToArray());
		File.Copy(Path.Combine(Application.dataPath, "inspector.json"), Path.Combine(dir, "inspector.json"));
		Environment.SetEnvironmentVariable("UNITY_DATA_PATH", dir);
		try { Race(); }
		finally { Environment.SetEnvironmentVariable("UNITY_DATA_PATH", null); }
		Assert.Equal(new[] { new Vector2(102, -51), new Vector2(-98, -51), new Vector2(102, -61) }, Terrain.pointsCoord.Cast<Vector2>());
	}

	/// <summary>The touch buttons set the inputs; throttle drives the back wheel, lean tilts the hull, the rider leans, nitro lifts while the back wheel
	/// touches the ground (collide until leave), the brake stops the spin.</summary>
	[Fact]
	public void TouchButtonsDriveTheBike()
	{
		Race();
		Controller2D c = Bike;
		Play.Do("collide " + Back + " Ground 0", "frames 1");
		Play.Do("touch 1780 140 Began", "touch 140 140 Began", "frames 1");
		Assert.Equal(1, c.vertical);
		Assert.Equal(1, c.horizontal);
		Assert.True(c.BackWheel.angularVelocity < 0);
		Assert.Equal(0, c.FrontWheel.angularVelocity);
		Assert.True(c.Hull.angularVelocity < 0);
		Assert.True(c.BackWheel.velocity.y < 0);
		Assert.True(c.BikerAnim.IsPlaying("AnimForw"));
		Play.Do("leave " + Back + " Ground");
		float lift = c.BackWheel.velocity.y;
		Play.Frames(1);
		Assert.Equal(lift, c.BackWheel.velocity.y);

		Play.Do("touch 1000 500 Ended", "touch 1560 140 Began");
		Assert.Equal(new[] { 0f, 0f, 1f }, new[] { c.vertical, c.horizontal, c.space });
		float spin = c.BackWheel.angularVelocity;
		Play.Frames(1);
		Assert.InRange(c.BackWheel.angularVelocity, spin * 0.95f, spin * 0.85f);
		Assert.True(c.BikerAnim.IsPlaying("Stand"));
	}

	/// <summary>The race bike has the fitted bike's tuning and wheel bonus: the same touch spins the back wheel by its acceleration (2000, 3000,
	/// then 2000 + the Grip wheel's 100) * 0.15 / mass 5 * 0.02 s; the Grip wheel's Dest 2 raises the crash threshold to 22.</summary>
	[Fact]
	public void FittedBikeDrivesTheBackWheel()
	{
		float Spin(int bike, int wheel = 0)
		{
			Race(bike: bike, wheel: wheel);
			Play.Do("touch 1780 140 Began", "frames 1");
			return Bike.BackWheel.angularVelocity;
		}
		Assert.Equal(-1.2f, Spin(0), 3);
		Assert.Equal(-1.8f, Spin(3), 3);
		Assert.Equal(-1.26f, Spin(0, 1), 3);
		Play.Do("collide " + Front + " Ground 21");
		Assert.True(Bike.enabled);
		Play.Do("collide " + Back + " Ground 23");
		Assert.False(Bike.enabled);
	}

	/// <summary>Speed limit, camera, rider pose, suspension and fitted wheel follow the bike; R puts it back on the spawn point.</summary>
	[Fact]
	public void RideIsFollowedAndRPutsTheBikeBack()
	{
		Race();
		PlayerPrefs.SetInt("Wheel", 1);
		Bike.Hull.velocity = new Vector2(150, 0);
		Play.Do("set Moto.Transform.position 60,5", "frames 1");
		Assert.Equal(100, Bike.Hull.velocity.x, 3);
		Assert.InRange(At("Main Camera").x, 10, 50);
		Assert.Equal((Vector2)At("Moto/Chassis/LLegPivot"), Play.Get<BikerController>("Moto/Biker").LLeg.connectedAnchor);
		Assert.Equal(1.1f, Play.Get<SpringJoint2D>("Moto/Chassis/Suspension/FrontWhellPivot").distance, 3);
		Assert.Equal(Play.Get<GameData>("GameData")._WheelData[1].Name, Play.Get<SetWheelMoto>(Back + "/BackWheelSprite").name);

		Play.Do("key R", "frames 1");
		Assert.Equal(new Vector3(4, 1.2f, 0), At("Moto"));
		Assert.Equal(Vector2.zero, Bike.Hull.velocity);
	}

	/// <summary>The older scripts: OldMotoStarter puts the bike back with R, CamContrl follows it and reloads the race with R.</summary>
	[Fact]
	public void OldStarterAndCamContrlFollowTheBike()
	{
		Race();
		Play.Get<CamController>("Main Camera").enabled = false;
		Play.Do("add Trace OldMotoStarter", "set Trace.OldMotoStarter.Moto Moto", "add Trace CamContrl", "set Trace.CamContrl.player Moto");
		Play.Do("set Moto.Transform.position 60,5", "frames 3");
		Assert.InRange(At("Main Camera").x, 10, 50);
		Transform moto = Commands.FindObject("Moto").transform;
		Play.Do("key R", "frames 1");
		Assert.Equal(new Vector3(4, 1.2f, 0), moto.position);
		Assert.True(moto == null && Application.loadedLevel == 1);
	}

	/// <summary>The start gate starts the clock, the finish gate stops it and records a gold run: all tiers paid, next track open, saved.</summary>
	[Fact]
	public void FinishGateRecordsTheRun()
	{
		Race();
		GameData.MyGold = 0;
		GameData.MyMedal = 0;
		Play.Do("trigger Start Moto", "frames 1000", "trigger Finish Moto", "frames 1");
		Assert.Equal(20, Info.currentTime, 2);
		Assert.True(Terrain.Finish);
		Assert.Null(GameObject.Find("Moto"));
		Assert.Equal(new[] { 1, 4 }, PlayerPrefsX.GetIntArray("Position0"));
		Assert.Equal(20, PlayerPrefsX.GetFloatArray("PositionTime0", 0, 2)[0], 2);
		Assert.Equal(new[] { true, true }, PlayerPrefsX.GetBoolArray("LevelOpened0"));
		Assert.Equal(new[] { 0, 350 }, PlayerPrefsX.GetIntArray("G_Gold0"));
		Assert.Equal(600, PlayerPrefs.GetInt("GoldCount"));
		Assert.Equal(6, PlayerPrefs.GetInt("MedalCount"));
		Assert.Equal(6, PlayerPrefs.GetInt("MyFullMedal"));
	}

	/// <summary>The start gate starts the clock once, the clock holds while locked, resumes where it stood, stops on a drop and restarts from zero; Space outside the editor leaves it.</summary>
	[Fact]
	public void TimerPausesResumesAndDrops()
	{
		Race();
		Play.Do("trigger Start Moto", "frames 50", "trigger Start Moto", "call Manager.GameInfo.TimerLock", "frames 50");
		Assert.Equal(1, Info.currentTime, 2);
		Play.Do("call Manager.GameInfo.TimerFree", "frames 50");
		Assert.Equal(2, Info.currentTime, 2);
		Play.Do("call Manager.GameInfo.TimerDrop", "frames 50");
		Assert.Equal(2, Info.currentTime, 2);
		Play.Do("call Manager.GameInfo.TimerStart", "frames 25");
		Assert.Equal(0.5, Info.currentTime, 2);
		Play.Do("key Space");
		Assert.Equal(0.52, Info.currentTime, 2);
	}

	/// <summary>PlayerPosition: 30/40/50 s bounds inclusive, the better place or time kept, each tier paid once, the next track opened from place 3.</summary>
	[Fact]
	public void PlaceThresholdsKeepTheBestAndPayOnce()
	{
		Race();
		GameData.MyGold = 0;
		GUIController gui = Play.Get<GUIController>("Manager");
		GameData.TrackData[] tracks = Play.Get<GameData>("GameData")._TurnamentData[0].Tracks;
		var runs = new[] { (50.01f, 4, 0f, 0, false), (50f, 3, 50f, 100, true), (40f, 2, 40f, 300, true), (30f, 1, 30f, 600, true), (45f, 1, 30f, 600, true), (29f, 1, 29f, 600, true) };
		foreach (var (time, place, best, gold, next) in runs)
		{
			gui.PlayerPosition(time);
			Assert.Equal((place, best, gold, next), (tracks[0]._itemLevelPosition, tracks[0]._itemPositionTime, GameData.MyGold, tracks[1]._itemOpened));
		}
		PlayerPrefs.SetInt("LevelInTournament", 1);
		gui.PlayerPosition(10);
		Assert.Equal(1, tracks[1]._itemLevelPosition);
	}

	/// <summary>A hard wheel hit or the head on the ground stops the controls and the rider, and counts the death under the track's key.</summary>
	[Theory]
	[InlineData(Front + " Ground 30")]
	[InlineData(Head + " Ground 1")]
	public void CrashStopsTheBikeAndCountsTheDeath(string hit)
	{
		Race(1);
		Play.Do("collide " + hit, "frames 1");
		Assert.False(Bike.enabled);
		Assert.True(Terrain.DeadTime);
		Assert.Equal(1, PlayerPrefs.GetInt("DeadCount_0_1"));
		Assert.False(Play.Get<BikerController>("Moto/Biker").LLeg.enabled);
	}

	/// <summary>DeatractMoto: a hit at the threshold is no crash; the back wheel frees its own and its holder's joints; a later hit counts no more deaths; Repair undoes it.</summary>
	[Fact]
	public void OnlyAHardWheelHitCrashesAndRepairUndoesIt()
	{
		Race();
		Play.Do("collide " + Front + " Ground 20");
		Assert.True(Bike.enabled);
		Play.Do("collide " + Back + " Ground 30");
		HingeJoint2D axle = Play.Get<HingeJoint2D>(Back), swingArm = Play.Get<HingeJoint2D>("Moto/Chassis/Suspension/Chep");
		Assert.Equal(new[] { false, false, false, false }, new[] { Bike.enabled, Play.Get<Wheel2D>(Back).enabled, axle.enabled, swingArm.enabled });
		Play.Do("collide " + Back + " Ground 5");
		Assert.Equal(1, PlayerPrefs.GetInt("DeadCount"));
		Play.Do("call " + Back + ".DeatractMoto.Repair");
		Assert.Equal(new[] { true, true, true, true }, new[] { Bike.enabled, Play.Get<Wheel2D>(Back).enabled, axle.enabled, swingArm.enabled });
		Assert.Equal(1, PlayerPrefs.GetInt("DeadCount_0_0"));
	}

	/// <summary>Race music starts and fades in, the engine goes from start to throttle (fading into the cruise clip) to idle and off on a crash, hard wheel hits sound, the finish fades the music.</summary>
	[Fact]
	public void SoundsFollowTheRace()
	{
		Race();
		AudioSource music = Play.Get<SoundController>("SoundControlle").MainMusic;
		MotoSoundController engine = Play.Get<MotoSoundController>("Moto");
		Bike.Hull.velocity = new Vector2(1, 0);
		Play.Frames(30);
		Assert.True(music.enabled && music.isPlaying);
		Assert.Equal(0.1f, music.volume, 2);
		Assert.False(engine.stop);

		Play.Do("touch 1780 140 Began");
		Assert.True(engine.MotoSoundAcel.enabled && !engine.MotoSoundNonAcel.enabled);
		Play.Frames(60);
		Assert.True(engine.MotoSoundStableAcel.enabled && engine.MotoSoundAcel.volume < 0.5f);
		Play.Do("touch 1780 140 Ended");
		Assert.True(engine.MotoSoundNonAcel.enabled && engine.MotoSoundNonAcel.isPlaying && !engine.MotoSoundAcel.enabled);

		WorldSoundControl hits = Play.Get<WorldSoundControl>("Ground");
		Play.Do("collide Ground " + Front + " 1");
		Assert.False(hits._hit.enabled);
		Play.Do("collide Ground " + Front + " 3");
		Assert.True(hits._hit.enabled);

		Play.Do("collide " + Head + " Ground 1", "frames 1");
		Assert.False(engine.MotoSoundNonAcel.enabled || engine.MotoSoundNonAcel.isPlaying);
		Assert.False(engine.stop);
		Play.Do("collide Ground " + Head + " 1");
		Assert.True(hits._hitShlem.enabled && engine.stop);
		Play.Do("trigger Finish Moto", "frames 10");
		Assert.Equal(0.05f, music.volume, 3);
	}

	/// <summary>MotoSound, the older engine sound put on the bike, starts on the first move, then switches idle, throttle and cruise clips.</summary>
	[Fact]
	public void MotoSoundSwitchesEngineClips()
	{
		Race();
		MotoSoundController e = Play.Get<MotoSoundController>("Moto");
		e.enabled = false;
		Play.Do("add Moto MotoSound");
		MotoSound sound = Play.Get<MotoSound>("Moto");
		(sound.Moto, sound.MotoSoundStart, sound.MotoSoundStop, sound.MotoSoundAcel, sound.MotoSoundDownAcel, sound.MotoSoundNonAcel, sound.MotoSoundStableAcel) =
			(e.gameObject, e.MotoSoundStart, e.MotoSoundStop, e.MotoSoundAcel, e.MotoSoundDownAcel, e.MotoSoundNonAcel, e.MotoSoundStableAcel);
		Play.Frames(1);
		Assert.True(sound.stop);
		Bike.Hull.velocity = new Vector2(1, 0);
		Play.Frames(1);
		Assert.True(e.MotoSoundNonAcel.enabled && !e.MotoSoundAcel.enabled);
		sound.vertical = 1;
		Play.Frames(1);
		Assert.True(e.MotoSoundAcel.enabled && !e.MotoSoundNonAcel.enabled);
		Play.Frames(60);
		Assert.True(e.MotoSoundStableAcel.enabled && !e.MotoSoundAcel.enabled);
	}

	/// <summary>With the Sound and Music prefs off the music, engine, hits and crash sounds are silent.</summary>
	[Fact]
	public void SoundAndMusicPrefsMute()
	{
		Race(0, 0);
		Play.Do("collide " + Head + " Ground 1", "frames 1");
		Assert.False(Play.Get<SoundController>("SoundControlle").MainMusic.enabled);
		Assert.Equal(0, Play.Get<MotoSoundController>("Moto").MotoSoundStart.volume);
		Assert.Equal(0, Play.Get<WorldSoundControl>("Ground")._hit.volume);
		Assert.Equal(0, Play.Get<DeatractMoto>(Front).crash.volume);
		Assert.Equal(0, Play.Get<BikerCollision>(Head).Dead.volume);
	}
}
