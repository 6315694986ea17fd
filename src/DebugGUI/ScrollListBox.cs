using UnityEngine;

namespace DebugGUI {
	/// <summary>
	/// A ListBox inside a scroll view, for option rows wider than the window.
	/// </summary>
	public class ScrollListBox : ListBox {
		Vector2 _scrollPosition = Vector2.zero;

		public ScrollListBox(string label, ListBoxOption[] options, ListBoxCallback callback) : base(label, options, callback) {
		}

		public override void Draw() {
			_scrollPosition = GUILayout.BeginScrollView(_scrollPosition);
			base.Draw();
			GUILayout.EndScrollView();
		}
	}
}
