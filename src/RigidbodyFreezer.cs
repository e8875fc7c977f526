/*
 * Stops and pins any non-kinematic rigidbody that enters this trigger: it zeroes the velocity,
 * disables gravity and makes the body kinematic.
 */
using UnityEngine;

public class RigidbodyFreezer : MonoBehaviour
{
	public void OnTriggerEnter (Collider aCollider)
	{
		if(aCollider.rigidbody && !aCollider.rigidbody.isKinematic)
		{
			aCollider.rigidbody.velocity = Vector3.zero;
			aCollider.rigidbody.useGravity = false;
			aCollider.rigidbody.isKinematic = true;
		}
	}
}
