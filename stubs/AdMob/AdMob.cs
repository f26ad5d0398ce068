// Stand-in for the AdMob and in-app billing plug-ins (ad and billing services, not rebuilt): the
// banner and the interstitial keep their state; the host plays the ad network that loads one.
// Billing starts and sells nothing.
using UnityEngine;

public enum AdMobBanner { BANNER }
public enum AdMobLocation { BOTTOM_CENTER }
public enum Interstitial { None, Requested, Ready, Shown }

public static class AdMob
{
	public static bool bannerShown;
	public static Interstitial interstitial;

	public static void init(string publisherId, string iPadPublisherId) { }
	public static void setTestDevices(string[] devices) { }

	public static void createBanner(string adUnitId, string iPadAdUnitId, AdMobBanner type, AdMobLocation location)
	{
		bannerShown = true;
		Debug.Log("AdMob banner " + type + " at " + location);
	}

	public static void destroyBanner()
	{
		bannerShown = false;
		Debug.Log("AdMob banner removed");
	}

	public static bool isInterstitalReady() { return interstitial == Interstitial.Ready; }

	public static void requestInterstital(string adUnitId, string iPadAdUnitId)
	{
		interstitial = Interstitial.Requested;
		Debug.Log("AdMob interstitial requested");
	}

	/// <summary>Host side: the ad network answers a request.</summary>
	public static void interstitialLoaded() { if (interstitial == Interstitial.Requested) interstitial = Interstitial.Ready; }

	public static void displayInterstital()
	{
		interstitial = Interstitial.Shown;
		Debug.Log("AdMob interstitial shown");
	}
}

public static class InAppManager
{
	public static void init(string publicKey) { Debug.Log("Billing started; nothing is for sale"); }
}
