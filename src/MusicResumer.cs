/*
 * Resumes the audio from the shared musicTime and stores the playback position each frame.
 */
using UnityEngine;

public class MusicResumer : MonoBehaviour
{
	// Use this for initialization
	void Awake ()
	{
		audio.time = GameManager.Singleton().musicTime;
		audio.Play();
	}

	void Update ()
	{
		GameManager.Singleton().musicTime = audio.time;
	}
}
