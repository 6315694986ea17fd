using UnityEngine;

namespace UnityUtility
{
	/// <summary>
	/// A settings asset with one instance, loaded from Resources by the type's name.
	/// </summary>
	public class SingletonScriptableObject<T> : ScriptableObject where T : ScriptableObject
	{
		static T _instance;

		public static T Instance
		{
			get {
				if (_instance == null) {
					_instance = Resources.Load(typeof(T).Name) as T;
				}
				return _instance;
			}
		}
	}
}
