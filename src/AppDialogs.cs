using UnityEngine;

/// <summary>
/// Registered with Linker. Every dialog of the game is shown through root.
/// </summary>
public class AppDialogs : MonoBehaviour {
	public AppDialogsRoot root;
}
