using UnityEngine;

/// <summary>
/// Bomb that explodes countdownTimer seconds after it starts, then destroys itself.
/// </summary>
public class ExplodeAfterTime : MonoBehaviour
{
	public Team team;
	
	public ParticleSystem explosion;
	
	public int damage = 1;
	public float countdownTimer = 6f;
	public float explosionRadius = 5f;
	public float explosionPower = 1000f;
	
	private float startTime;
	
	void Start ()
	{
		startTime = Time.time;
	}
	
	void Update ()
	{
		// Checked every frame; Explode destroys the object, so it runs only once.
		if(Time.time > startTime + countdownTimer)
		{
			Explode();
		}
	}
	
	void Explode()
	{
		Vector3 expPos = transform.position;
		
		//Apply a physical force and do damage in the radius of the explosion
		Collider[] nearbyObjects = Physics.OverlapSphere(expPos, explosionRadius);
		foreach(Collider col in nearbyObjects)
		{
			// Skips entries that have already been destroyed.
			if(col)
			{
				//Apply damage
				Damageable damaged = col.GetComponent<Damageable>();
				// Only other teams are damaged, so a bomb never hurts its own team.
				if(damaged && damaged.team != team)
				{
					damaged.TakeDamageFromPos(damage, transform.position);
				}
				
				//Apply physical force
				if(col.rigidbody)
				{
					// The last argument is the upwards modifier, which lifts bodies as they are
					// pushed away.
					col.rigidbody.AddExplosionForce(explosionPower, expPos, explosionRadius, 3f);
				}
			}
		}
		
		//Apply player damage if the player is in the radius (they may not have a collider)
		if(team != Team.Player)
		{
			// The player is checked by stored position against the radius, separately from the
			// overlap pass above, which already damaged a player with a collider.
			if(Vector3.Distance(GameManager.Singleton().playerStatus.playerPos, transform.position) < explosionRadius)
			{
				if(GameManager.Singleton().playerStatus.playerRef)
				{
					Damageable playerDamagable = GameManager.Singleton().playerStatus.playerRef.GetComponent<Damageable>();
					if(playerDamagable && !playerDamagable.collider)
					{
						playerDamagable.TakeDamageFromPos(damage, transform.position);
					}
					if(playerDamagable && playerDamagable.rigidbody)
					{
						Debug.Log("WARNING: ExplodeAfterTime hit a player that has a rigidbody.");
					}
				}
			}
		}
		
		// The smoke is spawned before Destroy so it outlives the bomb.
		createSmoke();
		
		Destroy(gameObject);
	}
	
	void createSmoke()
	{
		Vector3 smokePos = transform.position - new Vector3(0f, 0f, 0f);
		Instantiate(explosion, smokePos, Quaternion.identity);
	}
}
