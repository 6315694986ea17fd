using System;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// AdMob interstitials by ad unit name ("Common Interstitial"). Each unit is loaded in Start and
/// loaded again after it has been shown and closed, or when Show finds it not ready.
/// </summary>
public class AdMobInterstitials : MonoBehaviour {
	[Serializable]
	public class Unit {
		public string name;
		public string adUnitId;
	}

	public Unit[] units;

	Dictionary<string, InterstitialAd> _interstitials = new Dictionary<string, InterstitialAd>();

	void Start() {
		foreach (var unit in units) {
			Load(unit);
		}
	}

	/// <summary>
	/// Shows nothing when no ad has been loaded yet.
	/// </summary>
	public void Show(string name) {
		var unit = Array.Find(units, u => u.name == name);
		if (unit == null) {
			Debug.LogError("AdMob interstitial unit not found: " + name);
			return;
		}
		var interstitial = _interstitials[name];
		if (interstitial.IsLoaded()) {
			interstitial.Show();
		} else {
			interstitial.Destroy();
			Load(unit);
		}
	}

	void Load(Unit unit) {
		var interstitial = new InterstitialAd(unit.adUnitId);
		interstitial.AdClosed += (sender, args) => {
			interstitial.Destroy();
			Load(unit);
		};
		interstitial.LoadAd(new AdRequest.Builder().Build());
		_interstitials[unit.name] = interstitial;
	}

	void OnDestroy() {
		foreach (var interstitial in _interstitials.Values) {
			interstitial.Destroy();
		}
	}
}
