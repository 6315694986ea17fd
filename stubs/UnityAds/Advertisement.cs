// Stand-in for Unity Ads (UnityEngine.Advertisements): supported, but no ad is ever ready; a show answers Failed on a later frame.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isSupported { get { return true; } }
		public static bool allowPrecache;

		public static void Initialize(string appId, bool testMode) { Debug.Log("Advertisement.Initialize " + appId + " test=" + testMode); }

		public static bool isReady(string zoneId = null) { return false; }

		public static void Show(string zoneId = null, ShowOptions options = null)
		{
			Debug.Log("Advertisement.Show " + zoneId + ": no ad ready");
			if (options != null && options.resultCallback != null) {
				NativeCallbacks.Later(() => options.resultCallback(ShowResult.Failed));
			}
		}
	}
}
