using UnityEngine;
using System;
using System.Linq;


public class CockyOpinions {

    string[] texts;

    public CockyOpinions(string path) {
        var textAsset = Resources.Load<TextAsset>(path);
        if(textAsset == null) {
            // A missing resource fails at construction rather than when a text is picked.
            throw new Exception("Text Not Found.: " + path);
        }

        // Each line, ended by LF or CRLF, is one entry and blank lines are dropped. "@" inside a
        // line becomes a line break.
        texts = textAsset.text.Split(new string[]{"\r\n", "\n"}, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Replace("@", "\n")).ToArray();
    }

    public string SelectRandom() {
        // The upper bound of Range is exclusive. The text needs at least one line, or indexing
        // throws.
        return texts[UnityEngine.Random.Range(0, texts.Length)];
    }
}
