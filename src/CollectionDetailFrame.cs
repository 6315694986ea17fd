/*
 * Fills the hero detail frame from one HeroMetadata: it sets the animator's character, plays its
 * walk loop, tints locked heroes black and writes the number, name, comment and skill labels.
 */
using UnityEngine;

public class CollectionDetailFrame : MonoBehaviour
{
	[Header("Information")]
	public CharacterAnimator animator;
	public UILabel orderLabel;
	public UILabel displayNameLabel;
	public UILabel commentLabel;
	public UILabel skillLabel;

	HeroMetadata _metadata;
	
	public void Initialize(HeroMetadata metadata)
	{
		_metadata = metadata;
		
		animator.characterMetadata = _metadata;
		
		var anim = animator.PlayAnimation("Walk", true, 1);
		// A null result from PlayAnimation clears the atlas, so the previous character's sprite is
		// not left on screen.
		if (anim == null) {
			animator.spriteAnimator.Sprite.atlas = null;
		}
		
		
		// A locked hero shows a standing black silhouette. CharacterAnimationSwitcher treats that
		// black colour as a signal to stop cycling animations.
		if (metadata.isLocked) {
			animator.PlayAnimation("Stand");
			animator.spriteAnimator.Sprite.color = Color.black;
			
		}
		else {
			animator.spriteAnimator.Sprite.color = Color.white;
		}
		
		orderLabel.text = metadata.order.ToString();
		displayNameLabel.text = metadata.localizedDisplayName;
		commentLabel.text = metadata.localizedComment;
		// The skill label is optional, so frames built without one still work.
		if (skillLabel) {
			skillLabel.text = metadata.localizedSkillName;
		}
	}
}
