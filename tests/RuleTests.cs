/*
 * Pins the numbers the game's behaviour rests on: which food entry is counted, the heights of a
 * jump, the play box clamp, the end of the orbit and a fail after completion.
 */
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests : Play {
	[Fact]
	public void FoodIsCountedAtTheLevelsIndexUpToTheLast() {
		// Level 18 reads index [0, 17]; two bites leave 4 there, while index [0, 16] stays at 11.
		Level("shark.txt", "prefs level=18", "run 0.1", "hit Shark/Attach OldTug", "hit Shark/Attach OldTug");
		Assert.Equal(4, Food);
		Assert.Equal(11, Constants.totalFoodPerLevel[0, 16]);

		Host.Reset();
		Level("wheels.txt", "prefs level=18", "run 0.1", "trigger Shark OldTug");
		Assert.Equal(5, Food);
	}

	[Fact]
	public void TheJumpTurnsAt143SplashesBelow139AndAHalfAndEndsBelow138() {
		Calibrated(3, "send Shark accSharkJump", "run 0.1");
		Rigidbody body = Find("Shark").rigidbody;
		Vector3 at = Shark.position;
		// Heights are set by hand: 139.4 before the shark has been above 143 brings no splash,
		// while 139.4 after 144 does.
		Shark.position = new Vector3(at.x, 139.4f, at.z);
		Do("run 0.05");
		Assert.DoesNotContain("WATERSPLASHSOUND", Log);

		Shark.position = new Vector3(at.x, 144f, at.z);
		Do("run 0.05");
		Shark.position = new Vector3(at.x, 139.4f, at.z);
		Do("run 0.05");
		Assert.Contains("Sound: Sounds/WATERSPLASHSOUND", Log);
		Assert.NotNull(GameObject.Find("Jump Water(Clone)"));
		Assert.True(body.useGravity);

		Shark.position = new Vector3(at.x, 137.9f, at.z);
		Do("run 0.05");
		Assert.False(body.useGravity);
	}

	[Fact]
	public void ThePlayBoxHoldsTheSharkAtEveryStep() {
		Level("shark.txt", "prefs episode=2", "run 0.1", "object Shark at=-200,-10,900", "run 0.05");
		Near(new Vector3(-131.5883f, -0.2f, 759.6626f), Shark.position);
	}

	[Fact]
	public void TheOrbitEndsByItselfAt500Degrees() {
		// The two runs bracket 12.5 s, which is 500 degrees at the 40 degrees a second the camera
		// shows after one second in SharkTests.
		Level("shark.txt", "run 0.1", "send Shark LevelComplete", "run 12.4");
		Assert.Equal(GameManager.GameState.CAMERAROTATION, State);
		Do("run 0.2");
		Assert.Equal(GameManager.GameState.LEVELCOMPLETE, State);
	}

	[Fact]
	public void AFailAfterACompletionChangesNothing() {
		Level("shark.txt", "run 0.1", "send Shark LevelComplete", "send Shark LevelFail", "tap", "run 0.02");
		Assert.False(SharkAnimator.GetBool("IsDeath"));
		Assert.Equal(GameManager.GameState.LEVELCOMPLETE, State);
	}
}
