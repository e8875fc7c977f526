using UnityEngine;

public class SelfDestructor : MonoBehaviour
{
	public float lifespan = 1f;
	private float deathTime;
	// Use this for initialization
	void Start ()
	{
		// Lifespan counts from Start, not from when the object was spawned.
		deathTime = Time.time + lifespan;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Time.time > deathTime)
		{
			Destroy(gameObject);
		}
	}
}
