using UnityEngine;

public class MoveInput
{
	public float moveX;
	public float moveY;
	public bool jump;
}

/// <summary>
/// Moves the player with a CharacterController: walking at moveSpeed, a hand-made jump arc, and a
/// constant fall speed off edges.
/// </summary>
public class PlayerMovementController : MonoBehaviour
{
	public float moveSpeed = 1f;
	public float fallSpeed = 3f;
	public float jumpSpeed = 20f;
	public Vector3 theMovement = Vector3.zero;
	
	public MoveInput input;
	private CharacterController charController;
	private JumpState jumpState;
	private bool grounded;
	private float ySpeed;
	
	void Start ()
	{
		charController = GetComponent<CharacterController>();
		input = new MoveInput();
		ySpeed = 0f;
	}

	// Grounded test must take place BEFORE character movement components to make movement components more reliable, which is why I do it in FixedUpdate().
	void FixedUpdate ()
	{
		grounded = IsGrounded();
	}
	
	void Update ()
	{
		// Rebuilt each frame; SpriteAnimationController reads it to pick the walking direction.
		theMovement = Vector3.zero;
		
		//Horizontal movement
		theMovement.z = moveSpeed * input.moveY * Time.deltaTime;
		theMovement.x = moveSpeed * input.moveX * Time.deltaTime;

		charController.Move(theMovement);
		
		// A jump starts only when grounded and idle; grounded is refreshed in FixedUpdate.
		if(input.jump && grounded)
			StartJump();
		
		if(jumpState == JumpState.Idle)
		{
			//Walking off an edge
			if(!grounded)
				charController.Move(-fallSpeed * Time.deltaTime * Vector3.up);
		}
		else
		{
			UpdateJump();
		}
		
		//Store current state for Cat AI
		GameManager.Singleton().playerStatus = new PlayerStatus(transform.position, this);
	}
	
	bool IsGrounded()
	{
		//Is already grounded, return true
		if(charController.isGrounded)
			return true;
		
		//Don't interact with the player's laser
		int layers =  1024;
		// The inverted mask casts against every layer except the ones set in 1024.
		layers = ~layers;
		
		// Radius is half the collider's x extent, so the sphere is as wide as the player.
		float ColliderRadius = (collider.bounds.max.x - collider.bounds.min.x) / 2f;
		Vector3 castStartPos = transform.position;
		// For a 1-unit-wide player the sphere centre starts at min.y + 0.6, its bottom at min.y +
		// 0.1, and the 0.2 cast reaches 0.1 below the feet.
		castStartPos.y = collider.bounds.min.y + ColliderRadius + 0.1f;
		
		RaycastHit hitObj;
		if(Physics.SphereCast(castStartPos, ColliderRadius, -Vector3.up, out hitObj, 0.2f, layers))
		{
			return true;
		}
		
		return false;
	}
	
	void StartJump()
	{
		if(jumpState == JumpState.Idle)
		{
			jumpState = JumpState.Jumping;
			// ySpeed is set once here and then only decays in UpdateJump.
			ySpeed = jumpSpeed;
		}
	}
	
	void UpdateJump()
	{
		if(jumpState != JumpState.Idle)
		{
			// With jumpSpeed 20 and fallSpeed 3, the rise lasts about 6.7 s before the fall
			// starts.
			ySpeed -= fallSpeed * Time.deltaTime;
			
			if(jumpState == JumpState.Jumping)
			{
				//Jumping down begins when initial speed is lost.
				if(ySpeed <= 0f)
					jumpState = JumpState.Falling;
			}
			else if(jumpState == JumpState.Falling)
			{
				//Falling down ends when the player is grounded.
				if(grounded)
				{
					// Landing cancels leftover vertical speed so the next jump starts from idle.
					ySpeed = 0f;
					jumpState = JumpState.Idle;
				}
			}
			
			charController.Move(ySpeed * Time.deltaTime * Vector3.up);
		}
	}
}
