using UnityEngine;

namespace UnityUtility
{
	public static class TransformExtensions
	{
		/// <summary>
		/// Back to the parent's origin at scale 1, e.g. after reparenting.
		/// </summary>
		public static void Reset(this Transform transform)
		{
			transform.localPosition = Vector3.zero;
			transform.localScale = Vector3.one;
		}
	}
}
