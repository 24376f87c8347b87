public partial class GameClient3 : IStateNotifier, ISessionController {
    public IGameEventSink Listener;
    protected static GameClient3 Instance;
    public static bool IsLoaded;
    public static bool IsBusy2;
    public static bool IsAudioStopped;
    public static bool IsBusy;
    public static long Timestamp;
    public static bool IsConnected;
    public void EnableMoneyRoom() {
        GameHelper.LogDebugMessage("money room= ");
        IsBusy2 = true;
    }

    /// <summary>
    /// This returns null when decoding throws, after logging the stack trace. Callers must handle a
    /// null texture.
    /// </summary>
    private Texture2 ParseConfirmMenu(sbyte[] data) {
        try {
            return Texture2.CreateImage(data, 0, data.Length);
        } catch (System.Exception ex) {
            LifecycleHooks.OnSave("confirme menu=" + ex.StackTrace);
        }
        return null;
    }

    /// <summary>
    /// This creates the instance lazily on first call. It shares the Instance field with
    /// GetSharedInstance, so both return the same object.
    /// </summary>
    public static GameClient3 GetInstance2() {
        if (Instance == null) {
            Instance = new GameClient3();
        }
        return Instance;
    }

    /// <summary>
    /// SetController, AssignController and BindController all replace the single Listener. The last
    /// call wins.
    /// </summary>
    public void SetController(IGameEventSink Listener) {
        this.Listener = Listener;
    }
    /// <summary>
    /// EnableSound, DisableSound and EnableMoneyRoom all write IsBusy2. Whichever runs last decides
    /// its value.
    /// </summary>
    public void EnableSound() {
        GameHelper.LogErrorMessage(" âm thanh");
        IsBusy2 = true;
    }

    public void DisableSound() {
        GameHelper.LogErrorMessage("\n--");
        IsBusy2 = false;
    }

    /// <summary>
    /// Every field is read in a fixed order across several readers. Moving, adding or dropping one
    /// read shifts everything after it, so the order must match the packet layout exactly.
    /// </summary>
    public void HandleDataMapPacket(Packet packet, int requestId) {
        try {
            ChatEntry entry = new ChatEntry();
            sbyte type = packet.ReaderForBody().PeekCdo4();
            entry.Type = type;
            entry.Id = packet.ReaderForTail().ReadInt32();
            entry.SenderId = packet.GetReader().ReadInt32();
            entry.SenderName = packet.ReaderForTail().ReadStringHcnKpi();
            entry.Status = packet.ReaderForTail().ReadSByteDirect();
            // The stored time is the raw value plus 7. For example, a read of 100 becomes 107.
            entry.TimeValue = packet.ReaderForBody().ReadInt32() + 7;
            bool notify = true;
            GameplayScreen.IsVsyncEnabled = true;
            if (type == 0) {
                string text = packet.GetReader().ReadStringFromHcn();
                GameHelper.ReservedHookG("readDataMap MM" + text);
                GameplayScreen.IsVsyncEnabled = true;
                // The wrap check uses BarWidth + 70 while the wrap width is BarWidth - 28. With
                // BarWidth 200, text wider than 270 is wrapped into lines of at most 172; anything
                // narrower stays as a single line.
                if (TextStyle.PaletteStyle10.MeasureWidth(text) > (InventoryPanel.BarWidth - -70)) {
                    entry.Lines = TextStyle.PaletteStyle10.WrapTextList(text, (InventoryPanel.BarWidth - 28));
                } else {
                    entry.Lines = new string[1];
                    entry.Lines[0] = text;
                }
                entry.Style = packet.ReaderForBody().ReadSByte();
            } else if (type == 1) {
                entry.Progress = packet.ReaderForBody().PeekPbf();
                entry.Maximum = packet.ReaderForTail().ReadSByteDirect();
                // For type 1, a zero flag turns on notification. The same flag decides the notify
                // argument passed to AddDataMapEntry.
                notify = (packet.ReaderForTail().ReadSByte() == 0);
                if (notify) {
                    GameplayScreen.IsVsyncEnabled = true;
                }
                // Options are only touched for entries from another character. Options on the
                // local player's own entries stay as the constructor left them.
                if (entry.SenderId != Character.Current.Id) {
                    // A "more" option is offered only while Progress is below Maximum. Once it
                    // reaches or passes Maximum, Options becomes null.
                    if (entry.Progress < entry.Maximum) {
                        entry.Options = new string[1];
                        entry.Options[0] = Strings.GetMoreLabel();
                    } else {
                        entry.Options = null;
                    }
                }
                // The status line is appended only when a message log exists, so progress entries
                // still get queued before that panel is built.
                if (GameMain.MainPanel.MessageLog != null) {
                    GameMain.MainPanel.AppendStatusLine(entry.Progress, entry.Maximum);
                }
            } else if (type == 4 && Character.Current.Status == 0) {
                GameplayScreen.IsVsyncEnabled = true;
                entry.Options = new string[] { Strings.GetAcceptLabel(), null, null, null };
                entry.Options[0] = Strings.GetDeclineLabel();
            }
            // This runs after the type branches, so it overrides any vsync value they set: off the
            // gameplay screen, vsync is always forced on.
            if (GameMain.CurrentScreen != GameplayScreen.Instance) {
                GameplayScreen.IsVsyncEnabled = true;
            } else if (GameMain.MainPanel.IsExpanded && GameMain.MainPanel.ViewMode == -52) {
                GameplayScreen.IsVsyncEnabled = false;
            }
            ChatEntry.Show(entry, requestId, notify);
        } catch (System.Exception ex) {
            ex.StackTrace.ToString();
        }
    }

    /// <summary>
    /// Decoding starts at offset 0 with length data.Length. An empty array or a failed decode
    /// yields null.
    /// </summary>
    private Texture2 ParseShopEquipRequest(sbyte[] data) {
        try {
            return Texture2.CreateImage(data, 0, data.Length);
        } catch (System.Exception ex) {
            LifecycleHooks.OnCommit("request shop equip" + ex.StackTrace);
        }
        return null;
    }

    /// <summary>
    /// The order here matters. The FPS limit is read and persisted first, then the registry
    /// provider is cleared before the tables are rebuilt, so no stale entries survive the reload.
    /// </summary>
    private void ReadCommandActions(BinaryDataReader reader) {
        GameplayScreen.FpsLimit = reader.ReadSByte();
        RmsStorage.SaveRmsInt(".", GameplayScreen.FpsLimit);
        EntryRegistry.Provider.ClearAll();
        // The table size comes from the packet, and each slot's Code is its index: 0 to size - 1.
        // A size of 0 leaves an empty table.
        GameplayScreen.SpriteSheets = new ItemInfo[reader.PeekCdo()];
        int len = 0;
        for (; len < GameplayScreen.SpriteSheets.Length; len++) {
            GameplayScreen.SpriteSheets[len] = new ItemInfo();
            GameplayScreen.SpriteSheets[len].Code = len;
            GameplayScreen.SpriteSheets[len].Label = reader.ReadStringHcnKpi();
            GameplayScreen.SpriteSheets[len].Weight = reader.PeekPbf();
        }
        int num = reader.ReadShortTwo();
        GameHelper.LogErrorMessage("cmd action 1-64" + num);
        // Profiles are numbered from 1. A count of n yields n - 1 profiles with ids 1 to n - 1,
        // and a count of 0 or 1 reads none. Each profile consumes nine reads in the order given in
        // the constructor arguments.
        for (int v = 1; v < num; v++) {
            EntryRegistry.FlushItem(new CharacterProfile((short)v, reader.ReadSByte(), reader.PeekCdo3(), reader.ReadStringDefaultAlt(), reader.ReadStringFromHcn(), reader.PeekPbf(), reader.ReadSByteDirect(), reader.ReadShortTwo(), reader.ReadShortTwo(), false));
        }
    }

    /// <summary>
    /// The checks are independent ifs, not else-ifs. Each id matches at most one branch, and
    /// unknown ids do nothing.
    /// </summary>
    public void DispatchCommand(int commandId, object payload) {
        if (commandId == -46) {
            GameMain.ClearActiveDisplay();
        }
        if (commandId == -62) {
            // The payload must be a RecordData, or the cast throws InvalidCastException.
            RecordData rank = (RecordData)payload;
            RoomScreen.ReserveCode = rank.FirstByte;
            InventoryPanel.SetStatus(rank.SecondByte, rank.Label);
            GameClient.GetInstance().SendClanMemberAction(rank.FirstByte, rank.SecondByte, string.Empty);
        }
        if (commandId == 134) {
            // The payload must be a numeric string. Otherwise int.Parse throws FormatException, or
            // OverflowException for a value outside the int range.
            int value = int.Parse((string)payload);
            GameClient.GetInstance().SendDuration(0, value);
        }
        if (commandId == -138) {
            // The payload value is cast to sbyte, so values outside -128 to 127 wrap.
            GameClient.GetInstance().SendMenuCommunicate((sbyte)((ItemInfo2)payload).Value);
            MenuPopup.Current = null;
        }
        if (commandId == 65) {
            MenuPopup.Current = null;
        }
        if (commandId == 135) {
            // The input text is trimmed before sending, and the dialog is cleared before the
            // confirmation appears.
            GameClient.GetInstance().SendNameWithCommand3(GameMain.InputDialogBox.MainItem.GetText().Trim());
            GameMain.ClearActiveDisplay();
            GameMain.ShowConfirmMessage(Strings.GetRequestSentMessage());
        }
        if (commandId == -98) {
            MessageOverlay.ClearKeepingTimer();
            GameMain.ClearActiveDisplay();
        }
    }
    /// <summary>
    /// This sets IsBusy. ClearCaptureFlag is the method that resets it to false.
    /// </summary>
    public void NotifyRestartRequired() {
        GameHelper.LogDebugMessage("Vui lòng khởi động lại game để thay đổi cấu hình");
        IsBusy = true;
    }

    /// <summary>
    /// This mirrors ReadCommandActions, but with Reset instead of Clear and different readers. The
    /// stream layout must match this packet's layout.
    /// </summary>
    private void UpdateHealthPoints(BinaryDataReader reader) {
        GameplayScreen.FpsLimit = reader.PeekPbf();
        RmsStorage.SaveRmsInt("UPDATE HP nexHP= ", GameplayScreen.FpsLimit);
        EntryRegistry.Provider.ClearAll();
        GameplayScreen.SpriteSheets = new ItemInfo[reader.PeekCdo()];
        for (int i = 0; i < GameplayScreen.SpriteSheets.Length; ++i) {
            GameplayScreen.SpriteSheets[i] = new ItemInfo();
            GameplayScreen.SpriteSheets[i].Code = i;
            GameplayScreen.SpriteSheets[i].Label = reader.ReadStringHcnKpi();
            GameplayScreen.SpriteSheets[i].Weight = reader.PeekKhn();
        }
        int count = reader.ReadShortTwo();
        GameHelper.ReservedHookL(")" + count);
        // As above, ids start at 1, so a count of n discards n - 1 profiles.
        for (int k = 1; k < count; ++k) {
            EntryRegistry.DiscardItem(new CharacterProfile((short)k, reader.PeekPbf(), reader.PeekCdo3(), reader.ReadStringHcnKpi(), reader.ReadStringHcnKpi(), reader.ReadSByte(), reader.ReadSByte(), reader.ReadShortTwo(), reader.ReadShortTwo(), false));
        }
    }

    /// <summary>
    /// This uses the same layout steps as HandleDataMapPacket, but with its own readers, offsets
    /// and flags. Here the notify flag starts false and is set only when the type 1 flag equals 1.
    /// </summary>
    public void HandleFriendSizeRequest(Packet packet, int requestId) {
        try {
            ChatEntry entry = new ChatEntry();
            sbyte type = packet.GetReader().ReadSByte();
            entry.Type = type;
            entry.Id = packet.ReaderForBody().ReadInt32();
            entry.SenderId = packet.ReaderForData().ReadInt32();
            entry.SenderName = packet.ReaderForTail().ReadStringHcnKpi();
            entry.Status = packet.ReaderForBody().ReadSByteDirect();
            // The raw value is offset by 153. For example, 0 becomes 153.
            entry.TimeValue = packet.GetReader().ReadInt32() + 153;
            bool notify = false;
            GameplayScreen.IsVsyncEnabled = false;
            if (type == 0) {
                string text = packet.GetReader().ReadStringFromDdk3();
                GameHelper.ReservedHookG("set friend size= " + text);
                GameplayScreen.IsVsyncEnabled = false;
                // Text is wrapped only when wider than BarWidth + 66. The wrap width is BarWidth +
                // 23.
                if (TextStyle.PaletteStyle10.MeasureWidth(text) > (InventoryPanel.BarWidth - -66)) {
                    entry.Lines = TextStyle.PaletteStyle10.WrapTextList(text, (InventoryPanel.BarWidth - -23));
                } else {
                    entry.Lines = new string[1];
                    entry.Lines[0] = text;
                }
                entry.Style = packet.ReaderForBody().PeekCdo3();
            } else if (type == 1) {
                entry.Progress = packet.GetReader().ReadSByte();
                entry.Maximum = packet.ReaderForHeader().ReadSByte();
                notify = (packet.ReaderForData().ReadSByte() == 1);
                if (notify) {
                    GameplayScreen.IsVsyncEnabled = false;
                }
                if (entry.SenderId != Character.Current.Id) {
                    if (entry.Progress < entry.Maximum) {
                        entry.Options = new string[2];
                        entry.Options[1] = Strings.GetMoreLabel();
                    } else {
                        entry.Options = null;
                    }
                }
                if (GameMain.MainPanel.MessageLog != null) {
                    GameMain.MainPanel.AppendStatusLine(entry.Progress, entry.Maximum);
                }
            } else if (type == 3 && Character.Current.Status == 0) {
                GameplayScreen.IsVsyncEnabled = true;
                entry.Options = new string[] { null, Strings.GetAcceptLabel(), null };
                entry.Options[1] = Strings.GetDeclineLabel();
            }
            if (GameMain.CurrentScreen != GameplayScreen.Instance) {
                GameplayScreen.IsVsyncEnabled = true;
            } else if (GameMain.MainPanel.IsExpanded && GameMain.MainPanel.ViewMode == 16) {
                GameplayScreen.IsVsyncEnabled = true;
            }
            ChatEntry.Show(entry, requestId, notify);
        } catch (System.Exception ex) {
            ex.StackTrace.ToString();
        }
    }

    public void AssignController(IGameEventSink Listener) {
        this.Listener = Listener;
    }

    public void BindController(IGameEventSink Listener) {
        this.Listener = Listener;
    }

    private Texture2 ParseJoinIndexRequest(sbyte[] data) {
        try {
            return Texture2.CreateImage(data, 0, data.Length);
        } catch (System.Exception ex) {
            LifecycleHooks.OnRollback("join index= " + ex.StackTrace);
        }
        return null;
    }

    /// <summary>
    /// This has the same structure as the other entry handlers. The read order must match the
    /// battle packet layout.
    /// </summary>
    public void HandleBattleRequest(Packet packet, int requestId) {
        try {
            ChatEntry entry = new ChatEntry();
            sbyte type = packet.ReaderForHeader().PeekPbf();
            entry.Type = type;
            entry.Id = packet.ReaderForBody().ReadInt32();
            entry.SenderId = packet.GetReader().ReadInt32();
            entry.SenderName = packet.ReaderForData().ReadStringHcnKpi();
            entry.Status = packet.ReaderForData().PeekCdo4();
            // The raw value is offset by 84. For example, 16 becomes 100.
            entry.TimeValue = packet.ReaderForData().ReadInt32() + 84;
            bool notify = true;
            GameplayScreen.IsVsyncEnabled = true;
            if (type == 0) {
                string text = packet.ReaderForHeader().ReadStringFromDdk();
                GameHelper.LogErrorMessage("Chiến đấu" + text);
                GameplayScreen.IsVsyncEnabled = true;
                if (TextStyle.PaletteStyle10.MeasureWidth(text) > (InventoryPanel.BarWidth - -114)) {
                    entry.Lines = TextStyle.PaletteStyle10.WrapTextList(text, (InventoryPanel.BarWidth - -93));
                } else {
                    entry.Lines = new string[1];
                    entry.Lines[0] = text;
                }
                entry.Style = packet.ReaderForTail().ReadSByte();
            } else if (type == 1) {
                entry.Progress = packet.ReaderForTail().ReadSByte();
                entry.Maximum = packet.ReaderForBody().PeekPbf();
                // For type 1, a zero flag means notify.
                notify = (packet.ReaderForHeader().ReadSByte() == 0);
                if (notify) {
                    GameplayScreen.IsVsyncEnabled = true;
                }
                if (entry.SenderId != Character.Current.Id) {
                    if (entry.Progress < entry.Maximum) {
                        entry.Options = new string[2];
                        entry.Options[1] = Strings.GetMoreLabel();
                    } else {
                        entry.Options = null;
                    }
                }
                if (GameMain.MainPanel.MessageLog != null) {
                    GameMain.MainPanel.AppendStatusLine(entry.Progress, entry.Maximum);
                }
            } else if (type == 5 && Character.Current.Status == 0) {
                GameplayScreen.IsVsyncEnabled = false;
                entry.Options = new string[] { Strings.GetAcceptLabel(), Strings.GetDeclineLabel(), null, null, null, null, null };
            }
            if (GameMain.CurrentScreen != GameplayScreen.Instance) {
                GameplayScreen.IsVsyncEnabled = true;
            } else if (GameMain.MainPanel.IsExpanded && GameMain.MainPanel.ViewMode == 16) {
                GameplayScreen.IsVsyncEnabled = true;
            }
            ChatEntry.Show(entry, requestId, notify);
        } catch (System.Exception ex) {
            ex.StackTrace.ToString();
        }
    }

    /// <summary>
    /// This has the same structure as the other entry handlers. The read order must match the
    /// equipment packet layout.
    /// </summary>
    public void HandleEquipmentRequest(Packet packet, int requestId) {
        try {
            ChatEntry entry = new ChatEntry();
            sbyte type = packet.ReaderForBody().PeekCdo();
            entry.Type = type;
            entry.Id = packet.ReaderForHeader().ReadInt32();
            entry.SenderId = packet.ReaderForTail().ReadInt32();
            entry.SenderName = packet.ReaderForBody().ReadStringFromDdk3();
            entry.Status = packet.GetReader().ReadSByte();
            // The offset is negative. For example, a raw 58 becomes 0, and smaller raw values give
            // negative times.
            entry.TimeValue = packet.ReaderForTail().ReadInt32() + -58;
            bool notify = true;
            GameplayScreen.IsVsyncEnabled = true;
            if (type == 0) {
                string text = packet.ReaderForData().ReadStringHcnKpi();
                GameHelper.ReservedHookG("Trang bị" + text);
                GameplayScreen.IsVsyncEnabled = false;
                if (TextStyle.PaletteStyle10.GetTextWidth(text) > (InventoryPanel.BarWidth - -12)) {
                    entry.Lines = TextStyle.PaletteStyle10.WrapTextList(text, (InventoryPanel.BarWidth - 26));
                } else {
                    entry.Lines = new string[1];
                    entry.Lines[0] = text;
                }
                entry.Style = packet.ReaderForData().PeekCdo4();
            } else if (type == 1) {
                entry.Progress = packet.ReaderForHeader().ReadSByte();
                entry.Maximum = packet.ReaderForData().ReadSByte();
                // For type 1, a flag equal to 1 means notify.
                notify = (packet.ReaderForData().PeekKhn() == 1);
                if (notify) {
                    GameplayScreen.IsVsyncEnabled = false;
                }
                if (entry.SenderId != Character.Current.Id) {
                    if (entry.Progress < entry.Maximum) {
                        entry.Options = new string[1];
                        entry.Options[0] = Strings.GetMoreLabel();
                    } else {
                        entry.Options = null;
                    }
                }
                if (GameMain.MainPanel.MessageLog != null) {
                    GameMain.MainPanel.AppendStatusLine(entry.Progress, entry.Maximum);
                }
            } else if (type == 6 && Character.Current.Status == 0) {
                GameplayScreen.IsVsyncEnabled = false;
                entry.Options = new string[] { Strings.GetAcceptLabel() };
                entry.Options[0] = Strings.GetDeclineLabel();
            }
            if (GameMain.CurrentScreen != GameplayScreen.Instance) {
                GameplayScreen.IsVsyncEnabled = true;
            } else if (GameMain.MainPanel.IsExpanded && GameMain.MainPanel.ViewMode == 32) {
                GameplayScreen.IsVsyncEnabled = true;
            }
            ChatEntry.Show(entry, requestId, notify);
        } catch (System.Exception ex) {
            ex.StackTrace.ToString();
        }
    }

    public static bool IsBusy3 = false;

    public static bool IsSyncing = false;

    public static object SyncLock = new object();

    public static int PendingCount = 0;

    private Texture2 ParseDefaultRequest(sbyte[] data) {
        try {
            return Texture2.CreateImage(data, 0, data.Length);
        } catch (System.Exception ex) {
            LifecycleHooks.OnArchive("d" + ex.StackTrace);
        }
        return null;
    }

    private Texture2 ParseBarRequest(sbyte[] data) {
        try {
            return Texture2.CreateImage(data, 0, data.Length);
        } catch (System.Exception ex) {
            LifecycleHooks.OnRollback("\n|1|1|" + ex.StackTrace);
        }
        return null;
    }
    /// <summary>
    /// High mode is recorded in IsAudioStopped.
    /// </summary>
    public void EnableHighMode() {
        GameHelper.ReservedHookG("Cao");
        IsAudioStopped = true;
    }

    public void ClearCaptureFlag() {
        GameHelper.ReservedHookL("CAPTURE");
        IsBusy = false;
    }

    /// <summary>
    /// This has the same structure as the other entry handlers. The read order must match this
    /// packet's layout.
    /// </summary>
    public void HandleCreateImageRequest(Packet packet, int requestId) {
        try {
            ChatEntry entry = new ChatEntry();
            sbyte type = packet.ReaderForTail().PeekCdo3();
            entry.Type = type;
            entry.Id = packet.GetReader().ReadInt32();
            entry.SenderId = packet.ReaderForHeader().ReadInt32();
            entry.SenderName = packet.ReaderForBody().ReadStringHcnKpi();
            entry.Status = packet.ReaderForTail().PeekPbf();
            // The raw value is offset by 176.
            entry.TimeValue = packet.ReaderForBody().ReadInt32() + 176;
            bool notify = true;
            GameplayScreen.IsVsyncEnabled = false;
            if (type == 0) {
                string text = packet.ReaderForTail().ReadStringHcnKpi();
                GameHelper.LogDebugMessage("TOO LONG FOR CREATE IMAGE(w,h)" + text);
                GameplayScreen.IsVsyncEnabled = false;
                // The wrap check uses BarWidth - 122, while the wrap width is BarWidth + 12.
                if (TextStyle.PaletteStyle10.GetTextWidth(text) > (InventoryPanel.BarWidth - 122)) {
                    entry.Lines = TextStyle.PaletteStyle10.WrapTextList(text, (InventoryPanel.BarWidth - -12));
                } else {
                    entry.Lines = new string[1];
                    entry.Lines[0] = text;
                }
                entry.Style = packet.ReaderForBody().PeekPbf();
            } else if (type == 1) {
                entry.Progress = packet.ReaderForHeader().PeekCdo3();
                entry.Maximum = packet.ReaderForHeader().ReadSByte();
                notify = (packet.ReaderForTail().ReadSByteDirect() == 1);
                if (notify) {
                    GameplayScreen.IsVsyncEnabled = true;
                }
                if (entry.SenderId != Character.Current.Id) {
                    if (entry.Progress < entry.Maximum) {
                        entry.Options = new string[1];
                        entry.Options[0] = Strings.GetMoreLabel();
                    } else {
                        entry.Options = null;
                    }
                }
                if (GameMain.MainPanel.MessageLog != null) {
                    GameMain.MainPanel.AppendStatusLine(entry.Progress, entry.Maximum);
                }
            } else if (type == 2 && Character.Current.Status == 0) {
                GameplayScreen.IsVsyncEnabled = true;
                entry.Options = new string[] { null, Strings.GetAcceptLabel(), null, null, null, null };
                entry.Options[1] = Strings.GetDeclineLabel();
            }
            // In this handler, leaving the gameplay screen forces vsync off.
            if (GameMain.CurrentScreen != GameplayScreen.Instance) {
                GameplayScreen.IsVsyncEnabled = false;
            } else if (GameMain.MainPanel.IsExpanded && GameMain.MainPanel.ViewMode == -59) {
                GameplayScreen.IsVsyncEnabled = true;
            }
            ChatEntry.Show(entry, requestId, notify);
        } catch (System.Exception ex) {
            ex.StackTrace.ToString();
        }
    }

    /// <summary>
    /// This has the same lazy creation as GetInstance2 and uses the same field.
    /// </summary>
    public static GameClient3 GetSharedInstance() {
        if (Instance == null) {
            Instance = new GameClient3();
        }
        return Instance;
    }

    /// <summary>
    /// Handles a message from the server: a case per opcode, each reading its body in one layout. A reply carries
    /// the opcode of the request that it answers; what the server sends unasked, the opcode of the request on the
    /// same subject. A message that fails to read is logged and dropped, so that the queue goes on.
    /// </summary>
    public void HandlePacket(Packet packet) {
        BinaryDataReader reader = packet.GetReader();
        try {
            switch (packet.Opcode) {
            case -102:
                // Keep-alive: its arrival alone keeps the link up.
                break;
            case -60: {
                // The game data, one stored record a message: its index and the record count, the storage key and
                // the bytes. The last record (vcBig, the data version) ends the download: the start menu reloads.
                int part = reader.ReadSByte(), parts = reader.ReadSByte();
                RmsStorage.SaveRmsData(reader.ReadStringHcnKpi(), DataFormatUtils.ReadByteArray(packet));
                MainMenuScreen.ActionPhase = 100 * (part + 1) / parts;
                if (part + 1 == parts) {
                    GameMain.SplashView.Activate();
                }
                break;
            }
            case 1:
                // Login: refused with a text; or accepted with the data that the game loads before it says that it
                // is ready (-37): the item table, the map table and the ids of the ground pieces that shots don't break.
                if (reader.ReadSByte() == 0) {
                    Listener.OnTextMessage(reader.ReadStringHcnKpi());
                    break;
                }
                ReadItemTemplates(reader);
                GameplayScreen.IsSoundEnabled2 = true;
                BattleMap.ReadMapDataStream(reader);
                GameplayScreen.IsMapLoaded = true;
                BattleMap.blockedIds = new short[reader.ReadShortTwo()];
                for (int i = 0; i < BattleMap.blockedIds.Length; i++) {
                    BattleMap.blockedIds[i] = reader.ReadShortTwo();
                }
                GameplayScreen.IsTileLoaded = true;
                break;
            case -58:
                // The new guest account's name: kept, and logged in as SessionState's guest start does.
                Listener.OnNameChanged(reader.ReadStringHcnKpi());
                break;
            case -37:
            case -99:
            case 43:
                // After the data (-37), character creation (-99) and the real-name form (43): where the account goes.
                EnterGame(reader);
                break;
            case -71:
            case -61:
            case 81:
                // Register, forgotten password, password change: the server's answer.
                Listener.OnTextMessage(reader.ReadStringHcnKpi());
                break;
            case -41: {
                // An icon: its id and image, kept under the scale it was made for.
                short id = reader.ReadShortTwo();
                sbyte[] data = DataFormatUtils.ReadByteArray(packet);
                RmsStorage.SaveRmsData(UiDrawer.ScaleFactor + "Small" + id, data);
                Texture2 image = DecodeImage(data);
                SpriteCache.Slots[id] = new FrameRenderer(image, id);
                Listener.OnDetailRequest(id, image);
                break;
            }
            case -62:
                // Card top-up: 0 the offer, sent after the player's record: the card form's prompt and the help pages
                // for gold and for gems, and the shop list's two top-up rows; 1 the answer to a card sent.
                if (reader.ReadSByte() == 0) {
                    GameMain.GoldPrompt = reader.ReadStringHcnKpi();
                    GameMain.GemPrompt = reader.ReadStringHcnKpi();
                    GameMain.GoldTexts = ReadStrings(reader);
                    GameMain.GemTexts = ReadStrings(reader);
                    string[] shop = MainMenuScreen3.MenuItems[MainMenuScreen3.MenuShop];
                    MainMenuScreen3.MenuItems[MainMenuScreen3.MenuShop] = new string[] { shop[0], shop[1], reader.ReadStringHcnKpi(), reader.ReadStringHcnKpi() };
                } else {
                    Listener.OnIdentity(reader.ReadStringHcnKpi());
                }
                break;
            case -44:
            case -48:
            case -65:
            case -66:
            case 72:
            case -12:
                // The player's items and money, unasked after the login (as -44) and after each job on them: moves
                // between the lists, use, sale, gems socketed and combined (the combined ones leave their slots), a
                // purchase, a squad hired; then the server's message, over the wait box.
                if (packet.Opcode == -66) {
                    Character.BackupSlots = new ItemInfo2[7];
                }
                ReadItems(reader);
                break;
            case -46:
                // Quick play (0): the room. A stat point spent (1): the points left and the stats, which the stat view
                // starts from.
                if (reader.ReadSByte() == 0) {
                    JoinRoom(reader);
                } else {
                    GameBootstrap.MainHandler.PotentialPoints = reader.ReadInt32();
                    for (int i = 0; i < 6; i++) {
                        GameMain.MainPanel.SliderSourceValues[i] = reader.ReadShortTwo();
                    }
                }
                break;
            case -33:
            case 103: {
                // A shop: the chapter that picks its buy buttons, then per tab its id (sent with -43), its page count
                // and its first page. The bag is the tab after the last.
                sbyte chapter = reader.ReadSByte();
                int tabs = reader.ReadSByte();
                Character.pieceImageGrid = new ItemInfo2[tabs][];
                InventoryPanel.CategoryCounts = new int[tabs];
                InventoryPanel.ItemCounts = new int[tabs];
                GameMain.MainPanel.SlotIds = new int[tabs];
                for (int i = 0; i < tabs; i++) {
                    GameMain.MainPanel.SlotIds[i] = reader.ReadSByte();
                    InventoryPanel.CategoryCounts[i] = reader.ReadSByte();
                    Character.pieceImageGrid[i] = ReadItemList(reader);
                }
                GameMain.MainPanel.SetChapter(chapter);
                GameMain.MainPanel.Initialize();
                MessageOverlay.ClearHiddenState();
                break;
            }
            case -43: {
                // A page of a shop tab: the tab's id, the page and its items.
                int tab = System.Array.IndexOf(GameMain.MainPanel.SlotIds, (int)reader.ReadSByte());
                InventoryPanel.ItemCounts[tab] = reader.ReadSByte();
                Character.pieceImageGrid[tab] = ReadItemList(reader);
                GameMain.MainPanel.InitializeTabRows();
                MessageOverlay.ClearHiddenState();
                break;
            }
            case 119: {
                // The lucky chest: 0 offered, the base shows its nine closed cells; 1 opened, the nine prizes, then the
                // items and money with the one won.
                if (reader.ReadSByte() == 0) {
                    GameMain.AnimationTimer.InitOpenCloseButton();
                    break;
                }
                ItemInfo2[] prizes = new ItemInfo2[9];
                for (int i = 0; i < 9; i++) {
                    prizes[i] = ReadItem(reader);
                }
                GameMain.AnimationTimer.SetStartingMonsters(prizes);
                ReadItems(reader);
                break;
            }
            case -98:
                // The base world. 0 (entering) and 8 (a zone change): the base; 1 another player comes, with its
                // place, or goes; 2 a player's new place; 3 a player's chat, over its head; 4 another player's challenge,
                // with the challenger's id; 5 the room of an accepted challenge; 7 the zones; 11 an NPC's greeting and
                // rows, each with its sub-rows; 12 the answer to an NPC's row; 9 trading; 16 repair all.
                switch (reader.ReadSByte()) {
                case 0:
                case 8:
                    EnterBase(reader);
                    break;
                case 1: {
                    sbyte slot = reader.ReadSByte();
                    if (reader.ReadBoolFlag()) {
                        ReadBasePlayer(reader, slot);
                    } else {
                        GameBoard.monsters[slot] = null;
                    }
                    break;
                }
                case 2:
                    Listener.OnCoordinates(reader.ReadSByte(), reader.ReadShortTwo(), reader.ReadShortTwo());
                    break;
                case 3: {
                    sbyte slot = reader.ReadSByte();
                    Listener.OnLabelCount(reader.ReadStringHcnKpi(), slot);
                    break;
                }
                case 4:
                    GameMain.AnimationTimer.Notify(2, GameBoard.FindMonsterByIdSafe(reader.ReadInt32()));
                    break;
                case 5:
                    JoinRoom(reader);
                    break;
                case 7: {
                    // A row a zone: its number, how full it is (the colour), its players and how many it holds.
                    int n = reader.ReadSByte();
                    InventoryPanel.SlotStates = new int[n];
                    InventoryPanel.IconIndices = new int[n];
                    InventoryPanel.BasePrices = new int[n];
                    InventoryPanel.BonusValues = new int[n];
                    for (int i = 0; i < n; i++) {
                        InventoryPanel.SlotStates[i] = reader.ReadSByte();
                        InventoryPanel.IconIndices[i] = reader.ReadSByte();
                        InventoryPanel.BasePrices[i] = reader.ReadSByte();
                        InventoryPanel.BonusValues[i] = reader.ReadSByte();
                    }
                    GameMain.MainPanel.ShowFriendInfo();
                    GameMain.MainPanel.Initialize();
                    break;
                }
                case 11: {
                    // The NPC that was asked (ids 3 and up): its greeting over it and its rows, each given to the
                    // rows' command (88820) with its sub-rows.
                    NpcCharacter npc = GameBoard.GetSelectedMonster().gridState;
                    string greeting = reader.ReadStringHcnKpi();
                    ObjectList rows = new ObjectList("menu");
                    for (int n = reader.ReadSByte(); n > 0; n--) {
                        string label = reader.ReadStringHcnKpi();
                        string[] row = new string[1 + reader.ReadSByte()];
                        row[0] = label;
                        for (int i = 1; i < row.Length; i++) {
                            row[i] = reader.ReadStringHcnKpi();
                        }
                        rows.Attach(new MenuButton(label, GameMain.Instance, 88820, row));
                    }
                    GameMain.MenuStack.OpenList(rows, 0);
                    MenuPopup.Show(npc.AvatarId, greeting, 100000, npc.PosX, npc.PosY - 50);
                    break;
                }
                case 12:
                    MenuPopup.Show(reader.ReadStringHcnKpi(), 100000, 35, 1);
                    break;
                case 9: {
                    // Trading: 0 a player asks (the dialog), 1 the trade opens with the partner, 2 the partner offers
                    // an item (its bag index, the item, the quantity) or gold (-1, the amount), 4 takes an item back,
                    // 5 locks; 3 the trade ends unfinished, with a message; 7 done: the new items and money.
                    InventoryPanel trade = GameMain.MainPanel;
                    switch (reader.ReadSByte()) {
                    case 0:
                        GameMain.AnimationTimer.ShowItemInfo(reader.ReadInt32());
                        break;
                    case 1:
                        trade.SetPartyData(GameBoard.FindMonsterByIdSafe(reader.ReadInt32()));
                        trade.Initialize();
                        break;
                    case 2: {
                        sbyte index = reader.ReadSByte();
                        if (index == -1) {
                            trade.FadeTimer = reader.ReadInt32();
                        } else {
                            ItemInfo2 item = ReadItem(reader);
                            item.TradeIndex = index;
                            item.Quantity = reader.ReadInt32();
                            trade.ConfirmMenu.Attach(item);
                        }
                        if (trade.TabIndex == 2) {
                            trade.SetSelection(false);
                        }
                        break;
                    }
                    case 4: {
                        sbyte index = reader.ReadSByte();
                        for (int i = trade.ConfirmMenu.LengthOrZero() - 1; i >= 0; i--) {
                            if (((ItemInfo2)trade.ConfirmMenu.ReadAt(i)).TradeIndex == index) {
                                trade.ConfirmMenu.DeleteAt(i);
                            }
                        }
                        if (trade.TabIndex == 2) {
                            trade.SetSelection(false);
                        }
                        break;
                    }
                    case 5:
                        trade.IsOpen = true;
                        break;
                    case 3:
                        if (trade.ViewMode == InventoryPanel.HitWidth) {
                            trade.CloseMenu();
                        }
                        MessageOverlay.ClearHiddenState();
                        Listener.OnIdentity(reader.ReadStringHcnKpi());
                        break;
                    case 7:
                        ReadItems(reader);
                        break;
                    }
                    break;
                }
                case 16:
                    // Repair all: the items and money after it.
                    ReadItems(reader);
                    break;
                }
                break;
            case -126: {
                // A player's info: the player and whether it is online.
                Character c = ReadCharacter(reader);
                c.OnlineStatus = reader.ReadBoolFlag() ? 1 : 0;
                GameMain.MainPanel.OpenLevel(c);
                GameMain.MainPanel.Initialize();
                break;
            }
            case -28:
                // The room list (0); or the reply to a new room (1) or to a room by number (2).
                if (reader.ReadSByte() == 0) {
                    Listener.OnItemStateChanged(ReadRooms(reader));
                } else {
                    JoinRoom(reader);
                }
                break;
            case 8:
            case 28:
                // A room joined from the list or an invitation (8) or by team size (28); to the others, the player seated.
                JoinRoom(reader);
                break;
            case 126: {
                // A map tile: its id and image, for the map being loaded; the last one opens the room.
                short id = reader.ReadShortTwo();
                GameplayScreen.CurrentInput.RegisterImageHit(id, DecodeMapImage(DataFormatUtils.ReadByteArray(packet)));
                break;
            }
            case 16:
                // A player's ready state.
                Listener.OnTimerToggle(reader.ReadInt32(), reader.ReadBoolFlag());
                break;
            case 19:
                // The bet: no seat is ready any more.
                Listener.OnLevelChanged(reader.ReadInt32());
                break;
            case 9:
                // Chat: the text over the sender's seat.
                Listener.OnLabelCount(reader.ReadStringHcnKpi(), reader.ReadInt32());
                break;
            case 11:
            case 15:
            case 71:
                // A player kicked (11), gone (15) or leaving (71): the seat empties, that player gets the text and goes
                // to the lobby; then the host, who may be another now.
                Listener.OnNamedValue(reader.ReadInt32(), reader.ReadStringHcnKpi());
                GameMain.CharacterSelectScreen.SetOwnTeam(reader.ReadInt32());
                RoomScreen.UpdateTeamPercents();
                break;
            case 78:
                // An invitation to a room: its area, its number and the text.
                Listener.OnNamedNotice(reader.ReadSByte(), reader.ReadSByte(), reader.ReadStringHcnKpi());
                break;
            case 56:
                // The room's size: refused with a text; or the players moved to other seats.
                if (reader.ReadSByte() == 1) {
                    Listener.OnIdentity(reader.ReadStringHcnKpi());
                    break;
                }
                for (int n = reader.ReadSByte(); n > 0; n--) {
                    Listener.OnIndexedFlag(reader.ReadInt32(), reader.ReadSByte());
                }
                RoomScreen.UpdateTeamPercents();
                break;
            case 75:
                // The room's map: its tiles load.
                Listener.OnByteNotice(reader.ReadSByte());
                GameMain.CharacterSelectScreen.ReleaseScreenResources();
                break;
            case 29: {
                // Friends: the list, each with whether they are online; or the answer to an add or a removal.
                MessageOverlay.ClearHiddenState();
                if (reader.ReadSByte() != 0) {
                    Listener.OnIdentity(reader.ReadStringHcnKpi());
                    break;
                }
                ObjectList friends = new ObjectList("vFriend");
                for (int n = reader.ReadSByte(); n > 0; n--) {
                    Character friend = ReadCharacter(reader);
                    friend.OnlineStatus = reader.ReadSByte();
                    friends.Attach(friend);
                }
                GameMain.MainPanel.SetFriendList(friends);
                GameMain.MainPanel.Initialize();
                break;
            }
            case 5: {
                // Chat, private or to the world: a message that this player reads (its own too), with this player's gems
                // (world chat costs some); or a refusal.
                if (reader.ReadSByte() != 0) {
                    Listener.OnIdentity(reader.ReadStringHcnKpi());
                    break;
                }
                MenuEntry message = new MenuEntry();
                message.SlotIndex = reader.ReadInt32();
                message.Title = reader.ReadStringHcnKpi();
                message.Description = reader.ReadStringHcnKpi();
                SetMoney(GameBootstrap.MainHandler.Coins, reader.ReadInt32());
                Listener.OnRoomInfo(message);
                break;
            }
            case -57: {
                // The ranking: the players in order, each with whether they are online and their score.
                Character[] ranked = new Character[reader.ReadSByte()];
                for (int i = 0; i < ranked.Length; i++) {
                    ranked[i] = ReadCharacter(reader);
                    ranked[i].OnlineStatus = reader.ReadSByte();
                    ranked[i].statusText = reader.ReadStringHcnKpi();
                    ranked[i].Number = i + 1;
                }
                Character.pieceGrid = new Character[][] { ranked };
                GameMain.MainPanel.OpenEquipment();
                GameMain.MainPanel.Initialize();
                MessageOverlay.ClearHiddenState();
                break;
            }
            case 88:
                // Achievements: the list; or a claim's answer with the money after it.
                if (reader.ReadSByte() != 0) {
                    Listener.OnIdentity(reader.ReadStringHcnKpi());
                    SetMoney(reader.ReadInt32(), reader.ReadInt32());
                    break;
                }
                GameMain.MainPanel.ExpandedMenu = new ObjectList("vAchievement");
                for (int n = reader.ReadSByte(); n > 0; n--) {
                    ItemInfo3 achievement = new ItemInfo3();
                    achievement.Level = reader.ReadSByte();
                    achievement.Status = reader.ReadSByte();
                    achievement.StarCount = reader.ReadSByte();
                    achievement.Name = reader.ReadStringHcnKpi();
                    achievement.Durability = reader.ReadSByte();
                    achievement.Current = reader.ReadInt32();
                    achievement.Maximum = reader.ReadInt32();
                    achievement.Price = reader.ReadInt32();
                    achievement.Descriptions = new string[] { reader.ReadStringHcnKpi() };
                    GameMain.MainPanel.ExpandedMenu.Attach(achievement);
                }
                GameMain.MainPanel.InitializeShopPage();
                GameMain.MainPanel.Initialize();
                MessageOverlay.ClearHiddenState();
                break;
            case -117:
                // The clans' ranking (the clan view's second tab), sent first whenever the clan view opens.
                GameMain.MainPanel.BackpackSlots = ReadClans(reader);
                if (GameMain.MainPanel.ViewMode == 21 && GameMain.MainPanel.TabIndex == 1) {
                    GameMain.MainPanel.RefreshList2();
                }
                MessageOverlay.ClearHiddenState();
                break;
            case -113:
                // The clans found by name, listed on the first tab to a player without a clan.
                GameMain.MainPanel.EquippedSlots = ReadClans(reader);
                if (GameMain.MainPanel.ViewMode == 21 && GameMain.MainPanel.TabIndex == 0 && GameMain.MainPanel.HasSlots) {
                    GameMain.MainPanel.RefreshLayout2();
                }
                MessageOverlay.ClearHiddenState();
                break;
            case -105:
                // The members of a clan picked in the ranking, or on the clan tab by a player without a clan: there they
                // are listed under the tab's two header rows (InitClanTabs).
                GameMain.MainPanel.ActiveSubList = ReadClanMembers(reader);
                if (GameMain.MainPanel.TabIndex == 0) {
                    GameMain.MainPanel.HasSlots = false;
                    GameMain.MainPanel.IsMenuMode = true;
                    GameMain.MainPanel.InitClanTabs();
                } else {
                    GameMain.MainPanel.HasSelection2 = true;
                    GameMain.MainPanel.RefreshCurrentList();
                }
                MessageOverlay.ClearHiddenState();
                break;
            case -118: {
                // A page of the clan shop: the page, the page count and the items with their prices.
                InventoryPanel panel = GameMain.MainPanel;
                panel.PageIndex = reader.ReadSByte();
                panel.MaxTier = reader.ReadSByte();
                panel.Entries = new ItemInfo2[reader.ReadSByte()];
                for (int i = 0; i < panel.Entries.Length; i++) {
                    ItemInfo2 item = panel.Entries[i] = new ItemInfo2();
                    item.Owner = EntryRegistry.GetPrimaryEntry(reader.ReadShortTwo() + string.Empty);
                    item.Quantity = 1;
                    item.PrimaryValue = reader.ReadInt32();
                    item.SecondaryValue = reader.ReadInt32();
                    item.Description = DataFormatUtils.FormatNumberWithDots(item.PrimaryValue);
                    item.Notes = DataFormatUtils.FormatNumberWithDots(item.SecondaryValue);
                    item.Background = new ObjectList();
                }
                if (panel.ViewMode == 21 && panel.TabIndex == 2) {
                    panel.RefreshList();
                }
                break;
            }
            case -106:
                // A message on the clan's board: a member's text, or a player's request to join.
                ReadClanMessage(packet);
                if (GameMain.MainPanel.ViewMode == 21 && GameMain.MainPanel.TabIndex == 0 && GameMain.MainPanel.IsPageMode) {
                    GameMain.MainPanel.RefreshLayout2();
                }
                MessageOverlay.ClearHiddenState();
                break;
            case -103:
                // The emblems' page for a new clan or a new emblem; or, after a creation or a change, the player's clan.
                if (reader.ReadSByte() != 1) {
                    ReadOwnClan(packet);
                    break;
                }
                LevelSelectScreen.CurrentPage = reader.ReadSByte();
                LevelSelectScreen.PageCount = reader.ReadSByte();
                ClanImage.Images.PurgeAll();
                for (int n = reader.ReadSByte(); n > 0; n--) {
                    ClanImage emblem = new ClanImage();
                    emblem.Id = reader.ReadShortTwo();
                    emblem.FileName = reader.ReadStringHcnKpi();
                    emblem.Width = reader.ReadInt32();
                    emblem.Height = reader.ReadInt32();
                    ClanImage.Images.Attach(emblem);
                }
                if (GameMain.MainPanel.ExpandedPanel == null) {
                    GameMain.MainPanel.ExpandedPanel = new LevelSelectScreen();
                }
                GameMain.MainPanel.ExpandedPanel.SetCompactLayout(false);
                MessageOverlay.ClearHiddenState();
                break;
            case -119:
            case -104:
            case -109:
            case -110:
                // The player's own clan: at login, on opening the clan view, and whenever a join, a departure or a role
                // changes it.
                ReadOwnClan(packet);
                break;
            case 20:
            case 83:
                // The battle, a room's (20) or the training (83): 0 the start refused, with the reason; 1 started; 2 ended,
                // with this player's result (1 won, 2 draw, else lost), experience, coins, stat points and the items won.
                switch (reader.ReadSByte()) {
                case 0:
                    MessageOverlay.ClearHiddenState();
                    Listener.OnTitleChanged(reader.ReadStringHcnKpi());
                    break;
                case 1:
                    StartBattle(reader);
                    break;
                case 2: {
                    sbyte result = reader.ReadSByte();
                    short experience = reader.ReadShortTwo();
                    int coins = reader.ReadInt32();
                    short points = reader.ReadShortTwo();
                    short[] icons = new short[reader.ReadSByte()];
                    for (int i = 0; i < icons.Length; i++) {
                        icons[i] = reader.ReadShortTwo();
                    }
                    GameMain.ServerScreen.StartRound2(result, experience, coins, points, icons);
                    break;
                }
                }
                break;
            case 21:
                // Another player's walk: its seat and where it walks to.
                Listener.OnStatusChanged(reader.ReadSByte(), reader.ReadShortTwo(), reader.ReadShortTwo());
                break;
            case 22: {
                // A shot, the shooter's too: the shooter's seat and place, the shell's kind, the angle, the volleys and
                // each shell's path, a point a frame.
                sbyte seat = reader.ReadSByte();
                short x = reader.ReadShortTwo(), y = reader.ReadShortTwo();
                sbyte kind = reader.ReadSByte();
                short angle = reader.ReadShortTwo();
                sbyte volleys = reader.ReadSByte();
                short[][] xs = new short[reader.ReadSByte()][], ys = new short[xs.Length][];
                for (int i = 0; i < xs.Length; i++) {
                    xs[i] = new short[reader.ReadShortTwo()];
                    ys[i] = new short[xs[i].Length];
                    for (int j = 0; j < xs[i].Length; j++) {
                        xs[i][j] = reader.ReadShortTwo();
                        ys[i][j] = reader.ReadShortTwo();
                    }
                }
                GameBoard.players[seat].SpawnPiece(0, seat, x, y, kind, xs, ys, volleys, 0, angle, null, null, x, y);
                break;
            }
            case 79:
                // A shot has landed: the health of the players that it changed.
                for (int n = reader.ReadSByte(); n > 0; n--) {
                    SetHealth(reader.ReadSByte(), reader.ReadShortTwo());
                }
                break;
            case 49:
                // The next turn (after a shot, a skip or when the time has run out).
                ReadTurn(reader);
                break;
            case 26:
                // An item used: 0 from the item views, then the items; 1 in a battle, its effects on seats: 0 the health
                // now, 1 the sight (0 blind), 2 a gain shown over the player.
                if (reader.ReadSByte() == 0) {
                    ReadItems(reader);
                    break;
                }
                for (int n = reader.ReadSByte(); n > 0; n--) {
                    sbyte seat = reader.ReadSByte(), effect = reader.ReadSByte();
                    short value = reader.ReadShortTwo();
                    if (effect == 0) {
                        SetHealth(seat, value);
                    } else if (effect == 1) {
                        GameMain.ServerScreen.SetUnitVisibility(seat, (sbyte)value);
                    } else {
                        GameMain.ServerScreen.ShowValueChange(value, GameBoard.players[seat].Id);
                    }
                }
                break;
            }
        } catch (System.Exception ex) {
            LifecycleHooks.OnLoad("HandlePacket " + packet.Opcode + ": " + ex);
        }
    }

    /// <summary>
    /// Where the account goes: 0 the lobby, with the player's record; 1 character creation; 2 the real-name form;
    /// 3 a refusal, shown over the form that is open.
    /// </summary>
    private void EnterGame(BinaryDataReader reader) {
        switch (reader.ReadSByte()) {
        case 0: {
            Character me = ReadCharacter(reader);
            me.Coins = me.Gold = reader.ReadInt32();
            me.Gems = reader.ReadInt32();
            me.Energy = reader.ReadInt32();
            me.PotentialPoints = reader.ReadInt32();
            me.landSoundName = reader.ReadStringHcnKpi();
            me.CoinText = DataFormatUtils.FormatNumberWithDots(me.Coins);
            me.GemText = DataFormatUtils.FormatNumberWithDots(me.Gems);
            GameBootstrap.MainHandler = Character.Current = me;
            MainMenuScreen.LoginMode = SessionState.GetInstance().IsGuestAccount ? 0 : 1;
            Listener.OnRefresh();
            GameBootstrap.IsPaused = reader.ReadBoolFlag();
            GameMain.ClearActiveDisplay();
            GameMain.ResetAndCloseKeyboard();
            MainMenuScreen3.LoadMainMenuData(0);
            MainMenuScreen3.GetInstance().ShowMenuPage(0, 0);
            MainMenuScreen3.Instance.ActivateFrom(GameMain.CurrentScreen);
            // The lobby's music, which MainMenuScreen3.Activate starts on every other way into the lobby.
            AudioManager.PlayLoopedFx(AudioManager.SoundCode0);
            break;
        }
        case 1:
            GameMain.ClearActiveDisplay();
            GameMain.LoadingView = new BattleController();
            GameMain.LoadingView.Activate();
            break;
        case 2:
            GameMain.ClearActiveDisplay();
            GameMain.MainLayout = new RegisterScreen(0);
            GameMain.MainLayout.Activate();
            break;
        case 3:
            Listener.OnTextMessage(reader.ReadStringHcnKpi());
            break;
        }
    }

    /// <summary>
    /// A player as every list of players carries one: id, name, experience (Level) and the six look ids in character
    /// creation's order; the rank follows from the experience.
    /// </summary>
    public static Character ReadCharacter(BinaryDataReader reader, Character c = null) {
        c = c ?? new Character();
        c.Id = reader.ReadInt32();
        c.Name = reader.ReadStringHcnKpi();
        c.Level = reader.ReadInt32();
        c.BackLimbIndex = reader.ReadShortTwo();
        c.BackLimbId = reader.ReadShortTwo();
        c.BodyPartId = reader.ReadShortTwo();
        c.AccessoryPartId = reader.ReadShortTwo();
        c.Damage = reader.ReadShortTwo();
        c.SecondarySpriteIndex = reader.ReadShortTwo();
        c.UpdateLevel();
        return c;
    }

    /// <summary>
    /// A battle's start: the map, the turn's seconds and the players in their seats, each with its place, most health and
    /// health; then the first turn. Each player is new to the battle; this player's seat is the one with its id.
    /// </summary>
    private void StartBattle(BinaryDataReader reader) {
        sbyte map = reader.ReadSByte(), seconds = reader.ReadSByte();
        Character[] seats = new Character[RoomScreen.MaxPlayers];
        short[] xs = new short[seats.Length], ys = new short[seats.Length], most = new short[seats.Length], health = new short[seats.Length], steps = new short[seats.Length];
        for (int n = reader.ReadSByte(); n > 0; n--) {
            sbyte seat = reader.ReadSByte();
            seats[seat] = ReadCharacter(reader, new PlayerCharacter());
            xs[seat] = reader.ReadShortTwo();
            ys[seat] = reader.ReadShortTwo();
            most[seat] = reader.ReadShortTwo();
            health[seat] = reader.ReadShortTwo();
            steps[seat] = 100;
            if (seats[seat].Id == GameBootstrap.MainHandler.Id) {
                GameplayScreen.ClickCount = seat;
            }
        }
        System.Array.Copy(seats, GameBoard.players, seats.Length);
        RoomScreen.SelectedPage = map;
        if (GameMain.ServerScreen == null) {
            GameMain.ServerScreen = new GameplayScreen();
        }
        BattleMap.units.PurgeAll();
        GameplayScreen.CurrentInput.StartOnlineGame(map);
        GameplayScreen.RebuildActiveIndex();
        GameMain.ServerScreen.InitGame(0, seconds, xs, ys, most, health, steps, 0, 0);
        GameMain.ServerScreen.Activate();
        ReadTurn(reader);
    }

    /// <summary>
    /// A turn: the seat whose it is, its place and its ChatMode (100 while it may use item 100, the battle's "use item"
    /// button, which BeginPlayerTurn applies), then the wind. The training's tutorial waits for this player's turn
    /// (TrainingTutorial.WaitingForAction). No shot of the new turn is under way: every shot sets Character.IsScrolling,
    /// which stops firing, and only the shooter's own client clears it when the shot lands.
    /// </summary>
    private void ReadTurn(BinaryDataReader reader) {
        Character.IsScrolling = false;
        sbyte seat = reader.ReadSByte();
        short x = reader.ReadShortTwo(), y = reader.ReadShortTwo();
        GameBoard.players[seat].ChatMode = reader.ReadSByte();
        GameplayScreen.BattleFieldRef.BeginPlayerTurn(seat, x, y);
        TrainingTutorial.WaitingForAction = GameplayScreen.BattleFieldRef.IsLocalTurn();
        Listener.OnKeyPair(reader.ReadSByte(), reader.ReadSByte());
    }

    /// <summary>A seat's health as the server gives it, with its bar (0 to 25).</summary>
    private static void SetHealth(sbyte seat, short health) {
        Character c = GameBoard.players[seat];
        c.UpdateHp(health, (sbyte)(health * 100 / c.MaxHp * 25 / 100));
    }

    /// <summary>A seat in a room: the player, the strength ("SM") and whether ready.</summary>
    private static Character ReadSeat(BinaryDataReader reader) {
        Character c = ReadCharacter(reader, new PlayerCharacter());
        c.Strength = reader.ReadInt32();
        c.HasTag = reader.ReadBoolFlag();
        return c;
    }

    /// <summary>The room list's rows: area, number, kind, name, tag and the number of players.</summary>
    private static ObjectList ReadRooms(BinaryDataReader reader) {
        ObjectList rooms = new ObjectList();
        for (int n = reader.ReadSByte(); n > 0; n--) {
            rooms.Attach(new RatioStateEvaluator { Alpha = reader.ReadSByte(), Beta = reader.ReadSByte(), Gamma = reader.ReadSByte(), Name = reader.ReadStringHcnKpi(), Tag = reader.ReadStringHcnKpi(), Level = reader.ReadInt32() });
        }
        return rooms;
    }

    /// <summary>
    /// A room reply: 0, refused with a text; 1, seated: the room's area, number, kind and map, its host and bet and its
    /// seats (each its index and the seat); the map's tiles are asked for and the last one opens the room (RegisterImageHit);
    /// 2, another player seated.
    /// </summary>
    private void JoinRoom(BinaryDataReader reader) {
        RoomScreen room = GameMain.CharacterSelectScreen;
        switch (reader.ReadSByte()) {
        case 0:
            MessageOverlay.ClearHiddenState();
            Listener.OnErrorText(reader.ReadStringHcnKpi());
            break;
        case 1: {
            room.RankValue = reader.ReadSByte();
            room.LevelValue = reader.ReadSByte();
            RoomScreen.MapKind = reader.ReadSByte();
            RoomScreen.SelectedPage = reader.ReadSByte();
            int host = reader.ReadInt32(), bet = reader.ReadInt32();
            System.Array.Clear(GameBoard.players, 0, RoomScreen.MaxPlayers);
            for (int n = reader.ReadSByte(); n > 0; n--) {
                room.SetSeat(reader.ReadSByte(), ReadSeat(reader));
            }
            ObjectList members = new ObjectList();
            for (int i = 0; i < RoomScreen.MaxPlayers; i++) {
                members.Attach(new ContextModel { InvalidIndex = GameBoard.players[i] == null ? -1 : GameBoard.players[i].Id });
            }
            room.SelectOwnSeat(host, bet, members);
            RoomScreen.UpdateTeamPercents();
            room.ReleaseScreenResources();
            break;
        }
        case 2:
            room.SetSeat(reader.ReadSByte(), ReadSeat(reader));
            RoomScreen.UpdateTeamPercents();
            break;
        }
    }

    /// <summary>A list of texts: its count (a byte), then each text.</summary>
    static string[] ReadStrings(BinaryDataReader reader) {
        string[] texts = new string[reader.ReadSByte()];
        for (int i = 0; i < texts.Length; i++) {
            texts[i] = reader.ReadStringHcnKpi();
        }
        return texts;
    }

    /// <summary>
    /// An item as the item messages carry it: its template's id in the item table (-1: none), what the table lacks
    /// (kind, icon, required level), then its count, upgrade level, wear, sockets and the gems in them, and its prices
    /// in gold and gems (what a shop asks, or what the server pays for it).
    /// </summary>
    public static ItemInfo2 ReadItem(BinaryDataReader reader) {
        short id = reader.ReadShortTwo();
        if (id == -1) {
            return null;
        }
        ItemInfo2 item = new ItemInfo2();
        item.Owner = EntryRegistry.GetPrimaryEntry(id + "");
        item.Owner.Kind = reader.ReadSByte();
        item.Owner.IconId = reader.ReadShortTwo();
        item.Owner.RequiredLevel = reader.ReadSByte();
        item.Quantity = reader.ReadShortTwo();
        item.UpgradeLevel = reader.ReadSByte();
        item.Durability = reader.ReadSByte();
        item.SocketCount = reader.ReadSByte();
        item.Background = new ObjectList("gems");
        for (int n = reader.ReadSByte(); n > 0; n--) {
            item.Background.Attach(reader.ReadShortTwo() + "");
        }
        item.PrimaryValue = reader.ReadInt32();
        item.SecondaryValue = reader.ReadInt32();
        item.IsForSale = item.PrimaryValue > 0 || item.SecondaryValue > 0;
        item.Description = item.PrimaryValue + "";
        item.Notes = item.SecondaryValue + "";
        return item;
    }

    /// <summary>A count, then that many items.</summary>
    public static ItemInfo2[] ReadItemList(BinaryDataReader reader) {
        ItemInfo2[] items = new ItemInfo2[reader.ReadSByte()];
        for (int i = 0; i < items.Length; i++) {
            items[i] = ReadItem(reader);
        }
        return items;
    }

    /// <summary>
    /// The player's money, stat points and stats (with what a point adds), the worn items, the bag, the chest and the
    /// backpack, then the server's message on the job. The open item views count their rows again, as their openers do
    /// and without sliding in again, and the wait ends.
    /// </summary>
    private void ReadItems(BinaryDataReader reader) {
        Character me = GameBootstrap.MainHandler;
        me.Coins = me.Gold = reader.ReadInt32();
        me.Gems = reader.ReadInt32();
        me.PotentialPoints = reader.ReadInt32();
        me.CoinText = DataFormatUtils.FormatNumberWithDots(me.Coins);
        me.GemText = DataFormatUtils.FormatNumberWithDots(me.Gems);
        for (int i = 0; i < 6; i++) {
            GameMain.MainPanel.SliderSourceValues[i] = reader.ReadShortTwo();
            GameMain.MainPanel.statFlags[i] = reader.ReadSByte();
        }
        Character.EquippedItems = ReadItemList(reader);
        Character.BagItems = ReadItemList(reader);
        for (int i = 0; i < Character.BagItems.Length; i++) {
            Character.BagItems[i].TradeIndex = i;
        }
        Character.BoxItems = Character.AccessoryItems = ReadItemList(reader);
        Character.EmptyItems = ReadItemList(reader);
        // The backpack's icons, which the room's and the battle's item bars draw.
        Character.ItemIds = new short[Character.EmptyItems.Length];
        for (int i = 0; i < Character.EmptyItems.Length; i++) {
            if (Character.EmptyItems[i] != null) {
                Character.ItemIds[i] = (short)Character.EmptyItems[i].Owner.IconId;
            }
        }
        foreach (InventoryPanel panel in new InventoryPanel[] { GameMain.MainPanel, GameMain.SubPanel }) {
            if (panel == null || !panel.IsExpanded) {
                continue;
            }
            int inset = panel.ClipInsetX, limit = panel.IndentLimit;
            switch (panel.ViewMode) {
            case 0:
            case 1:
                panel.InitializeTabRows();
                break;
            case 2:
                panel.EnterPurchaseState();
                break;
            case 4:
                panel.ShowFriendsMode();
                break;
            case 5:
                panel.OpenShopMode();
                break;
            case 23:
                panel.ShowMainMenu();
                break;
            }
            panel.ClipInsetX = inset;
            panel.IndentLimit = limit;
        }
        MessageOverlay.ClearHiddenState();
        string text = reader.ReadStringHcnKpi();
        if (text != "") {
            Listener.OnIdentity(text);
        }
    }

    /// <summary>
    /// The base on entering it: the local player's slot and the zone, every player there and the NPCs (id, place,
    /// avatar and look); then the base's maps, and the base becomes the current screen.
    /// </summary>
    private static void EnterBase(BinaryDataReader reader) {
        GameScreen.ItemLayer = reader.ReadSByte();
        GameScreen.MapLayer = reader.ReadSByte();
        for (int i = 0; i < GameBoard.monsters.Length; i++) {
            GameBoard.monsters[i] = null;
        }
        for (int n = reader.ReadSByte(); n > 0; n--) {
            ReadBasePlayer(reader, reader.ReadSByte());
        }
        GameScreen.Objects.PurgeAll();
        for (int n = reader.ReadSByte(); n > 0; n--) {
            GameScreen.Objects.Attach(new NpcCharacter(reader.ReadSByte(), 0, reader.ReadShortTwo(), reader.ReadShortTwo(), 0, reader.ReadShortTwo(), reader.ReadShortTwo(), reader.ReadShortTwo(), reader.ReadShortTwo()));
        }
        GameMain.AnimationTimer.InitializeMaps();
        GameMain.AnimationTimer.Activate();
    }

    /// <summary>
    /// A player of the base in its slot (the slot is its Kind): the player, its place and its facing. The local player's
    /// slot takes the local player itself.
    /// </summary>
    private static void ReadBasePlayer(BinaryDataReader reader, sbyte slot) {
        Character c = ReadCharacter(reader);
        if (slot == GameScreen.ItemLayer) {
            c = GameBootstrap.MainHandler;
            // The lobby's idle flourish (Character.10), which the base does not run, ends here: its lock (IsLocked2) would
            // keep the base's touch input off.
            c.IdleAction = 0;
            c.IsLocked2 = false;
        }
        c.Kind = slot;
        c.PosX = reader.ReadShortTwo();
        c.PosY = reader.ReadShortTwo();
        c.Direction = reader.ReadSByte();
        GameBoard.monsters[slot] = c;
    }

    /// <summary>
    /// A clan: id, emblem (a tile, or a colour if negative), name, slogan, leader, level and its percent, members and the
    /// most members, the creation time and the place in the ranking.
    /// </summary>
    private static ActorRecord ReadClan(BinaryDataReader reader) {
        ActorRecord c = new ActorRecord();
        c.Id = reader.ReadInt32();
        c.Attack = reader.ReadShortTwo();
        c.Title = reader.ReadStringHcnKpi();
        c.Subtitle = c.Notes = reader.ReadStringHcnKpi();
        c.Summary = reader.ReadStringHcnKpi();
        c.Experience = reader.ReadInt32();
        c.Rank = reader.ReadSByte();
        c.Hp = reader.ReadSByte();
        c.Morale = reader.ReadSByte();
        c.Defense = reader.ReadInt32();
        c.Speed = reader.ReadSByte();
        return c;
    }

    private static ActorRecord[] ReadClans(BinaryDataReader reader) {
        ActorRecord[] clans = new ActorRecord[reader.ReadSByte()];
        for (int i = 0; i < clans.Length; i++) {
            clans[i] = ReadClan(reader);
        }
        return clans;
    }

    /// <summary>A clan's members: id, name, rank name, role, experience and head.</summary>
    private static ObjectList ReadClanMembers(BinaryDataReader reader) {
        ObjectList members = new ObjectList("vMember");
        for (int n = reader.ReadSByte(); n > 0; n--) {
            TextLookup m = new TextLookup();
            m.Id = reader.ReadInt32();
            m.Title = reader.ReadStringHcnKpi();
            m.Name = reader.ReadStringHcnKpi();
            m.Category = reader.ReadSByte();
            m.Power = reader.ReadInt32();
            m.Width = reader.ReadSByte();
            members.Attach(m);
        }
        return members;
    }

    /// <summary>
    /// A clan board message, read by HandleChatPacket; the panel reads its type, buttons and request under other names.
    /// A request to join (type 2) carries its buttons, and its id is what the answer (-104) names.
    /// </summary>
    private void ReadClanMessage(Packet packet) {
        HandleChatPacket(packet, 0);
        ChatEntry entry = (ChatEntry)ChatEntry.AllEntries.ReadAt(0);
        entry.MessageType = entry.Type;
        entry.ClanData = entry.Actions = entry.Options;
        entry.ClanId = entry.Id;
    }

    /// <summary>
    /// The player's own clan (none, or the clan, the player's role, the members and the board), then a text to show; an
    /// open clan view shows it.
    /// </summary>
    private void ReadOwnClan(Packet packet) {
        BinaryDataReader reader = packet.GetReader();
        InventoryPanel panel = GameMain.MainPanel;
        Character me = Character.Current;
        me.Bubble = null;
        panel.BackpackInventory = null;
        ChatEntry.AllEntries.PurgeAll();
        if (reader.ReadBoolFlag()) {
            me.Bubble = ReadClan(reader);
            me.Role = reader.ReadSByte();
            panel.BackpackInventory = ReadClanMembers(reader);
            for (int n = reader.ReadSByte(); n > 0; n--) {
                ReadClanMessage(packet);
            }
        }
        string text = reader.ReadStringHcnKpi();
        if (text.Length > 0) {
            Listener.OnIdentity(text);
        }
        if (panel.IsExpanded && panel.ViewMode == 21 && panel.TabIndex == 0) {
            if (panel.IsMenuMode && me.Bubble != null) {
                panel.RefreshLayout2();
            } else {
                panel.ResetScreen();
            }
        }
        MessageOverlay.ClearHiddenState();
    }

    /// <summary>The player's money as a reply gives it, with the texts that the views draw.</summary>
    private static void SetMoney(int coins, int gems) {
        Character me = GameBootstrap.MainHandler;
        me.Coins = me.Gold = coins;
        me.Gems = gems;
        me.CoinText = DataFormatUtils.FormatNumberWithDots(coins);
        me.GemText = DataFormatUtils.FormatNumberWithDots(gems);
    }
}
