/*
 * Pushes a rigidbody toward whatever its Targeting component reports. Each frame with a target, it
 * stores the direction for animation readers and applies force only while the target is between
 * minFollowDistance and maxFollowDistance inclusive.
 */
using UnityEngine;

public class TankController : MonoBehaviour 
{
	public float moveForce = 50;

	public float maxFollowDistance = 20;
	public float minFollowDistance = 5;

	private Vector3 targetDirection = Vector3.zero;

	private Targeting targeting;

	void Start()
	{
		targeting = GetComponent<Targeting>();
	}


	void Update () 
	{
		// Point in a direction and move that way.
		if ( targeting.HasTarget() )
		{
			// Point toward player, then move toward player.
			targetDirection = targeting.TargetPos() - this.transform.position;

			// Don't get too close.
			float distToPlayer = Vector3.Distance( this.transform.position, targeting.TargetPos() );
			if ( distToPlayer >= minFollowDistance && distToPlayer <= maxFollowDistance )
			{
				MoveToward( targeting.TargetPos() );
			}
		}
	}

	private void MoveToward ( Vector3 aPos )
	{
		Vector3 targetVector = aPos - transform.position;
		// Dropping y before normalizing keeps the force horizontal and at full moveForce.
		targetVector.y = 0;
		targetVector = targetVector.normalized; 
		
		rigidbody.AddForce( moveForce * targetVector );
	}

	public Vector3 getTargetDirection()
	{
		return targetDirection;
	}
}
