using UnityEngine;

public static class Effects
{
	/// <summary>
	/// Instantiates the effect prefab at Resources "Effects/<name>".
	/// </summary>
	public static GameObject Create(string name)
	{
		return Object.Instantiate(Resources.Load("Effects/" + name)) as GameObject;
	}
}
