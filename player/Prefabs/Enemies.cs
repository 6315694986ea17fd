using UnityEngine;

/// <summary>
/// The enemies' prefabs: the enemy characters EnemyManager loads, the effects of an attack on them
/// (reticle, hits) and the dialog that announces a new kind.
/// </summary>
public static partial class Prefabs
{
	static partial void RegisterEnemies ()
	{
		Build.Prefab("Character Prefabs/Enemy Prefabs/Enemy Default", () => EnemyPrefab("Enemy Default", 160));
		Build.Prefab("Character Prefabs/Enemy Prefabs/Enemy Bear", () => EnemyPrefab("Enemy Bear", 240));
		Build.Prefab("Effects/Reticle Effect", ReticleEffect);
		for (var i = 1; i <= 3; i++) {
			var name = "Hit Effect " + i;
			Build.Prefab("Effects/" + name, () => HitEffect(name));
		}
		Build.Prefab("Dialogs/Discover New Enemy Dialog", DialogDiscoverNewEnemy);
	}

	/// <summary>
	/// An enemy: it moves itself (chaser), throws litter (shooter), speaks (speaker with its balloon)
	/// and sends itself "appeal_trigger" (message timer). Its body sprite of the given size stands on
	/// the root's point, is tapped, animated, flipped and sorted by depth; its states are the
	/// children of "States".
	/// </summary>
	static GameObject EnemyPrefab (string name, int size)
	{
		var root = Build.Go(name);
		var enemy = root.AddComponent<Enemy>();
		enemy.chaser = root.AddComponent<Chaser>();
		enemy.shooter = root.AddComponent<Shooter>();
		enemy.messageTimer = root.AddComponent<CharacterMessageTimer>();
		enemy.messageTimer.character = enemy;
		enemy.speaker = root.AddComponent<CharacterSpeaker>();
		Build.Set(enemy.speaker, "textBalloonPrefab", Balloon(size));

		var body = Build.Go("Sprite", root.transform);
		body.transform.localPosition = new Vector3(0f, size / 2, 0f);
		enemy.sprite = body.AddComponent<UISprite>();
		enemy.sprite.width = enemy.sprite.height = size;
		Build.Box(body, size, size);
		body.AddComponent<PositionToDepth>().imageBaseDepth = -size / 2;
		enemy.flip = body.AddComponent<CharacterFlip>();
		enemy.flip.character = root.transform;
		var spriteAnimator = body.AddComponent<SpriteAnimator>();
		spriteAnimator.Sprite = enemy.sprite;
		spriteAnimator.SpriteAnimation = body.AddComponent<UISpriteAnimation>();
		enemy.animator = body.AddComponent<CharacterAnimator>();
		enemy.animator.spriteAnimator = spriteAnimator;

		var states = Build.Go("States", root.transform);
		enemy.stateManager = states.AddComponent<StateManager>();
		Build.Go("Idle", states.transform, typeof(CharacterIdleState));
		Build.Go("Walk", states.transform, typeof(CharacterWalkState)).GetComponent<CharacterWalkState>()._bodyChaser = enemy.chaser;
		Build.Go("Enter", states.transform, typeof(EnemyEnterState));
		Build.Go("Aimed", states.transform, typeof(EnemyAimedState));
		Build.Go("Damage", states.transform, typeof(EnemyDamageState));
		Build.Go("Erase", states.transform, typeof(EnemyEraseState));
		Build.Go("Go Away", states.transform, typeof(EnemyGoAwayState));
		Build.Go("Appeal", states.transform, typeof(EnemyAppealState));
		Build.Go("Freeze", states.transform);
		return root;
	}

	/// <summary>
	/// The speech balloon the speaker copies under itself: a background and its text.
	/// </summary>
	static TextBalloon Balloon (int size)
	{
		var balloon = Build.Add<TextBalloon>("Text Balloon");
		balloon.background = Build.Add<UISprite>("Background", balloon.transform);
		balloon.background.width = size;
		balloon.background.height = 60;
		balloon.label = Build.Add<UILabel>("Label", balloon.transform);
		return balloon;
	}

	/// <summary>
	/// The sight over an aimed enemy; its chaser keeps it above the enemy.
	/// </summary>
	static GameObject ReticleEffect ()
	{
		var reticle = Build.Go("Reticle Effect", null, typeof(UISprite), typeof(Chaser));
		reticle.GetComponent<UISprite>().spriteName = "reticle";
		return reticle;
	}

	/// <summary>
	/// A flash where the hero's kick lands, gone after a moment.
	/// </summary>
	static GameObject HitEffect (string name)
	{
		var effect = Build.Go(name, null, typeof(UISprite));
		effect.GetComponent<UISprite>().spriteName = name.Replace(" ", "_").ToLower();
		effect.AddComponent<Destroyer>().delay = 0.5f;
		return effect;
	}

	/// <summary>
	/// The new kind's picture and name over a sheet that keeps taps off the field; Close closes it
	/// and Share posts the news.
	/// </summary>
	static GameObject DialogDiscoverNewEnemy ()
	{
		var root = Build.Go("Discover New Enemy Dialog", null, typeof(UIPanel));
		var dialog = root.AddComponent<DiscoverNewEnemyDialog>();
		var sheet = Build.Go("Sheet", root.transform);
		sheet.AddComponent<UISprite>().depth = 1000;
		Build.Box(sheet, 640f, 960f);
		dialog.image = Build.Add<UITexture>("Image", root.transform);
		dialog.image.depth = 1001;
		dialog.nameLabel = Build.Add<UILabel>("Name", root.transform);
		dialog.nameLabel.depth = 1002;
		dialog.nameLabel.transform.localPosition = new Vector3(0f, -150f, 0f);
		var close = Build.Go("Close", root.transform);
		close.transform.localPosition = new Vector3(0f, -300f, 0f);
		close.AddComponent<UISprite>().depth = 1003;
		Build.Button(close, 200f, 100f, dialog, "Close");
		ShareButton(root.transform, DebuSNSButtonModifier.ShareType.DiscoverEnemy, 1003).transform.localPosition = new Vector3(0f, -420f, 0f);
		return root;
	}
}
