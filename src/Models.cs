/*
 * Static access to the save models, which are IModel components under a single Models object found
 * in the scene. Load reads the storage, raises willLoad so listeners can edit the raw data, then
 * either loads or initialises each model by its save key. Save raises willSave, writes each
 * model's data under its key and stores it. Save also runs when the app quits or is paused.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;

public class Models : MonoBehaviour
{
	static Models _instance;
	static Models instance {
		get {
			// The Models object is looked up once on first use and then cached.
			if (_instance == null)
				_instance = FindObjectOfType<Models>();
			return _instance;
		}
	}
	
	public static event Action<Models> willSave = (a) => {};
	public static event Action<Models> willLoad = (a) => {};
	
	public DataStorage storage;
	
	
	public static string version {
		get { return instance.storage.version; }
	}
	
	public static Locker locker {
		get { return instance.storage.locker; }
	}
	
	public static T Get<T>()
		where T : Component
	{
		// The type must match exactly, so a subclass of T is not found, and First throws if no
		// such model exists.
		return instance.FindModels().First(m => m.GetType() == typeof(T)) as T;
	}
	
	public static List<IModel> list {
		get { return instance.FindModels().ToList(); }
	}
	
	public static void Load()
	{
		instance.storage.LoadData();
		
		// This is raised after the raw data is read but before any model sees it, which is where
		// VersionUpReviewRequestSettingReset edits the stored data.
		willLoad(instance);
		
		foreach(var m in instance.FindModels()) {
			var key = m.GetSaveKey();
			// A model with saved data loads it, and a model without it starts fresh.
			if (instance.storage.data.Contains(key)) {
				m.OnLoad(instance.storage.data[key]);
			}
			else {
				m.OnInitialize();
			}
		}
	}
	
	public static void Save()
	{
		// Saving is refused until storage is loaded, so default values cannot overwrite data that
		// was never read.
		if (!instance.storage.isLoaded) {
			Debug.LogError("save failed");
			return;
		}
		
		willSave(instance);
		
		foreach(var m in instance.FindModels()) {
			instance.storage.data[m.GetSaveKey()] = m.OnSave();
		}
		
		instance.storage.SaveData();
	}
	
	public static void Drop()
	{
		instance.storage.Drop();
	}
	
	public IEnumerable<IModel> FindModels()
	{
		// GetComponentsInChildren without includeInactive skips inactive objects, so a model on an
		// inactive object is neither loaded nor saved.
		foreach(var model in this.GetComponentsInChildren(typeof(IModel))) {
			yield return (IModel)model;
		}
	}
	
	void OnApplicationQuit()
	{
		Save();
	}
	
	void OnApplicationPause(bool pause)
	{
		// Saving when the app goes to the background keeps progress if the process is later
		// killed.
		if (pause) Save();
	}
}
