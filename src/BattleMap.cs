/*
 * Builds and holds the battle terrain: a map catalogue read from a stream, the land sprites placed
 * from one map's bytes, and a small cache of downloaded land images. StartLocalGame or
 * StartOnlineGame sets mapId and calls LoadMap, which creates one sprite per land record and asks
 * the server for each distinct image it lacks. Each arriving image goes through RegisterImageHit,
 * which counts it toward the total LoadMap needs before play proceeds. PlayMakeHoleEffect then
 * carves terrain, hurts nearby players and flags bombs. All lists are static and shared by every
 * instance, while the image counters belong to one instance.
 */
using System;

public class BattleMap
{
    public const sbyte StateIdle = 0;

    /// <summary>
    /// Land sprites of the loaded map, in the order their records appear in the map bytes.
    /// </summary>
    public static ObjectList units = new ObjectList();

    /// <summary>
    /// Catalogue of MapData records, refilled by each ReadMapDataStream call.
    /// </summary>
    public static ObjectList mapData = new ObjectList();

    public static ObjectList effects = new ObjectList();

    public const sbyte StateActive = (sbyte)1;

    public const sbyte StateDone = 2;

    public static int mapWidth = 0;

    public static int mapHeight = 0;

    public static bool isOnlineMode = false;

    public const sbyte ModeNone = 0;

    public const sbyte ModeFirst = (sbyte)1;

    public const sbyte ModeSecond = 2;

    public static sbyte currentMode;

    /// <summary>
    /// Cache of GunOwnerLink pairs (image, land id) used to skip image requests on later loads;
    /// RegisterImageHit keeps it at 30 entries, or 5 while BackgroundScene is paused.
    /// </summary>
    public static ObjectList imageEntries = new ObjectList();

    public int mapId = 0;

    public static int recordCount;

    public static string[] names;

    /// <summary>
    /// Number of distinct land ids LoadMap had no cached image for; RegisterImageHit compares
    /// loadedImageCount against it.
    /// </summary>
    private int requiredImageCount;

    private int loadedImageCount;

    public static short[] blockedIds;

    public static Texture2 primaryImage;

    public static Texture2 secondaryImage;

    /// <summary>
    /// Scratch slot written by the unit loops in IsCollidingWith and PlayMakeHoleEffect, so its
    /// value after a call is the last unit visited.
    /// </summary>
    private Sprite currentUnit;

    public void ClearMapData()
    {
        mapData.PurgeAll();
    }

    public static void LoadRockImages()
    {
        primaryImage = GameMain.LoadImageAsset("/eff/rock1.png");
        secondaryImage = GameMain.LoadImageAsset("/eff/rock2.png");
    }

    /// <summary>
    /// Returns true when (x, y) falls inside a unit's bounds and the unit's pixel there, read in
    /// unit-local coordinates (x minus positionX, y minus positionY), is not white; the first such
    /// unit ends the search.
    /// </summary>
    public bool IsCollidingWith(int x, int y)
    {
        for (int i = 0; i < units.LengthOrZero(); i++)
        {
            currentUnit = (Sprite) units.ReadAt(i);
            if (GameHelper.IsInsideRect(x, y, currentUnit.positionX, currentUnit.positionY, currentUnit.width, currentUnit.height) && GameHelper.IsNotWhiteColor(currentUnit.ReadPixel(x - currentUnit.positionX, y - currentUnit.positionY)))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when x is left of 0 or right of mapWidth, or y is below mapHeight; there is no test for
    /// y above 0, and mode plays no part in the result.
    /// </summary>
    public static bool CanMoveTo(int x, int y, int mode)
    {
        return x < 0 || x > mapWidth || y > mapHeight;
    }

    public Sprite GetUnitAt(int index)
    {
        return (Sprite) units.ReadAt(index);
    }

    /// <summary>
    /// Layout read from the bytes: width short, height short, a count byte, then for each land an
    /// id byte followed by two shorts passed in order to the Sprite constructor. Both image
    /// counters are reset before the loop.
    /// </summary>
    private void LoadMap(int id)
    {
        sbyte[] data = GetMapBytesFromFile(id);
        GameHelper.LogDebugMessage("########## " + data.Length);
        ResourceReader dataInputStream = new ResourceReader(data);
        requiredImageCount = 0;
        loadedImageCount = 0;
        mapWidth = dataInputStream.ReadShortTail();
        mapHeight = dataInputStream.ReadShortTail();
        // The glow line sits 160 pixels above the map's bottom edge, for example 440 for a map
        // height of 600.
        BackgroundScene.GlowHeight = mapHeight - 160;
        GameHelper.LogDebugMessage("2 map w= " + mapWidth + " mapHeight=" + mapHeight);
        int size = dataInputStream.ReadByteValue();
        GameHelper.LogDebugMessage("nLand= " + size);
        int[] cmtol = new int[size];
        KeyValueStore hashLand = new KeyValueStore();
        Sprite sprite = null;
        for (int i = 0; i < size; i++)
        {
            cmtol[i] = dataInputStream.ReadByteValue();
            GameHelper.LogDebugMessage("i= " + i + " = " + cmtol[i]);
            // A land whose id already has a cached image gets it at once; otherwise it gets a null
            // image and waits for RegisterImageHit.
            if (HasImageEntryAlt(cmtol[i]))
            {
                sprite = new Sprite(cmtol[i], dataInputStream.ReadShortTail(), dataInputStream.ReadShortTail(), FindImageFromEntries(cmtol[i]), !IsInBlockedList(cmtol[i]));
                // extraValue records the land's position in the file order, starting at 0.
                sprite.extraValue = i;
                AddToUnitList(sprite);
            }
            else
            {
                sprite = new Sprite(cmtol[i], dataInputStream.ReadShortTail(), dataInputStream.ReadShortTail(), null, !IsInBlockedList(cmtol[i]));
                sprite.extraValue = i;
                AddToUnitList(sprite);
                // hashLand is keyed by the id as a string, so the server is asked only once per
                // distinct id within one load. For ids 3, 3, 7 with nothing cached, two requests
                // go out and requiredImageCount becomes 2.
                if (!hashLand.KeyMatches(cmtol[i] + System.Convert.ToString(string.Empty)))
                {
                    GameClient.GetInstance().SendMaterialIcon((short) cmtol[i]);
                }
                hashLand.SetEntryValue(cmtol[i] + System.Convert.ToString(string.Empty), new GunOwnerLink(null, cmtol[i]));
            }
        }
        data = null;
        dataInputStream.RewindForward();
        if (hashLand != null)
        {
            requiredImageCount = hashLand.ItemCount();
        }
        hashLand.ClearEverything();
        hashLand = null;
        // The lookup uses the instance field mapId, which both Start methods assign before calling
        // LoadMap.
        BackgroundScene.LoadBackground(FindMapDataByMapId(mapId).BackgroundId);
    }

    /// <summary>
    /// Each record holds an id byte, a length short, that many raw bytes, a name, an info short and
    /// a flag byte. Any exception stops reading and calls LifecycleHooks.OnLoad, leaving mapData
    /// with the records parsed so far.
    /// </summary>
    public static void ReadMapDataStream(BinaryDataReader reader)
    {
        try
        {
            recordCount = reader.ReadUnsignedByte();
            GameHelper.LogDebugMessage("num = " + recordCount);
            // names is sized to the record count here but is not filled in by this loop.
            names = new string[recordCount];
            mapData.PurgeAll();
            for (int i = 0; i < recordCount; i++)
            {
                sbyte dataId = reader.PeekCdo();
                short length = reader.ReadShortTwo();
                sbyte[] array = new sbyte[length];
                reader.FillSBytesFromZero(ref array, 0, length);
                string name = reader.ReadStringFromDdk();
                short info = reader.ReadShortTwo();
                sbyte flag = reader.PeekCdo();
                MapData obj = new MapData(array, dataId, name, info, flag);
                mapData.Attach(obj);
                array = null;
            }
            GameHelper.LogDebugMessage("DOC XONG DU LIEU MAP");
        }
        catch (Exception)
        {
            LifecycleHooks.OnLoad("readDataMap MM");
        }
    }

    public void StartLocalGame(int mapId)
    {
        isOnlineMode = false;
        this.mapId = mapId;
        LoadMap(mapId);
    }

    public BattleMap()
    {
    }

    /// <summary>
    /// Clears effects, land sprites and the image cache; mapData and the counters are left as they
    /// are.
    /// </summary>
    public static void ClearEverything()
    {
        effects.PurgeAll();
        units.PurgeAll();
        imageEntries.PurgeAll();
    }

    /// <summary>
    /// Returns the first cached image whose GunId equals id, or null when none matches.
    /// </summary>
    public Texture2 FindImageFromEntries(int id)
    {
        for (int a = 0; a < imageEntries.LengthOrZero(); a++)
        {
            GunOwnerLink link = (GunOwnerLink) imageEntries.ReadAt(a);
            if (link.GunId == id)
            {
                return link.Owner;
            }
        }
        return null;
    }

    /// <summary>
    /// Linear search of blockedIds; LoadMap passes the negated result to each Sprite it creates.
    /// </summary>
    public bool IsInBlockedList(int id)
    {
        for (int a = 0; a < blockedIds.Length; )
        {
            if (id == blockedIds[a])
            {
                return true;
            }
            a++;
        }
        return false;
    }

    /// <summary>
    /// Returns the pixel array of the first unit with this spriteId, or null if no unit matches.
    /// </summary>
    public static int[] GetUnitLinksById(int id)
    {
        for (int a = 0; a < units.LengthOrZero(); a++)
        {
            Sprite unit = (Sprite) units.ReadAt(a);
            if (unit.spriteId == id)
            {
                return unit.pixels;
            }
        }
        return null;
    }

    public static MapData FindMapDataByMapId(int id)
    {
        for (int i = 0; i < mapData.LengthOrZero(); i++)
        {
            MapData result = (MapData) mapData.ReadAt(i);
            if (result.MapId == id)
            {
                return result;
            }
        }
        return null;
    }

    /// <summary>
    /// Nothing is drawn while the shop is open; null entries in units are skipped.
    /// </summary>
    public void DrawUnits(UiDrawer g)
    {
        if (GameplayScreen.IsShopOpen)
        {
            return;
        }
        for (int i = 0; i < units.LengthOrZero(); i++)
        {
            if ((Sprite) units.ReadAt(i) != null)
            {
                ((Sprite) units.ReadAt(i)).DrawNormal(g);
            }
        }
    }

    public static int[] tileColors = new int[] {11899466, 11899466, 11899466, 4887114, 4887114, 12171116, 9624575, 9624575, 14077060, 14077060, 14077060, 14077060, 14077060, 14077060, 7104880, 14285647, 11244361, 12566463, 14399049, 14399049, 9013950, 9013950, 9013950, 2965409, 2965409, 2965409, 2965409, 2121992, 2121992, 2121992, 9581312, 9581312, 9581312, 0, 0, 0, 14192388, 11645103, 6186362, 6186362, 6186362, 6186362, 6186362, 6186362, 6186362, 6186362, 50175, 50175, 50175, 50175, 50175, 50175, 50175, 16777215, 9722194, 9722194, 9722194, 9722194, 9722194, 9722194, 9722194, 9722194, 9722194, 6710886, 6710886, 6710886, 6710886, 6710886, 0, 12617122, 12617122, 12617122, 12617122, 12617122, 12617122, 12617122, 6186362, 6186362, 6186362, 16762447, 6112568, 6112568, 6112568, 6112568, 6112568, 0, 0, 0, 0, 0, 16777215, 16777215, 11908292, 11908292, 11908292, 11908292, 5649460, 6908265, 6908265, 9854045, 9854045, 9854045, 3429946, 13494259, 13494259, 13494259, 13494259, 13494259, 13494259, 13494259, 13494259, 13494259, 8421631, 16744591, 16744591, 8421631
    };

    /// <summary>
    /// Only units that already have pixel data count, so a land still waiting for its image does
    /// not match.
    /// </summary>
    public static bool HasUnitWithLinks(int id)
    {
        for (int a = 0; a < units.LengthOrZero(); a++)
        {
            Sprite unit = (Sprite) units.ReadAt(a);
            if (unit.pixels != null && unit.spriteId == id)
            {
                return true;
            }
        }
        return false;
    }

    public bool HasImageEntryAlt(int id)
    {
        for (int a = 0; a < imageEntries.LengthOrZero(); a++)
        {
            if (((GunOwnerLink) imageEntries.ReadAt(a)).GunId == id)
            {
                return true;
            }
        }
        return false;
    }

    public void AddToUnitList(Sprite unit)
    {
        units.Attach(unit);
    }

    /// <summary>
    /// Lets every non-null unit apply an image it was given while loading.
    /// </summary>
    public void UpdateUnits()
    {
        for (int i = 0; i < units.LengthOrZero(); i++)
        {
            if ((Sprite) units.ReadAt(i) != null)
            {
                ((Sprite) units.ReadAt(i)).CommitPendingImage();
            }
        }
    }

    /// <summary>
    /// Gives the image to every unit with this id, then counts one arrival. When the count reaches
    /// requiredImageCount, map kind 5 sends the start-game message. Otherwise, if GameBootstrap is
    /// paused and training mode is off, the display is cleared and the character select screen is
    /// activated.
    /// </summary>
    public void RegisterImageHit(int id, Texture2 image)
    {
        for (int i = 0; i < units.LengthOrZero(); i++)
        {
            Sprite unit = (Sprite) units.ReadAt(i);
            if (unit.spriteId == id)
            {
                unit.LoadVerticalSprite(image);
            }
        }
        SessionUtility.ReleaseMemory7();
        loadedImageCount++;
        GameHelper.LogDebugMessage("count 1= " + requiredImageCount + " count 2= " + loadedImageCount);
        // The test uses equality, so it succeeds on the exact arrival that fills the count and not
        // on any later one.
        if (loadedImageCount == requiredImageCount)
        {
            if (RoomScreen.MapKind == 5)
            {
                GameClient.GetInstance().SendStartGame();
            }
            if (GameBootstrap.IsPaused && !MainMenuScreen3.IsTrainingMode && RoomScreen.MapKind != 5)
            {
                GameMain.ClearActiveDisplay();
                MessageOverlay.ClearHiddenState();
                if (GameMain.CurrentScreen != GameMain.CharacterSelectScreen)
                {
                    GameMain.CharacterSelectScreen.Activate();
                }
            }
        }
        // The image is cached even when no unit used it; entries are trimmed oldest first, so with
        // 31 entries and a limit of 30, index 0 is deleted once.
        imageEntries.Attach(new GunOwnerLink(image, id));
        int max = !BackgroundScene.IsPaused ? 30 : 5;
        if (imageEntries.LengthOrZero() >= max)
        {
            while (imageEntries.LengthOrZero() > max)
            {
                imageEntries.DeleteAt(0);
            }
        }
        GameHelper.LogDebugMessage("Image map size= " + imageEntries.LengthOrZero());
    }

    /// <summary>
    /// Returns the record at position index in mapData, or null when index is negative or past the
    /// end.
    /// </summary>
    public static MapData FindMapDataAtIndex(int index)
    {
        for (int a = 0; a < mapData.LengthOrZero(); a++)
        {
            MapData result = (MapData) mapData.ReadAt(a);
            if (a == index)
            {
                return result;
            }
        }
        return null;
    }

    /// <summary>
    /// Scans every record and keeps the last RawData whose MapId matches, so with duplicate ids the
    /// later record wins; returns null when none matches.
    /// </summary>
    public sbyte[] GetMapBytesFromFile(int id)
    {
        sbyte[] result = null;
        if (mapData != null)
        {
            GameHelper.LogDebugMessage("!null");
        }
        else
        {
            GameHelper.LogDebugMessage("null");
        }
        GameHelper.LogDebugMessage("map file size= " + mapData.LengthOrZero());
        for (int i = 0; i < mapData.LengthOrZero(); i++)
        {
            MapData data = (MapData) mapData.ReadAt(i);
            if (data.MapId == id)
            {
                result = data.RawData;
            }
        }
        return result;
    }

    public void PlayMakeHoleEffect(int x, int y, sbyte kind)
    {
        GameHelper.LogDebugMessage("makehole:     x= " + x + " y=" + y);
        // Two rectangle sizes come from the hole kind: the primary one drives carving and player
        // hits, the secondary one drives the second marking pass.
        int wi = Sprite.PrimaryAltWidthOf(kind);
        int hi = Sprite.PrimaryHeightTo(kind);
        int wj = Sprite.SecondaryAltWidthAt(kind);
        int hj = Sprite.SecondaryHeightTo(kind);
        // The debris texture lists are rebuilt for each hole, so they only hold the ids touched by
        // this one.
        BattleUnit.PrimaryItems.PurgeAll();
        BattleUnit.SecondaryItems.PurgeAll();
        for (int a = 0; a < units.LengthOrZero(); )
        {
            currentUnit = (Sprite) units.ReadAt(a);
            // The primary rectangle is centred on the hole; with x 100, y 50, wi 40 and hi 30 it
            // spans from (80, 35) with size 40 by 30. Only units whose isRotated flag is set are
            // tested.
            if (currentUnit.isRotated && GameHelper.RectanglesOverlap(x - wi / 2, y - hi / 2, wi, hi, currentUnit.positionX, currentUnit.positionY, currentUnit.width, currentUnit.height))
            {
                // tileColors is indexed by spriteId minus 1. An entry of 0 means no tinted debris
                // is made, and nothing is made while the background is paused. Each id is added to
                // a list at most once.
                if (currentUnit.spriteId <= tileColors.Length - 1 && !BattleUnit.ContainsItemId(currentUnit.spriteId) && tileColors[currentUnit.spriteId - 1] != 0 && !BackgroundScene.IsPaused)
                {
                    BattleUnit.PrimaryItems.Attach(new BoardCell(currentUnit.spriteId, UiDrawer.TintTextureClamped(primaryImage, 0.6f, tileColors[currentUnit.spriteId - 1])));
                }
                if (currentUnit.spriteId <= tileColors.Length - 1 && !BattleUnit.ContainsSecondaryItemId(currentUnit.spriteId) && tileColors[currentUnit.spriteId - 1] != 0 && !BackgroundScene.IsPaused)
                {
                    BattleUnit.SecondaryItems.Attach(new BoardCell(currentUnit.spriteId, UiDrawer.TintTextureClamped(secondaryImage, 0.6f, tileColors[currentUnit.spriteId - 1])));
                }
                ((Sprite) units.ReadAt(a)).StampCoordTile(x, y, kind);
            }
            a++;
        }
        // This second pass has to follow the carving pass because it tests against the secondary
        // rectangle size.
        for (int b = 0; b < units.LengthOrZero(); )
        {
            currentUnit = (Sprite) units.ReadAt(b);
            if (currentUnit.isRotated && GameHelper.RectanglesOverlap(x - wj / 2, y - hj / 2, wj, hj, currentUnit.positionX, currentUnit.positionY, currentUnit.width, currentUnit.height))
            {
                ((Sprite) units.ReadAt(b)).MarkDirtyOnce(x, y, kind);
            }
            b++;
        }
        // Players whose position lies in the primary rectangle get their falling and healing flags
        // reset. They are also hurt unless State is 5 or Direction2 is 30, with argument 2 when
        // the hole is at or left of the player and 0 otherwise.
        for (int c = 0; c < GameBoard.players.Length; )
        {
            if (GameBoard.players[c] != null && GameHelper.IsInsideRect(GameBoard.players[c].PosX, GameBoard.players[c].PosY, x - wi / 2, y - hi / 2, wi, hi))
            {
                if (GameBoard.players[c].State != 5 && GameBoard.players[c].Direction2 != 30)
                {
                    GameBoard.players[c].OnHurt((byte) ((x <= GameBoard.players[c].PosX) ? 2 : 0));
                }
                GameBoard.players[c].HasStarted = false;
                GameBoard.players[c].NeedsFallCheck = true;
                GameBoard.players[c].CanHeal = true;
            }
            c++;
        }
        // Every bomb is flagged so it re-checks the ground after the terrain changed.
        for (int d = 0; d < GameplayScreen.BombList.LengthOrZero(); )
        {
            WanderingActor bomb = (WanderingActor) GameplayScreen.BombList.ReadAt(d);
            if (bomb != null && !bomb.probeRequested)
            {
                bomb.probeRequested = true;
            }
            d++;
        }
    }

    public void StartOnlineGame(int mapId)
    {
        isOnlineMode = true;
        this.mapId = mapId;
        LoadMap(mapId);
    }
}
