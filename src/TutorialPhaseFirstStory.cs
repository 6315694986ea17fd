/*
 * Phase 10 opens the Story screen with skip_selection set and advances once the screen root
 * changes from Story to Home; any other change is ignored. It locks no buttons, and OnExit removes
 * the listener.
 */
using UnityEngine;
using System.Collections;

public class TutorialPhaseFirstStory : MonoBehaviour, IState, ITutorialPhase
{
	public int id 
	{
		get 
		{
			return 10;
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
		Linker.Get<ScreenRoot>().TryChangeScreen("Story", new Hashtable() { {"skip_selection", true} });
		
		var screenRoot = Linker.Get<ScreenRoot>();
		screenRoot.stateManager.stateChanged += OnStateChanged;
	}
	
	void OnStateChanged (object sender, StateChangedEventArgs args)
	{		
		if(args.from == "Story" && args.to == "Home")
		{
			OnNext();
		}
	}
	
	public void OnExit ()
	{
		Linker.Get<ScreenRoot>().stateManager.stateChanged -= OnStateChanged;
	}
	
	void OnNext ()
	{
		tutorialManager.GoNext();
	}
}
