/*
 * Checks the APC's armour, repair and destruction, how armour thresholds reach the spawning ring,
 * and the pause menu. The APC carries a rigidbody, a box and a rocket launcher, the CONTROL object
 * carries the music and the pause script, and the ring has four spawners beneath it. Damage
 * arrives as broadcast messages and as trigger boxes placed on the APC, which the frame's overlap
 * pass reports.
 */
using UnityEngine;
using Xunit;

public class ArmourTests : EngineTest
{
	APCDamageControl apc;
	RocketLauncherScript launcher;
	PauseGame pause;
	SpawnRingBug03 ring;

	public ArmourTests()
	{
		Load(() =>
		{
			apc = Add<APCDamageControl>("APC", "Player");
			apc.gameObject.AddComponent<Rigidbody>();
			apc.gameObject.AddComponent<BoxCollider>();
			apc.transform.position = new Vector3(3, 0, 4);
			(apc.destroyedAPC = Engine.Prefab("Wreck").transform).tag = "Player";
			launcher = apc.gameObject.AddComponent<RocketLauncherScript>();
			launcher.bulletSpawnPoint = apc.transform;
			pause = Add<AudioSource>("CONTROL").gameObject.AddComponent<PauseGame>();
			var spawning = Make("Spawning Ring");
			for (int i = 0; i < 4; i++) Make("Spawner", "BugSpawner", spawning.transform);
			ring = spawning.AddComponent<SpawnRingBug03>();
			(ring.bug01, ring.SpawnGap) = (Engine.Prefab("Bug").transform, 1000);
		});
	}

	/// <summary>
	/// Creates a trigger box with the given name and tag at the APC's centre, so the two boxes
	/// overlap on every frame that follows.
	/// </summary>
	Collider Trigger(string tag)
	{
		var trigger = Add<BoxCollider>(tag, tag);
		(trigger.isTrigger, trigger.transform.position) = (true, apc.transform.position);
		return trigger;
	}

	[Fact]
	public void ApcTakesDamageIsRepairedAndIsDestroyedIntoItsWreck()
	{
		apc.BroadcastMessage("SpiderBite");
		apc.BroadcastMessage("BruteBarge");
		Trigger("Explosion");
		Engine.Frame();
		Assert.Equal(68, apc.health);
		Trigger("AmmoBox").gameObject.AddComponent<AmmoBoxScript>();
		Engine.Frame();
		// The ammo box adds 25, from 68 to 93, and removes itself.
		Assert.Equal(93, apc.health);
		Assert.Null(GameObject.Find("AmmoBox"));
		Assert.True(Shows("Armour Status: 93%"));
		// A 150 wide label at x = 325 is centred on the 800 wide screen.
		Assert.Equal(new Rect(325, 50, 150, 25), Engine.Gui.Find(g => g.Text == "Armour Status: 93%").Rect);
		apc.health = 2;
		// With 2 left, one more bite destroys the APC, its wreck appears at the same place, and
		// the pause script learns of the death.
		apc.BroadcastMessage("SpiderBite");
		Engine.Frame();
		Assert.Null(GameObject.Find("APC"));
		Assert.Equal(new Vector3(3, 0, 4), GameObject.Find("Wreck").transform.position);
		Assert.True(pause.dead);
	}

	[Fact]
	public void ArmourIsCappedAcidBitesOncePerFiveFramesAndAdvancedSwitchesAt40()
	{
		apc.health = 90;
		Trigger("AmmoBox").gameObject.AddComponent<AmmoBoxScript>();
		Engine.Frame();
		// 90 plus the ammo box's 25 is held at 100.
		Assert.Equal(100, apc.health);
		Trigger("Acid");
		Engine.Frames(20);
		// Twenty frames on acid cost 4, which is one bite every five frames.
		Assert.Equal(96, apc.health);
		apc.health = 41;
		Engine.Frame();
		// Advanced mode holds at 41 and turns off at 40.
		Assert.True(ring.Advanced);
		apc.health = 40;
		Engine.Frame();
		Assert.False(ring.Advanced);
	}

	[Fact]
	public void EscapePausesTheMenuChangesSettingsAndReturnToGameResumes()
	{
		Engine.Frame();
		Assert.True(pause.audio.isPlaying);
		Assert.False(Screen.showCursor);
		Engine.KeysDown.Add(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal(0, Time.timeScale);
		Assert.True(launcher.IsPaused && Screen.showCursor && Shows("Paused"));
		Engine.Click("Fantastic");
		Engine.Frame();
		Assert.Equal(QualityLevel.Fantastic, QualitySettings.currentLevel);
		var sliders = Engine.Gui.FindAll(g => g.Kind == "HorizontalSlider");
		foreach (var (slider, at) in new[] { (0, 0.25f), (1, 0.5f), (2, 1f) })
		{
			// Clicks at the given fraction of each slider's width, 0.01 short. The slider maps the
			// click's x linearly between its ends, so each value lands within the assertions' two
			// decimals.
			Engine.Click(sliders[slider].Rect.x + sliders[slider].Rect.width * at - 0.01f, sliders[slider].Rect.y + 1);
			Engine.Frame();
		}
		Assert.Equal(0.25f, AudioListener.volume, 2);
		Assert.Equal(0.5f, pause.audio.volume, 2);
		Assert.Equal(0.15f, RenderSettings.ambientLight.g, 2);
		Engine.Click("Return to Game");
		Engine.Frames(2);
		Assert.Equal(1, Time.timeScale);
		Assert.False(launcher.IsPaused || Screen.showCursor || Shows("Paused"));
	}

	[Fact]
	public void AfterDeathPauseLeavesThePlayerAloneAndKeepsTheCursor()
	{
		Engine.Frame();
		// After the death message, pausing still stops time but leaves the launcher alone, and
		// resuming keeps the cursor shown.
		pause.BroadcastMessage("PlayerDeath");
		Engine.KeysDown.Add(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal(0, Time.timeScale);
		Assert.False(launcher.IsPaused);
		Engine.Click("Return to Game");
		Engine.Frames(2);
		Assert.True(Screen.showCursor);
		Assert.Equal(1, Time.timeScale);
	}
}
