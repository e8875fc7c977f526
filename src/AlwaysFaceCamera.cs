/*
 * Each frame, turns the object to face the main camera and then turns it half a turn, so its
 * forward axis points away from the camera.
 */
using UnityEngine;

public class AlwaysFaceCamera : MonoBehaviour
{
	private Camera mainCamera;
	
	void Start ()
	{
		mainCamera = Camera.main;
	}
	
	void Update ()
	{
		transform.LookAt(mainCamera.transform.position, Vector3.up);
		transform.Rotate(0f, 180f, 0f);
	}
}
