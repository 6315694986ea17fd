/*
 * Fits a BoxCollider to the trimmed atlas sprite of the current animation frame rather than to the
 * padded widget size.
 */
using UnityEngine;

public class PaddinglessUISpriteAnimation : UISpriteAnimation
{
	BoxCollider _boxCollider;
	bool _hasBoxCollider;
	public bool _usePaddinglessCollider = true;
	string _lastUpdateSpriteName = string.Empty;
	
	protected override void Start ()
	{
		base.Start();
		
		_boxCollider = GetComponent<BoxCollider>();
		_hasBoxCollider = _boxCollider != null;
		// Stops NGUI resizing the collider to the widget, which would undo the fitted size.
		mSprite.autoResizeBoxCollider = false;
	}
	
	protected override void Update ()
	{
		base.Update();
		var delta = 1f / mFPS;
		if (mActive && mSpriteNames.Count > 1 && Application.isPlaying && mFPS > 0 && delta < mDelta && _hasBoxCollider && _usePaddinglessCollider) {
			UpdatePaddinglessCollider();
		}
	}
	
	void UpdatePaddinglessCollider ()
	{
		if (mSprite.rawPivot != UIWidget.Pivot.Bottom) {
			enabled = false;
			throw new System.Exception("not supported pivot: " + mSprite.rawPivot);
		}
		
		if (mSprite.spriteName == _lastUpdateSpriteName) {
			return;
		}
		
		var atlasSprite = mSprite.GetAtlasSprite();
		// Half the vertical padding, in integer pixels: a widget 100 high showing a 60-high sprite
		// gives padY 20 and a collider centre at 30 + 20 = 50.
		var padY = (mSprite.height - atlasSprite.height) / 2;
		_boxCollider.size = new Vector3(atlasSprite.width, atlasSprite.height, 1);
		_boxCollider.center = new Vector3(0f, atlasSprite.height / 2 + padY, 0f);
		_lastUpdateSpriteName = mSprite.spriteName;
	}
}
