/*
 * Names of the left and entered states, passed to stateChanged listeners; from is null when no
 * state was current before.
 */
using System;

public class StateChangedEventArgs : EventArgs
{
	public string from;
	public string to;

	public StateChangedEventArgs (string from, string to)
	{
		this.from = from;
		this.to = to;
	}
}
