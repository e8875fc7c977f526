using UnityEngine;

// This is the base-class. It isn't a targetting component to use, but it helps implement the different kinds of Targeting.
// Anyone calling a Targeting function through this baseclass is a programmer error (eg: calling HasTarget()).
public class Targeting : MonoBehaviour 
{
	// Never use this function.
	public virtual bool HasTarget()		
	{
		// GetComponent<Targeting>() also finds subclasses. Returning false here leaves callers
		// such as TankController idle.
		Debug.Log( "WARNING: HasTarget() called in Targeting baseclass." );
		return false;
	}

	// Never use this function. 
	public virtual Vector3 TargetPos()	
	{
		Debug.Log( "WARNING: TargetPos() called in Targeting baseclass." );
		return Vector3.zero; 
	}
}
