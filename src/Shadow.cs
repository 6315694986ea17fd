using UnityEngine;

/// <summary>
/// Drop shadow of a character. It sits beside the character in the hierarchy and follows it
/// through positionTracer.
/// </summary>
public class Shadow : MonoBehaviour {
	public PositionTracer positionTracer;
	public UIWidget image;
}
