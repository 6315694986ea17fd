/*
 * Initializes the Android plugin, skipping the call when running in the Unity editor.
 */
using UnityEngine;



public class APUnityPluginUtility
{
    //初期化(ゲームの起動時に1回呼ぶように)
    public static void AMoAdSDKInit()
    {
        if (!Application.isEditor) {
            APUnityPlugin.AndroidInitialize();
        }
    }
}
