using UnityEngine;

/// <summary>
/// Female is 0, so default(GoogleGender) is Female.
/// </summary>
public enum GoogleGender : int {
	Unknown = 0x002,
	Male = 0x001,
	Female = 0x000
}
