// Plays the engine's part: registers the levels, built from the project's own classes with blank
// art, plays the portal's part once, and runs the frames as a player plays.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The helpers build objects of two kinds: Make adds live objects to the level being built, while
/// Prefab and Effect make templates that get no calls until Instantiate copies them.
/// </summary>
static class Program
{
	/// <summary>
	/// Tag, parent and position are set before any component is added, because Transform.parent
	/// copies the parent's prefab flag. A child made under a template, such as Trail or AcidSpawn,
	/// therefore joins that template, and its scripts are not woken. Position is a world position,
	/// because the parent setter keeps world placement. With no position given, a child lands at
	/// the world origin, not at its parent's.
	/// </summary>
	static GameObject Make(string name, string tag = "Untagged", Transform parent = null, Vector3 position = default, params Type[] components)
	{
		var g = new GameObject(name) { tag = tag };
		g.transform.parent = parent;
		g.transform.position = position;
		foreach (var type in components) g.AddComponent(type);
		return g;
	}

	/// <summary>
	/// Unlike Make, this gives a template: it gets no Awake, Start or updates, Find skips it, and
	/// it survives level loads. Copies made by Instantiate are live and are woken.
	/// </summary>
	static GameObject Prefab(string name, string tag, params Type[] components)
	{
		var g = Engine.Prefab(name);
		g.tag = tag;
		foreach (var type in components) g.AddComponent(type);
		return g;
	}

	static void Box(GameObject g, Vector3 size, bool trigger = false)
	{
		var box = g.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
	}

	static Transform Effect(string name, float seconds, params Type[] components)
	{
		var g = Prefab(name, "Untagged", components);
		g.AddComponent<DestoryAfterTime>().timeOut = seconds;
		return g.transform;
	}

	static void Boot()
	{
		Make("Start", components: typeof(StartScene));
		Make("KongregateAPI", "Kongregate", components: typeof(KongregateAPI));
		Make("KillCounter", components: typeof(KillCounter));
		var achievements = Make("AchievmentControl", components: typeof(Achievments)).GetComponent<Achievments>();
		achievements.swarmedachiev = Prefab("Swarmed", "Untagged", typeof(Achievment_Swarmed));
		achievements.swarmedachiev.GetComponent<Achievment_Swarmed>().icon = new Texture2D(64, 64);
		achievements.roadrageachiev = Prefab("RoadRage", "Untagged", typeof(Achievment_RoadRage));
		achievements.roadrageachiev.GetComponent<Achievment_RoadRage>().icon = new Texture2D(64, 64);
	}

	/// <summary>
	/// Each call builds new effect templates, so the two Bug01 calls in Scene give separate
	/// prefabs. Bug02AI gets only a 4 by 2 by 4 trigger tagged Explosion as deadEffect. Bug03AI
	/// gets gore, splatter, sound and acid but no ground splatter. Any other AI type gets the four
	/// common effects.
	/// </summary>
	static Transform Bug(string name, Type ai)
	{
		var bug = Prefab(name, "Bug", typeof(Rigidbody), typeof(Animation), ai);
		Box(bug, Vector3.one);
		if (ai == typeof(Bug02AI))
		{
			var blast = Prefab("BugExplosion", "Explosion", typeof(ExplosionDamage));
			Box(blast, new Vector3(4, 2, 4), true);
			bug.GetComponent<Bug02AI>().deadEffect = blast.transform;
			return bug.transform;
		}
		var gore = Effect("Gore", 3, typeof(Rigidbody));
		var splatter = Effect("Splatter", 2);
		var sound = Effect("Splat", 1, typeof(AudioSource), typeof(AudioPitchRandomizer));
		var ground = Effect("GroundSplatter", 10, typeof(GroundSplatter));
		if (ai != typeof(Bug03AI))
		{
			// dynamic binds the four field names at run time, so this one line serves Bug01AI and
			// Bug04AI alike. A type that lacks one of these fields throws when the line runs.
			dynamic b = bug.GetComponent(ai);
			(b.gore, b.splatter, b.splatterGround, b.splatterSound) = (gore, splatter, ground, sound);
			return bug.transform;
		}
		var spitter = bug.GetComponent<Bug03AI>();
		var acid = Effect("AcidSplatter", 3, typeof(GroundSplatter));
		acid.tag = "Acid";
		Box(acid.gameObject, new Vector3(2, 1, 2), true);
		var ball = Effect("AcidBall", 3, typeof(Rigidbody), typeof(AcidBallScript));
		Box(ball.gameObject, new Vector3(0.3f, 0.3f, 0.3f));
		ball.GetComponent<AcidBallScript>().acidSplatter = acid;
		(spitter.gore, spitter.splatter, spitter.splatterSound, spitter.acidSplatter, spitter.acidProjectile) = (gore, splatter, sound, acid, ball);
		// As a child of the template, AcidSpawn is copied along with each bug, and Clone points
		// the copy's acidSpawn at the copied child. World (0, 0, 1) with the template at the
		// origin puts it one unit ahead of the bug.
		spitter.acidSpawn = Make("AcidSpawn", parent: bug.transform, position: new Vector3(0, 0, 1)).transform;
		return bug.transform;
	}

	static void Scene()
	{
		Box(Make("Ground", "Solid", position: new Vector3(0, -0.5f, 0)), new Vector3(400, 1, 400));
		Make("Main Camera", "MainCamera", components: new[] { typeof(Camera), typeof(LockOntoObject) });
		Make("CONTROL", components: new[] { typeof(AudioSource), typeof(PauseGame) });

		var apc = Make("APC", "Player", null, new Vector3(0, 1, 0), typeof(Rigidbody));
		apc.GetComponent<Rigidbody>().mass = 20000;
		Box(apc, new Vector3(2, 1.2f, 4));
		var car = apc.AddComponent<Car>();
		// Even i is left at x -0.7, and i below 2 is front at z 1.4. So BackRight (i = 3) goes to
		// world (0.7, 0.6, -1.4), below the body centre at y 1, because Make takes world
		// positions.
		var wheels = new[] { "FrontLeft", "FrontRight", "BackLeft", "BackRight" }.Select((n, i) =>
			Make(n + "Wheel", parent: apc.transform, position: new Vector3(i % 2 == 0 ? -0.7f : 0.7f, 0.6f, i < 2 ? 1.4f : -1.4f))).ToArray();
		foreach (var wheel in wheels) wheel.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		(car.FrontLeftWheel, car.FrontRightWheel) = (wheels[0].AddComponent<WheelCollider>(), wheels[1].AddComponent<WheelCollider>());
		(car.FrontLeftWheelObj, car.FrontRightWheelObj, car.BackLeftWheelObj, car.BackRightWheelObj) = (wheels[0].transform, wheels[1].transform, wheels[2].transform, wheels[3].transform);
		var ram = Make("RamCollider", "RamCollider", apc.transform, new Vector3(0, 0.4f, 2.5f));
		Box(ram, new Vector3(2, 0.4f, 1), true);
		car.RamCollider = ram.transform;

		var wreck = Prefab("Wreck", "Player", typeof(DeathScript));
		apc.AddComponent<APCDamageControl>().destroyedAPC = wreck.transform;

		var turret = Make("Turret", parent: apc.transform, position: new Vector3(0, 2, 0), components: typeof(AimTurret));
		var spawn = Make("BulletSpawn", parent: turret.transform, position: new Vector3(0, 2, 1.5f));
		var gun = apc.AddComponent<MachinegunScript>();
		var bullet = Prefab("Bullet", "Bullet", typeof(Rigidbody), typeof(BulletScript));
		Box(bullet, new Vector3(0.2f, 0.2f, 0.2f));
		bullet.AddComponent<DestoryAfterTime>().timeOut = 2;
		(bullet.GetComponent<BulletScript>().bulletDust, bullet.GetComponent<BulletScript>().bulletBlood) = (Effect("Dust", 1).gameObject, Effect("Blood", 1).gameObject);
		gun.projectile = bullet.GetComponent<Rigidbody>();
		gun.bulletSpawnPoint = spawn.transform;
		// With no position given, Overheat and Gunshot sit at the world origin, one unit below the
		// APC's centre, and move with it as children.
		gun.overheatParticles = Make("Overheat", parent: apc.transform, components: typeof(ParticleEmitter)).transform;
		gun.machineGunshot = Make("Gunshot", parent: apc.transform, components: typeof(AudioSource)).transform;

		var rocket = Prefab("Rocket", "Untagged", typeof(Rigidbody), typeof(RocketScript));
		Box(rocket, new Vector3(0.3f, 0.3f, 0.3f));
		var trail = Make("Trail", parent: rocket.transform, components: typeof(ParticleEmitter));
		var explosion = Prefab("Explosion", "ExplosionPlayer", typeof(ExplosionDamage));
		Box(explosion, new Vector3(8, 4, 8), true);
		rocket.GetComponent<RocketScript>().playerExplosion = explosion;
		apc.AddComponent<RocketLauncherScript>().projectile = rocket.GetComponent<Rigidbody>();

		var ring = Make("Spawning Ring", position: new Vector3(0, 0.5f, 45));
		// Each spawner is (0, 0.5, 15) turned 90·i degrees about y and added to the ring's (0,
		// 0.5, 45). So i = 0 gives (0, 1, 60), i = 1 gives (15, 1, 45), i = 2 gives (0, 1, 30) and
		// i = 3 gives (-15, 1, 45): four points 15 units around the ring.
		for (int i = 0; i < 4; i++)
			Make("BugSpawner" + i, "BugSpawner", ring.transform, Quaternion.Euler(0, 90 * i, 0) * new Vector3(0, 0.5f, 15) + ring.transform.position);
		var ring01 = ring.AddComponent<SpawnRingBug01>();
		(ring01.bug01, ring01.SpawnGap) = (Bug("Bug01", typeof(Bug01AI)), 3);
		var ring02 = ring.AddComponent<SpawnRingBug02>();
		(ring02.bug01, ring02.SpawnGap) = (Bug("Bug02", typeof(Bug02AI)), 6);
		var ring03 = ring.AddComponent<SpawnRingBug03>();
		(ring03.bug01, ring03.bugAdv, ring03.SpawnGap) = (Bug("Bug01", typeof(Bug01AI)), Bug("Bug03", typeof(Bug03AI)), 4);
		var ring04 = ring.AddComponent<SpawnRingBug04>();
		(ring04.bug01, ring04.SpawnGap) = (Bug("Bug04", typeof(Bug04AI)), 30);
		var ammo = Prefab("AmmoBox", "AmmoBox", typeof(AmmoBoxScript));
		Box(ammo, Vector3.one, true);
		var ammoRing = ring.AddComponent<SpawnRingAmmoPickup>();
		(ammoRing.bug01, ammoRing.SpawnGap) = (ammo.transform, 10);
	}

	/// <summary>
	/// Gui is cleared just before each frame's OnGUI pass, so this prints only what the last Frame
	/// drew, leaving out empty texts.
	/// </summary>
	static void Print(string heading) =>
		Console.WriteLine(heading + ": " + string.Join(" | ", Engine.Gui.Select(g => g.Text).Where(t => t != "")));

	// The player keeps the mouse on the nearest bug ahead, else on the ground ahead.
	static Vector3 Aim()
	{
		Transform camera = Camera.main.transform;
		// Turning each offset by the inverse camera rotation gives camera space, where z is depth
		// ahead. Bugs closer than 3 units or behind the camera are dropped, and the rest are
		// sorted by distance.
		var ahead = GameObject.FindGameObjectsWithTag("Bug").Select(b => Quaternion.Inverse(camera.rotation) * (b.transform.position - camera.position))
			.Where(v => v.z > 3).OrderBy(v => v.magnitude);
		if (!ahead.Any()) return new Vector3(400, 280, 0);
		Vector3 bug = ahead.First();
		float tan = (float)Math.Tan(Math.PI / 6);
		// Dividing by depth and by tan 30° maps a 60° vertical view to -1 to 1. x is also divided
		// by the aspect width/height. Adding 1 and scaling by half the screen gives pixels. A bug
		// at (0, 5.77, 10) gives 5.77 / 10 / 0.577 = 1, so y = Screen.height, the top edge, while
		// one dead ahead lands at the centre.
		return new Vector3((bug.x / bug.z / tan / Screen.width * Screen.height + 1) * Screen.width / 2, (bug.y / bug.z / tan + 1) * Screen.height / 2, 0);
	}

	static void Main()
	{
		Engine.Levels["boot"] = Boot;
		Engine.Levels["menu"] = () => Make("Menu", components: typeof(MenuMain));
		Engine.Levels["scene"] = Scene;
		Engine.Load("boot");
		Engine.Frame();
		// The portal's page answers the API's start call, as it would in the browser.
		GameObject.Find("KongregateAPI").SendMessage("OnKongregateAPILoaded", "1234|Commander|a1b2c3");
		Engine.Frame();
		Print("Menu");
		// Click takes the last GUI entry with exactly this text and clicks its centre on the next
		// frame. It throws if the previous frame drew no such text.
		Engine.Click("Play");
		Engine.Frame();
		Console.WriteLine("Level: " + Application.loadedLevelName);

		var apc = GameObject.Find("APC");
		var body = apc.GetComponent<Rigidbody>();
		Engine.Axes["Vertical"] = 1;
		Engine.Buttons.UnionWith(new[] { "Fire1", "Fire2" });
		// At the 0.02 s frame time, 50 frames make a second, so the run lasts at most 180 s. It
		// ends early once the APC is destroyed, since a destroyed object reads false.
		for (int frame = 1; apc && frame <= 50 * 180; frame++)
		{
			// After half a minute the player stops driving and firing and lets the bugs through.
			if (frame == 50 * 30) { Engine.Axes.Clear(); Engine.Buttons.Clear(); }
			Engine.MousePosition = Aim();
			Engine.Frame();
			// The stand-in has no gravity, so the ground's part is played here: it holds the car down after a barge.
			(body.position, body.velocity) = (new Vector3(body.position.x, 1, body.position.z), new Vector3(body.velocity.x, 0, body.velocity.z));
			// Every 250 frames, that is 5 s, the GUI is printed under a seconds label padded to 3
			// places, such as "  5 s".
			if (frame % 250 == 0) Print($"{frame / 50,3} s");
		}
		// One more frame redraws the GUI for the state after the loop.
		Engine.Frame();
		Print("Death screen");
		Engine.Click("Return To Menu");
		Engine.Frame();
		Console.WriteLine("Page calls:\n  " + string.Join("\n  ", Engine.PageCalls));
		Console.WriteLine("Level: " + Application.loadedLevelName);
	}
}
