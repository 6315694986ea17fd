/*
 * Runs the home screen as a state. OnEnter subscribes to review, screen-capture, enemy and touch
 * events, then Initialize builds the field for the hero's level and places the hero, staff,
 * dishes, enemies and field items on it. Eating a dish adds experience, and a level-up takes the
 * hero through Enter and Exit transitions; their change events lock input and finally move on to
 * the Epilogue or Story screen. Time.timeScale is shared: capture and discovery dialogs set it to
 * 0, and their close handlers and OnExit set it back to 1.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public class HomeScreen : MonoBehaviour, IState
{
	public HomeFieldManager fieldManager;
	public HeroManager heroManager;
	public EnemyManager enemyManager;
	public StaffManager staffManager;
	public DishManager dishManager;
	public Toucher toucher;
	public AutoFieldItemShooter autoFieldItemShooter;
	
	
	public static string BGM = "BGM Home 0";
	
	private AppDialogs _appDialogs;
	private ScreenRoot _screenRoot;
	private HeroModel _heroModel;
	private Inventory _inventory;
	private UIPanel _screenEffectFront1;
	private LoadingBlocker _blocker;
	/// <summary>
	/// Static so it outlives this component: Levelup sets it, and the next HomeScreen to run
	/// Initialize plays the hero's Enter transition and clears it.
	/// </summary>
	private static bool isLevelup;
	
	public void OnEnter (System.Collections.Hashtable parameters)
	{
		Linker.Get<Reviews>().onClose += OnCloseReview;
		Linker.Get<ScreenCapture>().captureCamera = Camera.mainCamera;
		Linker.Get<ScreenCapture>().didCapture += DidCapture;
		Linker.Get<ScreenCapture>().willCapture += WillCapture;
		Linker.Get<ScreenCapture>().didFail += FailLoadImage;
		
		_blocker = Linker.Get<LoadingBlocker>();
		_screenEffectFront1 = UIPanel.list.Find(p => p.name.StartsWith("Screen Effect Layer +1"));
		
		// 参照
		_heroModel = Models.Get<HeroModel>();
		_screenRoot = Linker.Get<ScreenRoot>(); 
		_appDialogs = Linker.Get<AppDialogs>();
		_inventory = Linker.Get<Inventory>();
		
		// すずめの設定
		enemyManager.didSpawnEnemy += DidSpawnEnemy;
		enemyManager.didKillEnemy += DidKillEnemy;
		enemyManager.onEnemyEntering += OnEnemyEntering;
		enemyManager.onEnemyExiting += OnEnemyExiting;
		
		// タッチ時の挙動
		toucher.onTouch += OnTouchEnemy;
		// All three handlers share one touch event, and each looks for its own component type
		// above the touched collider, so one tap reaches every handler that matches.
		toucher.onTouch += OnTouchDish;
		toucher.onTouch += OnTouchFieldItem;
		
		// Runs last because it reads the hero model and the inventory fetched above.
		Initialize();
	}
	
	public void OnExit ()
	{
		var review = Linker.Get<Reviews>();
		if (review) {
			review.onClose -= OnCloseReview;
		}
		var screenCap = Linker.Get<ScreenCapture>();
		if (screenCap) {
			screenCap.didCapture -= DidCapture;
			screenCap.willCapture -= WillCapture;
			screenCap.didFail -= FailLoadImage;
		}
		
		// Resets the clock in case the screen is left while a capture or discovery dialog still
		// has time paused.
		Time.timeScale = 1.0f;
	}
	
	/// <summary>
	/// Flashes the screen and pauses the game for the capture; time resumes in FailLoadImage or
	/// when the captured-picture dialog closes. The flash image is hidden here and shown again in
	/// DidCapture.
	/// </summary>
	void WillCapture (string path)
	{
		Linker.Get<ScreenFlashEffect>().Flash();
		Time.timeScale = 0f;

		Linker.Get<ScreenFlashEffect>().flashImage.enabled = false;
	}
	
	/// <summary>
	/// Shows the captured texture in a dialog; time stays paused until the dialog's close handler
	/// sets it back to 1.
	/// </summary>
	void DidCapture (Texture2D tex)
	{
		Linker.Get<ScreenFlashEffect>().flashImage.enabled = true;

		var dialog = Linker.Get<AppDialogs>().root.Show<ScreenCapturedDialog>("Screen Captured Dialog", false);
		dialog.picture = tex;
		dialog.onClose += OnCloseCapturedDialog;
	}
	
	void FailLoadImage (System.Exception e)
	{
		Time.timeScale = 1;
	}
	
	void OnCloseCapturedDialog ()
	{
		Time.timeScale = 1;
	}

	/// <summary>
	/// The field is created first because the hero, staff and dishes are placed using its metadata
	/// and areas. During the tutorial no enemies are loaded or added, and the item shooter is
	/// configured but not started.
	/// </summary>
	void Initialize ()
	{
		fieldManager.Initialize();
		fieldManager.CreateField(_heroModel.level);
		fieldManager.field.dishTable.onEatDish += OnEatDish;
		Audios.PlayHomeBGM(fieldManager.metadata.order);
		
		heroManager.Initialize();
		heroManager.CreateHero(fieldManager.metadata.hero, fieldManager.field.movableArea);
		heroManager.hero.onStateChanging += HeroStateChanging;
		heroManager.hero.onStateChanged += HeroStateChanged;
		Linker.Get<SocialNetworks>().currentHeroMetadata = heroManager.currentMetadata;
		
		enemyManager.Initialize();
		
		staffManager.Initialize();
		staffManager.CreateStaff(fieldManager.metadata.staff
			, fieldManager.field.dishTable.staffMovableArea);
		
		dishManager.Initialize();
		dishManager.UpdateDish(fieldManager.metadata.dish);
		
		if (isLevelup) {
			// 今の時点ではシーンチェンジ前に上がっているので遷移中にレベルアップの演出を行う。
			heroManager.hero.Enter();
			isLevelup = false;
		}
		
		if (Models.Get<TutorialModel>().IsInTutorial) {
			// nop
		} else {
			enemyManager.LoadEnemy();
			enemyManager.AddEnemyByLeaveTime();
			enemyManager.StartAddEnemyByTime();
		}
		
		LoadFieldItems();
		autoFieldItemShooter.shootTargetAreas = new Area[]{fieldManager.field.movableArea};
		autoFieldItemShooter.interval = fieldManager.metadata.itemShootInterval;
		autoFieldItemShooter.treasureChestRate = fieldManager.metadata.treasureChestRate;
		if (!Models.Get<TutorialModel>().IsInTutorial) {
			autoFieldItemShooter.AutoShootStart();
		}
	}
	
	/// <summary>
	/// Outside the tutorial, when exactly one free enemy booster is held, a daily-bonus chest cache
	/// is added at a random point in the movable area and one booster is consumed; any other count
	/// adds no chest. Each stored cache then becomes an item under the movable area.
	/// </summary>
	void LoadFieldItems ()
	{
		// いったんリセット
		Linker.Get<FieldItems>().Clear();

		// 施錠アイテム設定
		if (Models.Get<TutorialModel>().IsInTutorial) {
			// nop
		} else if (_inventory.freeEnemyBooster.count == 1) {
			Linker.Get<FieldItems>().AddDailyBonusTreasureChestCache(
				fieldManager.field.movableArea.GetRandomPoint(0f));
			_inventory.freeEnemyBooster.Consume(1);
		}
		
		var fieldItems = Linker.Get<FieldItems>();
		var caches = Linker.Get<FieldItems>().ReadFieldItemCaches().ToArray();
		foreach (var cache in caches) {
			var item = fieldItems.NewFieldItem(fieldManager.field.movableArea.transform, cache);
			item.transform.localPosition = item.transform.localPosition; // 強制再設定
		}
	}
	
	void OnDestroy ()
	{
	}
	
	/// <summary>
	/// Ignored while any dialog is open or the loading blocker is enabled; GetComponentInParent
	/// lets a collider on a child of the enemy count as a touch on it.
	/// </summary>
	void OnTouchEnemy (object sender, Collider touched)
	{
		if (_appDialogs.root.dialogCount > 0) {
			return;
		}
		if (_blocker.enabled) {
			return;
		}
		var enemy = touched.GetComponentInParent<Enemy>();
		if (enemy) {
			heroManager.hero.FindEnemy(enemy);
		}
	}
	
	void OnTouchDish (object sender, Collider touched)
	{
		if (_appDialogs.root.dialogCount > 0) {
			return;
		}
		if (_blocker.enabled) {
			return;
		}
		var dish = touched.GetComponentInParent<Dish>();
		if (dish) {
			heroManager.hero.EatDish(dish);
		}
	}
	
	void OnTouchFieldItem (object sender, Collider touched)
	{
		if (_appDialogs.root.dialogCount > 0) {
			return;
		}
		if (_blocker.enabled) {
			return;
		}
		var fieldItem = touched.GetComponentInParent<FieldItem>();
		// Only field items that implement ITouchable react to a tap.
		if (fieldItem && fieldItem is ITouchable) {
			var touchable = fieldItem as ITouchable;
			touchable.Touch();
		}
	}
	
	void DidSpawnEnemy (Enemy enemy)
	{
		// nop
	}
	
	void DidKillEnemy (Enemy enemy)
	{
		Linker.Get<Enemies>().AddDefeatCount(enemy.metadata);
		_heroModel.totalKillEnemyCount++;
		
		// スタッフにお皿の補充を依頼する
		Linker.Get<Staff>().PutDish();
	}
	
	void OnEnemyEntering (object sender, EnemyManager.EnemyEnteringArgs args)
	{
		if (staffManager.staff) {
			staffManager.staff.Frighten();
		}
	}
	
	/// <summary>
	/// Only an enemy kind seen for the first time gets a dialog. It is marked discovered at once,
	/// so a later exit of the same kind queues nothing. The dialog runs now only if none is
	/// showing. Otherwise it waits: two new kinds leaving back to back show the first dialog and
	/// hold the second until the first closes.
	/// </summary>
	void OnEnemyExiting (object sender, EnemyManager.EnemyExitingArgs args)
	{
		var enemies = Linker.Get<Enemies>();
		if (enemies.IsNew(args.enemy.metadata)) {
			enemies.Discover(args.enemy.metadata);
			discoverDialogQueue.Enqueue(() => {
				// NOTE あまり難しいことはしたくないので、Timescaleを0にして笑ってこまかすようにする。
				//      Modalなウインドウを上げるのに比べて状態遷移系の事故りが減りそう、という理由。
				Time.timeScale = 0f;
				var dialog = _appDialogs.root.Show<DiscoverNewEnemyDialog>("Discover New Enemy Dialog", false);
				dialog.Initialize(args.enemy.metadata);
				dialog.onClose += OnCloseDiscoverNewEnemyDialog;
			});
			
			if (_appDialogs.root.Get("Discover New Enemy Dialog") == null) {
				// 慎重に排他。あまり難しいことはしたくない。
				discoverDialogQueue.Dequeue().Invoke();
			}
		}
	}
	
	/// <summary>
	/// Resumes time, then the next queued action, if any, pauses it again and shows its dialog.
	/// </summary>
	void OnCloseDiscoverNewEnemyDialog ()
	{
		Time.timeScale = 1f;
		
		if (discoverDialogQueue.Count > 0) {
			// 次がある
			discoverDialogQueue.Dequeue().Invoke();
		}
	}
	
	readonly float ATTACK_SLOWMOTION_DURATION = 0.6f;
	
	IEnumerator Freezer ()
	{
		Time.timeScale = 0.01f;
		yield return
			StartCoroutine(RealtimeCoroutine.WaitForSeconds(ATTACK_SLOWMOTION_DURATION));
		Time.timeScale = 1f;
	}
	
	/// <summary>
	/// The bite's experience goes to LevelUpManager, which may raise several levels but only
	/// reports whether any happened. A popup then appears at the dish, shifted up to 50 units
	/// either way, and the bar updates at once. Levelup runs last.
	/// </summary>
	void OnEatDish (Dish dish)
	{
		// 取得
		var exp = dish.Bite();
		
		// レベルアップ判定
		var isUp = LevelUpManager.AddExp(exp);
		
		// UI
		var popup = Instantiate(
			Resources.Load<GameObject>("Home/Exp Popup")
		) as GameObject;
		popup.transform.parent = fieldManager.field.transform;
		popup.transform.localScale = Vector3.one * 1.2f;
		popup.transform.position =
			dish.transform.TransformPoint(new Vector3(Random.Range(-50f, 50f), 0f, 0f));
		var expPopup = popup.GetComponent<ExpPopup>();
		expPopup.exp = exp;
		
		Linker.Get<ExpBar>().InstantUpdate();
		
		staffManager.staff.NotifyEatDish();
		
		// レベルアップ時
		if (isUp) {
			Levelup();
		}
	}
	
	/// <summary>
	/// args.to holds the hero's next state. Both Enter and Exit darken the screen and move the hero
	/// onto the front effect panel; only Exit also refreshes the hero's depth and tells the staff.
	/// </summary>
	void HeroStateChanging (object sender, StateChangingEventArgs args)
	{
		// トランジション開始と共に状態遷移を開始する。
		// ボタンを切って、タッチも効かないようにしておく。
		if (args.to == "Enter") {
			SetLockButtons(true);
			toucher.enabled = false;
			Linker.Get<ScreenDarkChangeEffect>().Play(null);
			// レベルアップ演出をバックライト向こう側にやる。
			heroManager.hero.transform.parent = _screenEffectFront1.transform;
			
		} else if (args.to == "Exit") {
			SetLockButtons(true);
			toucher.enabled = false;
			Linker.Get<ScreenDarkChangeEffect>().Play(null);
			// leave演出をバックライト向こう側にやる。
			heroManager.hero.transform.parent = _screenEffectFront1.transform;
			heroManager.hero.RefreshDepth();
			
			staffManager.staff.NotifyHeroExit();
		}
	}

	/// <summary>
	/// args.from holds the state just finished. After Enter, input and the hero's place in the
	/// movable area are restored. After Exit, buttons unlock but touch stays off, because the
	/// screen changes and all dialogs are cleared.
	/// </summary>
	void HeroStateChanged (object sender, StateChangedEventArgs args)
	{
		if (args.from == "Enter") {
			SetLockButtons(false);
			toucher.enabled = true;
			
			Linker.Get<ScreenDarkChangeEffect>().Hide();
			
			// もとに戻す。
			heroManager.hero.transform.parent = fieldManager.field.movableArea.transform;
			heroManager.hero.RefreshDepth();
			
			// The review prompt appears only once the tutorial is past the Levelup20 step and the
			// player has not opted out; it offers a reward only while none has been given.
			if (Models.Get<TutorialModel>().current > TutorialModel.Steps.Levelup20) {
				// レビュー
				if (!Linker.Get<Reviews>().neverShow) {
				var givable = !Linker.Get<Reviews>().rewardGiven;
				Linker.Get<Reviews>().Show("levelup", givable);
				}
			}
			
			staffManager.staff.NotifyHeroEnter();
		} else if (args.from == "Exit") {
			SetLockButtons(false);
			
			// もとに戻す。
			heroManager.hero.transform.parent = fieldManager.field.movableArea.transform;

			// On a round's first level the Epilogue screen runs first and its onFinish leads on to
			// Story; otherwise Story opens directly with its selection skipped.
			if (_heroModel.isRoundFirstLevel) {
				// エピローグA、エピローグBのいずれかへ進む
				Linker.Get<AdMobBanners>().Hide();
				Linker.Get<ScreenMenu>().Hide();
				var screen = Linker.Get<ScreenRoot>().TryChangeScreen("Epilogue", null);
				var epilogueScreen = screen.GetComponentInChildren<EpilogueScreen>();
				epilogueScreen.onFinish += OnFinishEpilogue;
			} else {
				// 種まきへ進む
				_screenRoot.ChangeScreen("Story", new Hashtable {{"skip_selection", true}});
			}
			
			Linker.Get<ScreenDarkChangeEffect>().Hide();
			_appDialogs.root.Clear();
		}
	}
	
	void OnFinishEpilogue ()
	{
		// 種まきへ進む
		_screenRoot.ChangeScreen("Story", new Hashtable {{"skip_selection", true}});
	}
	
	/// <summary>
	/// The flag makes the next Initialize play the hero's Enter transition; clearing dialogs
	/// removes any that are open.
	/// </summary>
	public void Levelup ()
	{
		isLevelup = true;
		heroManager.hero.Levelup();
		_appDialogs.root.Clear();
	}
	
	void SetLockButtons (bool locked)
	{
		foreach (var item in ScreenChangeButton.list) {
			if (locked) {
				item.locker.Lock(this);
			} else {
				item.locker.Unlock(this);
			}
		}
	}
	
	void OnCloseReview (object sender, Reviews.ReviewEventArgs args)
	{
		// Never or Confirmed both stop future prompts. The reward is given only on Confirmed when
		// the prompt offered it, and rewardGiven then stops later prompts from offering one.
		if (args.response == ReviewRequestWindow.UserResponse.Never
		    || args.response == ReviewRequestWindow.UserResponse.Confirmed) {
			Linker.Get<Reviews>().neverShow = true;
		}
		if (args.response == ReviewRequestWindow.UserResponse.Confirmed
		    && args.giveReward) {
			Linker.Get<Inventory>().enemyBooster.Acquire(1);
			Linker.Get<HeroStatusWidget>().Refresh();
			Linker.Get<Reviews>().rewardGiven = true;
		}
	}
	
	public void ScreenBack ()
	{
		Linker.Get<AdMobInterstitials>().Show("Common Interstitial");
		var dialog = Linker.Get<AppDialogs>().root.Show<ConfirmDialog>("Confirm Dialog", false);
		dialog.title = Localization.Get("QUIT_WINDOW_TITLE");
		dialog.body = Localization.Get("QUIT_WINDOW_BODY");
		dialog.yes = Localization.Get("QUIT_WINDOW_YES");
		dialog.no = Localization.Get("QUIT_WINDOW_NO");
		dialog.onSelect += (bool yes) => {
			if (yes) {
				Quit();
			} else {
				// nop
			}
		};
	}
	
	public static void Quit ()
	{
		Application.Quit();
	}
	
	/// <summary>
	/// Pending discovery dialogs, first in first out; each action pauses time and shows one dialog.
	/// </summary>
	private Queue<System.Action> discoverDialogQueue = new Queue<System.Action>();
}
