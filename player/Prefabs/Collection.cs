using UnityEngine;

/// <summary>
/// The Collection screens: the tabbed list with its grid items, the detail screen with a frame per
/// kind of character, the special image panel, the rarity star and the share button. Pictures
/// (item images, special images, share images) are the engine stand-in's blank textures.
/// </summary>
public static partial class Prefabs
{
	static readonly string[] collectionTypes = { "Hero", "Enemy", "Staff" };

	static partial void RegisterCollection ()
	{
		Build.Prefab("Screens/Collection", ScreenCollection);
		Build.Prefab("Screens/Collection Detail", ScreenCollectionDetail);
		foreach (var type in collectionTypes) {
			Build.Prefab("Collection/Collection Item " + type, () => CollectionItem(type));
		}
		Build.Prefab("Collection/Detail Frame Hero", CollectionFrameHero);
		Build.Prefab("Collection/Detail Frame Enemy", CollectionFrameEnemy);
		Build.Prefab("Collection/Detail Frame Staff", CollectionFrameStaff);
		Build.Prefab("Collection/Special Image Panel", CollectionSpecialImage);
		Build.Prefab("Collection/Rarity Star", CollectionRarityStar);
	}

	/// <summary>
	/// Tabs (a TabManager whose states are the tabs, each selecting itself on a click), the content
	/// frames they switch, and the grid the items go in.
	/// </summary>
	static GameObject ScreenCollection ()
	{
		var screen = Build.Go("Collection");
		var collection = screen.AddComponent<CollectionScreen>();
		CollectionBackKey(collection);
		collection.tabManager = Build.Add<TabManager>("Tabs", screen.transform);
		collection.contentFrameManager = Build.Add<StateManager>("Content Frames", screen.transform);
		var x = -200f;
		foreach (var type in collectionTypes) {
			var tab = Build.Go(type + " Tab", collection.tabManager.transform);
			Build.Box(tab, 180f, 80f);
			tab.AddComponent<ChangeStateButton>().to = tab;
			var label = tab.AddComponent<UILabel>();
			label.text = type;
			label.depth = 50;
			var select = tab.AddComponent<Tab>();
			Build.Set(select, "_default", Build.Go("Default", tab.transform));
			Build.Set(select, "_selected", Build.Go("Selected", tab.transform));
			tab.transform.localPosition = new Vector3(x, 400f, 0f);
			x += 200f;
			Build.Go(type + " Content Frame", collection.contentFrameManager.transform);
		}
		var scroll = Build.Go("Scroll View", screen.transform, typeof(UIScrollView));
		collection.collectionGrid = scroll.AddComponent<CollectionGrid>();
		Build.Add<UIGrid>("Grid", scroll.transform).maxPerLine = 3;
		scroll.transform.localPosition = new Vector3(-200f, 250f, 0f);
		return screen;
	}

	/// <summary>
	/// A grid item: the character's picture and name; a click opens its detail page.
	/// </summary>
	static GameObject CollectionItem (string type)
	{
		var gridItem = Build.Add<CollectionGridItem>("Collection Item " + type);
		gridItem.characterImage = Build.Add<UITexture>("Image", gridItem.transform);
		gridItem.idLabel = CollectionText("Label", gridItem.transform, -80f);
		CollectionButton(gridItem.gameObject, 180f, 180f, gridItem, "OnSelect");
		return gridItem.gameObject;
	}

	/// <summary>
	/// Prev and Next (hidden at the ends of the list), Back and Share; the frame of the character's
	/// kind is added when the screen is entered.
	/// </summary>
	static GameObject ScreenCollectionDetail ()
	{
		var screen = Build.Go("Collection Detail");
		var detail = screen.AddComponent<CollectionDetailScreen>();
		CollectionBackKey(detail);
		detail.prevButton = CollectionButton(Build.Go("Prev", screen.transform), 120f, 80f, detail, "Prev");
		detail.prevButton.transform.localPosition = new Vector3(-260f, 200f, 0f);
		detail.nextButton = CollectionButton(Build.Go("Next", screen.transform), 120f, 80f, detail, "Next");
		detail.nextButton.transform.localPosition = new Vector3(260f, 200f, 0f);
		CollectionButton(Build.Go("Back", screen.transform), 120f, 80f, detail, "ScreenBack").transform.localPosition = new Vector3(-200f, -300f, 0f);
		ShareButton(screen.transform, DebuSNSButtonModifier.ShareType.CollectionDetail).transform.localPosition = new Vector3(200f, -300f, 0f);
		return screen;
	}

	static GameObject CollectionFrameHero ()
	{
		var frame = Build.Go("Detail Frame Hero").AddComponent<CollectionDetailFrame>();
		frame.animator = CollectionCharacter(frame.transform);
		frame.orderLabel = CollectionText("Order", frame.transform, 380f);
		frame.displayNameLabel = CollectionText("Name", frame.transform, 20f);
		frame.commentLabel = CollectionText("Comment", frame.transform, -40f);
		frame.skillLabel = CollectionText("Skill", frame.transform, -100f);
		return frame.gameObject;
	}

	static GameObject CollectionFrameEnemy ()
	{
		var frame = Build.Go("Detail Frame Enemy").AddComponent<CollectionDetailFrameEnemy>();
		frame.animator = CollectionCharacter(frame.transform);
		frame.displayNameLabel = CollectionText("Name", frame.transform, 20f);
		frame.commentLabel = CollectionText("Comment", frame.transform, -40f);
		frame.defeatCountLabel = CollectionText("Defeat Count", frame.transform, -100f);
		frame.rarityStars = Build.Add<RarityStars>("Rarity Stars", frame.transform);
		frame.rarityStars.transform.localPosition = new Vector3(-60f, -160f, 0f);
		frame.rarityStars.grid = frame.rarityStars.gameObject.AddComponent<UIGrid>();
		frame.rarityStars.grid.cellWidth = 60f;
		frame.rarityStars.starPrefab = Resources.Load<GameObject>("Collection/Rarity Star");
		return frame.gameObject;
	}

	/// <summary>
	/// The special image button's states: "Unlocked" opens the image, "Locked" tells how to unlock it.
	/// </summary>
	static GameObject CollectionFrameStaff ()
	{
		var frame = Build.Go("Detail Frame Staff").AddComponent<CollectionDetailFrameStaff>();
		frame.animator = CollectionCharacter(frame.transform);
		frame.displayNameLabel = CollectionText("Name", frame.transform, 20f);
		frame.commentLabel = CollectionText("Comment", frame.transform, -40f);
		frame.spotLabel = CollectionText("Spot", frame.transform, -100f);
		frame.specialImageButton = Build.Go("Special Image Button", frame.transform, typeof(StateManager));
		CollectionButton(Build.Go("Unlocked", frame.specialImageButton.transform), 240f, 80f, frame, "OpenSpecialImagePanel");
		CollectionButton(Build.Go("Locked", frame.specialImageButton.transform), 240f, 80f, frame, "ShowUnlockCondition");
		frame.specialImageButton.transform.localPosition = new Vector3(0f, -200f, 0f);
		return frame.gameObject;
	}

	/// <summary>
	/// The image fades in; a tap anywhere on it (above the frame's buttons) closes it.
	/// </summary>
	static GameObject CollectionSpecialImage ()
	{
		var panel = Build.Go("Special Image Panel", null, typeof(UIPanel)).AddComponent<SpecialImagePanel>();
		panel.image = Build.Add<UITexture>("Image", panel.transform);
		var fade = panel.gameObject.AddComponent<TweenAlpha>();
		fade.from = 0f;
		fade.duration = 0.3f;
		fade.enabled = false;
		panel.showTweens = new UITweener[] { fade };
		CollectionButton(Build.Go("Close", panel.transform), 640f, 800f, panel, "Close").GetComponent<UIWidget>().depth = 60;
		return panel.gameObject;
	}

	/// <summary>
	/// RarityStars switches each star to "True" (filled) or "False" (empty).
	/// </summary>
	static GameObject CollectionRarityStar ()
	{
		var star = Build.Go("Rarity Star", null, typeof(StateManager));
		Build.Add<UISprite>("True", star.transform).spriteName = "star_on";
		Build.Add<UISprite>("False", star.transform).spriteName = "star_off";
		return star;
	}

	/// <summary>
	/// The share button: DebuSNSButtonModifier fills its picture and message (from the character shown,
	/// or the enemy just discovered) and SNSButton posts them. Public for the discovery dialog's button.
	/// </summary>
	public static SNSButton ShareButton (Transform parent, DebuSNSButtonModifier.ShareType shareType, int depth = 50)
	{
		var share = Build.Add<UISprite>("Share", parent);
		share.depth = depth;
		Build.Box(share.gameObject, 160f, 80f);
		share.gameObject.AddComponent<DebuSNSButtonModifier>().shareType = shareType;
		return share.gameObject.AddComponent<SNSButton>();
	}

	/// <summary>
	/// A detail frame's character: its animator, which a tap switches to the next animation.
	/// </summary>
	static CharacterAnimator CollectionCharacter (Transform frame)
	{
		var character = Build.Go("Character", frame);
		character.transform.localPosition = new Vector3(0f, 200f, 0f);
		var spriteAnimator = character.AddComponent<SpriteAnimator>();
		spriteAnimator.Sprite = character.AddComponent<UISprite>();
		spriteAnimator.Sprite.depth = 50;
		spriteAnimator.SpriteAnimation = character.AddComponent<UISpriteAnimation>();
		var animator = character.AddComponent<CharacterAnimator>();
		animator.spriteAnimator = spriteAnimator;
		Build.Button(character, 300f, 300f, character.AddComponent<CharacterAnimationSwitcher>(), "SwitchAnimation");
		return animator;
	}

	static UILabel CollectionText (string name, Transform parent, float y)
	{
		var label = Build.Add<UILabel>(name, parent);
		label.transform.localPosition = new Vector3(0f, y, 0f);
		return label;
	}

	/// <summary>
	/// A button above the widgets of depth 0 left around the screens (the bin's).
	/// </summary>
	static GameObject CollectionButton (GameObject button, float width, float height, MonoBehaviour target, string method)
	{
		button.AddComponent<UIWidget>().depth = 50;
		Build.Button(button, width, height, target, method);
		return button;
	}

	/// <summary>
	/// The Android back key runs the screen's ScreenBack.
	/// </summary>
	static void CollectionBackKey (MonoBehaviour screen)
	{
		var back = screen.gameObject.AddComponent<AndroidBackButton>();
		back.target = screen;
		back.method = "ScreenBack";
	}
}
