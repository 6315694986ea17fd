/*
 * SetMediaId forwards the media id to a private configuration method, which writes a log line.
 */
using UnityEngine;

public class ZucksAdNetworkPlugin : MonoBehaviour
{
	static void FluctSDKSetBannerConfiguration (string mediaId) {

		Debug.Log("FluctSDKSetBannerConfiguration()");
		
	}

	public static void SetMediaId (string mediaId) {
		FluctSDKSetBannerConfiguration(mediaId);
	}
}
