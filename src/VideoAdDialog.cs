using System;
using UnityEngine;

/// <summary>
/// Offers a rewarded video. Yes plays one through Tapjoy, or through Unity Ads when Tapjoy has no
/// video, and the dialog closes with the outcome; No closes it with neither flag set.
/// </summary>
public class VideoAdDialog : AppDialog {
	public class Result {
		public bool isCompleted;
		public bool isFailed;
	}

	public UILabel titleLabel;
	public UILabel bodyLabel;
	public UILabel yesLabel;
	public UILabel noLabel;

	public event Action<Result> onClose = delegate {};

	bool _playing;

	public string title {
		set { titleLabel.text = value; }
	}

	public string body {
		set { bodyLabel.text = value; }
	}

	public string yes {
		set { yesLabel.text = value; }
	}

	public string no {
		set { noLabel.text = value; }
	}

	/// <summary>
	/// Both buttons are ignored while a video request runs.
	/// </summary>
	public void Yes() {
		if (_playing) {
			return;
		}
		_playing = true;
		TapjoyRequest.Create().onClose += OnCloseTapjoy;
	}

	public void No() {
		if (_playing) {
			return;
		}
		Finish(new Result());
	}

	void OnCloseTapjoy(object sender, TapjoyRequest.CloseEventArgs args) {
		if (args.isCompleted) {
			Finish(new Result { isCompleted = true });
			return;
		}
		UnityAdsRequest.Create().onClose += OnCloseUnityAds;
	}

	/// <summary>
	/// A skipped video is neither completed nor failed.
	/// </summary>
	void OnCloseUnityAds(object sender, UnityAdsRequest.CloseEventArgs args) {
		Finish(new Result { isCompleted = args.isCompleted, isFailed = args.error != null });
	}

	void Finish(Result result) {
		Dismiss();
		onClose(result);
	}
}
