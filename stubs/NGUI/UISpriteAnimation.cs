// Stand-in for the NGUI user-interface kit: UISpriteAnimation, stepping its UISprite through the atlas sprites named namePrefix*.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
	[SerializeField] protected int mFPS = 30;
	[SerializeField] protected string mPrefix = "";
	public bool loop = true;

	protected UISprite mSprite;
	protected float mDelta;
	protected int mIndex;
	protected bool mActive = true;
	protected List<string> mSpriteNames = new List<string>();

	public int frames { get { return mSpriteNames.Count; } }
	public int framesPerSecond { get { return mFPS; } set { mFPS = value; } }
	public bool isPlaying { get { return mActive; } }

	/// <summary>Setting it collects the atlas's sprites with that prefix, in atlas order.</summary>
	public string namePrefix {
		get { return mPrefix; }
		set { mPrefix = value; RebuildSpriteList(); }
	}

	protected virtual void Start ()
	{
		RebuildSpriteList();
	}

	protected virtual void Update ()
	{
		if (!mActive || mSpriteNames.Count == 0 || mFPS <= 0 || mSprite == null) {
			return;
		}
		mDelta += Time.deltaTime;
		float rate = 1f / mFPS;
		while (mActive && mDelta >= rate) {
			mDelta -= rate;
			if (++mIndex >= mSpriteNames.Count) {
				mIndex = 0;
				mActive = loop;
			}
			if (mActive) {
				mSprite.spriteName = mSpriteNames[mIndex];
			}
		}
	}

	void RebuildSpriteList ()
	{
		if (mSprite == null) {
			mSprite = GetComponent<UISprite>();
		}
		mSpriteNames.Clear();
		if (mSprite == null || mSprite.atlas == null) {
			return;
		}
		// Names stay in atlas order here, while NGUI sorts the collected names, so the frame order
		// can differ when the atlas itself is not sorted.
		foreach (var sprite in mSprite.atlas.spriteList) {
			if (sprite.name.StartsWith(mPrefix, System.StringComparison.Ordinal)) {
				mSpriteNames.Add(sprite.name);
			}
		}
	}

	/// <summary>Plays again from the first frame.</summary>
	public void ResetToBeginning ()
	{
		mActive = true;
		mIndex = 0;
		mDelta = 0f;
		if (mSprite != null && mSpriteNames.Count > 0) {
			mSprite.spriteName = mSpriteNames[0];
		}
	}
}
