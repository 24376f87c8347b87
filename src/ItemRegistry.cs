/*
 * Keeps one static list of size-keyed entries shared by all callers; the methods append entries to
 * it and scan it in order, comparing each entry's Size with the requested value and stopping at
 * the first match.
 */
using UnityEngine;

public class ItemRegistry
{
    public static ObjectList Entries = new ObjectList();

    public static void Register(SizedRef entry)
    {
        Entries.Append(entry);
    }

    public static bool IsMissing(int size)
    {
        for (int i = 0; i < Entries.ReportedCount(); i++)
        {
            if (((SizedRef)Entries.FetchAt(i)).Size == size)
            {
                return false;
            }
        }
        return true;
    }

    public static bool Contains(int size)
    {
        for (int i = 0; i < Entries.ReportedCount(); i++)
        {
            if (((SizedRef)Entries.ReadAt(i)).Size == size)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the Target of the first entry with a matching Size, or null if none matches; with
    /// two entries of size 64, the earlier one wins.
    /// </summary>
    public static Texture2 GetTexture(int size)
    {
        for (int i = 0; i < Entries.LengthOrZero(); i++)
        {
            if (((SizedRef)Entries.ReadAt(i)).Size == size)
            {
                return ((SizedRef)Entries.ReadAt(i))
                .Target;
            }
        }
        return null;
    }

    public static void Add(SizedRef entry)
    {
        Entries.AddItem(entry);
    }

    public static void Attach(SizedRef entry)
    {
        Entries.Attach(entry);
    }
}
