/// <summary>
/// Converts design sizes to world sizes.
/// </summary>
public static class ViewHelper
{
	/// <summary>
	/// World units per design pixel: the screen is 2 world units tall over a design height of 960.
	/// Speeds given in design units are multiplied by it.
	/// </summary>
	public static float scaleRate = 2f / 960f;
}
