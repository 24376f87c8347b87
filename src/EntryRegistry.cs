/// <summary>
/// Routes every save and lookup of CharacterProfile objects through the single KeyValueStore held
/// in Provider, so all callers share one store. Write methods derive a string key from the
/// profile's Id and hand the profile to one of the store's write calls. Lookup methods take a
/// string key, call one of the store's read calls and cast the result to CharacterProfile. The
/// short-returning methods chain onto those lookups and return the found profile's Cost or Power.
/// No method checks for a missing key or a null profile.
/// </summary>
public class EntryRegistry {
  /// <summary>
  /// Created once by the static initializer. It is a public mutable field, so assigning another
  /// store redirects every method below. Assigning null makes each of them throw
  /// NullReferenceException.
  /// </summary>
  public static KeyValueStore Provider = new KeyValueStore();
  /// <summary>
  /// The key is Id concatenated with an empty string, so a numeric Id of 42 becomes the key "42". A
  /// null profile throws when Id is read, before the store is reached.
  /// </summary>
  public static void SaveItem(CharacterProfile profile) { Provider.RegisterEntry(profile.Id + "", profile); }
  /// <summary>
  /// Uses the same key rule as SaveItem but writes through RecordEntry. KeyValueStore alone decides
  /// what a repeated key does.
  /// </summary>
  public static void UpdateItem(CharacterProfile profile) { Provider.RecordEntry(profile.Id + "", profile); }
  public static void AppendItem(CharacterProfile profile) { Provider.SetMapping(profile.Id + "", profile); }
  public static void RefreshItem(CharacterProfile profile) { Provider.WriteEntry(profile.Id + "", profile); }
  /// <summary>
  /// The cast throws InvalidCastException when the stored object is not a CharacterProfile. A null
  /// result passes the cast and is returned as null.
  /// </summary>
  public static CharacterProfile GetPrimaryEntry(string key) { return (CharacterProfile)Provider.AccessValue(key); }
  public static CharacterProfile GetSecondaryEntry(string key) { return (CharacterProfile)Provider.FetchEntry(key); }
  /// <summary>
  /// If GetCurrentEntry yields null for the key, reading Cost throws NullReferenceException instead
  /// of returning a default.
  /// </summary>
  public static short GetCurrentPrimaryValue(string key) { return GetCurrentEntry(key).Cost; }
  public static CharacterProfile GetTertiaryEntry(string key) { return (CharacterProfile)Provider.ValueOf(key); }
  public static short GetRankedSecondaryValue(string key) { return GetRankedEntry(key).Power; }
  public static short GetNamedPrimaryValue(string key) { return GetNamedEntry(key).Cost; }
  public static short GetOrderedSecondaryValue(string key) { return GetOrderedEntry(key).Power; }
  /// <summary>
  /// Identical to GetPrimaryEntry, ReadEntry and GetLoadedEntry: all four cast what AccessValue
  /// returns.
  /// </summary>
  public static CharacterProfile ResolvePrimaryEntry(string key) { return (CharacterProfile)Provider.AccessValue(key); }
  public static void ReplaceItem(CharacterProfile profile) { Provider.AssignPair(profile.Id + "", profile); }
  public static CharacterProfile GetNamedEntry(string key) { return (CharacterProfile)Provider.ReadEntryValue(key); }
  public static CharacterProfile GetCachedEntry(string key) { return (CharacterProfile)Provider.LoadValue(key); }
  public static short GetReadPrimaryValue(string key) { return ReadEntry(key).Cost; }
  public static void ArchiveItem(CharacterProfile profile) { Provider.StoreEntry(profile.Id + "", profile); }
  public static CharacterProfile GetIndexedEntry(string key) { return (CharacterProfile)Provider.GetStoredValue(key); }
  public static short GetRecordPrimaryValue(string key) { return GetRecordEntry(key).Cost; }
  public static short GetKeyedSecondaryValue(string key) { return GetKeyedEntry(key).Power; }
  public static CharacterProfile GetTaggedEntry(string key) { return (CharacterProfile)Provider.SelectValue(key); }
  /// <summary>
  /// Returns the same Cost as GetTaggedPrimaryCode, since both read it through SelectValue.
  /// </summary>
  public static short GetTaggedPrimaryValue(string key) { return GetTaggedEntry(key).Cost; }
  public static short GetTaggedPrimaryCode(string key) { return GetTaggedEntry(key).Cost; }
  /// <summary>
  /// Hands the whole profile to SetEntryValue under its Id key. DiscardItem and EraseItem make
  /// exactly the same call.
  /// </summary>
  public static void RemoveItem(CharacterProfile profile) { Provider.SetEntryValue(profile.Id + "", profile); }
  public static short GetTertiaryPrimaryValue(string key) { return GetTertiaryEntry(key).Cost; }
  public static CharacterProfile GetKeyedEntry(string key) { return (CharacterProfile)Provider.ReadValue(key); }
  public static short GetStagedSecondaryValue(string key) { return GetStagedEntry(key).Power; }
  public static short GetPendingSecondaryValue(string key) { return GetPendingEntry(key).Power; }
  public static short GetPrimarySecondaryValue(string key) { return GetPrimaryEntry(key).Power; }
  public static short GetOrderedSecondaryCode(string key) { return GetOrderedEntry(key).Power; }
  public static CharacterProfile GetFilteredEntry(string key) { return (CharacterProfile)Provider.GetStoredValue(key); }
  public static CharacterProfile GetExportedEntry(string key) { return (CharacterProfile)Provider.QueryValue(key); }
  public static void ClearItem(CharacterProfile profile) { Provider.SetPair(profile.Id + "", profile); }
  public static short GetLoadedPrimaryCode(string key) { return GetLoadedEntry(key).Cost; }
  public static CharacterProfile ReadEntry(string key) { return (CharacterProfile)Provider.AccessValue(key); }
  public static short GetRankedPrimaryValue(string key) { return GetRankedEntry(key).Cost; }
  public static CharacterProfile GetSelectedEntry(string key) { return (CharacterProfile)Provider.ReadValue(key); }
  public static short GetReadSecondaryValue(string key) { return ReadEntry(key).Power; }
  public static short GetDefaultPrimaryCode(string key) { return GetDefaultEntry(key).Cost; }
  /// <summary>
  /// Makes the same RegisterEntry call as SaveItem, with the same derived key.
  /// </summary>
  public static void StoreItem(CharacterProfile profile) { Provider.RegisterEntry(profile.Id + "", profile); }
  public static CharacterProfile GetRecordEntry(string key) { return (CharacterProfile)Provider.PeekValue(key); }
  public static short GetBoundPrimaryValue(string key) { return GetBoundEntry(key).Cost; }
  public static short GetSelectedPrimaryValue(string key) { return GetSelectedEntry(key).Cost; }
  public static CharacterProfile GetIdentifiedEntry(string key) { return (CharacterProfile)Provider.FindValue(key); }
  public static short GetLoadedPrimaryValue(string key) { return GetLoadedEntry(key).Cost; }
  public static void DiscardItem(CharacterProfile profile) { Provider.SetEntryValue(profile.Id + "", profile); }
  public static CharacterProfile GetLoadedEntry(string key) { return (CharacterProfile)Provider.AccessValue(key); }
  public static short GetSecondaryLevel(string key) { return GetSecondaryEntry(key).Power; }
  /// <summary>
  /// GetReadPrimaryValue, GetReadPrimaryAlt and GetReadPrimaryLevel all return this same
  /// ReadEntry(key).Cost.
  /// </summary>
  public static short GetReadPrimaryCode(string key) { return ReadEntry(key).Cost; }
  public static short GetIdentifiedPrimaryValue(string key) { return GetIdentifiedEntry(key).Cost; }
  public static short GetKeyedPrimaryValue(string key) { return GetKeyedEntry(key).Cost; }
  public static void EraseItem(CharacterProfile profile) { Provider.SetEntryValue(profile.Id + "", profile); }
  public static CharacterProfile GetLabeledEntry(string key) { return (CharacterProfile)Provider.PeekValue(key); }
  /// <summary>
  /// GetOrderedEntry, GetRankedEntry and GetIdentifiedEntry all cast FindValue's result, so their
  /// Cost and Power readers agree for a given key.
  /// </summary>
  public static CharacterProfile GetOrderedEntry(string key) { return (CharacterProfile)Provider.FindValue(key); }
  public static CharacterProfile GetSortedEntry(string key) { return (CharacterProfile)Provider.ReadEntryValue(key); }
  public static short GetNamedPrimaryCode(string key) { return GetNamedEntry(key).Cost; }
  public static CharacterProfile GetRankedEntry(string key) { return (CharacterProfile)Provider.FindValue(key); }
  public static CharacterProfile GetBoundEntry(string key) { return (CharacterProfile)Provider.SelectValue(key); }
  public static short GetStagedPrimaryValue(string key) { return GetStagedEntry(key).Cost; }
  public static CharacterProfile GetMappedEntry(string key) { return (CharacterProfile)Provider.LookupEntry(key); }
  /// <summary>
  /// CommitEntry is shared with DetachItem. UnlockItem and ReleaseItem likewise share PlaceEntry.
  /// </summary>
  public static void LockItem(CharacterProfile profile) { Provider.CommitEntry(profile.Id + "", profile); }
  public static short GetLabeledSecondaryValue(string key) { return GetLabeledEntry(key).Power; }
  public static CharacterProfile GetListedEntry(string key) { return (CharacterProfile)Provider.ExtractValue(key); }
  public static short GetDefaultPrimaryValue(string key) { return GetDefaultEntry(key).Cost; }
  public static short GetReadPrimaryAlt(string key) { return ReadEntry(key).Cost; }
  public static short GetReadPrimaryLevel(string key) { return ReadEntry(key).Cost; }
  public static void UnlockItem(CharacterProfile profile) { Provider.PlaceEntry(profile.Id + "", profile); }
  public static void FlushItem(CharacterProfile profile) { Provider.ChangeEntry(profile.Id + "", profile); }
  public static short GetSortedPrimaryValue(string key) { return GetSortedEntry(key).Cost; }
  public static short GetPendingSecondaryCode(string key) { return GetPendingEntry(key).Power; }
  /// <summary>
  /// The ObtainValue result backs both GetPendingSecondaryValue and GetPendingSecondaryCode, which
  /// return the same Power.
  /// </summary>
  public static CharacterProfile GetPendingEntry(string key) { return (CharacterProfile)Provider.ObtainValue(key); }
  public static void CommitItem(CharacterProfile profile) { Provider.InsertEntry(profile.Id + "", profile); }
  /// <summary>
  /// ReadEntryValue also backs GetNamedEntry and GetSortedEntry, so all three return the same
  /// lookup for a key.
  /// </summary>
  public static CharacterProfile GetCurrentEntry(string key) { return (CharacterProfile)Provider.ReadEntryValue(key); }
  public static void ReleaseItem(CharacterProfile profile) { Provider.PlaceEntry(profile.Id + "", profile); }
  public static short GetOrderedPrimaryValue(string key) { return GetOrderedEntry(key).Cost; }
  /// <summary>
  /// GetEntryValue is called only here. GetStagedPrimaryValue and GetStagedSecondaryValue read Cost
  /// and Power from this entry.
  /// </summary>
  public static CharacterProfile GetStagedEntry(string key) { return (CharacterProfile)Provider.GetEntryValue(key); }
  public static short GetRankedSecondaryCode(string key) { return GetRankedEntry(key).Power; }
  /// <summary>
  /// GetByKey results feed GetDefaultPrimaryValue and GetDefaultPrimaryCode, which both return
  /// Cost.
  /// </summary>
  public static CharacterProfile GetDefaultEntry(string key) { return (CharacterProfile)Provider.GetByKey(key); }
  public static void DetachItem(CharacterProfile profile) { Provider.CommitEntry(profile.Id + "", profile); }
}
