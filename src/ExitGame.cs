/*
 * Quits the application whenever the Escape key goes down in a frame.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour
{	
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
			Application.Quit();
	}
}
