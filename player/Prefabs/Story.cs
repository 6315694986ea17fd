using Story;
using UnityEngine;

/// <summary>
/// The Story screen: the story list ("StoryHome") and the story player ("StoryPlayer"), states of
/// the screen's own StateManager, with the list's item prefab and the player's word label prefab.
/// </summary>
public static partial class Prefabs
{
	static partial void RegisterStory ()
	{
		Build.Prefab("Screens/Story", ScreenStory);
	}

	static GameObject ScreenStory ()
	{
		var screen = Build.Go("Story");
		var manager = screen.AddComponent<StoryManager>();
		var back = screen.AddComponent<AndroidBackButton>();
		back.target = manager;
		back.method = "ScreenBack";

		var state = Build.Add<StateManager>("States", screen.transform);
		state.defaultState = "StoryHome";
		Build.Set(manager, "state", state);

		// The list: four stories a row, from the top left.
		var home = Build.Off("StoryHome", state.transform);
		var grid = Build.Add<UIGrid>("Grid", home.transform);
		grid.transform.localPosition = new Vector3(-225f, 300f, 0f);
		grid.maxPerLine = 4;
		grid.cellWidth = 150f;
		grid.cellHeight = 150f;
		Build.Set(manager, "grid", grid);
		Build.Set(manager, "itemPrefab", StoryListItem());

		Build.Set(manager, "player", StoryPlayerState(state.transform));
		return screen;
	}

	/// <summary>
	/// A row of the list: its background takes the click, and its UIEventTrigger (which a locked
	/// side story loses) passes it on to the item.
	/// </summary>
	static StoryMenuItem StoryListItem ()
	{
		var item = Build.Go("Story Menu Item").AddComponent<StoryMenuItem>();
		var background = Build.Add<UISprite>("Background", item.transform);
		var button = background.gameObject;
		Build.Box(button, 140f, 140f);
		button.AddComponent<UIButtonScale>();
		button.AddComponent<AudioClickPlay>().audioPrefab = Resources.Load<GameObject>("Audio/SE Button");
		button.AddComponent<UIPlaySound>();
		button.AddComponent<UIEventTrigger>().onClick.Add(new EventDelegate(item, "OnClick"));
		Build.Set(item, "background", background);
		Build.Set(item, "title", Build.Add<UILabel>("Title", item.transform));
		Build.Set(item, "description", Build.Add<UILabel>("Description", item.transform));
		return item;
	}

	/// <summary>
	/// The player: a click anywhere goes on; the pictures shake together (StoryEffect); the name
	/// and the typed words below them; the fade on top, whose end finishes the story.
	/// </summary>
	static StoryPlayer StoryPlayerState (Transform states)
	{
		var go = Build.Off("StoryPlayer", states);
		var player = go.AddComponent<StoryPlayer>();
		go.AddComponent<UIWidget>().depth = 50;
		Build.Box(go, 640f, 960f);
		Build.Set(player, "showWordUnits", true);

		var effect = Build.Add<StoryEffect>("Effect", go.transform);
		Build.Set(player, "effect", effect);
		Build.Set(player, "background", Build.Add<UITexture>("Background", effect.transform));
		var x = -200f;
		foreach (var slot in new[] {"Left", "Center", "Right"}) {
			var texture = Build.Add<UITexture>(slot, effect.transform);
			texture.transform.localPosition = new Vector3(x, 0f, 0f);
			texture.depth = 1;
			x += 200f;
			Build.Set(player, slot.ToLower() + "Char", texture);
		}

		var name = Build.Add<UILabel>("Name", go.transform);
		name.transform.localPosition = new Vector3(-280f, -200f, 0f);
		name.depth = 2;
		Build.Set(player, "name", name);

		var words = Build.Add<UIWidget>("Words", go.transform);
		words.transform.localPosition = new Vector3(-280f, -240f, 0f);
		words.pivot = UIWidget.Pivot.TopLeft;
		words.width = 560;
		words.height = 200;
		var wordManager = words.gameObject.AddComponent<StoryWordManager>();
		Build.Set(wordManager, "widget", words);
		Build.Set(wordManager, "labelPrefab", Build.Add<UILabel>("Word"));
		Build.Set(player, "wordManager", wordManager);

		var fade = Build.Add<TweenAlpha>("Fade", go.transform);
		fade.gameObject.AddComponent<UISprite>().depth = 3;
		fade.from = 0f;
		fade.to = 1f;
		fade.duration = 0.5f;
		fade.enabled = false;
		fade.onFinished.Add(new EventDelegate(player, "OnFadeOutFinished"));
		Build.Set(player, "fadeOut", fade);
		return player;
	}
}
