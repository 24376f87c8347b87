/// <summary>
/// Callback signature taking a UiDrawer and an x, y coordinate pair, returning nothing.
/// </summary>
public delegate void CoordinateHandler(UiDrawer drawer, int x, int y);
