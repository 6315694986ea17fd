/*
 * Pairs a button title with the Control that TabControl draws while this page is selected.
 */
namespace DebugGUI {
	public class TabPage {
		string _title;
		Control _content;

		public TabPage(string title, Control content) {
			_title = title;
			_content = content;
		}

		public string title {
			get { return _title; }
		}
		public Control content {
			get { return _content; }
		}
	}
}
