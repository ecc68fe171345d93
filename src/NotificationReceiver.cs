/*
 * Logs the extra string delivered with a notification callback.
 */
using UnityEngine;

public class NotificationReceiver : MonoBehaviour {

	public void onNotificationReveived(string extra){
		Debug.Log (" *** Unity: onNotificationReveived " + extra);
	}
}
