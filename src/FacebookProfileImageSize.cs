/// <summary>
/// Profile image size choices with lowercase names, numbered zero to three in declaration order.
/// </summary>
public enum FacebookProfileImageSize : int {
	large = 0,
	normal = 1,
	small = 2,
	square = 3
}
