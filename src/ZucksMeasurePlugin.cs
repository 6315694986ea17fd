using UnityEngine;

public class ZucksMeasurePlugin : MonoBehaviour {
	public static void setConversionWithcode (string code, string secretkey)
	{
		// Every platform except the macOS editor is routed to the Android bridge.
		if(Application.platform != RuntimePlatform.OSXEditor)
			ZucksMeasurePluginAndroid.setConversionWithcode (code, secretkey);
	}
}
