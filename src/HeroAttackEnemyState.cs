/*
 * Attack-enemy state that adds a HeroAttack on first entry, then hands it each enemy, including
 * when the state is re-entered while already active.
 */
using UnityEngine;
using System.Collections;

public class HeroAttackEnemyState : MonoBehaviour, IState, ISelfEnterState
{
	HeroAttack _attack;
	
	public void OnEnter(Hashtable parameters)
	{
		if (_attack == null)
		{
			_attack = gameObject.AddComponent<HeroAttack>();
		}

		Attack(parameters);
	}
	
	public void OnSelfEnter(Hashtable parameters)
	{
		Attack(parameters);
	}
	
	void Attack(Hashtable parameters)
	{
		Enemy enemy = parameters["enemy"] as Enemy;
		_attack.Attack(enemy);
	}
	
	public void OnExit()
	{
	}
}
