using UnityEngine;

/// <summary>
/// Same call signature as the Android bridge, with an empty body.
/// </summary>
public class ZucksMeasurePluginDefault : MonoBehaviour {
	public static void setConversionWithcode (string code, string secretkey)
	{
	}
}
