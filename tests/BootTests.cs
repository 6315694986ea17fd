/*
 * Drives the game through the GameTest helpers to check how it boots and what it keeps between
 * runs. It covers a new save entering the tutorial, the once-a-day free booster, saving on pause
 * and quit, the menu switching screens, how often the interstitial appears, and screen music and
 * mute. Each test begins with Start or StartAfterTutorial and sends text commands through Run. It
 * then asserts on models, on components found by scene path, and on the captured log.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void NewSaveBootsIntoTheTutorial ()
	{
		Start();
		Run("step 3", "wait 2");
		Assert.False(Models.Get<LockedModel>().IsLocked("character/Hero Student"));
		Assert.Equal(1, Get<Inventory>().freeEnemyBooster.count);
		Assert.False(Get<LoadingBlocker>().enabled);
		Assert.StartsWith("Walk", Program.Find("UIRoot/Boot/Loading Hero").GetComponent<UISprite>().spriteName);
		Assert.Contains("BannerView.Show admob-common-bottom", log.ToString());
		Assert.NotNull(Program.Find("UIRoot/Menu(Clone)"));
		Assert.Equal("Prologue", Get<ScreenRoot>().stateManager.currentStateName);
		Assert.True(File.Exists(Path.Combine(save, "data.json")));
	}

	[Fact]
	public void DailyBoosterIsGivenOnceADay ()
	{
		StartAfterTutorial();
		// The free booster is spent and saved before the restart, so any booster seen afterwards
		// was granted by the boot itself.
		Get<Inventory>().freeEnemyBooster.Set(0);
		Models.Save();
		Restart();
		Run("step 3");
		Assert.Equal(0, Get<Inventory>().freeEnemyBooster.count);

		// Storing yesterday as the grant time makes the next boot treat the day as new, so one
		// booster is given again. The value is a DateTime in ToBinary form, written as a decimal
		// string.
		PlayerPrefs.SetString("GiveFreeEnemyBoosterTime", DateTime.Today.AddDays(-1).ToBinary().ToString());
		PlayerPrefs.Save();
		Restart();
		Run("step 3");
		Assert.Equal(1, Get<Inventory>().freeEnemyBooster.count);
	}

	[Fact]
	public void ModelsAreSavedOnPauseAndQuitUnlessLocked ()
	{
		StartAfterTutorial();
		Get<Inventory>().enemyBooster.Set(7);
		Run("pause");
		Get<Inventory>().enemyBooster.Set(8);
		// Pause has already saved 7. Locking the models before quit keeps the 8 out of the save,
		// so the next start reads 7.
		Models.locker.Lock();
		Run("quit");
		Start();
		Run("step 3");
		Assert.Equal(7, Get<Inventory>().enemyBooster.count);

		// With no lock held, the 9 survives Restart.
		Get<Inventory>().enemyBooster.Set(9);
		Restart();
		Run("step 3");
		Assert.Equal(9, Get<Inventory>().enemyBooster.count);
	}

	[Fact]
	public void MenuChangesScreensAndTurnsIntoBack ()
	{
		StartAfterTutorial();
		var root = Get<ScreenRoot>().stateManager;
		Run("click UIRoot/Menu(Clone)/Collection", "step 3");
		Assert.Equal("Collection", root.currentStateName);
		Assert.Contains("appview Collection", log.ToString());
		Assert.Equal("btn_collection_back", Program.Find("UIRoot/Menu(Clone)/Collection").GetComponent<UISprite>().spriteName);
		Run("click UIRoot/Menu(Clone)/Collection", "step 3");
		Assert.Equal("Home", root.currentStateName);

		var story = Program.Find("UIRoot/Menu(Clone)/Story").GetComponent<ScreenChangeButton>();
		// A ScreenChangeButton with its locker locked ignores the click, so the state stays Home.
		story.locker.Lock();
		Run("click UIRoot/Menu(Clone)/Story", "step 3");
		Assert.Equal("Home", root.currentStateName);
	}

	[Fact]
	public void EveryFewScreenChangesShowTheInterstitial ()
	{
		StartAfterTutorial();
		Models.Get<CountModel>().Select("ads/interstitial_count").Set(0);
		// Counts log lines that mention the interstitial load, so the difference between two calls
		// is the number of ads requested between them.
		Func<int> shown = () => log.ToString().Split('\n').Count(l => l.Contains("InterstitialAd.LoadAd"));
		var before = shown();
		// With a per-count of N, the first N-1 shop clicks request no ad and the Nth requests one,
		// which sets the stored counter back to 0. For N = 3, clicks 1 and 2 show nothing and
		// click 3 shows one.
		for (var i = 1; i < Constants.Ads.showChangeScreenInterstitialCountPer; i++) {
			Run("click UIRoot/Menu(Clone)/Shop", "step 3");
		}
		Assert.Equal(before, shown());
		Run("click UIRoot/Menu(Clone)/Shop", "step 3");
		Assert.True(before + 1 == shown(), log.ToString());
		Assert.Equal(0, Models.Get<CountModel>().Select("ads/interstitial_count").count);
	}

	[Fact]
	public void ScreensPlayTheirMusicAndMuteIsKept ()
	{
		StartAfterTutorial();
		Run("click UIRoot/Menu(Clone)/Collection", "step 3");
		Assert.NotNull(Engine.roots.FirstOrDefault(g => g.name.StartsWith("BGM Others 1")));
		var effect = Audios.Play("SE Button");
		Run("wait 2");
		// Assert.True with == uses Unity's overloaded equality, so a destroyed one-shot effect
		// counts as null once it has played.
		Assert.True(effect == null);

		// Mute set before the restart must come back as a listener volume of 0.
		Audios.isMute = true;
		Restart();
		Run("step 3");
		Assert.Equal(0f, AudioListener.volume);
	}
}
