/*
 * Bridges Unity to a Java Google Play games object on Android. Start records this GameObject's
 * name, Instance() fetches the Java singleton and registers that name as its callback target, and
 * the static methods forward sign-in, leaderboard, achievement and score calls to it. The Java
 * side reports sign-in results by calling the public listener methods on this object, which
 * re-raise them as static C# events. The Java object lives in a static field, so the static
 * methods depend on Instance() having run first on Android.
 */
using UnityEngine;
using System.Collections;
using System;

public class GooglePlayCenterWrapper : MonoBehaviour {

	public static string app_id = "YOUR_APP_ID";
	public static string leaderboard_id = "YOUR_LEADERBOARD_ID";
	public static string Achievement_1 = "YOUR_ACHIEVEMENT_ID_1";
	public static string Achievement_2 = "YOUR_ACHIEVEMENT_ID_2";
	public static string Achievement_3 = "YOUR_ACHIEVEMENT_ID_3";
	public static string Achievement_4 = "YOUR_ACHIEVEMENT_ID_4";
	public static string Achievement_5 = "YOUR_ACHIEVEMENT_ID_5";

	public static ArrayList achievementList;
	public static AndroidJavaObject googlePlayObject;
	public static AndroidJavaClass googlePlayClass;

	/// <summary>
	/// Set in Start before Instance() runs, because Instance() passes it to SetCallbackHandler;
	/// swapping those two lines would register an empty name.
	/// </summary>
	public static string callbackName = string.Empty;

	public static event Action onSignInSucceededEvent;
	public static event Action onSignInFailedEvent;
	public static event Action hasSignInErrorEvent;

	void Start(){
		callbackName = transform.name;
		GooglePlayCenterWrapper.Instance ();
		// Rebuilt on each Start, holding the five achievement IDs in order 1 to 5.
		achievementList = new ArrayList();
		achievementList.Add(Achievement_1);
		achievementList.Add(Achievement_2);
		achievementList.Add(Achievement_3);
		achievementList.Add(Achievement_4);
		achievementList.Add(Achievement_5);
	}

	public static void Instance(){
		if (Application.platform == RuntimePlatform.Android) {
			googlePlayClass = new AndroidJavaClass("com.sdk.unity.google.gamecenter.GoogleGameCenter");
			googlePlayObject = googlePlayClass.CallStatic<AndroidJavaObject>("instance");
			SetCallbackHandler(callbackName);					
		}
		Debug.Log ("*** Unity : GooglePlayCenter Initializing () " );
	}

	public static void SetCallbackHandler(string handlerName){
		googlePlayObject.Call ("SetCallbackHandlerName", handlerName);
	}

	/// <summary>
	/// Public and parameterless, like the other listeners, so the Java side can reach it by name on
	/// the handler object. The null check skips raising the event when nobody has subscribed.
	/// </summary>
	public void onSignInSucceededEventListener(){
		Debug.Log (" *** Unity :  Google Sign-In Successfull");
		if (onSignInSucceededEvent != null) {
			onSignInSucceededEvent();
		}
	}

	public void onSignInFailedEventListener(){
		Debug.Log (" *** Unity :  Google Sign-In Failed");
		if (onSignInFailedEvent != null) {
			onSignInFailedEvent();
		}
	}
	
	public void hasSignInErrorEventListener(){
		Debug.Log (" *** Unity :  Has Sign In Failed Event Listener");
		if (hasSignInErrorEvent != null) {
			hasSignInErrorEvent();
		}
	}

	public static bool isSignedIn(){
		return googlePlayObject.Call<bool>("isSignedIn");
	}

	public static void beginSignIn() {		
		// The platform test comes first and && short-circuits, so isSignedIn, which uses the Java
		// object, only runs on Android.
		if (Application.platform == RuntimePlatform.Android && !isSignedIn ()) {	
			googlePlayObject.Call("beginSignIn");	
			Debug.Log("####### Begin Sign-In");
		}
	}
	
	public static void showAcievements() {        
		if (Application.platform == RuntimePlatform.Android) {
			googlePlayObject.Call("ShowAchievements");
		}
	}
	
	public static void showLeaderboard(string leaderboardId) {        
		if (Application.platform == RuntimePlatform.Android) {
			googlePlayObject.Call("ShowScore", leaderboardId);
		}
	}

	
	public static void unlockAchievement( string achievementId ) {		
		if (Application.platform == RuntimePlatform.Android) {			
			googlePlayObject.Call("UnlockAchievement", achievementId);
			Debug.Log ("*** UNITY *** Unlocking Achievement");
		}
	}
	
	public static void SubmitScore(string leaderBoardId, int score) {		
		if (Application.platform == RuntimePlatform.Android) {			
			googlePlayObject.Call("SubmitScore", leaderBoardId, score);
		}
	}

}
