/// <summary>
/// Listener delegates of the Messenger events, without and with one argument.
/// </summary>
public delegate void Callback();
public delegate void Callback<T>(T arg);
