/*
 * Initializes the plugin in Start and draws a button that opens the promotion wall through
 * APUnityPlugin.
 */
using UnityEngine;

public class ApplipromotionSample : MonoBehaviour
{
    // Use this for initialization
    void Start () {
        APUnityPluginUtility.AMoAdSDKInit();
    }

    void OnGUI () {
        if (GUI.Button (new Rect (0, 0, 100, 50), "Show Wall")) {
            // ウォールを表示
            APUnityPlugin.ShowAppliPromotionWall (string.Empty, false, false);
        }
    }
}
