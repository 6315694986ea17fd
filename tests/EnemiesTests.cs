/*
 * Plays the home field to check enemy behaviour. It covers timed spawning up to a wave and
 * restoring it on restart, entry into the movable area, catch-up spawns after time away, kinds
 * chosen by hero level and rarity ticket, appeals and litter, tapping enemies down, discovery
 * dialogs, and the booster purchase. manager and Kind look up the enemy manager and an enemy's
 * metadata by name. Tap finds a point on an enemy whose first ray hit belongs to that enemy, so
 * overlapping sprites do not take the tap. Tests subscribe to didSpawnEnemy, stateChanged or
 * onFinish before waiting, then assert on what the handlers collected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemiesTests : GameTest
{
	const string booster = "click UIRoot/Screen Root/Home/Home(Clone)/Hero Status Widget/Consume Enemy Booster Button";
	const string closeDialog = "click UIRoot/Dialogs/Discover New Enemy Dialog/Close";

	static EnemyManager manager { get { return Get<EnemyManager>(); } }

	static EnemyMetadata Kind (string name)
	{
		return Metadatas.GetMetadatas<EnemyMetadata>().First(m => m.name == name);
	}

	/// <summary>
	/// Taps a point of the enemy's body where it is the nearest thing under the finger.
	/// </summary>
	void Tap (Enemy enemy)
	{
		// Tries nine points in the collider bounds, measured from the minimum corner: x at 0.5,
		// 0.2 and 0.8 of the width, each with y at 0.5, 0.9 and 0.1 of the height. The first point
		// whose first ray hit is this enemy is tapped. First throws if no point qualifies.
		var b = enemy.sprite.collider.bounds;
		var point = new[] {0.5f, 0.2f, 0.8f}.SelectMany(x => new[] {0.5f, 0.9f, 0.1f}.Select(y => b.min + Vector3.Scale(b.size, new Vector3(x, y, 0f))))
			.First(p => Physics.RaycastAll(Camera.main.ScreenPointToRay(p))[0].collider.GetComponentInParent<Enemy>() == enemy);
		Run("tap " + point.x + " " + point.y);
	}

	[Fact]
	public void EnemiesArriveOneAtATimeUpToAWaveAndComeBackOnTheNextStart ()
	{
		StartAfterTutorial();
		var times = new List<float>();
		manager.didSpawnEnemy += e => times.Add(Time.time);
		// The wait covers a whole wave: the spawn count must equal maxPerWave, with each gap
		// within 0.1 s of spawnInterval and no enemy still entering.
		Run("wait 60");

		Assert.Equal(Constants.Enemy.maxPerWave, times.Count);
		Assert.All(times.Zip(times.Skip(1), (a, b) => b - a), gap => Assert.InRange(gap, Constants.Enemy.spawnInterval - 0.1f, Constants.Enemy.spawnInterval + 0.1f));
		Assert.DoesNotContain(manager.enemies, e => e.state == "Enter");
		// Ids are sorted so that the comparison after the restart ignores spawn order.
		var kinds = manager.enemies.Select(e => e.metadata.id).OrderBy(id => id).ToArray();

		Restart();
		Run("step 3", "wait 2");
		Assert.Equal(kinds, manager.enemies.Select(e => e.metadata.id).OrderBy(id => id));
	}

	[Fact]
	public void AnEnemyEntersAMovableAreaAwayFromTheOrigin ()
	{
		StartAfterTutorial();
		var area = Get<HomeFieldManager>().field.movableArea;
		// Moving the area off the origin means an entry point that ignored the area's position
		// would fall outside its bounds.
		area.transform.position += new Vector3(0f, 0.9f, 1f);
		var enemy = manager.AddEnemyByRandom();
		var entered = Vector3.zero;
		// The position is taken when the state leaves Enter, which is the moment the entry ends.
		enemy.stateManager.stateChanged += (sender, args) => {
			if (args.from == "Enter") {
				entered = enemy.transform.position;
			}
		};
		Run("wait 5");
		Assert.NotEqual("Enter", enemy.state);
		var bounds = area.collider.bounds;
		// SetZ puts the point at the depth of the bounds, so only x and y are tested.
		Assert.True(bounds.Contains(entered.SetZ(bounds.center.z)), entered + " " + bounds);
	}

	[Fact]
	public void TimeAwayBringsItsShareOfEnemiesAtOnceUpToAWave ()
	{
		StartAfterTutorial();
		var wave = Models.Get<FieldWaveModel>();
		Run("pause");
		// 3.5 intervals away brings 3 enemies at once, one for each whole interval, and all of
		// them are already walking.
		wave.logoutFieldTime = DateTime.UtcNow.AddSeconds(-3.5 * Constants.Enemy.spawnInterval);
		Run("resume");
		Assert.Equal(3, manager.enemies.Count);
		Assert.All(manager.enemies, e => Assert.Equal("Walk", e.state));

		Run("pause");
		// A day away is capped at one wave.
		wave.logoutFieldTime = DateTime.UtcNow.AddDays(-1);
		Run("resume");
		Assert.Equal(Constants.Enemy.maxPerWave, manager.enemies.Count);
		// The time away is used up: it is not counted again.
		Assert.InRange((DateTime.UtcNow - wave.logoutFieldTime).TotalSeconds, 0, 1);
	}

	[Fact]
	public void KindsFollowTheHerosLevelAndRoundAndATicketSwitchesTheRates ()
	{
		StartAfterTutorial();
		// The fixed seed makes the ten boosts at each level draw the same kinds on every run.
		UnityEngine.Random.seed = 6;
		var hero = Models.Get<HeroModel>();
		// Sets the hero's level, boosts ten times, and gathers the names of every enemy on the
		// field, sorted for comparison.
		Func<int, string[]> kindsAt = level => {
			hero.level = level;
			var kinds = new HashSet<string>();
			for (var i = 0; i < 10; i++) {
				manager.BoostEnemy();
				Run("step");
				kinds.UnionWith(manager.enemies.Select(e => e.metadata.name));
			}
			return kinds.OrderBy(n => n).ToArray();
		};
		// Order 5 opens at level 3; orders 14 and 21 stay away for the whole first round.
		Assert.Equal(new[] {"Bear", "Pigeon", "Stray Cat", "Student"}, kindsAt(1));
		Assert.Equal(new[] {"Bear", "Crow", "Pigeon", "Stray Cat", "Student"}, kindsAt(3));

		var dog = Kind("Dog");
		Assert.Equal(Constants.Enemy.normalSpawnRate(3), dog.spawnRate);
		// Acquiring a ticket changes the rate Dog's metadata reports from the normal value to the
		// gained value. At level 16, seven kinds appear.
		Get<Inventory>().gainRarityTicket.Acquire(1);
		Assert.Equal(Constants.Enemy.gainedSpawnRate(3), dog.spawnRate);
		Assert.Equal(7, kindsAt(16).Length);
	}

	[Fact]
	public void AnEnemyOnTheFieldAppealsNowAndThenAndDropsLitter ()
	{
		StartAfterTutorial();
		var enemy = manager.AddEnemy(Kind("Pigeon"));
		var states = new List<string>();
		enemy.stateManager.stateChanged += (s, a) => states.Add(a.to);
		var litter = new List<GameObject>();
		enemy.shooter.onFinish += (s, a) => litter.Add(a.target);

		// Two appeal intervals plus five seconds must give exactly two appeals. Each appeal drops
		// one piece of litter that FieldItems lists.
		Run("wait " + (2 * Constants.Enemy.appealInterval + 5));
		Assert.Equal(2, states.Count(s => s == "Appeal"));
		Assert.Equal(2, litter.Count);
		Assert.All(litter, g => Assert.Contains(g.GetComponent<FieldItemGomi>(), Get<FieldItems>().list));
		Assert.NotEqual("Appeal", enemy.state);
	}

	[Fact]
	public void TappedEnemiesAreHitKnockedAwayErasedAndCounted ()
	{
		StartAfterTutorial();
		// Discovering every kind first keeps a discovery dialog from stopping time while the taps
		// play out.
		Get<Enemies>().DiscoverAll();
		var student = manager.AddEnemy(Kind("Student"));
		var pigeon = manager.AddEnemy(Kind("Pigeon"));
		var states = new List<string>();
		student.stateManager.stateChanged += (s, a) => states.Add(a.to);
		var litter = new List<GameObject>();
		student.shooter.onFinish += (s, a) => litter.Add(a.target);
		pigeon.shooter.onFinish += (s, a) => litter.Add(a.target);
		Run("wait 3");

		Tap(student);
		Tap(pigeon);
		// The first tap sends the hero at the student. The second, made while he is busy, leaves
		// the pigeon Aimed under a reticle.
		Assert.Equal("Attack Enemy", Get<HeroManager>().hero.state);
		Assert.Equal("Aimed", pigeon.state);
		Assert.NotNull(GameObject.Find("Reticle Effect(Clone)"));
		// Steps at most 60 frames, stopping as soon as the hit lands.
		for (var i = 0; i < 60 && student.state != "Damage"; i++) {
			Run("step");
		}
		Assert.Equal("Ow!", student.speaker.textBalloon.label.text);

		Run("wait 4");
		Assert.Equal(new[] {"Aimed", "Damage", "Go Away", "Erase"}, states.Skip(states.Count - 4));
		// A destroyed Unity object converts to false, so this checks that both enemies were
		// destroyed.
		Assert.False(student || pigeon);
		Assert.Equal(2, litter.Count);
		Assert.Equal(1, Get<Enemies>().GetDefeatCount(Kind("Student")));
		Assert.Equal(1, Get<Enemies>().GetDefeatCount(Kind("Pigeon")));
		Assert.Equal(2, Models.Get<HeroModel>().totalKillEnemyCount);
	}

	[Fact]
	public void NewKindsAreUnlockedAndAnnouncedOneAfterAnotherWithTimeStopped ()
	{
		StartAfterTutorial();
		var student = manager.AddEnemy(Kind("Student"));
		var crow = manager.AddEnemy(Kind("Crow"));
		Run("wait 3");
		Tap(student);
		Tap(crow);

		var root = Get<AppDialogs>().root;
		var shown = new List<string>();
		// Steps at most 150 frames until two dialogs have been seen. Each dialog must freeze time,
		// with timeScale 0 and Time.time unchanged across two seconds, and must be the only one
		// open. It is then closed so the next can appear.
		for (var i = 0; i < 150 && shown.Count < 2; i++) {
			Run("step");
			var dialog = root.Get("Discover New Enemy Dialog");
			if (dialog) {
				var time = Time.time;
				Run("wait 2");
				Assert.Equal(0f, Time.timeScale);
				Assert.Equal(time, Time.time);
				Assert.Equal(1, root.dialogCount);
				shown.Add(dialog.GetComponent<DiscoverNewEnemyDialog>().nameLabel.text);
				Run(closeDialog);
			}
		}
		// Sorting makes the check independent of the order of announcement.
		Assert.Equal(new[] {"Enemy Crow", "Enemy Student"}, shown.OrderBy(n => n));
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Kind("Student").isLocked || Kind("Crow").isLocked);
	}

	[Fact]
	public void TheBoosterBringsAFullWaveWithARareOneOrAsksTheStoreForMore ()
	{
		StartAfterTutorial();
		var inventory = Get<Inventory>();
		// With no booster the button asks the store, which reports not paid, and no enemy comes.
		Run(booster, "step 3");
		Assert.Contains("purchase enemy_booster_1: not paid", log.ToString());
		Assert.Equal(0, inventory.enemyBooster.count);
		Assert.Empty(manager.enemies);

		var before = manager.AddEnemy(Kind("Pigeon"));
		inventory.enemyBooster.Acquire(1);
		Run(booster);
		Assert.Equal(0, inventory.enemyBooster.count);
		// The wave takes the place of the enemies on the field, in the save too.
		Assert.False(before);
		Assert.Equal(Constants.Enemy.maxPerWave, manager.enemies.Count);
		Assert.Equal(Constants.Enemy.maxPerWave, Get<Enemies>().ReadEnemyCaches().Count());
		Assert.All(manager.enemies, e => Assert.Equal("Enter", e.state));
		// The last enemy of a boosted wave has at least the assured rarity.
		Assert.True(manager.enemies.Last().metadata.rarity >= Constants.Enemy.boostEnemyRarityAndOverAssurance);
		Assert.Equal("x0", Get<HeroStatusWidget>()._enemyBoosterCountLabel.text);
	}
}
