using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using UnityEngine;

/// <summary>
/// Tutorial progress: a current step number and the set of finished step keys.
/// </summary>
public class TutorialModel : MonoBehaviour, IModel
{
	/// <summary>
	/// Step numbers that other code compares current against.
	/// </summary>
	public static class Steps
	{
		/// <summary>
		/// Past this step (the defeat-enemy phase, id 20), a level-up may ask for a review.
		/// </summary>
		public const int Levelup20 = 20;
	}
	
	[SerializeField]
	int _current;
	
	public int current {
		get { return _current; }
		set { _current = value; }
	}
	
	/// <summary>
	/// Any step from TutorialPhaseCompleted.ID (10000) on counts as finished with the tutorial.
	/// </summary>
	public bool IsInTutorial {
		get { return current < TutorialPhaseCompleted.ID; }
	}
	
	[SerializeField]
	List<int> _doneList;
	
	public bool IsDone(int key)
	{
		return _doneList.Contains(key);
	}
	
	/// <summary>
	/// Adding a key twice is ignored, so each key is stored once.
	/// </summary>
	public void MarkAsDone(int key)
	{
		if (IsDone(key)) {
			return;
		}
		
		_doneList.Add(key);
	}
	
	public string GetSaveKey()
	{
		return "tutorial";
	}
	
	public void OnInitialize()
	{
		_current = 0;
		_doneList = new List<int>();
	}
	
	public object OnSave()
	{
		var data = new Hashtable();
		data.Add("current", current);
		data.Add("done_list", _doneList);
		return data;
	}
	
	public void OnLoad(object o)
	{
		var data = o as IDictionary;
		_current = data.GetInt("current", 0);
		// Keys are read back as strings and parsed, so any entry that is not an integer throws
		// here.
		_doneList = data.GetStringStream("done_list").Select(s => int.Parse(s)).ToList();
	}
}
