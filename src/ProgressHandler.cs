/// <summary>
/// Callback signature carrying one integer progress value; no range is fixed here.
/// </summary>
public delegate void ProgressHandler(int progress);
