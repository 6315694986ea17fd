using System;
using UnityEngine;

/// <summary>
/// Posts through the device's share plugin; callback(true) means the post was sent.
/// </summary>
public class SocialShareService : ISocialServiceWithImageSupport {

	public void PostText(string text, Action<bool> callback) {
		SocialPoster.Post(text, null, callback);
	}

	public void PostTextWithImage(string text, Texture2D image, Action<bool> callback) {
		SocialPoster.Post(text, image, callback);
	}
}
