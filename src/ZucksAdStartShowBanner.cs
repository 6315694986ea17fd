/*
 * Component that shows its banner when it starts and hides it when destroyed.
 */
using UnityEngine;

public class ZucksAdStartShowBanner : ZucksAdNetworkBanner {

	void Start () {
		Show();
	}
	
	void OnDestroy () {
		Hide();
	}
}
