/*
 * Static wrappers forward banner and interstitial calls to AdMobAndroid. When this component
 * starts it initializes with the banner id and then creates a top-centred banner, while
 * interstitial requests pass the other id.
 */
using UnityEngine;

public class AdsControler : MonoBehaviour {

	public static string _idBannerFull = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID"; 
	public static string _idBannerTop = "YOUR_ADMOB_BANNER_UNIT_ID";

	void Start(){
		// Initialization runs first so the banner is created after it.
		Init();
		BanerTop();
	}

	public static void Init(){
		AdMobAndroid.init (_idBannerTop);

	}

	public static void BanerTop(){
		AdMobAndroid.createBanner (AdMobAndroidAd.phone320x50, AdMobAdPlacement.topCenter);
	}

	public static void Destroy(){
		AdMobAndroid.destroyBanner ();
	}

	public static void RequesInterstitial_Android(){
		AdMobAndroid.requestInterstital (_idBannerFull);
	}

	public static bool IsInterstitialReady_Android(){
		return AdMobAndroid.isInterstitalReady ();
	}

	public static void ShowInterstitial_Android(){
		AdMobAndroid.displayInterstital ();
	}

}
