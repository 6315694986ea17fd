/*
 * Advances a tutorial whose phases are the states of a StateManager, storing the current phase id
 * in the saved TutorialModel. Every move goes through GoToPhase, which switches to the next
 * eligible phase by component name or, when none is left, ends the tutorial.
 */
using UnityEngine;
using System.Linq;

public class TutorialManager : MonoBehaviour
{
	public StateManager stateManager;

	TutorialModel model
	{
		get 
		{
			return Models.Get<TutorialModel>();
		}
	}
	
	public void StartTutorial ()
	{		
		GoToPhase(model.current);
	}
	
	public void GoNext ()
	{
		GoToPhase(model.current + 1);
	}
	
	public void Complete ()
	{
		GoToPhase(TutorialPhaseCompleted.ID);
	}
	
	ITutorialPhase FindNextPhase (int id)
	{
		var phases = stateManager.states.Select(s => {
			var phase = (ITutorialPhase)s.GetComponent(typeof(ITutorialPhase));
			if(phase == null)
			{
				Debug.LogError(string.Format("Phase `{0}' doesn't implement ITutorialPhase!", s.name), this);
			}
			return phase;
		});
				
		// Picks the lowest-id phase at or above id that the model has not marked done. For
		// example, with phases 20, 30 and 40, GoNext from 20 asks for 21 and lands on 30, or on 40
		// if 30 is done.
		return phases.OrderBy(p => p.id).Where(p => p.id >= id).Where(p => !model.IsDone(p.id)).FirstOrDefault();
	}
	
	void GoToPhase (int id)
	{		
		var next = FindNextPhase(id);		
		
		if(next != null)
		{
			// The models stay locked while a phase runs. The lock is lifted only around Save and,
			// for good, once no phase is left.
			Models.locker.Lock(this);
			
			var state = stateManager.ChangeState((next as Component).name);
			if(state != null)
			{
				model.current = next.id;
				
				if(Debug.isDebugBuild)
				{
					Debug.Log("Tutorial Started: id=" + next.id + " name=" + state.name);
				}
				
				Models.locker.Unlock(this);
				
				Models.Save();
				
				Models.locker.Lock(this);
			}
		}
		else
		{
			if(Debug.isDebugBuild)
			{
				Debug.Log("Tutorial Completed.");
			}
			
			Models.locker.Unlock(this);
		}
	}
}
