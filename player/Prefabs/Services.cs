using UnityEngine;

/// <summary>
/// The services' dialogs: the review request, the captured picture and the quit confirmation.
/// </summary>
public static partial class Prefabs
{
	static partial void RegisterServices ()
	{
		Build.Prefab("Dialogs/Review Request Window", ReviewRequestWindow);
		Build.Prefab("Dialogs/Screen Captured Dialog", ScreenCapturedDialog);
		Build.Prefab("Dialogs/Confirm Dialog", ConfirmDialog);
	}

	static GameObject ReviewRequestWindow ()
	{
		var window = Dialog("Review Request Window").AddComponent<ReviewRequestWindow>();
		window.titleLabel = Label(window, "Title", 150f);
		window.messageLabel = Label(window, "Message", 50f);
		window.rateLabel = DialogButton(window, "Rate", -200f, "Rate");
		window.remindLabel = DialogButton(window, "Remind", 0f, "Remind");
		window.declineLabel = DialogButton(window, "Decline", 200f, "Decline");
		return window.gameObject;
	}

	/// <summary>
	/// The picture over the backdrop, its share button (SNSButton takes the click itself) and Close.
	/// </summary>
	static GameObject ScreenCapturedDialog ()
	{
		var dialog = Dialog("Screen Captured Dialog").AddComponent<ScreenCapturedDialog>();
		dialog.pictureTexture = Build.Add<UITexture>("Picture", dialog.transform);
		dialog.pictureTexture.depth = 1001;
		var share = Build.Add<UISprite>("Share", dialog.transform);
		share.transform.localPosition = new Vector3(-120f, -150f, 0f);
		share.depth = 1001;
		Build.Box(share.gameObject, 200f, 80f);
		dialog.snsButton = share.gameObject.AddComponent<SNSButton>();
		Build.Add<UILabel>("Label", share.transform).text = "Share";
		DialogButton(dialog, "Close", 120f, "Close");
		return dialog.gameObject;
	}

	/// <summary>
	/// Yes and No; the back key, above the screen's, answers No.
	/// </summary>
	static GameObject ConfirmDialog ()
	{
		var dialog = Dialog("Confirm Dialog").AddComponent<ConfirmDialog>();
		dialog.titleLabel = Label(dialog, "Title", 150f);
		dialog.bodyLabel = Label(dialog, "Body", 50f);
		dialog.yesLabel = DialogButton(dialog, "Yes", -120f, "Yes");
		dialog.noLabel = DialogButton(dialog, "No", 120f, "No");
		var back = dialog.gameObject.AddComponent<AndroidBackButton>();
		back.priority = 1;
		back.target = dialog;
		back.method = "No";
		return dialog.gameObject;
	}
}
