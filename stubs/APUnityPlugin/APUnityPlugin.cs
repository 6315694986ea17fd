// Stand-in for Applipromotion (APUnityPlugin): nothing to show - calls are only logged.
using UnityEngine;

public static class APUnityPlugin
{
	public static void AndroidInitialize() { Debug.Log("APUnityPlugin.AndroidInitialize"); }

	public static void ShowAppliPromotionWall(string param, bool a, bool b)
	{
		Debug.Log("APUnityPlugin.ShowAppliPromotionWall '" + param + "' " + a + " " + b + ": no wall to show");
	}
}
