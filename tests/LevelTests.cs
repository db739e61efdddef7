/*
 * Builds the shark scene on the example's level and checks how prey, the boat and the level's
 * helper scripts answer hits, triggers and elapsed time. Each test lays out the scene with Level,
 * steps it with Do and reads it back through Find, Food and the captured Log.
 */
using UnityEngine;
using Xunit;

// What the shark meets on the example's level, and the level's own scripts.
public class LevelTests : Play {
	[Fact]
	public void TheMouthHoldsAManOnItsHingeAndEatsHimASecondLater() {
		// Level 2 makes Food read the table at index [0, 1]; the hit is between the jaw's attach
		// point and the man.
		Level("shark.txt", "prefs level=2", "run 0.1", "hit Shark/Attach BoatMan/Man");
		GameObject man = Find("BoatMan/Man");
		Assert.Same(man.rigidbody, Find("Shark/Attach").GetComponent<HingeJoint>().connectedBody);
		Assert.Equal(1, Food);
		Do("run 0.9");
		// The local reference outlives destruction, so this check relies on the engine's ==
		// calling a destroyed object null; removal falls between 0.9 and 1.1 s after the hit.
		Assert.False(man == null);
		Do("run 0.2");
		Assert.True(man == null);
	}

	[Fact]
	public void TheFishermanIsCaughtOnTheJawCountedAndGoneAfterFourSeconds() {
		Level("shark.txt", "prefs level=2", "run 0.1", "hit Fisherman Shark", "hit Fisherman Shark/Attach", "run 0.05");
		Assert.Equal("CATRigJaw_", Find("Fisherman").transform.parent.name);
		Assert.Equal(1, Food);
		// The hits came at 0.1 s, so he is still there 3.85 s after them and gone by 4.05 s.
		Do("run 3.8");
		Assert.False(Find("Fisherman") == null);
		Do("run 0.2");
		Assert.True(Find("Fisherman") == null);
	}

	[Fact]
	public void TheJetSkiRiderGoesOnlyOnThePlayersContact() {
		Level("shark.txt", "run 0.1", "hit JetSkiRider Tester", "run 0.02");
		Assert.False(Find("JetSkiRider") == null);
		Do("hit JetSkiRider Shark", "run 0.02");
		Assert.True(Find("JetSkiRider") == null);
	}

	[Fact]
	public void TheSwimmerSwimsNearTheSharkAndDiesOnTheJawCountedOnce() {
		Level("shark.txt", "run 0.5");
		Animator swimmer = Find("Swimmer").GetComponent<Animator>();
		Assert.True(swimmer.GetBool("IsSwimming"));
		Assert.True(Find("SimpleBoat/Man").GetComponent<Animator>().GetBool("SwimIdle"));

		// Away and back: the turns of the first approach stop, and those of the second begin.
		Do("object Swimmer at=330,140.4,-900", "run 0.1", "object Swimmer at=330,140.4,-730", "run 5.2");
		Assert.Equal(45f, Find("Swimmer").transform.eulerAngles.y, 2);

		Do("hit Swimmer Shark", "run 0.05");
		Assert.Equal("CATRigJaw_", Find("Swimmer").transform.parent.name);
		// IsDeath stays false 3.95 s after the bite and turns true by 4.05 s.
		Do("run 3.9");
		Assert.False(swimmer.GetBool("IsDeath"));
		Do("run 0.1");
		Assert.True(swimmer.GetBool("IsDeath"));
		Assert.Equal(0, Food);
		// A second manDie leaves Food at 0, so the death is counted once.
		Do("send Swimmer manDie");
		Assert.Equal(0, Food);
	}

	[Fact]
	public void EachHitWearsTheBoatUntilItSinksAndIsGone() {
		Level("shark.txt", "run 0.1", "hit Boat Tester");
		Renderer boat = Find("Boat").GetComponent<Renderer>();
		Assert.Null(boat.material.mainTexture);
		Do("hit Boat Shark");
		Assert.Equal("scratched", boat.material.mainTexture.name);
		Do("hit Boat Shark");
		Assert.Equal("broken", boat.material.mainTexture.name);

		// The third hit sinks the boat below 140 within a second, and it is gone 4.1 s after that
		// hit.
		Do("hit Boat Shark", "run 1");
		Assert.True(Find("Boat").transform.position.y < 140f);
		Do("run 3.1");
		Assert.True(Find("Boat") == null);
	}

	[Fact]
	public void TapstreamOpensASessionWithThisDevice() {
		Level("shark.txt", "run 0.02");
		Assert.Contains("Tapstream: session for YOUR_TAPSTREAM_ACCOUNT_NAME with idfa=" + SystemInfo.deviceUniqueIdentifier, Log);
	}

	[Fact]
	public void TesLogsItsTriggersAndCollisions() {
		Level("shark.txt", "run 0.02", "trigger Tester Fish", "hit Tester Fish");
		Assert.Contains("ERROR: Fish eaten", Log);
		Assert.Contains("ERROR: collisionInfoFish", Log);
	}
}
