// Stand-in for the social posting plugin (share a text, optionally with an image): nothing is sent - the post is logged and answers "not posted" on a later frame, unless a test sets testPosted.
using System;
using UnityEngine;

public static class SocialPoster
{
	// Test hook: while true a post answers "posted". Nothing in the game, the start or the settings sets it.
	public static bool testPosted;

	// image may be null for a text-only post; callback(true) would mean posted.
	public static void Post(string text, Texture2D image, Action<bool> callback)
	{
		Debug.Log("SocialPoster.Post \"" + text + "\"" + (image != null ? " with image " + image.name : "") + (testPosted ? " (test: posted)" : ": not sent"));
		bool posted = testPosted;
		NativeCallbacks.Later(() => callback(posted));
	}
}
