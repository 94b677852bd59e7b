// Stand-in for the AdMob Android plugin: no ad service is reached. It keeps the state of the ads and
// writes a line when a banner or an interstitial is shown or the banner destroyed. An interstitial
// requested after init is ready at once.
using System;

public enum AdMobAndroidAd { phone320x50 }

public enum AdMobAdPlacement { topCenter }

public static class AdMobAndroid
{
	public static bool initialised, bannerShown, interstitialRequested, interstitialReady;
	public static int interstitialsShown;

	public static void init(string publisherId) => initialised = true;

	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		bannerShown = true;
		Console.WriteLine("AdMob: banner " + type + " shown at " + placement);
	}

	public static void destroyBanner()
	{
		bannerShown = false;
		Console.WriteLine("AdMob: banner destroyed");
	}

	public static void requestInterstital(string adUnitId)
	{
		interstitialRequested = true;
		interstitialReady = initialised;
	}

	public static bool isInterstitalReady() => interstitialReady;

	public static void displayInterstital()
	{
		interstitialReady = false;
		interstitialsShown++;
		Console.WriteLine("AdMob: interstitial shown");
	}
}
