/*
 * Base for scene characters: CharacterMessage passes a message to the overridable
 * OnCharacterMessage, which by default only logs it in debug builds.
 */
using UnityEngine;

public class Character : MonoBehaviour {

    public Area movableArea;

    public void CharacterMessage(string message) {
        OnCharacterMessage(message);
    }

    protected virtual void OnCharacterMessage(string message) {
        if(Debug.isDebugBuild) {
            Debug.Log("OnCharacterMessage: " + message, gameObject);
        }
    }
}
