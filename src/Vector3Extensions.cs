/*
 * Returns a copy of the vector with one component replaced; the caller's vector is untouched
 * because Vector3 is a struct passed by value.
 */
using UnityEngine;

public static class Vector3Extensions
{
	public static Vector3 SetY(this Vector3 v, float y)
	{
		v.y = y;
		return v;
	}

	public static Vector3 SetZ(this Vector3 v, float z)
	{
		v.z = z;
		return v;
	}
}
