// Stand-in for Tapjoy (Unity plugin, namespace Tapjoy): no content - an event's Send answers "sent, no content available" on a later frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Tapjoy
{
	public interface ITapjoyEvent
	{
		void SendEventSucceeded(TapjoyEvent tapjoyEvent, bool contentIsAvailable);
		void SendEventFailed(TapjoyEvent tapjoyEvent, string error);
		void ContentIsReady(TapjoyEvent tapjoyEvent, int status);
		void ContentDidAppear(TapjoyEvent tapjoyEvent);
		void ContentDidDisappear(TapjoyEvent tapjoyEvent);
		void DidRequestAction(TapjoyEvent tapjoyEvent, TapjoyEventRequest tapjoyEventRequest);
	}

	public class TapjoyEventRequest
	{
		public string identifier;
		public int quantity;
	}

	public static class TapjoyPlugin
	{
		/// <summary>
		/// Neither event is ever raised by this stub, and of the ITapjoyEvent callbacks only
		/// SendEventSucceeded is ever called.
		/// </summary>
		public static event Action videoAdStarted;
		public static event Action videoAdCompleted;

		/// <summary>
		/// Only logs: nothing connects, and secretKey is ignored.
		/// </summary>
		public static void RequestTapjoyConnect(string appId, string secretKey, Dictionary<string, object> flags)
		{
			Debug.Log("TapjoyPlugin.RequestTapjoyConnect " + appId + " " + string.Join(",", flags.Select(f => f.Key + "=" + f.Value)));
		}

		public static void AppPause() { Debug.Log("TapjoyPlugin.AppPause"); }
		public static void AppResume() { Debug.Log("TapjoyPlugin.AppResume"); }
	}

	public class TapjoyEvent
	{
		readonly string _name;
		readonly ITapjoyEvent _callback;

		public TapjoyEvent(string name, string value, ITapjoyEvent callback)
		{
			_name = name;
			_callback = callback;
			Debug.Log("TapjoyEvent " + name + " " + value);
		}

		public void EnablePreload(bool enable) { Debug.Log("TapjoyEvent.EnablePreload " + _name + " " + enable); }

		public void Send()
		{
			Debug.Log("TapjoyEvent.Send " + _name);
			NativeCallbacks.Later(() => _callback.SendEventSucceeded(this, false));
		}

		public bool IsContentReady() { return false; }
		public void Show() { Debug.Log("TapjoyEvent.Show " + _name + ": no content"); }
	}
}
