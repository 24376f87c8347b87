/*
 * Handles client callbacks. Three decoders turn byte packets into textures or null. Short notice
 * methods log a message and then set a busy or audio flag. HandleServerEvent maps event ids to
 * requests sent through the GameClient singleton and to display resets. LoadWaypointData fills the
 * sprite-sheet array and the profile registry from one binary stream.
 */
using System;
using UnityEngine;

public partial class GameClient3 : IStateNotifier, ISessionController
{
	/// <summary>
	/// Decoding starts at offset 0 with the full array length as count; any failure is logged and
	/// yields null, so callers must handle a null texture.
	/// </summary>
	private Texture2 DecodeChatPacket(sbyte[] data)
	{
		try
		{
			return Texture2.CreateImage(data, 0, data.Length);
		}
		catch (Exception ex)
		{
			LifecycleHooks.OnRollback("Chat" + ex.StackTrace);
		}
		return null;
	}

	public void SetClient(IGameEventSink listener)
	{
		this.Listener = listener;
	}

	public void ShowSelectItemNotice()
	{
		GameHelper.ReservedHookL("Chọn một vật phẩm");
		IsBusy2 = false;
	}

	public void ShowConnecting()
	{
		GameHelper.ReservedHookL("connecting...!");
		IsBusy = true;
	}

	public void ShowPlusMarker()
	{
		GameHelper.LogDebugMessage("+#");
		IsBusy2 = true;
	}

	public void ShowBlueSmokeEffect()
	{
		GameHelper.ReservedHookL("/eff/blueSmoke.png");
		IsBusy2 = true;
	}

	/// <summary>
	/// Uses the same decoding as DecodeChatPacket, but a failure is logged through OnSave rather
	/// than OnRollback.
	/// </summary>
	private Texture2 DecodeVersionPacket(sbyte[] data)
	{
		try
		{
			return Texture2.CreateImage(data, 0, data.Length);
		}
		catch (Exception ex)
		{
			LifecycleHooks.OnSave("13.0.780.232.-1.60.3" + ex.StackTrace);
		}
		return null;
	}

	public void HandleServerEvent(int eventId, object data)
	{
		// The checks are separate ifs, not else-ifs, so each id reaches only its own branch, and
		// an unknown id does nothing.
		if (eventId == -148)
		{
			GameMain.ClearActiveDisplay();
		}
		if (eventId == -9)
		{
			// Here data must be a RecordData; any other type throws InvalidCastException.
			RecordData record = (RecordData)data;
			RoomScreen.ReserveCode = record.FirstByte;
			InventoryPanel.SetStatus(record.SecondByte, record.Label);
			GameClient.GetInstance().SendClanMemberAction(record.FirstByte, record.SecondByte, string.Empty);
		}
		if (eventId == 105)
		{
			// int.Parse throws FormatException on text that is not a number; "30" sends
			// SendDuration(1, 30).
			int num = int.Parse((string)data);
			GameClient.GetInstance().SendDuration(1, num);
		}
		if (eventId == 122)
		{
			// In the default unchecked context, the cast wraps out-of-range values: 200 becomes
			// -56.
			GameClient.GetInstance().SendMenuCommunicate((sbyte)((ItemInfo2)data).Value);
			MenuPopup.Current = null;
		}
		if (eventId == -128)
		{
			MenuPopup.Current = null;
		}
		if (eventId == -52)
		{
			GameClient.GetInstance().SendNameWithCommand3(GameMain.InputDialogBox.MainItem.GetText().Trim());
			GameMain.ClearActiveDisplay();
			GameMain.ShowConfirmMessage(Strings.GetDoneMessage());
		}
		if (eventId == -134)
		{
			MessageOverlay.ClearHiddenState();
			GameMain.ClearActiveDisplay();
		}
	}

	public static GameClient3 GetInstance4()
	{
		// The first call creates the shared instance, and every later call returns that same
		// object.
		if (Instance == null)
		{
			Instance = new GameClient3();
		}
		return Instance;
	}

	private void LoadWaypointData(BinaryDataReader reader)
	{
		GameplayScreen.FpsLimit = reader.PeekKhn();
		RmsStorage.SaveRmsInt("Small", GameplayScreen.FpsLimit);
		EntryRegistry.Provider.ClearAll();
		// The loop starts at 1, so slot 0 stays null; a count of 4 fills slots 1 to 3, and a
		// negative count throws.
		GameplayScreen.SpriteSheets = new ItemInfo[reader.ReadSByte()];
		for (int i = 1; i < GameplayScreen.SpriteSheets.Length; i++)
		{
			GameplayScreen.SpriteSheets[i] = new ItemInfo();
			GameplayScreen.SpriteSheets[i].Code = i;
			GameplayScreen.SpriteSheets[i].Label = reader.ReadStringHcnKpi();
			GameplayScreen.SpriteSheets[i].Weight = reader.PeekCdo4();
		}
		int num = reader.ReadShortTwo();
		GameHelper.ReservedHookL(" wp= " + num.ToString());
		// Profile ids run from 1 to num-1, so num counts one more than the profiles read.
		for (int j = 1; j < num; j++)
		{
			// C# evaluates arguments left to right, so these reads must stay in this order to
			// match the stream layout.
			EntryRegistry.CommitItem(new CharacterProfile((short)j, reader.ReadSByte(), reader.PeekCdo3(), reader.ReadStringHcnKpi(), reader.ReadStringHcnKpi(), reader.ReadSByte(), reader.PeekCdo(), reader.ReadShortTwo(), reader.ReadShortTwo(), false));
		}
	}

	public void ShowExpMessage()
	{
		GameHelper.ReservedHookL(", exp=");
		IsAudioStopped = true;
	}

	private Texture2 DecodeQuitPacket(sbyte[] data)
	{
		try
		{
			return Texture2.CreateImage(data, 0, data.Length);
		}
		catch (Exception ex)
		{
			LifecycleHooks.OnRollback("Thoát" + ex.StackTrace);
		}
		return null;
	}
}
