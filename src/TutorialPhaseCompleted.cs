/*
 * Final phase, id 10000, reached through Complete. On Start it hides the arrow, asks the manager
 * for the next phase, returns to Home and starts timed enemy spawning.
 */
using UnityEngine;

public class TutorialPhaseCompleted : MonoBehaviour, ITutorialPhase
{
	public static readonly int ID = 10000;
	public int id
	{
		get 
		{
			return ID;
		}
	}
	
	TutorialManager tutorialManager {
		get 
		{
			return Linker.Get<TutorialManager>();
		}
	}
	
	void Start ()
	{
		Linker.Get<TutorialArrow>().Hide();
		
		tutorialManager.GoNext();
		Linker.Get<ScreenRoot>().TryChangeScreen("Home");
		
		var enemyManager = Linker.Get<EnemyManager>();
		enemyManager.StartAddEnemyByTime();
	}
}
