/*
 * Checks the debug window opened by the shake command. It covers the home panel's interval,
 * unlock, booster, dish and level buttons, the level-up toggle, the common panel's version, time
 * scale, tutorial skip and data drop, and the sprite performance tester. Buttons are pressed by
 * caption through gui commands, and Shown reads a status value from the lines that a bare gui
 * command returns. screen and tester look up the state manager and the tester at every use, so
 * they stay valid across restarts.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DebugTests : GameTest
{
	static string screen { get { return Get<ScreenRoot>().stateManager.currentStateName; } }

	static SpritePerformanceTester tester { get { return Object.FindObjectOfType<SpritePerformanceTester>(); } }

	/// <summary>
	/// The text shown beside a label of the debug window ("Label: status" then "Label: ...").
	/// </summary>
	string Shown (string label)
	{
		// The value is on the line after its label's line. For a label "fps" followed by "Label:
		// 30", the result is "30".
		var drawn = Run("gui").Split('\n').ToList();
		return drawn[drawn.IndexOf("Label: " + label) + 1].Substring("Label: ".Length);
	}

	[Fact]
	public void HomePanelSetsTheIntervalUnlocksAddsBoostersUpgradesDishesAndSetsTheLevel ()
	{
		StartAfterTutorial();
		Get<Staff>().PutDish();
		var dish = Get<DishTable>().dishHolders.First(holder => holder.dish != null).dish;
		var rank = dish.cache.rank;
		var boosters = Get<Inventory>().enemyBooster.count;
		// Before the shake the window draws nothing but a newline.
		Assert.Equal("\n", Run("gui"));
		Run("shake", "gui spawn interval=0.5", "gui 全てのキャラクター開放", "gui EnemyBooster 50個", "gui 飯のレベルを上げる");

		Assert.Equal(0.5f, Get<EnemyManager>().intervalSpawnEnemy);
		Assert.All(Metadatas.SeekAssignables<CharacterMetadata>(), m => Assert.False(m.isLocked));
		Assert.Equal(boosters + 50, Get<Inventory>().enemyBooster.count);
		Assert.Equal("x" + (boosters + 50), Get<HeroStatusWidget>()._enemyBoosterCountLabel.text);
		// The dish button raises the rank by exactly 100.
		Assert.Equal(rank + 100, dish.cache.rank);

		Run("gui Lv.5", "step 3");
		Assert.Equal(5, Models.Get<HeroModel>().level);
		Assert.Equal(Constants.Level.CalcRequiredTotalExpFor(5), Models.Get<HeroModel>().totalExp);
		// With the level-up toggle off, a level button ends on Story. The next test shows that
		// with the toggle on it stays on Home and plays Levelup.
		Assert.Equal("Story", screen);
	}

	[Fact]
	public void WithTheLevelUpToggleOnALevelButtonPlaysTheLevelUpOnHome ()
	{
		StartAfterTutorial();
		Run("shake", "gui 切り替え");
		Assert.Equal("ON", Shown("レベルアップ演出"));
		Run("gui Lv.3", "step 3");
		Assert.Equal(3, Models.Get<HeroModel>().level);
		Assert.Equal("Levelup", Get<HeroManager>().hero.state);
		Assert.Equal("Home", screen);
	}

	[Fact]
	public void CommonPanelShowsTheVersionSetsTheTimeScaleAndSkipsTheTutorial ()
	{
		Start();
		// These waits and taps move the prologue forward while staying inside the tutorial, so the
		// skip below has a tutorial to end.
		Run("step 3", "wait 7", "tap 0 0", "step");
		Run("wait 4", "tap 0 0", "wait 4", "tap 0 0", "wait 4", "tap 0 0", "wait 1");
		Assert.True(Models.Get<TutorialModel>().IsInTutorial);
		Run("shake", "gui 共通");
		Assert.Equal(App.status.bundleVersion, Shown("Bundle Display Version"));
		Assert.Equal(App.status.bundleVersion, Shown("Version Code"));
		Run("gui timescale=0.25");
		Assert.Equal(0.25f, Time.timeScale);

		Run("gui Skip Tutorial", "step 3");
		Assert.False(Models.Get<TutorialModel>().IsInTutorial);
		// The skip must also release the model lock. A locked model is not saved, and the restart
		// below could not then come back to Home.
		Assert.False(Models.locker.isLocked);
		Restart();
		Run("step 3", "wait 2");
		Assert.Equal("Home", screen);
		Assert.False(Models.Get<TutorialModel>().IsInTutorial);
	}

	[Fact]
	public void DropAllDataLocksTheModelsDeletesTheSaveAndQuitsAndTheNextStartIsANewGame ()
	{
		StartAfterTutorial();
		Run("shake", "gui 共通", "gui Drop All Data & Quit");
		// The drop leaves the models locked, so nothing writes data.json back before the requested
		// quit.
		Assert.True(Engine.quitRequested);
		Assert.True(Models.locker.isLocked);
		Assert.False(File.Exists(Path.Combine(save, "data.json")));

		Start();
		Run("step 3", "wait 2");
		Assert.Equal("Prologue", screen);
		Assert.True(Models.Get<TutorialModel>().IsInTutorial);
	}

	[Fact]
	public void PerformanceTestSpawnsTheChosenSpriteInItsAreaUntilStopped ()
	{
		Start();
		Run("step 3", "shake", "gui Uni2D", "gui Swap");
		Assert.Equal("Uni2D Swap", Shown("selected"));
		Run("gui Start", "step");
		Assert.Equal("please wait...", Shown("status"));
		Run("wait 2");
		// At the 30 fps asserted below, two seconds spawn between 20 and 40 sprites, and the count
		// label must match the tester.
		Assert.InRange(tester.count, 20, 40);
		var shown = Shown("count");
		Assert.Equal(tester.count.ToString(), shown);
		Assert.Equal(30, float.Parse(Shown("fps")), 0.01);
		var spawned = tester.transform.Cast<Transform>().ToArray();
		Assert.Equal(tester.count, spawned.Length);
		Assert.All(spawned, t => Assert.Equal("Uni2D Swap(Clone)", t.name));
		var area = tester._area.collider.bounds;
		// Every spawned clone is a child of the tester and lies inside its area's collider bounds.
		Assert.All(spawned, t => Assert.True(area.Contains(t.position)));

		Run("gui Stop!");
		var count = tester.count;
		// Stop logs the count it interrupted at, and the count label still shows it a second
		// later.
		Assert.Contains("INTERRUPT: count=" + count, log.ToString());
		Run("wait 1");
		Assert.Equal(count.ToString(), Shown("count"));
	}

	[Fact]
	public void PerformanceTestEndsWhenTheFrameRateFallsUnderItsThreshold ()
	{
		Start();
		Run("step 3", "shake", "gui Start", "wait 2");
		try {
			// A slower device: frames of 1/15 s.
			Engine.step = 1f / 15f;
			Run("wait 2");
			var count = tester.count;
			Run("wait 1");
			// With frames of 1/15 s the test ends within two seconds: the count stops growing, the
			// status reads Done and the fps display is disabled.
			Assert.Equal(count, tester.count);
			Assert.Equal(" Done.", Shown("status"));
			Assert.False(tester.fps.enabled);
		} finally {
			// finally restores the 1/30 s step that the other tests run at, even when an assertion
			// fails.
			Engine.step = 1f / 30f;
		}
	}
}
