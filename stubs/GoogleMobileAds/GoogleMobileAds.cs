// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): no ad to show - every load answers "no fill", so nothing is ever loaded or shown.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize("SmartBanner");
		readonly string _name;
		AdSize(string name) { _name = name; }
		public override string ToString() { return _name; }
	}

	public enum AdPosition { Top, Bottom }

	public class BannerView
	{
		readonly string _adUnitId;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			_adUnitId = adUnitId;
			Debug.Log("GoogleMobileAds BannerView " + adUnitId + " " + adSize + " " + position);
		}

		public void LoadAd(AdRequest request) { Debug.Log("GoogleMobileAds BannerView.LoadAd " + _adUnitId + ": no fill"); }
		public void Show() { Debug.Log("GoogleMobileAds BannerView.Show " + _adUnitId + ": nothing loaded"); }
		public void Hide() { Debug.Log("GoogleMobileAds BannerView.Hide " + _adUnitId); }
		public void Destroy() { Debug.Log("GoogleMobileAds BannerView.Destroy " + _adUnitId); }
	}

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> AdClosed;	// never raised: no ad is ever shown
		readonly string _adUnitId;

		public InterstitialAd(string adUnitId)
		{
			_adUnitId = adUnitId;
			Debug.Log("GoogleMobileAds InterstitialAd " + adUnitId);
		}

		/// <summary>
		/// No load event is raised here, whereas the real InterstitialAd reports a failed load
		/// through its AdFailedToLoad event.
		/// </summary>
		public void LoadAd(AdRequest request) { Debug.Log("GoogleMobileAds InterstitialAd.LoadAd " + _adUnitId + ": no fill"); }
		public bool IsLoaded() { Debug.Log("GoogleMobileAds InterstitialAd.IsLoaded " + _adUnitId + ": no"); return false; }
		public void Show() { Debug.Log("GoogleMobileAds InterstitialAd.Show " + _adUnitId + ": not loaded, nothing shown"); }
		public void Destroy() { Debug.Log("GoogleMobileAds InterstitialAd.Destroy " + _adUnitId); }
	}
}
