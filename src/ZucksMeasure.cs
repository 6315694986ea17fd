/*
 * Reports the configured conversion code and key at start and on every resume, and keeps the
 * object across scene loads.
 */
using UnityEngine;

public class ZucksMeasure : MonoBehaviour {

	void Start () 
	{
		PluginUpdate ();
		DontDestroyOnLoad (gameObject);
	}
  
	void OnApplicationPause(bool pause){
		if (pause == false) {
			PluginUpdate ();
		}
	}
			
	void PluginUpdate () {
		var settings = ZucksMeasureSettings.Instance;
		if (settings != null && settings.IsValid) {
			ZucksMeasurePlugin.setConversionWithcode (settings.Code, settings.SecretKey);
		}
	}
}
