/*
 * Adds rotationPerSec degrees per second to the euler angles, scaled by the frame time.
 */
using UnityEngine;

public class Spinner : MonoBehaviour
{
	public Vector3 rotationPerSec = new Vector3(0f, 360f, 0f);
	
	void Update ()
	{
		Vector3 currentAngle = transform.eulerAngles;
		currentAngle += rotationPerSec * Time.deltaTime;
		transform.eulerAngles = currentAngle;
	}
}
