/*
 * Lets a StateManager's states act as tabs. A state that carries a Tab swaps its default and
 * selected children, and any other state falls back to the base handling.
 */
using UnityEngine;
using System.Linq;

public class Tab : MonoBehaviour
{
	[SerializeField]
	GameObject _default;
	
	[SerializeField]
	GameObject _selected;
	
	public void Select(bool yes)
	{
		_default.SetActive(!yes);
		_selected.SetActive(yes);
	}
}

public class TabManager : StateManager
{
	protected override void OnSetActiveState (GameObject state, bool yes)
	{
		var tab = state.GetComponent<Tab>();
		if(tab)
		{
			tab.Select(yes);
		}
		else
		{
			base.OnSetActiveState (state, yes);
		}
	}
}
