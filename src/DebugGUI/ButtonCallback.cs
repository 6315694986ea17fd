/*
 * A delegate that takes no arguments and returns nothing.
 */
namespace DebugGUI {
	public delegate void ButtonCallback();
}
