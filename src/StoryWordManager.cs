/*
 * Shows text with one pooled UILabel per character, so inline tags can colour or resize single
 * characters and the text can be revealed one character at a time. SetText runs the steps in
 * order. First the pool grows and every label is hidden. Then the tags are parsed while characters
 * are assigned to labels. Then the labels are laid out in lines that wrap at the widget's width.
 * Finally, the reveal coroutine starts if it was asked for.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityUtility;

public class StoryWordManager : MonoBehaviour {
	/// <summary>
	/// One laid-out row. MaxHeight tracks its tallest label.
	/// </summary>
	private class Line {
		List<UILabel> list = new List<UILabel>();
		public Line() {
			MaxHeight = 0;
		}

		public int MaxHeight {
			get;
			private set;
		}

		public int Count {
			get { return list.Count; }
		}

		public void Add(UILabel label) {
			MaxHeight = Mathf.Max(label.height, MaxHeight);
			list.Add(label);
		}

		public void Reposition(float y) {
			foreach (UILabel label in list) {
				Vector3 localPosition = label.transform.localPosition;
				// Shorter labels move down by their gap from the tallest. With heights 40 and 32
				// at y=0, the 32-high label sits at -8.
				label.transform.localPosition = new Vector3(localPosition.x, y - (MaxHeight - label.height), localPosition.z);
			}
		}
	}

	[SerializeField] UIWidget widget;
	[SerializeField] UILabel labelPrefab;

	int usedLabelCount;
	bool showWordUnits;

	List<UILabel> labels = new List<UILabel>();
	float showWordWaitTime = 0.1f;

	public bool IsAllVisible {
		get {
			// Reveal runs in order, so once the last used label is active the whole text is shown.
			return usedLabelCount == 0 || labels[usedLabelCount - 1].gameObject.activeSelf;
		}
	}

	Color GetColor(string text) {
		// Takes the first three two-digit hex pairs as R, G and B, so "[C=FF8000]" gives 1, about
		// 0.502 and 0. Fewer than three pairs gives white.
		MatchCollection matches = Regex.Matches(text, "[0-9a-fA-F]{2,2}");
		if (matches.Count < 3) {
			return Color.white;
		}

		float[] colors = new float[3];
		for (int i = 0; i < 3; i++) {
			colors[i] = (Convert.ToInt32(matches[i].Value, 16) / 255.0f);
		}
		return new Color(colors[0], colors[1], colors[2]);
	}

	int GetSize(string text) {
		// The first run of hex-class characters is read as a decimal number, so "[S=24]" gives 24.
		// With no digits the size falls back to 32.
		Match match = Regex.Match(text, "[0-9a-fA-F]+");
		if (match.Success) {
			return Convert.ToInt32(match.Value);
		}
		return 32;
	}

	void SetWord(int index, string text, Color color, int size) {
		UILabel label = labels[index];
		label.text = text;
		label.color = color;
		label.fontSize = size;
		// Each character gets a square cell the size of its font, and Reposition lays these cells
		// out.
		label.width = size;
		label.height = size;

		// When revealing character by character, the label stays hidden, as CreateLabels left it,
		// until the coroutine activates it.
		if (!showWordUnits) {
			label.gameObject.SetActive(true);
		}
	}


	private void CreateLabels(string text) {
		// The pool grows to the full text length, tags included, which is at least the number of
		// shown characters. It never shrinks. Each name is its index padded to two digits.
		while (labels.Count < text.Length) {
			UILabel l = InstantiateUtilities.Instantiate<UILabel>(labelPrefab);
			l.transform.parent = transform;
			l.transform.Reset();
			l.name = string.Format("{0:D2}", labels.Count);
			labels.Add(l);
		}
		// Every label is hidden, so leftovers from a longer earlier text stay invisible.
		foreach (UILabel l in labels) {
			l.gameObject.SetActive(false);
		}
	}

	Queue<Match> GetMatchQueue(string text) {
		// A tag is '[' followed by C, c, S, s, ¥ or '-', then an optional '=', then hex digits and
		// ']', as in "[C=FF0000]", "[S=40]" or "[-]". A '¥' tag is consumed without effect.
		Regex reg = new Regex("[[][CcSs¥-]=?[0-9a-fA-F]*[]]");
		Queue<Match> queue = new Queue<Match>();
		foreach (Match match in reg.Matches(text)) {
			queue.Enqueue(match);
		}
		return queue;

	}

	private void RegistToLabels(string text) {
		Queue<Match> matches = GetMatchQueue(text);
		Color color = Color.white;
		int size = 32;
		// Earlier values are pushed along with their type, so "[-]" restores whichever of colour
		// or size changed most recently.
		Stack<KeyValuePair<System.Type, object>> stack = new Stack<KeyValuePair<System.Type, object>>();
		int index = 0;
		Match match = matches.Count == 0 ? null : matches.Dequeue();
		usedLabelCount = 0;
		for (int i = 0; i < text.Length;) {
			if (match != null && i == match.Index) {
				// The letter right after '[' selects the tag kind.
				char first = text[i + 1];
				switch (first) {
				case 'C':
				case 'c':
					stack.Push(new KeyValuePair<System.Type, object>(typeof(Color), color));
					color = GetColor(match.Value);
					break;
				case 'S':
				case 's':
					stack.Push(new KeyValuePair<System.Type, object>(typeof(int), size));
					size = GetSize(match.Value);
					break;
				case '-':
					KeyValuePair<System.Type, object> a = stack.Pop();
					if (a.Key == typeof(Color)) {
						color = (Color)a.Value;
					} else if (a.Key == typeof(int)) {
						size = (int)a.Value;
					}
					break;
				}
				// The whole tag is skipped, so its characters get no labels.
				i += match.Length;
				match = matches.Count == 0 ? null : matches.Dequeue();
			} else {
				// Every character outside a tag, spaces included, takes the next label in order,
				// and usedLabelCount counts them.
				SetWord(index++, text[i].ToString(), color, size);
				i++;
				usedLabelCount++;
			}
		}
	}

	void Reposition() {
		List<Line> lines = new List<Line>();
		Vector3 bottomLeft = widget.localCorners[0];
		Vector3 topRight = widget.localCorners[2];
		float pos = bottomLeft.x;
		Line line = new Line();
		// Inactive labels are included, so hidden characters still take up their place in the
		// layout.
		foreach (UILabel label in GetComponentsInChildren<UILabel>(true)) {
			// Wraps when the next cell would pass the right edge. From -50 to 50 with 32-wide
			// cells, labels go at -50, -18 and 14, and the fourth starts a new line.
			if (pos + label.width > topRight.x) {
				lines.Add(line);
				line = new Line();
				pos = bottomLeft.x;
			}
			// y is temporary; Line.Reposition sets the final height for each row.
			label.transform.localPosition = new Vector3(pos, 0.0f, 0.0f);
			line.Add(label);

			pos += label.width;
		}
		if (line.Count != 0) {
			lines.Add(line);
		}

		int linePos = 0;
		foreach (Line l in lines) {
			l.Reposition(linePos);
			// Lines stack downward from y=0, each one lower by the height of the line above it.
			linePos -= l.MaxHeight;
		}
	}

	public void SetText(string text, bool showWordUnits = false, float showWordWaitTime = 0.1f) {
		this.showWordUnits = showWordUnits;
		this.showWordWaitTime = showWordWaitTime;
		CreateLabels(text);
		RegistToLabels(text);
		Reposition();
		if (showWordUnits) {
			// Stopping first restarts the reveal for the new text rather than running two reveals
			// at once.
			StopCoroutine("ShowWordUnits");
			StartCoroutine("ShowWordUnits");
		}
	}

	public void ShowAll() {
		// Ends any reveal in progress and shows every used label at once.
		StopCoroutine("ShowWordUnits");
		for (int i = 0; i < usedLabelCount; i++) {
			labels[i].gameObject.SetActive(true);
		}
	}

	IEnumerator ShowWordUnits() {
		for (int i = 0; i < usedLabelCount; i++) {
			labels[i].gameObject.SetActive(true);
			// Waits after each character, so the reveal takes about usedLabelCount ×
			// showWordWaitTime seconds.
			yield return new WaitForSeconds(showWordWaitTime);
		}
	}
}
