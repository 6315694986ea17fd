/*
 * Button that asks ScreenRoot to change to the screen named in to, unless its locker is locked.
 * Every enabled instance is kept in the static list.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScreenChangeButton : MonoBehaviour
{
	private ScreenRoot _root;
	public string to = string.Empty;

	public Locker locker = new Locker();

	private void Start()
	{
		_root = Linker.Get<ScreenRoot>();
		// An empty or null target falls back to the Home screen.
		if (string.IsNullOrEmpty(to)) { to = "Home"; }
	}

	private void OnClick()
	{
		if (locker.isLocked) {
			if (Debug.isDebugBuild) { Debug.Log("locked: " + name); }
			return;
		}
		_root.ChangeScreen(to);
	}

	private void OnEnable()
	{
		Add(this);
	}

	private void OnDisable()
	{
		Remove(this);
	}

	/// <summary>
	/// Holds each enabled button once, because OnEnable adds it and OnDisable removes it.
	/// </summary>
	public static List<ScreenChangeButton> list = new List<ScreenChangeButton>();
	private static void Add(ScreenChangeButton screenChangeButton)
	{
		if (list.Contains(screenChangeButton)) { return; }
		list.Add(screenChangeButton);
	}

	private static void Remove(ScreenChangeButton screenChangeButton)
	{
		if (!list.Contains(screenChangeButton)) { return; }
		list.Remove(screenChangeButton);
	}

}
