/*
 * Collection screen with one tab per character type. A tab change rebuilds the grid for that type
 * and switches the content frame. A static field remembers the last tab, so coming back from the
 * detail screen reopens it; any other entry starts on the hero tab.
 */
using System;
using System.Collections;
using UnityEngine;

public class CollectionScreen : MonoBehaviour, IState
{
	const string INITIAL_TAB = "Hero Tab";
	/// <summary>
	/// Being static, this value outlives the screen object between visits.
	/// </summary>
	static string initialTab = INITIAL_TAB;
	
	public static string BGM = "BGM Others 1";
	
	public TabManager tabManager;
	public StateManager contentFrameManager;
	public CollectionGrid collectionGrid;

	ScreenRoot _screenRoot;
	ScreenRoot screenRoot {
		get {
			if (_screenRoot == null) {
				_screenRoot = GetComponentInParent<ScreenRoot>();
			}
			return _screenRoot;
		}
	}
	
	public void OnEnter(Hashtable parameters)
	{
		// The handler is added on enter and removed in OnExit, so repeated visits do not stack
		// duplicate handlers.
		tabManager.stateChanged += OnStateChanged;
	
		//前に戻る以外はBGM再生
		if (screenRoot.stateManager.lastStateName == "Collection Detail") {
		//Nothing!
		} else {
			Audios.PlayBGM(BGM);
		}

		// Coming back from the detail screen keeps the remembered tab. Any other entry resets it
		// to the hero tab.
		initialTab = screenRoot.stateManager.lastStateName == "Collection Detail"
			? initialTab
			: INITIAL_TAB;
		
		tabManager.ChangeState(initialTab);
	}

	public void OnExit()
	{
		tabManager.stateChanged -= OnStateChanged;
	}
	
	void OnStateChanged(object sender, StateChangedEventArgs a)
	{
		initialTab = a.to;
		// A tab name such as "Enemy Tab" becomes "Enemy", which is used as the grid type and gives
		// "Enemy Content Frame".
		var typeName = a.to.Replace(" Tab", string.Empty);
		collectionGrid.Initialize(typeName);
		contentFrameManager.ChangeState(typeName + " Content Frame");
	}
	
	public void ScreenBack()
	{
		Linker.Get<ScreenRoot>().ChangeScreen("Home");
	}
}
