/*
 * Holds the game data in a Hashtable that is read from, and written to, a JSON file in
 * persistentDataPath, wrapped with a version string. LoadData must run before SaveData, which also
 * needs a file name and an unlocked locker. isLoaded only tracks whether _data exists.
 */
using UnityEngine;
using System.Collections;
using System.IO;

using MiniJSON;
using System.Collections.Generic;

/// <summary>
/// セーブ・ロードクラス
/// </summary>
public class DataStorage : MonoBehaviour {
	string _version;
	Hashtable _data;

	public string fileName = "replace me";
	public Locker locker = new Locker();

	public DataStorage() {
	}

	/// <summary>
	/// 格納されたデータファイルを読み込む。アプリケーションの起動初期に呼び出してください
	/// </summary>
	public void LoadData() {
		// A second call is a no-op and does not read the file again.
		if (isLoaded) {
			return;
		}
		if (File.Exists(filePath)) {
			// The file must be a JSON object with "data" and "version" keys.
			Hashtable dict = new Hashtable((IDictionary)Json.Deserialize(File.ReadAllText(filePath)));
			_data = new Hashtable(dict["data"] as IDictionary);
			_version = dict["version"].ToString(); 
		} else {
			// Without a file, version stays null and the data starts empty.
			_data = new Hashtable();
		}
		if (Debug.isDebugBuild) {
			Debug.Log(fileName + " loaded.", this);
		}
	}

	/// <summary>
	/// ゲームのデータを保存する。バージョン情報と共にJSONとしてディスクへ保存する
	/// </summary>
	public void SaveData() {
		if (System.String.IsNullOrEmpty(fileName)) {
			if (Debug.isDebugBuild) {
				Debug.LogError("FileName Undefined！", this);
			}
			return;
		}

		if (!isLoaded) {
			if (Debug.isDebugBuild) {
				Debug.LogError("SaveData failed！ The data has not yet loaded.", this);
			}
			return;
		}
		// While locked, the save is skipped with only a log, and changes stay in memory until a
		// later save.
		if (locker.isLocked) {
			if (Debug.isDebugBuild) {
				Debug.Log("The data cannot be saved because GameStorage is currently locked.", this);
			}
			return;
		}

		Hashtable dict = new Hashtable();
		dict.Add("data", _data);
		// Writes the running bundle version, not the one that was loaded.
		dict.Add("version", App.status.bundleVersion);

		File.WriteAllText(filePath, Json.Serialize(dict));

		if (Debug.isDebugBuild) {
			Debug.Log(fileName + " saved.", this);
		}
	}


	public void Drop() {
		// Removes only the file; the data already in memory stays loaded.
		FileInfo info = new FileInfo(filePath);
		if (info != null) {
			Debug.Log("Delete: " + info);
			info.Delete();
		}

	}

	public Hashtable data {
		get { return _data; }
	}

	public bool isLoaded {
		get { return _data != null; }
	}

	public string version {
		get { return _version; }
	}

	// 保存ファイルの絶対パスを返す。
	string filePath {
		get {
			return Path.Combine(Application.persistentDataPath, fileName + ".json");
		}
	}
}
