/// <summary>
/// Declares the callbacks a game event receiver implements. They run from argument-free notices
/// such as OnConnected, OnReset and OnRefresh to calls carrying ids, coordinates, strings,
/// ObjectList collections or raw sbyte arrays. Nothing here fixes a call order, a thread, or which
/// calls an implementer will see. Every member returns void, so a receiver cannot report back
/// through these methods.
/// </summary>
public interface IGameEventSink
{
    void OnSetProperty(string key, string value);

    void OnPlayerState(ObjectList players);

    void OnNameChanged(string name);

    /// <summary>
    /// Carries a length beside the array; nothing in this contract ties it to data.Length, so each
    /// implementation decides which bound its reads use.
    /// </summary>
    void OnRawDataReceived(sbyte type, sbyte subType, int id, sbyte[] data, int length);

    void OnFlagged(string key, bool flag, string value);

    void OnItemStateChanged(ObjectList items);

    void OnPositionChanged(int id, int x, int y);

    void OnTimerToggle(int id, bool isReversed);

    void OnStatusChanged(sbyte status, short x, short y);

    void OnReset();

    void OnKeyPair(sbyte first, sbyte second);

    void OnObjectAdded(int index, ObjectList objects);

    void OnCounterChanged(int counter, sbyte value);

    void OnObjectRemoved(ObjectList objects);

    void OnMoveResult(sbyte first, sbyte second, int value, sbyte flag, int from, int to);

    void OnTextMessage(string text);

    void OnModeChanged(sbyte mode);

    void OnTitleChanged(string title);

    void OnSpawn(sbyte type, sbyte subType, ObjectList objects, int id, sbyte flag);

    void OnRoomInfo(MenuEntry entry);

    void OnLabelCount(string label, int count);

    void OnDetailed(string name, bool flag, string detail, string value);

    void OnErrorText(string text);

    void OnLobbyUpdate(ObjectList rooms);

    void OnScoreChanged(int score);

    void OnAck(sbyte command, sbyte result);

    void OnUrlReceived(string url);

    void OnTradeOffer(int id, ContextModel context);

    void OnNamedNotice(sbyte type, sbyte subType, string text);

    void OnGroupChanged(ObjectList members);

    void OnIdentity(string identity);

    void OnLevelChanged(int level);

    void OnCodeReceived(short code);

    /// <summary>
    /// Same leading arguments as OnRawDataReceived, but with no separate length.
    /// </summary>
    void OnBlockReceived(sbyte type, sbyte subType, int id, sbyte[] data);

    void OnTimedEvent(sbyte type, sbyte subType, int time);

    void OnSlotChanged(sbyte slot, ObjectList items);

    void OnClear();

    void OnDetailRequest(short id, Texture2 texture);

    void OnAreaUpdate(int areaId, int zoneId, ObjectList objects, sbyte flag);

    void OnBulkUpdate(sbyte type, sbyte subType, int value, sbyte first, sbyte second);

    void OnIndexedFlag(int index, sbyte flag);

    void OnIndexedValue(int index, sbyte value);

    void OnCoordinates(sbyte id, short x, short y);

    void OnNamedValue(int value, string text);

    /// <summary>
    /// Pairs with OnDisconnected; neither carries arguments.
    /// </summary>
    void OnConnected();

    void OnDisconnected();

    void OnSceneChanged(ObjectList scene);

    void OnRangeChanged(int min, int max);

    void OnRefresh();

    void OnUnitUpdate(int index, ObjectList units);

    void OnLoginResult(Record record);

    void OnPlayerAction(sbyte index, ObjectList players);

    void OnPairNotice(sbyte type, sbyte subType);

    void OnIdReceived(int id);

    void OnTripleValue(sbyte type, sbyte subType, int value);

    void OnLongEvent(sbyte type, sbyte state, short x, short y, short angle, sbyte flag);

    void OnFlagChanged(sbyte flag);

    void OnPathPair(string url, string path);

    void OnPacketInfo(DataRecord record);

    void OnStatusUpdate(ObjectList statuses);

    void OnTextAction(sbyte state, sbyte index, ObjectList objects, string text);

    void OnFileNotice(string url, string path, sbyte kind);

    void OnSmallEvent(sbyte type, short value);

    /// <summary>
    /// Nothing here requires the two arrays to have equal lengths.
    /// </summary>
    void OnArraysReceived(sbyte type, sbyte subType, short[] first, short[] second);

    void OnByteNotice(sbyte flag);
}
