/*
 * Tests items on the home field: thrown litter and chests and how they are saved, picking up
 * litter into the bin and the sensitivity it gives, the hero's opinion at full sensitivity, and
 * the daily, random and tutorial chests. Place and Saved reduce live items and save entries to the
 * same name-and-position strings, so the two can be compared as sets. TapLitter, Click and Open
 * act as the player. They tap litter a ray reaches, click by full scene path, and open a chest
 * while answering each dialog it brings.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class FieldItemsTests : GameTest
{
	FieldItems items { get { return Get<FieldItems>(); } }
	HomeScreen home { get { return Get<HomeScreen>(); } }

	/// <summary>
	/// An item's name and place as the save keeps it, to a tenth (the save writes Vector3.ToString).
	/// </summary>
	static string Place (string name, Vector3 p)
	{
		// Points that differ only past the first decimal give the same string.
		return name + new Vector2(Tenth(p.x), Tenth(p.y));
	}

	/// <summary>
	/// Rounds half away from zero, so 0.25 becomes 0.3 and -0.25 becomes -0.3. Adding 0f turns a
	/// negative zero into positive zero, so a coordinate just under zero gives the same value as
	/// one just above.
	/// </summary>
	static float Tenth (float f) { return (float)System.Math.Round(f, 1, System.MidpointRounding.AwayFromZero) + 0f; }

	string[] Saved () { return items.ReadFieldItemCaches().Select(c => Place(c.metadataName, c.position)).ToArray(); }

	void Click (Component target)
	{
		var path = target.name;
		// Prefixes each parent's name up to the root, giving the full path that the click command
		// takes.
		for (var t = target.transform.parent; t != null; t = t.parent) {
			path = t.name + "/" + path;
		}
		Run("click " + path);
	}

	/// <summary>
	/// Home after the tutorial, every enemy known, so that no discovery dialog stops the time.
	/// </summary>
	void StartHome ()
	{
		StartAfterTutorial();
		Get<Enemies>().DiscoverAll();
	}

	/// <summary>
	/// Taps litter that the Toucher's ray reaches first, away from the hero, whom NGUI's click on
	/// the same tap would touch; waits for enemies to drop some.
	/// </summary>
	FieldItemGomi TapLitter ()
	{
		for (var i = 0; i < 10; i++) {
			// A piece qualifies when the closest hit of a ray through its sprite is its own
			// enabled collider and no hit along that ray belongs to the hero.
			var gomi = items.list.OfType<FieldItemGomi>().FirstOrDefault(g => {
				RaycastHit hit;
				var ray = Camera.main.ScreenPointToRay(g.sprite.transform.position);
				Physics.Raycast(ray, out hit);
				return hit.collider == g.sprite.collider && g.sprite.collider.enabled
					&& !Physics.RaycastAll(ray).Any(h => h.collider.GetComponentInParent<Hero>());
			});
			if (gomi != null) {
				var p = gomi.sprite.transform.position;
				// InvariantCulture keeps a decimal point in the coordinates whatever the machine's
				// culture.
				Run(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", p.x, p.y));
				return gomi;
			}
			// When nothing qualifies, waits five seconds for enemies to drop more. After ten tries
			// it fails.
			Run("wait 5");
		}
		throw new Xunit.Sdk.XunitException("no litter to tap");
	}

	/// <summary>
	/// Opens the chest and answers its dialogs (Yes to a video offer) until it is gone; returns the
	/// dialogs' names and titles.
	/// </summary>
	string Open (FieldItemTreasureChest chest)
	{
		Click(chest.bodySprite);
		var titles = "";
		Transform dialog;
		// Loops while the chest exists, answering the first child of the dialogs root. The chest
		// converts to false once it is destroyed, which ends the loop.
		while (chest && (dialog = Get<AppDialogs>().root.transform.Cast<Transform>().FirstOrDefault()) != null) {
			var video = dialog.name == "VideoAd Dialog";
			titles += dialog.name + ":" + dialog.Find("Title").GetComponent<UILabel>().text + ";";
			Click(dialog.Find(video ? "Yes" : "OK"));
			// A video offer gets eight seconds for its ad to play or fail; any other dialog gets
			// one and a half.
			Run(video ? "wait 8" : "wait 1.5");
		}
		return titles;
	}

	[Fact]
	public void ShooterThrowsItemsThatAreSavedWhereTheyLand ()
	{
		StartHome();
		var shooter = home.autoFieldItemShooter;
		Assert.Equal(home.fieldManager.metadata.itemShootInterval, shooter.interval);
		Run("wait 31");
		Assert.DoesNotContain(items.list, i => i.transform.parent == home.fieldManager.field.transform);

		Open(items.list.OfType<FieldItemTreasureChest>().Single());
		// After the first chest is opened, a chest rate of 0 makes the next throw litter. It must
		// land on the field with its saved position within 0.001 of its transform.
		shooter.treasureChestRate = 0f;
		Run("wait 31");
		var gomi = items.list.OfType<FieldItemGomi>().Single(i => i.transform.parent == home.fieldManager.field.transform);
		Assert.True(Vector3.Distance(gomi.cache.position, gomi.transform.position) < 0.001f);
		Assert.True(gomi.shadowSprite.enabled);

		// Even at a rate of 100, only one chest is on the field at a time, and no item is listed
		// twice.
		shooter.treasureChestRate = 100f;
		Run("wait 30");
		Assert.Single(items.list.OfType<FieldItemTreasureChest>());
		Run("wait 60");
		Assert.Single(items.list.OfType<FieldItemTreasureChest>());
		Assert.Equal(items.list.Count, items.list.Distinct().Count());

		// Quitting before Home reads the items again keeps them.
		var saved = Saved();
		// Every item on the field after the second boot must come from the save taken before the
		// first.
		Restart();
		Run("step 3");
		Restart();
		Run("step 3", "wait 2");
		Assert.Subset(items.list.Select(i => Place(i.metadata.name, i.transform.position)).ToHashSet(), saved.ToHashSet());
	}

	[Fact]
	public void TappedLitterGoesIntoTheBinAndRaisesSensitivity ()
	{
		StartHome();
		var gomi = TapLitter();
		// One pickup from zero gives exactly the pickup gain, shown as +10 and as a gauge value of
		// 0.1.
		Assert.Equal(Constants.Sensitivity.gainPickupGomi, Models.Get<HeroModel>().sensitivity);
		Assert.DoesNotContain(gomi, items.list);
		Assert.DoesNotContain(gomi.cache, items.ReadFieldItemCaches());
		Assert.Equal("+10", gomi.transform.parent.GetComponentInChildren<SensitivityPopup>().valueLabel.text);
		Run("wait 1");
		var bin = Get<GomiBox>();
		Assert.Equal("gomi_bako2", bin.bodySprite.spriteName);
		// After a second the litter sits inactive under the bin and the bin's sprite has changed.
		Assert.Same(bin.transform, gomi.transform.parent);
		Assert.False(gomi.gameObject.activeSelf);
		Assert.Equal(0.1f, Get<SensitivityGauge>().animator.progressBar.value, 3);
		Assert.Contains(Engine.roots, r => r.name.StartsWith("SE GomiBox Shoot"));

		// Clicking the bin resets its sprite, destroys the litter, and starts a clean effect that
		// is over within two seconds.
		Click(bin.bodySprite);
		Run("wait 0.5");
		Assert.Equal("gomi_bako0", bin.bodySprite.spriteName);
		Assert.True(gomi == null);
		Assert.Contains(bin.GetComponentsInChildren<UISprite>(), s => s.spriteName == "clean");
		Run("wait 2");
		Assert.False(bin.cleanParticular.enabled);
	}

	[Fact]
	public void AtMaximumSensitivityTheHeroGivesHisOpinion ()
	{
		StartHome();
		var hero = Models.Get<HeroModel>();
		// Five under the maximum plus the pickup's 10 lands on the maximum rather than five above
		// it, so the value is clamped.
		hero.sensitivity = Constants.Sensitivity.max - 5f;
		TapLitter();
		Assert.Equal(Constants.Sensitivity.max, hero.sensitivity);

		Click(home.heroManager.hero.animator);
		// The dialog opens only after half a second and stops time. Closing it resets sensitivity
		// to 0, restores time and makes the staff speak.
		Assert.Null(Get<AppDialogs>().root.Get("Cocky Opinion Dialog"));
		Run("wait 0.5");
		var dialog = Get<AppDialogs>().root.Get("Cocky Opinion Dialog");
		Assert.NotEmpty(dialog.GetComponent<CockyOpinionDialog>().bodyLabel.text);
		Assert.Equal(0f, Time.timeScale);

		Click(dialog.Find("Close"));
		Assert.Equal(0f, hero.sensitivity);
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains(Get<Staff>().GetComponentInChildren<TextBalloon>().label.text, new[] {"Great!", "You can do it!"});
	}

	[Fact]
	public void DailyBonusChestGivesABooster ()
	{
		StartHome();
		Assert.Equal(0, Get<Inventory>().freeEnemyBooster.count);
		var chest = items.list.OfType<FieldItemTreasureChest>().Single();
		// The day's first chest is the daily bonus. It opens with one message dialog, gives one
		// booster, and leaves both the list and the save.
		Assert.True(chest.isDailyBonus);
		Assert.Equal("Message Dialog:" + Localization.Get("TREASURE_CHEST_AD_TITLE_GIVE_DAILYBONUS") + ";", Open(chest));
		Assert.Equal(1, Get<Inventory>().enemyBooster.count);
		Assert.True(chest == null);
		Assert.DoesNotContain(items.list, i => i is FieldItemTreasureChest);
		Assert.DoesNotContain(Saved(), s => s.Contains("Chest"));
	}

	[Fact]
	public void ChestsGiveEnemiesOrAVideoOfferWhoseFailureStillRewards ()
	{
		StartHome();
		Open(items.list.OfType<FieldItemTreasureChest>().Single());
		var spawned = 0;
		// The large interval keeps ordinary spawning out of the count, so any increase comes from
		// the chests.
		home.enemyManager.intervalSpawnEnemy = 1000f;
		home.enemyManager.didSpawnEnemy += e => spawned++;
		Assert.True(Get<Tapjoys>().isActive);
		// Tapjoy is active, so each chest draws plain enemies or a video offer; open chests until
		// an offer comes, whose video fails (no ad) and still rewards.
		var titles = "";
		while (!titles.StartsWith("VideoAd")) {
			var chest = home.autoFieldItemShooter.ShootTreasureChest();
			Run("wait 1.5");
			// The sum takes both enemies and boosters, since a chest may give either.
			var before = spawned + Get<Inventory>().enemyBooster.count;
			titles = Open(chest);
			Assert.True(chest == null);
			Assert.True(spawned + Get<Inventory>().enemyBooster.count > before);
		}
		Assert.Matches("^VideoAd Dialog:[^;]*;Message Dialog:[^;]*;$", titles);
	}

	[Fact]
	public void TutorialChestGivesOneBooster ()
	{
		Start();
		Run("step 3", "wait 2");
		// Setting current to 40 and starting the tutorial puts a chest on the field behind a
		// message dialog, which is dismissed before the chest is opened.
		Models.Get<TutorialModel>().current = 40;
		Get<TutorialManager>().StartTutorial();
		Run("wait 2");
		Click(Get<AppDialogs>().root.Get("Message Dialog").Find("OK"));
		var chest = items.list.OfType<FieldItemTreasureChest>().Single();
		Assert.StartsWith("Message Dialog:" + Localization.Get("TUTORIAL_TREASURE_CHEST_TITLE") + ";", Open(chest));
		Assert.Equal(1, Get<Inventory>().enemyBooster.count);
		Assert.True(chest == null);
	}
}
