using UnityEngine;

public class LocalPushNotification : MonoBehaviour
{	
	public class LogOnlyNotification : INotification
	{
		public LogOnlyNotification() {}
		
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
			var native = IOSNative.instance;
			native.Init();
		}
		
		public void Schedule(int delaySeconds, string message, bool sound)
		{
			var controller = IOSNotificationController.instance;
			controller.ScheduleNotification(delaySeconds, message, sound);
		}
		
		public void CancelAll()
		{
			var controller = IOSNotificationController.instance;
			controller.CancelNotifications();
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
