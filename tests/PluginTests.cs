using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The scripts keep static state and the stand-in writes to standard output: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a new instance for every test and calls Dispose after it, so the constructor and
/// Dispose bracket each test.
/// </summary>
public class PluginTests : IDisposable {

	const string Notifications = "[Java] com.android.unity.scheduler.UnityNotificationWrapper.";
	const string Ads = "[Java] com.plugin.firebase.LanletraPlugin.";
	const string Billing = "[Java] com.google.inapp.AndroidInAppBilling.";
	const string PlayGames = "[Java] com.sdk.unity.google.gamecenter.GoogleGameCenter.";

	readonly StringWriter output = new StringWriter();
	/// <summary>
	/// Field initializers run before the constructor body, so this still holds the real console
	/// when SetOut replaces it.
	/// </summary>
	readonly TextWriter standardOutput = Console.Out;

	// Each test starts as the app does: a new scene on the phone, the notification wrapper not yet set up,
	// no Play Games callback name yet.
	public PluginTests(){
		// Must come before Scene.Load, or the start-up lines that the first tests check would go
		// to the real console.
		Console.SetOut(output);
		Application.platform = RuntimePlatform.Android;
		GooglePlayCenterWrapper.callbackName = string.Empty;
		// The field is private and static, so reflection clears it. If it were renamed, GetField
		// would return null and every test would fail here.
		typeof(NotificationManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		// The key comes first, then sku:Type pairs as Scene.Load parses them. free_level, typed
		// None, lets the store test check that it is never added.
		Scene.Load(new[] { "MY_KEY", "coins_100:Consumable", "no_ads:NonConsumable", "free_level:None" });
	}

	public void Dispose(){
		Console.SetOut(standardOutput);
		// Platform is static, so without this the editor theory's value would outlive its test.
		Application.platform = RuntimePlatform.Android;
	}

	// What the given lines print, the start-up left out.
	string Run(params string[] lines){
		// The buffer length before the lines run. For example, if start-up wrote 900 characters,
		// everything from character 900 on is what these lines printed.
		int start = output.GetStringBuilder().Length;
		foreach (string line in lines) {
			// An unknown object is only logged. An exception from the invoked method passes
			// through unwrapped and fails the test, since only Main catches.
			Scene.Send(line);
		}
		return output.ToString().Substring(start);
	}

	[Fact]
	public void AdAndNotificationPluginsStart(){
		// Run has not been called yet, so the buffer holds exactly the start-up output.
		string started = output.ToString();
		Assert.Contains(Notifications + "SetUnityCallbackListenerName(\"NotificationReceiver\")", started);
		Assert.Contains(Notifications + "SetActivityContext(com.unity3d.player.UnityPlayer)", started);
		Assert.Contains(Ads + "SetUnityCallbackListener(\"GooglePlugin\")", started);
		Assert.Contains(Ads + "setMainContext(com.unity3d.player.UnityPlayer)", started);
		Assert.Contains(Ads + "setIsUnityBuild(true)", started);
		Assert.Contains(Ads + "showLogs(true)", started);
	}

	[Fact]
	public void StoreStartsWithEachTypedProductInLowerCase(){
		string started = output.ToString();
		Assert.Contains(Billing + "SetUnityCallbackListener(\"IAPPlugin\")", started);
		Assert.Contains(Billing + "initInApp(\"MY_KEY\")", started);
		Assert.Contains(Billing + "isDebugEnabled(false)", started);
		Assert.Contains(Billing + "AddProduct(\"coins_100\", \"consumable\")", started);
		Assert.Contains(Billing + "AddProduct(\"no_ads\", \"nonconsumable\")", started);
		// Any mention of free_level would appear, so this also shows no AddProduct line for type
		// None.
		Assert.DoesNotContain("free_level", started);
		Assert.Contains(Billing + "getPurchases()", started);
	}

	[Fact]
	public void StoreActions(){
		string printed = Run("GooglePlugin QueryInventory", "GooglePlugin BuyProduct coins_100", "GooglePlugin RestorePurchases", "GooglePlugin isDebugEnabled true");
		// Comparing whole arrays checks the order and that nothing else was printed.
		Assert.Equal(new[] {
			Billing + "QueryInventory()",
			Billing + "LaunchPurchase(\"coins_100\")",
			Billing + "getPurchases()",
			Billing + "isDebugEnabled(true)"
		}, printed.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
	}

	[Theory]
	[InlineData(RuntimePlatform.OSXEditor)]
	[InlineData(RuntimePlatform.WindowsEditor)]
	public void StoreDoesNothingInTheEditor(RuntimePlatform editor){
		Application.platform = editor;
		// Assert.Empty on a string passes only when not a single character, not even a Debug.Log
		// line, was printed.
		Assert.Empty(Run("GooglePlugin QueryInventory", "GooglePlugin BuyProduct coins_100", "GooglePlugin RestorePurchases", "GooglePlugin isDebugEnabled true", "IAPPlugin AddProduct"));
	}

	[Fact]
	public void PurchaseReported(){
		string heard = null;
		Action<string> listener = skuId => heard = skuId;
		IAPPlugin.onPurchaseSuccessfullEvent += listener;
		string printed = Run("IAPPlugin PurchaseSuccessfullEvent coins_100");
		// Removed before the asserts, so a failing assert cannot leave it on the static event for
		// later tests.
		IAPPlugin.onPurchaseSuccessfullEvent -= listener;
		Assert.Equal("coins_100", heard);
		Assert.Contains("*** Unity *** IAP  *** PurchaseSuccessfullEvent coins_100", printed);
	}

	[Fact]
	public void NotificationRegisteredDailyAtTheCurrentTime(){
		// Reading the clock before and after means a second ticking over during the call still
		// matches one of them.
		DateTime before = DateTime.Now;
		string printed = Run("GooglePlugin RegisterNotification");
		DateTime after = DateTime.Now;
		// 86400000 is one day in milliseconds: 24 × 60 × 60 × 1000.
		string Registered(DateTime time) => Notifications + $"registerNotification({time.Hour}, {time.Minute}, {time.Second}, 86400000, 2, true, \"Game Test Notification... !\")";
		Assert.Contains(Notifications + "setCaptian(\"Flying Monster Cars\")", printed);
		Assert.True(printed.Contains(Registered(before)) || printed.Contains(Registered(after)), printed);
	}

	[Fact]
	public void NotificationOverloadsHandOnTheirArgumentsInOrder(){
		NotificationManager.NotificationTime time = new NotificationManager.NotificationTime(7, 8, 9);
		// INTERVAL_HOUR arrives as 3600000 ms and INTERVAL_HALF_DAY as 43200000 ms, twelve times
		// as much.
		NotificationManager.Instance().RegisterNotification(time, NotificationManager.INTERVAL_HOUR, false, "once");
		NotificationManager.Instance().RegisterNotification(time, NotificationManager.INTERVAL_HALF_DAY, 3, true, "thrice");
		Assert.Contains(Notifications + "registerNotification(7, 8, 9, 3600000, false, \"once\")", output.ToString());
		Assert.Contains(Notifications + "registerNotification(7, 8, 9, 43200000, 3, true, \"thrice\")", output.ToString());
	}

	[Fact]
	public void NotificationReceived(){
		Assert.Contains(" *** Unity: onNotificationReveived daily_reward", Run("NotificationReceiver onNotificationReveived daily_reward"));
	}

	[Fact]
	public void Banner(){
		// These ids are static and the constructor does not reset them, so each ad test sets its
		// own.
		MoPubAds._bannerAdUnitId = "banner_unit";
		string printed = Run("GooglePlugin CreatBanner", "GooglePlugin ShowBanner", "GooglePlugin HideBanner");
		Assert.Contains(Ads + "initBanner(\"banner_unit\", 0)", printed);
		Assert.Contains(Ads + "showBanner()", printed);
		Assert.Contains(Ads + "hideBanner()", printed);
	}

	[Fact]
	public void Interstitial(){
		MoPubAds._interstitialOnStartId = "interstitial_unit";
		string printed = Run("GooglePlugin LoadInterstitital", "GooglePlugin ShowInterstitital");
		Assert.Contains(Ads + "loadAd(\"interstitial_unit\")", printed);
		Assert.Contains(Ads + "showAd(\"interstitial_unit\")", printed);
	}

	[Fact]
	public void AnalyticsEvent(){
		Assert.Contains("[Analytics] event <Event_Name> / <Event_Category> / <Event Label> / 1", Run("GooglePlugin LogEvent"));
	}

	[Fact]
	public void RewardedVideo(){
		MoPubAds._rewardedVideoAdId = "rewarded_unit";
		string printed = Run("GooglePlugin InitRewardedVideoAd", "GooglePlugin LoadRewardedVideo", "GooglePlugin ShowRewardedVideo");
		Assert.Contains(Ads + "initializeRewardVideo(\"rewarded_unit\")", printed);
		Assert.Contains(Ads + "requestRewardVideo(\"rewarded_unit\")", printed);
		Assert.Contains(Ads + "showRewardVideo(\"rewarded_unit\")", printed);
	}

	[Fact]
	public void RewardedVideoIsAvailableFromLoadedUntilRewarded(){
		// Find returns the newest object of a name, so the lines below reach this component and
		// not the one Scene.Load made.
		GooglePlugin plugin = new GameObject("GooglePlugin").AddComponent<GooglePlugin>();
		Run("GooglePlugin onRewardedVideoAdLoaded");
		Assert.True(plugin.isRewardedVideoAvailable());
		// SendMessage converts "10" to the handler's parameter type before invoking it.
		Run("GooglePlugin onRewarded 10");
		Assert.False(plugin.isRewardedVideoAvailable());
	}

	[Fact]
	public void NativeAd(){
		string printed = Run("GooglePlugin InitNativeAd", "GooglePlugin ShowNativeAd", "GooglePlugin HideNativeAd");
		// The last value is GRAVITY_TOP. The others come from GooglePlugin's InitNativeAd.
		Assert.Contains(Ads + "initNativeAd(350, 150, 0, 100, 48)", printed);
		Assert.Contains(Ads + "ShowNativeAd()", printed);
		Assert.Contains(Ads + "HideNativeAd()", printed);
	}

	[Theory]
	[InlineData("GooglePlugin onPopulateAppInstallAdLoaded")]
	[InlineData("GooglePlugin onPopulateContentAdLoaded")]
	public void PopulatedNativeAdLoadsItsContent(string reply){
		Assert.Contains(Ads + "LoadAdContent()", Run(reply));
	}

	[Fact]
	public void PlayGamesStartsAndSignsIn(){
		// Checked against the whole buffer, because the handler name is set at start-up.
		Assert.Contains(PlayGames + "SetCallbackHandlerName(\"GooglePlayCenterWrapper\")", output.ToString());
		string printed = Run("GooglePlugin SignIn");
		Assert.Contains(PlayGames + "isSignedIn()", printed);
		Assert.Contains(PlayGames + "beginSignIn()", printed);
	}

	[Fact]
	public void LeaderboardAndAchievements(){
		string printed = Run("GooglePlugin ShowLeadboard", "GooglePlugin ShowAcheivements", "GooglePlugin SubmitScore 1200",
			"GooglePlugin unlockAchievement1", "GooglePlugin unlockAchievement2", "GooglePlugin unlockAchievement3", "GooglePlugin unlockAchievement4", "GooglePlugin unlockAchievement5");
		Assert.Contains(PlayGames + "ShowScore(\"YOUR_LEADERBOARD_ID\")", printed);
		Assert.Contains(PlayGames + "ShowAchievements()", printed);
		Assert.Contains(PlayGames + "SubmitScore(\"YOUR_LEADERBOARD_ID\", 1200)", printed);
		for (int i = 1; i <= 5; i++) {
			Assert.Contains(PlayGames + "UnlockAchievement(\"YOUR_ACHIEVEMENT_ID_" + i + "\")", printed);
		}
	}

	// Each reply raises its own event and no other, whoever listens to the rest.
	[Theory]
	[InlineData("GooglePlugin onRewardedVideoAdLoaded", "onRewardedVideoAdLoadedEvent")]
	[InlineData("GooglePlugin onRewardedVideoAdOpened", "onRewardedVideoAdOpenedEvent")]
	[InlineData("GooglePlugin onRewardedVideoStarted", "onRewardedVideoStartedEvent")]
	[InlineData("GooglePlugin onRewardedVideoAdClosed", "onRewardedVideoAdClosedEvent")]
	[InlineData("GooglePlugin onRewarded 10", "onRewardedEvent")]
	[InlineData("GooglePlugin onRewardedVideoAdLeftApplication", "onRewardedVideoAdLeftApplicationEvent")]
	[InlineData("GooglePlugin onRewardedVideoAdFailedToLoad 3", "onRewardedVideoAdFailedToLoadEvent")]
	[InlineData("GooglePlugin onPopulateAppInstallAdLoaded", "onPopulateAppInstallAdLoadedEvent")]
	[InlineData("GooglePlugin onPopulateContentAdLoaded", "onPopulateContentAdLoadedEvent")]
	[InlineData("GooglePlugin NativeonAdLoaded", "NativeonAdLoadedEvent")]
	[InlineData("GooglePlugin NativeonAdFailedToLoad 3", "NativeonAdFailedToLoadEvent")]
	[InlineData("GooglePlugin NativeonAdOpened", "NativeonAdOpenedEvent")]
	[InlineData("GooglePlugin NativeonAdLeftApplication", "NativeonAdLeftApplicationEvent")]
	[InlineData("GooglePlugin NativeonAdClosed", "NativeonAdClosedEvent")]
	[InlineData("GooglePlayCenterWrapper onSignInSucceededEventListener", "onSignInSucceededEvent")]
	[InlineData("GooglePlayCenterWrapper onSignInFailedEventListener", "onSignInFailedEvent")]
	[InlineData("GooglePlayCenterWrapper hasSignInErrorEventListener", "hasSignInErrorEvent")]
	public void EachReplyRaisesItsOwnEvent(string reply, string eventName){
		List<string> heard = new List<string>();
		List<(EventInfo, Action)> listeners = new List<(EventInfo, Action)>();
		// The object name in the reply is also its script's class name. Every public event of that
		// class gets a listener, and each listener adds an Action with a null target, so the
		// events must be static.
		foreach (EventInfo replyEvent in typeof(GooglePlugin).Assembly.GetType(reply.Split(' ')[0]).GetEvents()) {
			// foreach gives each pass its own replyEvent, so each listener records its own event's
			// name.
			Action listener = () => heard.Add(replyEvent.Name);
			replyEvent.AddEventHandler(null, listener);
			listeners.Add((replyEvent, listener));
		}
		Run(reply);
		// Removing every listener keeps them from piling up on the static events across the
		// theory's cases.
		foreach ((EventInfo replyEvent, Action listener) in listeners) {
			replyEvent.RemoveEventHandler(null, listener);
		}
		// Exactly one name means this reply raised its own event once and no other event.
		Assert.Equal(new[] { eventName }, heard);
	}
}
