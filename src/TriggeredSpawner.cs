/*
 * When triggered, spawns a burst of totalSpawned prefabs, one every secsBetweenSpawns seconds,
 * pushing each spawned rigidbody by spawnPush. Triggers during a burst are ignored; once
 * isSpawning clears, a trigger starts a fresh burst.
 */
using UnityEngine;

public class TriggeredSpawner : Triggered 
{
	public Vector3 spawnPush = new Vector3 (0,0,100);
	public GameObject spawnedPrefab;
	public float secsBetweenSpawns = 0.2f;
	public int totalSpawned = 10;

	private int spawnedCount;
	private bool isSpawning;
	private float nextSpawnTime;

	private void Start()
	{
		isSpawning = false;
		spawnedCount = 0;
	}

	private void Update()
	{
		// Maintain our spawning.
		if ( isSpawning )
		{
			if ( spawnedCount >= totalSpawned )
			{
				isSpawning = false;
			}
			else if ( Time.time > nextSpawnTime )
			{
				GameObject spawnedGO = (GameObject)Instantiate( spawnedPrefab, this.transform.position, Quaternion.identity );
				if ( spawnedGO.rigidbody )
				{
					spawnedGO.rigidbody.AddForce( spawnPush );
				}
				nextSpawnTime = Time.time + secsBetweenSpawns;
				spawnedCount++;
			}
		}
	}

	public override void Trigger()
	{
		Spawn();
	}

	private void Spawn()
	{
		if ( !isSpawning )
		{
			isSpawning = true;
			spawnedCount = 0;
			// The first object appears a full interval after the trigger, not immediately.
			nextSpawnTime = Time.time + secsBetweenSpawns;
		}
	}
}
