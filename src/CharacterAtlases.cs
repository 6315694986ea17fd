using UnityEngine;

/// <summary>
/// Character atlases live under Resources "Character Atlases/<type>/<name>/", each named as
/// CharacterAnimator expects, so a loaded atlas is not loaded again.
/// </summary>
public static class CharacterAtlases
{
	const string basePath = "Character Atlases/";

	/// <summary>
	/// One atlas for all of an enemy's animations: "<id> Animation Atlas".
	/// </summary>
	public static UIAtlas LoadEnemyAtlas(string type, string name, string id, string animationName)
	{
		return Resources.Load<UIAtlas>(basePath + type + "/" + name + "/" + id + " Animation Atlas");
	}

	/// <summary>
	/// One atlas per animation: "<id> <animationName> Atlas".
	/// </summary>
	public static UIAtlas LoadAtlas(string type, string name, string id, string animationName)
	{
		return Resources.Load<UIAtlas>(basePath + type + "/" + name + "/" + id + " " + animationName + " Atlas");
	}
}
