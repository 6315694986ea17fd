/*
 * Decides whether to show a review request window and reports the outcome through onClose. Show
 * counts one call per key in CountModel. It opens a ReviewRequest only when the user hasn't opted
 * out, the review web setting has answered active, and the key's count passes its threshold.
 * Otherwise it raises onClose at once with show false. Until the WebSetting answer asked for in
 * Start arrives, every call gets show false.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Reviews : MonoBehaviour {
	public static readonly string NEVER_SHOW_KEY = "Review/never_show";
	public static readonly string JUMP_REVIEW_REWARD = "Review/give_reward";

	public event EventHandler<ReviewEventArgs> onClose = delegate {};
	/// <summary>
	/// Calls needed per key before a show; keys absent here use 0.
	/// </summary>
	readonly Dictionary<string,int> showPerCountDefinitionDict = new Dictionary<string, int>(){
		{"common", 10},
		{"levelup", 0}
	};

	private CountModel _countModel;
	private ReviewEventArgs _args;
	private bool _isWebSettingActive;
	private bool _giveReward = false;

	public bool neverShow {
		get { return _countModel.Select(NEVER_SHOW_KEY).count == 1; }
		set { _countModel.Select(NEVER_SHOW_KEY).count = value ? 1 : 0; }
	}
	public bool rewardGiven {
		get { return _countModel.Select(JUMP_REVIEW_REWARD).count == 1; }
		set { _countModel.Select(JUMP_REVIEW_REWARD).count = value ? 1 : 0; }
	}
	
    private void Start()
    {
		_countModel = Models.Get<CountModel>();
		var setting = Linker.Get<WebSetting>();
		setting.onRequested += OnRequested;
		setting.ReviewSettingRequest();
	}
	private void OnDestroy () {
		var setting = Linker.Get<WebSetting>();
		if (setting) {
			setting.onRequested -= OnRequested;
		}
	}
	private void OnRequested(object sender, WebSetting.RequestedEventArgs args) {
		if (args.type != WebSetting.type.review) {
			return;
		}
		_isWebSettingActive = args.active;
	}
	bool CheckShow(string key) {
		if (neverShow) {
			return false;
		}
		if (_isWebSettingActive == false) {
			return false;
		}
		// With "common" at 10, the count rises once per call and the window shows on the 11th
		// call, when the count reaches 11 and is reset to 0. "levelup", or any unlisted key, shows
		// on every call. Opted-out or inactive checks return before counting, so they don't
		// advance the count.
		var countItem = _countModel.Select("Review/" + key);
		countItem.Up(1);
		var requestCount = showPerCountDefinitionDict.ContainsKey(key) ? showPerCountDefinitionDict[key] : 0;
		var show = countItem.count > requestCount;
		if (show) {
			countItem.Set(0);
		}
		return show;
	}
	public void Show(string key, bool withReward=false) {
		// Kept for OnClose, which runs later when the window closes; a new Show before then
		// overwrites it.
		_giveReward = withReward;
		var result = CheckShow(key);
		if (Debug.isDebugBuild) {
			Debug.Log("ReviewRequest: key=" + key + " , show=" + result);
		}
		if (result == false) {
			onClose(this, new ReviewEventArgs(key));
			return;
		}
		var request = ReviewRequest.Create(key, OnClose);
		request.context = MakeContext(withReward);
	}

	private ReviewRequestContext MakeContext(bool withReward) {
		var context = new ReviewRequestContext();
		context.title = Localization.Get("REVIEW_REMINDER_TITLE");
		context.rate = Localization.Get("REVIEW_REMINDER_BUTTON_RATE");
		context.remind = Localization.Get("REVIEW_REMINDER_BUTTON_REMIND");
		context.decline = Localization.Get("REVIEW_REMINDER_BUTTON_DECLINE");

		var list = new [] {
			"REVIEW_REMINDER_BODY_1",
			"REVIEW_REMINDER_BODY_2",
			"REVIEW_REMINDER_BODY_3"
		};
		var messageKey = new Lottery().ChooseOne(list);
		var message = Localization.Get(messageKey);

		if (withReward) {
			context.message = message + "\n" + Localization.Get("REVIEW_REMINDRE_REWARD_MESSAGE");
		} else {
			context.message = message;
		}
		return context;
	}
	void OnClose(ReviewRequest request) {
		if (Debug.isDebugBuild) {
			Debug.Log("ReviewRequest: response=" + request.response);
		}
		
		// Reached only for a window that was really opened, so show is set true here, while the
		// skipped path leaves it false.
		var args = new ReviewEventArgs(request.key);
		args.show = true;
		args.response = request.response;
		if (_giveReward) {
			args.giveReward = _giveReward;
		}
		this.onClose(this, args);
	}

	public class ReviewEventArgs : EventArgs {
		public string key;
		public bool show;
		public ReviewRequestWindow.UserResponse response;
		public bool giveReward;
		
		public ReviewEventArgs(string key) {
			this.key = key;
		}
	}
}
