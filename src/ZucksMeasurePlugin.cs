/*
 * Routes conversion reporting to the Android bridge; on every other platform the call does
 * nothing.
 */
using UnityEngine;

public class ZucksMeasurePlugin : MonoBehaviour {
	public static void setConversionWithcode (string code, string secretkey)
	{
		// Only Android has a bridge.
		if(Application.platform == RuntimePlatform.Android)
			ZucksMeasurePluginAndroid.setConversionWithcode (code, secretkey);
	}
}
