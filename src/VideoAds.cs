/*
 * Registers Unity Ads callbacks on Awake, remembers when campaigns become available, and pays
 * watchReward gold through the main menu for a video finished without skipping. ShowAds plays the
 * default zone only when campaigns are ready and the SDK can show. Otherwise it flashes a
 * no-service popup for three seconds.
 */
using UnityEngine;
using System.Collections;

public class VideoAds : MonoBehaviour
{	
	public MainMenuManager mainMenuManager;
	public Transform noServicePopUp;
	/// <summary>
	/// Set only by the campaigns-available callback and never cleared.
	/// </summary>
	private bool _campaignsAvailable;
	public int watchReward = 200;
	// Use this for initialization
	void Awake () {

		UnityAds.setCampaignsAvailableDelegate(UnityAdsCampaignsAvailable);
		UnityAds.setHideDelegate(UnityAdsHide);
		UnityAds.setShowDelegate(UnityAdsShow);
		UnityAds.setCampaignsFetchFailedDelegate(UnityAdsCampaignsFetchFailed);
		UnityAds.setVideoCompletedDelegate(UnityAdsVideoCompleted);
		UnityAds.setVideoStartedDelegate(UnityAdsVideoStarted);
	}
	
	public void UnityAdsCampaignsAvailable()
	{
		Debug.Log("ADS: CAMPAIGNS READY!");
		_campaignsAvailable = true;
	}
	
	
	public void UnityAdsCampaignsFetchFailed()
	{
		Debug.Log("ADS: CAMPAIGNS FETCH FAILED!");
	}
	
	
	public void UnityAdsShow()
	{
		Debug.Log("ADS: SHOW");
	}
	
	
	public void UnityAdsHide()
	{
		Debug.Log("ADS: HIDE");
	}
	
	
	public void UnityAdsVideoCompleted(string rewardItemKey, bool skipped)
	{
		Debug.Log("ADS: VIDEO COMPLETE : " + rewardItemKey + " - " + skipped);
		
		// A skipped video or a missing menu manager gives no reward.
		if(!skipped && mainMenuManager)
			mainMenuManager.GiveGold(watchReward);
	}
	
	
	public void UnityAdsVideoStarted()
	{
		Debug.Log("ADS: VIDEO STARTED!");
	}
	
	public void ShowAds()
	{
		if(_campaignsAvailable)
		{
			if (UnityAds.canShowAds() && UnityAds.canShow())
			{	
				UnityAds.show("defaultVideoAndPictureZone");
			}	
			else
			{
				StartCoroutine(ShowNoService());
			}
		}
		else
		{	
			StartCoroutine(ShowNoService());
		}
	}
	
	IEnumerator ShowNoService()
	{
		if(noServicePopUp) noServicePopUp.localPosition = Vector3.zero;
		yield return new WaitForSeconds(3);
		// Hiding means moving the popup 2000 units up rather than deactivating it.
		if(noServicePopUp) noServicePopUp.localPosition = new Vector3(0,2000,0);
	}
}
