// Stand-in for the NGUI user-interface kit: Localization reading the Resources text "Localization" (NGUI's CSV), and UILocalize.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
	static string[] mLanguages;
	static Dictionary<string, string[]> mRows;
	static string mLanguage;

	/// <summary>The current column's header; the first language until set. Setting it relocalizes every UILocalize.</summary>
	public static string language {
		get { return mLanguage ?? (Load() && mLanguages.Length > 0 ? mLanguages[0] : ""); }
		set {
			mLanguage = value;
			foreach (var localize in UILocalize.list.ToArray()) {
				localize.Localize();
			}
		}
	}

	/// <summary>The key's text in the current language, or the key itself when either is missing.</summary>
	public static string Get (string key)
	{
		string[] row;
		if (!Load() || key == null || !mRows.TryGetValue(key, out row)) {
			return key;
		}
		int column = System.Array.IndexOf(mLanguages, language);
		return column >= 0 && column < row.Length ? row[column] : key;
	}

	static bool Load ()
	{
		if (mRows != null) {
			return true;
		}
		var asset = Resources.Load<TextAsset>("Localization");
		if (asset == null) {
			return false;
		}
		var lines = Parse(asset.text);
		mLanguages = lines.Count > 0 ? lines[0].GetRange(1, lines[0].Count - 1).ToArray() : new string[0];
		mRows = new Dictionary<string, string[]>();
		for (int i = 1; i < lines.Count; i++) {
			if (lines[i].Count > 0 && lines[i][0].Length > 0) {
				mRows[lines[i][0]] = lines[i].GetRange(1, lines[i].Count - 1).ToArray();
			}
		}
		return true;
	}

	/// <summary>CSV: commas between fields, "quoted" fields may hold commas, newlines and "" for a quote; \n in a value is a newline.</summary>
	static List<List<string>> Parse (string text)
	{
		var lines = new List<List<string>>();
		var fields = new List<string>();
		var field = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < text.Length; i++) {
			char c = text[i];
			if (quoted) {
				if (c != '"') {
					field.Append(c);
				} else if (i + 1 < text.Length && text[i + 1] == '"') {
					field.Append('"');
					i++;
				} else {
					quoted = false;
				}
			} else if (c == '"') {
				quoted = true;
			} else if (c == ',' || c == '\n') {
				fields.Add(field.ToString().Replace("\\n", "\n"));
				field.Length = 0;
				if (c == '\n') {
					lines.Add(fields);
					fields = new List<string>();
				}
			} else if (c != '\r') {
				field.Append(c);
			}
		}
		if (field.Length > 0 || fields.Count > 0) {
			fields.Add(field.ToString().Replace("\\n", "\n"));
			lines.Add(fields);
		}
		return lines;
	}
}

/// <summary>Sets the UILabel on its object to its key's text, now and whenever the key or the language changes.</summary>
public class UILocalize : MonoBehaviour
{
	public static List<UILocalize> list = new List<UILocalize>();

	[SerializeField] string mKey = "";

	public string key {
		get { return mKey; }
		set { mKey = value; Localize(); }
	}

	void OnEnable ()
	{
		list.Add(this);
		Localize();
	}

	void OnDisable ()
	{
		list.Remove(this);
	}

	void Start ()
	{
		Localize();
	}

	public void Localize ()
	{
		var label = GetComponent<UILabel>();
		if (label != null && !string.IsNullOrEmpty(mKey)) {
			label.text = Localization.Get(mKey);
		}
	}
}
