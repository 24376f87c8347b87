/// <summary>
/// A chat/notice entry built by the GameClient3 handlers, kept in one list that the panel's
/// parallel copies all read.
/// </summary>
public class ChatEntry {
	public static ObjectList AllEntries = new ObjectList();

	public sbyte Kind;
	public sbyte Type;
	public sbyte MessageType;
	public int Id;
	public int ChannelId;
	public int SenderId;
	public string SenderName;
	public sbyte Status;
	public int StatusCode;
	public int State;
	public sbyte Channel;
	public int Tag;
	public int Time;
	public int TimeValue;
	public string[] Lines;
	public sbyte Color;
	public int ColorIndex;
	public sbyte Style;
	public bool IsSystem;
	public int Current;
	public int Required;
	public int Progress;
	public int ProgressMax;
	public int Maximum;
	public int Total;
	public string[] Buttons;
	public string[] Options;
	public string[] Actions;
	public object ClanData;
	public int ClanId;
	public int DetailTextIndex;

	/// <summary>
	/// The newest entry goes on top, as in the world chat list; a notify raises the unread count.
	/// </summary>
	public static void Show(ChatEntry entry, int index, bool notify) {
		AllEntries.InsertAt(entry, 0);
		if (notify) {
			GameMain.MainPanel.MessageCount++;
		}
	}

	/// <summary>
	/// The sender's name, then each wrapped line below it.
	/// </summary>
	public void Draw(UiDrawer g, int x, int y, bool selected) {
		(selected ? TextStyle.PaletteStyle3 : TextStyle.PaletteStyle1).DrawText(g, SenderName, x, y, 0);
		if (Lines != null) {
			for (int i = 0; i < Lines.Length; i++) {
				TextStyle.PaletteStyle10.DrawText(g, Lines[i], x, y + (i + 1) * TextStyle.PaletteStyle10.GetLineHeight(), 0);
			}
		}
	}
}
