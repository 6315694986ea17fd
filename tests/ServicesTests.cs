/*
 * Covers the services around the game. These are the review prompt after a hero entrance with its
 * three answers, the clearing of saved review answers on a version change, and screen capture with
 * its time stop. They also include log-only notifications, the back key's quit dialog, the other
 * apps link and the analytics session. Platform calls show up as lines in the captured console
 * log, and the tests search that log for them.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ServicesTests : GameTest
{
	const string review = "UIRoot/Dialogs/Review Request Window/";

	int boosters { get { return Get<Inventory>().enemyBooster.count; } }

	/// <summary>
	/// The hero enters, as after a level-up; once in, Home asks Reviews for the prompt.
	/// </summary>
	ReviewRequestWindow Enter ()
	{
		Get<HeroManager>().hero.Enter();
		Run("wait 3");
		var window = Get<AppDialogs>().root.Get("Review Request Window");
		// The prompt may not appear, so its absence is returned as null rather than thrown.
		return window == null ? null : window.GetComponent<ReviewRequestWindow>();
	}

	[Fact]
	public void ReviewAfterLevelupRateGivesOneBoosterAndNeverAsksAgain ()
	{
		StartAfterTutorial();
		var before = boosters;
		var window = Enter();
		// The message's first line must be one of three localized bodies, and its end must be the
		// reward text, which is shown while no reward has been given.
		var bodies = new[] {1, 2, 3}.Select(i => Localization.Get("REVIEW_REMINDER_BODY_" + i));
		Assert.Contains(window.messageLabel.text.Split('\n')[0], bodies);
		Assert.EndsWith(Localization.Get("REVIEW_REMINDRE_REWARD_MESSAGE"), window.messageLabel.text);
		Run("click " + review + "Rate");
		// Rating opens the app link, which is seen only as an Application.OpenURL line in the log,
		// adds one booster and sets neverShow.
		Assert.Contains("Application.OpenURL " + Constants.Sns.applicationUrl, log.ToString());
		Assert.Equal(before + 1, boosters);
		Assert.True(Get<Reviews>().neverShow);
		Assert.Null(Enter());
	}

	[Fact]
	public void ReviewRemindAsksAgainAndDeclineNeverAgain ()
	{
		StartAfterTutorial();
		var before = boosters;
		Enter();
		// Remind leaves neverShow false, so the next entrance asks again. Decline then stops all
		// further prompts and gives no booster.
		Run("click " + review + "Remind");
		Assert.False(Get<Reviews>().neverShow);
		Enter();
		Run("click " + review + "Decline");
		Assert.Null(Enter());
		Assert.Equal(before, boosters);
	}

	[Fact]
	public void ReviewRateOffersNoRewardOnceOneWasGiven ()
	{
		StartAfterTutorial();
		Get<Reviews>().rewardGiven = true;
		var before = boosters;
		var window = Enter();
		// With rewardGiven already set, the message has no second line for a reward.
		Assert.DoesNotContain("\n", window.messageLabel.text);
		Run("click " + review + "Rate");
		Assert.Equal(before, boosters);
		Assert.True(Get<Reviews>().neverShow);
	}

	[Fact]
	public void VersionUpClearsTheSavedReviewAnswersOnly ()
	{
		// The bundle version is static and shared across tests, so it is put back in finally.
		var version = App.status.bundleVersion;
		try {
			StartAfterTutorial();
			Get<Reviews>().neverShow = true;
			Get<Reviews>().rewardGiven = true;
			Models.Get<CountModel>().Select("Review/levelup").Set(5);
			Restart();
			Run("step 3");
			// On the same version, the answers survive a restart.
			Assert.True(Get<Reviews>().neverShow);
			Run("quit");
			// A changed version clears neverShow and rewardGiven at the next start but keeps the
			// Review/levelup count.
			App.status.bundleVersion = version + ".1";
			Start();
			Run("step 3");
			Assert.False(Get<Reviews>().neverShow);
			Assert.False(Get<Reviews>().rewardGiven);
			Assert.Equal(5, Models.Get<CountModel>().Select("Review/levelup").count);
		} finally {
			App.status.bundleVersion = version;
		}
	}

	[Fact]
	public void CaptureFlashesStopsTimeAndShowsThePictureUntilClosed ()
	{
		StartAfterTutorial();
		Run("click UIRoot/Capture Button");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Get<ScreenFlashEffect>().flashImage.alpha > 0f);
		var dialog = Get<AppDialogs>().root.Get("Screen Captured Dialog").GetComponent<ScreenCapturedDialog>();
		var picture = dialog.pictureTexture.mainTexture;
		// The captured picture has the screen's own width and height.
		Assert.Equal(new[] {Screen.width, Screen.height}, new[] {picture.width, picture.height});
		Run("click UIRoot/Dialogs/Screen Captured Dialog/Close");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, Get<AppDialogs>().root.dialogCount);
	}

	[Fact]
	public void FailedCaptureSetsTimeGoingWithoutADialog ()
	{
		StartAfterTutorial();
		// Without a camera no picture is taken. Time still stops at once, a single step sets it
		// going again, and no dialog opens.
		Get<ScreenCapture>().captureCamera = null;
		Get<ScreenCapture>().Capture();
		Assert.Equal(0f, Time.timeScale);
		Run("step");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, Get<AppDialogs>().root.dialogCount);
	}

	[Fact]
	public void NotificationsGoThroughTheLogOnlyNotification ()
	{
		Start();
		var push = UnityEngine.Object.FindObjectOfType<LocalPushNotification>();
		push.Schedule(3600, "Come back", true);
		push.CancelAll();
		Assert.Contains("LogOnlyNotification Schedule: delaySeconds=3600 message=Come back", log.ToString());
		Assert.Contains("LogOnlyNotification Cancel all notifications", log.ToString());
	}

	[Fact]
	public void BackOnHomeAsksToQuitAndTheDialogTakesTheNextBack ()
	{
		StartAfterTutorial();
		// Counts the pieces of the log split at the interstitial check, so the later count shows
		// exactly one more check; a log with two mentions splits into 3 pieces, and into 4 after
		// one more.
		var asked = log.ToString().Split("InterstitialAd.IsLoaded").Length;
		Run("key escape");
		Assert.NotNull(Get<AppDialogs>().root.Get("Confirm Dialog"));
		// The dialog's back key, of higher priority, answers No instead of asking again.
		Run("key escape", "step");
		Assert.Equal(0, Get<AppDialogs>().root.dialogCount);
		Assert.Equal(asked + 1, log.ToString().Split("InterstitialAd.IsLoaded").Length);
		Assert.False(Engine.quitRequested);
		// Back opens the dialog again, and Yes requests the quit and ends the analytics session.
		Run("key escape", "click UIRoot/Dialogs/Confirm Dialog/Yes");
		Assert.True(Engine.quitRequested);
		Assert.Contains("session end", log.ToString());
	}

	[Fact]
	public void OtherAppsButtonOpensTheOtherAppsUrl ()
	{
		Start();
		// Three steps let the start finish before the button is clicked.
		Run("step 3", "click UIRoot/Other Apps Button");
		Assert.Contains("Application.OpenURL " + Constants.Sns.otherAppUrl, log.ToString());
	}

	[Fact]
	public void AnalyticsSessionStartsAtStartAndEndsAtQuit ()
	{
		Start();
		Assert.Contains("session start", log.ToString());
		Assert.DoesNotContain("session end", log.ToString());
		Run("quit");
		Assert.Contains("session end", log.ToString());
	}
}
