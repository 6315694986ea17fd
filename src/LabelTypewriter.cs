/*
 * Types out a label's text one character at a time. Start takes the text written in the label,
 * clears it and runs a coroutine that adds one character per interval. Each new character plays a
 * sound, with a separate sound for line breaks. When the text is complete it either raises
 * onFinish once or waits, clears the label and starts again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LabelTypewriter : MonoBehaviour
{
	public UILabel label;
	string fullText;
	
	public event EventHandler<EventArgs> onFinish = (a, b) => {};
	
	public bool loop;
	
	public float intervalPerChar = 0.2f;
	
	public float intervalLoop = 1.0f;
	
	public GameObject typeSoundPrefab;
	public GameObject returnSoundPrefab;
	
	void Start()
	{
		fullText = label.text;
		label.text = string.Empty;
		
		StartCoroutine("TypewriterEffect");
	}
	
	IEnumerator TypewriterEffect()
	{
		while(true) {
			// A full label either ends the effect with onFinish when not looping, or waits
			// intervalLoop and starts over from empty.
			if (label.text == fullText) {
				if (!loop) {
					onFinish(this, EventArgs.Empty);
					break;
				}
				
				yield return new WaitForSeconds(intervalLoop);
				label.text = string.Empty;
			}
			else {
				yield return new WaitForSeconds(intervalPerChar);
			}
			
			// The shown text grows by one character each pass. For "Hi" it goes "", "H", "Hi".
			// After a loop restart the first character appears with no per-character wait.
			label.text = fullText.Substring(0, label.text.Length+1);
			
			// A newline just typed plays the return sound, and any other character plays the type
			// sound.
			if (label.text.Length > 0 && label.text[label.text.Length-1] == '\n') {
				if (returnSoundPrefab) // Use as Enter sound
					GameObject.Instantiate(returnSoundPrefab);
			} else {
				if (typeSoundPrefab) // Use as Typewriter sound
					GameObject.Instantiate(typeSoundPrefab);
			}
		}
	}
}
