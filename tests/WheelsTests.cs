/*
 * Drives the Wheels4Control shark: motor input by platform, completion on eating, and the end of a
 * run after a crash.
 */
using UnityEngine;
using Xunit;

// The shark of Wheels4Control, on the example's level.
public class WheelsTests : Play {
	[Fact]
	public void TheMotorFollowsTheAxesOnDesktopAndTheJoystickOnMobile() {
		Level("wheels.txt", "run 0.1", "axes 0 1", "run 0.5");
		Rigidbody body = Find("Shark").rigidbody;
		float forward = body.velocity.z;
		Assert.True(forward > 5f);

		// On android the axes still read forward, yet the stick pulls the velocity down.
		Do("platform android", "stick 0 -1", "run 0.5");
		Assert.True(body.velocity.z < forward);
	}

	[Fact]
	public void EatingTheFoodCompletesTheLevel() {
		Level("wheels.txt", "run 0.1", "trigger Shark OldTug");
		Assert.Equal(0, Food);
		Assert.Equal(GameManager.GameState.CAMERAROTATION, State);
		Assert.Equal(30, Coins);
		Assert.Contains("Sound: Sounds/APPLAUSESOUND", Log);
	}

	[Fact]
	public void ACrashEndsTheRunAndATapShowsIt() {
		Level("wheels.txt", "run 0.1", "hit Shark Tester", "run 2.9");
		// Gameplay holds 2.9 s after the crash, and the orbit has begun by 3.1 s.
		Assert.Equal(GameManager.GameState.GAMEPLAY, State);
		Do("run 0.2");
		Assert.Equal(GameManager.GameState.CAMERAROTATION, State);
		Assert.Contains("Sound: Sounds/VEHICLECRASHSOUND", Log);
		Do("tap", "run 0.02");
		Assert.Equal(GameManager.GameState.CRASHED, State);
	}
}
