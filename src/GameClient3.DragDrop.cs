/*
 * Decodes a drag-drop packet into a ChatEntry, sets the gameplay vsync flag from the message type
 * and screen state, and passes the entry to ChatEntry.Show with the caller's kind. The common
 * fields are read in a fixed order from several readers of one packet. The message id then decides
 * whether text lines, progress figures or action labels are added.
 */
#nullable disable
using System;

public partial class GameClient3 : IStateNotifier,
      ISessionController
{
	public void HandleDragDrop(Packet packet, int kind)
	{
		try
		{
			ChatEntry entry = new ChatEntry();
			// The message id decides which extra fields follow, so the shared reads below must
			// keep this order.
			SByte MsgId = packet.GetReader().ReadSByte();
			entry.MessageType = MsgId;
			entry.ChannelId = packet.ReaderForBody().ReadInt32();
			entry.SenderId = packet.ReaderForBody().ReadInt32();
			entry.Tag = packet.ReaderForTail().ReadShortTwo();
			entry.StatusCode = packet.ReaderForBody().ReadUshortTwo();
			entry.ColorIndex = packet.GetReader().ReadInt32() - 120;
			Boolean isDone = false;
			// The flag starts false; later branches and screen checks may set it again, and the
			// last assignment wins.
			GameplayScreen.IsVsyncEnabled = false;
			if (MsgId == 0)
			{
				String text = packet.ReaderForHeader().ReadStringHcnKpi();
				GameHelper.LogErrorMessage("drag" + text);
				GameplayScreen.IsVsyncEnabled = true;
				// Text wider than the bar width plus 81 is wrapped to the bar width minus 64; for
				// a bar width of 200, text wider than 281 wraps at 136.
				if (TextStyle.PaletteStyle10.GetTextWidth(text) > InventoryPanel.BarWidth + 81)
				{
					entry.Lines = TextStyle.PaletteStyle10.WrapTextList(text, InventoryPanel.BarWidth - 64);
				}
				else
				{
					entry.Lines = new String[1];
					entry.Lines[0] = (text);
				}

				entry.IsSystem = packet.ReaderForHeader().ReadBoolFlag();
			}
			else if (MsgId == 1)
			{
				entry.Progress = packet.ReaderForBody().ReadInt32();
				entry.Total = packet.ReaderForTail().ReadUnsignedByte();
				// A zero byte marks completion.
				isDone = packet.GetReader().ReadUnsignedByte() == 0;
				if (isDone)
				{
					GameplayScreen.IsVsyncEnabled = false;
				}

				// Only entries from other characters get actions: a continue label while Progress
				// is below Total, and none once it is reached.
				if (entry.SenderId != Character.Current.Id)
				{
					if (entry.Progress < entry.Total)
					{
						entry.Actions = new String[]{Strings.ContinueLabel()};
					}
					else
					{
						entry.Actions = null;
					}
				}

				if (GameMain.MainPanel.MessageLog != null)
				{
					GameMain.MainPanel.AppendStatusLine(entry.Progress, entry.Total);
				}

			}
			else if (MsgId == 7
					&& Character.Current.Status
					== 0)
			{
				GameplayScreen.IsVsyncEnabled = true;
				// Only slot 1 ends up holding a label; slots 0, 2 and 3 stay null.
				String[] actions = new String[]{null, Strings.DefaultActionLabel(), null, null};
				actions[1] = Strings.ActionLabel();
				entry.Actions = actions;
			}

			// These checks run after the message-type branches, so they force vsync on whatever
			// type was handled.
			if (GameMain.CurrentScreen
					!= GameplayScreen.Instance)
			{
				GameplayScreen.IsVsyncEnabled = true;
			}
			else if (GameMain.MainPanel.IsExpanded
					&& GameMain.MainPanel.ViewMode == -25)
			{
				GameplayScreen.IsVsyncEnabled = true;
			}

			// isDone can be true only for a type 1 message.
			ChatEntry.Show(entry, kind, isDone);
		}
		catch (Exception e)
		{
		}
	}
}
