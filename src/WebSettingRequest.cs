/*
 * Fetches one remote setting flag over HTTP and reports it as a Result. Create builds a GameObject
 * carrying the request and hooks a handler that passes the result to the caller's callback and
 * then destroys that object. Start then runs the request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WebSettingRequest : MonoBehaviour {
	public enum Result {
		None,
		True,
		False,
		Error
	}
	public event EventHandler finished;
	string _name;
	string _type;
	string _version;
	bool _start;
	Result _result;
	public Result result { get { return _result; } }

	public static WebSettingRequest Create(string name, string type, string version, Action<Result> onFinished) {
		var go = new GameObject("Ad Controller Request");
		var component = go.AddComponent<WebSettingRequest>();
		component._name = name;
		component._type = type;
		component._version = version;
		component._start = true;
		component.finished += delegate(object sender, EventArgs e) {
			var req = (WebSettingRequest)sender;
			onFinished(req.result);
			Destroy(go);
		};
		return component;
	}
	protected virtual void OnFinished(EventArgs e) {
		if (Debug.isDebugBuild) { Debug.Log("response: " + result + "\n" + url); }
		if (finished != null) {
			finished(this, e);
		}
	}
	string url {
		get {
			return string.Format("http://webconfig.example/wadctrl.php?name={0}&type={1}&version={2}", _name, _type, _version);
		}
	}
	System.Collections.IEnumerator Start() {
		// A component added without Create has _start false and finishes at once with Error.
		if (_start == false) {
			_result = Result.Error;
			OnFinished(EventArgs.Empty);
			yield break;
		}
		if (Debug.isDebugBuild) { Debug.Log("request: \n" + url); }
		using(var www = new WWW(url)) {
			yield return www;
			var isError = string.IsNullOrEmpty(www.error) == false;
			if (isError) {
				_result = Result.Error;
				if (Debug.isDebugBuild) { Debug.LogWarning("WebSettingRequest Error: " + www.error); }
				OnFinished(EventArgs.Empty);
				yield break;
			}
			// Only a body of exactly "1" is True; any other body, including an empty one, is
			// False.
			if (www.text == "1") {
				_result = Result.True;
				OnFinished(EventArgs.Empty);
				yield break;
			} 
			_result = Result.False;
			OnFinished(EventArgs.Empty);
		}
	}
}
