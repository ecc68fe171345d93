/*
 * Lazily creates one shared manager that, on Android, connects to a Java notification scheduler,
 * points its callbacks at the name NotificationReceiver and hands it the current activity. Callers
 * set a caption and register notifications by time of day, interval and repeat flag, and these
 * calls are forwarded to that Java object.
 */
using UnityEngine;
using System;

public class NotificationManager {

	/// <summary>
	/// The named intervals match milliseconds; for example, an hour is 60 * 60 * 1000 = 3600000.
	/// </summary>
	public static long 				INTERVAL_AFTER_SECONDS		= 800000;
	public static long              INTERVAL_FIFTEEN_MINUTES	= 900000;
	public static long              INTERVAL_HALF_HOUR			= 1800000;
	public static long              INTERVAL_HOUR				= 3600000;
	public static long              INTERVAL_HALF_DAY 	  		= 43200000;
	public static long              INTERVAL_EVERY_DAY			= 86400000;	
	
	public class NotificationTime {
		
		public int Hour, Minute, Second;
		
		public NotificationTime(int h, int m, int s) {
			this.Hour = h;
			this.Minute = m;
			this.Second = s;
		}
		
		/// <summary>
		/// Keeps only the time of day; the date part of the DateTime is discarded.
		/// </summary>
		public NotificationTime(DateTime dateTime) {
			this.Hour = dateTime.Hour;
			this.Minute = dateTime.Minute;
			this.Second = dateTime.Second;
		}
	}

	static NotificationManager _instance;
	AndroidJavaClass pluginClass;
	AndroidJavaObject pluginObject;   
	AndroidJavaObject currentActivity;
	
	public NotificationManager(){
		
	}

	public static NotificationManager Instance(){
		if(_instance == null){
			_instance = new NotificationManager();
			_instance.initPlugin();
		}
		return _instance;
	}

	void initPlugin(){
		if (Application.platform == RuntimePlatform.Android) {
			pluginClass = new AndroidJavaClass("com.android.unity.scheduler.UnityNotificationWrapper");
			pluginObject = pluginClass.CallStatic<AndroidJavaObject>("instance");
			// This fixed name is the callback target given to the Java side and matches the
			// NotificationReceiver class.
			pluginObject.Call("SetUnityCallbackListenerName","NotificationReceiver");
			
			AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			currentActivity = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
			pluginObject.Call("SetActivityContext", currentActivity);
		}
	}

	public static bool HasInstance(){
		return _instance != null;
	}

	public void SetCaptian(string name){
		// Goes through Instance() rather than this, so any manager object uses the shared
		// singleton's Java object.
		Instance().pluginObject.Call("setCaptian", name);
	}
	
	public void RegisterNotification(NotificationTime notifyTime, long interval,bool isRepeating, string msg) {
		Instance().pluginObject.Call("registerNotification", 
		                             notifyTime.Hour, notifyTime.Minute, notifyTime.Second, 
		                             interval,isRepeating, msg);        
	}

	/// <summary>
	/// Differs from the overload above only by the extra int passed between the interval and the
	/// repeat flag.
	/// </summary>
	public void RegisterNotification(NotificationTime notifyTime, long interval,int intervalValue,bool isRepeating, string msg) {
		Instance().pluginObject.Call("registerNotification", 
		                             notifyTime.Hour, notifyTime.Minute, notifyTime.Second, 
		                             interval,intervalValue,isRepeating, msg);        
	}
	
	
}
