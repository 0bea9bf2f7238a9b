/*
 * LoadGun and LoadLauncher build an APC box tagged Player holding a machine gun or a rocket
 * launcher. They keep the gun, launcher and bug they make in fields that the tests read after
 * stepping frames. Input is driven by adding names to Engine.Buttons and clearing them. The tests
 * cover bullet hits with blood or dust, overheating, pausing through PauseStart and PauseEnd
 * messages, rocket ammo and its HUD text, ammo box refills and a raycast bullet.
 */
using UnityEngine;
using Xunit;

public class WeaponTests : EngineTest
{
	MachinegunScript gun;
	RocketLauncherScript launcher;
	Bug01AI bug;

	static GameObject Bullet()
	{
		// Bullets are tagged Bullet so the tests can count live shots.
		var bullet = Engine.Prefab("Bullet");
		bullet.tag = "Bullet";
		bullet.AddComponent<Rigidbody>();
		bullet.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
		var script = bullet.AddComponent<BulletScript>();
		(script.bulletBlood, script.bulletDust) = (Engine.Prefab("Blood"), Engine.Prefab("Dust"));
		return bullet;
	}

	// A gun in a box at the origin firing along z at a bug that walks back toward it.
	void LoadGun(float bugDistance)
	{
		Load(() =>
		{
			var apc = Add<BoxCollider>("APC", "Player");
			gun = apc.gameObject.AddComponent<MachinegunScript>();
			gun.projectile = Bullet().GetComponent<Rigidbody>();
			gun.bulletSpawnPoint = apc.transform;
			gun.overheatParticles = Add<ParticleEmitter>("Overheat").transform;
			gun.machineGunshot = Add<AudioSource>("Shot").transform;
			// A rotation of 180 about y turns the bug toward the gun, back along negative z.
			bug = (Bug01AI)Bug(typeof(Bug01AI), "Bug", "Bug");
			(bug.transform.position, bug.transform.rotation) = (new Vector3(0, 0, bugDistance), Quaternion.Euler(0, 180, 0));
		});
	}

	void LoadLauncher()
	{
		Load(() =>
		{
			launcher = Add<BoxCollider>("APC", "Player").gameObject.AddComponent<RocketLauncherScript>();
			// Only the launcher's child named BulletSpawn is made here; no spawn point field is
			// set.
			Make("BulletSpawn", parent: launcher.transform);
			var rocket = Engine.Prefab("Rocket");
			rocket.AddComponent<Rigidbody>();
			rocket.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);
			Make("Trail", parent: rocket.transform).AddComponent<ParticleEmitter>();
			var explosion = Engine.Prefab("Explosion");
			// The explosion is a trigger with ExplosionDamage, and the test expects it gone one
			// frame after it appears.
			explosion.AddComponent<BoxCollider>().isTrigger = true;
			explosion.AddComponent<ExplosionDamage>();
			rocket.AddComponent<RocketScript>().playerExplosion = explosion;
			launcher.projectile = rocket.GetComponent<Rigidbody>();
			// A Solid wall 5 along z gives the rocket something to hit within 40 frames.
			Add<BoxCollider>("Wall", "Solid").transform.position = new Vector3(0, 0, 5);
		});
	}

	[Fact]
	public void MachinegunBulletHitsABugAndLowersItsHealth()
	{
		LoadGun(10);
		Engine.Buttons.Add("Fire1");
		// Fire1 is held for four frames and released; the bullet then has 20 frames to reach the
		// bug 10 away.
		Engine.Frames(4);
		Engine.Buttons.Clear();
		Assert.True(gun.machineGunshot.audio.isPlaying);
		Engine.Frames(20);
		Assert.Equal(4, bug.health);
		Assert.NotNull(GameObject.Find("Blood"));
		// A hit on a bug leaves blood only, and the bullet itself is gone afterwards.
		Assert.Null(GameObject.Find("Dust"));
		Assert.Null(GameObject.Find("Bullet"));
	}

	[Fact]
	public void WeaponScriptHitsCollisionWithBulletsOnItsFixedSteps()
	{
		CollisionWithBullets target = null;
		Load(() =>
		{
			var weapon = Add<WeaponScript>("Gun");
			(weapon.projectile, weapon.bulletSpawnPoint, weapon.cooldownTime) = (Bullet().GetComponent<Rigidbody>(), weapon.transform, 10);
			target = Add<CollisionWithBullets>("Target");
			target.gameObject.AddComponent<Rigidbody>();
			target.gameObject.AddComponent<BoxCollider>();
			target.transform.position = new Vector3(0, 0, 3);
		});
		Engine.Buttons.Add("Fire1");
		Engine.Frames(4);
		Assert.Null(GameObject.Find("Bullet"));
		Engine.Frames(10);
		Assert.Equal(2, target.health);
		// The hit pushes the target's rigidbody back toward negative z.
		Assert.True(target.rigidbody.velocity.z < 0);
		Assert.NotNull(GameObject.Find("Dust"));
		Engine.Frames(10);
		Assert.Equal(1, target.health);
	}

	[Fact]
	public void OverheatAndPauseStopTheGun()
	{
		// The bug is 1000 away, so no bullet is spent on a hit and the Bullet count only grows by
		// firing.
		LoadGun(1000);
		// A cooldownHeat of 1 lets 60 held frames push the gun into overheat.
		gun.cooldownHeat = 1;
		Engine.Buttons.Add("Fire1");
		Engine.Frames(60);
		Assert.True(gun.Overheated && gun.overheatParticles.particleEmitter.emit);
		int shots = GameObject.FindGameObjectsWithTag("Bullet").Length;
		Engine.Frames(10);
		// While the gun is overheated, holding Fire1 adds no bullets.
		Assert.Equal(shots, GameObject.FindGameObjectsWithTag("Bullet").Length);
		Engine.Buttons.Clear();
		Engine.Frames(50);
		Assert.False(gun.Overheated || gun.overheatParticles.particleEmitter.emit);
		// 50 frames without firing bring the heat back to 0 and stop the particles.
		Assert.Equal(0, gun.heat);
		Engine.Buttons.Add("Fire1");
		Engine.Frames(60);
		Assert.True(gun.Overheated);
		Engine.Buttons.Clear();
		// The second overheat is left to cool for 60 frames before the pause check, so overheating
		// cannot explain a flat bullet count.
		Engine.Frames(60);

		shots = GameObject.FindGameObjectsWithTag("Bullet").Length;
		gun.BroadcastMessage("PauseStart");
		Engine.Buttons.Add("Fire1");
		Engine.Frames(20);
		Assert.Equal(shots, GameObject.FindGameObjectsWithTag("Bullet").Length);
		gun.BroadcastMessage("PauseEnd");
		Engine.Frames(10);
		// After PauseEnd, the still-held Fire1 fires again.
		Assert.True(GameObject.FindGameObjectsWithTag("Bullet").Length > shots);
	}

	[Fact]
	public void RocketHitsAndExplodes()
	{
		LoadLauncher();
		Engine.Buttons.Add("Fire2");
		Engine.Frames(10);
		Engine.Buttons.Clear();
		// Ten frames of Fire2 leave 14 rockets, and the HUD text is expected to match.
		Assert.Equal(14, launcher.ammo);
		Assert.True(Shows("Rockets: 14"));
		// Steps at most 40 frames, stopping as soon as an Explosion exists.
		for (int frame = 0; !GameObject.Find("Explosion") && frame < 40; frame++) Engine.Frame();
		Assert.NotNull(GameObject.Find("Explosion"));
		Assert.Null(GameObject.Find("Rocket"));
		var trail = GameObject.Find("Trail");
		// The trail is unparented from the rocket, so it outlives the rocket but stops emitting.
		Assert.Null(trail.transform.parent);
		Assert.False(trail.GetComponent<ParticleEmitter>().emit);
		Engine.Frame();
		Assert.Null(GameObject.Find("Explosion"));
	}

	[Fact]
	public void RocketsRunOutNotWhilePausedAndAnAmmoBoxRefills()
	{
		LoadLauncher();
		launcher.ammo = 2;
		launcher.BroadcastMessage("PauseStart");
		Engine.Buttons.Add("Fire2");
		Engine.Frames(30);
		// Holding Fire2 for 30 paused frames spends nothing.
		Assert.Equal(2, launcher.ammo);
		launcher.BroadcastMessage("PauseEnd");
		Engine.Frames(80);
		// 80 frames of holding Fire2 spend both rockets and leave exactly 0.
		Assert.Equal(0, launcher.ammo);
		Assert.True(Shows("Rockets: 0"));
		Engine.Buttons.Clear();
		// The box is a trigger with AmmoBoxScript; within one frame the launcher's ammo is set to
		// 15 and the box is removed.
		var box = Add<BoxCollider>("AmmoBox", "AmmoBox");
		box.isTrigger = true;
		box.gameObject.AddComponent<AmmoBoxScript>();
		Engine.Frame();
		Assert.Equal(15, launcher.ammo);
		Assert.Null(GameObject.Find("AmmoBox"));
	}

	[Fact]
	public void RaycastBulletDamagesAnEnemyAndLeavesADecalOnIt()
	{
		Load(() =>
		{
			// The bug is tagged Enemy rather than Bug, and its target is a Nest transform.
			bug = (Bug01AI)Bug(typeof(Bug01AI), "Enemy", "Enemy");
			(bug.transform.position, bug.target) = (new Vector3(0, 0, 5), Make("Nest").transform);
			var shot = Add<RaycastBullet>("Shot");
			(shot.sparks, shot.bulletholeBlood) = (Engine.Prefab("Spark").transform, Engine.Prefab("Decal").transform);
		});
		// One frame is enough: the shot hits the bug 5 along z, lowers its health to 4, leaves a
		// decal parented to the bug and a spark, and removes itself.
		Engine.Frame();
		Assert.Equal(4, bug.health);
		Assert.Equal(bug.transform, GameObject.Find("Decal").transform.parent);
		Assert.NotNull(GameObject.Find("Spark"));
		Assert.Null(GameObject.Find("Shot"));
	}
}
