/*
 * Drives the Home screen through the shared harness. Each test writes the hero's level and
 * experience onto a fresh save, marks the tutorial done and restarts, so Home builds from the
 * saved values. It then taps, waits and reads the scene. StartHome must run first in every test,
 * because the field, hero and staff that the helper properties read exist only once Home is on.
 * Dishes are put through the staff and eaten by tapping them. The level decides which field,
 * music, hero and staff appear, and a level-up leaves Home for the story or epilogue screen.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class HomeTests : GameTest
{
	/// <summary>
	/// Home after the tutorial, with the hero at that level and experience. The daily free booster
	/// is spent first, so that no daily bonus chest lies on the field where the taps go.
	/// </summary>
	void StartHome (int level = 1, long totalExp = 0)
	{
		Start();
		Run("step 3");
		// Written between the first start and the restart, so Home, which is built only after
		// Restart, reads these values back from the save.
		Models.Get<HeroModel>().level = level;
		Models.Get<HeroModel>().totalExp = totalExp;
		Get<Inventory>().freeEnemyBooster.Consume(1);
		// Saves them too.
		Get<TutorialManager>().Complete();
		// Restart quits and starts again on the same save folder; step 3 then wait 2 bring Home
		// up, as StartAfterTutorial does.
		Restart();
		Run("step 3", "wait 2");
	}

	/// <summary>
	/// Each read goes through Linker again, so after a restart or a field change it returns the
	/// current object, not one held from before.
	/// </summary>
	static Hero hero { get { return Get<HeroManager>().hero; } }

	static HomeField field { get { return Get<HomeFieldManager>().field; } }

	static string said { get { return Get<Staff>().speaker.textBalloon.label.text; } }

	static string Label (string name)
	{
		// Transform.Find looks only at direct children of the status widget, so the name must
		// match a child exactly; on a miss it returns null and GetComponent then throws.
		return Get<HeroStatusWidget>().transform.Find(name).GetComponent<UILabel>().text;
	}

	/// <summary>
	/// A tap on a point of the target's box where it is the nearest thing under the finger (the
	/// hero or another character may stand in front of a part of it).
	/// </summary>
	void Tap (Component target)
	{
		// Takes the first collider in the target or its children, so a target with several
		// colliders is tapped on that first box only.
		var b = target.GetComponentInChildren<Collider>().bounds;
		// Tries nine points, box centre first, then every mix of the 0.2 and 0.8 fractions; for a
		// box at min (0,0) of size (2,1) the order starts (1,0.5), (1,0.2), (1,0.8), (0.4,0.5).
		// Only x and y vary, and z stays at the box minimum.
		var point = new[] {0.5f, 0.2f, 0.8f}.SelectMany(x => new[] {0.5f, 0.2f, 0.8f}.Select(y => b.min + Vector3.Scale(b.size, new Vector3(x, y, 0f))))
			.First(p => Physics.RaycastAll(Camera.main.ScreenPointToRay(p))[0].collider.GetComponentInParent(target.GetType()) == target);
		Run("tap " + point.x + " " + point.y);
	}

	static Dish PutDish ()
	{
		Get<Staff>().PutDish();
		// Returns the dish in the last holder that has one; Last throws when no holder holds a
		// dish.
		return Get<DishTable>().dishHolders.Last(holder => holder.dish != null).dish;
	}

	[Fact]
	public void HomeBuildsTheFieldOfTheLevelWithItsMusicHeroAndStaff ()
	{
		// Seeded before StartHome so the random choices made while Home builds and runs repeat
		// from run to run.
		UnityEngine.Random.seed = 1;
		StartHome();
		var states = new List<string>();
		// Subscribed after Home is up, so only state changes from here on are recorded, and the
		// first of them is expected to be Walk.
		hero.onStateChanged += (sender, args) => states.Add(args.to);

		Assert.Equal("Classroom Field(Clone)", field.name);
		Assert.Contains(Engine.roots, root => root.name == "BGM Home 1(Clone)");
		Assert.Equal("Student", hero.metadata.name);
		Assert.Equal("Idle", hero.state);
		Assert.Equal("Clerk", Get<Staff>().metadata.name);
		Assert.Same(field.dishTable.staffMovableArea.transform, Get<Staff>().transform.parent);
		Run("wait 8");
		Assert.Equal("Walk", states.First());
		Assert.NotEqual(Vector3.zero, hero.transform.position);
	}

	[Fact]
	public void FieldsCycleWithTheLevelAndAFieldsHeroMayHaveItsOwnPrefab ()
	{
		// Level 6 gives the third field and its music, so the field follows the level rather than
		// staying on the first one.
		StartHome(6);
		Assert.Equal("Rooftop Field(Clone)", field.name);
		Assert.Contains(Engine.roots, root => root.name == "BGM Home 3(Clone)");
		Assert.Equal("Hero Chef(Clone)", hero.name);
		Assert.False(hero.metadata.isLocked);
		Assert.Equal("Waiter", Get<Staff>().metadata.name);
	}

	[Fact]
	public void TapOnTheFieldShowsTheTouchEffectAndTheHeroWalksThere ()
	{
		StartHome();
		var reached = Vector3.zero;
		hero.onStateChanged += (sender, args) => {
			if (args.from == "Walk To") {
				reached = hero.transform.position;
			}
		};
		// The tap's x and y are also the point the hero must reach, to within 0.05, once its Walk
		// To state ends.
		Run("tap 0.4 -0.4");
		Assert.NotNull(field.transform.Find("Touch Effect(Clone)"));
		Assert.Equal("Walk To", hero.state);
		Run("wait 2.5");
		Assert.True(Vector3.Distance(reached, new Vector3(0.4f, -0.4f, 0f)) < 0.05f);
	}

	[Fact]
	public void ABiteGivesExperienceAndTheEmptiedDishGoesAway ()
	{
		StartHome();
		var dish = PutDish();
		Tap(dish.dishSprite);
		Assert.Equal("Eat Dish", hero.state);
		Run("wait 1");

		// One bite gives 10 experience. Against the 100 needed at level 1, that shows as 0.1 on
		// the bar and as "10 / 100" in the label.
		Assert.Equal(10, Models.Get<HeroModel>().totalExp);
		Assert.Equal("+10kcal", field.GetComponentInChildren<ExpPopup>().valueLabel.text);
		Assert.Equal(0.1f, Get<ExpBar>().animator.progressBar.value, 3);
		Assert.Equal("10 / 100", Label("Exp"));
		// Assert.False uses Unity's bool conversion, which is false once the object is destroyed,
		// even though the reference is still held.
		Assert.False(dish);
		Assert.Null(field.dishTable.dishHolders[0].dish);
		Assert.Contains(said, new[] {"Eat up!", "Great!", "You can do it!"});
		Assert.NotEqual("Eat Dish", hero.state);
	}

	[Fact]
	public void DefeatingAnEnemyMakesTheStaffPutADish ()
	{
		StartHome();
		var enemy = Get<EnemyManager>().AddEnemyByRandom();
		// Waits up to 50 steps of a tenth of a second, five seconds in all, for the enemy to leave
		// Enter before it is tapped.
		for (var i = 0; i < 50 && enemy.stateManager.currentStateName == "Enter"; i++) {
			Run("wait 0.1");
		}
		Tap(enemy);
		Run("wait 1");
		Assert.NotNull(field.dishTable.dishHolders[0].dish);
		Assert.Equal("Here you go.", said);
	}

	[Fact]
	public void FullTablesUpgradeTheLowestDishAndCaloriesDoubleWithATicketAndAgainAfterTheFirstRound ()
	{
		StartHome(16, Constants.Level.CalcRequiredTotalExpFor(16));
		Get<Inventory>().gainExpTicket.Acquire(1);
		var dishes = Enumerable.Range(0, 3).Select(i => PutDish()).ToArray();
		Assert.Equal("40kc", dishes[0].calorieLabel.text);

		// The three earlier dishes fill the table, so this fourth PutDish ranks up the lowest
		// dish, the first one, from 1 to 2. Its calories double from 40kc to 80kc, while the
		// second dish stays at rank 1.
		PutDish();
		Assert.Equal(2, dishes[0].cache.rank);
		Assert.Equal("80kc", dishes[0].calorieLabel.text);
		Assert.Equal("Dish Gradeup", dishes[0].animation.playing);
		Assert.Equal(1, dishes[1].cache.rank);
	}

	[Fact]
	public void LevelUpShowsThePopupTheHeroLeavesForTheStoryAndEntersTheNextField ()
	{
		// The hero starts 95 of 100 toward level 2; one eaten dish adds 10, making 105 and level
		// 2.
		StartHome(1, 95);
		// This first dish is left uneaten so the end of the test can see it stay on the table
		// across the field change.
		PutDish();
		Tap(PutDish().dishSprite);
		Run("wait 1");
		Assert.Equal(2, Models.Get<HeroModel>().level);
		Assert.Equal("2", Label("Level"));
		Assert.Equal("Levelup", hero.state);
		Assert.NotNull(hero.GetComponentInChildren<LevelupPopup>());
		Run("wait 1");
		Assert.Equal("Exit", hero.state);
		Assert.Equal("See you!", said);
		Run("wait 1.5");
		Assert.Equal("Story", Get<ScreenRoot>().stateManager.currentStateName);

		// The story, once played, goes back to Home.
		Get<ScreenRoot>().ChangeScreen("Home");
		Assert.Equal("Gym Field(Clone)", field.name);
		Assert.Equal("Runner", hero.metadata.name);
		Assert.Equal("Enter", hero.state);
		Assert.False(Get<HomeScreen>().toucher.enabled);
		Run("wait 2");
		Assert.Same(field.movableArea.transform, hero.transform.parent);
		Assert.True(Get<HomeScreen>().toucher.enabled);
		Assert.Equal("Welcome!", said);
		// The dish left on the table is still the last field's.
		Assert.Equal("Rice Ball", field.dishTable.dishHolders[0].dish.metadata.name);
	}

	[Fact]
	public void LevellingUpToARoundsFirstLevelGoesToTheEpilogue ()
	{
		// Five below level 16's total, so one 10-experience bite crosses into 16, which leads to
		// Epilogue instead of Story.
		StartHome(15, Constants.Level.CalcRequiredTotalExpFor(16) - 5);
		Tap(PutDish().dishSprite);
		Run("wait 4");
		Assert.Equal(16, Models.Get<HeroModel>().level);
		Assert.Equal("Epilogue", Get<ScreenRoot>().stateManager.currentStateName);
		Assert.False(Get<ScreenMenu>().gameObject.activeSelf);

		// Back at Home (through the story), the hero enters; that also ends HomeScreen's static
		// level-up flag, which would make the next test's Home play the entrance.
		Get<ScreenRoot>().ChangeScreen("Home");
		Assert.Equal("Enter", hero.state);
	}

	[Fact]
	public void StatusWidgetShowsMaxLevelAndBoostersAndOpensTheStatusDialog ()
	{
		StartHome(Constants.Level.max, Constants.Level.CalcRequiredTotalExpFor(Constants.Level.max));
		Assert.Equal("Max", Label("Level"));
		Assert.Equal("0 / 3,000", Label("Exp"));
		Assert.Equal("x0", Label("Enemy Booster Count"));
		Run("click UIRoot/Screen Root/Home/Home(Clone)/Hero Status Widget/Status Button");
		Assert.NotNull(Get<AppDialogs>().root.Get("Hero Status Dialog"));
	}

	[Fact]
	public void LeavingHomeWhileTheStaffsIdleIsDueLogsNoException ()
	{
		StartHome();
		var staff = Get<Staff>();
		// Idle is forced so that its state component is the one the Invoke below reaches.
		staff.stateManager.ChangeState("Idle");
		// Due on the click's release frame, once Home has been left and before it is destroyed.
		staff.GetComponentInChildren<CharacterIdleState>().Invoke("Complete", Engine.step / 2f);
		Run("click UIRoot/Menu(Clone)/Collection", "wait 1");
		Assert.Equal("Collection", Get<ScreenRoot>().stateManager.currentStateName);
		// The log holds console output since the last Start, so any exception printed during the
		// screen change shows up as "Exception".
		Assert.DoesNotContain("Exception", log.ToString());
	}
}
