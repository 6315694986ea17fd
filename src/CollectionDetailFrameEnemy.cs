/*
 * Fills the enemy detail frame from one EnemyMetadata in the same way as the hero frame. It also
 * shows how many times the enemy has been defeated and a star row for its rarity.
 */
using UnityEngine;

public class CollectionDetailFrameEnemy : MonoBehaviour
{
	[Header("Information")]
	public CharacterAnimator animator;
	public UILabel displayNameLabel;
	public UILabel commentLabel;
	public UILabel defeatCountLabel;
	public RarityStars rarityStars;

	EnemyMetadata _metadata;
	
	public void Initialize(EnemyMetadata metadata)
	{
		_metadata = metadata;
		
		animator.characterMetadata = _metadata;
		
		var anim = animator.PlayAnimation("Walk", true, 1);
		if (anim == null) {
			animator.spriteAnimator.Sprite.atlas = null;
		}
		
		
		if (metadata.isLocked) {
			animator.PlayAnimation("Stand");
			animator.spriteAnimator.Sprite.color = Color.black;
			
		}
		else {
			animator.spriteAnimator.Sprite.color = Color.white;
		}
		
		displayNameLabel.text = metadata.localizedDisplayName;
		commentLabel.text = metadata.localizedComment;
		// The defeat count comes from the Enemies component rather than from the metadata.
		defeatCountLabel.text = Linker.Get<Enemies>().GetDefeatCount(metadata).ToString();
		// One star is drawn per rarity step up to Constants.Enemy.rarityMax, and only the first
		// metadata.rarity stars are lit.
		rarityStars.Initialize(metadata.rarity, Constants.Enemy.rarityMax);
	}
}
