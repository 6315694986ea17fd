/*
 * Stores unlocked content keys as a saved model. Any key not in the list counts as locked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;

public class LockedModel : MonoBehaviour, IModel
{
	List<string> unlocked = new List<string>();
	
	public void Unlock(string key)
	{
		// Keys that are already unlocked are ignored, so the list never holds duplicates.
		if (!IsLocked(key)) {
			if (Debug.isDebugBuild) Debug.Log("already unlocked: key=" + key);
			return;
		}
		if (Debug.isDebugBuild) Debug.Log("unlock! key=" + key);
		unlocked.Add(key);
	}
	
	public bool IsLocked(string key)
	{
		return !unlocked.Contains(key);
	}
	
	public string GetSaveKey()
	{
		return "locked";
	}
	
	public void OnInitialize()
	{
		// This is called when no saved data exists, so everything starts locked.
		unlocked.Clear();
	}
	
	public object OnSave()
	{
		var data = new Hashtable();
		data.Add("unlocked", unlocked);
		return data;
	}
	
	/// <summary>
	/// Loading appends to the list, and each saved item is turned back into a string.
	/// </summary>
	public void OnLoad(object o)
	{
		var data = o as IDictionary;
		var list = data["unlocked"] as IList;
		foreach (var item in list) {
			unlocked.Add(item.ToString());
		}
	}
}
