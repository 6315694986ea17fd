/*
 * Phase 30 waits for a dish to leave its holder. On entry it goes Home and locks all buttons. One
 * frame later, Start picks a holder that has a dish, or cooks one into an empty holder, then
 * disables the toucher. A second later it shows a dialog whose closing marks the holder with the
 * arrow and restores touch. Update then waits for the dish to vanish and shows an explanation
 * dialog whose closing advances the tutorial.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class TutorialPhaseEatDish : MonoBehaviour, IState, ITutorialPhase
{
	HomeFieldManager _fieldManager;
	
	TutorialArrow _tutorialArrow;
	
	GameObject _dialog;
	
	DishHolder _targetHolder;
	
	public int id 
	{
		get 
		{
			return 30;
		}
	}
	
	TutorialManager tutorialManager {
		get 
		{
			return Linker.Get<TutorialManager>();
		}
	}
	
	void Awake ()
	{
		_tutorialArrow = Linker.Get<TutorialArrow>();
	}
	
	public void OnEnter (Hashtable parameters)
	{		
		Linker.Get<ScreenRoot>().TryChangeScreen("Home");
		
		SetLockButtons(true);
	}	
	
	IEnumerator Start ()
	{
		// Waiting a frame lets the other Start methods of this frame run before the field is read.
		yield return null;
		
		_fieldManager = Linker.Get<HomeFieldManager>();

		var dishHolders = _fieldManager.field.dishTable.dishHolders;
		
		_targetHolder = dishHolders.FirstOrDefault(holder => holder.dish != null);
		if(_targetHolder == null)
		{
			var emptyHolder = _fieldManager.field.dishTable.SelectEmptyDishHolder();
			var dish = _fieldManager.field.dishTable.Cook(emptyHolder);
			dish.PlayPutAnimation();
			
			_targetHolder = emptyHolder;			
		}
		
		var toucher = Linker.Get<HomeScreen>().toucher;
		toucher.enabled = false;	
		StartCoroutine("ShowEatDialog");
	}
	
	IEnumerator ShowEatDialog ()
	{
		yield return new WaitForSeconds(1f);		
		var dialog = Linker.Get<AppDialogs>().root.Show<MessageDialog>("Message Dialog");
		dialog.title = Localization.Get("Tutorial");
		dialog.body = Localization.Get("Tutorial Eat Dish");
		dialog.onClose += EatStart;
		
		// Keeping the dialog makes Update's check fail while that dialog exists, so the dish check
		// cannot open a second dialog over it.
		_dialog = dialog.gameObject;
	}
	
	void EatStart ()
	{
		_tutorialArrow.Show();
		_tutorialArrow.SetPosition(_targetHolder.transform.position);
		
		var toucher = Linker.Get<HomeScreen>().toucher;
		toucher.enabled = true;
	}
	
	public void OnExit ()
	{
		SetLockButtons(false);
		
		_tutorialArrow.Hide();
	}
	
	void Update ()
	{
		// Fires once the target holder's dish turns null while no stored dialog is alive. Storing
		// the new dialog keeps it from reopening every frame.
		if(_targetHolder != null && _targetHolder.dish == null && _dialog == null)
		{
			_tutorialArrow.Hide();
			
			var dialog = Linker.Get<AppDialogs>().root.Show<MessageDialog>("Message Dialog");
			dialog.title = Localization.Get("Tutorial");
			dialog.body = Localization.Get("TUTORIAL_EAT_DESCRIPTION");
			dialog.onClose += OnNext;
			
			_dialog = dialog.gameObject;
		}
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
