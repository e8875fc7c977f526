/*
 * Checks the single rules and branches that the gameplay tests depend on, mostly on small scenes
 * built with Add, which places a box through Levels.Box and attaches one component. Tests that
 * need level1's layout load it first. The others run in the empty world that Play resets before
 * each test. Frame counts act as timers here too, and Count tallies objects by exact name to see
 * how many copies exist.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches that the jobs rest on.
/// </summary>
public class RuleTests : Play
{
	private static T Add<T>(string aName, Vector3 aPosition) where T : Component, new()
	{
		return Levels.Box(aName, aPosition, new Vector3(1f, 1f, 1f), false).AddComponent<T>();
	}
	
	/// <summary>
	/// The name must match exactly, so spawned copies are counted with their "(Clone)" suffix.
	/// </summary>
	private static int Count(string aName)
	{
		return FrameLoop.objects.Count(thing => thing.name == aName);
	}
	
	[Fact]
	public void DamageStopsAtZeroAndIsIgnoredOnceDead()
	{
		Damageable damageable = Add<Damageable>("box", Vector3.zero);
		damageable.maxHealth = 2;
		damageable.gameObject.AddComponent<DamageEffects>().effectsPrefab = Levels.Effect("hit");
		DeathEffects death = damageable.gameObject.AddComponent<DeathEffects>();
		death.effectsPrefab = Levels.Effect("wreck");
		death.destroyObjectOnDeath = false;
		Frames(1);
		// 5 damage on 2 health must stop at 0. The later 1 damage on a dead box must add neither a
		// second hit effect nor a second wreck.
		damageable.TakeDamageFromPos(5, Vector3.zero);
		damageable.TakeDamageFromPos(1, Vector3.zero);
		Frames(1);
		Assert.Equal(0, damageable.Health());
		Assert.True(damageable.IsDead());
		Assert.Equal(1, Count("hit(Clone)"));
		Assert.Equal(1, Count("wreck(Clone)"));
	}
	
	[Fact]
	public void MonstersDoNotHurtTheirOwnTeam()
	{
		Damageable damageable = Add<Damageable>("monster", Vector3.zero);
		damageable.maxHealth = 2;
		damageable.team = Team.Monster;
		damageable.gameObject.AddComponent<ProximityAttackChecker>();
		// The attacker is 1 unit away and 60 frames pass, so health staying at 2 shows the shared
		// team blocks the damage.
		Add<ProximityAttacker>("other monster", new Vector3(1f, 0f, 0f)).team = Team.Monster;
		Frames(60);
		Assert.Equal(2, damageable.Health());
	}
	
	[Fact]
	public void ButtonIsPressedOnceAndOnlyByCats()
	{
		Load("level1");
		Vector3 onButton = new Vector3(-10f, 0.5f, 4f);
		// A crate with gravity off rests on the button, and the light still on after three frames
		// shows a non-cat does not press it.
		Add<Rigidbody>("crate", onButton).useGravity = false;
		Frames(3);
		Assert.True(Find<Light>("button light").enabled);
		GameObject.Find("cat").transform.position = onButton;
		Frames(3);
		// This second trigger comes after the cat's press and must not click again, so the regex
		// must find exactly one click line.
		Find<Button>("button").ButtonTriggered();
		Frames(3);
		Assert.False(Find<Light>("button light").enabled);
		Assert.Equal(-0.1f, At("button").y, 3);
		Assert.Single(Regex.Matches(printed.ToString(), "button plays click"));
	}
	
	[Fact]
	public void ExitIgnoresWhatIsNotThePlayer()
	{
		Load("level1");
		// loadedLevel staying at 1 shows a cat at the exit does not load the next level.
		GameObject.Find("cat").transform.position = new Vector3(0f, 0.5f, 26f);
		Frames(3);
		Assert.Equal(1, Application.loadedLevel);
	}
	
	[Fact]
	public void LauncherFiresAtTheCapturedPositionWhenTheTargetIsLost()
	{
		// The player is published 8 away until the launcher is Firing, then moved 80 away. A z
		// speed of 1 to 10 shows the bomb flew at the captured near position.
		BombLauncher launcher = Levels.Launcher(Add<TargetingPlayer>("turret", Vector3.zero).gameObject);
		GameManager.Singleton().playerStatus = new PlayerStatus(new Vector3(0f, 0f, 8f), null);
		Assert.True(Until(() => launcher.getWeaponState() == WeaponState.Firing));
		GameManager.Singleton().playerStatus = new PlayerStatus(new Vector3(0f, 0f, 80f), null);
		Assert.True(Until(() => GameObject.Find("bomb(Clone)") != null, 30));
		Vector3 flight = Find<Rigidbody>("bomb(Clone)").velocity;
		Assert.InRange(flight.z, 1f, 10f);
	}
	
	[Fact]
	public void SpawnerIgnoresATriggerDuringARunAndRestartsAfterIt()
	{
		// Two spawns 0.1 s apart: the trigger after 8 frames falls inside the run and adds
		// nothing, leaving 2 crates, while a trigger after the run adds 2 more.
		TriggeredSpawner spawner = Levels.Thing("spawner", Vector3.zero).AddComponent<TriggeredSpawner>();
		spawner.spawnedPrefab = Levels.Prefab(Levels.Thing("crate", Vector3.zero));
		spawner.totalSpawned = 2;
		spawner.secsBetweenSpawns = 0.1f;
		Frames(1);
		spawner.Trigger();
		Frames(8);
		spawner.Trigger();
		Frames(20);
		Assert.Equal(2, Count("crate(Clone)"));
		spawner.Trigger();
		Frames(20);
		Assert.Equal(4, Count("crate(Clone)"));
	}
	
	[Fact]
	public void CatIgnoresAPointerThatIsOff()
	{
		Load("level1");
		// Fire held for two frames gives the cat a target, and one frame without fire must clear
		// it.
		Frames(2, "fire mouse 280 220");
		Assert.True(Find<TargetingLaserPoint>("cat").HasTarget());
		Frames(1);
		Assert.False(Find<TargetingLaserPoint>("cat").HasTarget());
	}
	
	[Theory]
	[InlineData(3f, false)]
	[InlineData(10f, true)]
	[InlineData(25f, false)]
	public void TankIsPushedOnlyInsideItsFollowBand(float aDistance, bool aPushed)
	{
		// Of the distances 3, 10 and 25, only 10 lies inside the band where the tank is pushed
		// toward +x.
		Rigidbody body = Add<Rigidbody>("tank", Vector3.zero);
		body.useGravity = false;
		body.gameObject.AddComponent<TargetingPlayer>();
		TankController tank = body.gameObject.AddComponent<TankController>();
		GameManager.Singleton().playerStatus = new PlayerStatus(new Vector3(aDistance, 0f, 0f), null);
		Frames(3);
		Assert.Equal(aPushed, body.velocity.x > 0f);
		// The target's x may be up to 0.5 short of the distance, because the tank can creep
		// forward during the three frames.
		Assert.InRange(tank.getTargetDirection().x, aDistance - 0.5f, aDistance);
	}
	
	[Fact]
	public void CatCalmsOnlyAfterItsCooldown()
	{
		Load("level1");
		Frames(10, "fire mouse 280 220");
		Assert.Equal((int)AnimMoodState.medium, Parameter("cat sprite", "Mood"));
		// Mood must still be medium 45 frames after fire stops, turn calm within 260 more, and
		// then the calm sound must print.
		Frames(45);
		Assert.Equal((int)AnimMoodState.medium, Parameter("cat sprite", "Mood"));
		Assert.True(Until(() => Parameter("cat sprite", "Mood") == (int)AnimMoodState.calm, 260));
		printed.GetStringBuilder().Clear();
		Assert.True(Until(() => printed.ToString().Contains("Sound: cat calm sounds plays"), 260));
	}
	
	[Fact]
	public void NoJumpWhileFallingOffAnEdge()
	{
		Load("level1");
		// 47 frames of walking right leave the player just past the edge and already falling, so a
		// jump must not raise it.
		Frames(47, "right");
		float falling = At("player").y;
		Frames(1, "jump");
		Frames(3);
		Assert.True(At("player").y < falling);
	}
	
	[Fact]
	public void LaserStartFollowsTheFacingAndTheDotSkipsCatsAndTriggers()
	{
		Load("level1");
		Frames(5, "right");
		Frames(1, "fire mouse 440 60");
		// The laser start sits 0.45 ahead of the player on the side it last faced, so moving right
		// and then left flips the sign.
		Assert.Equal(0.45f, At("laser start").x - At("player").x, 3);
		Frames(5, "left");
		Frames(1, "fire mouse 440 60");
		Assert.Equal(-0.45f, At("laser start").x - At("player").x, 3);
		Frames(60, "up");
		Frames(1, "fire mouse 280 220");
		// Aimed at the cat and then at the button, the dot lands on the floor at y 0, which shows
		// both cats and triggers are passed through.
		Assert.Equal(new Vector3(-6f, 0f, -4f), At("laser end"));
		Frames(1, "fire mouse 200 380");
		Assert.Equal(new Vector3(-10f, 0f, 4f), At("laser end"));
	}
}
