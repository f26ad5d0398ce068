/*
 * Opens a store link, choosing the Android link on Android when one is set. The rate-us action
 * grants 5000 gold only once, tracked by the encrypted "RateUs" key, and then hides the rate
 * popup.
 */
using UnityEngine;

public class OpenLink : MonoBehaviour {

	public string linkTo = "http://itunes.com/apps/velsavia-inc.";
	public string androidLink = string.Empty;
    public MainMenuManager mainmenu;

	void GoToLink () 
	{
		if( Application.platform == RuntimePlatform.Android && androidLink != string.Empty )
		{
			// Overwrites linkTo itself, so later calls keep the Android link.
			linkTo = androidLink;
		}
		Application.OpenURL(linkTo);
	}

	void RateUsLink () 
	{
		GoToLink ();

		if( !CryptoPlayerPrefs.HasKey("RateUs") && mainmenu != null )
		{
			mainmenu.GiveGold(5000);
		}
		CryptoPlayerPrefs.SetInt ("RateUs", 1);

		if( mainmenu != null )
		{
			mainmenu.HidePopup(mainmenu.rateusPopup);
		}
	}
}
