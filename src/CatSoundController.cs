/*
 * Answers a HandleBounce message by playing a random angry sound while Targeting has a target, and
 * a random calm sound otherwise.
 */
using UnityEngine;

public class CatSoundController : MonoBehaviour
{
	public RandomSoundPlayer calmSounds;
	public RandomSoundPlayer angrySounds;
	
	private Targeting targeting;
	
	void Start ()
	{
		targeting = GetComponent<Targeting>();
	}
	
	void HandleBounce ()
	{
		if(targeting && targeting.HasTarget())
		{
			angrySounds.PlayRandomSound();
		}
		else
		{
			calmSounds.PlayRandomSound();
		}
	}
}
