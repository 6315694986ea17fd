/*
 * Exercises the collection screens: the tabs for each kind and their grid, the paged detail view
 * with a frame for each kind, the enemy defeat count and stars, the staff special image, and the
 * share button. The helpers build paths under the list and detail roots, read the grid's items and
 * labels, open an item by tapping its world position, and fetch components of the detail frame.
 * Each test therefore only describes its clicks and the expected screen state. Count searches the
 * captured log, so a test can compare how often a message was written before and after an action.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CollectionTests : GameTest
{
	/// <summary>
	/// Both paths end in a slash so a child name can be appended directly; Frame trims the slash
	/// before Program.Find.
	/// </summary>
	const string list = "UIRoot/Screen Root/Collection/Collection(Clone)/";
	const string detail = "UIRoot/Screen Root/Collection Detail/Collection Detail(Clone)/";

	void OpenCollection (string tab = "Hero")
	{
		StartAfterTutorial();
		// Tab buttons are named after their kind plus " Tab", so the default opens "Hero Tab".
		Run("click UIRoot/Menu(Clone)/Collection", "step 3", "click " + list + "Tabs/" + tab + " Tab");
	}

	CollectionGridItem[] Items ()
	{
		return Program.Find(list + "Scroll View/Grid").GetComponentsInChildren<CollectionGridItem>();
	}

	string[] Labels ()
	{
		return Items().Select(item => item.idLabel.text).ToArray();
	}

	/// <summary>
	/// Taps the grid's item i, as a finger would.
	/// </summary>
	void Open (int i)
	{
		// Tapping the item's position goes through the same hit testing as a finger, unlike a
		// click by path. The assert makes every caller fail at once if the tap did not reach the
		// detail screen.
		var p = Items()[i].transform.position;
		Run("tap " + p.x + " " + p.y);
		Assert.Equal("Collection Detail", Get<ScreenRoot>().stateManager.currentStateName);
	}

	T Frame<T> () where T : Component
	{
		return Program.Find(detail.TrimEnd('/')).GetComponentInChildren<T>();
	}

	static T Meta<T> (string name) where T : CharacterMetadata
	{
		// First throws when no metadata has that name, so a misspelt name fails the test
		// immediately.
		return Metadatas.GetMetadatas<T>().First(m => m.name == name);
	}

	int Count (string logged)
	{
		// Counts whole log lines, so a line holding the text twice still counts once.
		return log.ToString().Split('\n').Count(line => line.Contains(logged));
	}

	[Fact]
	public void TabsListTheirKindInOrderAndTheTabIsKeptOnlyFromDetail ()
	{
		OpenCollection();
		// Locked characters show ??? on a black image; only the unlocked starting student shows
		// its label.
		Assert.Equal(new[] {"Student", "???", "???"}, Labels());
		Assert.Equal(Color.black, Items()[1].characterImage.color);
		Models.Get<LockedModel>().Unlock("character/Staff Clerk");
		Models.Get<LockedModel>().Unlock("character/Enemy Crow");
		Run("click " + list + "Tabs/Staff Tab");
		Assert.Equal(new[] {"Staff Clerk", "???", "???", "???"}, Labels());
		Run("click " + list + "Tabs/Enemy Tab");
		Assert.Equal(new[] {"???", "???", "Crow", "???", "???", "???", "???"}, Labels());
		Assert.Equal(Color.white, Items()[2].characterImage.color);

		// Leaving the detail view with Back keeps the Enemy tab. Leaving by escape and reopening
		// from the menu resets to the Hero tab and its three items.
		Open(2);
		Run("click " + detail + "Back", "step");
		Assert.True(Program.Find(list + "Content Frames/Enemy Content Frame").activeSelf);
		Assert.Equal(7, Labels().Length);
		Run("key escape", "step", "click UIRoot/Menu(Clone)/Collection", "step");
		Assert.True(Program.Find(list + "Tabs/Hero Tab/Selected").activeSelf);
		Assert.Equal(3, Labels().Length);
	}

	[Fact]
	public void DetailPagesThroughItsKindSwitchesAnimationsAndGoesBack ()
	{
		OpenCollection();
		// The count is taken before the first page opens, so the later check measures only
		// interstitials shown by this visit.
		var before = Count("CollectionDetailScreen: Interstitial");
		Open(0);
		var frame = Frame<CollectionDetailFrame>();
		Assert.Equal(new[] {"1", "Hero Student", "A hungry student.", "Big Bite"},
			new[] {frame.orderLabel.text, frame.displayNameLabel.text, frame.commentLabel.text, frame.skillLabel.text});
		Assert.False(Program.Find(detail + "Prev").activeSelf);
		var character = frame.animator.transform.position;
		// Tapping an unlocked character plays its special animation; on a locked page the same tap
		// leaves it in Stand.
		Run("tap " + character.x + " " + character.y);
		Assert.Equal("Eyebrow", frame.animator.currentAnimationName);

		Run("click " + detail + "Next");
		// The detail view shows a locked name with fullwidth question marks, while the grid uses
		// ASCII ones.
		Assert.Equal("？？？", frame.displayNameLabel.text);
		Run("tap " + character.x + " " + character.y);
		Assert.Equal("Stand", frame.animator.currentAnimationName);
		Run("click " + detail + "Next");
		// Next is hidden on the last page of the kind, just as Prev is on the first.
		Assert.False(Program.Find(detail + "Next").activeSelf);
		// Opening page 1, then Next twice and Prev twice, shows five pages in a row: 1, 2, 3, 2,
		// 1.
		Run("click " + detail + "Prev", "click " + detail + "Prev");
		Assert.Equal("1", frame.orderLabel.text);
		// Any five pages in a row show the interstitial once.
		Assert.Equal(before + 1, Count("CollectionDetailScreen: Interstitial"));

		Run("click " + detail + "Back", "step");
		Assert.Equal("Collection", Get<ScreenRoot>().stateManager.currentStateName);
	}

	[Fact]
	public void EnemyPageShowsDefeatsAndRebuildsItsStars ()
	{
		StartAfterTutorial();
		// Two defeats of Crow show a count of 2 and two of three stars lit. The next page's kind
		// has no defeats and lights one star, which proves the star row is rebuilt for each page.
		Get<Enemies>().AddDefeatCount(Meta<EnemyMetadata>("Crow"));
		Get<Enemies>().AddDefeatCount(Meta<EnemyMetadata>("Crow"));
		Run("click UIRoot/Menu(Clone)/Collection", "step 3", "click " + list + "Tabs/Enemy Tab");
		Open(2);
		var frame = Frame<CollectionDetailFrameEnemy>();
		System.Func<string> stars = () => string.Join(" ", frame.rarityStars.grid.GetChildList().Select(star => star.GetComponent<StateManager>().currentStateName));
		Assert.Equal("2", frame.defeatCountLabel.text);
		Assert.Equal("True True False", stars());
		Run("click " + detail + "Next");
		Assert.Equal("0", frame.defeatCountLabel.text);
		Assert.Equal("True False False", stars());
	}

	[Fact]
	public void SpecialImageUnlocksOnceItsEnemyIsDefeatedEnough ()
	{
		OpenCollection("Staff");
		var strayCat = Meta<EnemyMetadata>("Stray Cat");
		Models.Get<LockedModel>().Unlock("character/Staff Clerk");
		// Two defeats leave the special image locked, and the dialog asks for 3. The third defeat
		// further down opens it.
		Get<Enemies>().AddDefeatCount(strayCat);
		Get<Enemies>().AddDefeatCount(strayCat);
		Open(0);
		var frame = Frame<CollectionDetailFrameStaff>();
		Assert.Equal("Front desk", frame.spotLabel.text);
		Run("click " + detail + "Detail Frame Staff(Clone)/Special Image Button/Locked");
		Assert.False(frame.specialImagePanel.activeSelf);
		Assert.Equal("Defeat ？？？ 3 times.", Get<AppDialogs>().root.Get("Message Dialog").GetComponent<MessageDialog>().bodyLabel.text);
		Run("click UIRoot/Dialogs/Message Dialog/OK", "step");

		Get<Enemies>().AddDefeatCount(strayCat);
		// Next then Prev reloads the staff page, so the button reflects the new defeat count.
		Run("click " + detail + "Next", "click " + detail + "Prev");
		Run("click " + detail + "Detail Frame Staff(Clone)/Special Image Button/Unlocked");
		Assert.True(frame.specialImagePanel.activeSelf);
		Assert.Equal("Clerk", frame.specialImagePanel.GetComponent<SpecialImagePanel>().image.mainTexture.name);
		// A tap anywhere closes the panel, and the lock stays off in the staff metadata.
		Run("tap 0 0");
		Assert.False(frame.specialImagePanel.activeSelf);
		Assert.False(Meta<StaffMetadata>("Clerk").isLockedSpecialImage);
	}

	[Fact]
	public void ShareButtonPostsTheShownCharacterAndIsUsableAgain ()
	{
		OpenCollection();
		Open(0);
		var share = Program.Find(detail + "Share").GetComponent<SNSButton>();
		var point = share.transform.position;
		// The first tap goes straight to UICamera rather than through Run, so the disabled
		// collider is checked before any frame passes. Two steps later the button is usable again.
		UICamera.Tap(new Vector2(point.x, point.y));
		Assert.False(share.collider.enabled);
		Assert.Equal(1, Count("SocialPoster.Post \"Hero Student ate 00 kcal! https://example.com/app\" with image Hero Student: not sent"));
		Run("step 2");
		Assert.True(share.collider.enabled);

		// testPosted makes the poster report success. It is static, so finally restores it for the
		// other tests.
		SocialPoster.testPosted = true;
		try {
			Run("tap " + point.x + " " + point.y);
			Assert.Equal(1, Count("(test: posted)"));
			Assert.True(share.collider.enabled);
		}
		finally {
			SocialPoster.testPosted = false;
		}
	}
}
