/*
 * Every secsBetweenChecks seconds, finds ProximityAttacker components within checkRadius. Each one
 * on another team attacks this object's Damageable, and the loop stops once it is dead.
 */
using UnityEngine;

public class ProximityAttackChecker : MonoBehaviour
{
	public float checkRadius = 1f;
	public float secsBetweenChecks = 0.5f;
	
	private Damageable damageable;
	private float nextCheckTime;
	
	void Start ()
	{
		damageable = GetComponent<Damageable>();
		
		nextCheckTime = Time.time + secsBetweenChecks;
	}

	void FixedUpdate ()
	{
		if(nextCheckTime < Time.time)
		{
			Collider[] nearbyObjects = Physics.OverlapSphere(transform.position, checkRadius);
			foreach(Collider col in nearbyObjects)
			{
				//No need to hit multiple objects. One is enough to trigger death.
				if(damageable.IsDead())
					break;
				
				ProximityAttacker attacker = col.GetComponent<ProximityAttacker>();
				if(attacker && attacker.team != damageable.team)
				{
					attacker.AttackDamageable(damageable);
				}
			}
			
			// The next check is timed from the current check, so checks stay at least
			// secsBetweenChecks apart.
			nextCheckTime = Time.time + secsBetweenChecks;
		}
	}
}
