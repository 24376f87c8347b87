/*
 * Holds one entry's slot index, title, description and visible and enabled flags, with no
 * behavior.
 */
using UnityEngine;

public class MenuEntry
{
    public int SlotIndex;

    public string Title;

    public string Description;

    public bool IsVisible;

    public bool IsEnabled;
}
