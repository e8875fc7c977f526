/*
 * Drives a tank's Animator from the tank's facing and weapon state. Each frame it reduces the
 * TankController's target direction to one of four facings and the BombLauncher's state to firing
 * or moving. It writes the matching Animator integer and fires TransitionTrigger only when one of
 * these values changes.
 */
using UnityEngine;

public class TankAnimationController : MonoBehaviour 
{
	public Animator animator;
	public TankController directionController;
	public BombLauncher weaponController;

	private enum AnimAction
	{
		Standing,
		Moving,
		Firing
	};
	private enum AnimDir
	{
		Up,
		Right,
		Down,
		Left
	};

	private int animationDirection = (int)AnimDir.Down;
	/// <summary>
	/// Matches the Direction that Start sends, so Update retriggers only once the computed facing
	/// differs from Right.
	/// </summary>
	private int lastAnimationDirection = (int)AnimDir.Right;

	private int animationAction = (int)AnimAction.Moving;
	private int lastAnimationAction = (int)AnimAction.Moving;

	void Start ()
	{
		animator.SetInteger( "Direction", (int)AnimDir.Right );
		animator.SetInteger( "Action", (int)AnimAction.Moving );
		animator.SetTrigger( "TransitionTrigger" );
	}

	// Update is called once per frame
	void Update ()
	{
		// Map between a 3D targetDirection and an animation direction.
		float targetDirX;
		float targetDirZ;
		
		Vector3 targetDirection = directionController.getTargetDirection();
		targetDirX = targetDirection.x;
		targetDirZ = targetDirection.z;
		
		// The larger axis wins, and ties go to x: (3, 0, 3) gives 3 >= 3 and then x >= 0, so
		// Right; a zero vector also faces Right.
		if ( Mathf.Abs(targetDirX) >= Mathf.Abs (targetDirZ) )
		{
			if ( targetDirX >=0 )
			{
				animationDirection = (int)AnimDir.Right; 
			}
			else
			{
				animationDirection = (int)AnimDir.Left;
			}
		}
		else
		{
			if ( targetDirZ >= 0 )
			{
				animationDirection = (int)AnimDir.Up; 
			}
			else
			{
				animationDirection = (int)AnimDir.Down;
			}
		}

		// Determine if they're firing.
		if ( weaponController.getWeaponState() == WeaponState.Firing )
		{
			animationAction = (int)AnimAction.Firing;
		}
		else
		{
			animationAction = (int)AnimAction.Moving;
		}

		// Make transitions to new animation state.
		if ( animationDirection != lastAnimationDirection )
		{
			setTransitionInteger( "Direction", animationDirection );
			lastAnimationDirection = animationDirection;
		}

		if ( animationAction != lastAnimationAction )
		{
			setTransitionInteger( "Action", animationAction );
			lastAnimationAction = animationAction;
		}
	}
	
	/// <summary>
	/// Each parameter write is paired with the shared trigger, so every change sent goes out with
	/// TransitionTrigger.
	/// </summary>
	public void setTransitionInteger ( string name, int animationInt )
	{
		animator.SetInteger( name, animationInt );
		animator.SetTrigger( "TransitionTrigger" );
	}
}
