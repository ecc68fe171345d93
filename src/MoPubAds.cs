/*
 * Forwards each ad request (banner, interstitial, rewarded video, native ad) by method name to the
 * Java ad plugin in GooglePlugin.pluginObject, but only on Android, so on the phone GooglePlugin
 * must have set that object up first. The three static fields hold ad unit ids. The tests show
 * GooglePlugin's buttons reading them: for example, _bannerAdUnitId = "banner_unit" makes
 * CreatBanner send initBanner("banner_unit", 0).
 */
using UnityEngine;

public class MoPubAds {

	public static string _bannerAdUnitId			= string.Empty;
	public static string _interstitialOnStartId		= string.Empty;
	public static string _rewardedVideoAdId			= string.Empty;

	//each call goes to the LanletraPlugin object that GooglePlugin sets up; its replies come back to GooglePlugin
	static void CallPlugin(string methodName, params object[] args){
		// On any other platform, such as the editor, the call is dropped with no output and no
		// error.
		if (Application.platform == RuntimePlatform.Android) {
			GooglePlugin.pluginObject.Call (methodName, args);
		}
	}

	public static void showLogs(bool isEnabled){
		CallPlugin ("showLogs", isEnabled);
	}

	public static void initBanner(string adUnitId, MoPubAdPosition position){
		// Enums cross to Java as their int value, so TopLeft arrives as 0.
		CallPlugin ("initBanner", adUnitId, (int)position);
	}

	public static void showBanner(){
		CallPlugin ("showBanner");
	}

	public static void hideBanner(){
		CallPlugin ("hideBanner");
	}

	public static void loadAd(string adUnitId){
		CallPlugin ("loadAd", adUnitId);
	}

	public static void showAd(string adUnitId){
		CallPlugin ("showAd", adUnitId);
	}

	public static void initializeRewardVideo(string adUnitId){
		CallPlugin ("initializeRewardVideo", adUnitId);
	}

	public static void requestRewardVideo(string adUnitId){
		CallPlugin ("requestRewardVideo", adUnitId);
	}

	public static void showRewardVideo(string adUnitId){
		CallPlugin ("showRewardVideo", adUnitId);
	}

	public static void initNativeAd(int width, int height, float x, float y, NativeAds.GRAVITY gravity){
		// GRAVITY_TOP arrives as 48, its 0x30 value.
		CallPlugin ("initNativeAd", width, height, x, y, (int)gravity);
	}

	public static void ShowNativeAd(){
		CallPlugin ("ShowNativeAd");
	}

	public static void HideNativeAd(){
		CallPlugin ("HideNativeAd");
	}
}
