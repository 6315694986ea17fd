/*
 * On entry, resets sensitivity, plays the appeal animation, and after the screen darkens opens the
 * dialog and pauses time. Closing the dialog resets sensitivity again, restores time, hides the
 * darkening, refreshes the hero's particles, and notifies the hero and the staff.
 */
using System;
using UnityEngine;
using System.Collections;

/**
 * Dialog Cocky Opinion!
 */ 
public class HeroCockyOpinionState : MonoBehaviour, IState
{
	Hero _hero;
	AppDialogs _appDialogs;

	Action _onReach;

	void Awake()
	{
		_hero = GetComponentInParent<Hero>();
		_appDialogs = Linker.Get<AppDialogs>();
	}

	public void OnEnter(Hashtable parameters)
	{
		_hero.model.sensitivity = 0;
		Linker.Get<SensitivityGauge>().InstantUpdate();

		_hero.PlayAnimation("Appeal");

		Linker.Get<ScreenDarkChangeEffect>().Play(() =>
		{
			Transform t = _appDialogs.root.Show("Cocky Opinion Dialog");
			CockyOpinionDialog d = t.GetComponent<CockyOpinionDialog>();
			d.onClose += OnClose;

			// Time is paused only inside the effect callback, after the dialog is shown.
			Time.timeScale = 0f;
		});
	}
	
	void OnClose()
	{
		_hero.model.sensitivity = 0;

		// change time scale
		Time.timeScale = 1f;

		Linker.Get<ScreenDarkChangeEffect>().Hide();

		_hero.RefreshSpeakable();
		_hero.CharacterMessage("commnet_complete");

		// staff感想！
		StaffManager staffManager = Linker.Get<HomeScreen>().staffManager;
		staffManager.staff.HearHeroOpinion();
	}
	
	public void OnExit()
	{
	}
}
