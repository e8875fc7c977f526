/*
 * Shows or hides the laser renderers and end light according to LaserInput. When the laser is on,
 * it places the beam start to suit the sprite's facing, raycasts from there toward the target to
 * find the dot, and stretches the beam to reach it. The on flag and dot position go to GameManager
 * every frame, so while the laser is off the last dot position is still published.
 */
using UnityEngine;

public class LaserInput
{
	public bool laserOn;
	public Vector3 targetPos = Vector3.zero;
}

public class PlayerLaserController : MonoBehaviour
{
	public Transform laserStartTransform;
	public Transform laserBeamTransform;
	public Transform laserEndTransform;
	
	public Light laserEndLight;
	public Renderer[] laserRenderers;
	public SpriteAnimationController spriteAnimController;
	public Transform spriteRendererTransform;
	
	private Vector3 laserDotPos;
	private Vector3 startBeamScale;
	private Vector3 startLaserStartOffset;
	
	public LaserInput input;
	
	void Start ()
	{
		input = new LaserInput();
		startBeamScale = laserBeamTransform.localScale;
		// The start's offset from this object, measured at Start. UpdateLaserForAnims keeps it
		// where no direction case applies.
		startLaserStartOffset = laserStartTransform.position - transform.position;
	}
	
	void Update ()
	{
		//Only show the laser if the button is down
		foreach(Renderer rend in laserRenderers)
		{
			rend.enabled = input.laserOn;
		}
		laserEndLight.enabled = input.laserOn;
		
		//Only proceed if the laser is on.
		if(input.laserOn)
		{
			//Update the laser start pos according to sprite
			UpdateLaserForAnims();
			
			//Default dot pos is the passed targetPos
			laserDotPos = input.targetPos;
			
			float laserTargetDist = Vector3.Distance(laserStartTransform.position, input.targetPos);
			
			Vector3 laserDir = (input.targetPos - laserStartTransform.position).normalized;
			int layers =  256;
			layers = ~layers;
			
			// The nearest non-trigger hit short of the target becomes the dot, and its distance
			// replaces laserTargetDist. That distance then places the end light and sizes the
			// beam.
			RaycastHit[] hits = Physics.RaycastAll(laserStartTransform.position, laserDir, laserTargetDist, layers);
			foreach(RaycastHit hit in hits)
			{
				if(!hit.collider.isTrigger)
				{
					float hitDistance = Vector3.Distance(laserStartTransform.position, hit.point);
					
					if(hitDistance < laserTargetDist)
					{
						laserDotPos = hit.point;
						laserTargetDist = hitDistance;
					}
				}
			}
			
			//Apply to laser aiming point (red dot).
			laserEndTransform.position = laserDotPos;
			
			//Apply to laser aiming point (end) light.
			laserEndLight.transform.position = transform.position + ((laserDotPos - transform.position).normalized * (laserTargetDist - 0.5f));
			
			//Set the rotation and scale for the laser beam
			laserBeamTransform.LookAt(laserDotPos);
			Vector3 beamScale = startBeamScale;
			// The beam is stretched along z by distance: a starting z scale of 1 and a dot 7 units
			// away give a z scale of 7.
			beamScale.z = startBeamScale.z * laserTargetDist;
			laserBeamTransform.localScale = beamScale;
		}
		
		//Store information for webplayer cats.
		GameManager.Singleton().laserPointerStatus = new LaserPointerStatus(input.laserOn, laserDotPos);
	}
	
	private void UpdateLaserForAnims()
	{
		// Uses SpriteAnimationController's current direction. Each of the four directions sets x
		// and y to fixed multiples of the sprite's world scale; any other direction keeps the
		// stored offset.
		Vector3 localStartPos = startLaserStartOffset;
		
		Vector3 spriteScale = spriteRendererTransform.lossyScale;
		
		AnimState animState = spriteAnimController.AnimState();
		
		switch(animState.dir)
		{
			case AnimDir.Up:
				localStartPos.x = 0.505f * spriteScale.x;
				localStartPos.y = 0.8f * spriteScale.y;
				break;
			case AnimDir.Down:
				localStartPos.x = 0.48333332f * spriteScale.x;
				localStartPos.y = 0.41666666f * spriteScale.y;
				break;
			case AnimDir.Left:
				localStartPos.x = 0.05f * spriteScale.x;
				localStartPos.y = 0.71666664f * spriteScale.y;
				break;
			case AnimDir.Right:
				localStartPos.x = 0.95f * spriteScale.x;
				localStartPos.y = 0.71666664f * spriteScale.y;
				break;
			default:
				break;
		}
		
		// Subtracts half the sprite width. For Right on a sprite 2 wide, x becomes 0.95 × 2 − 1 =
		// 0.9.
		localStartPos.x -= spriteScale.x / 2f;
		
		float laserLocalYOffset = spriteRendererTransform.position.y - transform.position.y - 0.5f;
		localStartPos.y += laserLocalYOffset;
		laserStartTransform.position = transform.position + localStartPos;
	}
	
	public bool LaserOn()
	{
		return input.laserOn;
	}
	
	public Vector3 LaserDotPos()
	{
		return laserDotPos;
	}
}
