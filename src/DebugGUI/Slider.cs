using UnityEngine;
using System;

namespace DebugGUI {
	/// <summary>
	/// A labelled slider between min and max; set is called when the slider moves.
	/// </summary>
	public class Slider : Control {
		string _label;
		float _min;
		float _max;
		Func<float> _get;
		Action<float> _set;

		public Slider(string label, float min, float max, Func<float> get, Action<float> set) {
			_label = label;
			_min = min;
			_max = max;
			_get = get;
			_set = set;
		}

		public override void Draw() {
			var value = _get();
			GUILayout.BeginHorizontal();
			GUILayout.Label(_label);
			var moved = GUILayout.HorizontalSlider(value, _min, _max);
			GUILayout.EndHorizontal();
			if (moved != value) {
				_set(moved);
			}
		}
	}
}
