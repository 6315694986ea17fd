using System;

namespace GoogleMobileAds.Api
{
    // Represents the event arguments sent when ad receiving fails.
    public class AdFailedToLoadEventArgs : EventArgs
    {
        // Gets a string describing why the ad failed to load.
        public string Message { get; set; }
    }
}
