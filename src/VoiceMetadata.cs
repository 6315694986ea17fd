/*
 * Voice line data. Its text comes from the key "VOICE_" plus the upper-cased type and asset name,
 * and its clip loads from Resources at audioFilePath, throwing FileNotFoundException when the clip
 * is absent.
 */
using UnityEngine;
using System.IO;

public class VoiceMetadata : Metadata
{
    public string type;
    public string audioFilePath;

    string textKey { get { return "VOICE_" + type.ToUpper() + "_" + name.ToUpper(); } }
    public string text { get { return Localization.Get(textKey); } }

    public bool hasAudio { get { return !string.IsNullOrEmpty(audioFilePath); } }

    public AudioClip LoadAudio()
    {
        var audioClip = Resources.Load<AudioClip>(audioFilePath);
        if (audioClip == null)
            throw new FileNotFoundException("Not Found: " + audioFilePath);
        return audioClip;
    }
}
