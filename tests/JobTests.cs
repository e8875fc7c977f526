/*
 * Drives whole levels through Play's helpers and checks each gameplay behaviour from input to
 * result. Each test either loads a level or builds a small scene with Levels, runs frames while
 * holding keys or a mouse position, then reads positions, animator parameters, printed lines and
 * the status GameManager publishes. Frames calls FrameLoop.Step once per frame, and Until steps
 * one frame at a time, so frame counts act as timers. An Until that must fail for N frames and
 * then pass within a few more pins a delay to a narrow window. The coordinates and frame counts
 * assume level1's layout.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each job of shared/JOBS.md, through the start's levels where the job is in them.
/// </summary>
public class JobTests : Play
{
	/// <summary>
	/// Indexes Application.levels by loadedLevel and takes the key, so the asserts compare level
	/// names rather than indexes.
	/// </summary>
	private static string Level()
	{
		return Application.levels[Application.loadedLevel].Key;
	}
	
	/// <summary>
	/// Three frames with nothing held show the screen waits for a key. One frame holding space must
	/// then load the next level, and hasQuit must stay false.
	/// </summary>
	[Theory]
	[InlineData("TitleScreen", "level1")]
	[InlineData("ClosingScreen", "TitleScreen")]
	public void AnyKeyOnAScreenLoadsTheNextLevel(string aScreen, string aNext)
	{
		Load(aScreen);
		Frames(3);
		Assert.Equal(aScreen, Level());
		Frames(1, "space");
		Assert.Equal(aNext, Level());
		Assert.False(Application.hasQuit);
	}
	
	/// <summary>
	/// The level name is checked after quitting to show that escape did not also load another
	/// level.
	/// </summary>
	[Theory]
	[InlineData("TitleScreen")]
	[InlineData("ClosingScreen")]
	[InlineData("level1")]
	public void EscapeQuitsRatherThanLoading(string aLevel)
	{
		Load(aLevel);
		Frames(2, "escape");
		Assert.True(Application.hasQuit);
		Assert.Equal(aLevel, Level());
	}
	
	/// <summary>
	/// The y range of 0.4 to 0.6 allows for the way Physics.Step places a landing body, at the top
	/// it lands on plus half its own height.
	/// </summary>
	[Fact]
	public void PlayerWalksOffTheEdgeFallsAndJumps()
	{
		Load("level1");
		Frames(50, "right");
		Frames(30);
		Vector3 landed = At("player");
		Assert.Equal(5f, landed.x, 3);
		Assert.InRange(landed.y, 0.4f, 0.6f);
		Frames(1, "jump");
		Frames(30);
		Assert.True(At("player").y > landed.y + 1f);
		// Until's default of 500 frames is the time allowed for the jump to come back down.
		Assert.True(Until(() => At("player").y < landed.y + 0.1f));
		// The equality is exact, so the published player position must be taken after the player's
		// move in the same frame.
		Assert.Equal(At("player"), GameManager.Singleton().playerStatus.playerPos);
	}
	
	[Fact]
	public void SpriteShowsTheWalkKeepsItsFacingAndTrailsTheBody()
	{
		Load("level1");
		Frames(10, "left");
		Assert.Equal((int)AnimDir.Left, Parameter("player sprite", "Direction"));
		Assert.Equal((int)AnimAction.Walking, Parameter("player sprite", "Action"));
		// The sprite must lie at least 0.1 to the right of the body, trailing it while it walks
		// left, and still left of -0.1.
		Assert.InRange(At("player sprite").x, At("player").x + 0.1f, -0.1f);
		Frames(5);
		Assert.Equal((int)AnimAction.Standing, Parameter("player sprite", "Action"));
		Assert.Equal((int)AnimDir.Left, Parameter("player sprite", "Direction"));
		// Assert.Same compares references, so the quad's material must hold the sprite's own
		// texture object.
		Assert.Same(Find<SpriteRenderer>("player sprite").sprite.texture, Find<Renderer>("player quad").material.mainTexture);
	}
	
	[Fact]
	public void LaserDotStopsOnTheFirstSolidSurface()
	{
		Load("level1");
		Frames(2, "fire mouse 440 60");
		Assert.True(Find<Renderer>("laser beam").enabled);
		Assert.True(Find<Light>("laser light").enabled);
		Assert.Equal(new Vector3(2f, 1f, -12f), At("laser end"));
		Assert.True(GameManager.Singleton().laserPointerStatus.isOn);
		Assert.Equal(new Vector3(2f, 1f, -12f), GameManager.Singleton().laserPointerStatus.dotPos);
		// Aimed at the floor beyond the platform, which is in the way.
		Frames(1, "fire mouse 200 100");
		Assert.Equal(1f, At("laser end").y, 3);
		Assert.InRange(At("laser end").x, -4f, -1f);
		// One frame with fire released must switch off the end's renderer, the light and the
		// published status together.
		Frames(1);
		Assert.False(Find<Renderer>("laser end").enabled);
		Assert.False(Find<Light>("laser light").enabled);
		Assert.False(GameManager.Singleton().laserPointerStatus.isOn);
	}
	
	[Fact]
	public void CatChasesTheDotMeowsAngrilyAndTurnsOnlyAroundZ()
	{
		Load("level1");
		Frames(60, "up");
		// Pitch and yaw are set here so that the last checks can show the chase clears x and y
		// while z stays at 50.
		GameObject.Find("cat").transform.eulerAngles = new Vector3(30f, 40f, 50f);
		Vector3 dot = new Vector3(-10f, 0f, 0f);
		float before = Vector3.Distance(At("cat"), dot);
		// Clearing the builder drops earlier output, so only sounds printed during this chase are
		// matched.
		printed.GetStringBuilder().Clear();
		// Fire is held at 200, 300 for up to 300 frames, and the loop stops as soon as the angry
		// sound line appears.
		Assert.True(Until(() => printed.ToString().Contains("Sound: cat angry sounds plays"), 300, "fire mouse 200 300"));
		Assert.DoesNotContain("cat calm sounds", printed.ToString());
		// The cat must at least halve its distance to (-10, 0, 0), the point the test treats as
		// the dot.
		Assert.True(Vector3.Distance(At("cat"), dot) < before / 2f);
		Assert.Equal((int)AnimMoodState.medium, Parameter("cat sprite", "Mood"));
		Assert.Equal(new Vector3(0f, 0f, 50f), GameObject.Find("cat").transform.eulerAngles);
		// Turned half round from looking at the camera high above, so it looks down and away.
		Assert.InRange(GameObject.Find("cat sprite").transform.eulerAngles.x, 60f, 90f);
	}
	
	[Fact]
	public void CatOnTheButtonOpensTheDoorAndStartsTheSpawner()
	{
		Load("level1");
		Frames(60, "up");
		// The button light going out marks the press, and fire is held at 200, 380 to steer the
		// cat onto the button.
		Assert.True(Until(() => !Find<Light>("button light").enabled, 300, "fire mouse 200 380"));
		Assert.Contains("Sound: button plays click", printed.ToString());
		Assert.Equal(-0.1f, At("button").y, 3);
		Assert.Equal(0.5f, Find<Renderer>("button").material.color.r);
		Assert.True(Until(() => At("door") == new Vector3(-4f, 1.5f, 10f)));
		// Spawned copies are looked up by their "(Clone)" suffix.
		Assert.True(Until(() => GameObject.Find("crate(Clone)") != null));
		Frames(2);
		// Two frames after the first crate appears, its z speed must be above 1, so it is launched
		// along +z.
		Assert.True(Find<Rigidbody>("crate(Clone)").velocity.z > 1f);
		// Count scans FrameLoop.objects, so reaching three means the spawner went on to produce
		// three crates.
		Assert.True(Until(() => FrameLoop.objects.Count(thing => thing.name == "crate(Clone)") == 3));
	}
	
	[Fact]
	public void TankDrivesAtThePlayerAndShowsItsDirectionAndFiring()
	{
		Load("level1");
		// These three runs of keys bring the player to a spot the tank follows, and 160 frames
		// give the tank time to get below z 8.
		Frames(50, "right");
		Frames(100, "up");
		Frames(160, "right");
		Assert.True(At("tank").z < 8f);
		Assert.Equal(2, Parameter("tank", "Direction"));
		Assert.True(Until(() => Parameter("tank", "Action") == 2));
	}
	
	[Fact]
	public void TurretFacesThePlayerAndFiresABombAtIt()
	{
		Load("level1");
		Frames(50, "right");
		Frames(50, "up");
		Frames(95, "right");
		Assert.True(Until(() => GameObject.Find("bomb(Clone)") != null));
		Assert.Equal(3, Parameter("turret", "Direction"));
		Vector3 flight = Find<Rigidbody>("bomb(Clone)").velocity;
		// Negative x with positive z and y means the bomb was thrown upward toward the player.
		Assert.True(flight.x < 0f && flight.z > 0f && flight.y > 0f);
		// The bomb's overlap takes a heart, and its check of the player's published position no other.
		Assert.True(Until(() => Find<Damageable>("player").Health() < 3));
		// Exactly 2 after the first loss shows that one bomb takes one heart, not two.
		Assert.Equal(2, Find<Damageable>("player").Health());
	}
	
	[Fact]
	public void BombExplodesOnOtherTeamsAfterItsCountdown()
	{
		// The test builds its own scene instead of loading level1, so the only timers involved are
		// the launcher's and the bomb's.
		Levels.Box("floor", new Vector3(0f, -0.5f, 0f), new Vector3(40f, 1f, 40f), false);
		GameObject turret = Levels.Box("turret", new Vector3(0f, 0.5f, 0f), new Vector3(1f, 1f, 1f), false);
		turret.AddComponent<TargetingPlayer>();
		BombLauncher launcher = Levels.Launcher(turret);
		launcher.coolDownTime = 1.5f;
		ExplodeAfterTime explosion = launcher.bomb.GetComponent<ExplodeAfterTime>();
		explosion.countdownTimer = 1f;
		explosion.explosionRadius = 5f;
		Damageable target = Levels.Box("target", new Vector3(8f, 0.5f, 0f), new Vector3(1f, 1f, 1f), false).AddComponent<Damageable>();
		target.maxHealth = 3;
		target.team = Team.Player;
		target.gameObject.AddComponent<Rigidbody>();
		Damageable friend = Levels.Box("friend", new Vector3(8f, 0.5f, 1.5f), new Vector3(1f, 1f, 1f), false).AddComponent<Damageable>();
		friend.maxHealth = 3;
		friend.team = Team.Monster;
		// The published player has no Damageable.
		PlayerMovementController player = Levels.Prefab(Levels.Thing("player", Vector3.zero)).AddComponent<PlayerMovementController>();
		// The target's position is published as the player's, which makes the target the turret's
		// aim.
		GameManager.Singleton().playerStatus = new PlayerStatus(target.transform.position, player);
		
		// Cooldown 1.5 s, then the firing delay 0.5 s.
		Assert.False(Until(() => GameObject.Find("bomb(Clone)") != null, 95));
		Assert.True(Until(() => GameObject.Find("bomb(Clone)") != null, 10));
		// The 1 s countdown is pinned the same way: no damage for 45 frames after the bomb
		// appears, then damage within 10.
		Assert.False(Until(() => target.Health() < 3, 45));
		Assert.True(Until(() => target.Health() < 3, 10));
		// friend stands only 1.5 from target, so its full health comes from the team check and not
		// from the distance.
		Assert.Equal(3, friend.Health());
		Frames(1);
		// AddExplosionForce only adds to the body's force, so one more Step is needed to turn that
		// force into upward velocity.
		Assert.True(target.rigidbody.velocity.y > 0f);
		Assert.NotNull(GameObject.Find("smoke(Clone)"));
		Assert.Null(GameObject.Find("bomb(Clone)"));
	}
	
	[Fact]
	public void TouchingTheTankHurtsAtIntervalsAndThePitWrecksIt()
	{
		Load("level1");
		Frames(50, "right");
		Frames(100, "up");
		Frames(160, "right");
		Frames(15, "left");
		Frames(30, "up");
		// The first contact must cost a heart within 30 frames.
		Assert.True(Until(() => Find<Damageable>("player").Health() == 2, 30));
		Assert.True(Vector3.Distance(new Vector3(19f, 0.5f, 3.5f), At("hit(Clone)")) < 0.01f);
		// No second loss may come for 24 frames, and one must come within 2 more, which pins the
		// contact interval.
		Assert.False(Until(() => Find<Damageable>("player").Health() == 1, 24));
		Assert.True(Until(() => Find<Damageable>("player").Health() == 1, 2));
		Frames(30, "down");
		// Left is held for up to 180 frames until the wreck appears, and by then the tank object
		// must be gone.
		Assert.True(Until(() => GameObject.Find("wreck(Clone)") != null, 180, "left"));
		Assert.Null(GameObject.Find("tank"));
	}
	
	[Fact]
	public void PlayerDeathReloadsTheLevelAfterADelay()
	{
		Load("level1");
		Frames(50, "right");
		Frames(150, "up");
		Assert.True(Until(() => Find<Damageable>("player").IsDead(), 200, "right"));
		// The buffer is cleared so that only a reload printed after the death is matched.
		printed.GetStringBuilder().Clear();
		// The reload must not print within 45 frames of death but must print within 10 more, which
		// pins the delay.
		Assert.False(Until(() => printed.ToString().Contains("Level loaded: level1\n"), 45));
		Assert.True(Until(() => printed.ToString().Contains("Level loaded: level1\n"), 10));
		Frames(1);
		// After the reload the player is fresh: alive and back at the start.
		Assert.False(Find<Damageable>("player").IsDead());
		Assert.Equal(new Vector3(0f, 1.5f, -10f), At("player"));
	}
	
	[Fact]
	public void HudDrawsAHeartForEachPointOfMaxHealth()
	{
		Load("level1");
		Frames(2);
		// One name per point of max health, with full hearts before empty ones.
		Assert.Equal(new[] { "full heart", "full heart", "full heart" }, GUI.drawn.Select(heart => heart.name));
		Find<Damageable>("player").TakeDamageFromPos(1, Vector3.zero);
		Frames(1);
		Assert.Equal(new[] { "full heart", "full heart", "empty heart" }, GUI.drawn.Select(heart => heart.name));
	}
	
	[Fact]
	public void ExitLoadsTheNextLevelAndTheMusicCarriesOn()
	{
		Load("level1");
		Frames(346, "up");
		Frames(5);
		Assert.Equal("ClosingScreen", Level());
		// The music time is recorded on leaving the level, and leftAt > 6 shows it counted during
		// the walk.
		float leftAt = GameManager.Singleton().musicTime;
		Assert.True(leftAt > 6f);
		// Two presses of space with a frame between them go from ClosingScreen to TitleScreen and
		// then to level1. The music must then resume within 0.1 s of leftAt.
		Frames(1, "space");
		Frames(1);
		Frames(1, "space");
		Frames(1);
		Assert.InRange(Find<AudioSource>("music").time, leftAt, leftAt + 0.1f);
	}
	
	[Fact]
	public void PropsSpinLiftFreezeAndEffectsExpire()
	{
		Load("level1");
		// lifted sits at a lifting spot in level1 and frozen in the air at a freezing spot, both
		// with gravity on.
		Rigidbody lifted = Levels.Box("lifted", new Vector3(-10f, 0.5f, 16f), new Vector3(0.5f, 0.5f, 0.5f), false).AddComponent<Rigidbody>();
		Rigidbody frozen = Levels.Box("frozen", new Vector3(-10f, 3f, 21f), new Vector3(0.5f, 0.5f, 0.5f), false).AddComponent<Rigidbody>();
		// The damage spawns the hit effect that the later checks expect to find and then to find
		// gone.
		Find<Damageable>("player").TakeDamageFromPos(1, Vector3.zero);
		Frames(25);
		// After 25 frames the spinner's yaw must be between 40 and 50 degrees.
		Assert.InRange(GameObject.Find("spinner").transform.eulerAngles.y, 40f, 50f);
		Assert.True(lifted.transform.position.y > 1f);
		Assert.True(frozen.isKinematic);
		Assert.Equal(Vector3.zero, frozen.velocity);
		Vector3 stopped = frozen.transform.position;
		Assert.NotNull(GameObject.Find("hit(Clone)"));
		Frames(30);
		// A kinematic body is skipped in Physics.Step, so the frozen box must not move in 30 more
		// frames.
		Assert.Equal(stopped, frozen.transform.position);
		Assert.Null(GameObject.Find("hit(Clone)"));
	}
}
