/*
 * Shows its banner through ShowRelative on start and hides it when destroyed.
 */
using UnityEngine;

public class ZucksAdStartShowRelativeBanner : ZucksAdNetworkBanner {
	
	void Start () {
		ShowRelative();
	}
	
	void OnDestroy () {
		Hide();
	}
}
