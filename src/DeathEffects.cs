/*
 * On HandleDamageableDeath, spawns the effects prefab at this position and, if
 * destroyObjectOnDeath is set, destroys the object.
 */
using UnityEngine;

public class DeathEffects : MonoBehaviour
{
	public GameObject effectsPrefab;
	public bool destroyObjectOnDeath = true;
	
	public void HandleDamageableDeath()
	{
		Instantiate(effectsPrefab, transform.position, Quaternion.identity);
		if(destroyObjectOnDeath)
			Destroy(gameObject);
	}
}
