using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scene and the game's choices are static, as in the engine: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Lays out a level through the example's reader and its scene files, and plays it.
/// </summary>
public abstract class Play : IDisposable {
	readonly TextWriter console = Console.Out;
	readonly StringWriter log = new StringWriter();

	protected Play() {
		Host.Reset();
		Console.SetOut(log);
		UserPrefs.currentEpisode = UserPrefs.currentLevel = UserPrefs.accelerometerFactor = UserPrefs.currentVehicle = 1;
		TutorialContoller.step = 0;
		Application.platform = RuntimePlatform.LinuxPlayer;
	}

	public void Dispose() {
		Console.SetOut(console);
	}

	// The player's scene file and the level's, then the commands.
	protected static void Level(string player, params string[] commands) {
		Host.RunFile(Path.Combine(AppContext.BaseDirectory, "example", player));
		Host.RunFile(Path.Combine(AppContext.BaseDirectory, "example", "level.txt"));
		Do(commands);
	}

	// The shark's level after the calibration's countdown.
	protected static void Calibrated(int level, params string[] commands) {
		Level("shark.txt", "prefs level=" + level, "run 0.1", "click Calibration/Bar", "run 4.1");
		Do(commands);
	}

	protected static void Do(params string[] commands) {
		foreach (string command in commands)
			Host.Run(command);
	}

	protected string Log { get { return log.ToString(); } }

	protected static void Near(Vector3 expected, Vector3 actual) {
		Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " expected, " + actual + " found");
	}

	protected static GameObject Find(string path) { return Host.Find(path, true); }
	protected static Transform Shark { get { return Find("Shark").transform; } }
	protected static Animator SharkAnimator { get { return Find("Shark").GetComponent<Animator>(); } }
	protected static GameManager.GameState State { get { return SingeltonBase<GameManager>.Instance.GetCurrentGameState(); } }
	protected static int Coins { get { return SingeltonBase<GameManager>.Instance.coins; } }
	protected static float Health { get { return Find("HealthBar").transform.localScale.x; } }
	protected static int Food { get { return Constants.totalFoodPerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel - 1]; } }
}
