/*
 * Drives the FishController shark through calibration, start poses, steering, jumps, eating,
 * damage, level end and the tutorial. Most tests start from Calibrated, which taps the calibration
 * bar and waits out its countdown, then send commands and read state back through the Play
 * helpers.
 */
using UnityEngine;
using Xunit;

// The shark of FishController, on the example's level.
public class SharkTests : Play {
	[Fact]
	public void CalibrationCountsDownOnTheBarThenStartsGameplay() {
		// The object command adds a CalibrationListener to Calibration/Back and points its
		// counterLabel at Calibration/Label.
		Level("shark.txt", "prefs level=2", "object Calibration/Back CalibrationListener CalibrationListener.counterLabel=Calibration/Label",
			"run 0.1", "click Calibration/Back", "run 4.1");
		Assert.False(Find("Calibration/Label").activeInHierarchy);
		Assert.Equal(GameManager.GameState.TUTORIAL, State);

		Do("click Calibration/Bar", "run 0.5");
		Assert.Equal("Please wait..  3", Find("Calibration/Label").GetComponent<UILabel>().text);
		// The second click comes 2.5 s after the first, yet the panel is gone 1.6 s later, about 4
		// s after the first click rather than 4 s after the second.
		Do("run 2", "click Calibration/Bar", "run 1.4");
		Assert.False(Find("Calibration") == null);
		Do("run 0.2");
		Assert.True(Find("Calibration") == null);
		Assert.Equal(GameManager.GameState.GAMEPLAY, State);
		Assert.Contains("Sound: Sounds/BUTTONCLICKSOUND", Log);
	}

	[Fact]
	public void EpisodeOneLevelsSetTheStartPoseAndOthersKeepTheScenes() {
		// Episode 1 levels place the shark at a set pose; in episode 2 it keeps the scene's pose
		// of (300, 120, -700) at yaw 0.
		Level("shark.txt", "prefs level=10", "run 0.1");
		Near(new Vector3(305.8753f, 116.2068f, 165.6154f), Shark.position);
		Assert.Equal(90f, Shark.eulerAngles.y, 2);

		Host.Reset();
		Level("shark.txt", "prefs episode=2 level=10", "run 0.1");
		Near(new Vector3(300, 120, -700), Shark.position);
		Assert.Equal(0f, Shark.eulerAngles.y, 2);
	}

	[Fact]
	public void LevelTwoStartsInTheTutorialWithTheSharkClampedIntoThePlayBox() {
		Level("shark.txt", "prefs episode=2 level=2", "object Shark at=500,200,-2000", "run 0.02");
		Assert.Equal(GameManager.GameState.TUTORIAL, State);
		Assert.Contains("Design event: LevelStart::Level2", Log);
		// Placed at (500, 200, -2000), the shark is pulled back into the play box within one 0.02
		// s run.
		Near(new Vector3(455.8121f, 140.4f, -1064.687f), Shark.position);
	}

	[Fact]
	public void TiltAndJoystickSteerTheShark() {
		Calibrated(1, "tilt 0.5 0 0", "run 1");
		float heading = Shark.eulerAngles.y;
		Assert.InRange(heading, 30f, 90f);
		Vector3 before = Shark.position;

		Do("tilt 0 0 0", "prefs controls=2", "stick 1 0", "run 1");
		// At precision 0, one second of full right stick adds about 50 degrees of heading.
		Assert.Equal(heading + 50f, Shark.eulerAngles.y, 0);
		Assert.True(Vector3.Distance(before, Shark.position) > 1f);

		before = Shark.position;
		Do("release", "run 1");
		// With nothing held on level 1, the shark stays within 0.01 of where it was.
		Near(before, Shark.position);
	}

	[Fact]
	public void FromLevelTwoTheSharkSwimsForwardByItself() {
		Calibrated(2);
		float z = Shark.position.z;
		Do("run 1");
		// About 5.2 units of z per second, compared at one decimal place.
		Assert.Equal(5.2f, Shark.position.z - z, 1);
	}

	[Fact]
	public void AJumpAtTheSurfaceFallsBackAndBelowItTheSharkAttacks() {
		Calibrated(3, "send Shark accSharkJump");
		Rigidbody body = Find("Shark").rigidbody;
		Assert.True(body.useGravity);
		Do("run 2");
		Assert.True(Shark.position.y < 138f);
		Assert.False(body.useGravity);

		// Below the surface, the same jump message starts an attack instead, and gravity stays
		// off.
		Do("send Shark accSharkJump");
		Assert.True(SharkAnimator.GetBool("IsAttack"));
		Assert.False(body.useGravity);
	}

	[Fact]
	public void FishAndBoatMenAreEatenUntilTheLevelCompletes() {
		Level("shark.txt", "run 0.1", "trigger Shark Fish");
		Assert.True(SharkAnimator.GetBool("IsAttack"));
		Do("run 0.02");
		Assert.True(Find("Fish") == null);

		Do("hit Shark SimpleBoat");
		Assert.True(Find("SimpleBoat/Man").GetComponent<Animator>().GetBool("IsDeath"));
		// On level 1, eating the boat's man empties the food count and starts the completion
		// orbit.
		Assert.Equal(0, Food);
		Assert.Equal(GameManager.GameState.CAMERAROTATION, State);
	}

	[Fact]
	public void BulletsAndMinesCostHealthUntilTheLevelFails() {
		Level("shark.txt", "run 0.1", "trigger Shark Bullet");
		// A bullet costs 0.1 and a mine 0.2, whether by trigger, by collision or through
		// Shark/Attach.
		Assert.Equal(0.9f, Health, 3);
		Do("trigger Shark Mine");
		Assert.Equal(0.7f, Health, 3);
		Assert.Contains("Sound: Sounds/BLASTSOUND", Log);
		Do("hit Shark/Attach Mine");
		Assert.Equal(0.5f, Health, 3);
		Do("hit Shark Bullet");
		Assert.Equal(0.4f, Health, 3);
		Assert.Equal(GameManager.GameState.GAMEPLAY, State);

		Do("hit Shark Mine", "hit Shark Mine", "hit Shark Mine");
		// From 0.4, three mines would give -0.2, yet health reads exactly 0.
		Assert.Equal(0f, Health);
		Assert.Equal(GameManager.GameState.CAMERAROTATION, State);
		Assert.True(SharkAnimator.GetBool("IsDeath"));
	}

	[Fact]
	public void CompletionPaysOnceAndATapAfterTheOrbitShowsIt() {
		Level("shark.txt", "run 0.1", "send Shark LevelComplete", "send Shark LevelComplete");
		// Two completion messages pay 30 coins, not 60.
		Assert.Equal(30, Coins);
		Do("run 1");
		Assert.Equal(GameManager.GameState.CAMERAROTATION, State);
		Assert.Equal(40f, Find("Main Camera").transform.eulerAngles.y, 0);

		Do("tap", "run 0.02");
		Assert.Equal(GameManager.GameState.LEVELCOMPLETE, State);
		Assert.Contains("Sound: Sounds/LEVELSUCCESSSOUND", Log);
		Assert.Contains("Design event: LevelSuccess::Level1", Log);
	}

	[Fact]
	public void AfterAFailureATapShowsTheCrash() {
		Level("shark.txt", "run 0.1", "send Shark LevelFail", "run 0.1", "tap", "run 0.02");
		Assert.Equal(GameManager.GameState.CRASHED, State);
		Assert.Contains("Sound: Sounds/LEVELFAILSOUND", Log);
		Assert.Contains("Design event: LevelFail::Level1", Log);
	}

	[Fact]
	public void TheTutorialShowsItsPanelsAsThePlayerGoesForwardMovesAndAttacks() {
		Calibrated(2);
		Assert.True(Find("Tutorial/Forward").activeInHierarchy);
		Do("send Shark accMoveForward 1");
		Assert.False(Find("Tutorial/Forward").activeInHierarchy);
		Assert.True(Find("Tutorial/Move").activeInHierarchy);
		Do("tilt 0 0.3 0", "run 0.02");
		Assert.False(Find("Tutorial/Move").activeInHierarchy);
		Assert.True(Find("Tutorial/Attack").activeInHierarchy);
		Do("send Shark accSharkJump");
		Assert.False(Find("Tutorial/Attack").activeInHierarchy);

		// With step at -5, restarting the tutorial does not show the forward panel.
		TutorialContoller.step = -5;
		Do("send Tutorial startTutorial");
		Assert.False(Find("Tutorial/Forward").activeInHierarchy);
	}
}
