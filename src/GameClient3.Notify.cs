public partial class GameClient3 : IStateNotifier, ISessionController
{
	/// <summary>
	/// Each event id is checked in its own if, so data must match the type that id expects; a
	/// mismatched cast throws.
	/// </summary>
	public void Notify(int eventId, object data)
	{
		if (eventId == 1001)
		{
			GameMain.ClearActiveDisplay();
		}
		if (eventId == 1002)
		{
			RecordData record = (RecordData)data;
			RoomScreen.ReserveCode = record.FirstByte;
			InventoryPanel.SetStatus(record.SecondByte, record.Label);
			GameClient.GetInstance().SendClanMemberAction(record.FirstByte, record.SecondByte, string.Empty);
		}
		if (eventId == 1003)
		{
			// int.Parse throws FormatException if the string is not a whole number, for example
			// "5m".
			int num = int.Parse((string)data);
			GameClient.GetInstance().SendDuration(1, num);
		}
		if (eventId == 1004)
		{
			GameClient.GetInstance().SendMenuCommunicate((sbyte)((ItemInfo2)data).Value);
			MenuPopup.Current = null;
		}
		if (eventId == 1005)
		{
			MenuPopup.Current = null;
		}
		if (eventId == 1006)
		{
			GameClient.GetInstance().SendNameWithCommand3(GameMain.InputDialogBox.MainItem.GetText().Trim());
			GameMain.ClearActiveDisplay();
			GameMain.ShowConfirmMessage(Strings.RequestSent());
		}
		if (eventId == 1007)
		{
			MessageOverlay.ClearHiddenState();
			GameMain.ClearActiveDisplay();
		}
	}

	public void Resume()
	{
		GameHelper.LogDebugMessage("connect fail");
		GameClient3.IsAudioStopped = true;
	}

	/// <summary>
	/// Reads must follow the stream's field order exactly; the registry and sprite sheets are
	/// rebuilt from scratch, and the first value is also saved under vcItem.
	/// </summary>
	private void ReadItemTemplates(BinaryDataReader reader)
	{
		GameplayScreen.FpsLimit = reader.PeekCdo();
		RmsStorage.SaveRmsInt("vcItem", GameplayScreen.FpsLimit);
		EntryRegistry.Provider.ClearAll();
		GameplayScreen.SpriteSheets = new ItemInfo[reader.PeekCdo()];
		int i = 0;
		while (i < GameplayScreen.SpriteSheets.Length)
		{
			GameplayScreen.SpriteSheets[i] = new ItemInfo();
			// Code is the array index, so entry 3 gets Code 3.
			GameplayScreen.SpriteSheets[i].Code = i;
			GameplayScreen.SpriteSheets[i].Label = reader.ReadStringFromDdk();
			GameplayScreen.SpriteSheets[i].Weight = reader.PeekCdo();
			i++;
		}
		int num = reader.ReadShortTwo();
		GameHelper.LogDebugMessage("nItem template= " + num.ToString());
		for (int j = 0; j < num; j++)
		{
			// C# evaluates arguments left to right, so the reads happen in the order listed, and
			// reordering them would misread the stream; the loop index j becomes the short id.
			EntryRegistry.RemoveItem(new CharacterProfile((short)j, reader.PeekCdo(), reader.PeekCdo(), reader.ReadStringFromDdk(), reader.ReadStringFromDdk(), reader.PeekCdo(), reader.PeekCdo(), reader.ReadShortTwo(), reader.ReadShortTwo(), false));
		}
	}
}
