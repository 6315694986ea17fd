/*
 * Epilogue screen that raises onFinish on Close only after its typewriter label has finished. The
 * finished flag resets each time the screen is enabled.
 */
using UnityEngine;
using System;

public class EpilogueScreen : MonoBehaviour {
    public event Action onFinish = delegate{};

    public LabelTypewriter labelTypewriter;

    bool _typewriterFinish;

    void OnEnable() {
        labelTypewriter.onFinish += OnFinish;
        _typewriterFinish = false;
    }


    void OnDisable() {
        labelTypewriter.onFinish -= OnFinish;
    }

    void OnFinish(object sender, EventArgs args) {
        _typewriterFinish = true;
    }

    public void Close() {
        if(!_typewriterFinish) {
            return;
        }

        onFinish();
    }
}
