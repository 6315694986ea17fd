/*
 * Steps the sibling CharacterAnimator to the next animation in the character's list and wraps back
 * to the first.
 */
using System;
using System.Linq;
using UnityEngine;

public class CharacterAnimationSwitcher : MonoBehaviour
{
	CharacterAnimator _animator;

	void Start()
	{
		_animator = gameObject.GetComponent<CharacterAnimator>();
	}

	public void SwitchAnimation()
	{
		// A black sprite is how the collection frames mark a locked character, so its animation is
		// left as it is.
		if (_animator.spriteAnimator.Sprite.color == Color.black)
			return;
		
		var current = _animator.characterMetadata.animationInfoList
			.Find( anim => anim.name == _animator.currentAnimationName );
		
		var idx = _animator.characterMetadata.animationInfoList.IndexOf( current );
		
		// If the current animation is not in the list, IndexOf gives -1 and the next index 0 plays
		// the first entry.
		var nxtIdx = idx + 1;
		if (nxtIdx > _animator.characterMetadata.animationInfoList.Count-1) {
			var first = _animator.characterMetadata.animationInfoList.First();
			_animator.PlayAnimation(first.name, true, 1);
		} else {
			var next = _animator.characterMetadata.animationInfoList[nxtIdx];
			_animator.PlayAnimation(next.name, true, 1);
		}
	}
}
