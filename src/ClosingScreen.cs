using UnityEngine;

public class ClosingScreen : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		//Only the escape key quits
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape is checked first because it also sets anyKey, which would otherwise load the
			// title screen.
			Application.Quit();
		}
		else if(Input.anyKey)
		{
			Application.LoadLevel("TitleScreen");
		}
	}
}
