/*
 * Drives the Story screen. Its menu lists chapters up to the hero's level plus a side story that
 * stays locked below level 8. The player types out a chosen story line by line, switches speakers
 * and pictures, and returns to the menu. The tests also cover the tutorial's first story and the
 * back key. Paths under the screen's States object locate the menu and the player, and taps on
 * menu items use their colliders' positions.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Story;
using UnityEngine;
using Xunit;

public class StoryTests : GameTest
{
	const string screen = "UIRoot/Screen Root/Story/Story(Clone)/States/";
	const string player = screen + "StoryPlayer";

	static string current { get { return Get<ScreenRoot>().stateManager.currentStateName; } }

	static GameObject Find (string path)
	{
		return Program.Find(path);
	}

	static StoryMenuItem[] Items ()
	{
		// The menu items under the grid, in child order.
		return Find(screen + "StoryHome/Grid").GetComponentsInChildren<StoryMenuItem>();
	}

	static string Label (StoryMenuItem item, string name)
	{
		return item.transform.Find(name).GetComponent<UILabel>().text;
	}

	/// <summary>The words shown so far.</summary>
	static string Words ()
	{
		// Joins every label under Words, one per word, so the result is the part of the line typed
		// so far.
		return string.Concat(Find(player + "/Words").GetComponentsInChildren<UILabel>().Select(l => l.text));
	}

	static UITexture Picture (string slot)
	{
		return Find(player + "/Effect/" + slot).GetComponent<UITexture>();
	}

	/// <summary>A tap at the item's place on the screen.</summary>
	static string Tap (StoryMenuItem item)
	{
		var p = item.GetComponentInChildren<BoxCollider>().transform.position;
		// Formatted with the invariant culture so the tap command always gets a dot as the decimal
		// mark.
		return string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", p.x, p.y);
	}

	/// <summary>What the commands print and what the game logs meanwhile.</summary>
	string Logged (params string[] lines)
	{
		// The console is swapped only for these commands, and the previous writer is put back even
		// if a command throws; the harness's log misses what is printed in between.
		var console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try {
			return Run(lines) + log;
		} finally {
			Console.SetOut(console);
		}
	}

	[Fact]
	public void MenuListsStoriesUpToTheLevelAndALockedSideStory ()
	{
		StartAfterTutorial();
		// Set after Home is up and before the menu opens, so the menu is built at level 3: three
		// chapters and the locked side story.
		Models.Get<HeroModel>().level = 3;
		Run("click UIRoot/Menu(Clone)/Story", "step 2");

		var items = Items();
		Assert.Equal(new[] {"Chapter 1", "Chapter 2", "Chapter 3", "Side Story 1"}, items.Select(i => Label(i, "Title")));
		var side = items[3];
		Assert.Equal("Reach level 8 to read.", Label(side, "Description"));
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f), side.GetComponentInChildren<UISprite>().color);

		// Tapping the greyed side story keeps the menu on and the player off.
		Run(Tap(side), "step");
		Assert.True(Find(screen + "StoryHome").activeSelf);
		Assert.False(Find(player).activeSelf);
	}

	[Fact]
	public void ChosenStoryPlaysLineByLineThenTheMenuComesBack ()
	{
		StartAfterTutorial();
		Run("click UIRoot/Menu(Clone)/Story", "step 2");
		// Picking a story hides the banner ad and the screen menu.
		Assert.Contains("BannerView.Hide", Logged(Tap(Items()[0]), "step"));
		Assert.False(Get<ScreenMenu>().gameObject.activeSelf);

		// Line 1: typed out word by word, a click shows it all; the speaker bright, the other grey.
		var name = Find(player + "/Name").GetComponent<UILabel>();
		Assert.Equal("意識の高いデブ", name.text);
		// Just after the start only part of the first line is typed, fewer than ten characters;
		// the tap then shows the whole line.
		Assert.True(Words().Length > 0 && Words().Length < 10);
		Run("tap 0 0");
		Assert.Equal("I will eat my way to the top.", Words());
		Assert.Equal(new Color(1f, 0x88 / 255f, 0f), Find(player + "/Words/07").GetComponent<UILabel>().color);
		Assert.Equal("bg_street", Picture("Background").mainTexture.name);
		Assert.Equal(Color.white, Picture("Left").color);
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f), Picture("Right").color);
		Assert.Contains(Engine.roots, root => root.name == "BGM Story 1(Clone)");

		// Line 2: the other speaker, a bigger word, the pictures shake.
		Run("tap 0 0", "step 2");
		Assert.Equal("ある人", name.text);
		Assert.True(Find(player + "/Effect").transform.localScale.x > 1f);
		// A click while the pictures shake is not taken.
		Run("tap 0 0", "step");
		Assert.NotEqual("Really? Then keep going.", Words());
		// Four seconds let the shake end, after which the whole line shows.
		Run("wait 4");
		Assert.Equal("Really? Then keep going.", Words());
		Assert.Equal(40, Find(player + "/Words/00").GetComponent<UILabel>().fontSize);
		Assert.Equal(Color.white, Picture("Right").color);
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f), Picture("Left").color);

		// Line 3 deletes the right picture; the last click fades out back to the menu.
		Run("tap 0 0", "wait 3");
		Assert.Null(Picture("Right").mainTexture);
		Assert.Equal("char_001", Picture("Left").mainTexture.name);
		Assert.Contains("BannerView.Show", Logged("tap 0 0", "wait 1"));
		Assert.True(Get<ScreenMenu>().gameObject.activeSelf);
		Assert.True(Find(screen + "StoryHome").activeSelf);
		// The final tap fades back to the menu, the banner shows again, and the menu now lists two
		// items.
		Assert.Equal(2, Items().Length);
		Assert.Equal("Story", current);
	}

	[Fact]
	public void TheTutorialsFirstStoryPlaysAtOnceAndGoesHome ()
	{
		Start();
		// On a fresh save the start runs into the tutorial, and these waits and the tap bring its
		// first story up on the player.
		Run("step 3", "wait 7", "tap 0 0", "step");
		Assert.Equal("Story", current);
		Assert.True(Find(player).activeSelf);
		Assert.Equal("I", Words().Substring(0, 1));

		// Three more lines, each waited through and tapped, end the story, and the screen goes to
		// Home.
		Run("wait 4", "tap 0 0", "wait 4", "tap 0 0", "wait 4", "tap 0 0", "wait 1");
		Assert.Equal("Home", current);
	}

	[Fact]
	public void BackLeavesForHomeUnlessAStoryIsPlaying ()
	{
		StartAfterTutorial();
		Run("click UIRoot/Menu(Clone)/Story", "step 2");
		// Back while a story plays is ignored, and the screen stays on Story.
		Run(Tap(Items()[0]), "key escape", "step");
		Assert.Equal("Story", current);

		// Entering Story again shows the menu, where back leaves for Home.
		Get<ScreenRoot>().ChangeScreen("Story");
		Run("step 2", "key escape", "step");
		Assert.Equal("Home", current);
	}

	[Fact]
	public void TheSideStoryOpensAboveLevelSeven ()
	{
		StartAfterTutorial();
		Models.Get<HeroModel>().level = 7;
		Run("click UIRoot/Menu(Clone)/Story", "step 2");
		Run(Tap(Items().Last()), "step");
		// At level 7 the side story still does not open the player.
		Assert.False(Find(player).activeSelf);

		Models.Get<HeroModel>().level = 8;
		// Changed again so that the menu is rebuilt with level 8, where the side story's
		// description changes and tapping it plays it.
		Get<ScreenRoot>().ChangeScreen("Story");
		Run("step 2");
		var side = Items().Last();
		Assert.Equal("A day off.", Label(side, "Description"));
		Run(Tap(side), "step");
		Assert.Equal("ある人", Find(player + "/Name").GetComponent<UILabel>().text);
	}
}
