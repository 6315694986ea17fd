/*
 * Answers remote setting requests by type and broadcasts each answer to every onRequested
 * subscriber, so subscribers must filter by type. A first request for a type waits one frame,
 * stores True for it and raises the event. Later requests replay the stored result at once,
 * synchronously. Only True counts as active.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WebSetting : MonoBehaviour {
	public static class type {
		public static string ad = "ad";
		public static string review = "review";
	}
	public class RequestedEventArgs : EventArgs {
		public readonly string type;
		public readonly bool active;

		public RequestedEventArgs(string type, bool active) {
			this.type = type;
			this.active = active;
		}
	}
	public event EventHandler<RequestedEventArgs> onRequested = delegate {};
	readonly Dictionary<string,WebSettingRequest.Result> resultDict = new Dictionary<string, WebSettingRequest.Result>();
	static readonly List<WebSettingRequest.Result> activeResults = new List<WebSettingRequest.Result>(){WebSettingRequest.Result.True};
	public bool IsAdActive {
		get { 
			// False until an ad result is stored.
			return resultDict.ContainsKey(type.ad) ? activeResults.Contains(resultDict[type.ad]) : false;
		}
	}	
	public void AdSettingRequest() {
		Request(type.ad);
	}

	public void ReviewSettingRequest() {
		Request(type.review);
	}
	void Request(string _type) {
		if (resultDict.ContainsKey(_type)) {
			var result = resultDict[_type];
			onRequested(this, new RequestedEventArgs(_type, activeResults.Contains(result)));
			return;
		}
		// The string form of StartCoroutine finds the method by name, so renaming
		// AlwaysTrueRequest breaks it.
		StartCoroutine("AlwaysTrueRequest", _type);
	}
	System.Collections.IEnumerator AlwaysTrueRequest(string _type) {
		yield return null;
		var result = WebSettingRequest.Result.True;
		resultDict[_type] = result;
		onRequested(this, new RequestedEventArgs(_type, activeResults.Contains(result)));
	}
}
