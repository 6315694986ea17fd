/*
 * Holds the AdColony app and zone IDs, configures AdColony in Start, and uses the availability
 * event to track whether the configured zone can play a video. AdColonyRequest polls isReady and
 * then calls Show. The availability handler is attached in Awake and removed in OnDestroy.
 */
using UnityEngine;
using System;

public class AdColonyNetwork : MonoBehaviour
{
    [Serializable]
	public class Settings
	{
        public string adAppId;
        public string zoneId;
    }

	public Settings iosSettings = new Settings()
	{
        adAppId = "YOUR_IOS_ADCOLONY_APP_ID",
        zoneId = "YOUR_IOS_ADCOLONY_ZONE_ID",
	};

	public Settings androidSettings = new Settings()
	{
        adAppId = "YOUR_ANDROID_ADCOLONY_APP_ID",
        zoneId = "YOUR_ANDROID_ADCOLONY_ZONE_ID",
	};

	public Settings currentSettings
	{
		get
		{
			// Returns the Android settings whatever platform is running, so iosSettings is not
			// read here.
			return this.androidSettings;
		}
	}

	[Header("Common")]
	public string appVersion = "1.0";

    public bool isReady { get; private set; }

    public bool Show()
    {
        if (!AdColony.IsVideoAvailable(this.currentSettings.zoneId))
        {
            return false;
        }

        return AdColony.ShowVideoAd(this.currentSettings.zoneId);
    }

    void Awake()
    {
        AdColony.OnAdAvailabilityChange += this.OnAdAvailabilityChange;
    }

    void OnDestroy()
    {
        AdColony.OnAdAvailabilityChange -= this.OnAdAvailabilityChange;
    }

    void Start()
    {
        if (this.currentSettings == null)
        {
            throw new System.Exception("Not Exists:" + Application.platform);
        }

        AdColony.Configure (this.appVersion, this.currentSettings.adAppId, this.currentSettings.zoneId);
    }

    void OnAdAvailabilityChange(bool availability, string zoneId)
    {
        // Each notification overwrites the flag: a true for another zone, or a false for this
        // zone, both leave isReady false.
        this.isReady = (availability && zoneId == this.currentSettings.zoneId);
    }
}
