/*
 * Checks the save models and the helpers beside them. Counts and unlock keys are written to
 * data.json in the save folder and read back after a restart. Caches outlive saves until removed
 * and parse the same in any culture, and the storage locker holds saves back. Lottery makes
 * weighted choices and Linker looks components up by exact type. The model tests start the game
 * first, because Models and the save folder come from the harness; the Lottery test needs no game.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using MiniJSON;
using UnityEngine;
using Xunit;

public class ModelsTests : GameTest
{
	string file { get { return Path.Combine(save, "data.json"); } }

	[Fact]
	public void CountsAndUnlocksAreSavedToTheFileAndLoadedBack ()
	{
		StartAfterTutorial();
		Models.Get<CountModel>().Select("m/coins").Acquire(5);
		var temporary = Models.Get<CountModel>().Select("m/temporary");
		// Set to 9 as a temporary item, yet read back as 0 after the restart, so temporary counts
		// are not kept in the save.
		temporary.isTemporary = true;
		temporary.Set(9);
		Models.Get<LockedModel>().Unlock("m/door");
		// Unlocking the same key twice must still leave a single entry in the saved list.
		Models.Get<LockedModel>().Unlock("m/door");
		Models.Save();

		// The saved file is a top-level object whose data entry holds locked, which holds the
		// unlocked key list.
		var data = (IDictionary)((IDictionary)Json.Deserialize(File.ReadAllText(file)))["data"];
		var unlocked = ((IList)((IDictionary)data["locked"])["unlocked"]).Cast<object>();
		Assert.Single(unlocked, key => (string)key == "m/door");

		Restart();
		Run("step 3");
		Assert.Equal(5, Models.Get<CountModel>().Select("m/coins").count);
		Assert.Equal(0, Models.Get<CountModel>().Select("m/temporary").count);
		Assert.False(Models.Get<LockedModel>().IsLocked("m/door"));
		Assert.True(Models.Get<LockedModel>().IsLocked("m/window"));
	}

	[Fact]
	public void CountItemsAddUpAndRefuseToGoBelowZero ()
	{
		Start();
		var counts = Models.Get<CountModel>();
		var item = counts.Select("m/coins");
		// Select hands back the same item object for the same key, so a change made through one
		// reference shows through the other.
		Assert.Same(item, counts.Select("m/coins"));
		Assert.Equal(0, item.count);
		item.Acquire(3);
		item.Up(2);
		// 3 acquired plus 2 up makes 5; asking to consume 6 throws and leaves the count unchanged.
		Assert.ThrowsAny<Exception>(() => item.Consume(6));
		Assert.Equal(5, item.count);
		item.Consume(5);
		Assert.Equal(0, item.count);
		item.Set(4);
		Assert.Equal(4, counts.Select("m/coins").count);
	}

	[Fact]
	public void CachesNotReadSinceLoadSurviveASaveAndRemovedOnesStayGone ()
	{
		StartAfterTutorial();
		// The fractional coordinates are what the culture switch below checks: they must come back
		// exactly equal.
		var kept = new FieldEnemyCache { metadataId = "kept", position = new Vector3(1.5f, -2f, 0.5f) };
		Models.Get<CacheModel>().AddCache("m/kept", kept);
		// m/kept is never read in the next run yet must outlive the save there; m/read is read,
		// then removed, and must stay gone.
		Models.Get<CacheModel>().AddCache("m/read", new FieldEnemyCache { metadataId = "read" });
		Models.Save();
		Restart();
		Run("step 3");

		var caches = Models.Get<CacheModel>();
		var read = caches.ReadCaches<FieldEnemyCache>("m/read").Single();
		Assert.Equal("read", read.metadataId);
		caches.RemoveCache("m/read", read);
		Models.Save();
		Restart();
		Run("step 3");

		Assert.Empty(Models.Get<CacheModel>().ReadCaches<FieldEnemyCache>("m/read"));
		// Read where a comma is the decimal mark.
		var culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try {
			var back = Models.Get<CacheModel>().ReadCaches<FieldEnemyCache>("m/kept").Single();
			Assert.Equal("kept", back.metadataId);
			Assert.Equal(kept.position, back.position);
		} finally {
			// CurrentCulture is restored even when an assert fails, so later tests do not run
			// under de-DE.
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void StorageSavesOnlyWhenEveryLockIsReleasedAndDropDeletesTheFile ()
	{
		StartAfterTutorial();
		// Drop removes the file written by StartAfterTutorial, so the File.Exists checks below see
		// only what these saves write.
		Models.Drop();
		Assert.False(File.Exists(file));

		var tutorial = new object();
		// Two holds are taken, one keyed by an object and one without a key. Releasing the unkeyed
		// one still blocks saving, and only releasing the keyed one lets Save write.
		Models.locker.Lock(tutorial);
		Models.locker.Lock();
		Models.Save();
		Models.locker.Unlock();
		Models.Save();
		Assert.False(File.Exists(file));
		Models.locker.Unlock(tutorial);
		Models.Save();
		Assert.True(File.Exists(file));
	}

	/// <summary>
	/// A draw fixed by the test: Lottery takes NextDouble() times 100.
	/// </summary>
	class Draw : System.Random
	{
		/// <summary>
		/// The value that every NextDouble call returns until the test changes it.
		/// </summary>
		public double next;
		public override double NextDouble () { return next; }
	}

	[Fact]
	public void LotteryChoosesByCumulativeWeightsElseTheDefault ()
	{
		var draw = new Draw();
		var lottery = new Lottery(draw);
		var chest = new[] { "a", "b", "c" };
		// The weights add up to 100, so draw×100 falls in 0–5 for a, 5–50 for b and 50–100 for c.
		// A draw of 0.05 gives 5 and goes to b, so the top edge of a band belongs to the next
		// band.
		var weights = new[] { 5f, 45f, 50f };
		Func<double, string> pick = d => { draw.next = d; return lottery.ChooseOne(chest, weights, () => "none"); };
		Assert.Equal("a", pick(0.0));
		Assert.Equal("b", pick(0.05));
		Assert.Equal("c", pick(0.5));

		draw.next = 0.5;
		// Here 0.5 gives 50, beyond the weights' total of 30, so no index is chosen (-1) and the
		// chest form returns null: the weights are not scaled to their sum.
		Assert.Equal(-1, lottery.ChooseOne(new[] { 10f, 20f }));
		Assert.Null(lottery.ChooseOne(new[] { "a", "b" }, new[] { 10f, 20f }));
		// Without weights the three entries share the range: 0.5 picks the second and 0.9 picks
		// the third.
		Assert.Equal("b", lottery.ChooseOne(chest));
		draw.next = 0.9;
		Assert.Equal("c", lottery.ChooseOne(chest));
		// An empty chest gives null, or the default's result when a default is passed.
		Assert.Null(lottery.ChooseOne(new string[0]));
		Assert.Equal("none", lottery.ChooseOne(new string[0], () => "none"));
	}

	class Probe : MonoBehaviour { }
	class SubProbe : Probe { }

	static T Link<T> () where T : MonoBehaviour
	{
		// The component is linked while its object is still inactive, and the object is switched
		// on only after that.
		var go = Build.Off(typeof(T).Name);
		var target = Build.Linked<T>(go);
		go.SetActive(true);
		return target;
	}

	[Fact]
	public void LinkerGetsTheExactTypeAndForgetsADestroyedTarget ()
	{
		Start();
		var sub = Link<SubProbe>();
		// A SubProbe does not answer a lookup for Probe, because Get matches the exact type only.
		Assert.Null(Get<Probe>());
		Assert.Same(sub, Get<SubProbe>());

		var first = Link<Probe>();
		var second = Link<Probe>();
		// With two Probes linked, the first one linked is returned; once it is destroyed and a
		// frame has run, the second one is returned.
		Assert.Same(first, Get<Probe>());
		UnityEngine.Object.Destroy(first.gameObject);
		Run("step");
		Assert.Same(second, Get<Probe>());
		UnityEngine.Object.Destroy(second.gameObject);
		Run("step");
		// Cast to object so the check is a plain null reference and not Unity's destroyed-object
		// equality: Linker must have dropped the reference itself.
		Assert.True((object)Get<Probe>() == null);
	}
}
