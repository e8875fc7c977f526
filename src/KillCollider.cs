using UnityEngine;

public class KillCollider : MonoBehaviour
{
	//Kills damageable objects that enter.
	void OnTriggerEnter (Collider aCollider)
	{
		// Die skips health entirely, so anything Damageable dies on contact.
		Damageable damaged = aCollider.GetComponent<Damageable>();
		if(damaged)
		{
			damaged.Die();
		}
	}
}
