/*
 * Locks the hero's state and walks the hero toward x −1. Arrival unlocks the state and sends
 * exit_complete, which Hero turns into Idle.
 */
using UnityEngine;
using System.Collections;

public class HeroExitState : MonoBehaviour, IState
{
	Hero _hero;
	
	void Awake()
	{
		_hero = GetComponentInParent<Hero>();
	}

	public void OnEnter(Hashtable parameters)
	{
		_hero.lockState = true;

		// 画面外に走って消えていく
		_hero.chaser.speed = 9 * ViewHelper.scaleRate;
		_hero.chaser.onReachedWithTarget += OnReach;
		_hero.chaser.Chase(new Vector3(-1, 0, 0));
		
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
		_hero.CharacterMessage("exit_complete");
	}
}
