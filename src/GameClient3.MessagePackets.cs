/*
 * Turns incoming packets into ChatEntry records and shows them, loads sprite sheet and character
 * profile tables into shared static state, decodes images, and offers small hooks that log a
 * message and set one static flag. Each Handle*Packet method reads type, id, sender id, sender
 * name, channel and a time with a fixed offset. It then branches on type: text gets wrapped lines
 * and a color, progress gets current and maximum values, and a third type gets option labels.
 * Finally it adjusts GameplayScreen.IsVsyncEnabled for the current screen and panel mode, then
 * passes the entry to ChatEntry.Show. ApplyMapData and ApplyRoomMap replace
 * GameplayScreen.SpriteSheets and EntryRegistry contents, so reader order must match the incoming
 * layout.
 */
using System;
public partial class GameClient3 : IStateNotifier, ISessionController
{
	/// <summary>
	/// Fields are read in a fixed sequence before the type branch, so every type consumes the same
	/// leading fields.
	/// </summary>
	public void HandleStatePacket(Packet packet, int index)
	{
		try
		{
			ChatEntry entry = new ChatEntry();
			sbyte type = packet.ReaderForTail().ReadSByteDirect();
			entry.Type = type;
			entry.Id = packet.ReaderForHeader().ReadInt32();
			entry.SenderId = packet.ReaderForBody().ReadInt32();
			entry.SenderName = packet.ReaderForBody().ReadStringHcnKpi();
			entry.Channel = packet.ReaderForTail().ReadSByteDirect();
			// The time is shifted by a constant: a read value of 1000 is stored as 1158.
			entry.Time = packet.ReaderForData().ReadInt32() + 158;
			// Starts true and is passed to Show; only the type 1 branch can change it, setting it
			// to whether the next byte is 0.
			bool flag = true;
			// Reset to false first, then changed by the branches and by the screen check below;
			// the last assignment before Show decides the value.
			GameplayScreen.IsVsyncEnabled = false;
			if (type == 0)
			{
				string text = packet.ReaderForData().ReadStringHcnKpi();
				GameHelper.ReservedHookL("Chọn mục tiêu" + text);
				GameplayScreen.IsVsyncEnabled = true;
				// Subtracting a negative widens the limit: with BarWidth 200, text wider than 307
				// is wrapped at width 229, and anything else becomes a one-line array.
				if (TextStyle.PaletteStyle10.MeasureLineWidth(text) > InventoryPanel.BarWidth - -107)
				{
					entry.Lines = TextStyle.PaletteStyle10.WrapTextList(text, InventoryPanel.BarWidth - -29);
				}
				else
				{
					entry.Lines = new string[1];
					entry.Lines[0] = text;
				}
				// The color is read after the text, so only text entries consume this field.
				entry.Color = packet.ReaderForData().ReadSByteDirect();
			}
			else if (type == 1)
			{
				entry.Progress = packet.ReaderForTail().PeekCdo();
				entry.ProgressMax = packet.ReaderForData().ReadSByte();
				flag = packet.ReaderForTail().ReadSByte() == 0;
				if (flag)
				{
					GameplayScreen.IsVsyncEnabled = false;
				}
				// Options are set only for entries from other characters; for the current
				// character's own entries the field is left untouched.
				if (entry.SenderId != Character.Current.Id)
				{
					// Progress 2 of 5 gives one Next option; 5 of 5 sets Options to null.
					if (entry.Progress < entry.ProgressMax)
					{
						entry.Options = new string[1];
						entry.Options[0] = Strings.NextOption();
					}
					else
					{
						entry.Options = null;
					}
				}
				// The status line is added only when a message log exists, so progress still shows
				// as an entry without one.
				if (GameMain.MainPanel.MessageLog != null)
				{
					GameMain.MainPanel.AppendStatusLine(entry.Progress, entry.ProgressMax);
				}
			}
			else if (type == 6 && Character.Current.Status == 0)
			{
				// Runs only while Character.Current.Status is 0; for any other status this type
				// gets no options.
				GameplayScreen.IsVsyncEnabled = true;
				// Three slots: slot 1 holds accept and slot 2 gets decline just below, while slot
				// 0 stays null.
				entry.Options = new string[]
				{
					null,
					Strings.AcceptOption(),
					null
				};
				entry.Options[2] = Strings.DeclineOption();
			}
			// The final override: it is off when gameplay is not the current screen, and on when
			// gameplay is shown with the panel expanded in ViewMode 70.
			if (GameMain.CurrentScreen != GameplayScreen.Instance)
			{
				GameplayScreen.IsVsyncEnabled = false;
			}
			else if (GameMain.MainPanel.IsExpanded && GameMain.MainPanel.ViewMode == 70)
			{
				GameplayScreen.IsVsyncEnabled = true;
			}
			// The caller's index and the flag go to Show unchanged.
			ChatEntry.Show(entry, index, flag);
		}
		catch (Exception ex)
		{
			// Any exception is swallowed and the stack trace string is discarded, so a malformed
			// packet shows no entry and raises nothing.
			ex.StackTrace.ToString();
		}
	}

	/// <summary>
	/// Logs a fixed text and marks the client busy.
	/// </summary>
	public void ReportImageTooLong()
	{
		GameHelper.ReservedHookL("TOO LONG FOR CREATE EMPTY IMAGE");
		GameClient3.IsBusy = true;
	}

	/// <summary>
	/// Creates the shared instance on the first call and returns that same object on every later
	/// call.
	/// </summary>
	public static GameClient3 GetInstance()
	{
		if (GameClient3.Instance == null)
		{
			GameClient3.Instance = new GameClient3();
		}
		return GameClient3.Instance;
	}

	public void ReportJointId()
	{
		GameHelper.LogErrorMessage("joint id= ");
		GameClient3.IsBusy = true;
	}

	/// <summary>
	/// Replaces any earlier listener; null is stored as given.
	/// </summary>
	public void SetListener2(IGameEventSink listener)
	{
		this.Listener = listener;
	}

	/// <summary>
	/// Same shape as HandleStatePacket, but with different reads, a time offset of 62, and a flag
	/// that starts false.
	/// </summary>
	public void HandleArmyLinkPacket(Packet packet, int index)
	{
		try
		{
			ChatEntry entry = new ChatEntry();
			sbyte type = packet.GetReader().ReadSByteDirect();
			entry.Type = type;
			entry.Id = packet.ReaderForBody().ReadInt32();
			entry.SenderId = packet.ReaderForData().ReadInt32();
			entry.SenderName = packet.ReaderForHeader().ReadStringFromDdk3();
			entry.Channel = packet.ReaderForData().PeekKhn();
			// A read value of 100 becomes 162.
			entry.Time = packet.ReaderForHeader().ReadInt32() + 62;
			bool flag = false;
			GameplayScreen.IsVsyncEnabled = false;
			if (type == 0)
			{
				string text = packet.ReaderForHeader().ReadStringHcnKpi();
				GameHelper.ReservedHookL("ARMYIPlink" + text);
				GameplayScreen.IsVsyncEnabled = false;
				// With BarWidth 200, text wider than 106 is wrapped at width 311.
				if (TextStyle.PaletteStyle10.GetTextWidth(text) > InventoryPanel.BarWidth - 94)
				{
					entry.Lines = TextStyle.PaletteStyle10.WrapTextList(text, InventoryPanel.BarWidth - -111);
				}
				else
				{
					entry.Lines = new string[1];
					entry.Lines[0] = text;
				}
				entry.Color = packet.ReaderForBody().PeekCdo();
			}
			else if (type == 0)
			{
				entry.Progress = packet.ReaderForTail().PeekKhn();
				entry.ProgressMax = packet.ReaderForTail().PeekCdo4();
				// A byte value of 1 sets the flag and turns vsync on.
				flag = (packet.ReaderForBody().PeekPbf() == 1);
				if (flag)
				{
					GameplayScreen.IsVsyncEnabled = true;
				}
				if (entry.SenderId != Character.Current.Id)
				{
					if (entry.Progress < entry.ProgressMax)
					{
						entry.Options = new string[1];
						entry.Options[1] = Strings.NextOption();
					}
					else
					{
						entry.Options = null;
					}
				}
				if (GameMain.MainPanel.MessageLog != null)
				{
					GameMain.MainPanel.AppendStatusLine(entry.Progress, entry.ProgressMax);
				}
			}
			else if (type == 7 && Character.Current.Status == 0)
			{
				GameplayScreen.IsVsyncEnabled = false;
				entry.Options = new string[0];
				entry.Options[0] = Strings.AcceptOption();
				entry.Options[1] = Strings.DeclineOption();
			}
			// Off the gameplay screen vsync turns on; with the panel expanded in ViewMode 44 it
			// turns off.
			if (GameMain.CurrentScreen != GameplayScreen.Instance)
			{
				GameplayScreen.IsVsyncEnabled = true;
			}
			else if (GameMain.MainPanel.IsExpanded && GameMain.MainPanel.ViewMode == 44)
			{
				GameplayScreen.IsVsyncEnabled = false;
			}
			ChatEntry.Show(entry, index, flag);
		}
		catch (Exception ex)
		{
			ex.StackTrace.ToString();
		}
	}

	/// <summary>
	/// Logs and clears IsBusy, the flag that ReportImageTooLong and ReportJointId set.
	/// </summary>
	public void LogStatusReset()
	{
		GameHelper.LogErrorMessage("thái");
		GameClient3.IsBusy = false;
	}

	/// <summary>
	/// Logs and clears IsBusy.
	/// </summary>
	public void LogZeroStatus()
	{
		GameHelper.ReservedHookL(" 0");
		GameClient3.IsBusy = false;
	}

	/// <summary>
	/// Clears IsBusy2, the flag that Connect sets.
	/// </summary>
	public void HideCircleImage()
	{
		GameHelper.LogDebugMessage("/circle.png");
		GameClient3.IsBusy2 = false;
	}

	/// <summary>
	/// Logs and clears IsAudioStopped.
	/// </summary>
	public void LogCameraStopped()
	{
		GameHelper.LogDebugMessage("Camera");
		GameClient3.IsAudioStopped = false;
	}

	/// <summary>
	/// Logs and clears IsBusy.
	/// </summary>
	public void LogClosingBracket()
	{
		GameHelper.LogDebugMessage(")");
		GameClient3.IsBusy = false;
	}

	/// <summary>
	/// Stores the FPS limit and persists it through RmsStorage. It then clears the registry and
	/// rebuilds SpriteSheets at the size read next; the loop starts at 1, so slot 0 stays null and
	/// each sheet's Code equals its index. Next it reads a profile count and stores profiles with
	/// ids 1 to count minus 1, so a count of 4 yields ids 1, 2 and 3, each flagged true.
	/// </summary>
	private void ApplyMapData(BinaryDataReader reader)
	{
		GameplayScreen.FpsLimit = reader.ReadSByte();
		RmsStorage.SaveRmsInt("da gui hole map ", GameplayScreen.FpsLimit);
		EntryRegistry.Provider.ClearAll();
		GameplayScreen.SpriteSheets = new ItemInfo[reader.PeekCdo4()];
		int num;
		for (int i = 1; i < GameplayScreen.SpriteSheets.Length; i++)
		{
			GameplayScreen.SpriteSheets[i] = new ItemInfo();
			GameplayScreen.SpriteSheets[i].Code = i;
			GameplayScreen.SpriteSheets[i].Label = reader.ReadStringHcnKpi();
			GameplayScreen.SpriteSheets[i].Weight = reader.ReadSByte();
		}
		num = reader.ReadShortTwo();
		GameHelper.LogDebugMessage("Chọn bản đồ chiến đấu" + num.ToString());
		for (int j = 1; j < num; j++)
		{
			EntryRegistry.StoreItem(new CharacterProfile((short)j, reader.ReadSByteDirect(), reader.PeekCdo(), reader.ReadStringFromDdk(), reader.ReadStringFromDdk2(), reader.PeekPbf(), reader.ReadSByte(), reader.ReadShortTwo(), reader.ReadShortTwo(), true));
		}
	}

	/// <summary>
	/// Decodes the whole array from offset 0. On any exception, including a null array, it reports
	/// the stack trace through OnDecode and returns null, so callers must handle null.
	/// </summary>
	private Texture2 ParseMessage(sbyte[] data)
	{
		try
		{
			return Texture2.CreateImage(data, 0, data.Length);
		}
		catch (Exception ex)
		{
			LifecycleHooks.OnDecode("Bạn có thể kết bạn bằng cách chọn" + ex.StackTrace);
		}
		return null;
	}

	/// <summary>
	/// Time offset is -56, so 500 becomes 444. Its text threshold is BarWidth plus 57 and its wrap
	/// width is BarWidth minus 124.
	/// </summary>
	public void HandleRewardPacket(Packet packet, int index)
	{
		try
		{
			ChatEntry entry = new ChatEntry();
			sbyte type = packet.ReaderForBody().PeekCdo();
			entry.Type = type;
			entry.Id = packet.ReaderForHeader().ReadInt32();
			entry.SenderId = packet.ReaderForData().ReadInt32();
			entry.SenderName = packet.ReaderForData().ReadStringHcnKpi();
			entry.Channel = packet.ReaderForBody().PeekPbf();
			entry.Time = packet.GetReader().ReadInt32() + -56;
			bool flag = true;
			GameplayScreen.IsVsyncEnabled = false;
			if (type == 0)
			{
				string text = packet.ReaderForBody().ReadStringFromDdk3();
				GameHelper.LogErrorMessage(" nhan ve tong cong " + text);
				GameplayScreen.IsVsyncEnabled = false;
				if (TextStyle.PaletteStyle10.MeasureLineWidth(text) > InventoryPanel.BarWidth - -57)
				{
					entry.Lines = TextStyle.PaletteStyle10.WrapTextList(text, InventoryPanel.BarWidth - 124);
				}
				else
				{
					entry.Lines = new string[0];
					entry.Lines[0] = text;
				}
				entry.Color = packet.ReaderForData().ReadSByte();
			}
			else if (type == 0)
			{
				entry.Progress = packet.GetReader().ReadSByteDirect();
				entry.ProgressMax = packet.ReaderForHeader().ReadSByteDirect();
				// The flag is true when the byte is 0; vsync ends up off either way in this
				// branch.
				flag = (packet.ReaderForHeader().PeekCdo3() == 0);
				if (flag)
				{
					GameplayScreen.IsVsyncEnabled = false;
				}
				if (entry.SenderId != Character.Current.Id)
				{
					if (entry.Progress < entry.ProgressMax)
					{
						entry.Options = new string[0];
						entry.Options[0] = Strings.NextOption();
					}
					else
					{
						entry.Options = null;
					}
				}
				if (GameMain.MainPanel.MessageLog != null)
				{
					GameMain.MainPanel.AppendStatusLine(entry.Progress, entry.ProgressMax);
				}
			}
			else if (type == 3 && Character.Current.Status == 0)
			{
				GameplayScreen.IsVsyncEnabled = false;
				entry.Options = new string[]
				{
					Strings.AcceptOption(),
					null,
					null,
					null
				};
				entry.Options[0] = Strings.DeclineOption();
			}
			// Off the gameplay screen vsync turns on; with the panel expanded in ViewMode -83 it
			// turns off.
			if (GameMain.CurrentScreen != GameplayScreen.Instance)
			{
				GameplayScreen.IsVsyncEnabled = true;
			}
			else if (GameMain.MainPanel.IsExpanded && GameMain.MainPanel.ViewMode == -83)
			{
				GameplayScreen.IsVsyncEnabled = false;
			}
			ChatEntry.Show(entry, index, flag);
		}
		catch (Exception ex)
		{
			ex.StackTrace.ToString();
		}
	}

	/// <summary>
	/// Logs and clears IsBusy.
	/// </summary>
	public void LogContinuePlay()
	{
		GameHelper.ReservedHookL("Chơi tiếp");
		GameClient3.IsBusy = false;
	}

	/// <summary>
	/// Mirrors ApplyMapData under a different storage key. Its reads differ, and each built profile
	/// is passed to EntryRegistry.RemoveItem flagged false instead of being stored.
	/// </summary>
	private void ApplyRoomMap(BinaryDataReader reader)
	{
		GameplayScreen.FpsLimit = reader.ReadSByte();
		RmsStorage.SaveRmsInt(" +", GameplayScreen.FpsLimit);
		EntryRegistry.Provider.ClearAll();
		GameplayScreen.SpriteSheets = new ItemInfo[reader.PeekKhn()];
		for (int i = 1; i < GameplayScreen.SpriteSheets.Length; i++)
		{
			GameplayScreen.SpriteSheets[i] = new ItemInfo();
			GameplayScreen.SpriteSheets[i].Code = i;
			GameplayScreen.SpriteSheets[i].Label = reader.ReadStringFromHcn();
			GameplayScreen.SpriteSheets[i].Weight = reader.PeekKhn();
		}
		int num = reader.ReadShortTwo();
		GameHelper.LogErrorMessage("numC=" + num.ToString());
		for (int j = 1; j < num; j++)
		{
			EntryRegistry.RemoveItem(new CharacterProfile((short)j, reader.ReadSByte(), reader.ReadSByte(), reader.ReadStringHcnKpi(), reader.ReadStringHcnKpi(), reader.ReadSByte(), reader.ReadSByte(), reader.ReadShortTwo(), reader.ReadShortTwo(), false));
		}
	}

	/// <summary>
	/// Vsync starts on here and the time offset is -9. With BarWidth 200, text wider than 301 is
	/// wrapped at width 250.
	/// </summary>
	public void HandleCoordinatePacket(Packet packet, int index)
	{
		try
		{
			ChatEntry entry = new ChatEntry();
			sbyte type = packet.ReaderForHeader().PeekCdo4();
			entry.Type = type;
			entry.Id = packet.ReaderForData().ReadInt32();
			entry.SenderId = packet.ReaderForHeader().ReadInt32();
			entry.SenderName = packet.ReaderForBody().ReadStringDefaultAlt();
			entry.Channel = packet.ReaderForHeader().PeekPbf();
			entry.Time = packet.ReaderForBody().ReadInt32() + -9;
			bool flag = true;
			GameplayScreen.IsVsyncEnabled = true;
			if (type == 0)
			{
				string text = packet.ReaderForBody().ReadStringFromDdk3();
				GameHelper.LogDebugMessage(" y= " + text);
				GameplayScreen.IsVsyncEnabled = true;
				if (TextStyle.PaletteStyle10.MeasureWidth(text) > InventoryPanel.BarWidth - -101)
				{
					entry.Lines = TextStyle.PaletteStyle10.WrapTextList(text, InventoryPanel.BarWidth - -50);
				}
				else
				{
					entry.Lines = new string[0];
					entry.Lines[1] = text;
				}
				entry.Color = packet.ReaderForData().PeekCdo();
			}
			else if (type == 1)
			{
				entry.Progress = packet.ReaderForHeader().ReadSByte();
				entry.ProgressMax = packet.ReaderForHeader().ReadSByte();
				// A byte value of 1 sets the flag and turns vsync off.
				flag = (packet.ReaderForHeader().PeekPbf() == 1);
				if (flag)
				{
					GameplayScreen.IsVsyncEnabled = false;
				}
				if (entry.SenderId != Character.Current.Id)
				{
					if (entry.Progress < entry.ProgressMax)
					{
						entry.Options = new string[0];
						entry.Options[0] = Strings.NextOption();
					}
					else
					{
						entry.Options = null;
					}
				}
				if (GameMain.MainPanel.MessageLog != null)
				{
					GameMain.MainPanel.AppendStatusLine(entry.Progress, entry.ProgressMax);
				}
			}
			else if (type == 1 && Character.Current.Status == 0)
			{
				GameplayScreen.IsVsyncEnabled = false;
				entry.Options = new string[0];
				entry.Options[0] = Strings.AcceptOption();
				entry.Options[1] = Strings.DeclineOption();
			}
			// Off the gameplay screen vsync turns off; with the panel expanded in ViewMode 31 it
			// turns on.
			if (GameMain.CurrentScreen != GameplayScreen.Instance)
			{
				GameplayScreen.IsVsyncEnabled = false;
			}
			else if (GameMain.MainPanel.IsExpanded && GameMain.MainPanel.ViewMode == 31)
			{
				GameplayScreen.IsVsyncEnabled = true;
			}
			ChatEntry.Show(entry, index, flag);
		}
		catch (Exception ex)
		{
			ex.StackTrace.ToString();
		}
	}

	/// <summary>
	/// Every field comes through GetReader. The time is shifted by one billion, so 5 becomes
	/// 1000000005.
	/// </summary>
	public void HandleChatPacket(Packet packet, int index)
	{
		try
		{
			ChatEntry entry = new ChatEntry();
			sbyte type = packet.GetReader().PeekCdo();
			entry.Type = type;
			entry.Id = packet.GetReader().ReadInt32();
			entry.SenderId = packet.GetReader().ReadInt32();
			entry.SenderName = packet.GetReader().ReadStringFromDdk();
			entry.Channel = packet.GetReader().PeekCdo();
			entry.Time = packet.GetReader().ReadInt32() + 1000000000;
			bool flag = false;
			GameplayScreen.IsVsyncEnabled = false;
			if (type == 0)
			{
				string text = packet.GetReader().ReadStringFromDdk();
				GameHelper.LogDebugMessage("str chat " + text);
				GameplayScreen.IsVsyncEnabled = true;
				// With BarWidth 200, text wider than 140 is wrapped at width 190.
				if (TextStyle.PaletteStyle10.MeasureLineWidth(text) > InventoryPanel.BarWidth - 60)
				{
					entry.Lines = TextStyle.PaletteStyle10.WrapTextList(text, InventoryPanel.BarWidth - 10);
				}
				else
				{
					entry.Lines = new string[1];
					entry.Lines[0] = text;
				}
				entry.Color = packet.GetReader().PeekCdo();
			}
			else if (type == 1)
			{
				entry.Progress = packet.GetReader().PeekCdo();
				entry.ProgressMax = packet.GetReader().PeekCdo();
				flag = (packet.GetReader().PeekCdo() == 1);
				if (flag)
				{
					GameplayScreen.IsVsyncEnabled = true;
				}
				if (entry.SenderId != Character.Current.Id)
				{
					if (entry.Progress < entry.ProgressMax)
					{
						// One Next option while progress is below its maximum.
						entry.Options = new string[]
						{
							Strings.NextOption()
						};
					}
					else
					{
						entry.Options = null;
					}
				}
				if (GameMain.MainPanel.MessageLog != null)
				{
					GameMain.MainPanel.AppendStatusLine(entry.Progress, entry.ProgressMax);
				}
			}
			else if (type == 2 && Character.Current.Status == 0)
			{
				GameplayScreen.IsVsyncEnabled = true;
				// Accept first, then decline, for characters whose Status is 0.
				entry.Options = new string[]
				{
					Strings.AcceptOption(),
					Strings.DeclineOption()
				};
			}
			// Both cases turn vsync off: leaving the gameplay screen, or the panel expanded in
			// ViewMode 21.
			if (GameMain.CurrentScreen != GameplayScreen.Instance)
			{
				GameplayScreen.IsVsyncEnabled = false;
			}
			else if (GameMain.MainPanel.IsExpanded && GameMain.MainPanel.ViewMode == 21)
			{
				GameplayScreen.IsVsyncEnabled = false;
			}
			ChatEntry.Show(entry, index, flag);
		}
		catch (Exception ex)
		{
			ex.StackTrace.ToString();
		}
	}

	/// <summary>
	/// Same decoding as ParseMessage, but failures are reported through OnRollback before returning
	/// null.
	/// </summary>
	private Texture2 ParseUserData(sbyte[] data)
	{
		try
		{
			return Texture2.CreateImage(data, 0, data.Length);
		}
		catch (Exception ex)
		{
			LifecycleHooks.OnRollback("tao user ao" + ex.StackTrace);
		}
		return null;
	}

	/// <summary>
	/// Same decoding as ParseUserData, with its own report text.
	/// </summary>
	private Texture2 ParseLinkMessage(sbyte[] data)
	{
		try
		{
			return Texture2.CreateImage(data, 0, data.Length);
		}
		catch (Exception ex)
		{
			LifecycleHooks.OnRollback("NRIPlink" + ex.StackTrace);
		}
		return null;
	}

	/// <summary>
	/// Logs success and sets IsBusy2, which HideCircleImage clears.
	/// </summary>
	public void Connect()
	{
		GameHelper.LogDebugMessage("connect ok");
		GameClient3.IsBusy2 = true;
	}
}
