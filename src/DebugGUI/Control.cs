/*
 * Builds a small IMGUI control tree for debug screens, where each Control draws itself with
 * GUILayout from Draw during OnGUI. Panel draws its children inside a scroll view. LabelField and
 * ListBox take functions that are called on every draw, so the values they show stay current.
 * Button and ListBox run their callbacks when one of their buttons is clicked.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace DebugGUI {
	public class Control {
		public Control() {
		}
		public virtual void Draw() {
		}
	}

	public class Panel : Control {
		public Panel() {
		}
		public Panel(IEnumerable<Control> controls) {
			_controls.AddRange(controls);
		}
		public List<Control> controls {
			get { return _controls; }
		}

		List<Control> _controls = new List<Control>();

		Vector2 _scrollPosition = Vector2.zero;

		public override void Draw() {
			// The position is kept in a field so scrolling persists between frames.
			_scrollPosition = GUILayout.BeginScrollView(_scrollPosition);
			foreach (var cont in _controls) {
				cont.Draw();
			}
			GUILayout.EndScrollView();
		}
	}

	public class Space : Control {
		float _height;

		public Space(float height) {
			_height = height;
		}
		/// <summary>
		/// The default gap is 20 pixels.
		/// </summary>
		public Space() : this(20) { }

		public float height {
			get { return _height; }
			set { _height = value; }
		}

		public override void Draw() {
			GUILayout.Space(_height);

		}
	}

	public class LabelField : Control {
		string _label;
		Func<string> _value;

		/// <summary>
		/// A fixed value is wrapped in a lambda so both constructors share one draw path.
		/// </summary>
		public LabelField(string label, string value) : this(label, () => value) {
		}
		public LabelField(string label, Func<string> value) {
			_label = label;
			_value = value;
		}

		public override void Draw() {
			GUILayout.BeginHorizontal();
			GUILayout.Label(_label);
			// Called on every draw, so the text tracks live state.
			GUILayout.Label(_value());
			GUILayout.EndHorizontal();
		}
	}

	public class Button : Control {
		string _text;
		ButtonCallback _callback;

		public Button(string text, ButtonCallback callback) {
			_text = text;
			_callback = callback;
		}
		public override void Draw() {
			if (GUILayout.Button(_text)) {
				_callback();
			}
		}
	}

	public class ListBox : Control {
		string _label;
		ListBoxCallback _callback;
		Func<ListBoxOption[]> _options;
		GUILayoutOption[] _buttonOptions;

		public ListBox(string label, Func<ListBoxOption[]> options, ListBoxCallback callback) {
			_label = label;
			_callback = callback;
			_options = options;
		}
		/// <summary>
		/// The array is captured, so later changes to its elements still show.
		/// </summary>
		public ListBox(string label, ListBoxOption[] options, ListBoxCallback callback) : this(label, () => options, callback) { }
		public ListBox(Func<ListBoxOption[]> options, ListBoxCallback callback) : this(null, options, callback) { }
		public ListBox(ListBoxOption[] options, ListBoxCallback callback) : this(() => options, callback) { }

		public override void Draw() {
			GUILayout.BeginHorizontal();
			if (!String.IsNullOrEmpty(_label)) {
				GUILayout.Label(_label);
			}
			// The options are fetched again each frame, and each one becomes a button. The
			// callback receives the option that was clicked.
			foreach (ListBoxOption o in _options()) {
				if (GUILayout.Button(o.name)) _callback(o);
			}
			GUILayout.EndHorizontal();
		}
	}

	public class ListBoxOption {
		string _name;
		object _value;

		/// <summary>
		/// value is optional and defaults to null.
		/// </summary>
		public ListBoxOption(string name, object value = null) {
			_name = name;
			_value = value;
		}

		public string name {
			get { return _name; }
		}
		public object value {
			get { return _value; }
		}
	}
}
