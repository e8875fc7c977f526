/*
 * Plays one clip picked at random from clips, after reseeding from the time and the instance ID.
 */
using UnityEngine;

public class RandomSoundPlayer : MonoBehaviour
{
	public AudioClip[] clips;
	
	public void PlayRandomSound ()
	{
		//Randomize the clip played
		Random.seed = (int)(Time.time * 1000) + gameObject.GetInstanceID();
		
		int clipNum = Random.Range(0, clips.Length);
		audio.PlayOneShot(clips[clipNum]);
	}
}
