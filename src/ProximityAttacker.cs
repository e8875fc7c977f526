/*
 * Deals damage to the given Damageable, naming this object's position as the source.
 */
using UnityEngine;

public class ProximityAttacker : MonoBehaviour
{
	public Team team;
	public int damage = 1;

	public void AttackDamageable(Damageable aDamageable)
	{
		if(aDamageable)
		{
			aDamageable.TakeDamageFromPos(damage, transform.position);
		}
	}
}
