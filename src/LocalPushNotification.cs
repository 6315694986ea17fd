/*
 * Sends requests to schedule or cancel local notifications to an INotification backend picked in
 * Awake. The log-only backend writes to the console in debug builds and does nothing otherwise.
 * The iOS backend starts the native plugin when it is constructed and forwards calls to its
 * notification controller. Awake picks the log-only backend.
 */
using UnityEngine;

public class LocalPushNotification : MonoBehaviour
{	
	public class LogOnlyNotification : INotification
	{
		public void Schedule(int delaySeconds, string message, bool sound)
		{
			if (Debug.isDebugBuild)
			{
				Debug.Log("LogOnlyNotification Schedule: delaySeconds="+delaySeconds+" message="+message);
			}
		}
		
		public void CancelAll()
		{
			if (Debug.isDebugBuild)
			{
				Debug.Log("LogOnlyNotification Cancel all notifications");
			}
		}
	}
	
	public class IOSNotification : INotification
	{
		public IOSNotification()
		{
			IOSNative.instance.Init();
		}
		
		public void Schedule(int delaySeconds, string message, bool sound)
		{
			IOSNotificationController.instance.ScheduleNotification(delaySeconds, message, sound);
		}
		
		public void CancelAll()
		{
			IOSNotificationController.instance.CancelNotifications();
		}
	}
	
	public interface INotification
	{
		void Schedule(int delaySeconds, string message, bool sound);
		
		void CancelAll();
	}
	
	private INotification _notification;
	
	private void Awake()
	{
		// Schedule or CancelAll called before Awake would find _notification still null.
		_notification = new LogOnlyNotification();
	}
	
	public void Schedule(int delaySeconds, string message, bool sound)
	{
		_notification.Schedule(delaySeconds, message, sound);
	}
	
	public void CancelAll()
	{
		_notification.CancelAll();
	}
}
