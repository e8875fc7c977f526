/*
 * On HandleDamageableDeath, schedules a reload of the current level delayToReload seconds later,
 * and Update carries it out once that time arrives.
 */
using UnityEngine;

public class ReloadLevelOnDamageableDeath : MonoBehaviour
{
	private float reloadTime;
	public float delayToReload = 1f;
	private bool isDead;
	
	// Use this for initialization
	void Start ()
	{
		reloadTime = 0f;
		isDead = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The isDead check stops the initial reloadTime of zero from reloading the level at once.
		if(isDead && Time.time >= reloadTime)
		{
			ReloadLevel();
		}
	}
	
	public void HandleDamageableDeath()
	{
		reloadTime = Time.time + delayToReload;
		isDead = true;
	}
	
	void ReloadLevel ()
	{
		Application.LoadLevel(Application.loadedLevel);
	}
}
