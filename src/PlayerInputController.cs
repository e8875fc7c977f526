/*
 * Each frame, builds fresh move and laser input objects from the keyboard, axes and mouse and
 * assigns them to the movement and laser components. Escape quits.
 */
using UnityEngine;

public class PlayerInputController : MonoBehaviour
{
	//Movement
	private PlayerMovementController movement;
	private PlayerLaserController laser;
	
	void Start ()
	{
		movement = GetComponent<PlayerMovementController>();
		laser = GetComponent<PlayerLaserController>();
	}
	
	void Update ()
	{
		UpdateMoveInput();
		UpdateLaserInput();
		
		if(Input.GetKeyDown(KeyCode.Escape))
			Application.Quit();
	}
	
	private void UpdateMoveInput()
	{
		MoveInput input = new MoveInput();
		input.moveX = Input.GetAxisRaw("Horizontal");
		input.moveY = Input.GetAxisRaw("Vertical");
		input.jump = Input.GetButtonDown("Jump");
		movement.input = input;
	}
	
	private void UpdateLaserInput()
	{
		LaserInput input = new LaserInput();
		input.laserOn = Input.GetButton("Fire1");
		
		Ray mouseRay = Camera.main.ScreenPointToRay (Input.mousePosition);
		// 256 is the bit for layer 8; inverting it lets the ray hit every other layer.
		int layers =  256;
		layers = ~layers;
		
		float laserMaxDist = 100f;
		
		float closestHitDist = laserMaxDist;
		
		// With no qualifying hit, the target is the point 100 units along the mouse ray. Trigger
		// colliders are skipped, and hits are ranked by their distance from this object, not from
		// the camera.
		input.targetPos = mouseRay.origin + (mouseRay.direction * laserMaxDist);
		
		RaycastHit[] hits = Physics.RaycastAll(mouseRay, laserMaxDist, layers);
		foreach(RaycastHit hit in hits)
		{
			if(!hit.collider.isTrigger)
			{
				float hitDistance = Vector3.Distance(transform.position, hit.point);
				
				if(hitDistance < closestHitDist)
				{
					input.targetPos = hit.point;
					closestHitDist = hitDistance;
				}
			}
		}
		
		laser.input = input;
	}
}
