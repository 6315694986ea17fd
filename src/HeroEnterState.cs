/*
 * Locks the hero's state, places the hero at x 1 and walks it to the origin. Arrival unlocks the
 * state and sends enter_complete, which Hero turns into Idle.
 */
using System.Collections;
using UnityEngine;

public class HeroEnterState : MonoBehaviour, IState
{
	Hero _hero;
	
	void Awake()
	{
		_hero = GetComponentInParent<Hero>();
	}

	public void OnEnter(Hashtable parameters)
	{
		_hero.lockState = true;
		
		_hero.transform.position = new Vector3(1f, 0, 0);
		
		_hero.chaser.speed = 9 * ViewHelper.scaleRate;
		_hero.chaser.onReachedWithTarget += OnReach;
		_hero.chaser.Chase(new Vector3(0, 0, 0));
		
		_hero.PlayAnimation("Walk");
	}
	
	public void OnExit()
	{
		// Unhooking keeps a later arrival from triggering this state's handler.
		_hero.chaser.onReachedWithTarget -= OnReach;
		_hero.chaser.chasable = null;
	}
	
	void OnReach(IChasable chasable)
	{
		_hero.lockState = false;
		_hero.CharacterMessage("enter_complete");
	}
}
