/*
 * Phase 40 goes Home, locks all buttons, shoots a treasure chest onto the field when none is
 * there, and zeroes the enemy booster. A second later a dialog opens. Closing it points the arrow
 * at the chest, arranges for the arrow to hide once the chest starts opening, and unlocks only the
 * chest's reporter. Update advances once the booster count is 1.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class TutorialPhaseGiveBooster : MonoBehaviour, IState, ITutorialPhase
{
	CountModel.Item _enemyBooster;
	
	public int id 
	{
		get 
		{
			return 40;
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
		
		var fieldItems = Linker.Get<FieldItems>();
		var hasTreasure = fieldItems.GetTreasureChestCount() > 0;
		if(!hasTreasure)
		{
			var homeScreen = Linker.Get<HomeScreen>();
			var shooter = homeScreen.autoFieldItemShooter;
			shooter.ShootTreasureChest();
		}
		
		_enemyBooster = Linker.Get<Inventory>().enemyBooster;
		_enemyBooster.Set(0); // Ensure booster count is zero before start tutorial.
		
		StartCoroutine("ShowTouchTreasureDialog");
	}	
	
	IEnumerator ShowTouchTreasureDialog ()
	{
		yield return new WaitForSeconds(1f);		
		var dialog = Linker.Get<AppDialogs>().root.Show<MessageDialog>("Message Dialog");
		dialog.title = Localization.Get("Tutorial");
		dialog.body = Localization.Get("TUTORIAL_TOUCH_TREASURE");
		dialog.onClose += StartTouchTreasure;
	}
	
	void StartTouchTreasure ()
	{
		var fieldItems = Linker.Get<FieldItems>();
		// First throws if the field item list holds no treasure chest at this point.
		var treasureChest = fieldItems.list.First(item => item is FieldItemTreasureChest) as FieldItemTreasureChest;
		treasureChest.onOpening += OnOpening;
		
		var arrow = Linker.Get<TutorialArrow>();
		arrow.Show();
		arrow.SetPosition(treasureChest.transform.position);

		var reporter = TouchReporter.list.First(r => r.name == "Treasure Chest Body Sprite");
		// Removes this phase's lock from SetLockButtons on just this reporter, so among the locked
		// elements the chest is the only one that can be touched.
		reporter.locker.Unlock(this);
	}
	
	void OnOpening ()
	{
		var arrow = Linker.Get<TutorialArrow>();
		arrow.Hide();
	}
	
	void Update ()
	{
		// Checked every frame. Because entry set the count to 0, a count of 1 means one booster
		// was gained during this phase.
		if(_enemyBooster.count == 1)
		{
			OnNext();
		}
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
