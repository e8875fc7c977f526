/*
 * Draws maxHealth hearts in a row at the top left: the first Health() of them full and the rest
 * empty.
 */
using UnityEngine;

public class PlayerHUD : MonoBehaviour
{
	public Texture2D fullHeartTexture;
	public Texture2D emptyHeartTexture;
	
	private Damageable damageable;
	
	void Start ()
	{
		damageable = GetComponent<Damageable>();
	}
	
	void OnGUI ()
	{
		if(damageable)
		{
			// Each heart is a fiftieth of the screen width and keeps the full texture's aspect
			// ratio. At 1000 pixels wide, hearts are 20 wide and start at x 10, 40 and 70.
			float heartWidth = Screen.width / 50f;
			float heartHeight = (heartWidth / fullHeartTexture.width) *
								fullHeartTexture.height;
			
			int heartsFull = damageable.Health();
			int maxHearts = damageable.maxHealth;
			
			float padding = 10f;
			float xPos = 0f;
			
			for(int i = 0; i < maxHearts; ++i)
			{
				xPos += padding;
				Rect heartRect = new Rect(xPos, padding, heartWidth, heartHeight);
				if(i < heartsFull)
					GUI.DrawTexture(heartRect, fullHeartTexture);
				else
					GUI.DrawTexture(heartRect, emptyHeartTexture);
				xPos += heartWidth;
			}
		}
	}
}
