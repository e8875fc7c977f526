/*
 * Presses the linked Button when a collider on layer 8 enters this trigger.
 */
using UnityEngine;

public class CatButtonTrigger : MonoBehaviour
{
	public Button triggeredButton;
	
	void OnTriggerEnter (Collider aCollider)
	{
		if(aCollider.gameObject.layer == 8)
		{
			triggeredButton.ButtonTriggered();
		}
	}
}
