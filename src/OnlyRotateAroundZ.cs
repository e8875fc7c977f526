/*
 * Each frame, resets the rotation and puts back only the euler z angle, so any tilt about x or y
 * is removed.
 */
using UnityEngine;

public class OnlyRotateAroundZ : MonoBehaviour
{

	// Update is called once per frame
	void Update ()
	{
		float tempZ = transform.eulerAngles.z;
        transform.rotation = Quaternion.identity;
        Vector3 tempRot = transform.eulerAngles;
        tempRot.z = tempZ;
        transform.eulerAngles = tempRot;
	}
}
