// Stand-in for the Zucks Ad Network SDK (banner and interstitial components): no ad to show - nothing appears, no callback code.
using UnityEngine;

public class ZucksAdNetworkBanner : MonoBehaviour
{
	public string MediaId;
	public float Width;
	public float Height;
	public System.Array Position;	// the game's BannerPosition[] (that enum is in src/, out of the stubs' reach)
	public object margin;			// the game's Margin (also in src/)

	public void Show() { Debug.Log("ZucksAdNetworkBanner.Show " + MediaId + ": no ad"); }
	public void ShowRelative() { Debug.Log("ZucksAdNetworkBanner.ShowRelative " + MediaId + ": no ad"); }
	public void Hide() { Debug.Log("ZucksAdNetworkBanner.Hide " + MediaId); }
}

public class ZucksAdNetworkInterstitial : MonoBehaviour
{
	public string MediaId;
	public string HexColor;

	public void ShowInterstitial(string gameObjectName) { Debug.Log("ZucksAdNetworkInterstitial.ShowInterstitial " + MediaId + " for " + gameObjectName + ": no ad"); }
	public void HideInterstitial() { Debug.Log("ZucksAdNetworkInterstitial.HideInterstitial " + MediaId); }

	// Test hook: the native side's callback code (-1 nothing, 0 shown, 1 tapped, 2 closed). Nothing in the game or the start sets it, so without an ad it stays -1.
	public int testCallback = -1;

	public int InterstitialCallback() { return testCallback; }
}
