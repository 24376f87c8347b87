/// <summary>
/// Holds a map's raw data and identifiers, derives its tile dimensions from that data, then copies
/// a five-slot index table into named fields, with the control slot deciding readiness.
/// </summary>
public class MapData {
  public sbyte[] RawData;
  public sbyte MapId;
  public string MapName;
  public short PrimaryIndex;
  public short SecondaryIndex;
  public short ControlIndex;
  public short TertiaryIndex;
  public short QuaternaryIndex;
  public sbyte BackgroundId;
  public short SpawnCode;
  public bool IsReady;
  public int WidthTiles;
  public int HeightTiles;
  public bool HasOverlay;

  /// <summary>
  /// Starts all zero, so construction sets every index to 0 and IsReady to true.
  /// </summary>
  public short[] IndexTable = new short[5];
  public MapData(sbyte[] rawData, sbyte mapId, string mapName, short spawnCode, sbyte backgroundId) {
    this.RawData = rawData;
    this.MapId = mapId;
    this.BackgroundId = backgroundId;
    SpawnCode = spawnCode;
    this.MapName = mapName;
    // Integer division drops remainders: a packed value of 490 gives 20 tiles.
    WidthTiles = GameHelper.ReadPackedValueC(0, rawData) / 24;
    HeightTiles = GameHelper.ReadPackedValueC(2, rawData) / 24;
    GameHelper.LogDebugMessage("map ID= " + mapId.ToString() + " mapName= " + mapName + " bgID= " + backgroundId.ToString());
    ApplyDefaultLayout();
  }
  /// <summary>
  /// Call again after changing IndexTable; slot 2 feeds QuaternaryIndex and slot 3 feeds
  /// TertiaryIndex.
  /// </summary>
  public void ApplyDefaultLayout() {
    PrimaryIndex = IndexTable[0];
    QuaternaryIndex = IndexTable[2];
    SecondaryIndex = IndexTable[1];
    ControlIndex = IndexTable[4];
    TertiaryIndex = IndexTable[3];
    // Only -1 marks the map not ready.
    if (
      ControlIndex != -1
      ) {
      IsReady = true;
      return;
    }
    IsReady = false;
  }
}
