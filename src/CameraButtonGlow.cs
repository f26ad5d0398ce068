/*
 * Until the "CameraChanged" preference exists, the sprite switches between its normal and glow
 * frames once a second for twenty steps and then settles on the normal frame.
 */
using UnityEngine;
using System.Collections;

public class CameraButtonGlow : MonoBehaviour {

	tk2dSprite camButtonGlow;
	// Use this for initialization
	void Start () 
	{
		if (!PlayerPrefs.HasKey ("CameraChanged")) 
		{
			camButtonGlow = gameObject.GetComponent<tk2dSprite> ();

			StartCoroutine (DoGlow ());
		}
	}

	IEnumerator DoGlow ()
	{
		// Twenty one-second steps give about ten glow-on, glow-off cycles.
		for (int i = 0; i < 20; i++) 
		{
			if(camButtonGlow)
			{
				if( camButtonGlow.spriteId == camButtonGlow.GetSpriteIdByName("Camera Button") )
				{
					camButtonGlow.spriteId = camButtonGlow.GetSpriteIdByName ("Camera Button Glow");
					yield return new WaitForSeconds (1f);
				} else 
				{
					camButtonGlow.spriteId = camButtonGlow.GetSpriteIdByName ("Camera Button");
					yield return new WaitForSeconds (1f);
				}
			}
		}
		
		// Ends on the plain frame whichever frame the last step left showing.
		camButtonGlow.spriteId = camButtonGlow.GetSpriteIdByName ("Camera Button");
	}

}
