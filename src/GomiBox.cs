/*
 * Collects trash objects shot into the box, hiding and reparenting each one, and shows the empty
 * or the full sprite depending on whether any are held. Clean destroys everything collected and
 * turns the particles on. Update turns them off once the one-second timer reaches zero. The
 * particle depth follows the body sprite's PositionToDepth event, so the particles draw one step
 * above the box.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GomiBox : MonoBehaviour
{
	readonly Dictionary<string, string> bodySpriteNameDictionary = new Dictionary<string, string>
	{
		{ "empty", "gomi_bako0" },
		{ "full", "gomi_bako2" }
	};
	readonly float CLEAN_PARTICLE_EMIT_DURATION = 1f;

	public SwingAnimator bodySwingAnimator;
	public UISprite bodySprite;
	public NGUIParticular cleanParticular;
	
	PositionToDepth _bodyPositionToDepth;
	
	List<GameObject> gomiList = new List<GameObject>();
	
	CountDownTimer _cleanParticularEmitTimer;
	
	public Vector3 topPosition
	{
		get
		{
			Bounds bounds = bodySprite.CalculateBounds(transform);
			// Returns a point halfway between the sprite's centre and its top edge, in world
			// space. For example, a centre at y 0 with extents.y 40 gives local y 20.
			return transform.TransformPoint(bounds.center + new Vector3(0, bounds.extents.y / 2f, 0));
		}
	}

	public Bounds bodyBounds
	{
		get { return bodySprite.collider.bounds; }  
	}

	void Start()
	{
		_bodyPositionToDepth = bodySprite.GetComponent<PositionToDepth>();
		_bodyPositionToDepth.onUpdateDepth += OnUpdateBodyDepth;

		cleanParticular.enabled = false;
		Refresh();
	}
	
	void OnUpdateBodyDepth(object sender, EventArgs args)
	{
		cleanParticular.depth = _bodyPositionToDepth.depth + 1;
	}

	void Update()
	{
		// The null check covers frames before the first Clean, when no timer exists yet.
		if (cleanParticular.enabled && _cleanParticularEmitTimer != null && _cleanParticularEmitTimer.isZero)
		{
			cleanParticular.enabled = false;
		}
	}

	public void Shoot(GameObject gomi)
	{
		gomiList.Add(gomi);
		gomi.SetActive(false);
		gomi.transform.parent = transform;
		bodySwingAnimator.Swing();
		
		Audios.Play("SE GomiBox Shoot");

		Refresh();
	}
	
	void Refresh()
	{
		if (gomiList.Count == 0)
		{
			bodySprite.spriteName = bodySpriteNameDictionary["empty"];
		}
		else
		{
			bodySprite.spriteName = bodySpriteNameDictionary["full"];
		}
	}
	
	public void Clean()
	{
		// When the box is empty, Clean plays no sound, shows no particles and leaves the timer
		// unchanged.
		if (gomiList.Count == 0) return;

		Audios.Play("SE GomiBox Clean");
		
		// Destroy takes effect at the end of the frame, so the list entries stay usable during the
		// loop. Clear then drops them.
		for (int i = gomiList.Count - 1; i >= 0; i--)
		{
			Destroy(gomiList[i]);
		}
		
		gomiList.Clear();

		Refresh();
		
		cleanParticular.enabled = true;
		_cleanParticularEmitTimer = CountDownTimer.StartNew(CLEAN_PARTICLE_EMIT_DURATION, () => Time.time);
	}
}
