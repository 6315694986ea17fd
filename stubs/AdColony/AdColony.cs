// Stand-in for AdColony (Unity plugin): no video to show - no zone ever becomes available and showing fails.
using System;
using UnityEngine;

public static class AdColony
{
	public static event Action<bool, string> OnAdAvailabilityChange;
	public static event Action OnVideoStarted;
	public static event Action<bool> OnVideoFinished;
	public static event Action<bool, string, int> OnV4VCResult;

	public static void Configure(string appVersion, string appId, params string[] zoneIds)
	{
		Debug.Log("AdColony.Configure " + appVersion + " " + appId + " zones " + string.Join(",", zoneIds));
	}

	public static bool IsVideoAvailable(string zoneId)
	{
		Debug.Log("AdColony.IsVideoAvailable " + zoneId + ": no");
		return false;
	}

	public static bool ShowVideoAd(string zoneId)
	{
		Debug.Log("AdColony.ShowVideoAd " + zoneId + ": no video");
		return false;
	}
}
