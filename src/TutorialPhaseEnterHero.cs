/*
 * Phase 15 goes Home and locks all buttons, then on Start listens to the hero's state machine and
 * makes the hero enter. The first change out of the Enter state advances the tutorial, and OnExit
 * unlocks the buttons and unsubscribes.
 */
using UnityEngine;
using System.Collections;

public class TutorialPhaseEnterHero : MonoBehaviour, IState, ITutorialPhase
{
	HeroManager _heroManager;
	
	public int id 
	{
		get 
		{
			return 15;
		}
	}
	
	TutorialManager tutorialManager {
		get 
		{
			return Linker.Get<TutorialManager>();
		}
	}
	
	public void OnEnter (Hashtable parameters)
	{		
		Linker.Get<ScreenRoot>().TryChangeScreen("Home");
		SetLockButtons(true);
	}
	
	void Start ()
	{
		_heroManager = Linker.Get<HeroManager>();
		// Subscribing before Enter means a state change raised by Enter itself is not missed.
		_heroManager.hero.stateManager.stateChanged += heroStateChanged;
		_heroManager.hero.Enter();
	}
	
	void heroStateChanged (object sender, StateChangedEventArgs args)
	{
		if(args.from == "Enter")
		{
			OnNext();
		}
	}
	
	public void OnExit ()
	{
		SetLockButtons(false);
		
		_heroManager.hero.stateManager.stateChanged -= heroStateChanged;
	}
	
	void OnNext ()
	{
		tutorialManager.GoNext();
	}
	
	void SetLockButtons(bool yes)
	{
		foreach(var button in TouchReporter.list)
		{
			if(yes)
			{
				button.locker.Lock(this);
			}
			else
			{
				button.locker.Unlock(this);
			}
		}
		
		foreach(var button in ScreenChangeButton.list)
		{
			if(yes)
			{
				button.locker.Lock(this);
			}
			else
			{
				button.locker.Unlock(this);
			}
		}
	}
}
