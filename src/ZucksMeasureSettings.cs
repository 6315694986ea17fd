using System;
using UnityEngine;

/**
 * \brief Internal use class
 */
[Serializable]
public class ZucksMeasureIdAndKey 
{
	public string 		code;
	public string 		secretKey;
}

public class ZucksMeasureSettings : ScriptableObject
{
	
	
	
	#region SINGLETON
	private static ZucksMeasureSettings _instance = null;
	public static ZucksMeasureSettings Instance
	{
		get
		{
			if(_instance == null)
			{
				// Loaded from a Resources asset named ZucksMeasureSettings. It stays null if that
				// asset is absent and is retried on the next access.
				_instance = Resources.Load("ZucksMeasureSettings") as ZucksMeasureSettings;
			}			
			return _instance;
		}
	}
	#endregion SINGLETON
	

	public ZucksMeasureIdAndKey iOS;	/**< internal use */
	public ZucksMeasureIdAndKey Android;	/**< internal use */

	/// <summary>
	/// Code and SecretKey always come from the Android entry.
	/// </summary>
	public string Code { get { return Android.code; } }
	public string SecretKey { get { return Android.secretKey; } }

	/**
	  * \brief Returns true if all required fields are properly set.
	  */
	public bool IsValid
	{
		get 
		{
			return !string.IsNullOrEmpty(this.Code) && !string.IsNullOrEmpty(this.SecretKey);
		}
	}
}
