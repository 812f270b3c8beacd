/*
 * Plays the game's jobs through the scene that Program builds, checking the car, camera, shop and
 * obstacles after set runs of frames. Each test gets a fresh launch from the constructor: statics
 * that outlive a scene reload are reset, the scene is rebuilt and one frame runs every script's
 * Start. The tests drive time only through Program.Play, where each frame is 1/64 s, so 64 frames
 * make one second. Saved levels in PlayerPrefs and Movement's statics are shared by all tests.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's jobs, played through the start's scene. One class, so the tests, which share the
/// game's statics, run one at a time; each begins as a fresh launch.
/// </summary>
public class Jobs
{
	public Jobs() => Launch();

	static void Launch()
	{
		FollowPlayer.firstTime = true;
		// These statics survive Engine.Load, which clears only the scene's objects, so they are
		// reset by hand before each launch.
		RoadObjects.top = RoadObjects.bottom = 0;
		Program.Launch();
		// One frame with no key held, so every script's Start runs before a test begins.
		Program.Play(KeyCode.None, 1);
	}

	static float X => Program.Car.transform.position.x;
	static float Y => Program.Car.transform.position.y;
	static float Angle => Program.Car.transform.rotation.eulerAngles.z;
	/// <summary>
	/// Engine.objects omits the prefab, so only obstacles copied into the scene are counted.
	/// </summary>
	static RoadObjects[] Obstacles => UnityEngine.Object.FindObjectsOfType<RoadObjects>();

	static string[] Texts() => new[] { Program.Car.ScoreText.text, Program.Cam.FuelLVLText.text, Program.Cam.EngineLVLText.text, Program.Cam.CarLvlText.text };

	static void Buy(KeyCode key, int score, string text)
	{
		// The key is pressed in this single frame, so a script reading GetKeyDown sees exactly one
		// purchase.
		Program.Play(key, 1);
		Assert.Equal(score, Movement.score);
		Assert.Contains(text, Texts());
	}

	[Fact]
	public void LaunchResetsSavedProgress()
	{
		PlayerPrefs.SetInt("Score", 99);
		PlayerPrefs.SetInt("FuelLVL", 3);
		// The prefs set above exist before this launch, and the assertions expect none of them to
		// show.
		Launch();
		Assert.Equal(new[] { "Score:0", "Fuel Tank Lvl:1", "Engine Lvl:1", "Car Lvl:1" }, Texts());
		Assert.False(Program.Cam.restartPTR.enabled);
		Assert.False(Program.Cam.GameOverPTR.enabled);
		Assert.Equal(20, Movement.fuelAmount);
	}

	[Fact]
	public void LeftStartsTheRunThatBurnsFuelAsItGoes()
	{
		Program.Play(KeyCode.None, 64);
		Assert.Equal(0, X);
		Program.Play(KeyCode.LeftArrow, 1);
		// One frame of LeftArrow plus 63 idle frames is one second, and the run is expected to
		// cover 1 unit and burn 1 fuel in it.
		Program.Play(KeyCode.None, 63);
		Assert.Equal(-1, X, 4);
		Assert.Equal(19, Movement.fuelAmount, 4);
		Assert.Equal(X, Program.Cam.transform.position.x, 1);
	}

	[Fact]
	public void UpAndDownKeepToTheThreeLanes()
	{
		foreach (var (key, y) in new[] { (KeyCode.UpArrow, 1), (KeyCode.UpArrow, 1), (KeyCode.DownArrow, 0), (KeyCode.DownArrow, -1), (KeyCode.DownArrow, -1) })
		{
			Program.Play(key, 1);
			Assert.Equal(y, Y, 4);
		}
	}

	[Fact]
	public void OutOfFuelTheCarStopsShowsRestartAndKeepsItsLane()
	{
		Program.Play(KeyCode.UpArrow, 1);
		Program.Play(KeyCode.LeftArrow, 1400);
		// 1400 frames is about 21.9 s, more than the 20 starting fuel allows, so the car is
		// expected to stop near -20.
		Assert.Equal(-20.02, X, 2);
		Assert.True(Movement.fuelAmount <= 0);
		Assert.True(Program.Cam.restartPTR.enabled);
		Assert.Equal(X - 5, Program.Cam.restartP.position.x, 4);
		Program.Play(KeyCode.DownArrow, 1);
		Assert.Equal(1, Y, 4);
	}

	[Fact]
	public void ObstacleAheadMakesTheCarSpin()
	{
		Program.Play(KeyCode.LeftArrow, 319);
		Assert.Empty(Obstacles);
		Program.Play(KeyCode.None, 1);
		var obstacle = Assert.Single(Obstacles).transform;
		Assert.InRange(X - obstacle.position.x, 10f, 19f);

		// Boxes of size 1 overlap when centres are less than 1 apart; at 1.5 apart in the same
		// lane, the car must come about 0.5 closer before the trigger fires.
		obstacle.position = new Vector3(X - 1.5f, Y, 0);
		Program.Play(KeyCode.None, 64);
		float angle = Angle;
		Program.Play(KeyCode.None, 1);
		Assert.True(Angle > angle);
		Assert.True(Program.Cam.restartPTR.enabled);
	}

	[Fact]
	public void PastMinus320IsGameOverAndTheLanesLock()
	{
		Program.Car.transform.position = new Vector3(-320, 0, 0);
		Program.Play(KeyCode.UpArrow, 1);
		Program.Play(KeyCode.None, 1);
		Assert.True(Program.Cam.GameOverPTR.enabled);
		Assert.Equal(X, Program.Cam.GameOverP.position.x);
		Assert.Equal(0, Y);
	}

	[Fact]
	public void RBanksTheDistanceAndReloadsTheScene()
	{
		Program.Play(KeyCode.LeftArrow, 200);
		Program.Play(KeyCode.R, 1);
		// SceneManager.LoadScene only sets Engine.next, and the reload happens at the start of the
		// following frame, so this idle frame is needed.
		Program.Play(KeyCode.None, 1);
		Assert.Equal("Score:3", Program.Car.ScoreText.text);
		Assert.Equal(0, X);
		Assert.Equal(20, Movement.fuelAmount);
	}

	[Fact]
	public void ShopSellsLevelsThatTheNextRunUses()
	{
		Movement.score = 1000;
		Buy(KeyCode.Alpha1, 970, "Fuel Tank Lvl:2");
		Buy(KeyCode.Alpha1, 910, "Fuel Tank Lvl:3");
		Buy(KeyCode.Alpha2, 880, "Engine Lvl:2");
		Buy(KeyCode.Alpha2, 820, "Engine Lvl:3");
		Buy(KeyCode.Alpha3, 700, "Car Lvl:2");
		Assert.Equal(new[] { "Score:700", "Fuel Tank Lvl:1", "Engine Lvl:1", "Car Lvl:2" }, Texts());
		Buy(KeyCode.Alpha1, 670, "Fuel Tank Lvl:2");
		Buy(KeyCode.Alpha2, 640, "Engine Lvl:2");
		Program.Play(KeyCode.R, 1);
		Program.Play(KeyCode.None, 1);
		Assert.Equal(20 * 2 * 2, Movement.fuelAmount);
		Program.Play(KeyCode.LeftArrow, 64);
		// With two purchased levels, the expected fuel is 80 and the car covers 4 units in one
		// second.
		Assert.Equal(-2 * 2, X, 4);
	}

	[Fact]
	public void ShopRefusesTooLittleScoreAndShowsMaxLevels()
	{
		Movement.score = 29;
		Buy(KeyCode.Alpha1, 29, "Fuel Tank Lvl:1");
		Buy(KeyCode.Alpha2, 29, "Engine Lvl:1");
		Buy(KeyCode.Alpha3, 29, "Car Lvl:1");
		Movement.score = 1000;
		Buy(KeyCode.Alpha3, 880, "Car Lvl:2");
		Buy(KeyCode.Alpha3, 640, "Car Lvl:Max");
		Buy(KeyCode.Alpha3, 640, "Car Lvl:Max");
		foreach (var key in new[] { KeyCode.Alpha1, KeyCode.Alpha1, KeyCode.Alpha1, KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha2, KeyCode.Alpha2 })
			Program.Play(key, 1);
		Assert.Equal(new[] { "Score:160", "Fuel Tank Lvl:Max", "Engine Lvl:Max", "Car Lvl:Max" }, Texts());
	}

	[Fact]
	public void StartPrintsAScreenLineForEachKeyLineAndSaysWhichItCantRead()
	{
		var stdout = Console.Out;
		var output = new StringWriter();
		// "jump" names no KeyCode, so only the second line reaches Play; Main returns when
		// ReadLine hits the end of the input.
		Console.SetIn(new StringReader("jump\nLeftArrow 64\n"));
		Console.SetOut(output);
		Program.Main();
		Console.SetOut(stdout);
		var lines = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
		Assert.Equal(2, lines.Length);
		Assert.StartsWith("Can't read \"jump\"", lines[0]);
		Assert.StartsWith("x -1.00 y 0.00 angle 0 fuel 19.00 | Score:0 | Fuel Tank Lvl:1", lines[1]);
	}
}
