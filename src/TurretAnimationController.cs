/*
 * Turns a BombLauncher's target direction into one of four Animator facings. Each frame it picks
 * whichever of x or z has the larger magnitude. Only when the resulting facing differs from the
 * last one sent does it set the Direction integer and fire TransitionTrigger.
 */
using UnityEngine;

public class TurretAnimationController : MonoBehaviour 
{
	public Animator animator;
	public BombLauncher directionController;
	
	private enum AnimDir
	{
		Up,
		Right,
		Down,
		Left
	};
	
	private int animationDirection = (int)AnimDir.Down;
	/// <summary>
	/// Matches what Start sends, so the first retrigger happens only when the facing is not Right.
	/// </summary>
	private int lastAnimationDirection = (int)AnimDir.Right;
	
	// Initialization
	void Start ()
	{
		animator.SetInteger( "Direction", (int)AnimDir.Right );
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
		
		// Ties favour the x axis, so a zero direction maps to Right.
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

		// Make transitions to new animation state.
		if ( animationDirection != lastAnimationDirection )
		{
			setTransitionInteger( "Direction", animationDirection );
			lastAnimationDirection = animationDirection;
		}
	}
	
	public void setTransitionInteger ( string name, int animationInt )
	{
		animator.SetInteger( name, animationInt );
		animator.SetTrigger( "TransitionTrigger" );
	}
}
