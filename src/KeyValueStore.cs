/*
 * Wraps one non-generic Hashtable, held in the public Entries field, behind many alias methods
 * that each pass straight to a single Hashtable operation: upsert by remove-then-add, remove by
 * key or by string name, key test, value read, count, clear and enumeration. That table is the
 * only state, and every method reads it at call time. Callers can also change it directly through
 * Entries. No call order is required because the table exists from construction, and methods with
 * the same body are interchangeable.
 */
using System.Collections;
using System.Collections.Generic;

public class KeyValueStore {

    /// <summary>
    /// Each returned enumerator yields DictionaryEntry pairs in the Hashtable's bucket order, not
    /// insertion order. If the table changes through any upsert, remove or clear method while the
    /// enumerator is in use, its next MoveNext throws InvalidOperationException.
    /// </summary>
    public IDictionaryEnumerator EnumerateEntries()
    {
    return Entries.GetEnumerator();
    }
    /// <summary>
    /// Matching uses the key's GetHashCode and Equals, so two distinct objects that compare equal
    /// count as one key. A null key makes ContainsKey throw ArgumentNullException.
    /// </summary>
    public bool HasKey(object key)
    {
    return Entries.ContainsKey(key);
    }
    /// <summary>
    /// Clear sets Count to 0 and does nothing harmful on an already empty table.
    /// </summary>
    public void ClearAll()
    {
    Entries.Clear();
    }
    public bool KeyExists(object key)
    {
    return Entries.ContainsKey(key);
    }
    /// <summary>
    /// Removing a key that is not stored is a no-op and throws nothing, but a null key throws
    /// ArgumentNullException.
    /// </summary>
    public void DeleteEntry(object key)
    {
    Entries.Remove(key);
    }
    /// <summary>
    /// Hashtable.Add throws ArgumentException when the key already exists, so removing the old pair
    /// first turns Add into an upsert. For example, with "a"→1 stored, AssignEntry("a", 2) finds
    /// the key, removes it and adds "a"→2, so Count stays 1.
    /// </summary>
    public void AssignEntry(object key, object value)
    {
    if (Entries.ContainsKey(key))
    {
    Entries.Remove(key);
    }
    Entries.Add(key, value);
    }
    public void StoreEntry(object key, object value)
    {
    if (Entries.ContainsKey(key))
    {
    Entries.Remove(key);
    }
    Entries.Add(key, value);
    }
    public IDictionaryEnumerator OpenEntryCursor()
    {
    return Entries.GetEnumerator();
    }
    public void PutEntry(object key, object value)
    {
    if (Entries.ContainsKey(key))
    {
    Entries.Remove(key);
    }
    Entries.Add(key, value);
    }
    public void EmptyStore()
    {
    Entries.Clear();
    }
    public void ResetEntries()
    {
    Entries.Clear();
    }
    public void EraseEntry(object key)
    {
    Entries.Remove(key);
    }
    public void PlaceEntry(object key, object value)
    {
    if (Entries.ContainsKey(key))
    {
    Entries.Remove(key);
    }
    Entries.Add(key, value);
    }
    public bool IsKeyPresent(object key)
    {
    return Entries.ContainsKey(key);
    }
    public bool ContainsKeyEntry(object key)
    {
    return Entries.ContainsKey(key);
    }
    /// <summary>
    /// The string is passed to the same Remove(object), so it only matches keys whose Equals agrees
    /// with it. A key stored as the integer 5 is not removed by the name "5".
    /// </summary>
    public void RemoveByName(string name)
    {
    Entries.Remove(name);
    }
    public IDictionaryEnumerator BeginEntryScan()
    {
    return Entries.GetEnumerator();
    }
    public IDictionaryEnumerator GetEntryIterator()
    {
    return Entries.GetEnumerator();
    }
    public void DropEntry(object key)
    {
    Entries.Remove(key);
    }
    public void RemoveNamed(string name)
    {
    Entries.Remove(name);
    }
    public IDictionaryEnumerator CreateEntryReader()
    {
    return Entries.GetEnumerator();
    }
    public void UnlinkEntry(object key)
    {
    Entries.Remove(key);
    }
    public void SetPair(object key, object value)
    {
    if (Entries.ContainsKey(key))
    {
    Entries.Remove(key);
    }
    Entries.Add(key, value);
    }
    /// <summary>
    /// The indexer returns null for an absent key instead of throwing. Because null values can be
    /// stored, a null result does not show whether the key exists; check with HasKey when that
    /// matters.
    /// </summary>
    public object LookupEntry(object key)
    {
    return Entries[key];
    }
    public void ClearEntryByKey(object key)
    {
    Entries.Remove(key);
    }
    public bool HoldsKey(object key)
    {
    return Entries.ContainsKey(key);
    }
    public void ClearContents()
    {
    Entries.Clear();
    }
    public void WipeAll()
    {
    Entries.Clear();
    }
    public void TakeOutEntry(object key)
    {
    Entries.Remove(key);
    }
    public void RemoveEverything()
    {
    Entries.Clear();
    }
    public void DeleteByName(string name)
    {
    Entries.Remove(name);
    }
    public bool TestKey(object key)
    {
    return Entries.ContainsKey(key);
    }
    public void EraseByName(string name)
    {
    Entries.Remove(name);
    }
    public void EmptyAllEntries()
    {
    Entries.Clear();
    }
    public object FetchEntry(object key)
    {
    return Entries[key];
    }
    public bool KeyIsStored(object key)
    {
    return Entries.ContainsKey(key);
    }
    public void DropByName(string name)
    {
    Entries.Remove(name);
    }
    /// <summary>
    /// Count is the number of stored pairs. An upsert of an existing key leaves it unchanged, while
    /// an upsert of a new key adds 1.
    /// </summary>
    public int EntryCount()
    {
    return Entries.Count;
    }
    public void InsertEntry(object key, object value)
    {
    if (Entries.ContainsKey(key))
    {
    Entries.Remove(key);
    }
    Entries.Add(key, value);
    }
    public IDictionaryEnumerator WalkEntries()
    {
    return Entries.GetEnumerator();
    }
    public bool ContainsKeyValue(object key)
    {
    return Entries.ContainsKey(key);
    }
    public void ReplaceEntry(object key, object value)
    {
    if (Entries.ContainsKey(key))
    {
    Entries.Remove(key);
    }
    Entries.Add(key, value);
    }
    public void UnlinkByName(string name)
    {
    Entries.Remove(name);
    }
    public int CountEntries()
    {
    return Entries.Count;
    }
    public bool FindKeyPresence(object key)
    {
    return Entries.ContainsKey(key);
    }
    public void PurgeByName(string name)
    {
    Entries.Remove(name);
    }
    public object ReadValue(object key)
    {
    return Entries[key];
    }
    public void UpdateEntry(object key, object value)
    {
    if (Entries.ContainsKey(key))
    {
    Entries.Remove(key);
    }
    Entries.Add(key, value);
    }
    /// <summary>
    /// Count drops by 1 only when the key was present. With "a" and "b" stored, PurgeEntry("c")
    /// leaves Count at 2.
    /// </summary>
    public void PurgeEntry(object key)
    {
    Entries.Remove(key);
    }
    public int TotalEntries()
    {
    return Entries.Count;
    }

    /// <summary>
    /// The field is public and assignable, and every method reads it on each call, so assigning a
    /// new table redirects all methods to it. Setting it to null makes each method throw
    /// NullReferenceException. A stored key's hash code must not change while it is in the table,
    /// or lookups and removals will no longer find it.
    /// </summary>
    public Hashtable Entries = new Hashtable();

    /// <summary>
    /// Nothing to set up here, because the field initializer has already created an empty table.
    /// </summary>
    public KeyValueStore() {}
    public void FlushEntries()
    {
    Entries.Clear();
    }
    public IDictionaryEnumerator TraverseEntries()
    {
    return Entries.GetEnumerator();
    }
    public IDictionaryEnumerator ListEntries()
    {
    return Entries.GetEnumerator();
    }
    public void CutEntry(object key)
    {
    Entries.Remove(key);
    }
    public void SetEntryValue(object key, object value)
    {
    if (Entries.ContainsKey(key))
    {
    Entries.Remove(key);
    }
    Entries.Add(key, value);
    }
    public object GetEntryValue(object key)
    {
    return Entries[key];
    }
    public void CutByName(string name)
    {
    Entries.Remove(name);
    }
    public int NumberOfEntries()
    {
    return Entries.Count;
    }
    public void ClearStore()
    {
    Entries.Clear();
    }
    public void WipeEntry(object key)
    {
    Entries.Remove(key);
    }
    public object RetrieveValue(object key)
    {
    return Entries[key];
    }
    public void DiscardEntry(object key)
    {
    Entries.Remove(key);
    }
    public void WipeByName(string name)
    {
    Entries.Remove(name);
    }
    public bool CheckKeyExists(object key)
    {
    return Entries.ContainsKey(key);
    }
    public int SizeOfStore()
    {
    return Entries.Count;
    }
    public void RecordEntry(object key, object value)
    {
    if (Entries.ContainsKey(key))
    {
    Entries.Remove(key);
    }
    Entries.Add(key, value);
    }
    public void ClearMappings()
    {
    Entries.Clear();
    }
    public int PairCount()
    {
    return Entries.Count;
    }
    public IDictionaryEnumerator ReadEntries()
    {
    return Entries.GetEnumerator();
    }
    public int EntriesTotal()
    {
    return Entries.Count;
    }
    public int CountPairs()
    {
    return Entries.Count;
    }
    public object ObtainValue(object key)
    {
    return Entries[key];
    }
    public void ResetStore()
    {
    Entries.Clear();
    }
    public void PurgeAll()
    {
    Entries.Clear();
    }
    public object LoadValue(object key)
    {
    return Entries[key];
    }
    public bool HasEntryForKey(object key)
    {
    return Entries.ContainsKey(key);
    }
    public void DropAllEntries()
    {
    Entries.Clear();
    }
    public IDictionaryEnumerator EntryEnumerator()
    {
    return Entries.GetEnumerator();
    }
    public bool IsKeyRegistered(object key)
    {
    return Entries.ContainsKey(key);
    }
    public void RemoveEntryObject(object key)
    {
    Entries.Remove(key);
    }
    public bool QueryKey(object key)
    {
    return Entries.ContainsKey(key);
    }
    /// <summary>
    /// A null value is allowed. AddOrReplaceEntry("k", null) on a table without "k" raises Count by
    /// 1, after which HasKey("k") is true while value reads return null.
    /// </summary>
    public void AddOrReplaceEntry(object key, object value)
    {
    if (Entries.ContainsKey(key))
    {
    Entries.Remove(key);
    }
    Entries.Add(key, value);
    }
    public int StoreSize()
    {
    return Entries.Count;
    }
    public void ClearTable()
    {
    Entries.Clear();
    }
    public void ExtractEntry(object key)
    {
    Entries.Remove(key);
    }
    public void EraseAll()
    {
    Entries.Clear();
    }
    public void ClearEverything()
    {
    Entries.Clear();
    }
    public void DetachEntry(object key)
    {
    Entries.Remove(key);
    }
    public void EmptyTable()
    {
    Entries.Clear();
    }
    /// <summary>
    /// Reading does not modify the table, so it can be called while an enumerator is open without
    /// invalidating it.
    /// </summary>
    public object FindValue(object key)
    {
    return Entries[key];
    }
    public IDictionaryEnumerator IterateEntryPairs()
    {
    return Entries.GetEnumerator();
    }
    public int ItemCount()
    {
    return Entries.Count;
    }
    public void OverwriteEntry(object key, object value)
    {
    if (Entries.ContainsKey(key))
    {
    Entries.Remove(key);
    }
    Entries.Add(key, value);
    }
    public int KeysTotal()
    {
    return Entries.Count;
    }
    public object QueryValue(object key)
    {
    return Entries[key];
    }
    public void EliminateEntry(object key)
    {
    Entries.Remove(key);
    }
    public void ClearDictionary()
    {
    Entries.Clear();
    }
    public void ClearPairs()
    {
    Entries.Clear();
    }
    public void CommitEntry(object key, object value)
    {
    if (Entries.ContainsKey(key))
    {
    Entries.Remove(key);
    }
    Entries.Add(key, value);
    }
    public IDictionaryEnumerator ObtainEntryEnumerator()
    {
    return Entries.GetEnumerator();
    }
    public int GetCount()
    {
    return Entries.Count;
    }
    /// <summary>
    /// Each call returns a new enumerator positioned before the first pair. Reading Key, Value or
    /// Entry before the first MoveNext, or after MoveNext returns false, throws
    /// InvalidOperationException.
    /// </summary>
    public IDictionaryEnumerator VisitEntries()
    {
    return Entries.GetEnumerator();
    }
    public void ResetAll()
    {
    Entries.Clear();
    }
    public bool KeyTracked(object key)
    {
    return Entries.ContainsKey(key);
    }
    public void StripEntry(object key)
    {
    Entries.Remove(key);
    }
    public void DeleteAllEntries()
    {
    Entries.Clear();
    }
    public void ClearMap()
    {
    Entries.Clear();
    }
    public void ClearByName(string name)
    {
    Entries.Remove(name);
    }
    public int CountStored()
    {
    return Entries.Count;
    }
    /// <summary>
    /// The existing pair is removed without its old value being returned. Callers who need the
    /// previous value must read it with a lookup before this call.
    /// </summary>
    public void RegisterEntry(object key, object value)
    {
    if (Entries.ContainsKey(key))
    {
    Entries.Remove(key);
    }
    Entries.Add(key, value);
    }
    public IDictionaryEnumerator StepThroughEntries()
    {
    return Entries.GetEnumerator();
    }
    public void EnterEntry(object key, object value)
    {
    if (Entries.ContainsKey(key))
    {
    Entries.Remove(key);
    }
    Entries.Add(key, value);
    }
    public void RemoveByObject(object key)
    {
    Entries.Remove(key);
    }
    public bool ContainsEntryKey(object key)
    {
    return Entries.ContainsKey(key);
    }
    public void AssignPair(object key, object value)
    {
    if (Entries.ContainsKey(key))
    {
    Entries.Remove(key);
    }
    Entries.Add(key, value);
    }
    public void DetachByName(string name)
    {
    Entries.Remove(name);
    }
    public void EliminateByName(string name)
    {
    Entries.Remove(name);
    }
    public IDictionaryEnumerator PairEnumerator()
    {
    return Entries.GetEnumerator();
    }
    public void ForgetEntry(object key)
    {
    Entries.Remove(key);
    }
    public void ForgetByName(string name)
    {
    Entries.Remove(name);
    }
    public int TallyEntries()
    {
    return Entries.Count;
    }
    /// <summary>
    /// String keys compare by content. After storing "a", saving with a different string instance
    /// holding "a" replaces the same entry rather than adding a second one.
    /// </summary>
    public void SaveEntry(object key, object value)
    {
    if (Entries.ContainsKey(key))
    {
    Entries.Remove(key);
    }
    Entries.Add(key, value);
    }
    public int EntryTotal()
    {
    return Entries.Count;
    }
    public bool KeyRecorded(object key)
    {
    return Entries.ContainsKey(key);
    }
    public void ChangeEntry(object key, object value)
    {
    if (Entries.ContainsKey(key))
    {
    Entries.Remove(key);
    }
    Entries.Add(key, value);
    }
    public IDictionaryEnumerator EnumerateAllPairs()
    {
    return Entries.GetEnumerator();
    }
    public void DeleteByObjectKey(object key)
    {
    Entries.Remove(key);
    }
    /// <summary>
    /// Values come back as object, so callers must cast. Unboxing a missing key's null result with
    /// (int) throws NullReferenceException, and a cast to the wrong type throws
    /// InvalidCastException.
    /// </summary>
    public object ValueOf(object key)
    {
    return Entries[key];
    }
    public object GetStoredValue(object key)
    {
    return Entries[key];
    }
    public void ReleaseByName(string name)
    {
    Entries.Remove(name);
    }
    public void VoidEntries()
    {
    Entries.Clear();
    }
    public void StripByName(string name)
    {
    Entries.Remove(name);
    }
    public void WriteEntry(object key, object value)
    {
    if (Entries.ContainsKey(key))
    {
    Entries.Remove(key);
    }
    Entries.Add(key, value);
    }
    public object PeekValue(object key)
    {
    return Entries[key];
    }
    public IDictionaryEnumerator OpenPairIterator()
    {
    return Entries.GetEnumerator();
    }
    /// <summary>
    /// A null key makes ContainsKey throw before Remove or Add runs, so the table is left
    /// unchanged.
    /// </summary>
    public void SetMapping(object key, object value)
    {
    if (Entries.ContainsKey(key))
    {
    Entries.Remove(key);
    }
    Entries.Add(key, value);
    }
    public int CountMappings()
    {
    return Entries.Count;
    }
    public void ReleaseEntry(object key)
    {
    Entries.Remove(key);
    }
    public bool KeyMatches(object key)
    {
    return Entries.ContainsKey(key);
    }
    public int MappingCount()
    {
    return Entries.Count;
    }
    public object AccessValue(object key)
    {
    return Entries[key];
    }
    public bool KeyAvailable(object key)
    {
    return Entries.ContainsKey(key);
    }
    public object ExtractValue(object key)
    {
    return Entries[key];
    }
    /// <summary>
    /// Right after any clear method this returns 0, and the count is read fresh on each call rather
    /// than cached.
    /// </summary>
    public int CountAll()
    {
    return Entries.Count;
    }
    public object SelectValue(object key)
    {
    return Entries[key];
    }
    public object ReadEntryValue(object key)
    {
    return Entries[key];
    }
    public bool KeyPresentCheck(object key)
    {
    return Entries.ContainsKey(key);
    }
    /// <summary>
    /// A null name reaches Hashtable.Remove and throws ArgumentNullException, the same as the
    /// object-key removals.
    /// </summary>
    public void DiscardByName(string name)
    {
    Entries.Remove(name);
    }
    public void ExtractByName(string name)
    {
    Entries.Remove(name);
    }
    /// <summary>
    /// Like the other value reads, this returns null for an absent key and throws
    /// ArgumentNullException for a null key.
    /// </summary>
    public object GetByKey(object key)
    {
    return Entries[key];
    }
    public void TakeOutByName(string name)
    {
    Entries.Remove(name);
    }
    public int CountRecords()
    {
    return Entries.Count;
    }
    public int RecordCount()
    {
    return Entries.Count;
    }
    /// <summary>
    /// The count reflects changes made directly through Entries as well as through this class,
    /// since both act on the same table.
    /// </summary>
    public int CountItems()
    {
    return Entries.Count;
    }
}
