using UnityEngine;

/// <summary>
/// Home's prefabs: the screen with its managers and widgets, a field per FieldMetadata, the hero,
/// the staff, the dish, the popups, the voice object, the touch effect, the hero status dialog and
/// the dish atlases. Positions are in design pixels of the screen (world = pixels / 480).
/// </summary>
public static partial class Prefabs
{
	/// <summary>
	/// Dish sprites "1".."N"; a dish's grade steps up every 5 ranks up to N.
	/// </summary>
	const int homeDishGrades = 3;

	static partial void RegisterHome ()
	{
		Build.Prefab("Screens/Home", HomeScreenPrefab);
		foreach (var field in Resources.LoadAll<FieldMetadata>("Metadatas")) {
			Build.Prefab("Home FIelds/" + field.title + " Field", () => HomeFieldPrefab(field.title + " Field"));
		}
		foreach (var hero in Resources.LoadAll<HeroMetadata>("Metadatas")) {
			Build.Prefab("Character Prefabs/Hero Prefabs/" + (string.IsNullOrEmpty(hero.prefab) ? "Hero Default" : hero.prefab), HomeHero);
		}
		Build.Prefab("Character Prefabs/Staff Prefabs/Staff Default", HomeStaff);
		Build.Prefab("Dishes/Dish", HomeDish);
		foreach (var dish in Resources.LoadAll<DishMetadata>("Metadatas")) {
			Build.Prefab("Dish Atlases/" + dish.name + "/" + dish.name, HomeDishAtlas);
		}
		Build.Prefab("Home/Shadow", HomeShadow);
		Build.Prefab("Home/Exp Popup", HomeExpPopup);
		Build.Prefab("Home/Levelup Popup", HomeLevelupPopup);
		Build.Prefab("Home/Voice Object", () => Build.Go("Voice Object", null, typeof(AudioSource), typeof(AudioAutoDestroy)));
		Build.Prefab("Effects/Touch Effect", () => HomeSprite("Touch Effect", null, 0f, 0f, 300).gameObject.AddComponent<Destroyer>().gameObject);
		Build.Prefab("Dialogs/Hero Status Dialog", HomeHeroStatusDialog);
	}

	/// <summary>
	/// The Home screen: HomeScreen and the managers it drives, the toucher, the item shooter with its
	/// throwing areas off the screen's sides, and the widgets found through Linker.
	/// </summary>
	static GameObject HomeScreenPrefab ()
	{
		var screen = Build.Go("Home");
		var t = screen.transform;
		var home = Build.Linked<HomeScreen>(screen);
		home.fieldManager = Build.Linked<HomeFieldManager>("Field Manager", t);
		home.heroManager = Build.Linked<HeroManager>("Hero Manager", t);
		home.enemyManager = Build.Linked<EnemyManager>("Enemy Manager", t);
		home.staffManager = Build.Linked<StaffManager>("Staff Manager", t);
		home.dishManager = Build.Linked<DishManager>("Dish Manager", t);
		home.toucher = Build.Add<Toucher>("Toucher", t);
		// The back key asks to quit; the debug panel opens on a shake.
		var back = screen.AddComponent<AndroidBackButton>();
		back.target = home;
		back.method = "ScreenBack";
		screen.AddComponent<HomeDebug>();

		var shooter = Build.Add<AutoFieldItemShooter>("Auto Field Item Shooter", t);
		shooter.fieldItemShooter = shooter.gameObject.AddComponent<FieldItemShooter>();
		shooter.fieldItemShooter.shooter = shooter.gameObject.AddComponent<Shooter>();
		shooter.shootAreas = new[] {
			HomeArea("Shoot Area Left", shooter.transform, -400f, 200f, 40f, 200f),
			HomeArea("Shoot Area Right", shooter.transform, 400f, 200f, 40f, 200f),
		};
		home.autoFieldItemShooter = shooter;

		var exp = Build.Linked<ExpBar>("Exp Bar", t);
		exp.transform.localPosition = new Vector3(0f, 390f, 0f);
		exp.animator = HomeProgressBar(exp.gameObject);
		var gauge = Build.Linked<SensitivityGauge>("Sensitivity Gauge", t);
		gauge.transform.localPosition = new Vector3(0f, 365f, 0f);
		gauge.animator = HomeProgressBar(gauge.gameObject);

		// Level, experience and boosters; its buttons open the status dialog and spend a booster
		// (the tutorial unlocks the latter by its name).
		var status = Build.Linked<HeroStatusWidget>("Hero Status Widget", t);
		var s = status.transform;
		s.localPosition = new Vector3(0f, 440f, 0f);
		status._levelValueLabel = HomeLabel("Level", s, -250f, 0f);
		status._expValueLabel = HomeLabel("Exp", s, -80f, 0f);
		status._enemyBoosterCountLabel = HomeLabel("Enemy Booster Count", s, 260f, 0f);
		status.gainExpIconSprite = HomeSprite("Gain Exp Icon", s, 60f, 0f, 200);
		status.gainRarityIconSprite = HomeSprite("Gain Rarity Icon", s, 110f, 0f, 200);
		var open = HomeSprite("Status Button", s, -160f, 0f, 200).gameObject;
		Build.Button(open, 280f, 80f, status, "ShowHeroStatusDialog");
		var boost = HomeSprite("Consume Enemy Booster Button", s, 200f, 0f, 200).gameObject;
		Build.Box(boost, 100f, 80f);
		var reporter = boost.AddComponent<TouchReporter>();
		reporter.target = status;
		reporter.clickMethod = "ConsumeEnemyBooster";
		return screen;
	}

	static ProgressBarAnimator HomeProgressBar (GameObject go)
	{
		var animator = go.AddComponent<ProgressBarAnimator>();
		animator.progressBar = go.AddComponent<UIProgressBar>();
		return animator;
	}

	/// <summary>
	/// A field: the hero's movable area, the dish table with its holders and the staff's area behind
	/// them, the enemies' spawn areas off the sides, and the bin's place. Its depth container sorts
	/// the characters by height.
	/// </summary>
	static GameObject HomeFieldPrefab (string name)
	{
		var root = Build.Go(name);
		var t = root.transform;
		var field = root.AddComponent<HomeField>();
		root.AddComponent<PositionToDepthContainer>();
		field.movableArea = HomeArea("Movable Area", t, 0f, -60f, 560f, 420f);

		field.dishTable = Build.Linked<DishTable>("Dish Table", t);
		var table = field.dishTable.transform;
		table.localPosition = new Vector3(0f, 250f, 0f);
		field.dishTable.staffMovableArea = HomeArea("Staff Area", table, 0f, 80f, 400f, 40f);
		field.dishTable.dishHolderRoot = Build.Go("Dish Holders", table);
		field.dishTable.dishHolderRoot.transform.localPosition = Vector3.zero;
		for (var i = 0; i < 3; i++) {
			var holder = Build.Add<DishHolder>("Dish Holder " + (i + 1), field.dishTable.dishHolderRoot.transform);
			holder.transform.localPosition = new Vector3(-120f + 120f * i, 0f, 0f);
			holder.depth = 10;
		}

		field.enemySpawnAreas = new[] {
			HomeArea("Enemy Spawn Area Left", t, -400f, -60f, 40f, 300f),
			HomeArea("Enemy Spawn Area Right", t, 400f, -60f, 40f, 300f),
		};
		Build.Add<GomiBoxPosition>("Gomi Box Position", t).transform.localPosition = new Vector3(-250f, 200f, 0f);
		return root;
	}

	/// <summary>
	/// An Area of the given size, kept at its parent's origin with its box moved to the place.
	/// </summary>
	static Area HomeArea (string name, Transform parent, float x, float y, float width, float height)
	{
		var area = Build.Add<Area>(name, parent);
		area.transform.localPosition = Vector3.zero;
		var box = area.GetComponent<BoxCollider>();
		box.center = new Vector3(x, y, 0f);
		box.size = new Vector3(width, height, 0f);
		return area;
	}

	/// <summary>
	/// The hero: its chaser moves it, the body sprite animates, flips, sorts by depth and reports a
	/// tap (Hero.Touch); a state per behaviour, waiting inactive until entered.
	/// </summary>
	static GameObject HomeHero ()
	{
		var root = Build.Go("Hero");
		var hero = root.AddComponent<Hero>();
		hero.chaser = root.AddComponent<Chaser>();
		hero.animator = HomeBody(root, out hero.flip);
		Build.Box(hero.animator.gameObject, 120f, 160f);
		hero.blinkTweenColor = hero.animator.gameObject.AddComponent<TweenColor>();
		hero.blinkTweenColor.style = UITweener.Style.PingPong;
		hero.blinkTweenColor.enabled = false;
		var touch = hero.animator.gameObject.AddComponent<TouchReporter>();
		touch.target = hero;
		touch.clickMethod = "Touch";

		hero.sensitivityParticular = Build.Add<NGUIParticular>("Sensitivity Particular", root.transform);
		hero.sensitivityParticular.particle = HomeSprite("Sensitivity Particle", null, 0f, 0f, 0).gameObject;
		hero.sensitivityParticular.emitPerSecond = 4f;
		hero.sensitivityParticular.enabled = false;

		hero.stateManager = Build.Add<StateManager>("States", root.transform);
		hero.stateManager.defaultState = "Idle";
		var states = hero.stateManager.transform;
		Build.Off("Idle", states, typeof(CharacterIdleState));
		Build.Off("Walk", states, typeof(CharacterWalkState)).GetComponent<CharacterWalkState>()._bodyChaser = hero.chaser;
		Build.Off("Freeze", states);
		Build.Off("Touched", states, typeof(HeroTouchedState));
		Build.Off("Opinion", states, typeof(HeroCockyOpinionState));
		Build.Off("Walk To", states, typeof(HeroWalkToState));
		Build.Off("Attack Enemy", states, typeof(HeroAttackEnemyState));
		Build.Off("Eat Dish", states, typeof(HeroFindDishState));
		Build.Off("Enter", states, typeof(HeroEnterState));
		Build.Off("Exit", states, typeof(HeroExitState));
		Build.Off("Levelup", states, typeof(HeroLevelupState));
		return root;
	}

	/// <summary>
	/// A character's body: the animated sprite with its animator, a depth by its height and a flip
	/// that follows the character's moves.
	/// </summary>
	static CharacterAnimator HomeBody (GameObject character, out CharacterFlip flip)
	{
		var body = Build.Go("Body", character.transform);
		var spriteAnimator = body.AddComponent<SpriteAnimator>();
		spriteAnimator.Sprite = body.AddComponent<UISprite>();
		spriteAnimator.SpriteAnimation = body.AddComponent<UISpriteAnimation>();
		var animator = body.AddComponent<CharacterAnimator>();
		animator.spriteAnimator = spriteAnimator;
		body.AddComponent<PositionToDepth>();
		flip = body.AddComponent<CharacterFlip>();
		flip.character = character.transform;
		return animator;
	}

	/// <summary>
	/// The staff member: idles and walks in its area, and speaks through a text balloon.
	/// </summary>
	static GameObject HomeStaff ()
	{
		var root = Build.Go("Staff");
		var staff = Build.Linked<Staff>(root);
		var chaser = root.AddComponent<Chaser>();
		CharacterFlip flip;
		staff.animator = HomeBody(root, out flip);
		staff.speaker = root.AddComponent<CharacterSpeaker>();
		var balloon = Build.Add<TextBalloon>("Text Balloon");
		balloon.background = balloon.gameObject.AddComponent<UISprite>();
		balloon.label = HomeLabel("Label", balloon.transform, 0f, 0f);
		Build.Set(staff.speaker, "textBalloonPrefab", balloon);

		staff.stateManager = Build.Add<StateManager>("States", root.transform);
		staff.stateManager.defaultState = "Idle";
		Build.Off("Idle", staff.stateManager.transform, typeof(CharacterIdleState));
		Build.Off("Walk", staff.stateManager.transform, typeof(CharacterWalkState)).GetComponent<CharacterWalkState>()._bodyChaser = chaser;
		return root;
	}

	/// <summary>
	/// A dish: its sprite (tapped to eat it) and its calorie label; Animation plays the put and
	/// grade-up moves.
	/// </summary>
	static GameObject HomeDish ()
	{
		var root = Build.Go("Dish", null, typeof(Animation));
		var dish = root.AddComponent<Dish>();
		dish.dishSprite = root.AddComponent<DishSprite>();
		dish.dishSprite.sprite = HomeSprite("Sprite", root.transform, 0f, 0f, 10);
		Build.Box(dish.dishSprite.sprite.gameObject, 100f, 80f);
		dish.calorieLabel = HomeLabel("Calorie", root.transform, 0f, -60f);
		return root;
	}

	static GameObject HomeDishAtlas ()
	{
		var atlas = Build.Add<UIAtlas>("Atlas");
		for (var grade = 1; grade <= homeDishGrades; grade++) {
			atlas.spriteList.Add(new UISpriteData { name = grade.ToString(), width = 100, height = 80 });
		}
		return atlas.gameObject;
	}

	static GameObject HomeShadow ()
	{
		var shadow = Build.Add<Shadow>("Shadow");
		shadow.positionTracer = shadow.gameObject.AddComponent<PositionTracer>();
		shadow.image = shadow.gameObject.AddComponent<UISprite>();
		return shadow.gameObject;
	}

	/// <summary>
	/// "+Nkcal" over the eaten dish, gone after a second.
	/// </summary>
	static GameObject HomeExpPopup ()
	{
		var popup = Build.Add<ExpPopup>("Exp Popup");
		popup.valueLabel = HomeLabel("Value", popup.transform, 0f, 0f);
		popup.gameObject.AddComponent<Destroyer>();
		return popup.gameObject;
	}

	static GameObject HomeLevelupPopup ()
	{
		var popup = Build.Add<LevelupPopup>("Levelup Popup");
		popup.grid = Build.Add<UIGrid>("Grid", popup.transform);
		popup.labels = new[] {
			HomeLabel("Level", popup.grid.transform, 0f, 0f),
			HomeLabel("Up", popup.grid.transform, 0f, 0f),
		};
		popup.labels[0].text = "LEVEL";
		popup.labels[1].text = "UP!";
		popup.depth = 300;
		return popup.gameObject;
	}

	static GameObject HomeHeroStatusDialog ()
	{
		var dialog = Build.Add<AppDialog>("Hero Status Dialog");
		HomeSprite("Background", dialog.transform, 0f, 0f, 500);
		var close = HomeSprite("Close", dialog.transform, 0f, -200f, 501).gameObject;
		Build.Button(close, 200f, 100f, dialog, "Close");
		return dialog.gameObject;
	}

	static UILabel HomeLabel (string name, Transform parent, float x, float y)
	{
		var label = Build.Add<UILabel>(name, parent);
		label.transform.localPosition = new Vector3(x, y, 0f);
		return label;
	}

	static UISprite HomeSprite (string name, Transform parent, float x, float y, int depth)
	{
		var sprite = Build.Add<UISprite>(name, parent);
		sprite.transform.localPosition = new Vector3(x, y, 0f);
		sprite.depth = depth;
		return sprite;
	}
}
