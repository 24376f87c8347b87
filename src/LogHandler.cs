/// <summary>
/// Callback signature receiving one string message and returning nothing.
/// </summary>
public delegate void LogHandler(string message);
