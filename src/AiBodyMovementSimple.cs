/*
 * Each physics step, pushes this object's rigidbody toward the position that the Targeting
 * component on the same object reports, with a force of fixed size.
 */
using UnityEngine;

public class AiBodyMovementSimple : MonoBehaviour
{
	public float moveForce = 50f;
	public bool allowYMove = false;
	
	private Targeting targeting;
	
	void Start ()
	{
		targeting = GetComponent<Targeting>();
	}
	
	void FixedUpdate ()
	{
		if(targeting.HasTarget())
		{
			MoveToward(targeting.TargetPos());
		}
	}
	
	void MoveToward(Vector3 aPos)
	{
		Vector3 relPosToTarget = aPos - transform.position;
		
		if(!allowYMove) relPosToTarget.y = 0;
		// Normalizing keeps the force independent of distance. A target straight above, with y
		// cleared, leaves a zero vector, which gives no force.
		relPosToTarget = relPosToTarget.normalized;
		
		rigidbody.AddForce(moveForce * relPosToTarget);
	}
}
