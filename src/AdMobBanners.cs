using System;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// AdMob banners by ad unit name ("Common Bottom"). Each banner is made and loaded on its first
/// Show; at most one is on screen.
/// </summary>
public class AdMobBanners : MonoBehaviour {
	[Serializable]
	public class Unit {
		public string name;
		public string adUnitId;
		public AdPosition position = AdPosition.Bottom;
	}

	public Unit[] units;

	Dictionary<string, BannerView> _banners = new Dictionary<string, BannerView>();
	BannerView _current;

	public void Show(string name) {
		var banner = GetBanner(name);
		if (banner == null) {
			return;
		}
		if (_current != null && _current != banner) {
			_current.Hide();
		}
		banner.Show();
		_current = banner;
	}

	public void Hide() {
		if (_current == null) {
			return;
		}
		_current.Hide();
		_current = null;
	}

	BannerView GetBanner(string name) {
		if (_banners.ContainsKey(name)) {
			return _banners[name];
		}
		var unit = Array.Find(units, u => u.name == name);
		if (unit == null) {
			Debug.LogError("AdMob banner unit not found: " + name);
			return null;
		}
		var banner = new BannerView(unit.adUnitId, AdSize.SmartBanner, unit.position);
		banner.LoadAd(new AdRequest.Builder().Build());
		_banners.Add(name, banner);
		return banner;
	}

	void OnDestroy() {
		foreach (var banner in _banners.Values) {
			banner.Destroy();
		}
	}
}
