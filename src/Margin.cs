/*
 * Serializable set of four edge offsets, so Unity can store them together as one field of a
 * component.
 */
using UnityEngine;

[System.Serializable]
public class Margin
{
	public float left;
	public float top;
	public float right;
	public float bottom;
}
