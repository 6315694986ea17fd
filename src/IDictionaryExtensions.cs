using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Typed reads from saved data, where MiniJSON gives integers as long. A missing key gives the
/// default.
/// </summary>
public static class IDictionaryExtensions
{
	public static int GetInt(this IDictionary dict, string key, int defaultValue)
	{
		return dict.Contains(key) && dict[key] != null ? Convert.ToInt32(dict[key]) : defaultValue;
	}

	public static long GetLong(this IDictionary dict, string key, long defaultValue)
	{
		return dict.Contains(key) && dict[key] != null ? Convert.ToInt64(dict[key]) : defaultValue;
	}

	public static string GetString(this IDictionary dict, string key, string defaultValue)
	{
		return dict.Contains(key) && dict[key] != null ? dict[key].ToString() : defaultValue;
	}

	/// <summary>
	/// Each element of the list under key as a string; nothing when the key is missing.
	/// </summary>
	public static IEnumerable<string> GetStringStream(this IDictionary dict, string key)
	{
		var list = dict.Contains(key) ? dict[key] as IEnumerable : null;
		if (list == null) {
			yield break;
		}
		foreach (var item in list) {
			yield return item.ToString();
		}
	}
}
