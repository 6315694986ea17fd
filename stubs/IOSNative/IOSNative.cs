// Stand-in for IOS Native (IOSNative, IOSNotificationController): nothing is scheduled - calls are only logged.
using UnityEngine;

public class IOSNative
{
	public static readonly IOSNative instance = new IOSNative();
	public void Init() { Debug.Log("IOSNative.Init"); }
}

public class IOSNotificationController
{
	public static readonly IOSNotificationController instance = new IOSNotificationController();

	public void ScheduleNotification(int seconds, string message, bool sound)
	{
		Debug.Log("IOSNotificationController.ScheduleNotification in " + seconds + "s: " + message + " sound=" + sound + " (not scheduled)");
	}

	public void CancelNotifications() { Debug.Log("IOSNotificationController.CancelNotifications"); }
}
