/*
 * Sets up in-app purchases at start and AdMob on each enable, covering test devices, an optional
 * bottom banner and an interstitial request; the banner is destroyed on disable. ShowInterstital
 * displays the interstitial only if one has loaded.
 */
using UnityEngine;
using System.Collections;

public class InGameAds : MonoBehaviour
{	
	public bool EnableAdmobBanner;
	// Use this for initialization
	void Start () {
		string googlePublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		InAppManager.init(googlePublicKey);
	}
	
	void OnEnable()
	{
		AdMob.init("YOUR_ADMOB_PUBLISHER_ID_1", "YOUR_ADMOB_PUBLISHER_ID_2");
		AdMob.setTestDevices(new string[]{"YOUR_TEST_DEVICE_ID"});
		if(EnableAdmobBanner) AdMob.createBanner("YOUR_BANNER_AD_UNIT_ID_1", "YOUR_BANNER_AD_UNIT_ID_2", AdMobBanner.BANNER, AdMobLocation.BOTTOM_CENTER);
		
		StartCoroutine(RequestInterstital());
	}
	
	public IEnumerator RequestInterstital()
	{
		// Skips the request while an interstitial is already loaded.
		if(!AdMob.isInterstitalReady()) AdMob.requestInterstital("YOUR_INTERSTITIAL_AD_UNIT_ID_1", "YOUR_INTERSTITIAL_AD_UNIT_ID_2");
		yield return null;		
	}

	public void ShowInterstital()
	{
		if(AdMob.isInterstitalReady()) AdMob.displayInterstital();
	}

	void OnDisable()
	{
		AdMob.destroyBanner();
	}
}
