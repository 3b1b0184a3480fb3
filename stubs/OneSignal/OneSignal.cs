// Stand-in for the OneSignal push plug-in: Init keeps the handler; the host hands it a notification.
using System.Collections.Generic;
using UnityEngine;

public static class OneSignal
{
    public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

    private static NotificationReceived handler;

    public static void Init(string appId, string googleProjectNumber, NotificationReceived notificationReceived)
    {
        Debug.Log("[OneSignal] init " + appId);
        handler = notificationReceived;
    }

    /// <summary>For the host: a notification arrives, as one the user opened while the game was not active.</summary>
    public static void receiveNotification(string message, Dictionary<string, object> additionalData, bool isActive)
    {
        Debug.Log("[OneSignal] notification: " + message);
        handler?.Invoke(message, additionalData, isActive);
    }
}
