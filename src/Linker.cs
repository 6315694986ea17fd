/*
 * Keeps a static registry of components, one list per concrete type. A Linker adds its target when
 * it wakes enabled and removes it when destroyed, and Get<T> returns the first registered T.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class Linker : MonoBehaviour
{
	public MonoBehaviour target;
	static Dictionary<System.Type, List<MonoBehaviour>> dictionary = new Dictionary<System.Type, List<MonoBehaviour>>();
	
	void Awake ()
	{
		if (enabled) {
			Add(target);
		}
	}
	
	void OnDestroy ()
	{
		Remove(target);
	}
	
	static void Add (MonoBehaviour mono)
	{
		// Keyed by the runtime type, so Get<Base> does not find a registered subclass instance.
		var type = mono.GetType();
		if (!dictionary.ContainsKey(type)) {
			dictionary.Add(type, new List<MonoBehaviour>());
		}
		dictionary[type].Add(mono);
	}
	
	static void Remove (MonoBehaviour mono)
	{
		var type = mono.GetType();
		if (!dictionary.ContainsKey(type)) {
			return;
		}
		if (!dictionary[type].Contains(mono)) {
			return;
		}
		dictionary[type].Remove(mono);
	}
	
	/// <summary>
	/// Returns null when no T was ever registered or all have been removed; with several, the
	/// earliest still present wins.
	/// </summary>
	public static T Get<T> () where T : MonoBehaviour
	{
		var type = typeof(T);
		if (!dictionary.ContainsKey(type)) {
			return null;
		}
		if (dictionary[type].Count == 0) {
			return null;
		}
		return dictionary[type][0] as T;
	}
	
	public static IEnumerable<T> Reads<T> () where T : MonoBehaviour
	{
		foreach (var monoBehaviour in dictionary[typeof(T)]) {
			yield return monoBehaviour as T;
		}
	}
	
	public static void Print ()
	{
		var builder = new StringBuilder();
		builder.Append("Linked List\n");
		foreach (var key in dictionary.Keys) {
			builder.Append("  -  ");
			builder.Append(key);
			builder.Append(": ");
			foreach (var item in dictionary[key]) {
				builder.Append(item.name);
				builder.Append(",");
			}
			builder.Append("\n");
		}
		Debug.Log(builder.ToString());
	}
}
