// Stand-in for Google Analytics for apps (GoogleAnalyticsForApps): nothing is sent - each hit is only logged.
using UnityEngine;

public class GoogleAnalyticsForApps
{
	readonly string _profileId;

	public GoogleAnalyticsForApps(string profileId, string appName, string version, MonoBehaviour mono)
	{
		_profileId = profileId;
		Debug.Log("GoogleAnalyticsForApps " + profileId + " " + appName + " " + version);
	}

	public void TrackSession(bool start) { Debug.Log("GoogleAnalyticsForApps " + _profileId + " session " + (start ? "start" : "end") + " (not sent)"); }
	public void TrackAppview(string name) { Debug.Log("GoogleAnalyticsForApps " + _profileId + " appview " + name + " (not sent)"); }

	public void TrackEvent(string category, string label, string action, int value)
	{
		Debug.Log("GoogleAnalyticsForApps " + _profileId + " event " + category + "/" + action + "/" + label + "/" + value + " (not sent)");
	}
}
