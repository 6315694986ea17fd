/*
 * Handler type that ListBox constructors take; it receives one ListBoxOption.
 */
namespace DebugGUI {
	public delegate void ListBoxCallback(ListBoxOption option);
}
