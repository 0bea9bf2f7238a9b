/*
 * Checks the portal connection, statistic submission, kill counting and achievements. The game
 * level holds the portal, the achievements with two banner prefabs, the kill counter, the music
 * and a spawning ring, and the menu level is empty. Submissions are read back from the page calls
 * that Application.ExternalCall records, and banners are counted by name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PortalTests : EngineTest
{
	KongregateAPI portal;
	Achievments achievements;
	KillCounter counter;
	AudioSource music;
	SpawnRingBug04 ring;

	// The objects that live across levels, and a game level's counter, music and ring.
	public PortalTests()
	{
		Engine.Levels["menu"] = () => { };
		Load(() =>
		{
			portal = Add<KongregateAPI>("KongregateAPI", "Kongregate");
			achievements = Add<Achievments>("AchievmentControl");
			achievements.swarmedachiev = Engine.Prefab("Swarmed");
			achievements.swarmedachiev.AddComponent<Achievment_Swarmed>().icon = new Texture2D(8, 8);
			achievements.roadrageachiev = Engine.Prefab("RoadRage");
			achievements.roadrageachiev.AddComponent<Achievment_RoadRage>();
			counter = Add<KillCounter>("KillCounter");
			music = Add<AudioSource>("CONTROL");
			var spawning = Make("Spawning Ring");
			for (int i = 0; i < 4; i++) Make("Spawner", "BugSpawner", spawning.transform);
			ring = spawning.AddComponent<SpawnRingBug04>();
			ring.SpawnGap = 1000;
		});
		// One frame runs the portal's start, which asks the page to load its API.
		Engine.Frame();
	}

	/// <summary>
	/// The page's answer is a user id, a name and a token joined by bars.
	/// </summary>
	static void Connect() => GameObject.Find("KongregateAPI").SendMessage("OnKongregateAPILoaded", "7|Ann|tok");

	/// <summary>
	/// ExternalCall quotes string arguments and joins them with a comma and a space, so
	/// SubmitStatistic("Kills", 3) is expected to record kongregate.stats.submit("Kills", 3).
	/// </summary>
	static int Submitted(string stat, int value) => Engine.PageCalls.Count(c => c == $"kongregate.stats.submit(\"{stat}\", {value})");

	static int Banners(string name) => GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name == name);

	[Fact]
	public void PortalStartsConnectsShowsTheUserAndSubmitsOnlyWhenConnected()
	{
		Assert.Equal("if(typeof(kongregateUnitySupport) != 'undefined'){ kongregateUnitySupport.initAPI('KongregateAPI', 'OnKongregateAPILoaded');}", Engine.PageCalls.Single());
		Assert.True(Shows("Not Connected") && Shows("User: Guest"));
		// Before the connection answer arrives, a submission adds no page call.
		portal.SubmitStatistic("Kills", 3);
		Assert.Single(Engine.PageCalls);
		Connect();
		Engine.Frame();
		Assert.All(new[] { "Connected!", "UserID: 7", "UserName: Ann", "gameAuthToken: tok", "User: Ann" }, t => Assert.True(Shows(t), t));
		portal.SubmitStatistic("Kills", 3);
		Assert.Equal(1, Submitted("Kills", 3));
	}

	[Fact]
	public void OnePortalOutlivesLevelLoadsAndALaterCopyRemovesItself()
	{
		// The first portal survives loading the menu; a second one added afterwards removes itself
		// on its first frame, and the first keeps primaryScript.
		Engine.Load("menu");
		Add<KongregateAPI>("Copy", "Kongregate");
		Engine.Frame();
		Assert.Null(GameObject.Find("Copy"));
		Assert.True(GameObject.Find("KongregateAPI").GetComponent<KongregateAPI>().primaryScript);
	}

	[Fact]
	public void KillsAreCountedShownAndTheirThresholdsReachTheRingAndTheAchievements()
	{
		Connect();
		for (int kill = 0; kill < 101; kill++) counter.BroadcastMessage("AddKill");
		Engine.Frame();
		Assert.True(Shows("Kills: 101"));
		// 101 kills set Centurion only; at 201 kills DoubleCenturion is set as well.
		Assert.True(ring.Centurion && !ring.DoubleCenturion);
		for (int kill = 0; kill < 100; kill++) counter.BroadcastMessage("AddKill");
		Engine.Frame();
		Assert.True(ring.DoubleCenturion);
		counter.BroadcastMessage("SendKills");
		Assert.Equal(1, Submitted("Kills", 201));
		// 99 ram kills show no banner; the hundredth shows one banner and submits once, and a
		// later frame adds neither.
		for (int kill = 0; kill < 99; kill++) counter.BroadcastMessage("AddKillRam");
		Engine.Frame();
		Assert.Equal(0, Banners("RoadRage"));
		counter.BroadcastMessage("AddKillRam");
		Engine.Frame();
		Assert.Equal((1, 1), (Banners("RoadRage"), Submitted("AchievmentRoadRage", 1)));
		Engine.Frame();
		Assert.Equal((1, 1), (Banners("RoadRage"), Submitted("AchievmentRoadRage", 1)));
		// The kill counter, like the portal, outlives the level load.
		Engine.Load("menu");
		Assert.NotNull(GameObject.Find("KillCounter"));
	}

	[Fact]
	public void SwarmedShowsOneBannerForFourSecondsAcrossALevelLoadAndSubmitsOnce()
	{
		Connect();
		// Two unlocks give one banner and one submission.
		achievements.BroadcastMessage("UnlockSwarmed");
		achievements.BroadcastMessage("UnlockSwarmed");
		Engine.Frame();
		Assert.Equal((1, 1), (Banners("Swarmed"), Submitted("AchievmentSwarmed", 1)));
		Assert.True(Shows("Achievment Unlocked: SWARMED"));
		Engine.Load("menu");
		// Across the menu load, the banner survives 199 frames and is gone after 201.
		Engine.Frames(198);
		Assert.Equal(1, Banners("Swarmed"));
		Engine.Frames(2);
		Assert.Equal(0, Banners("Swarmed"));
	}

	[Fact]
	public void DeathScreenReturnsToTheMenuWithItsStatisticAndAchievement()
	{
		var wreck = Add<DeathScript>("Wreck", "Player");
		Connect();
		counter.kills = 12;
		music.Play();
		Engine.Frame();
		wreck.BroadcastMessage("SpiderBite");
		// The death screen was drawn on the last frame run.
		Assert.True(Shows("Destroyed"));
		Engine.Click("Return To Menu");
		Engine.Frame();
		// Returning to the menu submits the 12 kills and the Swarmed achievement once each, shows
		// one Swarmed banner, loads the menu and stops the music.
		Assert.Equal((1, 1), (Submitted("Kills", 12), Submitted("AchievmentSwarmed", 1)));
		Assert.Equal(1, Banners("Swarmed"));
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.False(music.isPlaying);
		// Debug.LogError lines start with "Error: ", so none were logged during the whole test.
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error"));
	}

	[Fact]
	public void DeathSubmitScriptSubmitsTheKillsOfTheLevelsCounter()
	{
		Add<DeathSubmitScript>("Wreck", "Player");
		counter.kills = 23;
		music.Play();
		Connect();
		Engine.Frame();
		Engine.Click("Return To Menu");
		Engine.Frame();
		Assert.Equal((1, 1), (Submitted("Kills", 23), Submitted("AchievmentSwarmed", 1)));
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.False(music.isPlaying);
		// Once the menu is loaded, the death screen is no longer drawn.
		Engine.Frame();
		Assert.False(Shows("Destroyed"));
	}
}
