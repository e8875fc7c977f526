using UnityEngine;

/// <summary>
/// Lets a child trail smoothly behind its parent's movement instead of snapping with it.
/// </summary>
public class SmoothedChildTransformMovement : MonoBehaviour
{
	public float lerpSpeed = 3f;
	private Vector3 lastPos;
	private Vector3 goalParentOffset;
	
	// Use this for initialization
	void Start ()
	{
		//This is used for lerping
		lastPos = transform.position;
		// Captured once; the goal keeps this starting offset from the parent.
		goalParentOffset = transform.parent.position - transform.position;
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		//Lerping for smooth physics movement
        transform.position = Vector3.Lerp(lastPos, transform.parent.position - goalParentOffset, Time.deltaTime * lerpSpeed);
		
		lastPos = transform.position;
	}
}
