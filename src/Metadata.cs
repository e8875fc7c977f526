using UnityEngine;

/// <summary>
/// The animation controllers' own nested AnimAction and AnimDir hide these inside them.
/// </summary>
public enum AnimAction
{
	Standing,
	Walking,
};

public enum AnimDir
{
	Up,
	Right,
	Down,
	Left
};

public enum AnimMood
{
	Calm,
	Manic
};

public enum JumpState
{
	Idle,
	Jumping,
	Falling
};

public enum Team
{
	None,
	Player,
	Monster
};

public enum AnimMoodState
{
	calm,
	medium
};

/// <summary>
/// BombLauncher's getWeaponState values, in the order of its LauncherState.
/// </summary>
public static class WeaponState
{
	public const int Firing = 2;
};
