/*
 * Checks the four bug behaviours against an APC at the origin: closing in and biting, dying to
 * bullets or tagged blasts and being counted, the second bug blowing itself up, the third bug's
 * acid shots and the fourth bug's barge. LoadBug builds each level and fills every effect field of
 * the bug with a blank named prefab, so the copies a bug spawns can be counted by name.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class BugTests : EngineTest
{
	APCDamageControl apc;
	KillCounter counter;

	// The APC at the origin, the kill counter, and a bug facing the APC with blank effect prefabs.
	dynamic LoadBug(Type ai, Vector3 at, string targetTag = "Player")
	{
		MonoBehaviour bug = null;
		Load(() =>
		{
			apc = Add<APCDamageControl>("APC", targetTag);
			apc.gameObject.AddComponent<Rigidbody>();
			apc.gameObject.AddComponent<BoxCollider>();
			Make("Spawning Ring");
			counter = Add<KillCounter>("KillCounter");
			bug = Bug(ai, "Bug", "Bug");
			(bug.transform.position, bug.transform.rotation) = (at, Quaternion.LookRotation(-at));
			// Each public Transform field except target gets a prefab named after the field, with
			// a rigidbody; Count finds the spawned copies by that name among untagged objects.
			foreach (var f in ai.GetFields().Where(f => f.FieldType == typeof(Transform) && f.Name != "target"))
				f.SetValue(bug, Engine.Prefab(f.Name).AddComponent<Rigidbody>().transform);
		});
		return bug;
	}

	static int Count(string name) => GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name == name);

	/// <summary>
	/// Places a trigger box with the given tag on the bug, then runs one frame so the overlap
	/// reaches it.
	/// </summary>
	static void Hit(Component bug, string tag)
	{
		var blast = Add<BoxCollider>("Blast", tag);
		(blast.isTrigger, blast.transform.position) = (true, bug.transform.position);
		Engine.Frame();
	}

	[Fact]
	public void BugReachesTheApcBitesAndIsShotDeadAndCounted()
	{
		Bug01AI bug = LoadBug(typeof(Bug01AI), new Vector3(0, 0, 3));
		Engine.Frames(25);
		Assert.True(Vector3.Distance(bug.transform.position, apc.transform.position) <= 1);
		// One bite costs 2, and no second bite follows in the next 40 frames.
		Assert.Equal(98, apc.health);
		Engine.Frames(40);
		Assert.Equal(98, apc.health);
		for (int shot = 0; shot < 5; shot++) bug.BroadcastMessage("ApplyDamageBullet");
		Engine.Frames(2);
		Assert.Null(GameObject.Find("Bug"));
		Assert.Equal(1, counter.kills);
		// Death leaves three gore pieces, with the first thrown upward, and one of each splatter
		// effect.
		Assert.Equal(3, Count("gore"));
		Assert.True(GameObject.Find("gore").GetComponent<Rigidbody>().velocity.y > 0);
		Assert.Equal(new[] { 1, 1, 1 }, new[] { Count("splatter"), Count("splatterGround"), Count("splatterSound") });
	}

	/// <summary>
	/// Each row pairs a bug and a blast tag with the normal and ram kills expected; the APC is
	/// tagged AdvTarget and the bug starts 20 away from it.
	/// </summary>
	[Theory]
	[InlineData(typeof(Bug01AI), "RamCollider", 0, 1)]
	[InlineData(typeof(Bug01AI), "Explosion", 0, 0)]
	[InlineData(typeof(Bug01AI), "ExplosionPlayer", 1, 0)]
	[InlineData(typeof(Bug02AI), "RamCollider", 1, 0)]
	[InlineData(typeof(Bug02AI), "Explosion", 0, 0)]
	[InlineData(typeof(Bug03AIV2), "RamCollider", 0, 1)]
	public void KillKindsByTag(Type ai, string tag, int kills, int ramKills)
	{
		Hit(LoadBug(ai, new Vector3(0, 0, 20), "AdvTarget"), tag);
		Engine.Frame();
		Assert.Null(GameObject.Find("Bug"));
		Assert.Equal((kills, ramKills), (counter.kills, counter.ramkills));
	}

	[Fact]
	public void Bug02ExplodesOnReachingRangeWithNoKill()
	{
		// Within range, Bug02 blows itself up, leaving one deadEffect copy and no kill.
		LoadBug(typeof(Bug02AI), new Vector3(0, 0, 3));
		Engine.Frames(25);
		Assert.Null(GameObject.Find("Bug"));
		Assert.Equal(1, Count("deadEffect"));
		Assert.Equal(0, counter.kills);
	}

	[Theory]
	[InlineData(typeof(Bug03AI), "Player")]
	[InlineData(typeof(Bug03AIV2), "AdvTarget")]
	public void Bug03SpitsAcidOnItsCooldownAndKeepsNearThePlayersHeight(Type ai, string targetTag)
	{
		dynamic bug = LoadBug(ai, new Vector3(0, 0, 5), targetTag);
		// The acid leaves from the bug itself, and the projectile prefab gets a box so its copies
		// can hit the APC and leave splatter.
		bug.acidSpawn = bug.transform;
		bug.acidProjectile.gameObject.AddComponent<BoxCollider>();
		bug.acidProjectile.gameObject.AddComponent<AcidBallScript>().acidSplatter = bug.acidSplatter;
		// The first shot comes on the fifth frame at speed 20 toward the APC at the origin; the
		// second comes 100 frames later, on frame 105.
		Engine.Frames(4);
		Assert.Equal(0, Count("acidProjectile"));
		Engine.Frame();
		Assert.Equal(1, Count("acidProjectile"));
		Assert.Equal(-20, GameObject.Find("acidProjectile").GetComponent<Rigidbody>().velocity.z, 2);
		Engine.Frames(10);
		Assert.True(Count("acidSplatter") > 0);
		Engine.Frames(89);
		Assert.Equal(1, Count("acidProjectile"));
		Engine.Frame();
		Assert.Equal(2, Count("acidProjectile"));
		// Lifted to height 20, the bug is expected back at 5 after one frame.
		bug.transform.position = new Vector3(0, 20, 5);
		Engine.Frame();
		Assert.Equal(5, bug.transform.position.y, 2);
	}

	[Fact]
	public void Bug04BargesOncePerAttackAndOnlyPlayerExplosionsHurtIt()
	{
		Bug04AI bug = LoadBug(typeof(Bug04AI), new Vector3(0, 0, 3));
		Engine.Frames(25);
		// One barge costs 10 and throws the APC back and up, and no second barge lands in the next
		// 40 frames.
		Assert.Equal(90, apc.health);
		Assert.True(apc.rigidbody.velocity.z < 0 && apc.rigidbody.velocity.y > 0);
		Engine.Frames(40);
		Assert.Equal(90, apc.health);
		// Deactivating the APC keeps its box out of the overlaps while the blasts are placed on
		// the bug.
		apc.gameObject.SetActiveRecursively(false);
		Hit(bug, "RamCollider");
		Hit(bug, "Explosion");
		// Ram and plain blasts leave the bug at 30; three player blasts then kill it and count one
		// kill.
		Assert.Equal(30, bug.health);
		for (int blast = 0; blast < 3; blast++) Hit(bug, "ExplosionPlayer");
		Engine.Frame();
		Assert.Null(GameObject.Find("Bug"));
		Assert.Equal(1, counter.kills);
	}
}
