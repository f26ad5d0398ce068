/*
 * Resets the time scale, then loads scene L plus the saved PlayStage number, such as L2, or
 * MainMenu if none is saved.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{		
	void Awake()
	{
		Time.timeScale = 1;
	}
	// Use this for initialization
	void Start ()
	{
		if( PlayerPrefs.HasKey( "PlayStage" ) ) Application.LoadLevelAsync ("L"+PlayerPrefs.GetInt("PlayStage", 1).ToString());
		else Application.LoadLevel ("MainMenu");
	}
}
