/*
 * One static GameManager instance holds the latest laser pointer state, the player position and
 * reference, and the music playback time. It is shared by every component, and being static it
 * outlasts level loads. The laser and movement writers replace the status objects each frame
 * rather than editing them.
 */
using UnityEngine;

internal class GameManager
{
	public LaserPointerStatus laserPointerStatus = new LaserPointerStatus(false, Vector3.zero);
	public PlayerStatus playerStatus = new PlayerStatus(Vector3.zero, null);
	
	private static GameManager instance = new GameManager();
	
	public float musicTime;
	
	public static GameManager Singleton()
	{
		return instance;
	}
}

public class LaserPointerStatus
{
	public bool isOn;
	public Vector3 dotPos;
	
	public LaserPointerStatus(bool aIsOn, Vector3 aDotPos)
	{
		isOn = aIsOn;
		dotPos = aDotPos;
	}
}

public class PlayerStatus
{
	//Player status for communication
	public Vector3 playerPos;
	public PlayerMovementController playerRef;
	
	public PlayerStatus(Vector3 aPlayerPos, PlayerMovementController aPlayerRef)
	{
		playerPos = aPlayerPos;
		playerRef = aPlayerRef;
	}
}
