/*
 * Wraps an ArrayList of objects with position-checked read, write and remove methods, plus first,
 * last and insert access that has no range check. Writes and removals at an index do nothing when
 * the index is outside 0..Count-1, and reads return null in that case. Every member works on the
 * single list field, which a constructor either creates or takes from the caller. Lookups and
 * removals by item match elements with Equals.
 */
using System.Collections;

public class ObjectList
{
    /// <summary>
    /// When given to the ArrayList constructor this reference is kept as is, so changes made here
    /// are seen by the caller and the other way round.
    /// </summary>
    private ArrayList items;

    /// <summary>
    /// An out-of-range index is ignored without error: with Count 3, index 3 or -1 leaves the list
    /// unchanged.
    /// </summary>
    public void SetItemAt(int index, object value)
    {
        if (index > -1 && index < items.Count)
        {
            items[index] = value;
        }
    }

    public void AddItem(object item)
    {
        items.Add(item);
    }

    public void ReplaceAt(int index, object value)
    {
        if (index > -1 && index < items.Count)
        {
            items[index] = value;
        }
    }

    /// <summary>
    /// Removes only the first element equal to item; an absent item leaves the list unchanged.
    /// </summary>
    public void RemoveItem(object item)
    {
        items.Remove(item);
    }

    public void OverwriteAt(int index, object value)
    {
        if (index > -1 && index < items.Count)
        {
            items[index] = value;
        }
    }

    /// <summary>
    /// Compares with Equals, so a different but equal object counts as present.
    /// </summary>
    public bool ContainsItem(object item)
    {
        if (items.Contains(item))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Takes value before index, the reverse of SetItemAt; an int passed first is boxed and stored
    /// as the value.
    /// </summary>
    public void AssignAt(object value, int index)
    {
        if (index > -1 && index < items.Count)
        {
            items[index] = value;
        }
    }

    /// <summary>
    /// A null result cannot tell an index outside 0..Count-1 apart from a stored null element.
    /// </summary>
    public object GetItemAt(int index)
    {
        if (index > -1 && index < items.Count)
        {
            return items[index];
        }
        return null;
    }

    public void PutAt(object value, int index)
    {
        if (index > -1 && index < items.Count)
        {
            items[index] = value;
        }
    }

    public void UpdateAt(int index, object value)
    {
        if (index > -1 && index < items.Count)
        {
            items[index] = value;
        }
    }

    public void ChangeAt(int index, object value)
    {
        if (index > -1 && index < items.Count)
        {
            items[index] = value;
        }
    }

    public bool HasItem(object item)
    {
        if (items.Contains(item))
        {
            return true;
        }
        return false;
    }

    public object ReadAt(int index)
    {
        if (index > -1 && index < items.Count)
        {
            return items[index];
        }
        return null;
    }

    public void ClearAll()
    {
        items.Clear();
    }

    public void WriteAt(object value, int index)
    {
        if (index > -1 && index < items.Count)
        {
            items[index] = value;
        }
    }

    public bool IncludesItem(object item)
    {
        if (items.Contains(item))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the negation of ContainsItem: true only when no element equals item.
    /// </summary>
    public bool IsAbsent(object item)
    {
        if (items.Contains(item))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Not range-checked: on an empty list Count - 1 is -1, and the ArrayList indexer throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public object GetLast()
    {
        return items[items.Count - 1];
    }

    /// <summary>
    /// The reference is stored without copying. If it is null, every method other than the four
    /// count methods throws NullReferenceException on first use.
    /// </summary>
    public ObjectList(ArrayList items)
    {
        this.items = items;
    }

    public void SetAtPosition(object value, int index)
    {
        if (index > -1 && index < items.Count)
        {
            items[index] = value;
        }
    }

    public void EmptyList()
    {
        items.Clear();
    }

    /// <summary>
    /// Later elements shift down one place: with Count 3, DeleteAt(0) moves the old index 1 to
    /// index 0 and leaves Count 2.
    /// </summary>
    public void DeleteAt(int index)
    {
        if (index > -1 && index < items.Count)
        {
            items.RemoveAt(index);
        }
    }

    public object FetchAt(int index)
    {
        if (index > -1 && index < items.Count)
        {
            return items[index];
        }
        return null;
    }

    /// <summary>
    /// Returns the index of the first element equal to item, or -1 when there is none.
    /// </summary>
    public int FindPosition(object item)
    {
        return items.IndexOf(item);
    }

    public void ModifyAt(int index, object value)
    {
        if (index > -1 && index < items.Count)
        {
            items[index] = value;
        }
    }

    public void Append(object item)
    {
        items.Add(item);
    }

    /// <summary>
    /// Position may equal Count, which appends. Below 0 or above Count the ArrayList throws
    /// ArgumentOutOfRangeException instead of ignoring the call.
    /// </summary>
    public void InsertAt(object item, int position)
    {
        items.Insert(position, item);
    }

    public int ReportedCount()
    {
        if (items == null)
        {
            return 1;
        }
        return items.Count;
    }

    /// <summary>
    /// A null list counts as empty.
    /// </summary>
    public int LengthOrZero()
    {
        if (items == null)
        {
            return 0;
        }
        return items.Count;
    }

    public void TrimAt(int index)
    {
        if (index > -1 && index < items.Count)
        {
            items.RemoveAt(index);
        }
    }

    public void ResetList()
    {
        items.Clear();
    }

    /// <summary>
    /// The list is new and empty and is not shared with any caller.
    /// </summary>
    public ObjectList()
    {
        items = new ArrayList();
    }

    public void PlaceAt(object item, int position)
    {
        items.Insert(position, item);
    }

    public void EmplaceAt(object item, int position)
    {
        items.Insert(position, item);
    }

    /// <summary>
    /// Not range-checked, unlike GetItemAt: an empty list throws ArgumentOutOfRangeException
    /// instead of returning null.
    /// </summary>
    public object GetFirst()
    {
        return items[0];
    }

    public int LocateItem(object item)
    {
        return items.IndexOf(item);
    }

    /// <summary>
    /// Starts with a new empty list, as the parameterless constructor does.
    /// </summary>
    public ObjectList(string name)
    {
        items = new ArrayList();
    }

    public void DropAt(int index)
    {
        if (index > -1 && index < items.Count)
        {
            items.RemoveAt(index);
        }
    }

    public void CommitAt(int index, object value)
    {
        if (index > -1 && index < items.Count)
        {
            items[index] = value;
        }
    }

    public void ExcludeAt(int index)
    {
        if (index > -1 && index < items.Count)
        {
            items.RemoveAt(index);
        }
    }

    public void DiscardAt(int index)
    {
        if (index > -1 && index < items.Count)
        {
            items.RemoveAt(index);
        }
    }

    public void RetargetAt(object value, int index)
    {
        if (index > -1 && index < items.Count)
        {
            items[index] = value;
        }
    }

    public object PeekAt(int index)
    {
        if (index > -1 && index < items.Count)
        {
            return items[index];
        }
        return null;
    }

    public void DropItem(object item)
    {
        items.Remove(item);
    }

    /// <summary>
    /// Sets Count to 0 but keeps the same list object, so a list shared through the ArrayList
    /// constructor is emptied for its other holders too.
    /// </summary>
    public void PurgeAll()
    {
        items.Clear();
    }

    public void SwapAt(int index, object value)
    {
        if (index > -1 && index < items.Count)
        {
            items[index] = value;
        }
    }

    public object PeekFirst()
    {
        return items[0];
    }

    public void AppendItem(object item)
    {
        items.Add(item);
    }

    public void AssignSlot(object value, int index)
    {
        if (index > -1 && index < items.Count)
        {
            items[index] = value;
        }
    }

    public void EraseAt(int index)
    {
        if (index > -1 && index < items.Count)
        {
            items.RemoveAt(index);
        }
    }

    /// <summary>
    /// Adds at the end; null and duplicate items are accepted.
    /// </summary>
    public void Attach(object item)
    {
        items.Add(item);
    }

    public int ItemTotal()
    {
        if (items == null)
        {
            return 0;
        }
        return items.Count;
    }

    public void Wipe()
    {
        items.Clear();
    }

    public int Quantity()
    {
        if (items == null)
        {
            return 0;
        }
        return items.Count;
    }

    public void Detach(object item)
    {
        items.Remove(item);
    }

    /// <summary>
    /// On an empty list the index is -1, so this throws ArgumentOutOfRangeException.
    /// </summary>
    public object GetTail()
    {
        return items[items.Count - 1];
    }

    public void OverwriteSlot(int index, object value)
    {
        if (index > -1 && index < items.Count)
        {
            items[index] = value;
        }
    }
}
