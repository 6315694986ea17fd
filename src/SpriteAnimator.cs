using System;
using UnityEngine;

public class SpriteAnimator : MonoBehaviour {
	public UISprite Sprite;
	public UISpriteAnimation SpriteAnimation;
	
	public string SpriteBaseName = string.Empty;
	
	public event EventHandler<SpriteAnimatorEventArgs> AnimationLooped;
	public event EventHandler<SpriteAnimatorEventArgs> AnimationFinished;
	
	private bool wasPlaying;			//whether animation was playing in previous frame
	private bool _looping;				//whether animation is looping
	private string firstFrameName = string.Empty;
	
	#region Public Methods
	
	/// <summary>
	/// Plays the animation.
	/// </summary>
	/// <param name="animationName">Animation name.</param>
	/// <param name="loop">If set to <c>true</c> loop animation.</param>
	/// <param name="fps">Frames per second. Set to null for default FPS.</param>
	public void PlayAnimation(string animationName, bool loop=false, int? fps=null)
	{
		// Loop and fps are set before Play resets the animation to its start.
		SpriteAnimation.loop = loop;
		
		if(fps != null)
			SpriteAnimation.framesPerSecond = (int)fps;
		
		Play(animationName);
	}
	
	#endregion
	
	#region Event Methods
	
	protected virtual void OnAnimationLooped(SpriteAnimatorEventArgs e)
    {
        if (AnimationLooped != null)
            AnimationLooped(this, e);
    }

	protected virtual void OnAnimationFinished(SpriteAnimatorEventArgs e)
	{
			if (AnimationFinished != null)
				AnimationFinished(this, e);
		
	}
	#endregion
	
	#region Private Methods
	
	private void Update () {
		//check if animation is playing, and whether is already looping
		if(wasPlaying)
		{	
			if(SpriteAnimation.isPlaying)
			{
				// A loop is seen when the sprite shows the first frame again; an animation with no
				// frames never counts.
				bool looped = SpriteAnimation.frames!=0 && Sprite.spriteName==firstFrameName;
				if(looped)
				{
					// This latch raises the event once per return to the first frame, not on every
					// frame it stays shown.
					if(!_looping)
					{
						OnAnimationLooped(new SpriteAnimatorEventArgs(Sprite));
						_looping = true;
					}
				}
				else
					_looping = false;
			}
			else
				OnAnimationFinished(new SpriteAnimatorEventArgs(Sprite));			
				
		}
		
		// Updated last so the next frame compares against this frame's state.
		wasPlaying = SpriteAnimation.isPlaying;
	}
	
	private void Play(string animationName)
	{
		Sprite.enabled = true;
		SpriteAnimation.enabled = true;

		// E.g. base "hero" and animation "run" give "hero_run_"; with no base it is "run_".
		SpriteAnimation.namePrefix = string.IsNullOrEmpty(SpriteBaseName)?
			String.Format("{0}_", animationName) :
			String.Format("{0}_{1}_", SpriteBaseName, animationName);
		SpriteAnimation.ResetToBeginning();
		// Set to true so the first frame shown right after starting is not reported as a loop.
		_looping = true;
		
		Sprite.CreatePanel();
		// Read after the reset, so it holds the frame the animation starts on.
		firstFrameName = Sprite.spriteName;
	}
	
	#endregion
}
