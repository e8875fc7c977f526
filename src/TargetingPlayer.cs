using UnityEngine;

public class TargetingPlayer : Targeting 
{
	// The target to weapons may be the player, or it could be a immobile tower.
	public float maxTargetDist = 30;
	
	// Returns true if the object (eg, Tank) has a target, false otherwise.
	public override bool HasTarget()
	{
		// This is an inclusive 3D distance, so height counts too. A player exactly 30 units away
		// is targeted.
		return Vector3.Distance( this.transform.position, GameManager.Singleton().playerStatus.playerPos ) <= maxTargetDist ;
	}

	// Returns the object's target's position
	public override Vector3 TargetPos()
	{
		return GameManager.Singleton().playerStatus.playerPos;
	}
}
