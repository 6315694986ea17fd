/*
 * Shows text in a speech balloon built from a prefab under this object. It plays voice clips
 * through new instances of a voice prefab loaded in Awake. isPlaying stays true for the length of
 * the last clip started.
 */
using UnityEngine;

public class CharacterSpeaker : MonoBehaviour {
    [SerializeField] TextBalloon textBalloonPrefab;

    [HideInInspector] public TextBalloon textBalloon;

    GameObject _voicePrefab;
    CountDownTimer _playingTimer = new CountDownTimer(()=>Time.time);

    public bool isPlaying {
        get { return !_playingTimer.isZero; }
    }

    void Awake() {
        if(textBalloonPrefab) {
            GameObject balloon = Instantiate(textBalloonPrefab.gameObject) as GameObject;
            var t = balloon.transform;
            t.parent = transform;
            t.localScale = Vector3.one;
            t.position = Vector3.zero;
            textBalloon = balloon.GetComponent<TextBalloon>();
            textBalloon.Close();
        }

        _voicePrefab = Resources.Load<GameObject>("Home/Voice Object");
    }

    public void Speak(VoiceMetadata voiceMetadata) {
        Speak(voiceMetadata.text);
        if(voiceMetadata.hasAudio) {
            CreateVoiceAudio(voiceMetadata.LoadAudio());
        }
    }

    public void SpeakSoundOnly(VoiceMetadata voiceMetadata) {
        if(voiceMetadata.hasAudio) {
            CreateVoiceAudio(voiceMetadata.LoadAudio());
        }
    }

    void CreateVoiceAudio(AudioClip clip) {
        var go = Instantiate(_voicePrefab) as GameObject;
        var source = go.GetComponent<AudioSource>();
        source.clip = clip;
        source.Play();
        // Each new clip restarts the timer, so isPlaying follows only the most recent clip.
        _playingTimer = CountDownTimer.StartNew(clip.length, ()=>Time.time);
    }

    public virtual void Speak(string text) {
        // Cancelling the pending Close before scheduling a new one keeps the balloon up for 1.5
        // seconds after the latest Speak, not the first.
        CancelInvoke("Close");
        if(textBalloon) {
            textBalloon.SetText(text);
        }

        Invoke("Close", 1.5f);
    }

    public virtual void Close() {
        if(textBalloon) {
            textBalloon.Close();
        }
    }
}
