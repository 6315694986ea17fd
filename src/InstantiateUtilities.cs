using UnityEngine;

namespace UnityUtility
{
	public static class InstantiateUtilities
	{
		/// <summary>
		/// A copy of the original, typed as the original.
		/// </summary>
		public static T Instantiate<T>(this T original) where T : Object
		{
			return (T)Object.Instantiate(original);
		}
	}
}
