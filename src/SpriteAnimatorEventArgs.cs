/*
 * Event data carrying the UISprite that SpriteAnimator events report.
 */
using System;

public class SpriteAnimatorEventArgs : EventArgs {
	private UISprite _sprite;
	
	
	public SpriteAnimatorEventArgs(UISprite sprite) {
		_sprite = sprite;
	}
	
	public UISprite Sprite
	{
		get { return _sprite;}
	}
		
}
