/*
 * Mutes this object's AudioSource whenever the "Music" preference holds a nonzero value, and
 * treats a missing key as unmuted. It checks again every frame, so a change takes effect at once.
 */
using UnityEngine;

public class Mute : MonoBehaviour {

	void Awake ()
	{
		CheckMute ();
	}

	void Update () 
	{
		CheckMute ();
	}

	void CheckMute ()
	{
		int Mute = 0;

		if (PlayerPrefs.HasKey ("Music")) {
			Mute = PlayerPrefs.GetInt("Music");
		}

		if (Mute == 0) {
			if(audio)
			{
				audio.mute = false;
			}
		} else {
			if(audio)
			{
				audio.mute = true;
			}
		}
	}
}
