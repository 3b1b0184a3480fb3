/*
 * Initializes OneSignal push notifications when the component starts and registers
 * HandleNotification as the handler. Each handled notification is logged and tracked as an
 * analytics event through InfinarioHelper's shared instance, whatever its isActive value.
 */
using UnityEngine;
using System.Collections.Generic;

public class OneSignalHelper : MonoBehaviour {

	// Use this for initialization
	void Start () {
		OneSignal.Init("YOUR_ONESIGNAL_APP_ID", "YOUR_GOOGLE_PROJECT_NUMBER", HandleNotification);
	
	}
	
	private static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive)
	{
		Debug.Log("==================xxxx===message : "+message+"=== additionalData : "+additionalData+"===isActive : "+isActive);
		
		InfinarioHelper.Instance.trackEvent ("Game launched by clicking on push notification");
	}

}
