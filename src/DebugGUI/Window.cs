using UnityEngine;
using System.Collections.Generic;

namespace DebugGUI {
	/// <summary>
	/// Draws its controls while visible. Hidden until shown; its Close button hides it again.
	/// </summary>
	public class Window : MonoBehaviour {
		public bool visible = false;

		List<Control> _controls = new List<Control>();

		public List<Control> controls {
			get { return _controls; }
		}

		void OnGUI() {
			if (!visible) {
				return;
			}
			if (GUILayout.Button("Close")) {
				visible = false;
				return;
			}
			foreach (var cont in _controls) {
				cont.Draw();
			}
		}
	}
}
