/// <summary>
/// Banner placement sides, each a separate power of two, so values combine with bitwise OR.
/// </summary>
public enum BannerPosition : int {
	LEFT = 1,
	TOP = 2,
	RIGHT = 4,
	BOTTOM = 8,
	CENTER_VERTICAL = 16,
	CENTER_HORIZONTAL = 32
}
