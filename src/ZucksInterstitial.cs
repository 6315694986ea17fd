/*
 * Wraps an interstitial ad component added on wake-up, showing it on enable when autoShow is set
 * and hiding it on disable. Update polls the component every frame and raises ShowEvent, TapEvent
 * or CloseEvent once per status change. Tap and close also hide the ad. isShowing makes Hide act
 * only after Show.
 */
using UnityEngine;
using System;

public class ZucksInterstitial : MonoBehaviour {
	
	#region Publics
	public event EventHandler ShowEvent;
	public event EventHandler CloseEvent;
	public event EventHandler TapEvent;
	
	public bool isShowing {
		get;
		private set;
	}
	#endregion
	
	#region Privates
	private ZucksAdNetworkInterstitial interstitial;
	
	[SerializeField]
	private bool autoShow = true;
	
	[SerializeField]
	private string mediaId = string.Empty;
	
	[SerializeField]
	private string hexColor = string.Empty;
	
	private int lastStatus = -1;
	#endregion
	
	void Awake () {
		interstitial = gameObject.AddComponent<ZucksAdNetworkInterstitial>();
		interstitial.MediaId = mediaId;
		interstitial.HexColor = hexColor;
		// Appending the instance id gives each object a distinct name, which Show passes to the ad
		// component.
		name = name + " " + GetInstanceID();
	}

	/**
	 * show request
	 * 
	 */
	public void Show () {
		isShowing = true;
		interstitial.ShowInterstitial(name);
	}
	
	/**
	 * 広告を非表示
	 * 
	 */
	public void Hide () {
		if (!isShowing) {
			return;
		}
		interstitial.HideInterstitial();
		isShowing = false;
	}
	
	void OnEnable () {
		if (autoShow) {
			Show();
		}
	}
	
	void OnDisable () {
		Hide();
	}
	
	void Update () {
		int status = interstitial.InterstitialCallback();
		// Negative codes are ignored and a repeated code is skipped, so status 2 seen on two
		// frames raises CloseEvent once.
		if (0 <= status && status != lastStatus) {
			Debug.Log("ZucksInterstitial callback code: " + status);
			switch (status) {
				case 0:
					if (ShowEvent != null) {
						ShowEvent(this, EventArgs.Empty);
					}
					break;
					
				case 1:
					Hide();
						if (TapEvent != null) {
						TapEvent(this, EventArgs.Empty);
					}
					break;
					
				case 2:
					Hide();
					if (CloseEvent != null) {
						CloseEvent(this, EventArgs.Empty);
					}
					break;
			}
			lastStatus = status;
		}
	}
}
