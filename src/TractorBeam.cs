/*
 * Lifts any rigidbody inside this trigger volume by adding tractorForce upward on entry and on
 * every physics step it stays.
 */
using UnityEngine;

public class TractorBeam : MonoBehaviour 
{
	public float tractorForce = 10;

	void OnTriggerEnter ( Collider aCollider )
	{
		HandleCollider( aCollider );
	}
	
	void OnTriggerStay ( Collider aCollider )
	{
		HandleCollider( aCollider );
	}

	private void HandleCollider ( Collider aCollider )
	{
		if ( aCollider.rigidbody )
		{
			aCollider.rigidbody.AddForce( 0, tractorForce, 0 );
		}
	}
}
