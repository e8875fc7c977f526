/*
 * Runs a three-state cycle. It waits out a cooldown, then waits for Targeting to report a target,
 * then waits firingDelayTime and spawns a bomb rigidbody cannonHeight above this object. After a
 * launch it returns to waiting, so the cooldown is counted from the shot. While a target exists,
 * the direction to it is refreshed every frame. Otherwise the last direction is kept and exposed,
 * along with the state.
 */
using UnityEngine;

public class BombLauncher : MonoBehaviour
{
	public int state;
	public int previousState;
	public float stateTransitionTime;
	
	public float launchSpeed = 1f;
	public float coolDownTime = 1.5f;
	
	public Rigidbody bomb;
	private float previousLaunchTime;
	
	private Vector3 targetDirection = Vector3.zero;
	
	public float firingDelayTime;
	public float cannonHeight = 2f;
	public float arcHeight = 5f;
	private float targetAquiredTime;
	private Vector3 targetPosition = Vector3.zero;
	private Targeting targeting;
	
	void Start ()
	{
		targeting = GetComponent<Targeting>();
		
		previousLaunchTime = Time.time;
		state = (int)LauncherState.waitingToFire;
		previousState = (int)LauncherState.waitingToFire;
		stateTransitionTime = Time.time;
	}
	
	void Update ()
	{
		if(targeting.HasTarget())
		{
			targetDirection = targeting.TargetPos() - transform.position;
		}
		
		switch(state)
		{
			case (int)LauncherState.waitingToFire:
				if(Time.time - stateTransitionTime >= coolDownTime)
				{
					state = (int)LauncherState.readyToFire;
					stateTransitionTime = Time.time;
				}
				break;
			case (int)LauncherState.readyToFire:
				if(targeting.HasTarget())
				{
					state = (int)LauncherState.firing;
					stateTransitionTime = Time.time;
					// This position is remembered so that the shot still goes out here if the
					// target is gone when the delay ends; a live target at launch is preferred.
					targetPosition = targeting.TargetPos();
				}
				break;
			case (int)LauncherState.firing:
				if(Time.time - stateTransitionTime >= firingDelayTime)
				{
					if(targeting.HasTarget())
						LaunchBomb(targeting.TargetPos());
					else
						LaunchBomb(targetPosition);
					
					state = (int)LauncherState.waitingToFire;
					stateTransitionTime = Time.time;
				}
				break;
			default:
				break;
		}
	}
	
	private float calculateDistance()
	{
		return 0;
	}
	
	void LaunchBomb(Vector3 targetPos)
	{
		Vector3 launchPos = new Vector3(transform.position.x, transform.position.y + cannonHeight, transform.position.z);
		Rigidbody instBomb = Instantiate(bomb, launchPos, transform.rotation) as Rigidbody;
		
		Vector3 targetDir = targetPos - launchPos;
		// Raising the aim point by arcHeight tilts the launch upward. Speed scales with
		// straight-line distance: with launchSpeed 1 and a target 10 units away, the bomb leaves
		// at 10 units per second.
		targetDir = new Vector3 (targetDir.x, targetDir.y + arcHeight, targetDir.z);
		targetDir = targetDir.normalized;
		
		instBomb.velocity = targetDir * launchSpeed * Vector3.Distance(launchPos, targetPos);
		
		previousLaunchTime = Time.time;
	}
	
	private enum LauncherState
	{
		waitingToFire,
		readyToFire,
		firing
	}
	
	public Vector3 getTargetDirection()
	{
		return targetDirection;
	}
	
	public int getWeaponState()
	{
		return state;
	}
}
