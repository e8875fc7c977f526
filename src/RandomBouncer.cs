using UnityEngine;

/// <summary>
/// Kicks its rigidbody upward at a staggered interval and sends HandleBounce to sibling components.
/// </summary>
public class RandomBouncer : MonoBehaviour
{
	public float bounceForce = 25f;
	public float secsBetweenBounces = 5f;
	public float bounceFreqVariance = 2f;
	
	private float nextBounceTime;
	
	void Start ()
	{
		//Differentiate from other bouncers
		Random.seed = gameObject.GetInstanceID();
		
		//Stagger bounce logic between certain bounds
		bounceFreqVariance = (2f * Random.value * bounceFreqVariance) - bounceFreqVariance;
		
		//Add it as a variance to the bounce frequency
		secsBetweenBounces += bounceFreqVariance;
		
		// The first bounce also waits a full interval.
		nextBounceTime = Time.time + secsBetweenBounces;
	}

	void FixedUpdate ()
	{
		if(Time.time > nextBounceTime)
		{
			rigidbody.AddForce(Vector3.up * bounceForce);
			nextBounceTime = Time.time + secsBetweenBounces;
			
			// Optional receiver; CatSoundController uses it to play a sound.
			SendMessage("HandleBounce", SendMessageOptions.DontRequireReceiver);
		}
	}
}
