using UnityEngine;

/// <summary>
/// The field items (litter, the treasure chest), the sensitivity popup, the bin's clean particle,
/// and the dialogs their rewards and the cocky opinion show.
/// </summary>
public static partial class Prefabs
{
	static partial void RegisterFieldItems ()
	{
		Build.Prefab("Home/Field Items/Gomi", Gomi);
		Build.Prefab("Home/Field Items/Treasure Chest", TreasureChest);
		Build.Prefab("Home/Sensitivity Popup", SensitivityPopup);
		Build.Prefab("Effects Clean Particular", () => Particle("Clean Particle", "clean"));
		Build.Prefab("Dialogs/Message Dialog", MessageDialog);
		Build.Prefab("Dialogs/VideoAd Dialog", VideoAdDialog);
		Build.Prefab("Dialogs/Cocky Opinion Dialog", CockyOpinionDialog);
	}

	/// <summary>
	/// Litter: a tappable body (the Toucher finds FieldItemGomi above its collider) over a shadow.
	/// </summary>
	static GameObject Gomi ()
	{
		var gomi = Build.Go("Gomi").AddComponent<FieldItemGomi>();
		gomi.sprite = Build.Add<UISprite>("Body", gomi.transform);
		gomi.sprite.gameObject.AddComponent<PositionToDepth>();
		Build.Box(gomi.sprite.gameObject, 80f, 80f);
		gomi.shadowSprite = Build.Add<UISprite>("Shadow", gomi.transform);
		return gomi.gameObject;
	}

	/// <summary>
	/// The chest: its body's reporter (the one the tutorial unlocks by name) opens it on a click;
	/// the daily bonus one sparkles.
	/// </summary>
	static GameObject TreasureChest ()
	{
		var chest = Build.Go("Treasure Chest").AddComponent<FieldItemTreasureChest>();
		chest.bodySprite = Build.Add<UISprite>("Treasure Chest Body Sprite", chest.transform);
		var body = chest.bodySprite.gameObject;
		body.AddComponent<PositionToDepth>();
		Build.Box(body, 120f, 100f);
		var reporter = body.AddComponent<TouchReporter>();
		reporter.target = chest;
		reporter.clickMethod = "OpenChest";
		chest.particular = Build.Add<NGUIParticular>("Particular", chest.transform);
		chest.particular.particle = Particle("Sparkle", "sparkle");
		chest.particular.emitParent = chest.transform;
		chest.particular.enabled = false;
		return chest.gameObject;
	}

	static GameObject SensitivityPopup ()
	{
		var popup = Build.Go("Sensitivity Popup", null, typeof(Destroyer)).AddComponent<SensitivityPopup>();
		popup.valueLabel = Build.Add<UILabel>("Value", popup.transform);
		return popup.gameObject;
	}

	static GameObject Particle (string name, string sprite)
	{
		var particle = Build.Add<UISprite>(name);
		particle.spriteName = sprite;
		return particle.gameObject;
	}

	static GameObject MessageDialog ()
	{
		var dialog = Dialog("Message Dialog").AddComponent<MessageDialog>();
		dialog.titleLabel = Label(dialog, "Title", 150f);
		dialog.bodyLabel = Label(dialog, "Body", 50f);
		DialogButton(dialog, "OK", 0f, "Close");
		return dialog.gameObject;
	}

	static GameObject VideoAdDialog ()
	{
		var dialog = Dialog("VideoAd Dialog").AddComponent<VideoAdDialog>();
		dialog.titleLabel = Label(dialog, "Title", 150f);
		dialog.bodyLabel = Label(dialog, "Body", 50f);
		dialog.yesLabel = DialogButton(dialog, "Yes", -120f, "Yes");
		dialog.noLabel = DialogButton(dialog, "No", 120f, "No");
		return dialog.gameObject;
	}

	static GameObject CockyOpinionDialog ()
	{
		var dialog = Dialog("Cocky Opinion Dialog").AddComponent<CockyOpinionDialog>();
		dialog.bodyLabel = Label(dialog, "Body", 50f);
		DialogButton(dialog, "Close", 0f, "Close");
		return dialog.gameObject;
	}

	/// <summary>
	/// A dialog's root: a backdrop over the whole screen that takes the taps meant for what lies
	/// under it.
	/// </summary>
	static GameObject Dialog (string name)
	{
		var dialog = Build.Go(name);
		var back = Build.Add<UISprite>("Back", dialog.transform);
		back.depth = 1000;
		Build.Box(back.gameObject, 640f, 960f);
		return dialog;
	}

	static UILabel Label (Component dialog, string name, float y)
	{
		var label = Build.Add<UILabel>(name, dialog.transform);
		label.transform.localPosition = new Vector3(0f, y, 0f);
		label.depth = 1001;
		return label;
	}

	/// <summary>
	/// A button above the backdrop that calls the dialog's handler; returns its label.
	/// </summary>
	static UILabel DialogButton (MonoBehaviour dialog, string name, float x, string method)
	{
		var button = Build.Add<UISprite>(name, dialog.transform);
		button.transform.localPosition = new Vector3(x, -150f, 0f);
		button.depth = 1001;
		Build.Button(button.gameObject, 200f, 80f, dialog, method);
		var label = Build.Add<UILabel>("Label", button.transform);
		label.depth = 1002;
		label.text = name;
		return label;
	}
}
