/// <summary>
/// Callback signatures for events with a CEvent payload and with none.
/// </summary>
public delegate void DataEventHandlerFunction(CEvent e);

public delegate void EventHandlerFunction();
