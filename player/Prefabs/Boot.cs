using System.Linq;
using UnityEngine;

/// <summary>
/// The prefabs the code loads by Resources path, each the plainest tree its lookups need. This
/// file holds the start's: the menu, the sounds, the characters' atlases.
/// The other parts' prefabs are in their own files (Prefabs/Home.cs, Story.cs...), parts of this
/// class, through the Register hooks below.
/// </summary>
public static partial class Prefabs
{
	/// <summary>
	/// Sound effects: played once, then gone (AudioAutoDestroy).
	/// </summary>
	public static readonly string[] effects = {
		"SE Button", "SE Throw", "SE Treasure Chest Open", "SE Attack Kick", "SE Eat",
		"SE GomiBox Shoot", "SE GomiBox Clean", "SE Levelup 1", "SE Levelup 2",
	};

	/// <summary>
	/// Looping sounds: the BGMs, and "SE Dish Move", which the hero destroys when it stops eating.
	/// </summary>
	public static readonly string[] loops = {
		"BGM Home 1", "BGM Home 2", "BGM Home 3", "BGM Others 1", "BGM Story 1", "SE Dish Move",
	};

	public static void Register ()
	{
		Build.Prefab("Menu", Menu);
		foreach (var name in effects) {
			Build.Prefab("Audio/" + name, () => Sound(name, false));
		}
		foreach (var name in loops) {
			Build.Prefab("Audio/" + name, () => Sound(name, true));
		}
		RegisterCharacterAtlases();

		RegisterHome();
		RegisterStory();
		RegisterCollection();
		RegisterShop();
		RegisterTutorial();
		RegisterEnemies();
		RegisterFieldItems();
		RegisterServices();
		RegisterDebug();
	}

	// Each part's own prefabs (fields, characters, dialogs, effects...), in its own file.
	static partial void RegisterHome ();
	static partial void RegisterStory ();
	static partial void RegisterCollection ();
	static partial void RegisterShop ();
	static partial void RegisterTutorial ();
	static partial void RegisterEnemies ();
	static partial void RegisterFieldItems ();
	static partial void RegisterServices ();
	static partial void RegisterDebug ();

	/// <summary>
	/// The menu BootScreen puts under UIRoot: a button per screen, which on its own screen turns
	/// into Back (ScreenChangeButtonTargetReplacer).
	/// </summary>
	static GameObject Menu ()
	{
		var menu = Build.Go("Menu", null, typeof(UIPanel));
		Build.Linked<ScreenMenu>(menu);
		var click = Resources.Load<GameObject>("Audio/SE Button");
		var x = -200f;
		foreach (var to in new[] {"Story", "Collection", "Shop"}) {
			var button = Build.Go(to, menu.transform);
			button.transform.localPosition = new Vector3(x, -420f, 0f);
			x += 200f;
			// Above the screens' widgets, so taps on the menu reach it.
			button.AddComponent<UISprite>().depth = 100;
			Build.Box(button, 160f, 100f);
			button.AddComponent<ScreenChangeButton>().to = to;
			button.AddComponent<ScreenChangeButtonTargetReplacer>().to = to;
			button.AddComponent<AudioClickPlay>().audioPrefab = click;
			var label = Build.Go("Label", button.transform);
			label.AddComponent<UILabel>();
			label.AddComponent<UILocalize>().key = "Screen Title " + to;
		}
		return menu;
	}

	/// <summary>
	/// The characters' atlases where CharacterAtlases loads them, as data: frames "<animation>_1" and
	/// "_2" of each animation in each character's metadata; an enemy has one atlas for all of its
	/// animations, the others one per animation.
	/// </summary>
	static void RegisterCharacterAtlases ()
	{
		foreach (var metadata in Resources.LoadAll<CharacterMetadata>("Metadatas")) {
			var path = "Character Atlases/" + metadata.type + "/" + metadata.name + "/" + metadata.id;
			var animations = metadata.animationInfoList.Select(info => info.name).ToArray();
			if (metadata is EnemyMetadata) {
				Build.Prefab(path + " Animation Atlas", () => Atlas(animations));
			}
			else {
				foreach (var animation in animations) {
					Build.Prefab(path + " " + animation + " Atlas", () => Atlas(animation));
				}
			}
		}
	}

	static GameObject Atlas (params string[] animations)
	{
		var atlas = Build.Add<UIAtlas>("Atlas");
		foreach (var animation in animations) {
			for (var frame = 1; frame <= 2; frame++) {
				atlas.spriteList.Add(new UISpriteData { name = animation + "_" + frame, width = 160, height = 160 });
			}
		}
		return atlas.gameObject;
	}

	/// <summary>
	/// A sound: an AudioSource that plays its placeholder clip as it wakes.
	/// </summary>
	static GameObject Sound (string name, bool loop)
	{
		var go = Build.Go(name);
		var source = go.AddComponent<AudioSource>();
		source.clip = Resources.Load<AudioClip>("Audio Clips/" + name);
		source.loop = loop;
		source.playOnAwake = true;
		if (!loop) {
			go.AddComponent<AudioAutoDestroy>();
		}
		return go;
	}
}
