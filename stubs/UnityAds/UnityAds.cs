// Stand-in for the Unity Ads plug-in (an ad service, not rebuilt): the host says whether campaigns
// come and whether the player skips; a shown video starts, completes and hides.
using System;
using UnityEngine;

public static class UnityAds
{
	public static bool campaigns = true, skip;
	static Action onAvailable, onHide, onShow, onFetchFailed, onStarted;
	static Action<string, bool> onCompleted;

	public static void setCampaignsAvailableDelegate(Action action) { onAvailable = action; }
	public static void setHideDelegate(Action action) { onHide = action; }
	public static void setShowDelegate(Action action) { onShow = action; }
	public static void setCampaignsFetchFailedDelegate(Action action) { onFetchFailed = action; }
	public static void setVideoCompletedDelegate(Action<string, bool> action) { onCompleted = action; }
	public static void setVideoStartedDelegate(Action action) { onStarted = action; }

	/// <summary>Host side: the ad service answers the campaign fetch.</summary>
	public static void fetch() { (campaigns ? onAvailable : onFetchFailed)(); }

	public static bool canShowAds() { return campaigns; }
	public static bool canShow() { return campaigns; }

	public static bool show(string zoneId)
	{
		Debug.Log("UnityAds video in " + zoneId);
		onShow();
		onStarted();
		onCompleted("", skip);
		onHide();
		return true;
	}
}
