using UnityEngine;

public class SplashScreen : MonoBehaviour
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
			// Escape is checked first because it also sets anyKey, which would otherwise start
			// level1.
			Application.Quit();
		}
		else if(Input.anyKey)
		{
			Application.LoadLevel("level1");
		}
	}
}
