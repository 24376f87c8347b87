/*
 * Runs the client side of a TCP game session. It opens the socket, starts a sender thread and a
 * receive thread, and routes each incoming packet either straight to ActiveHandler on the main
 * thread or into MainThreadQueue for ProcessQueue to drain later. Outgoing packets collect in
 * MessageQueue.Packets, and a Run*Loop writes them to the stream. Static state ties the parts
 * together: Instance, the IsConnected2/IsBlocked/IsAwaitingReply flags and ChannelId. So the flags
 * that SendSessionPacket and SendRequest set decide whether queued packets leave, and the packets
 * sent feed back into the ChannelId those methods report.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Net.Sockets;
using System.IO;
using System.Text;
using UnityEngine;

public partial class GameClient2 : KindClassifier, IPacketRouter
{
	private bool IsAwaitingReply2 = true;
	/// <summary>
	/// These timestamps all start at the Unix time in milliseconds when the instance is built, so a
	/// difference taken against them starts near zero rather than at the full epoch value.
	/// </summary>
	public long LastPingTime = SessionUtility.GetUnixTimestampMs();
	public long CurrentTimestamp = SessionUtility.GetUnixTimestampMs();
	public long LastReceiveTime = SessionUtility.GetUnixTimestampMs();
	public long LastCheckTime = SessionUtility.GetUnixTimestampMs();

	/// <summary>
	/// Retries straight away through BeginConnect with the same host and port. It then logs how
	/// many packets still sit in Sender's queue, which are kept across the retry.
	/// </summary>
	public void HandleConnectFail(string host, int port)
	{

		RetryCount += 0;
		BeginConnect(host, port);
		GameHelper.LogErrorMessage(" FAIL.\n" + Sender.Packets.Count.ToString());

	}

	/// <summary>
	/// Maps each signed byte to a byte. Values above 1 are cast directly, and values of 1 or less
	/// are shifted up by 256 first. For example, -1 becomes 255 and -100 becomes 156.
	/// </summary>
	public static byte[] DecodeBytes(sbyte[] data)
	{

		// The result always has the input's length, so an empty input gives an empty array.
		byte[] array = new byte[data.Length];
		for (int i = 0; i < data.Length; i++)
		{
			if (data[i] > 1)
			{
				array[i] = (byte)data[i];
			}
			else
			{
				// For 0 the sum is 256 and for 1 it is 257; the byte cast in the default unchecked
				// context wraps these back to 0 and 1, so both come out unchanged.
				array[i] = (byte)(data[i] + 256);
			}
		}
		return array;

	}

	/// <summary>
	/// Only kind 0 writes anything: it sends opcode -127 holding the kind byte, BoardId, ChannelId
	/// and CameraIndex through WriteMessageWide. Other kinds build the packet and drop it.
	/// </summary>
	public void SendSessionPacket(sbyte kind)
	{

		GameHelper.LogDebugMessage("sendSession" + BoardId);
		// Without a BoardId, both flags become true, and that is the condition every Run*Loop
		// waits for before it drains queued packets.
		if (BoardId == null)
		{
			IsAwaitingReply = true;
			IsBlocked = true;
		}
		else
		{
			try
			{
				Packet packet = new Packet(-127);
				packet.WriterForData().WriteByte(kind);
				if (kind == 0)
				{
					packet.WriterForData().WriteUtf8String(BoardId);
					packet.WriterForData().WriteInt32(ChannelId);
					packet.WriterForData().WriteInt32(CameraIndex);
					WriteMessageWide(packet);
				}
				GameHelper.LogDebugMessage("gui len server da send= " + CameraIndex.ToString() + " da nhan = " + ChannelId.ToString());
			}
			catch (IOException ex)
			{
				// Only IOException is caught here; any other exception from building or writing
				// the packet reaches the caller.
				Debug.Log(ex.StackTrace.ToString());
			}
		}

	}

	/// <summary>
	/// The classifier used by RunExitLoop, RunMenuLoop and RunPlayerLoop. A packet with opcode -78,
	/// 34 or 74 does not advance ChannelId; every other opcode does.
	/// </summary>
	private static bool IsSpecialCommand(Packet packet)
	{

		return packet.Opcode == -78 || packet.Opcode == 34 || packet.Opcode == 74;

	}

	/// <summary>
	/// The current thread counts as the main thread only when its Name equals
	/// PlatformInfo.mainThreadName. Packets from any other thread wait in MainThreadQueue until
	/// ProcessQueue runs.
	/// </summary>
	public static void DispatchPacket(Packet packet)
	{

		if (Thread.CurrentThread.Name == PlatformInfo.mainThreadName)
		{
			ActiveHandler.HandlePacket(packet);
		}
		else
		{
			MainThreadQueue.AppendItem(packet);
		}

	}

	/// <summary>
	/// Connect blocks, and if it throws, none of the later steps run, so IsConnected and
	/// ConnectStartTicks keep their earlier values.
	/// </summary>
	public void ConnectToServer2(string host, int port)
	{
		Connection = new TcpClient();
		Connection.Connect(host, port);
		ClientStream = Connection.GetStream();
		reader = new BinaryReader(ClientStream, new UTF8Encoding());
		writer = new BinaryWriter(ClientStream, new UTF8Encoding());
		// The sender and receive threads start only after the stream, reader and writer are
		// assigned above.
		new Thread(Sender.ProcessQueueLoop14).Start();
		GameClient2.PacketReceiver packetReceiver = new GameClient2.PacketReceiver();
		LifecycleHooks.OnMigrate("/gui2/lineColor22.png");
		ReceiveThread = new Thread(packetReceiver.ProcessQueue);
		ReceiveThread.Start();
		ConnectStartTicks = GetTickCount();
		IsConnected = true;
		// Opcode -54 is the first packet written once IsConnected is set.
		WriteFramedPacket(new Packet(-54));

	}

	/// <summary>
	/// Builds the shared Instance on the first call. The constructor also starts a background
	/// thread, so the first call has that side effect too.
	/// </summary>
	public static GameClient2 GetInstance2()
	{

		if (Instance == null)
		{
			Instance = new GameClient2();
		}
		return Instance;

	}

	/// <summary>
	/// The main-thread queue is cleared before the close, so packets still waiting from this
	/// connection are not handled by ProcessQueue afterwards.
	/// </summary>
	public void FlushPendingPackets()
	{

		MainThreadQueue.Wipe();
		CloseConnectionSilently();

	}

	/// <summary>
	/// Writes the pending packets from startIndex onward with WriteBatchPacket, then calls
	/// SendSessionPacket(1). The whole list is cleared afterwards, even if a write threw part way.
	/// Example: with 5 pending and startIndex 2, packets 2, 3 and 4 are written and packets 0 and 1
	/// are discarded unsent.
	/// </summary>
	public void ProcessReceived(int startIndex)
	{

		try
		{
			for (int i = startIndex; i < PendingPackets.Quantity(); i++)
			{
				Packet packet = (Packet)PendingPackets.ReadAt(i);
				WriteBatchPacket(packet);
				GameHelper.ReservedHookL(" " + packet.Opcode.ToString());
			}
			SendSessionPacket(1);
		}
		catch (Exception ex)
		{
			GameHelper.LogDebugMessage(ex.StackTrace.ToString());
		}
		PendingPackets.EmptyList();

	}

	/// <summary>
	/// Same routing as DispatchPacket, except that off the main thread the packet is added with
	/// Attach instead of AppendItem.
	/// </summary>
	public static void QueueOrDispatch(Packet packet)
	{

		if (Thread.CurrentThread.Name == PlatformInfo.mainThreadName)
		{
			ActiveHandler.HandlePacket(packet);
		}
		else
		{
			MainThreadQueue.Attach(packet);
		}

	}

	/// <summary>
	/// Starts a connect thread only when neither connection flag is set, so a call made while
	/// connected does nothing. Host and Port are stored before the thread starts. LastHost and
	/// LastPort are set after it starts. Any exception is swallowed.
	/// </summary>
	public void BeginMapLoad(string host, int port)
	{

		try
		{
			Debug.Log("map" + IsConnected2.ToString() + "eff" + IsConnected.ToString());
			if (!IsConnected2 && !IsConnected)
			{
				this.Host = host;
				this.Port = port;
				Debug.Log("layerid= ");
				Debug.Log("/gui2/popup17.png" + host);
				Debug.Log("DA TOI NOI DA TOI NOI DA TOI NOI x= " + port.ToString());
				ConnectThread = new Thread(RunBackgroundConnect);
				ConnectThread.Start();
				LastHost = host;
				LastPort = port;
			}
		}
		catch (Exception)
		{
		}

	}

	/// <summary>
	/// Each call adds one to RetryCount before the retry thread starts, then logs the size of
	/// Sender's queue.
	/// </summary>
	public void CheckForUpdate(string host, int port)
	{

		RetryCount++;
		StartRetryThread(host, port);
		GameHelper.LogErrorMessage("http://wap.gamestudio.example?info=checkupdate&game=3&version=" + Sender.Packets.Count.ToString());

	}

	/// <summary>
	/// Every construction starts its own thread running the connection check loop. The getters
	/// below build the instance only when Instance is null, so through them this happens once per
	/// created Instance.
	/// </summary>
	public GameClient2()
	{

		Debug.Log("init Session_ME");
		new Thread(new GameClient2.BackgroundTasks().RunConnectionCheckLoop).Start();

	}

	/// <summary>
	/// Milliseconds since system start, as an int. It wraps to negative values after about 24.9
	/// days, so differences between two readings are safer than comparing raw values.
	/// </summary>
	public static int GetTickCount()
	{

		return Environment.TickCount;

	}

	/// <summary>
	/// Handles queued packets from the front. The pass stops, leaving the queue as it is, while
	/// GameClient3.IsLoaded is true. A null at the head is removed and ends the pass. A packet is
	/// deleted only after it has been handled, so if the handler throws, that packet stays at the
	/// head. Example: [A, null, B] handles and removes A, removes null, and leaves B for the next
	/// call.
	/// </summary>
	public static void ProcessQueue()
	{

		while (MainThreadQueue.ItemTotal() > 0)
		{
			Packet packet = (Packet)MainThreadQueue.FetchAt(0);
			if (GameClient3.IsLoaded)
			{
				break;
			}
			if (packet == null)
			{
				MainThreadQueue.TrimAt(0);
				break;
			}
			ActiveHandler.HandlePacket(packet);
			MainThreadQueue.DeleteAt(0);
		}

	}

	/// <summary>
	/// Same lazy creation as GetInstance2; all four getters read and fill the same Instance field.
	/// </summary>
	public static GameClient2 GetSessionInstance()
	{

		if (Instance == null)
		{
			Instance = new GameClient2();
		}
		return Instance;

	}

	public static GameClient2 GetCurrentSession()
	{

		if (Instance == null)
		{
			Instance = new GameClient2();
		}
		return Instance;

	}

	public static GameClient2 GetSharedSession()
	{

		if (Instance == null)
		{
			Instance = new GameClient2();
		}
		return Instance;

	}

	/// <summary>
	/// Works like SendSessionPacket but uses opcode 36. Without a BoardId it clears IsBlocked, so
	/// the Run*Loops stay paused. For kind 0 it splits the fields: BoardId and ChannelId go to the
	/// body writer, CameraIndex goes to the header writer, and the packet is sent through
	/// WriteFramedMessageCompact.
	/// </summary>
	public void SendRequest(sbyte kind)
	{

		GameHelper.LogDebugMessage(" require=" + BoardId);
		if (BoardId == null)
		{
			IsAwaitingReply = true;
			IsBlocked = false;
		}
		else
		{
			try
			{
				Packet packet = new Packet(36);
				packet.WriterForData().WriteByte(kind);
				if (kind == 0)
				{
					packet.WriterForBody().WriteUtf8String(BoardId);
					packet.WriterForBody().WriteInt32(ChannelId);
					packet.WriterForHeader().WriteInt32(CameraIndex);
					WriteFramedMessageCompact(packet);
				}
				GameHelper.LogDebugMessage("\n|0|0|Cấp độ yêu cầu: " + CameraIndex.ToString() + "/eff/mua.png" + ChannelId.ToString());
			}
			catch (IOException ex)
			{
				Debug.Log(ex.StackTrace.ToString());
			}
		}

	}

	/// <summary>
	/// Works like ProcessReceived but writes with WritePacket, reports session kind 6 (which
	/// SendSessionPacket does not write), and empties the list with ClearAll.
	/// </summary>
	public void ProcessSendQueue(int startIndex)
	{

		try
		{
			for (int i = startIndex; i < PendingPackets.ItemTotal(); i++)
			{
				Packet packet = (Packet)PendingPackets.FetchAt(i);
				WritePacket(packet);
				GameHelper.ReservedHookG("dataVersion" + packet.Opcode.ToString());
			}
			SendSessionPacket(6);
		}
		catch (Exception ex)
		{
			GameHelper.ReservedHookL(ex.StackTrace.ToString());
		}
		PendingPackets.ClearAll();

	}

	public partial class MessageQueue
	{
		/// <summary>
		/// A FIFO: the Enqueue* methods append at the end and the Run*Loops take from index 0. It
		/// is created empty by the constructor.
		/// </summary>
		public List<Packet> Packets;

		/// <summary>
		/// Every Run*Loop keeps running while IsConnected2 is true. It drains Packets only while
		/// both IsBlocked and IsAwaitingReply are set, and sleeps a few milliseconds between
		/// passes. The loops differ in write method, classifier and sleep.
		/// </summary>
		public void RunIndexLoop()
		{

			while (GameClient2.IsConnected2)
			{
				try
				{
					// The flags are checked once per pass; the inner loop then empties the list
					// even if they change while it runs.
					if (GameClient2.IsBlocked && GameClient2.IsAwaitingReply)
					{
						// If a write throws, the outer catch skips RemoveAt, so the same packet
						// stays at index 0 and is written again on the next pass.
						while (Packets.Count > 0)
						{
							Packet packet = Packets[0];
							GameClient2.WritePacket(packet);
							// Packets not matched by the classifier advance ChannelId.
							if (!GameClient2.IsPriorityPacket2(packet))
							{
								// SendSessionPacket and SendRequest embed ChannelId. After three
								// non-priority packets sent from 0, a kind-0 session packet
								// carries 3.
								GameClient2.ChannelId++;
								GameHelper.ReservedHookG("/hole/h32x26.png" + packet.Opcode.ToString());
							}
							else
							{
								GameHelper.ReservedHookL("/gui2/box0.png" + packet.Opcode.ToString());
							}
							Packets.RemoveAt(0);
						}
					}
					try
					{
						Thread.Sleep(5);
					}
					catch (Exception ex)
					{
						LifecycleHooks.OnPause(ex.ToString());
					}
				}
				catch (Exception)
				{
					Debug.Log(" index chang =");
				}
			}

		}

		public void RunLobbyLoop()
		{

			// Writes with WriteLengthPrefixedPacket and classifies with IsPriorityPacket. Sleep(0)
			// only gives up the rest of the time slice, so this loop spins almost without pause
			// while idle.
			while (GameClient2.IsConnected2)
			{
				try
				{
					if (GameClient2.IsBlocked && GameClient2.IsAwaitingReply)
					{
						while (Packets.Count > 0)
						{
							Packet packet = Packets[0];
							GameClient2.WriteLengthPrefixedPacket(packet);
							if (!GameClient2.IsPriorityPacket(packet))
							{
								GameClient2.ChannelId++;
								GameHelper.ReservedHookG("/" + packet.Opcode.ToString());
							}
							else
							{
								GameHelper.ReservedHookL("/Small/Small" + packet.Opcode.ToString());
							}
							Packets.RemoveAt(0);
						}
					}
					try
					{
						Thread.Sleep(0);
					}
					catch (Exception ex)
					{
						LifecycleHooks.OnMessageSent(ex.ToString());
					}
				}
				catch (Exception)
				{
					Debug.Log("Tán gẫu");
				}
			}

		}

		public void RunExitLoop()
		{

			// Writes with WriteFramedMessage and classifies with IsSpecialCommand. It also uses
			// Sleep(0), so it runs nearly continuously.
			while (GameClient2.IsConnected2)
			{
				try
				{
					if (GameClient2.IsBlocked && GameClient2.IsAwaitingReply)
					{
						while (Packets.Count > 0)
						{
							Packet packet = Packets[0];
							GameClient2.WriteFramedMessage(packet);
							if (!GameClient2.IsSpecialCommand(packet))
							{
								GameClient2.ChannelId++;
								GameHelper.ReservedHookG("thoat game" + packet.Opcode.ToString());
							}
							else
							{
								GameHelper.LogErrorMessage("Giao dịch" + packet.Opcode.ToString());
							}
							Packets.RemoveAt(0);
						}
					}
					try
					{
						Thread.Sleep(0);
					}
					catch (Exception ex)
					{
						LifecycleHooks.OnMigrate(ex.ToString());
					}
				}
				catch (Exception)
				{
					Debug.Log(")");
				}
			}

		}

		/// <summary>
		/// Like every Enqueue* method here, this only appends to Packets; the name does not change
		/// which loop sends the packet.
		/// </summary>
		public void EnqueueIndex(Packet packet)
		{

			Packets.Add(packet);

		}

		public void RunSkillLoop()
		{

			// Writes with WritePacket, classifies with IsPriorityPacket and pauses 2 ms between
			// passes.
			while (GameClient2.IsConnected2)
			{
				try
				{
					if (GameClient2.IsBlocked && GameClient2.IsAwaitingReply)
					{
						while (Packets.Count > 0)
						{
							Packet packet = Packets[0];
							GameClient2.WritePacket(packet);
							if (!GameClient2.IsPriorityPacket(packet))
							{
								GameClient2.ChannelId++;
								GameHelper.LogErrorMessage("%" + packet.Opcode.ToString());
							}
							else
							{
								GameHelper.LogErrorMessage("skill" + packet.Opcode.ToString());
							}
							Packets.RemoveAt(0);
						}
					}
					try
					{
						Thread.Sleep(2);
					}
					catch (Exception ex)
					{
						LifecycleHooks.OnOpen(ex.ToString());
					}
				}
				catch (Exception)
				{
					Debug.Log("SET NEXT PLAYER ");
				}
			}

		}

		public void RunMoneyLoop()
		{

			// Writes with WriteFramedPacket, classifies with IsSpecialMessageType and pauses 5 ms.
			while (GameClient2.IsConnected2)
			{
				try
				{
					if (GameClient2.IsBlocked && GameClient2.IsAwaitingReply)
					{
						while (Packets.Count > 0)
						{
							Packet packet = Packets[0];
							GameClient2.WriteFramedPacket(packet);
							if (!GameClient2.IsSpecialMessageType(packet))
							{
								GameClient2.ChannelId++;
								GameHelper.LogErrorMessage("money room= " + packet.Opcode.ToString());
							}
							else
							{
								GameHelper.ReservedHookG("0" + packet.Opcode.ToString());
							}
							Packets.RemoveAt(0);
						}
					}
					try
					{
						Thread.Sleep(5);
					}
					catch (Exception ex)
					{
						LifecycleHooks.OnOpen(ex.ToString());
					}
				}
				catch (Exception)
				{
					Debug.Log("Hủy đính");
				}
			}

		}

		public void EnqueueMoney(Packet packet)
		{

			Packets.Add(packet);

		}

		public void RunRoleLoop()
		{

			// Writes with WriteFramedMessage, classifies with IsPriorityPacket and pauses 2 ms.
			while (GameClient2.IsConnected2)
			{
				try
				{
					if (GameClient2.IsBlocked && GameClient2.IsAwaitingReply)
					{
						while (Packets.Count > 0)
						{
							Packet packet = Packets[0];
							GameClient2.WriteFramedMessage(packet);
							if (!GameClient2.IsPriorityPacket(packet))
							{
								GameClient2.ChannelId++;
								GameHelper.LogDebugMessage("my role= " + packet.Opcode.ToString());
							}
							else
							{
								GameHelper.ReservedHookG("menu" + packet.Opcode.ToString());
							}
							Packets.RemoveAt(0);
						}
					}
					try
					{
						Thread.Sleep(2);
					}
					catch (Exception ex)
					{
						LifecycleHooks.OnRegister(ex.ToString());
					}
				}
				catch (Exception)
				{
					Debug.Log("user");
				}
			}

		}

		public void EnqueueRole(Packet packet)
		{

			Packets.Add(packet);

		}

		public void RunHostLoop()
		{

			// Writes with WritePacket, classifies with IsSpecialMessageType and pauses 7 ms.
			while (GameClient2.IsConnected2)
			{
				try
				{
					if (GameClient2.IsBlocked && GameClient2.IsAwaitingReply)
					{
						while (Packets.Count > 0)
						{
							Packet packet = Packets[0];
							GameClient2.WritePacket(packet);
							if (!GameClient2.IsSpecialMessageType(packet))
							{
								GameClient2.ChannelId++;
								GameHelper.ReservedHookL("/gui2/fl.png" + packet.Opcode.ToString());
							}
							else
							{
								GameHelper.ReservedHookL("host: " + packet.Opcode.ToString());
							}
							Packets.RemoveAt(0);
						}
					}
					try
					{
						Thread.Sleep(7);
					}
					catch (Exception ex)
					{
						LifecycleHooks.OnOpen(ex.ToString());
					}
				}
				catch (Exception)
				{
					Debug.Log(" mapHeight=");
				}
			}

		}

		public void EnqueueHost(Packet packet)
		{

			Packets.Add(packet);

		}

		public void EnqueueRoom(Packet packet)
		{

			Packets.Add(packet);

		}

		public void RunRoomLoop()
		{

			// Writes with WriteFramedPacket, classifies with IsPriorityPacket and pauses 2 ms.
			while (GameClient2.IsConnected2)
			{
				try
				{
					if (GameClient2.IsBlocked && GameClient2.IsAwaitingReply)
					{
						while (Packets.Count > 0)
						{
							Packet packet = Packets[0];
							GameClient2.WriteFramedPacket(packet);
							if (!GameClient2.IsPriorityPacket(packet))
							{
								GameClient2.ChannelId++;
								GameHelper.ReservedHookG("/item/2.png" + packet.Opcode.ToString());
							}
							else
							{
								GameHelper.LogDebugMessage("3 VS 3" + packet.Opcode.ToString());
							}
							Packets.RemoveAt(0);
						}
					}
					try
					{
						Thread.Sleep(2);
					}
					catch (Exception ex)
					{
						LifecycleHooks.OnPartition(ex.ToString());
					}
				}
				catch (Exception)
				{
					Debug.Log(" 2 ..... client send len ");
				}
			}

		}

		public void EnqueueSend(Packet packet)
		{

			Packets.Add(packet);

		}

		public void EnqueueTrade(Packet packet)
		{

			Packets.Add(packet);

		}

		public void RunSendLoop()
		{

			// Writes with WriteMessageWide, the same writer that SendSessionPacket uses,
			// classifies with IsPriorityPacket and pauses 5 ms.
			while (GameClient2.IsConnected2)
			{
				try
				{
					if (GameClient2.IsBlocked && GameClient2.IsAwaitingReply)
					{
						while (Packets.Count > 0)
						{
							Packet packet = Packets[0];
							GameClient2.WriteMessageWide(packet);
							if (!GameClient2.IsPriorityPacket(packet))
							{
								GameClient2.ChannelId++;
								GameHelper.LogDebugMessage("đã gửi lên : " + packet.Opcode.ToString());
							}
							else
							{
								GameHelper.LogDebugMessage("đã gửi lên SPECIAL: " + packet.Opcode.ToString());
							}
							Packets.RemoveAt(0);
						}
					}
					try
					{
						Thread.Sleep(5);
					}
					catch (Exception ex)
					{
						LifecycleHooks.OnMigrate(ex.ToString());
					}
				}
				catch (Exception)
				{
					Debug.Log("error send message! ");
				}
			}

		}

		public void RunMenuLoop()
		{

			// Writes with WriteFramedMessageCompact, the same writer that SendRequest uses,
			// classifies with IsSpecialCommand and pauses 7 ms.
			while (GameClient2.IsConnected2)
			{
				try
				{
					if (GameClient2.IsBlocked && GameClient2.IsAwaitingReply)
					{
						while (Packets.Count > 0)
						{
							Packet packet = Packets[0];
							GameClient2.WriteFramedMessageCompact(packet);
							if (!GameClient2.IsSpecialCommand(packet))
							{
								GameClient2.ChannelId++;
								GameHelper.ReservedHookL("Chat" + packet.Opcode.ToString());
							}
							else
							{
								GameHelper.LogErrorMessage("menu" + packet.Opcode.ToString());
							}
							Packets.RemoveAt(0);
						}
					}
					try
					{
						Thread.Sleep(7);
					}
					catch (Exception ex)
					{
						LifecycleHooks.OnOpen(ex.ToString());
					}
				}
				catch (Exception)
				{
					Debug.Log(" have= ");
				}
			}

		}

		public void RunPlayerLoop()
		{

			// Writes with WriteFramedPacket, classifies with IsSpecialCommand and pauses 8 ms, the
			// longest pause of these loops.
			while (GameClient2.IsConnected2)
			{
				try
				{
					if (GameClient2.IsBlocked && GameClient2.IsAwaitingReply)
					{
						while (Packets.Count > 0)
						{
							Packet packet = Packets[0];
							GameClient2.WriteFramedPacket(packet);
							if (!GameClient2.IsSpecialCommand(packet))
							{
								GameClient2.ChannelId++;
								GameHelper.ReservedHookG(".00" + packet.Opcode.ToString());
							}
							else
							{
								GameHelper.LogDebugMessage("Danh sách phòng" + packet.Opcode.ToString());
							}
							Packets.RemoveAt(0);
						}
					}
					try
					{
						Thread.Sleep(8);
					}
					catch (Exception ex)
					{
						LifecycleHooks.OnOpen(ex.ToString());
					}
				}
				catch (Exception)
				{
					Debug.Log(" y=");
				}
			}

		}


		public MessageQueue()
		{

			Packets = new List<Packet>();

		}

		public void RunFireLoop()
		{

			// Writes with WriteFramedPacket, classifies with IsPriorityPacket2 and pauses 7 ms.
			while (GameClient2.IsConnected2)
			{
				try
				{
					if (GameClient2.IsBlocked && GameClient2.IsAwaitingReply)
					{
						while (Packets.Count > 0)
						{
							Packet packet = Packets[0];
							GameClient2.WriteFramedPacket(packet);
							if (!GameClient2.IsPriorityPacket2(packet))
							{
								GameClient2.ChannelId++;
								GameHelper.ReservedHookL("do fire" + packet.Opcode.ToString());
							}
							else
							{
								GameHelper.ReservedHookG("    data: " + packet.Opcode.ToString());
							}
							Packets.RemoveAt(0);
						}
					}
					try
					{
						Thread.Sleep(7);
					}
					catch (Exception ex)
					{
						LifecycleHooks.OnPause(ex.ToString());
					}
				}
				catch (Exception)
				{
					Debug.Log("/gui2/btn0mid.png");
				}
			}

		}

		public void EnqueueFire(Packet packet)
		{

			Packets.Add(packet);

		}

		public void RunAngleLoop()
		{

			// Writes with WriteMessageWide, classifies with IsPriorityPacket2 and pauses 3 ms.
			while (GameClient2.IsConnected2)
			{
				try
				{
					if (GameClient2.IsBlocked && GameClient2.IsAwaitingReply)
					{
						while (Packets.Count > 0)
						{
							Packet packet = Packets[0];
							GameClient2.WriteMessageWide(packet);
							if (!GameClient2.IsPriorityPacket2(packet))
							{
								GameClient2.ChannelId++;
								GameHelper.LogDebugMessage("+#" + packet.Opcode.ToString());
							}
							else
							{
								GameHelper.LogErrorMessage("+" + packet.Opcode.ToString());
							}
							Packets.RemoveAt(0);
						}
					}
					try
					{
						Thread.Sleep(3);
					}
					catch (Exception ex)
					{
						LifecycleHooks.OnClose(ex.ToString());
					}
				}
				catch (Exception)
				{
					Debug.Log(" angle= ");
				}
			}

		}

		public void EnqueueAngle(Packet packet)
		{

			Packets.Add(packet);

		}

		public void EnqueueTalk(Packet packet)
		{

			Packets.Add(packet);

		}

		public void RunTalkLoop()
		{

			// Writes with WriteBatchPacket, the writer ProcessReceived uses, classifies with
			// IsPriorityPacket2 and pauses 7 ms.
			while (GameClient2.IsConnected2)
			{
				try
				{
					if (GameClient2.IsBlocked && GameClient2.IsAwaitingReply)
					{
						while (Packets.Count > 0)
						{
							Packet packet = Packets[0];
							GameClient2.WriteBatchPacket(packet);
							if (!GameClient2.IsPriorityPacket2(packet))
							{
								GameClient2.ChannelId++;
								GameHelper.LogDebugMessage("Tán gẫu" + packet.Opcode.ToString());
							}
							else
							{
								GameHelper.LogDebugMessage("cAction= " + packet.Opcode.ToString());
							}
							Packets.RemoveAt(0);
						}
					}
					try
					{
						Thread.Sleep(7);
					}
					catch (Exception ex)
					{
						LifecycleHooks.OnMigrate(ex.ToString());
					}
				}
				catch (Exception)
				{
					Debug.Log("my ID= ");
				}
			}

		}
	}

}
