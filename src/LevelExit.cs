/*
 * Loads nextLevelName when a collider that carries PlayerInputController enters this trigger.
 */
using UnityEngine;

public class LevelExit : MonoBehaviour
{
	public string nextLevelName;
	
	void OnTriggerEnter (Collider aCollider)
	{
		PlayerInputController player = aCollider.GetComponent<PlayerInputController>();
		if(player)
		{
			Application.LoadLevel(nextLevelName);
		}
	}
}
