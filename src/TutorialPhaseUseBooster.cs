/*
 * Phase 50 goes Home, locks all buttons and sets the enemy booster to 1. A second later a dialog
 * opens, and closing it unlocks only the consume button and sends the arrow to it. When the count
 * drops to 0, Update hides the arrow and, a second later, shows the completion dialog whose
 * closing advances the tutorial.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class TutorialPhaseUseBooster : MonoBehaviour, IState, ITutorialPhase
{
	CountModel.Item _enemyBooster;
	
	/// <summary>
	/// Limits the count-zero branch to one run, since Update keeps seeing 0 on every frame after
	/// the booster is used.
	/// </summary>
	bool _completed;
	
	public int id 
	{
		get 
		{
			return 50;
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
		
		_enemyBooster = Linker.Get<Inventory>().enemyBooster;
		// Starting at 1 means a count of 0 shows that this booster was consumed.
		_enemyBooster.Set(1);
		
		StartCoroutine("ShowUseBoosterDialog");
	}	
	
	IEnumerator ShowUseBoosterDialog ()
	{
		yield return new WaitForSeconds(1f);		
		var dialog = Linker.Get<AppDialogs>().root.Show<MessageDialog>("Message Dialog");
		dialog.title = Localization.Get("Tutorial");
		dialog.body = Localization.Get("TUTORIAL_USE_BOOSTER");
		dialog.onClose += StartUseBooster;
	}
	
	void StartUseBooster()
	{
		var button = TouchReporter.list.First(r => r.name == "Consume Enemy Booster Button");
		button.locker.Unlock(this);
		
		var tutorialArrow = Linker.Get<TutorialArrow>();
		tutorialArrow.Show();		
		// Chases the button's position at this moment, passed as a Vector3 copy.
		tutorialArrow.chaser.Chase(button.transform.position);
	}
	
	void OnBoosterUsed ()
	{
		var tutorialArrow = Linker.Get<TutorialArrow>();
		tutorialArrow.Hide();
		tutorialArrow.chaser.chasable = null;
	}
	
	void Update ()
	{
		if(!_completed && _enemyBooster.count == 0)
		{
			_completed = true;
			OnBoosterUsed();
			StartCoroutine("ShowCompleteDialog");
		}		
	}
	
	IEnumerator ShowCompleteDialog ()
	{
		yield return new WaitForSeconds(1f);		
		var dialog = Linker.Get<AppDialogs>().root.Show<MessageDialog>("Message Dialog");
		dialog.title = Localization.Get("Tutorial");
		dialog.body = Localization.Get("TUTORIAL_COMPLETED_BODY");
		dialog.onClose += OnNext;
	}
	
	public void OnExit ()
	{
		SetLockButtons(false);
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
