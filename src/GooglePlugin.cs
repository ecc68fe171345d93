/*
 * Acts as the scene's hub for Android native services. Awake creates the notification manager and,
 * on Android, connects a Java plugin, giving it this object's name as callback target and the
 * current activity as context. Public methods forward to IAPPlugin for purchases, to MoPubAds for
 * banner, interstitial, rewarded and native ads, and to GooglePlayCenterWrapper for sign-in,
 * leaderboards and achievements. Callback methods named after ad events log, update the
 * rewarded-availability flag where relevant, and re-raise static C# events for game code to
 * subscribe to.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

public class GooglePlugin : MonoBehaviour {

	/// <summary>
	/// These values equal Android's Gravity.BOTTOM (0x50) and Gravity.TOP (0x30), so they can be
	/// passed to Android layout code unchanged.
	/// </summary>
	public enum GRAVITY{
		GRAVITY_BOTTOM	=0x00000050,
		GRAVITY_TOP		=0x00000030
	}

	public 	string 	ADMOB_APP_ID			= string.Empty;
	public 	string 	ADMOB_NATIVE_AD_ID		= string.Empty;
	public  GRAVITY bannerGravity;
	public  GRAVITY nativeGravity;
	public  Vector2 nativeAdSize;

	public static AndroidJavaObject pluginObject;
	public static AndroidJavaClass pluginClass;

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable pairs each add with one remove, so
	/// re-enabling the object does not stack duplicate handlers on the static IAP event.
	/// </summary>
	void OnEnable(){
		IAPPlugin.onPurchaseSuccessfullEvent += PurchaseSuccessfullEvent;
	}

	void OnDisable(){
		IAPPlugin.onPurchaseSuccessfullEvent -= PurchaseSuccessfullEvent;
	}

	void Awake(){
		// This call comes before the platform check, so the notification singleton exists on every
		// platform, although its plugin is only wired up on Android.
		NotificationManager.Instance ();
		if (Application.platform == RuntimePlatform.Android		) {
			pluginClass = new AndroidJavaClass("com.plugin.firebase.LanletraPlugin");
			pluginObject = pluginClass.CallStatic<AndroidJavaObject> ("instance");
			// The Java plugin is told this GameObject's name so it can send callbacks to the
			// methods below. Renaming the object after Awake leaves the plugin holding the old
			// name.
			pluginObject.Call ("SetUnityCallbackListener", transform.name);
			AndroidJavaClass UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			// The current Unity activity is read from UnityPlayer's static field and passed on as
			// the plugin's context.
			AndroidJavaObject activity = UnityPlayer.GetStatic <AndroidJavaObject> ("currentActivity");
			pluginObject.Call ("setMainContext", activity);
			pluginObject.Call ("setIsUnityBuild", true);
			MoPubAds.showLogs(true);
		}
	
	}

	public void RegisterNotification(){
		NotificationManager.Instance ().SetCaptian ("Flying Monster Cars");
		// Schedules from the current time of day, keeping only hour, minute and second. It uses
		// the daily interval, an interval value of 2 and repeating on, through the five-argument
		// overload.
		NotificationManager.Instance ().RegisterNotification(new NotificationManager.NotificationTime(DateTime.Now), NotificationManager.INTERVAL_EVERY_DAY,2 ,true , "Game Test Notification... !");
	}
    
	public void QueryInventory(){
		IAPPlugin.QueryInventory ();
	}
	
	public void BuyProduct(string skuId){
		IAPPlugin.BuyProduct (skuId);
	}
	
	public void RestorePurchases(){
		IAPPlugin.RestorePurchases ();
	}

	public void isDebugEnabled(bool isEnabled){
		IAPPlugin.isDebugEnabled (isEnabled);
	}

	public void PurchaseSuccessfullEvent(string skuId){
		Debug.Log ("*** Unity *** IAP  *** PurchaseSuccessfullEvent " + skuId);
	}

	/// <summary>
	/// Uses the MoPubAds banner ad unit and places the banner at the top left.
	/// </summary>
	public void CreatBanner(){
		MoPubAds.initBanner(MoPubAds._bannerAdUnitId, MoPubAdPosition.TopLeft);
	}

	public void ShowBanner(){
		MoPubAds.showBanner();
	}

	
	public void HideBanner(){
		MoPubAds.hideBanner();

	}

	public void LoadInterstitital(){
		MoPubAds.loadAd(MoPubAds._interstitialOnStartId);
	}

	public void ShowInterstitital(){
		MoPubAds.showAd(MoPubAds._interstitialOnStartId);
	}


	
	public void LogEvent(){
		GoogleAnalyticsV4.getInstance ().LogEvent ("<Event_Name>", "<Event_Category>", "<Event Label>", 1); 
	}

	public static event Action onPopulateAppInstallAdLoadedEvent;
	public static event Action onPopulateContentAdLoadedEvent;
	public static event Action onAdPausedEvent;
	public static event Action onAdResumedEvent;
	public static event Action onAdDestroyedEvent;
	
	/// <summary>
	/// Returns a flag that onRewardedVideoAdLoaded sets true and onRewarded sets false. A close or
	/// a load failure leaves it unchanged.
	/// </summary>
	public  bool isRewardedVideoAvailable(){
		return isRewardedAvailable; 
	}
	
	private bool isRewardedAvailable; 
	
	private static Heyzap.HZIncentivizedAd.AdDisplayListener displayListener;

	public void InitRewardedVideoAd(){
		MoPubAds.initializeRewardVideo (MoPubAds._rewardedVideoAdId);
		// The listener only logs. Each known state string gets its own message, and any other
		// state is ignored.
		Heyzap.HZIncentivizedAd.SetDisplayListener (delegate (string adState, string adTag) {
			if ( adState.Equals("show")) {
				Debug.Log ("*** Unity ***  Heyzap Showed *** " );
			}
			if ( adState.Equals("hide")) {
				Debug.Log ("*** Unity ***  Heyzap Hide *** " );
			}
			if ( adState.Equals("failed")) {
				Debug.Log ("*** Unity ***  Heyzap Fail to Show *** " );
			}
			if ( adState.Equals("available")) {
				Debug.Log ("*** Unity ***  Heyzap Ad Available *** " );
			}
			if ( adState.Equals("fetch_failed")) {
				Debug.Log ("*** Unity ***  Heyzap Ad Fetching Failed *** " );
			}
			if ( adState.Equals("audio_starting")) {
				Debug.Log ("*** Unity ***  Heyzap Audio Starting *** " );
			}
			if ( adState.Equals("audio_finished")) {
				Debug.Log ("*** Unity ***  Heyzap Audio Finished *** " );
			}
			if ( adState.Equals("incentivized_result_complete")) {
				Debug.Log ("*** Unity ***  Heyzap Incentivised Result Complete  *** " );
			}
			if ( adState.Equals("incentivized_result_incomplete")) {
				Debug.Log ("*** Unity ***  Heyzap Incentivised Result In-Complete  *** " );
			}
			
		});
	}

	public void LoadRewardedVideo(){
		Debug.Log ("*** Unity ***  Fetching Heyzap Ads ");
		MoPubAds.requestRewardVideo (MoPubAds._rewardedVideoAdId);
	}
	
	public void ShowRewardedVideo(){
		MoPubAds.showRewardVideo (MoPubAds._rewardedVideoAdId);
		Debug.Log ("*** Unity ***  Showing Heyzap Ads ");
	}
	
	public static event Action onRewardedVideoStartedEvent;
	public static event Action onRewardedVideoAdOpenedEvent;
	public static event Action onRewardedVideoAdLoadedEvent;
	public static event Action onRewardedVideoAdLeftApplicationEvent;
	public static event Action onRewardedVideoAdFailedToLoadEvent;
	public static event Action onRewardedVideoAdClosedEvent;
	public static event Action onRewardedEvent;
	
	public void onRewardedVideoAdLoaded() {
		Debug.Log ("***** UnitySendMessage ****** onRewardedVideoAdLoaded");
		// The flag is set before subscribers are notified, so their handlers already see
		// isRewardedVideoAvailable return true.
		isRewardedAvailable = true;
		if (onRewardedVideoAdLoadedEvent != null) {
			onRewardedVideoAdLoadedEvent();
		}
	}

	public void onRewardedVideoAdOpened() {
		Debug.Log ("***** UnitySendMessage ****** onRewardedVideoAdOpened");
		if (onRewardedVideoAdOpenedEvent != null) {
			onRewardedVideoAdOpenedEvent();
		}
	}
	
	public void onRewardedVideoStarted(){
		Debug.Log ("***** UnitySendMessage ****** onRewardedVideoStarted");
		if (onRewardedVideoStartedEvent != null) {
			onRewardedVideoStartedEvent ();
		}
	}

	public void onRewardedVideoAdClosed(){
		Debug.Log ("***** UnitySendMessage ****** onRewardedVideoAdClosed");
		if (onRewardedVideoAdClosedEvent != null) {
			onRewardedVideoAdClosedEvent ();
		}
	}
	
	public void onRewarded(string reward){
		Debug.Log ("***** UnitySendMessage ****** onRewarded");
		// Clears availability once the reward is granted, so the flag stays false until the next
		// load. The reward string is not passed on to subscribers.
		isRewardedAvailable = false;
		if (onRewardedEvent != null) {
			onRewardedEvent ();
		}
	}

	public void onRewardedVideoAdLeftApplication(){
		Debug.Log ("***** UnitySendMessage ****** onRewardedVideoAdLeftApplication");
		if (onRewardedVideoAdLeftApplicationEvent != null) {
			onRewardedVideoAdLeftApplicationEvent ();
		}
	}

	/// <summary>
	/// The error code is received but dropped; subscribers get a parameterless event.
	/// </summary>
	public void onRewardedVideoAdFailedToLoad(string errorCode){
		Debug.Log ("***** UnitySendMessage ****** onRewardedVideoAdFailedToLoad");
		if (onRewardedVideoAdFailedToLoadEvent != null) {
			onRewardedVideoAdFailedToLoadEvent ();
		}
	}

	public void InitNativeAd(){
		MoPubAds.initNativeAd (350, 150, 0f, 100f, NativeAds.GRAVITY.GRAVITY_TOP);
	}
	
	public void ShowNativeAd(){
		MoPubAds.ShowNativeAd ();
	}
	
	public void HideNativeAd(){
		MoPubAds.HideNativeAd ();
	}

	public void onPopulateAppInstallAdLoaded(){
		Debug.Log ("***** UnitySendMessage ****** onPopulateAppInstallAdLoaded");
		// Both populate callbacks request the native ad content before raising their event, so
		// subscribers run after that request.
		NativeAds.Instance ().LoadAdContent ();
		if (onPopulateAppInstallAdLoadedEvent != null) {
			onPopulateAppInstallAdLoadedEvent();
		}
	}

	public void onPopulateContentAdLoaded(){
		Debug.Log ("***** UnitySendMessage ****** onPopulateContentAdLoaded");
		NativeAds.Instance ().LoadAdContent ();
		if (onPopulateContentAdLoadedEvent != null) {
			onPopulateContentAdLoadedEvent();
		}
	}

	public static event Action NativeonAdLoadedEvent;
	public static event Action NativeonAdFailedToLoadEvent;
	public static event Action NativeonAdOpenedEvent;
	public static event Action NativeonAdLeftApplicationEvent;
	public static event Action NativeonAdClosedEvent;

	public void NativeonAdLoaded(){
		Debug.Log ("***** UnitySendMessage ****** NativeonAdLoaded");
		if (NativeonAdLoadedEvent != null) {
			NativeonAdLoadedEvent();
		}
	}
	
	/// <summary>
	/// As with the rewarded failure, the error code is dropped before the event is raised.
	/// </summary>
	public void NativeonAdFailedToLoad(string errorCode){
		Debug.Log ("***** UnitySendMessage ****** NativeonAdFailedToLoad");
		if (NativeonAdFailedToLoadEvent != null) {
			NativeonAdFailedToLoadEvent();
		}
	}
	
	public void NativeonAdOpened(){
		Debug.Log ("***** UnitySendMessage ****** NativeonAdOpened");
		if (NativeonAdOpenedEvent != null) {
			NativeonAdOpenedEvent();
		}
	}
	
	public void NativeonAdLeftApplication(){
		Debug.Log ("***** UnitySendMessage ****** NativeonAdLeftApplication");
		if (NativeonAdLeftApplicationEvent != null) {
			NativeonAdLeftApplicationEvent();
		}
	}
	
	public void NativeonAdClosed(){
		Debug.Log ("***** UnitySendMessage ****** NativeonAdClosed");
		if (NativeonAdClosedEvent != null) {
			NativeonAdClosedEvent();
		}
	}

	#region GoogleGamePlay
	/// <summary>
	/// These methods give UI or other callers parameterless entry points; each passes the fixed
	/// leaderboard or achievement ID from GooglePlayCenterWrapper.
	/// </summary>
	public void SignIn(){
		GooglePlayCenterWrapper.beginSignIn ();
	}

	public void ShowLeadboard(){
		GooglePlayCenterWrapper.showLeaderboard (GooglePlayCenterWrapper.leaderboard_id);
	}
	
	public void ShowAcheivements(){
		GooglePlayCenterWrapper.showAcievements ();
	}
	
	/// <summary>
	/// Always submits to the single leaderboard_id; no other board can be chosen here.
	/// </summary>
	public void SubmitScore(int score){
		GooglePlayCenterWrapper.SubmitScore (GooglePlayCenterWrapper.leaderboard_id,score);
	}
	
	public void unlockAchievement1(){
		GooglePlayCenterWrapper.unlockAchievement (GooglePlayCenterWrapper.Achievement_1);
	}
	
	public void unlockAchievement2(){
		GooglePlayCenterWrapper.unlockAchievement (GooglePlayCenterWrapper.Achievement_2);
	}
	
	public void unlockAchievement3(){
		GooglePlayCenterWrapper.unlockAchievement (GooglePlayCenterWrapper.Achievement_3);
	}
	
	public void unlockAchievement4(){
		GooglePlayCenterWrapper.unlockAchievement (GooglePlayCenterWrapper.Achievement_4);
	}
	
	public void unlockAchievement5(){
		GooglePlayCenterWrapper.unlockAchievement (GooglePlayCenterWrapper.Achievement_5);
	}

	#endregion


}
