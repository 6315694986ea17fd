using UnityEngine;

/// <summary>
/// The debug panels' objects: the sprites the performance test spawns, and the scene's develop
/// object with the tester (HomeDebug sits on the Home screen).
/// </summary>
public static partial class Prefabs
{
	static partial void RegisterDebug ()
	{
		// DevelopDebug loads "Develop/<kit> <kind>"; the tester only places copies, so each is a sprite.
		foreach (var kit in new[] {"NGUI", "Uni2D"}) {
			foreach (var kind in new[] {"Simple", "Swap"}) {
				var name = kit + " " + kind;
				Build.Prefab("Develop/" + name, () => Build.Add<UISprite>(name).gameObject);
			}
		}
	}

	/// <summary>
	/// The scene's develop object: DevelopDebug's window, the tester and the area it spawns in,
	/// beside the screen so that the area catches no taps. Made inactive, for the scene to switch on.
	/// </summary>
	public static GameObject DevelopDebugRoot ()
	{
		var root = Build.Off("Develop Debug", null, typeof(DevelopDebug));
		var area = Build.Add<Area>("Area", root.transform);
		area.GetComponent<BoxCollider>().size = new Vector3(4f / 3f, 2f, 0f);
		Build.Add<SpritePerformanceTester>("Sprite Performance Tester", root.transform)._area = area;
		root.transform.position = new Vector3(3f, 0f, 0f);
		return root;
	}
}
