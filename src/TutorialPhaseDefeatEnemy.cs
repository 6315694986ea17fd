/*
 * Phase 20 waits for an enemy kill. On entry it goes Home, locks all buttons, makes sure an enemy
 * exists and disables the home toucher. A second later a dialog appears, and closing it shows the
 * arrow chasing that enemy and re-enables touch. The next kill advances the tutorial, and OnExit
 * unlocks the buttons, hides the arrow and unsubscribes.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class TutorialPhaseDefeatEnemy : MonoBehaviour, IState, ITutorialPhase
{
	EnemyManager _enemyManager;
	TutorialArrow _tutorialArrow;
	
	Enemy _enemy;
	
	public int id 
	{
		get 
		{
			return 20;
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
		
		_enemyManager = Linker.Get<EnemyManager>();
		var metadatas = Metadatas.GetMetadatas<EnemyMetadata>();
		// First throws if no enemy metadata has this id.
		var enemyData = metadatas.First(data => data.id == "Enemy Student");
		// This runs once, with limit 1, and adds the tutorial enemy only when the field has no
		// enemies; else the arrow follows the first one there.
		for(var limit = 1; limit > 0; limit --)
		{
			if(_enemyManager.enemies.Count >= limit)
			{
				_enemy = _enemyManager.enemies[0];
				break;
			}
			_enemy = _enemyManager.AddEnemy(enemyData);
		}
		
		// Fires on any enemy kill, not just the chased one.
		_enemyManager.didKillEnemy += StopChaseEnemy;
		
		var toucher = Linker.Get<HomeScreen>().toucher;
		toucher.enabled = false;
		StartCoroutine("ShowDefeatDialog");		
	}
	
	IEnumerator ShowDefeatDialog ()
	{
		yield return new WaitForSeconds(1f);		
		var dialog = Linker.Get<AppDialogs>().root.Show<MessageDialog>("Message Dialog");
		dialog.title = Localization.Get("Tutorial");
		dialog.body = Localization.Get("Tutorial Defeat Enemy");
		dialog.onClose += DefeatStart;
	}
	
	void DefeatStart ()
	{
		_tutorialArrow.Show();		
		
		_tutorialArrow.chaser.Chase(new TransformNearPointChasable(
			_enemy.transform,
			_tutorialArrow.transform,
			new Vector3[] { new Vector3(0f, 200f, 0f) }
		));
		
		var toucher = Linker.Get<HomeScreen>().toucher;
		toucher.enabled = true;
	}
	
	void StopChaseEnemy (Enemy enemy)
	{		
		_enemy = null;
		OnNext();
	}
	
	public void OnExit ()
	{
		SetLockButtons(false);
		
		_tutorialArrow.Hide();
		_tutorialArrow.chaser.chasable = null;
		
		_enemyManager.didKillEnemy -= StopChaseEnemy;
	}
	
	void OnNext ()
	{
		tutorialManager.GoNext();
	}
	
	/// <summary>
	/// Locks are taken with this phase passed to Lock. They cover only the reporters and buttons
	/// that are in the lists at the time of the call.
	/// </summary>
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
