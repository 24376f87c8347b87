/*
 * Reads several server replies into shared static game and UI state, turns numbered menu commands
 * into requests sent through GameClient.GetInstance(), and keeps one lazily created shared
 * instance plus a few busy and audio flags. ParseRockEffectPacket, ReceiveRoomList and
 * ReceiveBulletList share one pattern: store a value in GameplayScreen.FpsLimit and persist it
 * with RmsStorage, clear EntryRegistry.Provider, rebuild GameplayScreen.SpriteSheets from a length
 * prefix, then read a count and pass one CharacterProfile per index to EntryRegistry. The
 * Handle*Reply methods fill a ChatEntry from header fields, branch on its kind byte, settle
 * GameplayScreen.IsVsyncEnabled and pass the entry to ChatEntry.Show. Every read is positional, so
 * the order of read calls must match the incoming layout.
 */
using System.Collections.Generic;

public partial class GameClient3 : IStateNotifier, ISessionController
{
	/// <summary>
	/// The order of the read calls below is the field order in the data, so moving any call shifts
	/// every later field into the wrong slot.
	/// </summary>
	private void ParseRockEffectPacket(BinaryDataReader reader)
	{
		GameplayScreen.FpsLimit = reader.PeekPbf();
		RmsStorage.SaveRmsInt("/eff/rock2.png", GameplayScreen.FpsLimit);
		EntryRegistry.Provider.ClearAll();
		// The array length is a signed byte, and C# throws OverflowException when an array is
		// created with a negative size.
		GameplayScreen.SpriteSheets = new ItemInfo[reader.ReadSByte()];
		// Filling starts at index 1, so slot 0 stays null; a length of 4 fills indexes 1 to 3.
		for (int i = 1; i < GameplayScreen.SpriteSheets.Length; i++)
		{
			GameplayScreen.SpriteSheets[i] = new ItemInfo();
			GameplayScreen.SpriteSheets[i].Code = i;
			GameplayScreen.SpriteSheets[i].Label = reader.ReadStringHcnKpi();
			GameplayScreen.SpriteSheets[i].Weight = reader.ReadSByte();
		}
		int num = reader.ReadShortTwo();
		GameHelper.LogDebugMessage("Hủy đính" + num);
		// Codes run from 1 to num - 1, so num = 5 registers four profiles with codes 1 to 4, and
		// num of 1 or less reads nothing.
		for (int j = 1; j < num; j++)
		{
			// C# evaluates arguments left to right, so the reads happen in the order of the
			// constructor parameters.
			EntryRegistry.DiscardItem(new CharacterProfile((short)j, reader.PeekCdo(), reader.ReadSByte(), reader.ReadStringHcnKpi(), reader.ReadStringFromDdk(), reader.PeekPbf(), reader.ReadSByte(), reader.ReadShortTwo(), reader.ReadShortTwo(), false));
		}
	}

	/// <summary>
	/// Each id is tested by its own if, and the ids are distinct, so at most one branch runs per
	/// call; the type data must have depends on the id.
	/// </summary>
	public void DispatchRoomCommand(int commandId, object data)
	{
		if (commandId == -157)
		{
			GameMain.ClearActiveDisplay();
		}
		if (commandId == 119)
		{
			// The cast throws InvalidCastException when data is not a RecordData.
			RecordData record = (RecordData)data;
			RoomScreen.ReserveCode = record.FirstByte;
			InventoryPanel.SetStatus(record.SecondByte, record.Label);
			GameClient.GetInstance().SendClanMemberAction(record.FirstByte, record.SecondByte, string.Empty);
		}
		if (commandId == -100)
		{
			// data must be a string of digits; int.Parse throws on null or on text that is not a
			// number.
			int num = int.Parse((string)data);
			// The first argument is 0 here, while DispatchGameCommand sends 1 for the same kind of
			// request.
			GameClient.GetInstance().SendDuration(0, num);
		}
		if (commandId == 172)
		{
			GameClient.GetInstance().SendMenuCommunicate((sbyte)((ItemInfo2)data).Value);
			MenuPopup.Current = null;
		}
		if (commandId == -185)
		{
			MenuPopup.Current = null;
		}
		if (commandId == 100)
		{
			// Trim drops surrounding whitespace from the dialog text before it is sent.
			GameClient.GetInstance().SendNameWithCommand3(GameMain.InputDialogBox.MainItem.GetText().Trim());
			GameMain.ClearActiveDisplay();
			GameMain.ShowConfirmMessage(Strings.RequestSentText());
		}
		if (commandId == -11)
		{
			MessageOverlay.ResetHiddenFrame();
			GameMain.ClearActiveDisplay();
		}
	}

	/// <summary>
	/// Only logs and sets IsBusy; nothing here clears that flag.
	/// </summary>
	public void Pause()
	{
		GameHelper.LogDebugMessage("connect onDisconnected");
		IsBusy = true;
	}

	/// <summary>
	/// Header fields are read before the switch, so a short or malformed packet throws before any
	/// kind-specific data is read.
	/// </summary>
	public void HandleDataReply(Packet packet, int channel)
	{
		try
		{
			ChatEntry entry = new ChatEntry();
			// The assignment expression stores the kind byte in the entry and in b in one step.
			sbyte b = (entry.Kind = packet.ReaderForData().ReadSByte());
			entry.Id = packet.GetReader().ReadInt32();
			entry.SenderId = packet.GetReader().ReadInt32();
			entry.SenderName = packet.GetReader().ReadStringHcnKpi();
			entry.Status = packet.ReaderForTail().ReadSByte();
			// The stored time is 93 below the value read, so 1093 becomes 1000.
			entry.Time = packet.ReaderForData().ReadInt32() + -93;
			// Stays true unless kind 1 replaces it, and it is passed to ChatEntry.Show.
			bool flag = true;
			// Set true first; later branches and the screen check may clear it, so the final value
			// depends on both the kind and the current screen.
			GameplayScreen.IsVsyncEnabled = true;
			switch (b)
			{
			case 0:
			{
				string text = packet.ReaderForData().ReadStringHcnKpi();
				GameHelper.ReservedHookL(" vData= " + text);
				GameplayScreen.IsVsyncEnabled = false;
				// Subtracting -53 adds 53. With BarWidth 200, text wider than 253 is wrapped to
				// lines of width 114, and anything narrower becomes one line.
				if (TextStyle.PaletteStyle10.MeasureWidth(text) > InventoryPanel.BarWidth - -53)
				{
					entry.Lines = TextStyle.PaletteStyle10.WrapTextList(text, InventoryPanel.BarWidth - 86);
				}
				else
				{
					entry.Lines = new string[1];
					entry.Lines[0] = text;
				}
				entry.Color = packet.GetReader().PeekPbf();
				break;
			}
			case 1:
				entry.Current = packet.ReaderForHeader().ReadSByte();
				entry.Required = packet.ReaderForTail().ReadSByte();
				// flag is true only when the value read equals 1.
				flag = packet.ReaderForData().PeekCdo() == 1;
				if (flag)
				{
					GameplayScreen.IsVsyncEnabled = false;
				}
				// Buttons are set only for entries from other senders; entries from the current
				// character keep whatever Buttons the new ChatEntry starts with.
				if (entry.SenderId != Character.Current.Id)
				{
					// With Current 2 and Required 5 the entry gets one not-enough button; when
					// Current reaches Required it gets no buttons.
					if (entry.Current < entry.Required)
					{
						entry.Buttons = new string[1] { Strings.NotEnoughText() };
					}
					else
					{
						entry.Buttons = null;
					}
				}
				if (GameMain.MainPanel.MessageLog != null)
				{
					GameMain.MainPanel.AppendStatusLine(entry.Current, entry.Required);
				}
				break;
			case 3:
				if (Character.Current.Status == 0)
				{
					GameplayScreen.IsVsyncEnabled = false;
					// Five slots, with slot 1 set to the close text and then replaced by the
					// accept text; slots 0, 2, 3 and 4 stay null.
					entry.Buttons = new string[5]
					{
						null,
						Strings.CloseText(),
						null,
						null,
						null
					};
					entry.Buttons[1] = Strings.AcceptText();
				}
				break;
			}
			// When gameplay is not the current screen the flag is cleared whatever the kind.
			if (GameMain.CurrentScreen != GameplayScreen.Instance)
			{
				GameplayScreen.IsVsyncEnabled = false;
			}
			else if (GameMain.MainPanel.IsExpanded && GameMain.MainPanel.ViewMode == -16)
			{
				GameplayScreen.IsVsyncEnabled = false;
			}
			ChatEntry.Show(entry, channel, flag);
		}
		catch (System.Exception ex)
		{
			// The exception is discarded, so a failed parse shows no entry and raises no error.
			ex.StackTrace.ToString();
		}
	}

	/// <summary>
	/// Callers normally obtain the shared object through the lazy accessors below, which all use
	/// the Instance field.
	/// </summary>
	public GameClient3()
	{
	}

	/// <summary>
	/// Replaces any earlier listener; AttachListener and BindListener do the same.
	/// </summary>
	public void SetListener(IGameEventSink listener)
	{
		this.Listener = listener;
	}

	/// <summary>
	/// IsBusy2 is set here and by MarkPlaying, and cleared by ClearBusy and ResetBusy.
	/// </summary>
	public void MarkBusy()
	{
		GameHelper.LogDebugMessage(" , ");
		IsBusy2 = true;
	}

	/// <summary>
	/// Creates Instance on first use; GetSharedInstance2, GetCurrent, ResolveInstance and
	/// GetActiveInstance use the same field, so all five return the same object.
	/// </summary>
	public static GameClient3 GetInstance3()
	{
		if (Instance == null)
		{
			Instance = new GameClient3();
		}
		return Instance;
	}

	private void ReceiveRoomList(BinaryDataReader reader)
	{
		GameplayScreen.FpsLimit = reader.ReadSByte();
		RmsStorage.SaveRmsInt(":", GameplayScreen.FpsLimit);
		EntryRegistry.Provider.ClearAll();
		GameplayScreen.SpriteSheets = new ItemInfo[reader.PeekKhn()];
		// Unlike the other table readers, filling starts at index 0, so every slot gets an
		// ItemInfo.
		for (int i = 0; i < GameplayScreen.SpriteSheets.Length; i++)
		{
			GameplayScreen.SpriteSheets[i] = new ItemInfo();
			GameplayScreen.SpriteSheets[i].Code = i;
			GameplayScreen.SpriteSheets[i].Label = reader.ReadStringFromHcn();
			GameplayScreen.SpriteSheets[i].Weight = reader.PeekKhn();
		}
		int num = reader.ReadShortTwo();
		GameHelper.ReservedHookG("gameLogic handler 1004" + num);
		// Codes start at 1, so num = 3 registers codes 1 and 2.
		for (int j = 1; j < num; j++)
		{
			EntryRegistry.EraseItem(new CharacterProfile((short)j, reader.PeekCdo3(), reader.ReadSByte(), reader.ReadStringFromHcn(), reader.ReadStringHcnKpi(), reader.PeekKhn(), reader.PeekCdo(), reader.ReadShortTwo(), reader.ReadShortTwo(), false));
		}
	}

	/// <summary>
	/// ClearAudioStopped resets the flag this sets.
	/// </summary>
	public void OnAudioStopped()
	{
		GameHelper.ReservedHookG("Stop Audio done in ");
		IsAudioStopped = true;
	}

	private void ReceiveBulletList(BinaryDataReader reader)
	{
		GameplayScreen.FpsLimit = reader.PeekPbf();
		RmsStorage.SaveRmsInt("svselect", GameplayScreen.FpsLimit);
		EntryRegistry.Provider.ClearAll();
		GameplayScreen.SpriteSheets = new ItemInfo[reader.PeekPbf()];
		// Slot 0 is left null, as in ParseRockEffectPacket.
		for (int i = 1; i < GameplayScreen.SpriteSheets.Length; i++)
		{
			GameplayScreen.SpriteSheets[i] = new ItemInfo();
			GameplayScreen.SpriteSheets[i].Code = i;
			GameplayScreen.SpriteSheets[i].Label = reader.ReadStringFromDdk2();
			GameplayScreen.SpriteSheets[i].Weight = reader.PeekKhn();
		}
		int num = reader.ReadShortTwo();
		GameHelper.ReservedHookG("ID BULLET = " + num);
		// Profiles start at code 0 here, so num = 3 registers codes 0, 1 and 2, each built with a
		// final argument of true.
		for (int j = 0; j < num; j++)
		{
			EntryRegistry.UnlockItem(new CharacterProfile((short)j, reader.PeekPbf(), reader.ReadSByteDirect(), reader.ReadStringFromDdk(), reader.ReadStringDefaultAlt(), reader.PeekCdo3(), reader.ReadSByte(), reader.ReadShortTwo(), reader.ReadShortTwo(), true));
		}
	}

	/// <summary>
	/// flag starts false and nothing here changes it, so ChatEntry.Show always receives false from
	/// this handler.
	/// </summary>
	public void HandleAudioLoadReply(Packet packet, int channel)
	{
		try
		{
			ChatEntry entry = new ChatEntry();
			sbyte b = (entry.Kind = packet.ReaderForData().PeekCdo3());
			entry.Id = packet.ReaderForData().ReadInt32();
			entry.SenderId = packet.GetReader().ReadInt32();
			entry.SenderName = packet.ReaderForBody().ReadStringFromDdk3();
			entry.Status = packet.GetReader().PeekKhn();
			// The stored time is 54 below the value read.
			entry.Time = packet.ReaderForTail().ReadInt32() + -54;
			bool flag = false;
			GameplayScreen.IsVsyncEnabled = true;
			switch (b)
			{
			case 0:
			{
				string text = packet.ReaderForTail().ReadStringFromHcn();
				GameHelper.ReservedHookG("CANNOT LOAD AUDIO " + text);
				GameplayScreen.IsVsyncEnabled = true;
				// Text is wrapped only when wider than BarWidth itself; the wrap width is BarWidth
				// + 39, so BarWidth 200 gives lines of width 239.
				if (TextStyle.PaletteStyle10.GetTextWidth(text) > InventoryPanel.BarWidth - 0)
				{
					entry.Lines = TextStyle.PaletteStyle10.WrapTextList(text, InventoryPanel.BarWidth - -39);
				}
				else
				{
					entry.Lines = new string[1];
					entry.Lines[0] = text;
				}
				entry.Color = packet.GetReader().ReadSByte();
				break;
			}
			case 6:
				if (Character.Current.Status == 0)
				{
					GameplayScreen.IsVsyncEnabled = false;
					// Slot 1 gets the close text and is then replaced by the accept text; slot 0
					// stays null.
					entry.Buttons = new string[2]
					{
						null,
						Strings.CloseText()
					};
					entry.Buttons[1] = Strings.AcceptText();
				}
				break;
			}
			if (GameMain.CurrentScreen != GameplayScreen.Instance)
			{
				GameplayScreen.IsVsyncEnabled = false;
			}
			else if (GameMain.MainPanel.IsExpanded && GameMain.MainPanel.ViewMode == -100)
			{
				GameplayScreen.IsVsyncEnabled = true;
			}
			ChatEntry.Show(entry, channel, flag);
		}
		catch (System.Exception ex)
		{
			ex.StackTrace.ToString();
		}
	}

	/// <summary>
	/// Same branches as DispatchRoomCommand under other ids; -100 sends a duration with first
	/// argument 1 here, and -173 resets the visible frame.
	/// </summary>
	public void DispatchGameCommand(int commandId, object data)
	{
		if (commandId == 186)
		{
			GameMain.ClearActiveDisplay();
		}
		if (commandId == 81)
		{
			RecordData record = (RecordData)data;
			RoomScreen.ReserveCode = record.FirstByte;
			InventoryPanel.SetStatus(record.SecondByte, record.Label);
			GameClient.GetInstance().SendClanMemberAction(record.FirstByte, record.SecondByte, string.Empty);
		}
		if (commandId == 92)
		{
			int num = int.Parse((string)data);
			GameClient.GetInstance().SendDuration(1, num);
		}
		if (commandId == 110)
		{
			GameClient.GetInstance().SendMenuCommunicate((sbyte)((ItemInfo2)data).Value);
			MenuPopup.Current = null;
		}
		if (commandId == -171)
		{
			MenuPopup.Current = null;
		}
		if (commandId == -82)
		{
			GameClient.GetInstance().SendNameWithCommand3(GameMain.InputDialogBox.MainItem.GetText().Trim());
			GameMain.ClearActiveDisplay();
			GameMain.ShowConfirmMessage(Strings.RequestSentText());
		}
		if (commandId == -173)
		{
			MessageOverlay.ResetVisibleFrame();
			GameMain.ClearActiveDisplay();
		}
	}

	public static GameClient3 GetSharedInstance2()
	{
		if (Instance == null)
		{
			Instance = new GameClient3();
		}
		return Instance;
	}

	public static GameClient3 GetCurrent()
	{
		if (Instance == null)
		{
			Instance = new GameClient3();
		}
		return Instance;
	}

	public static GameClient3 ResolveInstance()
	{
		if (Instance == null)
		{
			Instance = new GameClient3();
		}
		return Instance;
	}

	public void ClearBusy()
	{
		GameHelper.LogDebugMessage("dataPart");
		IsBusy2 = false;
	}

	/// <summary>
	/// Same branches again under lobby ids; -136 clears the message status before closing the
	/// display.
	/// </summary>
	public void DispatchLobbyCommand(int commandId, object data)
	{
		if (commandId == -82)
		{
			GameMain.ClearActiveDisplay();
		}
		if (commandId == -189)
		{
			RecordData record = (RecordData)data;
			RoomScreen.ReserveCode = record.FirstByte;
			InventoryPanel.SetStatus(record.SecondByte, record.Label);
			GameClient.GetInstance().SendClanMemberAction(record.FirstByte, record.SecondByte, string.Empty);
		}
		if (commandId == 102)
		{
			int num = int.Parse((string)data);
			GameClient.GetInstance().SendDuration(0, num);
		}
		if (commandId == -123)
		{
			GameClient.GetInstance().SendMenuCommunicate((sbyte)((ItemInfo2)data).Value);
			MenuPopup.Current = null;
		}
		if (commandId == -47)
		{
			MenuPopup.Current = null;
		}
		if (commandId == 109)
		{
			GameClient.GetInstance().SendNameWithCommand3(GameMain.InputDialogBox.MainItem.GetText().Trim());
			GameMain.ClearActiveDisplay();
			GameMain.ShowConfirmMessage(Strings.RequestSentText());
		}
		if (commandId == -136)
		{
			MessageOverlay.ClearMessageStatus();
			GameMain.ClearActiveDisplay();
		}
	}

	/// <summary>
	/// Decodes the whole array from offset 0; any exception, including one from a null array, is
	/// reported with its stack trace and the method returns null.
	/// </summary>
	private Texture2 DecodeBossImage(sbyte[] data)
	{
		try
		{
			return Texture2.CreateImage(data, 0, data.Length);
		}
		catch (System.Exception ex)
		{
			LifecycleHooks.OnLoad("Boss" + ex.StackTrace);
		}
		return null;
	}

	public void ResetBusy()
	{
		GameHelper.LogDebugMessage(" ---------------------------------------------");
		IsBusy2 = false;
	}

	public void ClearAudioStopped()
	{
		GameHelper.LogDebugMessage(" vSize= ");
		IsAudioStopped = false;
	}

	private Texture2 DecodeImage(sbyte[] data)
	{
		try
		{
			return Texture2.CreateImage(data, 0, data.Length);
		}
		catch (System.Exception ex)
		{
			LifecycleHooks.OnLoad("createImage: " + ex.StackTrace);
		}
		return null;
	}

	private Texture2 DecodeMapImage(sbyte[] data)
	{
		try
		{
			return Texture2.CreateImage(data, 0, data.Length);
		}
		catch (System.Exception ex)
		{
			LifecycleHooks.OnArchive("/" + ex.StackTrace);
		}
		return null;
	}

	/// <summary>
	/// The time offset here is +22, and the flag starts false before the kind switch.
	/// </summary>
	public void HandleSkillReply(Packet packet, int channel)
	{
		try
		{
			ChatEntry entry = new ChatEntry();
			sbyte b = (entry.Kind = packet.ReaderForHeader().ReadSByte());
			entry.Id = packet.ReaderForHeader().ReadInt32();
			entry.SenderId = packet.GetReader().ReadInt32();
			entry.SenderName = packet.ReaderForTail().ReadStringFromDdk();
			entry.Status = packet.ReaderForHeader().ReadSByte();
			entry.Time = packet.ReaderForHeader().ReadInt32() + 22;
			bool flag = true;
			GameplayScreen.IsVsyncEnabled = false;
			switch (b)
			{
			case 0:
			{
				string text = packet.ReaderForTail().ReadStringHcnKpi();
				GameHelper.LogErrorMessage("/gui2/skill2.png" + text);
				GameplayScreen.IsVsyncEnabled = false;
				// Subtracting -50 adds 50: with BarWidth 200, text wider than 250 is wrapped to
				// lines of width 309.
				if (TextStyle.PaletteStyle10.MeasureLineWidth(text) > InventoryPanel.BarWidth - -50)
				{
					entry.Lines = TextStyle.PaletteStyle10.WrapTextList(text, InventoryPanel.BarWidth - -109);
				}
				else
				{
					entry.Lines = new string[1];
					entry.Lines[0] = text;
				}
				entry.Color = packet.ReaderForData().ReadSByte();
				break;
			}
			case 1:
				entry.Current = packet.ReaderForTail().ReadSByteDirect();
				entry.Required = packet.GetReader().PeekCdo4();
				// flag is true only when the byte read equals 0.
				flag = packet.ReaderForHeader().ReadSByte() == 0;
				if (flag)
				{
					GameplayScreen.IsVsyncEnabled = true;
				}
				if (entry.SenderId != Character.Current.Id)
				{
					if (entry.Current < entry.Required)
					{
						entry.Buttons = new string[1] { Strings.NotEnoughText() };
					}
					else
					{
						entry.Buttons = null;
					}
				}
				if (GameMain.MainPanel.MessageLog != null)
				{
					GameMain.MainPanel.AppendStatusLine(entry.Current, entry.Required);
				}
				break;
			}
			// Here leaving the gameplay screen sets the flag true, the opposite of
			// HandleDataReply.
			if (GameMain.CurrentScreen != GameplayScreen.Instance)
			{
				GameplayScreen.IsVsyncEnabled = true;
			}
			else if (GameMain.MainPanel.IsExpanded && GameMain.MainPanel.ViewMode == -60)
			{
				GameplayScreen.IsVsyncEnabled = true;
			}
			ChatEntry.Show(entry, channel, flag);
		}
		catch (System.Exception ex)
		{
			ex.StackTrace.ToString();
		}
	}

	/// <summary>
	/// Passes offset 1 together with the full array length to CreateImage; failures are reported
	/// and return null.
	/// </summary>
	private Texture2 DecodeMessageImage(sbyte[] data)
	{
		try
		{
			return Texture2.CreateImage(data, 1, data.Length);
		}
		catch (System.Exception ex)
		{
			LifecycleHooks.OnRestore("m" + ex.StackTrace);
		}
		return null;
	}

	public void AttachListener(IGameEventSink listener)
	{
		this.Listener = listener;
	}

	public void BindListener(IGameEventSink listener)
	{
		this.Listener = listener;
	}

	private Texture2 DecodeBombImage(sbyte[] data)
	{
		try
		{
			return Texture2.CreateImage(data, 1, data.Length);
		}
		catch (System.Exception ex)
		{
			LifecycleHooks.OnDecode("/item/bomb.png" + ex.StackTrace);
		}
		return null;
	}

	public static GameClient3 GetActiveInstance()
	{
		if (Instance == null)
		{
			Instance = new GameClient3();
		}
		return Instance;
	}

	/// <summary>
	/// Logs and sets IsBusy2, like MarkBusy.
	/// </summary>
	public void MarkPlaying()
	{
		GameHelper.ReservedHookG("Chơi TK: ");
		IsBusy2 = true;
	}
}
