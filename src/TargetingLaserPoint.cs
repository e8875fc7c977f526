using UnityEngine;

public class TargetingLaserPoint : Targeting 
{
	// The target to weapons may be the player, or it could be a immobile tower.
	public float maxTargetDist = 50;

	// Returns true if the object (eg, Tank) has a target, false otherwise.
	public override bool HasTarget()
	{
		// An off pointer never counts, whatever dotPos holds. An on pointer counts only within
		// maxTargetDist, inclusive.
		return 	( GameManager.Singleton().laserPointerStatus.isOn == true &&
				  Vector3.Distance( this.transform.position, GameManager.Singleton().laserPointerStatus.dotPos ) <= maxTargetDist );
	}
	
	// Returns the object's target's position
	public override Vector3 TargetPos()
	{
		return GameManager.Singleton().laserPointerStatus.dotPos;
	}
}
