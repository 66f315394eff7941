/*
 * Tests editor tools and sample scripts by building scenes through Play commands (creating
 * objects, adding components, setting fields, sending keys and touches), running frames and then
 * checking component state, PlayerPrefs or files. Editor() starts the menu scene and sets
 * UNITY_EDITOR; Empty() switches to an empty scene, optionally with a camera. Both environment
 * variables are read when the class is constructed and written back in Dispose, so a test that
 * changes them leaves the next test as it found it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ToolsTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test, so these hold the values from before that test; a
	/// null value passed back in Dispose removes the variable.
	/// </summary>
	readonly string editor = Environment.GetEnvironmentVariable("UNITY_EDITOR");
	readonly string dataPath = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("UNITY_EDITOR", editor);
		Environment.SetEnvironmentVariable("UNITY_DATA_PATH", dataPath);
	}

	// The menu scene past GameData's Start, run as in the editor.
	static void Editor()
	{
		Play.Launch();
		Play.Frames(1);
		// Set after the launch frame; Dispose restores whatever value was there before.
		Environment.SetEnvironmentVariable("UNITY_EDITOR", "1");
	}

	static void Empty(bool camera = false)
	{
		Play.Launch();
		Play.Do("scene 2");
		// The MainCamera tag lets Camera.main find this camera, which the scripts under test may
		// rely on.
		if (camera) Play.Do("new Main Camera", "set Main Camera.GameObject.tag MainCamera", "add Main Camera Camera");
	}

	[Fact]
	public void MotoBuilderAndMotoParametersLoadTuningAndRebuildTheBike()
	{
		Editor();
		Play.Do("new Bike", "add Bike MotoBuilder", "add Bike MotoParameters", "new Chep", "set Chep.Transform.parent Bike", "add Chep Rigidbody2D", "set Chep.Rigidbody2D.mass 3",
			"add Bike Rigidbody2D", "new BackWheel", "set BackWheel.Transform.parent Bike", "add BackWheel Rigidbody2D", "set BackWheel.Rigidbody2D.mass 2");
		// Both components get the same GameData, bike index and load flag, so the asserts below
		// expect the same tuning from each.
		foreach (string tool in new[] { "MotoBuilder", "MotoParameters" })
			Play.Do($"set Bike.{tool}.gameData GameData", $"set Bike.{tool}.motoIndex 2", $"set Bike.{tool}.loadData true");
		Play.Do("set Bike.MotoBuilder.Rebuild true", "frames 1");
		MotoBuilder builder = Play.Get<MotoBuilder>("Bike");
		MotoParameters parameters = Play.Get<MotoParameters>("Bike");
		Assert.Equal((2600f, 38f, 15f), (builder.Acceleration, builder.MaxSpeed, builder.MaxSpeedBack));
		Assert.Equal((2600f, 38f, 15f), (parameters.Acceleration, parameters.MaxSpeed, parameters.MaxSpeedBack));
		Assert.Same(Play.Get<Rigidbody2D>("Bike/Chep"), builder.Chep);
		Assert.Same(Play.Get<Rigidbody2D>("Bike/BackWheel"), builder.BWheel);
		Assert.Same(Play.Get<Rigidbody2D>("Bike"), builder.Hull);
		Assert.Equal(8f, builder.FullWeight);
		// A bike without its parts as children still gets its weights each frame.
		Play.Do("new Bare", "add Bare Rigidbody2D", "add Bare MotoBuilder");
		// Bare has no child parts; one frame later its own body's mass must equal the hull weight
		// set here.
		Play.Get<MotoBuilder>("Bare").wheightGroup.HullWeight = 6f;
		Play.Frames(1);
		Assert.Equal(6f, Play.Get<Rigidbody2D>("Bare").mass);
	}

	[Fact]
	public void FixMyStupidRewritesTheUnlockSaves()
	{
		Editor();
		// The first frame lets the component start before its flags are set; the second frame acts
		// on them.
		Play.Do("add GameData FIXMYSTUPID", "frames 1", "set GameData.FIXMYSTUPID.enableall true", "set GameData.FIXMYSTUPID.fix true", "set GameData.FIXMYSTUPID.fixMoto true", "frames 1");
		Assert.Equal(new[] { true, true }, PlayerPrefsX.GetBoolArray("LevelOpened0"));
		Assert.Equal(new[] { true, true }, PlayerPrefsX.GetBoolArray("LevelOpened1"));
		Assert.Equal(new[] { true, true }, PlayerPrefsX.GetBoolArray("Tur_Data_itemOpened"));
		Assert.Equal(new[] { 4, 4 }, PlayerPrefsX.GetIntArray("Position0"));
		Assert.Equal(new[] { 300, 350 }, PlayerPrefsX.GetIntArray("G_Gold0"));
		Assert.Equal(new[] { true, true, true, true }, PlayerPrefsX.GetBoolArray("Data_itemBought"));
	}

	[Fact]
	public void CountTestListsThePacksNeededForAPrice()
	{
		Editor();
		GameData.MyGold = 777;
		// Asks for 1500 gold and 150 crystals while holding 777 gold.
		Play.Do("new Counter", "add Counter COUNT_TEST", "set Counter.COUNT_TEST.GD GameData", "set Counter.COUNT_TEST.RequiredGold 1500", "set Counter.COUNT_TEST.RequiredCrys 150", "set Counter.COUNT_TEST.test true", "frames 1");
		COUNT_TEST count = Play.Get<COUNT_TEST>("Counter");
		Assert.Equal(new[] { "GOLD_5000", "CRIS_100" }, count.GoldOrder.Select(c => c.Name));
		Assert.Equal(new[] { "CRIS_220" }, count.CrystallOrder.Select(c => c.Name));
		// Gold held is unchanged, so the tool only works out the orders and spends nothing.
		Assert.Equal(777, GameData.MyGold);
	}

	[Fact]
	public void IDGeneratorButtonWritesRandomIDsToAFile()
	{
		Empty();
		Play.Do("new Gen", "add Gen IDGenerator", "set Gen.IDGenerator._CollectLenght 5", "set Gen.IDGenerator._rangeMin 100", "set Gen.IDGenerator._rangeMax 200", "set Gen.IDGenerator.filename ids", "frames 1");
		Play.Click("Генерировать");
		string file = Path.Combine(Application.dataPath, "Resources", "IDCollect", "ids.txt");
		// Blank lines are dropped so a trailing newline does not count as an ID.
		string[] ids = File.ReadAllLines(file).Where(l => l != "").ToArray();
		// The file is deleted before asserting, so a failing check still leaves no file behind.
		File.Delete(file);
		Assert.Equal(5, ids.Length);
		// With a minimum of 100 and maximum of 200 the IDs fall in 100 to 199; 200 itself is not
		// accepted.
		Assert.All(ids, id => Assert.InRange(int.Parse(id), 100, 199));
	}

	[Fact]
	public void MoverDrivesItsWheelHingeMotorFromTheKeys()
	{
		Empty(camera: true);
		Play.Do("new Bike", "add Bike Rigidbody2D", "new Wheel", "add Wheel Rigidbody2D", "add Wheel HingeJoint2D", "new Front", "add Bike Mover", "set Bike.Mover.LeftWheel Wheel", "set Bike.Mover.RightWheel Front", "key UpArrow 5");
		HingeJoint2D hinge = Play.Get<HingeJoint2D>("Wheel");
		Assert.True(hinge.useMotor);
		Assert.Equal(80f, hinge.motor.motorSpeed, 0.01);
	}

	[Fact]
	public void AngleForceTestPushesAndSpinsTheWheels()
	{
		Empty();
		Play.Do("new WL", "add WL Rigidbody2D", "new WR", "add WR Rigidbody2D", "new Test", "add Test AngleForceTest", "set Test.AngleForceTest.wL WL", "set Test.AngleForceTest.wR WR", "key RightArrow 1", "key UpArrow 1");
		Assert.Equal(-0.4f, Play.Get<Rigidbody2D>("WR").velocity.y, 0.001);
		Assert.Equal(0f, Play.Get<Rigidbody2D>("WR").velocity.x, 0.001);
		Assert.True(Play.Get<Rigidbody2D>("WL").angularVelocity < 0);
	}

	[Fact]
	public void Vehicles2DExampleActivatesTheFirstVehicleAndFollowsIt()
	{
		Play.Launch();
		// Set before scene 1 loads so the level scene picks this level.
		PlayerPrefs.SetString("LoadLevelName", "Meadow");
		// CamController is turned off so any camera movement in the asserts comes from
		// Vehicles2DExample.
		Play.Do("scene 1", "set Main Camera.CamController.enabled false", "new Other", "add Other Controller2D", "new Demo", "add Demo Vehicles2DExample", "set Demo.Vehicles2DExample.Vehicles Moto,Other", "frames 1");
		Assert.True(Play.Get<Controller2D>("Moto").enabled);
		Assert.False(Play.Get<Controller2D>("Other").enabled);
		float x = Camera.main.transform.position.x;
		Play.Do("set Moto.Transform.position 30,5", "frames 1");
		// One frame closes 30% of the gap to the bike: from x 0 the camera reaches 9.
		Assert.Equal(x + (30 - x) * 0.3f, Camera.main.transform.position.x, 0.01);
	}

	[Fact]
	public void PlayerControllerFallsAndWalksByTheScaledJoystick()
	{
		Empty(camera: true);
		Play.Do("new Stick", "add Stick GUITexture", "set Stick.GUITexture.pixelInset 0,0,100,100", "add Stick SJoystick", "set Stick.SJoystick.GameWindowResolition 960,540",
			"new Jump", "add Jump SButtonCS", "new Player", "set Player.Transform.position 0,1", "add Player CharacterController", "add Player PlayerController",
			"set Player.PlayerController.moveJoystick Stick", "set Player.PlayerController.button Jump", "frames 1", "touch 150 100 Began", "frames 30");
		// The stick's inset is rescaled from the 960x540 reference: size 100 becomes 200 and x
		// moves to 50.
		Assert.Equal(new Rect(50, 0, 200, 200), Play.Get<GUITexture>("Stick").pixelInset);
		Vector3 p = Example.Commands.FindObject("Player").transform.position;
		// After 30 frames the player has come down from y 1 to 0 and moved right by 0.5 to 2.
		Assert.Equal(0f, p.y);
		Assert.InRange(p.x, 0.5f, 2f);
		Play.Do("set Jump.SButtonCS.ButtonPressed true", "frames 5");
		Assert.True(Example.Commands.FindObject("Player").transform.position.y > 0);
	}

	[Fact]
	public void TouchLookTurnsByADragOnTheRightHalf()
	{
		Empty();
		// Only the drag at x 1500 lies on the right half; the same drag at x 500 must not turn the
		// head.
		Play.Do("new Head", "add Head TouchLook", "touch 1500 500 Moved 10 5", "touch 500 500 Moved 10 5");
		Vector3 angles = Example.Commands.FindObject("Head").transform.localEulerAngles;
		// Angles wrap into 0 to 360, so 358 and 356 are turns of -2 and -4 degrees.
		Assert.Equal(358f, angles.x, 0.01);
		Assert.Equal(356f, angles.y, 0.01);
	}

	[Fact]
	public void GUIScalingScalesItsInsetToTheScreen()
	{
		Empty();
		Play.Do("new Pad", "add Pad GUITexture", "set Pad.GUITexture.pixelInset 10,20,100,50", "add Pad GUIScaling", "set Pad.GUIScaling.GameWindowResolition 960,1080", "frames 1");
		// Width, height and x double against the 960x1080 reference while y stays at 20.
		Assert.Equal(new Rect(20, 20, 200, 100), Play.Get<GUITexture>("Pad").pixelInset);
	}

	[Fact]
	public void FpsCounterShowsTheFrameRate()
	{
		Empty();
		Play.Do("new Fps", "add Fps FpsCounter", "frames 30");
		Assert.NotNull(Play.Item("52.00", "Label"));
	}
}
