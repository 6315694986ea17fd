/*
 * Shows one Unity Ads video on a throwaway GameObject made by Create, then reports finished,
 * skipped or error through onClose and destroys itself.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

//https://docs.unity3d.com/ScriptReference/Advertisements.Advertisement.Show.html
public class UnityAdsRequest : MonoBehaviour {
	public string zoneId;
	public event EventHandler<CloseEventArgs> onClose = delegate {};
	CloseEventArgs _closeEventArgs;

	public static UnityAdsRequest Create(string zoneId=null) {
		var go = new GameObject("UnityAds Request");
		var component = go.AddComponent<UnityAdsRequest>();
		component.zoneId = zoneId;
		return component;
	}

	IEnumerator Start() {
		_closeEventArgs = new CloseEventArgs();
		// Polls readiness every 0.1 seconds; with 50 retries it gives up with Error after about 5
		// seconds, having checked 51 times.
		const int retryMax = 50;
		int retryCount = retryMax;
		while(Advertisement.isReady() == false) {
			if (retryCount == 0) {
				Error();
				yield break;
			}
			yield return new WaitForSeconds(0.1f);
			--retryCount;
		}
		// pause asks the library to pause the game while the ad shows.
		Advertisement.Show(zoneId, new ShowOptions(){
			pause = true,
			resultCallback = result => {
			switch (result) {
		      case ShowResult.Finished:
				AdFinished();
		        break;
		      case ShowResult.Skipped:
				AdSkipped();
		        break;
		      // Any other result, such as a failure, closes with an error.
		      default:
				Error();
		        break;
		    }
		}});
	}
	private void AdSkipped() {
		_closeEventArgs.isSkipped = true;
		Close();
	}
	private void AdFinished() {
		_closeEventArgs.isCompleted = true;
		Close();
	}
	private void Error() {
		_closeEventArgs.error = "Ad Error";
		Close();
	}
	private void Close() {
		onClose(this, _closeEventArgs);
		Destroy(gameObject);
	}
	public class CloseEventArgs : EventArgs {
		public bool isCompleted;
		public bool isSkipped;
		public string error;
	}
}
