/*
 * Opens an external page and, the first time only, records Liked and grants goldReward through the
 * main menu. The like sprite is hidden once it has been used or when a like is already recorded.
 */
using UnityEngine;

public class LikeLink : MonoBehaviour {

	public tk2dSprite likeSprite;
	public MainMenuManager mainmenuManager;
	public string linkTo = "http://itunes.com/apps/velsavia-inc.";
	public int goldReward = 1000; 
	
	// Use this for initialization
	void Start ()
	{
		if ( CryptoPlayerPrefs.HasKey("Liked") && likeSprite!=null )
		{
			likeSprite.gameObject.SetActive(false);
		}
	}
	
	void GoToLink()
	{
		Application.OpenURL(linkTo);
		if ( likeSprite!= null)
		{
			likeSprite.gameObject.SetActive(false);
		}
		if ( !CryptoPlayerPrefs.HasKey("Liked") && mainmenuManager != null)
		{
			CryptoPlayerPrefs.SetInt("Liked",1);
			mainmenuManager.GiveGold(goldReward);
		}
	}
}
