using UnityEngine;

public class AnimState
{
	public AnimAction action;
	public AnimDir dir = AnimDir.Down;
}

/// <summary>
/// Picks the player's sprite Direction and Action from PlayerMovementController and exposes the
/// result to the laser.
/// </summary>
public class SpriteAnimationController : MonoBehaviour
{
	private Animator animator;
	public SpriteRenderer sprite;
	private AnimState animState;
	private PlayerMovementController movementController;
	
	void Start ()
	{
		sprite = GetComponent<SpriteRenderer>();
		
		animator = GetComponent<Animator>();
		
		animator.SetInteger("Action", (int)AnimAction.Standing);
		animator.SetInteger("Direction", (int)AnimDir.Down);
		animator.SetTrigger("TransitionTrigger");
		
		// Found on a parent, since this sprite sits on a child of the player.
		movementController = GetComponentInParent<PlayerMovementController>();
		animState = new AnimState();
	}
	
	//Currently runs on Update instead of FixedUpdate because animations won't be synced to physics.
	void Update ()
	{
		// Reads theMovement, which may be from this frame or the last, depending on script order.
		AnimState newState = calculateAnimState();
    	
		if(newState.dir != animState.dir)
		{
			// Each change sets the shared trigger; if both values change in one frame, it is set
			// twice.
			setTransitionInteger("Direction", (int)newState.dir);
		}
		
		if(newState.action != animState.action)
		{
			setTransitionInteger("Action", (int)newState.action);
		}
		
		animState = newState;
	}
	
	public void setTransitionInteger(string name, int animationInt)
	{
		animator.SetInteger(name, animationInt);
		animator.SetTrigger("TransitionTrigger");
	}

	private AnimState calculateAnimState()
	{
		AnimState newAnimState = new AnimState();
		
		// Any non-zero horizontal step counts as walking, however small.
		if(movementController.theMovement.x != 0 ||
			movementController.theMovement.z != 0)
		{
			newAnimState.action = AnimAction.Walking;
		}
		else
		{
			newAnimState.action = AnimAction.Standing;
		}
		
		//The idle animation will loop for the direction the cat was walking previously
		if(newAnimState.action == AnimAction.Standing)
		{
			// Standing keeps the previous facing.
			newAnimState.dir = animState.dir;
			return newAnimState;
		}

		//Top-down Z is up for movement since it's set like that for rendering purposes.
		//Cat walking backwards is the same as the standing animation.
		if(movementController.theMovement.x > 0)
		{
			// X is checked before z, so diagonal movement shows the left or right animation.
			newAnimState.dir = AnimDir.Right;
		}
		else if(movementController.theMovement.x < 0)
		{
			newAnimState.dir = AnimDir.Left;
		}
		else if(movementController.theMovement.z > 0)
		{
			newAnimState.dir = AnimDir.Up;
		}
		else if(movementController.theMovement.z < 0)
		{
			newAnimState.dir = AnimDir.Down;
		}
		
		return newAnimState;
	}
	
	public AnimState AnimState()
	{
		return animState;
	}
}
