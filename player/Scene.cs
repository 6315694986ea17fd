using UnityEngine;
using static Build;

/// <summary>
/// The scene the start builds: every object the game finds through Linker.Get, FindObjectOfType,
/// Models, Metadatas, UIRoot and UIPanel, each with just the components and fields the code looks
/// up. Roots are built inactive, so that Linker targets and fields are set before Awake, and are
/// switched on together; the boot object follows after the first frame, as a second scene would.
/// </summary>
public static class Scene
{
	/// <summary>
	/// UIRoot's scale, as NGUI sets it: a design height of 960 spans the world's -1..1, the scale
	/// ViewHelper.scaleRate assumes.
	/// </summary>
	public const float uiScale = 2f / 960f;

	/// <summary>
	/// The screens, ScreenRoot's states; each loads "Screens/<name>".
	/// </summary>
	public static readonly string[] screens = {
		"Home", "Story", "Collection", "Collection Detail", "Shop", "Prologue", "Epilogue"
	};

	public static void Build ()
	{
		Prefabs.Register();

		var roots = new[] {
			ModelsRoot(),
			Off("Metadatas", null, typeof(Metadatas)),
			Singletons(),
			UI(),
			Linked<PlayerTracker>(Off("Player Tracker")).gameObject,
			Off("Local Push Notification", null, typeof(LocalPushNotification)),
			Off("Version Up Review Request Setting Reset", null, typeof(VersionUpReviewRequestSettingReset)),
			// The Zucks conversion measure with the Zucks ads switch, which names its object ZucksMeasure.
			Off("ZucksMeasure", null, typeof(ZucksMeasure), typeof(ZucksAds)),
			Prefabs.DevelopDebugRoot(),
		};
		foreach (var root in roots) {
			root.SetActive(true);
		}

		Engine.Frame();
		Boot(roots[3].transform);
	}

	/// <summary>
	/// Models with its storage and the models it saves (every IModel on it).
	/// </summary>
	static GameObject ModelsRoot ()
	{
		var go = Off("Models");
		var storage = go.AddComponent<DataStorage>();
		storage.fileName = "data";
		go.AddComponent<Models>().storage = storage;
		go.AddComponent<CountModel>();
		go.AddComponent<LockedModel>();
		go.AddComponent<HeroModel>();
		go.AddComponent<CacheModel>();
		go.AddComponent<TutorialModel>();
		go.AddComponent<FieldWaveModel>();
		return go;
	}

	/// <summary>
	/// The services found by Linker.Get. Inventory comes first: PurchaseProducts looks it up in
	/// Awake.
	/// </summary>
	static GameObject Singletons ()
	{
		var root = Off("Singletons");
		var t = root.transform;
		Linked<Inventory>("Inventory", t);
		Linked<Enemies>("Enemies", t);
		Linked<FieldItems>("Field Items", t);
		Linked<WebSetting>("Web Setting", t);
		Linked<Reviews>("Reviews", t);
		Linked<SocialNetworks>("Social Networks", t);
		Linked<Audios>("Audios", t);
		Linked<AdMobBanners>("AdMob Banners", t).units = new[] {
			new AdMobBanners.Unit { name = "Common Bottom", adUnitId = "admob-common-bottom" },
		};
		Linked<AdMobInterstitials>("AdMob Interstitials", t).units = new[] {
			new AdMobInterstitials.Unit { name = "Common Interstitial", adUnitId = "admob-common-interstitial" },
		};
		Linked<Tapjoys>("Tapjoys", t);
		// Initializes Unity Ads, VideoAdDialog's second video network.
		Add<UnityAdsNetwork>("Unity Ads Network", t).androidSettings = new UnityAdsNetwork.Settings { gameId = "local-unity-ads-game-id" };

		// StoryManager hides the Zucks banners: back to the default state, which shows none.
		var zucks = Linked<ZucksBanners>("Zucks Banners", t);
		var banners = zucks.gameObject.AddComponent<StateManager>();
		banners.defaultState = "None";
		Off("None", zucks.transform);
		Set(zucks, "_stateManager", banners);

		// PurchaseProducts switches its stores to "Android" in Start.
		var purchase = Linked<PurchaseProducts>("Purchase Products", t);
		purchase.stores = Add<StateManager>("Stores", purchase.transform);
		Off("Android", purchase.stores.transform, typeof(AndroidStore));

		// States wait inactive until entered. A state per phase; TutorialManager orders them by
		// their phase's id.
		var tutorial = Linked<TutorialManager>("Tutorial Manager", t);
		tutorial.stateManager = tutorial.gameObject.AddComponent<StateManager>();
		var phases = tutorial.transform;
		Off("Prologue", phases, typeof(TutorialPhasePrologue));
		Off("First Story", phases, typeof(TutorialPhaseFirstStory));
		Off("Enter Hero", phases, typeof(TutorialPhaseEnterHero));
		Off("Defeat Enemy", phases, typeof(TutorialPhaseDefeatEnemy));
		Off("Eat Dish", phases, typeof(TutorialPhaseEatDish));
		Off("Give Booster", phases, typeof(TutorialPhaseGiveBooster));
		Off("Use Booster", phases, typeof(TutorialPhaseUseBooster));
		Off("Completed", phases, typeof(TutorialPhaseCompleted));
		return root;
	}

	/// <summary>
	/// UIRoot: the camera, the screens and the layers above them.
	/// </summary>
	static GameObject UI ()
	{
		var root = Off("UIRoot", null, typeof(UIRoot), typeof(UIPanel));
		var t = root.transform;

		var camera = Go("Camera", t, typeof(Camera), typeof(UICamera));
		camera.tag = "MainCamera";
		Linked<ScreenCapture>(camera).captureCamera = camera.GetComponent<Camera>();
		// The bottom corners' buttons, beside the menu's: a capture of the screen (Home shows the
		// picture) and the other apps' link.
		var capture = Add<UISprite>("Capture Button", t);
		capture.transform.localPosition = new Vector3(300f, -420f, 0f);
		Button(capture.gameObject, 40f, 100f, camera.GetComponent<ScreenCapture>(), "Capture");
		var apps = Add<UISprite>("Other Apps Button", t);
		apps.transform.localPosition = new Vector3(-300f, -420f, 0f);
		Box(apps.gameObject, 40f, 100f);
		apps.gameObject.AddComponent<MivenoAppButton>();

		var screenRoot = Go("Screen Root", t, typeof(StateManager), typeof(ScreenRoot), typeof(ChangeScreenEventRegister));
		Linked<ScreenRoot>(screenRoot);
		foreach (var name in screens) {
			Off(name, screenRoot.transform, typeof(ScreenState));
		}

		// The bin the litter is thrown into, where the Home fields' GomiBoxPosition puts it.
		var gomiBox = Linked<GomiBox>("Gomi Box", t);
		var body = Go("Body", gomiBox.transform);
		gomiBox.bodySprite = body.AddComponent<UISprite>();
		body.AddComponent<PositionToDepth>();
		Box(body, 120f, 160f);
		// A tap on the bin empties it.
		var clean = body.AddComponent<TouchReporter>();
		clean.target = gomiBox;
		clean.clickMethod = "Clean";
		gomiBox.bodySwingAnimator = body.AddComponent<SwingAnimator>();
		gomiBox.cleanParticular = Add<NGUIParticular>("Clean Particular", gomiBox.transform);
		gomiBox.cleanParticular.particle = Resources.Load<GameObject>("Effects Clean Particular");
		gomiBox.cleanParticular.emitParent = gomiBox.transform;
		gomiBox.cleanParticular.emitPerSecond = 10f;
		// Placed once its children are in, which keep their world place as they are parented.
		gomiBox.transform.localPosition = new Vector3(-250f, 200f, 0f);

		var effects = Go("Screen Effect Layer", t, typeof(UIPanel)).transform;
		var dark = Linked<ScreenDarkChangeEffect>("Screen Dark Change Effect", effects);
		dark.darkImage = Add<UISprite>("Dark Image", dark.transform);
		var flash = Linked<ScreenFlashEffect>("Screen Flash Effect", effects);
		flash.flashImage = Add<UISprite>("Flash Image", flash.transform);
		// Home puts the hero here while the screen is dark, so it shows above the dark image.
		Go("Screen Effect Layer +1", t, typeof(UIPanel));

		var arrow = Linked<TutorialArrow>("Tutorial Arrow", t);
		arrow.body = Add<UISprite>("Body", arrow.transform).transform;
		Set(arrow, "_circleMove", arrow.body.gameObject.AddComponent<CircleMove>());

		var dialogs = Linked<AppDialogs>("Dialogs", t);
		dialogs.gameObject.AddComponent<UIPanel>();
		dialogs.root = dialogs.gameObject.AddComponent<AppDialogsRoot>();

		// Covers the screen (topmost, catching taps) until boot switches it off.
		var blocker = Linked<LoadingBlocker>("Loading Blocker", t);
		blocker.blocker = Go("Blocker", blocker.transform);
		blocker.blocker.AddComponent<UISprite>().depth = 10000;
		Box(blocker.blocker, 640f, 960f);
		// Scaled once its children are in, so that they keep a local scale of 1, as in the scene.
		root.transform.localScale = Vector3.one * uiScale;
		return root;
	}

	/// <summary>
	/// The boot object, made after the first frame under UIRoot: BootScreen loads the save and the
	/// metadata in Awake and walks its loading hero, then builds the menu and starts the tutorial.
	/// </summary>
	static void Boot (Transform uiRoot)
	{
		var boot = Off("Boot", uiRoot);
		var hero = Go("Loading Hero", boot.transform);
		var spriteAnimator = hero.AddComponent<SpriteAnimator>();
		spriteAnimator.Sprite = hero.AddComponent<UISprite>();
		spriteAnimator.SpriteAnimation = hero.AddComponent<UISpriteAnimation>();
		var characterAnimator = hero.AddComponent<CharacterAnimator>();
		characterAnimator.spriteAnimator = spriteAnimator;
		boot.AddComponent<BootScreen>().animator = characterAnimator;
		boot.SetActive(true);
	}
}
