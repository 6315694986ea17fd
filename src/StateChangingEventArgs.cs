using System;

/// <summary>
/// Raised before a state change; setting cancel keeps the current state.
/// </summary>
public class StateChangingEventArgs : EventArgs
{
	public string from;
	public string to;
	public bool cancel;

	public StateChangingEventArgs (string from, string to)
	{
		this.from = from;
		this.to = to;
	}
}
