/*
 * End-to-end xUnit tests that drive the game through text commands passed to Run, such as "step",
 * "wait", "tap" and "click". They check the tutorial state machine's phase, the screen root's
 * state and the open message dialog. Most tests begin with Start and PlayToHome, then close each
 * dialog with ok and wait with Until for the next one. Tap and Path turn scene objects into tap
 * points or click paths. The tests cover a full walkthrough, a pre-placed enemy, saving and
 * resuming, the epilogue and skipping.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
	/// <summary>
	/// Clicks the message dialog's OK button, which closes the dialog of the current phase.
	/// </summary>
	const string ok = "click UIRoot/Dialogs/Message Dialog/OK";

	/// <summary>
	/// The tutorial state machine's current state name, such as "Defeat Enemy" or "Completed";
	/// screen below reads the screen root's machine the same way.
	/// </summary>
	static string phase { get { return Get<TutorialManager>().stateManager.currentStateName; } }
	static string screen { get { return Get<ScreenRoot>().stateManager.currentStateName; } }
	/// <summary>
	/// Reads the arrow body's own active flag, not that of the arrow object.
	/// </summary>
	static bool arrowShown { get { return Get<TutorialArrow>().body.gameObject.activeSelf; } }

	/// <summary>The open message dialog's body.</summary>
	static string Dialog ()
	{
		// Null when no message dialog is open, which Until uses to detect the next tutorial step.
		var body = Program.Find("UIRoot/Dialogs/Message Dialog/Body");
		return body == null ? null : body.GetComponent<UILabel>().text;
	}

	/// <summary>Waits, half a second at a time, until the game is there.</summary>
	void Until (System.Func<bool> done)
	{
		// Checks before every wait, so it returns at once if done is already true; at most 40
		// half-second waits, 20 seconds in all.
		for (var i = 0; i < 40 && !done(); i++) {
			Run("wait 0.5");
		}
		// Checks once more, so a timeout fails the test here.
		Assert.True(done());
	}

	static string Path (Transform t)
	{
		// Recursion from the root down, e.g. a "Close" under "Dialog" under "UIRoot" gives
		// "UIRoot/Dialog/Close", the form that click commands take.
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}

	/// <summary>A tap where the object's collider is the first thing under the finger.</summary>
	void Tap (Component target)
	{
		// Tries nine fractions of the bounds, centre first; with min (100,200) and size (40,60)
		// the first point is (120,230). Each point goes to the main camera as a screen position
		// and is kept only if the ray's first hit is this collider; First throws if no point
		// qualifies.
		var b = target.collider.bounds;
		var point = new[] {0.5f, 0.2f, 0.8f}.SelectMany(x => new[] {0.5f, 0.8f, 0.2f}.Select(y => b.min + Vector3.Scale(b.size, new Vector3(x, y, 0f))))
			.First(p => { RaycastHit hit; return Physics.Raycast(Camera.main.ScreenPointToRay(p), out hit) && hit.collider == target.collider; });
		// Invariant culture keeps the decimal point a dot whatever the machine's locale.
		Run(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", point.x, point.y));
	}

	/// <summary>The prologue once typed out, then the first story to its end.</summary>
	void PlayToHome ()
	{
		// The prologue's first tap comes after its text has finished typing, so it closes the
		// prologue.
		Run("step 3", "wait 5", "tap 0 0", "step");
		// Three timed taps play the first story through to Home.
		Run("wait 4", "tap 0 0", "wait 4", "tap 0 0", "wait 4", "tap 0 0", "wait 1");
		Until(() => Dialog() != null);
	}

	[Fact]
	public void ANewSaveWalksEveryPhaseToTheEnd ()
	{
		Start();
		Run("step 3", "wait 2");
		Assert.Equal("Prologue", screen);
		Assert.False(Get<ScreenMenu>().gameObject.activeSelf);
		var text = Program.Find("UIRoot/Screen Root/Prologue/Prologue(Clone)/Text").GetComponent<UILabel>();
		// Two seconds in, the prologue is still typing, so only a short part of it shows.
		Assert.InRange(text.text.Length, 1, 10);
		// Closed only once the text is out.
		Run("tap 0 0", "step");
		Assert.Equal("Prologue", phase);
		Run("wait 4", "tap 0 0", "step");
		Assert.Equal("First Story", phase);
		Assert.Equal("Story", screen);
		// The story screen shows the bottom banner, checked through the log.
		Assert.Contains("BannerView.Show admob-common-bottom", log.ToString());

		Run("wait 4", "tap 0 0", "wait 4", "tap 0 0", "wait 4", "tap 0 0", "wait 1");
		Assert.Equal("Home", screen);
		Assert.Equal("Enter Hero", phase);
		Assert.Equal("Enter", Get<HeroManager>().hero.state);
		Until(() => Dialog() != null);
		Assert.Equal("Defeat Enemy", phase);
		Assert.Equal("Tap the enemy to chase it away.", Dialog());
		// The arrow stays hidden while a dialog covers the field.
		Assert.False(arrowShown);

		Run(ok, "wait 1");
		var enemy = Get<EnemyManager>().enemies.Single();
		Assert.Equal("Enemy Student", enemy.metadata.id);
		Assert.True(arrowShown);
		// The arrow sits within one unit above the enemy.
		Assert.InRange(Get<TutorialArrow>().transform.position.y, enemy.transform.position.y, enemy.transform.position.y + 1f);
		Tap(enemy.sprite);
		Until(() => Program.Find("UIRoot/Dialogs/Discover New Enemy Dialog") != null);
		Run("click UIRoot/Dialogs/Discover New Enemy Dialog/Close");
		Until(() => Dialog() != null);
		Assert.Equal("Eat Dish", phase);
		Assert.Equal("Tap the dish to eat it.", Dialog());

		Run(ok, "wait 1");
		// Exactly one holder carries a dish, and the arrow points at it.
		var holder = Get<DishTable>().dishHolders.Single(h => h.dish != null);
		Assert.Equal(holder.transform.position, Get<TutorialArrow>().transform.position);
		Tap(holder.dish.dishSprite.sprite);
		Until(() => Dialog() != null);
		Assert.Equal("Eating gives experience. Level up to grow.", Dialog());
		Run(ok);
		Until(() => Dialog() != null);
		Assert.Equal("Give Booster", phase);
		Assert.Equal("A chest appeared. Tap it to open.", Dialog());

		// Only the chest's reporter is unlocked.
		Run(ok, "wait 1");
		var chest = Get<FieldItems>().list.OfType<FieldItemTreasureChest>().Single();
		Assert.Equal(new[] {"Treasure Chest Body Sprite"}, TouchReporter.list.Where(r => !r.locker.isLocked).Select(r => r.name));
		Assert.True(arrowShown);
		Run("click " + Path(chest.bodySprite.transform), "wait 1");
		Assert.False(arrowShown);
		Assert.Equal("You found an enemy booster.", Dialog());
		Run(ok);
		Until(() => Dialog() != null);
		Assert.Equal("Use Booster", phase);
		Assert.Equal("Use the booster to call many enemies.", Dialog());

		Run(ok, "wait 1", "click " + Path(Get<HeroStatusWidget>().transform) + "/Consume Enemy Booster Button");
		Until(() => Dialog() != null);
		// Using the booster empties the inventory and brings more than one enemy.
		Assert.Equal(0, Get<Inventory>().enemyBooster.count);
		Assert.True(Get<EnemyManager>().enemies.Count > 1);
		Assert.False(arrowShown);
		Assert.Equal("That is all. Enjoy the game!", Dialog());
		Run(ok, "wait 1");
		Assert.Equal("Completed", phase);
		// Completion unlocks the models and brings back the menu.
		Assert.False(Models.Get<TutorialModel>().IsInTutorial);
		Assert.False(Models.locker.isLocked);
		Assert.False(arrowShown);
		Assert.Equal("Home", screen);
		Assert.True(Get<ScreenMenu>().gameObject.activeSelf);
		Run("click UIRoot/Menu(Clone)/Story", "step 2");
		Assert.Equal("Story", screen);
		// The first story's phase no longer counts a way back Home.
		var completed = log.ToString().Split("Tutorial Completed.").Length;
		Run("click UIRoot/Menu(Clone)/Story", "step 2");
		Assert.Equal("Home", screen);
		// An unchanged count means the second Story click went Home without completing again.
		Assert.Equal(completed, log.ToString().Split("Tutorial Completed.").Length);
	}

	[Fact]
	public void AnEnemyAlreadyOnTheFieldIsTheOneToDefeat ()
	{
		Start();
		Run("step 3", "wait 5", "tap 0 0", "step");
		Run("wait 4", "tap 0 0", "wait 4", "tap 0 0", "wait 4", "tap 0 0", "wait 1");
		Assert.Equal("Enter Hero", phase);
		// The enemy is added during Enter Hero, before the dialog opens; it stays the only enemy
		// and becomes the target.
		var enemy = Get<EnemyManager>().AddEnemyByRandom();
		Until(() => Dialog() != null);
		Run(ok, "wait 1");
		Assert.Same(enemy, Get<EnemyManager>().enemies.Single());
		Assert.True(Get<HomeScreen>().toucher.enabled);
		Assert.InRange(Get<TutorialArrow>().transform.position.y, enemy.transform.position.y, enemy.transform.position.y + 1f);
	}

	[Fact]
	public void EachPhaseIsSavedAndARestartResumesThere ()
	{
		Start();
		PlayToHome();
		Assert.Equal("Defeat Enemy", phase);
		// Snapshot of the save once Defeat Enemy has begun.
		var saved = File.ReadAllText(System.IO.Path.Combine(save, "data.json"));
		Assert.Contains("\"current\":20", saved);
		// Between phases the models are locked: nothing is saved.
		Models.Get<HeroModel>().totalExp = 50;
		Models.Save();
		Assert.Contains("cannot be saved", log.ToString());
		Assert.Equal(saved, File.ReadAllText(System.IO.Path.Combine(save, "data.json")));

		Restart();
		Run("step 3");
		Until(() => Dialog() != null);
		Assert.Equal("Defeat Enemy", phase);
		Assert.Equal("Home", screen);
		// Exp is 0 after the restart, so the 50 set while locked was never written.
		Assert.Equal(0, Models.Get<HeroModel>().totalExp);
		// No start entry for the first tutorial, so the restart resumed instead of starting over.
		Assert.DoesNotContain("Tutorial Started: id=1 ", log.ToString());
		Assert.Equal("Tap the enemy to chase it away.", Dialog());
		Assert.Equal("Enemy Student", Get<EnemyManager>().enemies.Single().metadata.id);
	}

	[Fact]
	public void TheEpilogueClosesOnceTypedOutAndTheStoryFollows ()
	{
		StartAfterTutorial();
		// The debug panel's level-up with its animation on: the hero leaves at level 16, a round's first.
		Run("shake", "gui 切り替え", "gui Lv.16", "gui Close");
		Until(() => screen == "Epilogue");
		Assert.False(Get<ScreenMenu>().gameObject.activeSelf);
		var text = Program.Find("UIRoot/Screen Root/Epilogue/Epilogue(Clone)/Text").GetComponent<UILabel>();
		// Still typing, so the first Close below only finishes the text and the epilogue stays.
		Assert.InRange(text.text.Length, 1, 33);
		Run("click UIRoot/Screen Root/Epilogue/Epilogue(Clone)/Close", "step");
		Assert.Equal("Epilogue", screen);

		Run("wait 4");
		Assert.Equal("One round eaten. A new one begins.", text.text);
		Run("click UIRoot/Screen Root/Epilogue/Epilogue(Clone)/Close", "step 2");
		Assert.Equal("Story", screen);
		Assert.True(Program.Find("UIRoot/Screen Root/Story/Story(Clone)/States/StoryPlayer").activeSelf);
	}

	[Fact]
	public void SkippingEndsThePhaseAtOnceAndEnemiesComeOverTime ()
	{
		Start();
		PlayToHome();
		Run(ok, "wait 1");
		Assert.True(arrowShown);
		// During the tutorial the Story button leaves the screen on Home.
		Run("click UIRoot/Menu(Clone)/Story", "step");
		Assert.Equal("Home", screen);

		Get<TutorialManager>().Complete();
		Run("step 2");
		Assert.Equal("Completed", phase);
		Assert.False(Models.Get<TutorialModel>().IsInTutorial);
		Assert.False(arrowShown);
		var spawned = 0;
		Get<EnemyManager>().didSpawnEnemy += e => spawned++;
		Run("wait 6");
		// After skipping, enemies arrive over time: exactly one spawn in six seconds.
		Assert.Equal(1, spawned);
		Run("click UIRoot/Menu(Clone)/Story", "step 2");
		Assert.Equal("Story", screen);
	}
}
