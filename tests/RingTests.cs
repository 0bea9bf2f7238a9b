/*
 * Tests for the spawning rings and a few effect scripts. Each test builds its scene through
 * LoadRing, steps frames, and counts tagged objects. LoadRing keeps the ring it makes in the ring
 * field, and Bugs reads the scene back by tag and name. The asserts treat 50 frames as one
 * SpawnGap of 1: most rings spawn once on load and then once every 50 frames.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RingTests : EngineTest
{
	/// <summary>
	/// Reassigned by each LoadRing call, so after a second call it points at the new scene's ring.
	/// </summary>
	GameObject ring;

	// The ring at the origin holds a single spawner, 10 out from its centre, above the ground.
	void LoadRing(bool ground, params Type[] rings)
	{
		Load(() =>
		{
			// The ground is tagged Solid; Ring01SpawnsOnlyOverGroundAndUnderItsCap loads without
			// it to show that no bug appears over empty space.
			if (ground) Add<BoxCollider>("Ground", "Solid").transform.localScale = new Vector3(200, 1, 200);
			ring = Make("Spawning Ring");
			ring.transform.position = new Vector3(0, 1, 0);
			Make("Spawner", "BugSpawner", ring.transform).transform.position = new Vector3(0, 1, 10);
			foreach (var type in rings)
			{
				// dynamic lets one loop set bug01, bugAdv and SpawnGap on ring types that this
				// code never casts to a shared type.
				dynamic spawner = ring.AddComponent(type);
				// The ammo ring gets a Box tagged AmmoBox, so its pickups never count in Bugs();
				// every other ring spawns Small tagged Bug.
				spawner.bug01 = Engine.Prefab(type == typeof(SpawnRingAmmoPickup) ? "Box" : "Small").transform;
				spawner.bug01.tag = type == typeof(SpawnRingAmmoPickup) ? "AmmoBox" : "Bug";
				// Only SpawnRingBug03 gets a second, Big prefab, which it uses after AdvancedOn.
				if (type == typeof(SpawnRingBug03)) (spawner.bugAdv = Engine.Prefab("Big").transform).tag = "Bug";
				spawner.SpawnGap = 1;
			}
		});
	}

	/// <summary>
	/// A null name returns every object tagged Bug; otherwise only those whose name matches
	/// exactly.
	/// </summary>
	static GameObject[] Bugs(string name = null) => GameObject.FindGameObjectsWithTag("Bug").Where(b => name == null || b.name == name).ToArray();

	[Fact]
	public void RingSpawnsAtItsOnlySpawnerEachGapAndTurns()
	{
		LoadRing(true, typeof(SpawnRingBug01));
		Assert.Single(Bugs());
		// One bug at load, one more after 50 frames and another after 100, giving 3.
		Engine.Frames(50);
		Assert.Equal(2, Bugs().Length);
		Engine.Frames(50);
		Assert.Equal(3, Bugs().Length);
		// The spawner sits 10 from the ring's centre, so every bug lies more than 5 out rather
		// than at the ring's own position.
		Assert.All(Bugs(), b => Assert.True(b.transform.position.magnitude > 5));
		// After the two later spawns the ring's y rotation is expected to read 20.
		Assert.Equal(20, ring.transform.eulerAngles.y, 1);
	}

	[Fact]
	public void Ring01SpawnsOnlyOverGroundAndUnderItsCap()
	{
		LoadRing(false, typeof(SpawnRingBug01));
		// 120 frames is more than two gaps, yet with no ground nothing spawns.
		Engine.Frames(120);
		Assert.Empty(Bugs());
		LoadRing(true, typeof(SpawnRingBug01));
		// Without the cap, 200 frames would give 1 + 4 = 5 bugs; maxBugs 2 holds the count at 2.
		ring.GetComponent<SpawnRingBug01>().maxBugs = 2;
		Engine.Frames(200);
		Assert.Equal(2, Bugs().Length);
	}

	[Fact]
	public void Ring03SwitchesItsBugWithAdvancedOnAndOff()
	{
		LoadRing(true, typeof(SpawnRingBug03), typeof(SpawnRingBug02));
		// Both rings spawn a Small on load.
		Assert.Equal(2, Bugs("Small").Length);
		ring.BroadcastMessage("AdvancedOn");
		Engine.Frames(50);
		Assert.Single(Bugs("Big"));
		ring.BroadcastMessage("AdvancedOff");
		Engine.Frames(50);
		// Trace: 2 Small at load; while advanced is on, Bug03 spawns the one Big and Bug02 a Small
		// (3 Small); after AdvancedOff both spawn Small again, giving 5.
		Assert.Equal((1, 5), (Bugs("Big").Length, Bugs("Small").Length));
	}

	[Fact]
	public void Ring04AndTheAmmoRingWaitAGapAndRing04AddsExtras()
	{
		LoadRing(true, typeof(SpawnRingBug04), typeof(SpawnRingAmmoPickup));
		// These two rings spawn nothing on load; the first bug comes on frame 50.
		Engine.Frames(49);
		Assert.Empty(Bugs());
		Engine.Frame();
		Assert.Single(Bugs());
		ring.BroadcastMessage("HundredPlus");
		Engine.Frames(50);
		// After HundredPlus the next spawn adds 2 bugs, going from 1 to 3; after TwoHundredPlus it
		// adds 3, going from 3 to 6.
		Assert.Equal(3, Bugs().Length);
		ring.BroadcastMessage("TwoHundredPlus");
		Engine.Frames(50);
		Assert.Equal(6, Bugs().Length);
		// The ammo ring spawned at frames 50, 100 and 150, one box each.
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("AmmoBox").Length);
	}

	[Fact]
	public void EffectsSnapToTheGroundRandomiseAndRemoveThemselves()
	{
		// No ring components are added; only the ground is needed, for the splats to land on.
		LoadRing(true);
		var prefab = Engine.Prefab("Splat");
		prefab.AddComponent<GroundSplatter>();
		var near = (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(0, 50, 0), Quaternion.identity);
		// A splat made 50 above lands at 0.7, while one made at 150 stays put, so the snap reaches
		// somewhere between the two.
		Assert.Equal(0.7f, near.transform.position.y, 3);
		Assert.Contains(near.transform.localScale.x, new[] { 1f, 2f });
		Assert.Contains(near.transform.localScale.z, new[] { 1f, 2f });
		var far = (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(0, 150, 0), Quaternion.identity);
		Assert.Equal(150, far.transform.position.y);

		var sound = Engine.Prefab("Sound");
		sound.AddComponent<AudioSource>();
		sound.AddComponent<AudioPitchRandomizer>();
		sound.AddComponent<DestoryAfterTime>().timeOut = 0.5f;
		var pitch = ((GameObject)UnityEngine.Object.Instantiate(sound)).audio.pitch;
		// Excluding 1 checks that the randomizer actually changed the pitch.
		Assert.True(pitch >= 0.8f && pitch <= 1.2f && pitch != 1);
		var high = Add<MaxHeight>("High");
		high.transform.position = new Vector3(0, 12.5f, 0);
		var low = Add<MaxHeight>("Low");
		low.transform.position = new Vector3(0, 12, 0);
		Engine.Frames(24);
		Assert.NotNull(GameObject.Find("Sound"));
		// After 24 frames High has been moved down to 8 while Low stays at 12, and the sound still
		// exists.
		Assert.Equal((8f, 12f), (high.transform.position.y, low.transform.position.y));
		Engine.Frame();
		// A timeOut of 0.5 expires on frame 25, in step with 50 frames per SpawnGap of 1.
		Assert.Null(GameObject.Find("Sound"));
	}
}
