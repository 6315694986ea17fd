/*
 * Idle state of a character. It plays the Stand animation and, after a random wait of 0 to 7
 * seconds, sends idle_complete to the Character found among its parents.
 */
using UnityEngine;
using System.Collections;

public class CharacterIdleState : MonoBehaviour, IState {
    Character _character;

    Character character {
        get {
            if(_character == null) {
                _character = transform.GetComponentInParent<Character>();
            }
            return _character;
        }
    }

    public void OnEnter(Hashtable parameter) {
        var animatable = character as IAnimatable;
        if(animatable != null) {
            animatable.PlayAnimation("Stand");
        }

        Invoke("Complete", Random.Range(0f, 7f));
    }

    void Complete() {
        character.CharacterMessage("idle_complete");
    }

    public void OnExit() {
        // Cancels the pending Complete, so leaving the state early sends no message.
        CancelInvoke();
    }

    void OnDisable() {
        // So does being switched off with its screen.
        CancelInvoke();
    }
}
