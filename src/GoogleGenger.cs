using UnityEngine;

/// <summary>
/// Female is 0, so default(GoogleGenger) is Female.
/// </summary>
public enum GoogleGenger : int {
	Unknown = 0x002,
	Male = 0x001,
	Female = 0x000
}
