public class SpriteCache {
    /// <summary>
    /// Each row holds five ints: an index into Images, then four values passed as the source
    /// rectangle to DrawSpriteScaledRotated. A null row sends that id to its per-id slot instead.
    /// </summary>
    public static int[][] RecordTable;
    public static SpriteCache Instance;
    public static Texture2[] Images;
    /// <summary>
    /// Indexed by id. When this array is present, a stored byte blob is accepted only if its length
    /// modulo 127 equals this entry.
    /// </summary>
    public static sbyte[] Checksums;
    /// <summary>
    /// Picks one of three sources for sprite id. With no Images, it draws the whole slot sheet.
    /// With a record that fits its atlas, it draws a sub-rectangle of a big image. Otherwise it
    /// uses the slot renderer. A missing slot triggers LoadSlotFromSmall and nothing is drawn on
    /// this call, so the sprite appears on a later frame.
    /// </summary>
    public static void DrawTileDefault(UiDrawer g, int id, float x, float y, int transform, int anchor, bool isClipped) {
        if (Images == null) {
            FrameRenderer renderer = Slots[id];
            if (renderer == null) {
                LoadSlotFromSmall(id);
                return;
            }
            g.DrawSpriteScaledRotated(renderer.Sheet, 0, 0, UiDrawer.GetSafeWidth(renderer.Sheet), UiDrawer.GetSafeMaskHeight(renderer.Sheet), transform, x, y, anchor, isClipped);
            return;
        }
        if (RecordTable != null) {
            // An out-of-range id, a null row, or any rectangle value at or beyond the atlas width
            // or height sends the id to the slot path. For example, with a 256-wide atlas, a
            // record x of 256 fails this test.
            if (id >= RecordTable.Length || RecordTable[id] == null || RecordTable[id][1] >= UiDrawer.GetSafeWidth(Images[RecordTable[id][0]]) || RecordTable[id][3] >= UiDrawer.GetSafeWidth(Images[RecordTable[id][0]]) || RecordTable[id][2] >= UiDrawer.GetSafeMaskHeight(Images[RecordTable[id][0]]) || RecordTable[id][4] >= UiDrawer.GetSafeMaskHeight(Images[RecordTable[id][0]])) {
                FrameRenderer renderer = Slots[id];
                if (renderer == null) {
                    LoadSlotFromSmall(id);
                    return;
                }
                renderer.RenderBackQuinary(g, transform, x, y, anchor, isClipped);
                return;
            }
            // When the referenced atlas entry is null, nothing is drawn and no slot is loaded.
            if (Images[RecordTable[id][0]] != null) {
                g.DrawSpriteScaledRotated(Images[RecordTable[id][0]], RecordTable[id][1], RecordTable[id][2], RecordTable[id][3], RecordTable[id][4], transform, x, y, anchor, isClipped);
                return;
            }
        } else if ((object)GameMain.CurrentScreen != (object)GameMain.ServerScreen) {
            FrameRenderer renderer = Slots[id];
            if (renderer == null) {
                LoadSlotFromSmall(id);
                return;
            }
            renderer.RenderBackQuinary(g, transform, x, y, anchor, isClipped);
        }
    }
    public static void ResetInstanceA() {
        Instance = null;
        Instance = new SpriteCache();
    }
    /// <summary>
    /// The array has a fixed size of 3000, so every id passed to these methods must be below 3000
    /// or indexing throws.
    /// </summary>
    public static FrameRenderer[] Slots = new FrameRenderer[3000];
    public static ObjectList KeyLock = new ObjectList("vKey");
    public static Texture2 FallbackImage = null;
    public static void ClearImagesB() {
        Images = null;
        SessionUtility.ReleaseMemory7();
    }
    public static void ResetInstanceB() {
        Instance = null;
        Instance = new SpriteCache();
    }
    public static void ResetSlotsA() {
        KeyLock.PurgeAll();
        // Purges KeyLock first, then drops every cached renderer at once by swapping in a fresh
        // array.
        Slots = new FrameRenderer[3000];
    }
    public static void ResetInstanceC() {
        Instance = null;
        Instance = new SpriteCache();
    }
    public static void ClearImagesC() {
        Images = null;
        SessionUtility.ReleaseMemory7();
    }
    public static void InitBigImages() {
        if (Images == null) {
            // The five atlases are loaded together, so RecordTable[id][0] must be 0 to 4.
            Images = new Texture2[]{GameMain.LoadImageFromRecord("/Big0.png"), GameMain.LoadImageFromRecord("/Big1.png"), GameMain.LoadImageFromRecord("/Big2.png"), GameMain.LoadImageFromRecord("/Big3.png"), GameMain.LoadImageFromRecord("/Big4.png")};
            InitFallbackC();
            SessionUtility.ReleaseMemory7();
        }
    }
    public SpriteCache() {
    }
    public static void InitFallbackC() {
        SessionUtility.ReleaseMemory7();
        // A one-pixel image that stands in for a sprite while its icon is requested from the
        // server.
        FallbackImage = Texture2.CreateRGBImage(new int[]{8912896}, 1, 1, true);
    }
    public static void ResetInstanceD() {
        Instance = null;
        Instance = new SpriteCache();
    }
    public static void ResetInstanceE() {
        Instance = null;
        Instance = new SpriteCache();
    }
    public static void ResetInstanceF() {
        Instance = null;
        Instance = new SpriteCache();
    }
    /// <summary>
    /// Fills Slots[id] in this order: the bundled asset first. Only when ScaleFactor is not 1,
    /// stored bytes keyed by scale and id come next. Failing those, it stores the placeholder and
    /// sends a server icon request. Every path leaves Slots[id] non-null, so draws stop reloading
    /// it.
    /// </summary>
    public static void LoadSlotFromSmall(int id) {
        Texture2 image;
        bool failed;
        sbyte[] data;
        if (UiDrawer.ScaleFactor == 1) {
            Texture2 localImage = GameMain.LoadImageAsset("/Small/Small" + id.ToString() + ".png");
            if (localImage != null) {
                Slots[id] = new FrameRenderer(localImage, id);
                return;
            }
            Slots[id] = new FrameRenderer(FallbackImage, id);
            GameClient.GetInstance().SendRequestIcon(id);
            return;
        }
        image = GameMain.LoadImageAsset("/Small/Small" + id.ToString() + ".png");
        if (image != null) {
            Slots[id] = new FrameRenderer(image, id);
            return;
        }
        failed = false;
        // The key joins the scale and the id. For example, ScaleFactor 2 and id 15 give
        // "2Small15".
        data = RmsStorage.LoadRmsBytes(UiDrawer.ScaleFactor.ToString() + "Small" + id.ToString());
        if (data != null) {
            // For example, a 300-byte blob gives 300 % 127 = 46, so Checksums[15] must be 46 or
            // the blob is rejected.
            if (Checksums != null && data.Length % 127 != Checksums[id]) {
                failed = true;
            }
            if (!failed) {
                Texture2 decoded = Texture2.CreateImage(data, 0, data.Length);
                if (decoded != null) {
                    Slots[id] = new FrameRenderer(decoded, id);
                } else {
                    failed = true;
                }
            }
        } else {
            failed = true;
        }
        if (failed) {
            Slots[id] = new FrameRenderer(FallbackImage, id);
            GameClient.GetInstance().SendRequestIcon(id);
        }
    }
    public static void ResetSlotsG() {
        KeyLock.PurgeAll();
        // Clears the slots in place instead of reallocating, so the existing array object is kept.
        for (int i = 0; i < 3000; i++) {
            Slots[i] = null;
        }
    }
    public static void ResetInstanceG() {
        Instance = null;
        Instance = new SpriteCache();
    }
    public static void EnsureSlotE(int id) {
        if (Images == null) {
            if (Slots[id] == null) {
                LoadSlotFromSmall(id);
                return;
            }
        } else if (RecordTable != null) {
            // Uses the same fit test as DrawTileDefault. It preloads a slot only when a draw would
            // need one and none is cached.
            if ((id >= RecordTable.Length || RecordTable[id] == null || RecordTable[id][1] >= UiDrawer.GetSafeWidth(Images[RecordTable[id][0]]) || RecordTable[id][3] >= UiDrawer.GetSafeWidth(Images[RecordTable[id][0]]) || RecordTable[id][2] >= UiDrawer.GetSafeMaskHeight(Images[RecordTable[id][0]]) || RecordTable[id][4] >= UiDrawer.GetSafeMaskHeight(Images[RecordTable[id][0]])) && Slots[id] == null) {
                LoadSlotFromSmall(id);
                return;
            }
        } else if ((object)GameMain.CurrentScreen != (object)GameMain.ServerScreen && Slots[id] == null) {
            LoadSlotFromSmall(id);
        }
    }
    public static void ClearImagesG() {
        Images = null;
        SessionUtility.ReleaseMemory7();
    }
    public static void TrimSlotsC() {
        int count = 0;
        // Counting runs only on frames where FrameCounter is a multiple of 400. On other frames
        // count stays 0, so the reset below cannot fire.
        if (GameMain.FrameCounter % 400 == 0) {
            for (int i = 0; i < Slots.Length; i++) {
                if (Slots[i] != null) {
                    count++;
                    Slots[i].AdvanceFrameCountC();
                }
            }
        }
        // More than 200 live slots while the background scene is paused discards all of them.
        if (count > 200 && BackgroundScene.IsPaused) {
            Slots = new FrameRenderer[3000];
        }
    }
    public static void ParseRecordsG(sbyte[] data) {
        try {
            ResourceReader reader = new ResourceReader(RmsStorage.LoadRmsBytes("dataImage"));
            // The first short is the record count. Each record then follows as one byte for the
            // atlas index and four shorts.
            int count = reader.ReadShortTail();
            RecordTable = new int[count][];
            for (int i = 0; i < RecordTable.Length; i++) {
                RecordTable[i] = new int[5];
            }
            for (int i = 0; i < count; i++) {
                RecordTable[i][0] = reader.ReadByteValue();
                RecordTable[i][1] = reader.ReadShortTail();
                RecordTable[i][2] = reader.ReadShortTail();
                RecordTable[i][3] = reader.ReadShortTail();
                RecordTable[i][4] = reader.ReadShortTail();
                // Any of the four values at 256 or above nulls the row, which routes that id to
                // the slot path when drawing.
                if (RecordTable[i][1] >= 256 || RecordTable[i][3] >= 256 || RecordTable[i][2] >= 256 || RecordTable[i][4] >= 256) {
                    RecordTable[i] = null;
                }
            }
        } catch (System.Exception) {
        }
    }
}
