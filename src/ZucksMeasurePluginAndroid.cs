/*
 * Reaches a Java measurement class through Unity's Android bridge, creating the class handle and
 * its singleton instance lazily and caching both in static fields.
 */
using UnityEngine;

public class ZucksMeasurePluginAndroid : MonoBehaviour
{
	private static AndroidJavaObject currentActivity;
	private static AndroidJavaClass _zucksMeasureWebExecute;

	private static AndroidJavaClass ZucksMeasureWebExecute 
	{
		get
		{
			// Building the class handle also stores the current Unity activity in currentActivity.
			if (_zucksMeasureWebExecute == null) 
			{
				AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				currentActivity=player.GetStatic<AndroidJavaObject>("currentActivity");
				_zucksMeasureWebExecute = new AndroidJavaClass ("jp.co.zucks.android.zucksmeasure.sdk.ZucksMeasureWebExecute");
			}
			return _zucksMeasureWebExecute;
		}
	}

	private static AndroidJavaObject _zucksMeasureWebExecuteInstance;

	private static AndroidJavaObject ZucksMeasureWebExecuteInstance 
	{
		get
		{
			if (_zucksMeasureWebExecuteInstance == null) 
			{
				_zucksMeasureWebExecuteInstance = ZucksMeasureWebExecute.CallStatic<AndroidJavaObject>("getInstance");
			}
			return _zucksMeasureWebExecuteInstance;
		}
	}

	public static void setConversionWithcode (string code, string secretkey)
	{
		// The instance property is evaluated before the arguments, so on the first call it fills
		// currentActivity before that argument is read.
		ZucksMeasureWebExecuteInstance.Call("setConversion", currentActivity, code, secretkey);
	}
}
