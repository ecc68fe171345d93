// Stand-in for Google's analytics plugin for Unity: it writes each event as one line to standard output.
using UnityEngine;

public class GoogleAnalyticsV4 {

	static GoogleAnalyticsV4 instance;

	public static GoogleAnalyticsV4 getInstance(){
		if (instance == null) {
			instance = new GoogleAnalyticsV4();
		}
		return instance;
	}

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value){
		Debug.Log("[Analytics] event " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
	}
}
