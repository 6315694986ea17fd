using UnityEngine;

namespace DebugGUI {
	/// <summary>
	/// A row of page titles; pressing one selects its page, whose content is drawn below.
	/// </summary>
	public class TabControl : Control {
		TabPage[] _pages;
		int _selected = 0;

		public TabControl(params TabPage[] pages) {
			_pages = pages;
		}

		public override void Draw() {
			GUILayout.BeginHorizontal();
			for (int i = 0; i < _pages.Length; i++) {
				if (GUILayout.Button(_pages[i].title)) {
					_selected = i;
				}
			}
			GUILayout.EndHorizontal();
			if (_selected < _pages.Length) {
				_pages[_selected].content.Draw();
			}
		}
	}
}
