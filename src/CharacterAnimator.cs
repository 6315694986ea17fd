/*
 * Plays a named animation from the character's metadata on a sprite animator, and first loads the
 * matching atlas when the one in use doesn't fit. Enemies share one atlas per id, while other
 * characters use one atlas per animation, so switching their animation loads a new atlas.
 */
using UnityEngine;
using System.Linq;

public class CharacterAnimator : MonoBehaviour {
	public SpriteAnimator spriteAnimator;
	public CharacterMetadata characterMetadata;

	public bool isPlaying {
		get {
			return spriteAnimator.SpriteAnimation.isPlaying;
		}
	}
	public string currentAnimationName {
		get;
		set;
	}
	public AnimationInfo PlayAnimation(string animationName, bool loop=false, float timeScale=1f) {
		var info = characterMetadata.animationInfoList.FirstOrDefault(i => {return i.name == animationName;});
		// An unknown name returns null and leaves currentAnimationName and the atlas unchanged.
		if (info == null) {
			if (Debug.isDebugBuild) {
				Debug.LogWarning("not found animation: " + characterMetadata.id + " " + animationName);
			}
			return null;
		}
		currentAnimationName = animationName;
		if (characterMetadata is EnemyMetadata) {
			if (spriteAnimator.Sprite.atlas != null && spriteAnimator.Sprite.atlas.name == characterMetadata.id + " Animation Atlas") {
				
			} else {
				spriteAnimator.Sprite.atlas = CharacterAtlases.LoadEnemyAtlas(characterMetadata.type, characterMetadata.name, characterMetadata.id, info.name);
			}
		}
		else {
			if (spriteAnimator.Sprite.atlas != null && spriteAnimator.Sprite.atlas.name == characterMetadata.id + " " + animationName + " Atlas") {
				
			} else {
				spriteAnimator.Sprite.atlas = CharacterAtlases.LoadAtlas(characterMetadata.type, characterMetadata.name, characterMetadata.id, info.name);
			}
		}
		// Scales the metadata fps and rounds it; for example, 12 fps at timeScale 0.5 plays at 6.
		var fps = Mathf.RoundToInt(info.fps * timeScale);
		spriteAnimator.PlayAnimation(info.name, loop, fps);
		return info;
	}
}
