/*
 * Sends a chosen message to the character once a countdown ends. StartCount replaces any pending
 * countdown and message, and the component disables itself once no countdown remains.
 */
using UnityEngine;

/// <summary>
/// Character message timer.
/// 任意のキャラメッセージを送るタイマー.
/// </summary>
public class CharacterMessageTimer : MonoBehaviour {

    public Character character;

    CountDownTimer timer;
    string _message;

    public void StartCount(string message, float seconds) {
        if(timer != null) {
            timer.Stop();
        }

        _message = message;
        timer = CountDownTimer.StartNew(seconds, time);
        enabled = true;
    }

    public void Stop() {
        timer = null;
    }

    float time() {
        return Time.time;
    }

    void Update() {
        if(timer == null) {
            enabled = false;
            return;
        }

        // Clearing the timer makes the message fire once, and the next Update then disables the
        // component.
        if(timer.current == 0) {
            character.CharacterMessage(_message);
            timer = null;
        }
    }
}
