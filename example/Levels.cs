// The start's levels: what the engine's scenes would hold, put together in code from the game's
// scripts. Art and sound are blank placeholders. Screen y is world z: +z is up on the screen.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds each level's scene in code by making GameObjects, which join FrameLoop.objects as they
/// are made, and then setting the fields of their components. A level load runs one of the Build
/// methods right after FrameLoop.Step has emptied the scene.
/// </summary>
public static class Levels
{
	/// <summary>
	/// The level list in build order: TitleScreen, level1, ClosingScreen.
	/// </summary>
	public static void Register()
	{
		// Clearing first keeps a second call from adding the levels twice. The order sets the
		// indices, so Application.LoadLevel(0) in Program loads TitleScreen, and
		// Application.LoadLevel(string) finds a level by its key here.
		Application.levels.Clear();
		Application.levels.Add(new KeyValuePair<string, Action>("TitleScreen", BuildTitleScreen));
		Application.levels.Add(new KeyValuePair<string, Action>("level1", BuildLevel1));
		Application.levels.Add(new KeyValuePair<string, Action>("ClosingScreen", BuildClosingScreen));
	}
	
	public static void BuildTitleScreen()
	{
		// Camera.ScreenPointToRay casts straight down from this position at 20 pixels per unit
		// around the screen centre. On the 800 by 600 screen, the mouse at (420, 300) points at
		// world x 1, z 0. Camera.main takes the first Camera in the scene, so each level makes
		// only one.
		Thing("camera", new Vector3(0f, 30f, 0f)).AddComponent<Camera>();
		Thing("title", Vector3.zero).AddComponent<SplashScreen>();
	}
	
	public static void BuildClosingScreen()
	{
		Thing("camera", new Vector3(0f, 30f, 0f)).AddComponent<Camera>();
		Thing("the end", Vector3.zero).AddComponent<ClosingScreen>();
	}
	
	public static void BuildLevel1()
	{
		// The floor's top face is at y 0 (centre -0.5, height 1). The platform spans y 0 to 1
		// around z -10, where the player starts at y 1.5.
		Box("floor", new Vector3(0f, -0.5f, 0f), new Vector3(60f, 1f, 60f), false);
		Box("platform", new Vector3(0f, 0.5f, -10f), new Vector3(8f, 1f, 8f), false);
		Thing("camera", new Vector3(0f, 30f, 0f)).AddComponent<Camera>();
		GameObject music = Thing("music", Vector3.zero);
		// Named gives the blank clip the name that AudioSource.Play prints.
		music.AddComponent<AudioSource>().clip = Named(new AudioClip(), "theme");
		music.AddComponent<MusicResumer>();
		
		BuildPlayer(new Vector3(0f, 1.5f, -10f));
		BuildCat(new Vector3(-6f, 0.5f, -4f));
		
		// The button opens the door and starts the spawner, whose crates slide into the tractor beam
		// and on into the freezer.
		GameObject buttonObject = Box("button", new Vector3(-10f, 0.1f, 4f), new Vector3(2f, 0.2f, 2f), true);
		buttonObject.AddComponent<AudioSource>().clip = Named(new AudioClip(), "click");
		Button button = buttonObject.AddComponent<Button>();
		button.buttonRenderers = new Renderer[] { buttonObject.AddComponent<Renderer>() };
		button.disabledButtonColor = new Color(0.5f, 0.5f, 0.5f, 1f);
		// The light is a child of the button. Thing sets the parent before the position, so (-10,
		// 1, 4) is its world position, 0.9 above the button's centre.
		button.buttonLight = Thing("button light", new Vector3(-10f, 1f, 4f), buttonObject.transform).AddComponent<Light>();
		button.buttonTransform = buttonObject.transform;
		buttonObject.AddComponent<CatButtonTrigger>().triggeredButton = button;
		// The door is 6 wide on x, and moveDelta shifts it by that same 6 along x.
		TriggeredMover door = Box("door", new Vector3(-10f, 1.5f, 10f), new Vector3(6f, 3f, 0.5f), false).AddComponent<TriggeredMover>();
		door.moveDelta = new Vector3(6f, 0f, 0f);
		door.moveSpeed = 3f;
		TriggeredSpawner spawner = Thing("spawner", new Vector3(-10f, 0.5f, 12f)).AddComponent<TriggeredSpawner>();
		// Prefab takes the crate out of the scene, so its components get no Awake, Start or
		// updates and Program's report leaves it out. The Rigidbody added after that still belongs
		// to it and is copied by Object.Instantiate with the rest.
		GameObject crate = Prefab(Box("crate", Vector3.zero, new Vector3(0.8f, 0.8f, 0.8f), false));
		crate.AddComponent<Rigidbody>();
		spawner.spawnedPrefab = crate;
		spawner.totalSpawned = 3;
		spawner.secsBetweenSpawns = 0.5f;
		// The door and the spawner go in as Triggered, in this order.
		button.triggered = new Triggered[] { door, spawner };
		// The spawner (z 12), tractor beam (z 16) and freezer (z 21) sit in a row at x -10, beyond
		// the door at z 10.
		Box("tractor beam", new Vector3(-10f, 2f, 16f), new Vector3(3f, 4f, 3f), true).AddComponent<TractorBeam>().tractorForce = 15f;
		Box("freezer", new Vector3(-10f, 1f, 21f), new Vector3(3f, 2f, 2f), true).AddComponent<RigidbodyFreezer>();
		
		// The tank drives at the player over the pit; the turret guards the way to the right.
		GameObject tank = Box("tank", new Vector3(20f, 0.5f, 12f), new Vector3(2f, 1f, 2f), false);
		tank.AddComponent<Rigidbody>().drag = 5f;
		tank.AddComponent<TargetingPlayer>().maxTargetDist = 15f;
		TankAnimationController tankAnimation = tank.AddComponent<TankAnimationController>();
		tankAnimation.directionController = tank.AddComponent<TankController>();
		tankAnimation.directionController.moveForce = 25f;
		// Each Launcher call makes its own bomb prefab, so the tank and the turret do not share
		// one.
		tankAnimation.weaponController = Launcher(tank);
		tankAnimation.animator = tank.AddComponent<Animator>();
		Damageable tankHealth = tank.AddComponent<Damageable>();
		tankHealth.maxHealth = 2;
		tankHealth.team = Team.Monster;
		tank.AddComponent<ProximityAttacker>().team = Team.Monster;
		tank.AddComponent<DeathEffects>().effectsPrefab = Effect("wreck");
		// The pit spans x 14 to 16 and z 2 to 18, between the tank at x 20 and the player's start
		// at x 0.
		Box("pit", new Vector3(15f, 0f, 10f), new Vector3(2f, 1f, 16f), true).AddComponent<KillCollider>();
		// Unlike the tank, the turret gets no Damageable.
		GameObject turret = Box("turret", new Vector3(20f, 0.5f, -10f), new Vector3(1f, 1f, 1f), false);
		turret.AddComponent<TargetingPlayer>().maxTargetDist = 8f;
		TurretAnimationController turretAnimation = turret.AddComponent<TurretAnimationController>();
		turretAnimation.directionController = Launcher(turret);
		turretAnimation.animator = turret.AddComponent<Animator>();
		
		Thing("spinner", new Vector3(4f, 1f, 4f)).AddComponent<Spinner>().rotationPerSec = new Vector3(0f, 90f, 0f);
		// The name has to be one registered in Register: Application.LoadLevel(string) looks it up
		// there and only logs an error for an unknown name.
		Box("exit", new Vector3(0f, 1f, 26f), new Vector3(4f, 2f, 2f), true).AddComponent<LevelExit>().nextLevelName = "ClosingScreen";
	}
	
	private static void BuildPlayer(Vector3 aPosition)
	{
		GameObject player = Thing("player", aPosition);
		player.AddComponent<CharacterController>();
		player.AddComponent<PlayerInputController>();
		PlayerMovementController movement = player.AddComponent<PlayerMovementController>();
		movement.moveSpeed = 5f;
		movement.jumpSpeed = 6f;
		movement.fallSpeed = 6f;
		PlayerLaserController laser = player.AddComponent<PlayerLaserController>();
		Damageable health = player.AddComponent<Damageable>();
		health.team = Team.Player;
		health.maxHealth = 3;
		PlayerHUD hud = player.AddComponent<PlayerHUD>();
		hud.fullHeartTexture = Named(new Texture2D(16, 16), "full heart");
		hud.emptyHeartTexture = Named(new Texture2D(16, 16), "empty heart");
		player.AddComponent<ProximityAttackChecker>();
		player.AddComponent<ReloadLevelOnDamageableDeath>();
		player.AddComponent<DamageEffects>().effectsPrefab = Effect("hit");
		
		GameObject sprite = Thing("player sprite", aPosition, player.transform);
		SpriteRenderer spriteRenderer = sprite.AddComponent<SpriteRenderer>();
		spriteRenderer.sprite = Named(new Sprite(), "player");
		// This reads spriteRenderer.sprite, so it needs the sprite assigned on the line above.
		spriteRenderer.sprite.texture = Named(new Texture2D(60, 60), "player sheet");
		sprite.AddComponent<Animator>();
		laser.spriteAnimController = sprite.AddComponent<SpriteAnimationController>();
		sprite.AddComponent<SmoothedChildTransformMovement>();
		laser.spriteRendererTransform = sprite.transform;
		GameObject quad = Thing("player quad", aPosition, sprite.transform);
		quad.AddComponent<Renderer>();
		quad.AddComponent<SpriteTextured>().spriteRenderer = spriteRenderer;
		
		// The laser parts go on layer 10. The start and the beam are children of the player, while
		// the end dot and its light have no parent and so keep their own world positions.
		laser.laserStartTransform = Thing("laser start", aPosition, player.transform, 10).transform;
		GameObject beam = Thing("laser beam", aPosition, player.transform, 10);
		// The beam is thin on x and y and has length 1 on z.
		beam.transform.localScale = new Vector3(0.05f, 0.05f, 1f);
		laser.laserBeamTransform = beam.transform;
		GameObject dot = Thing("laser end", aPosition, null, 10);
		laser.laserEndTransform = dot.transform;
		laser.laserEndLight = Thing("laser light", aPosition, null, 10).AddComponent<Light>();
		laser.laserRenderers = new Renderer[] { beam.AddComponent<Renderer>(), dot.AddComponent<Renderer>() };
	}
	
	private static void BuildCat(Vector3 aPosition)
	{
		GameObject cat = Box("cat", aPosition, new Vector3(1f, 1f, 1f), false);
		// Box takes no layer, so the cat's layer is set afterwards; its sprite below uses the same
		// layer 8.
		cat.layer = 8;
		cat.AddComponent<Rigidbody>().drag = 3f;
		TargetingLaserPoint targeting = cat.AddComponent<TargetingLaserPoint>();
		cat.AddComponent<AiBodyMovementSimple>().moveForce = 20f;
		cat.AddComponent<RandomBouncer>().bounceForce = 200f;
		CatSoundController sounds = cat.AddComponent<CatSoundController>();
		sounds.calmSounds = SoundPlayer("cat calm sounds", cat.transform, "purr", "meow");
		sounds.angrySounds = SoundPlayer("cat angry sounds", cat.transform, "hiss", "yowl");
		cat.AddComponent<OnlyRotateAroundZ>();
		GameObject sprite = Thing("cat sprite", aPosition, cat.transform, 8);
		sprite.AddComponent<SpriteRenderer>().sprite = Named(new Sprite(), "cat");
		sprite.AddComponent<Animator>();
		sprite.AddComponent<CatAnimationController>().targeting = targeting;
		sprite.AddComponent<AlwaysFaceCamera>();
	}
	
	private static RandomSoundPlayer SoundPlayer(string aName, Transform aParent, params string[] aClips)
	{
		// Each sound player is a child placed at its parent's position, with one named blank clip
		// per name given; no names give an empty clips array.
		GameObject player = Thing(aName, aParent.position, aParent);
		player.AddComponent<AudioSource>();
		RandomSoundPlayer sounds = player.AddComponent<RandomSoundPlayer>();
		sounds.clips = Array.ConvertAll(aClips, clip => Named(new AudioClip(), clip));
		return sounds;
	}
	
	public static BombLauncher Launcher(GameObject aHolder)
	{
		GameObject bomb = Prefab(Box("bomb", Vector3.zero, new Vector3(0.5f, 0.5f, 0.5f), false));
		bomb.AddComponent<Rigidbody>().drag = 1f;
		ExplodeAfterTime explosion = bomb.AddComponent<ExplodeAfterTime>();
		explosion.team = Team.Monster;
		explosion.countdownTimer = 2f;
		explosion.explosionRadius = 3f;
		explosion.explosionPower = 300f;
		// The explosion field points at the particle system of a separate smoke prefab.
		// Object.Instantiate only redirects references that lie inside the copied object, so every
		// bomb copy still points at this one.
		explosion.explosion = Effect("smoke").GetComponent<ParticleSystem>();
		BombLauncher launcher = aHolder.AddComponent<BombLauncher>();
		// bomb.rigidbody is a GetComponent lookup, so it depends on the Rigidbody added above;
		// before that line it would be null.
		launcher.bomb = bomb.rigidbody;
		launcher.coolDownTime = 3f;
		launcher.firingDelayTime = 0.5f;
		return launcher;
	}
	
	public static GameObject Effect(string aName)
	{
		GameObject effect = Prefab(Thing(aName, Vector3.zero));
		effect.AddComponent<ParticleSystem>();
		effect.AddComponent<SelfDestructor>();
		return effect;
	}
	
	// A prefab is a GameObject that the frame loop does not run.
	public static GameObject Prefab(GameObject aObject)
	{
		// Object.Instantiate makes its copy with new GameObject, which joins the scene, so copies
		// run while the prefab itself does not. An object already out of the list is left as it
		// is, since List.Remove then only returns false.
		FrameLoop.objects.Remove(aObject);
		return aObject;
	}
	
	public static GameObject Box(string aName, Vector3 aPosition, Vector3 aScale, bool aIsTrigger)
	{
		GameObject box = Thing(aName, aPosition);
		box.transform.localScale = aScale;
		box.AddComponent<BoxCollider>().isTrigger = aIsTrigger;
		return box;
	}
	
	public static GameObject Thing(string aName, Vector3 aPosition, Transform aParent = null, int aLayer = 0)
	{
		// The GameObject constructor gives the object a Transform and adds it to
		// FrameLoop.objects.
		GameObject thing = new GameObject(aName);
		thing.layer = aLayer;
		// The parent is set before the position so that aPosition is a world position; a null
		// parent leaves the object at the root.
		thing.transform.parent = aParent;
		thing.transform.position = aPosition;
		return thing;
	}
	
	private static T Named<T>(T aAsset, string aName) where T : UnityEngine.Object
	{
		// This returns the same asset, so it can be made and named in one expression.
		aAsset.name = aName;
		return aAsset;
	}
}
