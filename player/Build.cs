using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Shorthands for making the scene's objects and the prefabs' trees. Scene roots are made
/// inactive and switched on once whole, as the engine loads a scene before waking it.
/// </summary>
public static class Build
{
	public static GameObject Go (string name, Transform parent = null, params Type[] components)
	{
		var go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent;
		}
		foreach (var type in components) {
			go.AddComponent(type);
		}
		return go;
	}

	/// <summary>
	/// An object made inactive before its components, so that their fields can be set before Awake.
	/// </summary>
	public static GameObject Off (string name, Transform parent = null, params Type[] components)
	{
		var go = Go(name, parent);
		go.SetActive(false);
		foreach (var type in components) {
			go.AddComponent(type);
		}
		return go;
	}

	/// <summary>
	/// Sets a field by name, a private [SerializeField] one too, as the inspector does.
	/// </summary>
	public static void Set (object target, string field, object value)
	{
		for (var type = target.GetType(); type != null; type = type.BaseType) {
			var info = type.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (info != null) {
				info.SetValue(target, value);
				return;
			}
		}
		throw new MissingFieldException(target.GetType().Name, field);
	}

	public static T Add<T> (string name, Transform parent = null) where T : Component
	{
		return Go(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// Adds T with a Linker pointing at it, so Linker.Get finds it.
	/// </summary>
	public static T Linked<T> (GameObject go) where T : MonoBehaviour
	{
		var target = go.GetComponent<T>() ?? go.AddComponent<T>();
		go.AddComponent<Linker>().target = target;
		return target;
	}

	public static T Linked<T> (string name, Transform parent = null) where T : MonoBehaviour
	{
		return Linked<T>(Go(name, parent));
	}

	/// <summary>
	/// A tappable box of the given size.
	/// </summary>
	public static BoxCollider Box (GameObject go, float width, float height)
	{
		var box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(width, height, 0f);
		return box;
	}

	/// <summary>
	/// A tappable button whose click runs target's method, as a UIButton's onClick wired in a prefab.
	/// </summary>
	public static UIButton Button (GameObject go, float width, float height, MonoBehaviour target, string method)
	{
		Box(go, width, height);
		var button = go.AddComponent<UIButton>();
		button.onClick.Add(new EventDelegate(target, method));
		return button;
	}

	public static void Prefab (string path, Func<GameObject> builder)
	{
		Resources.Register(path, builder);
	}
}
