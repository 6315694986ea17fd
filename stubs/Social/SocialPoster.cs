// Stand-in for the social posting plugin (share a text, optionally with an image): nothing is sent - the post is logged and answers "not posted" on a later frame.
using System;
using UnityEngine;

public static class SocialPoster
{
	// image may be null for a text-only post; callback(true) would mean posted.
	public static void Post(string text, Texture2D image, Action<bool> callback)
	{
		Debug.Log("SocialPoster.Post \"" + text + "\"" + (image != null ? " with image " + image.name : "") + ": not sent");
		NativeCallbacks.Later(() => callback(false));
	}
}
