/*
 * Phase 1 hides the banner ads and the screen menu, switches to the Prologue screen, and advances
 * when its PrologueScreen raises onFinish. OnExit shows the common bottom banner and the menu
 * again.
 */
using UnityEngine;
using System.Collections;

public class TutorialPhasePrologue : MonoBehaviour, IState, ITutorialPhase
{
	CountDownTimer _timer;
	
	public int id 
	{
		get 
		{
			return 1;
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
		Linker.Get<AdMobBanners>().Hide();
		Linker.Get<ScreenMenu>().Hide();
		
		var screen = Linker.Get<ScreenRoot>().TryChangeScreen("Prologue").GetComponentInChildren<PrologueScreen>();
		screen.onFinish += OnNext;		
	}	
	
	public void OnExit ()
	{
		Linker.Get<AdMobBanners>().Show("Common Bottom");
		Linker.Get<ScreenMenu>().Show();
	}
	
	void OnNext ()
	{
		tutorialManager.GoNext();
	}
}
