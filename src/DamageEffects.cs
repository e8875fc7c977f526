/*
 * Spawns effectsPrefab at the point on this collider's bounds that is closest to the damage
 * source.
 */
using UnityEngine;

public class DamageEffects : MonoBehaviour
{
	public GameObject effectsPrefab;
	public void HandleDamageableTakeDamageFromPos(Vector3 aPos)
	{
		Instantiate(effectsPrefab, collider.ClosestPointOnBounds(aPos), Quaternion.identity);
	}
}
