/*
 * Draws a button that creates a self-running AdColonyRequest on each press and logs the completion
 * flag and any error it reports on close.
 */
using UnityEngine;

public class AdColonyExample : MonoBehaviour
{
    private void OnGUI()
    {
        if (GUI.Button (new Rect (10, 10, 150, 100), "Show!"))
        {
            AdColonyRequest request = AdColonyRequest.Create();
            request.onClose += OnCloseAdColony;        // 閉じたときのハンドラ登録
        }
    }

    // 広告を閉じたら必ず呼ばれるハンドラ
    private void OnCloseAdColony(object sender, AdColonyRequest.CloseEventArgs args)
    {
        Debug.LogWarning (
            "OnCloseAdColony: completed=" + args.isCompleted + ", error=" + args.error
        );
    }
}
