/*
 * Runs one ad playback on its own GameObject. Create adds the component, Awake finds the scene's
 * AdColonyNetwork, and Start subscribes to AdColony events, waits for the zone to be ready and
 * shows the video. Every outcome, including a timeout or a failed show, ends in Close. Close
 * unsubscribes, raises onClose with the collected result and destroys the GameObject.
 */
using UnityEngine;
using System;
using System.Collections;

public class AdColonyRequest : MonoBehaviour
{
    public class CloseEventArgs : EventArgs
    {
        public bool isCompleted;
        public string error;
    }

    /// <summary>
    /// Starts with an empty handler, so raising the event in Close needs no null check.
    /// </summary>
    public event EventHandler<CloseEventArgs> onClose = (a,b) => {};

    public static AdColonyRequest Create ()
    {
        GameObject gameObject = new GameObject("AdColony Request");
        return gameObject.AddComponent<AdColonyRequest>();
    }

    private AdColonyNetwork      _network;
    private CloseEventArgs  _closeEventArgs;

    void Awake()
    {
        _network = FindObjectOfType<AdColonyNetwork>();
        if (_network == null)
        {
            throw new System.Exception("AdColonyNetwork not found");
        }
    }

    IEnumerator Start ()
	{
        // Created before any AdColony handler is attached, so the handlers can always write into
        // it.
        _closeEventArgs = new CloseEventArgs();

        AdColony.OnVideoStarted += this.OnVideoStarted;
        AdColony.OnVideoFinished += this.OnVideoFinished;
        AdColony.OnV4VCResult += this.OnV4VCResult;
        // This handler also calls Show, and then ends the wait below, so the video starts from one
        // of them only.
        AdColony.OnAdAvailabilityChange += this.OnAdAvailabilityChange;   // 広告表示可能状態の監視

        // Polls every 0.1 s; with 50 retries the Timeout error fires after about 5 seconds of the
        // network not being ready.
        int retryCount = 50;
        while (!this._network.isReady)
        {
            if (retryCount == 0)
            {
                this.Error("Timeout");
                yield break;
            }

            yield return new WaitForSeconds(0.1f);
            retryCount--;
        }

        if (!this._network.Show())
        {
            this.Error("Failed Show");
        }
    }

    void OnVideoStarted()
    {
    }

    void OnVideoFinished(bool ad_shown)
    {
        _closeEventArgs.isCompleted = ad_shown;
        // A false result is reported as the Not Shown error, with isCompleted left false.
        if (!ad_shown)
        {
            this.Error("Not Shown");
            return;
        }
        this.Close();
    }

    void OnV4VCResult(bool success, string name, int amount)
    {
        if (Debug.isDebugBuild)
        {
            Debug.LogWarning ("AdColony V4VCResult:  Not Supported.");
        }
    }

    void OnAdAvailabilityChange(bool available, string zoneId)
    {
        if (!available)
        {
            return;
        }

        if (zoneId != this._network.currentSettings.zoneId)
        {
            return;
        }

        this.StopAllCoroutines();
        if (!this._network.Show())
        {
            this.Error("Failed Show");
        }
    }

    void Error(string message)
    {
        _closeEventArgs.error = message;
        this.Close();
    }

    void Close()
    {
        AdColony.OnVideoStarted -= this.OnVideoStarted;
        AdColony.OnVideoFinished -= this.OnVideoFinished;
        AdColony.OnV4VCResult -= this.OnV4VCResult;
        AdColony.OnAdAvailabilityChange -= this.OnAdAvailabilityChange;   // 広告表示可能状態の監視

        // Listeners get the event before the GameObject is destroyed; Unity carries out Destroy at
        // the end of the frame.
        this.onClose(this, _closeEventArgs);
        Destroy (this.gameObject);
    }
}
