/*
 * Starts health at maxHealth. While alive, each hit subtracts damage and sends
 * HandleDamageableTakeDamageFromPos to the object's components. When health reaches zero or less,
 * it is clamped to zero and HandleDamageableDeath is sent.
 */
using UnityEngine;

public class Damageable : MonoBehaviour
{
	public int maxHealth;
	
	public Team team;
	
	private int health;
	private bool isDead;
	
	void Start ()
	{
		health = maxHealth;
		isDead = false;
	}

	public void TakeDamageFromPos(int aDamage, Vector3 aPos)
	{
		if(!isDead)
		{
			health -= aDamage;
			
			SendMessage("HandleDamageableTakeDamageFromPos", aPos, SendMessageOptions.DontRequireReceiver);
			
			if(health <= 0)
			{
				health = 0;
				Die();
			}
		}
	}
	
	public void Die()
	{
		isDead = true;
		SendMessage("HandleDamageableDeath");
	}
	
	public bool IsDead()
	{
		return isDead;
	}
	
	public int Health()
	{
		return health;
	}
}
