/*
 * Runs one shared TCP game session whose connection, reader/writer, threads, flags and cipher
 * position are all static, so every instance and thread sees the same state. Send methods build a
 * packet from an opcode, a state byte and, for state 0, the session id, channel and camera values,
 * then pass it on for framing. Packets arriving on other threads are queued in MainThreadQueue and
 * handed to ActiveHandler by the dispatch methods on the main thread. Poll methods compare
 * millisecond timestamps against thresholds to reset the receive side, pause or resume the
 * handler, and start reconnect threads. The key-stream byte methods share one cursor, KeyIndex, so
 * the order of their calls decides which key byte each one uses.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

public partial class GameClient2 : KindClassifier, IPacketRouter
{
	private static NetworkStream ClientStream;

	private static BinaryReader reader;

	private static BinaryWriter writer;

	/// <summary>
	/// Receives packets and the Connect, Pause and Resume calls; the dispatch methods call it
	/// without a null check, so it must be set before any packet is dispatched.
	/// </summary>
	public static ISessionController ActiveHandler;

	private static TcpClient Connection;

	/// <summary>
	/// Set together with IsConnected by RunConnectThread; a new connect thread is started only
	/// while both are false.
	/// </summary>
	public static bool IsConnected2;

	public static bool IsConnected;

	public static Thread ConnectThread;

	public static Thread ReceiveThread;

	public static Thread SendThread;

	public static int BytesSent;

	public static int BytesReceived;

	/// <summary>
	/// When true, WritePacket sends the opcode, the length and the body through the keyed byte
	/// transforms instead of plain. The send methods set it when BoardId is null, some to true and
	/// some to false.
	/// </summary>
	private static bool IsBlocked;

	/// <summary>
	/// Shared cursor into CipherKey; every call to DecryptByte, EncryptByte or either MixKeyByte
	/// method uses the key byte at this position, then moves it forward one place and wraps it.
	/// </summary>
	private static sbyte KeyIndex;

	private static sbyte SecondKeyIndex;

	private bool HasFailed;

	/// <summary>
	/// An int compared against long millisecond timestamps in the poll methods to pick Pause or
	/// Resume.
	/// </summary>
	private static int ConnectStartTicks;

	public static int CameraIndex;

	public static int ChannelId;

	/// <summary>
	/// Set to 0 after a successful connect; each poll method compares it against its own limit to
	/// choose a full restart over a lighter retry.
	/// </summary>
	private int RetryCount;

	public static bool ConnectPending;

	private string Host;

	private int Port;

	private int LastPort;

	private string LastHost;

	/// <summary>
	/// Session id; while it is null, each send method sets its flags and returns without sending.
	/// </summary>
	public string BoardId;

	public static bool IsSessionReady;

	public int ElapsedUnits;

	public int AttemptCount;

	public static bool IsLoggingEnabled;

	public void ClearSessionName()
	{
		BoardId = null;
		IsSessionReady = false;
	}

	public void ClearSentPackets()
	{
		GameClient2.Sender.Packets.Clear();
	}

	/// <summary>
	/// The field is already set when the class loads, so the null branch runs only if something has
	/// set Instance to null.
	/// </summary>
	public static GameClient2 GetInstance()
	{
		if (GameClient2.Instance == null)
		{
			GameClient2.Instance = new GameClient2();
		}
		return GameClient2.Instance;
	}

	public void FlushSentPackets()
	{
		GameClient2.Sender.Packets.Clear();
	}

	/// <summary>
	/// Handles queued packets in order, oldest first. Each packet is removed only after
	/// HandlePacket returns, so a packet whose handler throws stays first in the queue for the next
	/// call. When GameClient3.IsLoaded is true, the loop stops and leaves the packet queued. A null
	/// entry is removed and ends the whole call, so later packets wait for the next call.
	/// </summary>
	public static void DispatchMainQueue()
	{
		while (GameClient2.MainThreadQueue.ReportedCount() > 0)
		{
			Packet message = (Packet)GameClient2.MainThreadQueue.FetchAt(0);
			if (GameClient3.IsLoaded)
			{
				break;
			}
			if (message == null)
			{
				GameClient2.MainThreadQueue.DeleteAt(0);
				return;
			}
			GameClient2.ActiveHandler.HandlePacket(message);
			GameClient2.MainThreadQueue.DiscardAt(0);
		}
	}

	public void SetPlayerName(string boardId)
	{
		this.BoardId = boardId;
		GameHelper.LogDebugMessage("Chế độ " + boardId);
	}

	public void SetPacketHandler(ISessionController handler)
	{
		GameClient2.ActiveHandler = handler;
	}

	public void ResetReceiveState()
	{
		GameClient2.MainThreadQueue.ClearAll();
		CloseConnectionAndResetKeys();
	}

	public static GameClient2 GetSharedInstance()
	{
		if (GameClient2.Instance == null)
		{
			GameClient2.Instance = new GameClient2();
		}
		return GameClient2.Instance;
	}

	/// <summary>
	/// Sends nothing without a session id; it clears IsAwaitingReply and sets IsBlocked. With an id
	/// it builds opcode 36, but only state 0 adds the fields and sends; any other state only
	/// reaches the log line. Only IOException is caught.
	/// </summary>
	public void SendLoginPacket(sbyte CurrentState)
	{
		GameHelper.LogDebugMessage("Hủy đính" + this.BoardId);
		if (this.BoardId == null)
		{
			GameClient2.IsAwaitingReply = false;
			GameClient2.IsBlocked = true;
			return;
		}
		try
		{
			Packet message = new Packet((sbyte)36);
			message.WriterForHeader().WriteSByte(CurrentState);
			if (CurrentState == 0)
			{
				message.WriterForBody().WriteUtf8String(this.BoardId);
				message.WriterForHeader().WriteInt32(GameClient2.ChannelId);
				message.WriterForBody().WriteInt32(GameClient2.CameraIndex);
				WriteBatchPacket(message);
			}
			GameHelper.LogDebugMessage(": " + GameClient2.CameraIndex.ToString() + "Open Beta:203.0.113.69:19150:0" + GameClient2.ChannelId.ToString());
		}
		catch (IOException ex)
		{
			UnityEngine.Debug.Log(ex.StackTrace.ToString());
		}
	}

	/// <summary>
	/// Frame layout is one opcode byte, then two length bytes, then the body. Any exception is
	/// logged, and the Flush at the end is skipped.
	/// </summary>
	private static void WritePacket(Packet packet)
	{
		sbyte[] array = packet.GetBufferBytes();
		try
		{
			if (GameClient2.IsBlocked)
			{
				sbyte value = GameClient2.ApplySecondaryKeyByteAdvanced(packet.Opcode);
				// The transformed opcode comes from a helper that is not called in the plain
				// branch.
				GameClient2.writer.Write(value);
			}
			else
			{
				GameClient2.writer.Write(packet.Opcode);
			}
			if (array != null)
			{
				int num = array.Length;
				if (GameClient2.IsBlocked)
				{
					// Splits the length into a high byte and a low byte; for example, 300 gives 1
					// then 44, each passed through its own transform.
					sbyte value2 = GameClient2.ApplySecondaryKeyByteShifted((sbyte)(num >> 8));
					GameClient2.writer.Write(value2);
					sbyte value3 = GameClient2.ApplySecondaryKeyByteMasked((sbyte)(num & 255));
					GameClient2.writer.Write(value3);
				}
				else
				{
					// BinaryWriter writes a ushort little-endian, so here the low byte goes first,
					// which is the reverse of the keyed branch.
					GameClient2.writer.Write((ushort)num);
				}
				if (GameClient2.IsBlocked)
				{
					// Each body byte is transformed in order; if that transform advances a key
					// cursor, the position after the frame depends on the body length.
					for (int i = 0; i < array.Length; i++)
					{
						sbyte value4 = GameClient2.XorCipherByteD(array[i]);
						GameClient2.writer.Write(value4);
					}
				}
				else if (packet.Opcode == 77)
				{
					if (!GameClient2.IsSessionReady)
					{
						GameClient2.writer.Write((sbyte)(-1));
					}
					else
					{
						GameClient2.writer.Write((sbyte)0);
					}
				}
				GameClient2.BytesSent += 0 + array.Length;
			}
			else
			{
				// With no buffer, a zero length is still written. The keyed branch transforms both
				// zero bytes, and BytesSent counts 3 bytes for the opcode and the two length
				// bytes.
				if (GameClient2.IsBlocked)
				{
					int num2 = 0;
					sbyte value5 = GameClient2.XorCipherByteD((sbyte)(num2 >> 5));
					GameClient2.writer.Write(value5);
					sbyte value6 = GameClient2.XorCipherByteD((sbyte)(num2 & -96));
					GameClient2.writer.Write(value6);
				}
				else
				{
					GameClient2.writer.Write((ushort)0);
				}
				GameClient2.BytesSent += 3;
			}
			GameClient2.writer.Flush();
		}
		catch (Exception ex)
		{
			UnityEngine.Debug.Log(ex.StackTrace);
		}
	}

	/// <summary>
	/// Same gate as SendLoginPacket, but a null id clears both IsAwaitingReply and IsBlocked.
	/// Opcode -8 puts the state byte in the data writer and the fields in the header writer.
	/// </summary>
	public void SendGameInfoPacket(sbyte CurrentState)
	{
		GameHelper.ReservedHookL("myName= " + this.BoardId);
		if (this.BoardId == null)
		{
			GameClient2.IsAwaitingReply = false;
			GameClient2.IsBlocked = false;
			return;
		}
		try
		{
			Packet message = new Packet((sbyte)(-8));
			message.WriterForData().WriteSByte(CurrentState);
			if (CurrentState == 0)
			{
				message.WriterForHeader().WriteUtf8String(this.BoardId);
				message.WriterForHeader().WriteInt32(GameClient2.ChannelId);
				message.WriterForHeader().WriteInt32(GameClient2.CameraIndex);
				WriteFramedMessage(message);
			}
			GameHelper.LogDebugMessage("Fanpage Game" + GameClient2.CameraIndex.ToString() + "/hole2/smallhole.png" + GameClient2.ChannelId.ToString());
		}
		catch (IOException ex)
		{
			UnityEngine.Debug.Log(ex.StackTrace.ToString());
		}
	}

	/// <summary>
	/// Starts a connect only when neither connection flag is set; otherwise it does nothing. Host
	/// and Port are stored before the thread starts because the thread reads them. Any exception is
	/// swallowed.
	/// </summary>
	public void ConnectToServer(string host, int port)
	{
		try
		{
			UnityEngine.Debug.Log("/gui/icon.png" + GameClient2.IsConnected2.ToString() + "Mã thẻ" + GameClient2.IsConnected.ToString());
			if (!GameClient2.IsConnected2 && !GameClient2.IsConnected)
			{
				this.Host = host;
				this.Port = port;
				UnityEngine.Debug.Log("join index= ");
				UnityEngine.Debug.Log("nhan shop biet doi" + host);
				UnityEngine.Debug.Log(">> load screen" + port.ToString());
				GameClient2.ConnectThread = new Thread(new ThreadStart(this.RunBackgroundConnect));
				GameClient2.ConnectThread.Start();
				this.LastHost = host;
				this.LastPort = port;
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Empties the main-thread queue with PurgeAll rather than ClearAll, then closes the connection
	/// and resets the cipher keys.
	/// </summary>
	public void AbortPendingReceive()
	{
		GameClient2.MainThreadQueue.PurgeAll();
		CloseConnectionAndResetKeys();
	}

	public void ResetReceiveAndDispatch()
	{
		GameClient2.MainThreadQueue.ClearAll();
		ResetConnectionState();
	}

	/// <summary>
	/// Uses the same drain rules as DispatchMainQueue: a packet stays queued until its handler
	/// returns, IsLoaded stops the loop, and a null entry ends the call.
	/// </summary>
	public static void DispatchPendingPackets()
	{
		while (GameClient2.MainThreadQueue.Quantity() > 0)
		{
			Packet message = (Packet)GameClient2.MainThreadQueue.GetItemAt(0);
			if (GameClient3.IsLoaded)
			{
				break;
			}
			if (message == null)
			{
				GameClient2.MainThreadQueue.EraseAt(0);
				return;
			}
			GameClient2.ActiveHandler.HandlePacket(message);
			GameClient2.MainThreadQueue.TrimAt(0);
		}
	}

	/// <summary>
	/// A null id sets both IsAwaitingReply and IsBlocked to true. Opcode 56 writes the state byte
	/// and all fields to the body writer.
	/// </summary>
	public void SendDragDropPacket(sbyte CurrentState)
	{
		GameHelper.LogErrorMessage("kéo thả" + this.BoardId);
		if (this.BoardId == null)
		{
			GameClient2.IsAwaitingReply = true;
			GameClient2.IsBlocked = true;
			return;
		}
		try
		{
			Packet message = new Packet((sbyte)56);
			message.WriterForBody().WriteSByte(CurrentState);
			if (CurrentState == 0)
			{
				message.WriterForBody().WriteUtf8String(this.BoardId);
				message.WriterForBody().WriteInt32(GameClient2.ChannelId);
				message.WriterForBody().WriteInt32(GameClient2.CameraIndex);
				WriteBatchPacket(message);
			}
			GameHelper.ReservedHookG("sttate= " + GameClient2.CameraIndex.ToString() + "/eff/locxoay2.png" + GameClient2.ChannelId.ToString());
		}
		catch (IOException ex)
		{
			UnityEngine.Debug.Log(ex.StackTrace.ToString());
		}
	}

	/// <summary>
	/// Does nothing while IsAwaitingReply2 is set. When IsConnected2 is true and IsConnected is
	/// false, it counts 35 ms units since LastPingTime. More than 41 units resets the receive side;
	/// for example, a 1500 ms gap gives 42 units and resets it.
	/// </summary>
	public void TickReconnect()
	{
		try
		{
			if (this.IsAwaitingReply2)
			{
				return;
			}
			if (this.IsConnectionOpen() && !GameClient2.IsConnected)
			{
				this.CurrentTimestamp = SessionUtility.GetUnixTimestampMs();
				this.ElapsedUnits = (int)(this.CurrentTimestamp - this.LastPingTime) / 35;
				if (this.ElapsedUnits <= 41)
				{
					return;
				}
				this.ResetReceiveState();
				GameClient2.IsAwaitingReply = true;
				if (GameClient2.ActiveHandler == null)
				{
					return;
				}
				// More than 128 ms since ConnectStartTicks pauses the handler and restarts the
				// attempt clock; otherwise the handler is resumed. Both calls are skipped while
				// CallbacksSuppressed is true.
				if (SessionUtility.GetUnixTimestampMs() - GameClient2.ConnectStartTicks > 128L)
				{
					if (!GameClient2.CallbacksSuppressed)
					{
						GameClient2.ActiveHandler.Pause();
					}
					this.LastReceiveTime = (this.LastCheckTime = SessionUtility.GetUnixTimestampMs());
					this.AttemptCount = 1;
				}
				else if (!GameClient2.CallbacksSuppressed)
				{
					GameClient2.ActiveHandler.Resume();
				}
			}
			else
			{
				if (GameClient2.IsConnected)
				{
					return;
				}
				// Here LastPingTime keeps moving, so the first branch measures its gap from the
				// last time this branch ran.
				this.CurrentTimestamp = (this.LastPingTime = SessionUtility.GetUnixTimestampMs());
				if (GameClient2.IsSessionReady)
				{
					return;
				}
				this.LastCheckTime = SessionUtility.GetUnixTimestampMs();
				// Counts 147 ms units since LastReceiveTime; 6 units, which is at least 882 ms,
				// trigger a retry.
				this.AttemptCount = (int)(this.LastCheckTime - this.LastReceiveTime) / 147;
				if (this.AttemptCount >= 6)
				{
					GameClient2.IsSessionReady = false;
					this.AttemptCount = 1;
					GameClient2.IsAwaitingReply = false;
					// Four or more retries mean a full restart through StartRetryThread; below
					// that, RetryConnect runs only when no connect is under way.
					if (this.RetryCount >= 4)
					{
						this.RaiseDisconnected();
						GameClient2.IsAwaitingReply = false;
						this.BoardId = null;
						this.HasFailed = false;
						GameClient2.IsSessionReady = true;
						this.StartRetryThread(this.LastHost, this.LastPort);
					}
					else if (!this.GetIsConnected())
					{
						this.RetryConnect(this.LastHost, this.LastPort);
					}
				}
			}
		}
		catch (Exception ex)
		{
			GameHelper.LogDebugMessage(ex.StackTrace.ToString());
		}
	}

	/// <summary>
	/// XORs the value with the key byte at KeyIndex, then moves the index forward and wraps it.
	/// With a 4-byte key and index 3, it uses key[3] and the index becomes 0. CipherKey must be
	/// assigned before any call.
	/// </summary>
	public static sbyte DecryptByte(sbyte value)
	{
		sbyte[] array = GameClient2.CipherKey;
		sbyte b = GameClient2.KeyIndex;
		GameClient2.KeyIndex = (sbyte)(b + 1);
		sbyte result = (sbyte)(array[(int)b] ^ value);
		if (GameClient2.KeyIndex >= GameClient2.CipherKey.Length)
		{
			GameClient2.KeyIndex %= (sbyte)GameClient2.CipherKey.Length;
		}
		return result;
	}

	/// <summary>
	/// Always passes the packet to Sender. Below 127 pending packets it appends the packet unless
	/// the packet is priority. At 127 or more it drops the oldest packet and does not append this
	/// one.
	/// </summary>
	public void EnqueueReceivedPacket(Packet packet)
	{
		GameClient2.Sender.AddToQueue11(packet);
		if (GameClient2.PendingPackets.ItemTotal() < 127)
		{
			if (!GameClient2.IsPriorityPacket2(packet))
			{
				GameClient2.PendingPackets.Append(packet);
				return;
			}
		}
		else
		{
			GameClient2.PendingPackets.DeleteAt(0);
		}
	}

	public void SetSessionName(string boardId)
	{
		this.BoardId = boardId;
		GameHelper.LogDebugMessage("nhan session " + boardId);
	}

	public void ResetSessionState()
	{
		this.BoardId = null;
		GameClient2.IsSessionReady = false;
	}

	public bool HasConnectStarted()
	{
		return GameClient2.IsConnected2;
	}

	/// <summary>
	/// The result is true only for opcode -70; the two inequality tests cannot change it.
	/// </summary>
	private static bool IsPriorityPacket2(Packet packet)
	{
		return packet.Opcode != -17 && packet.Opcode != -81 && packet.Opcode == -70;
	}

	/// <summary>
	/// Works like TickReconnect with other limits: 48 ms units with more than 108 needed (at least
	/// 5232 ms), a 40 ms pause threshold, then 14 ms attempt units with 3 needed (at least 42 ms)
	/// and 5 retries before a full restart.
	/// </summary>
	public void PollConnectionState()
	{
		try
		{
			if (this.IsAwaitingReply2)
			{
				return;
			}
			if (this.HasConnectStarted() && !GameClient2.IsConnected)
			{
				this.CurrentTimestamp = SessionUtility.GetUnixTimestampMs();
				this.ElapsedUnits = (int)(this.CurrentTimestamp - this.LastPingTime) / 48;
				if (this.ElapsedUnits <= 108)
				{
					return;
				}
				this.ResetReceiveState();
				GameClient2.IsAwaitingReply = false;
				if (GameClient2.ActiveHandler == null)
				{
					return;
				}
				if (SessionUtility.GetUnixTimestampMs() - GameClient2.ConnectStartTicks > 40L)
				{
					if (!GameClient2.CallbacksSuppressed)
					{
						GameClient2.ActiveHandler.Pause();
					}
					this.LastReceiveTime = (this.LastCheckTime = SessionUtility.GetUnixTimestampMs());
					this.AttemptCount = 0;
				}
				else if (!GameClient2.CallbacksSuppressed)
				{
					GameClient2.ActiveHandler.Resume();
				}
			}
			else
			{
				if (GameClient2.IsConnected)
				{
					return;
				}
				this.CurrentTimestamp = (this.LastPingTime = SessionUtility.GetUnixTimestampMs());
				if (GameClient2.IsSessionReady)
				{
					return;
				}
				this.LastCheckTime = SessionUtility.GetUnixTimestampMs();
				this.AttemptCount = (int)(this.LastCheckTime - this.LastReceiveTime) / 14;
				if (this.AttemptCount >= 3)
				{
					GameClient2.IsSessionReady = true;
					this.AttemptCount = 0;
					GameClient2.IsAwaitingReply = true;
					if (this.RetryCount >= 5)
					{
						this.AbortPendingReceive();
						GameClient2.IsAwaitingReply = false;
						this.BoardId = null;
						this.HasFailed = true;
						GameClient2.IsSessionReady = false;
						this.StartRetryThread(this.LastHost, this.LastPort);
					}
					else if (!this.IsConnectSucceeded())
					{
						this.ConnectQuiet(this.LastHost, this.LastPort);
					}
				}
			}
		}
		catch (Exception ex)
		{
			GameHelper.LogDebugMessage(ex.StackTrace.ToString());
		}
	}

	/// <summary>
	/// Sets the connection flags before connecting, so another connect cannot start while this one
	/// runs. On success, setting IsAwaitingReply2 makes every poll method return at once.
	/// </summary>
	private void RunConnectThread()
	{
		GameClient2.ConnectPending = false;
		GameClient2.IsConnected = true;
		Thread.CurrentThread.Priority = ThreadPriority.Normal;
		GameClient2.IsConnected2 = true;
		try
		{
			this.ConnectAndStartSend(this.Host, this.Port);
			GameClient2.ActiveHandler.Connect();
			this.IsAwaitingReply2 = true;
			this.RetryCount = 0;
		}
		catch (Exception)
		{
			if (GameClient2.ActiveHandler != null)
			{
				this.AbortPendingReceive();
				if (!GameClient2.CallbacksSuppressed || !this.HasFailed)
				{
					GameClient2.ActiveHandler.Resume();
				}
			}
		}
	}

	/// <summary>
	/// Works like TickReconnect with 196 ms units: more than 42 units (at least 8428 ms) aborts the
	/// receive side, and the pause threshold is 197 ms. Attempts use 105 ms units, with 3 needed
	/// (at least 315 ms), and 2 retries trigger a full restart.
	/// </summary>
	public void PollReconnect()
	{
		try
		{
			if (this.IsAwaitingReply2)
			{
				return;
			}
			if (this.IsConnectionOpen() && !GameClient2.IsConnected)
			{
				this.CurrentTimestamp = SessionUtility.GetUnixTimestampMs();
				this.ElapsedUnits = (int)(this.CurrentTimestamp - this.LastPingTime) / 196;
				if (this.ElapsedUnits <= 42)
				{
					return;
				}
				this.AbortPendingReceive();
				GameClient2.IsAwaitingReply = true;
				if (GameClient2.ActiveHandler == null)
				{
					return;
				}
				if (SessionUtility.GetUnixTimestampMs() - GameClient2.ConnectStartTicks > 197L)
				{
					if (!GameClient2.CallbacksSuppressed)
					{
						GameClient2.ActiveHandler.Pause();
					}
					this.LastReceiveTime = (this.LastCheckTime = SessionUtility.GetUnixTimestampMs());
					this.AttemptCount = 1;
				}
				else if (!GameClient2.CallbacksSuppressed)
				{
					GameClient2.ActiveHandler.Resume();
				}
			}
			else
			{
				if (GameClient2.IsConnected)
				{
					return;
				}
				this.CurrentTimestamp = (this.LastPingTime = SessionUtility.GetUnixTimestampMs());
				if (GameClient2.IsSessionReady)
				{
					return;
				}
				this.LastCheckTime = SessionUtility.GetUnixTimestampMs();
				this.AttemptCount = (int)(this.LastCheckTime - this.LastReceiveTime) / 105;
				if (this.AttemptCount >= 3)
				{
					GameClient2.IsSessionReady = false;
					this.AttemptCount = 0;
					GameClient2.IsAwaitingReply = false;
					if (this.RetryCount >= 2)
					{
						this.RaiseDisconnected();
						GameClient2.IsAwaitingReply = false;
						this.BoardId = null;
						this.HasFailed = true;
						GameClient2.IsSessionReady = false;
						this.StartRetryThread(this.LastHost, this.LastPort);
					}
					else if (!this.HasConnectStarted())
					{
						this.CheckForUpdate(this.LastHost, this.LastPort);
					}
				}
			}
		}
		catch (Exception ex)
		{
			GameHelper.LogDebugMessage(ex.StackTrace.ToString());
		}
	}

	public void MarkSessionCleared()
	{
		this.BoardId = null;
		GameClient2.IsSessionReady = true;
	}

	/// <summary>
	/// Has the same body as DecryptByte; because XOR undoes itself, applying it twice at the same
	/// key position gives back the original byte.
	/// </summary>
	public static sbyte EncryptByte(sbyte value)
	{
		sbyte[] array = GameClient2.CipherKey;
		sbyte b = GameClient2.KeyIndex;
		GameClient2.KeyIndex = (sbyte)(b + 1);
		sbyte result = (sbyte)(array[(int)b] ^ value);
		if (GameClient2.KeyIndex >= GameClient2.CipherKey.Length)
		{
			GameClient2.KeyIndex %= (sbyte)GameClient2.CipherKey.Length;
		}
		return result;
	}

	/// <summary>
	/// Opcode 126 splits its fields across the data, body and header writers, and a null id clears
	/// both flags.
	/// </summary>
	public void SendTopListPacket(sbyte CurrentState)
	{
		GameHelper.ReservedHookG(" , " + this.BoardId);
		if (this.BoardId == null)
		{
			GameClient2.IsAwaitingReply = false;
			GameClient2.IsBlocked = false;
			return;
		}
		try
		{
			Packet message = new Packet((sbyte)126);
			message.WriterForData().WriteSByte(CurrentState);
			if (CurrentState == 0)
			{
				message.WriterForBody().WriteUtf8String(this.BoardId);
				message.WriterForBody().WriteInt32(GameClient2.ChannelId);
				message.WriterForHeader().WriteInt32(GameClient2.CameraIndex);
				WriteFramedPacket(message);
			}
			GameHelper.ReservedHookL("tName= " + GameClient2.CameraIndex.ToString() + "Top" + GameClient2.ChannelId.ToString());
		}
		catch (IOException ex)
		{
			UnityEngine.Debug.Log(ex.StackTrace.ToString());
		}
	}

	public void AttachSession(ISessionController handler)
	{
		GameClient2.ActiveHandler = handler;
	}

	public void MarkSessionWaiting()
	{
		this.BoardId = null;
		GameClient2.IsSessionReady = true;
	}

	/// <summary>
	/// Measures in whole seconds. The receive side is aborted after more than 15 s (16 s or
	/// longer), the handler is paused after 500 ms, and a retry is considered after 5 s. At 4 or
	/// more retries, BeginConnect restarts the connection.
	/// </summary>
	public void PollLongReconnect()
	{
		try
		{
			if (this.IsAwaitingReply2)
			{
				return;
			}
			if (this.IsClosed() && !GameClient2.IsConnected)
			{
				this.CurrentTimestamp = SessionUtility.GetUnixTimestampMs();
				this.ElapsedUnits = (int)(this.CurrentTimestamp - this.LastPingTime) / 1000;
				if (this.ElapsedUnits <= 15)
				{
					return;
				}
				this.AbortPendingReceive();
				GameClient2.IsAwaitingReply = false;
				if (GameClient2.ActiveHandler == null)
				{
					return;
				}
				if (SessionUtility.GetUnixTimestampMs() - GameClient2.ConnectStartTicks > 500L)
				{
					if (!GameClient2.CallbacksSuppressed)
					{
						GameClient2.ActiveHandler.Pause();
					}
					this.LastReceiveTime = (this.LastCheckTime = SessionUtility.GetUnixTimestampMs());
					this.AttemptCount = 0;
				}
				else if (!GameClient2.CallbacksSuppressed)
				{
					GameClient2.ActiveHandler.Resume();
				}
			}
			else
			{
				if (GameClient2.IsConnected)
				{
					return;
				}
				this.CurrentTimestamp = (this.LastPingTime = SessionUtility.GetUnixTimestampMs());
				if (GameClient2.IsSessionReady)
				{
					return;
				}
				this.LastCheckTime = SessionUtility.GetUnixTimestampMs();
				this.AttemptCount = (int)(this.LastCheckTime - this.LastReceiveTime) / 1000;
				if (this.AttemptCount >= 5)
				{
					GameClient2.IsSessionReady = true;
					this.AttemptCount = 0;
					GameClient2.IsAwaitingReply = false;
					if (this.RetryCount >= 4)
					{
						this.AbortPendingReceive();
						GameClient2.IsAwaitingReply = true;
						this.BoardId = null;
						this.HasFailed = false;
						GameClient2.IsSessionReady = false;
						this.BeginConnect(this.LastHost, this.LastPort);
					}
					else if (!this.IsClosed())
					{
						this.ConnectUnsentLog(this.LastHost, this.LastPort);
					}
				}
			}
		}
		catch (Exception ex)
		{
			GameHelper.LogDebugMessage(ex.StackTrace.ToString());
		}
	}

	/// <summary>
	/// Created when the class loads, so the getters return this object unless it is later set to
	/// null.
	/// </summary>
	protected static GameClient2 Instance = new GameClient2();

	/// <summary>
	/// Its Packets list is emptied by the three Clear/Flush/Discard methods, and each receive
	/// method also adds to it.
	/// </summary>
	private static GameClient2.MessageQueue Sender = new GameClient2.MessageQueue();

	private static bool IsAwaitingReply = true;

	/// <summary>
	/// Null until assigned; the key-stream methods index it without checking.
	/// </summary>
	public static sbyte[] CipherKey = null;

	public static string ServerAddress = string.Empty;

	/// <summary>
	/// Kept bounded by the two receive methods, at 127 and at 60 entries.
	/// </summary>
	public static ObjectList PendingPackets = new ObjectList();

	public static ObjectList MainThreadQueue = new ObjectList();

	/// <summary>
	/// Starts true, so the poll methods make no Pause or Resume calls until it is cleared.
	/// </summary>
	public static bool CallbacksSuppressed = true;

	/// <summary>
	/// On the thread named PlatformInfo.mainThreadName, the packet is handled at once; from any
	/// other thread it is queued for a dispatch method.
	/// </summary>
	public static void RouteToMainThread(Packet packet)
	{
		if (Thread.CurrentThread.Name == PlatformInfo.mainThreadName)
		{
			GameClient2.ActiveHandler.HandlePacket(packet);
			return;
		}
		GameClient2.MainThreadQueue.AddItem(packet);
	}

	public void DiscardSentPackets()
	{
		GameClient2.Sender.Packets.Clear();
	}

	public bool IsConnectSucceeded()
	{
		return GameClient2.IsConnected2;
	}

	/// <summary>
	/// Environment.TickCount counts milliseconds since system start as an int, so it wraps after
	/// about 24.9 days.
	/// </summary>
	public static int GetTickCount3()
	{
		return Environment.TickCount;
	}

	public static void DispatchAllPackets()
	{
		while (GameClient2.MainThreadQueue.LengthOrZero() > 0)
		{
			Packet message = (Packet)GameClient2.MainThreadQueue.ReadAt(0);
			if (GameClient3.IsLoaded)
			{
				break;
			}
			if (message == null)
			{
				GameClient2.MainThreadQueue.DeleteAt(0);
				return;
			}
			GameClient2.ActiveHandler.HandlePacket(message);
			GameClient2.MainThreadQueue.DeleteAt(0);
		}
	}

	/// <summary>
	/// Since &amp; binds tighter than ^, this computes (key &amp; 14) ^ (value &amp; 163). With key
	/// 15 and value 127, that is 14 ^ 35 = 45. Bits of the value outside the mask are lost, so the
	/// value cannot be recovered from the result.
	/// </summary>
	public static sbyte MixKeyByteOne(sbyte value)
	{
		sbyte[] array = GameClient2.CipherKey;
		sbyte b = GameClient2.KeyIndex;
		GameClient2.KeyIndex = (sbyte)(b + 1);
		sbyte result = (sbyte)(array[(int)b] & 14 ^ value & 163);
		if (GameClient2.KeyIndex >= GameClient2.CipherKey.Length)
		{
			GameClient2.KeyIndex %= (sbyte)GameClient2.CipherKey.Length;
		}
		return result;
	}

	public static sbyte MixKeyByteTwo(sbyte value)
	{
		sbyte[] array = GameClient2.CipherKey;
		sbyte b = GameClient2.KeyIndex;
		GameClient2.KeyIndex = (sbyte)(b + 1);
		// Key bits under mask 76 are XORed with value bits under mask 20; for example, key 76 and
		// value 20 give 88.
		sbyte result = (sbyte)(array[(int)b] & 76 ^ value & 20);
		if (GameClient2.KeyIndex >= GameClient2.CipherKey.Length)
		{
			GameClient2.KeyIndex %= (sbyte)GameClient2.CipherKey.Length;
		}
		return result;
	}

	public void ClearSessionFlag()
	{
		this.BoardId = null;
		GameClient2.IsSessionReady = false;
	}

	public bool IsConnectionOpen()
	{
		return GameClient2.IsConnected2;
	}

	/// <summary>
	/// Works like ConnectToServer but runs RunConnectThread2 on the new thread.
	/// </summary>
	public void StartRetryThread(string host, int port)
	{
		try
		{
			UnityEngine.Debug.Log("user" + GameClient2.IsConnected2.ToString() + "/gui2/popup14.png" + GameClient2.IsConnected.ToString());
			if (!GameClient2.IsConnected2 && !GameClient2.IsConnected)
			{
				this.Host = host;
				this.Port = port;
				UnityEngine.Debug.Log(" body=");
				UnityEngine.Debug.Log("CANNOT START AUDIO WHEN STARTING" + host);
				UnityEngine.Debug.Log("Num= " + port.ToString());
				GameClient2.ConnectThread = new Thread(new ThreadStart(this.RunConnectThread2));
				GameClient2.ConnectThread.Start();
				this.LastHost = host;
				this.LastPort = port;
			}
		}
		catch (Exception)
		{
		}
	}

	public static GameClient2 GetClientInstance2()
	{
		if (GameClient2.Instance == null)
		{
			GameClient2.Instance = new GameClient2();
		}
		return GameClient2.Instance;
	}

	public static void PostToMainThread(Packet packet)
	{
		if (Thread.CurrentThread.Name == PlatformInfo.mainThreadName)
		{
			GameClient2.ActiveHandler.HandlePacket(packet);
			return;
		}
		GameClient2.MainThreadQueue.AppendItem(packet);
	}

	/// <summary>
	/// Works like EnqueueReceivedPacket but keeps at most 60 pending packets and uses
	/// IsSpecialMessageType to pick the packets it does not append.
	/// </summary>
	public void HandleIncomingPacket(Packet packet)
	{
		GameClient2.Sender.EnqueueFire(packet);
		if (GameClient2.PendingPackets.LengthOrZero() < 60)
		{
			if (!IsSpecialMessageType(packet))
			{
				GameClient2.PendingPackets.AppendItem(packet);
				return;
			}
		}
		else
		{
			GameClient2.PendingPackets.DiscardAt(0);
		}
	}

	/// <summary>
	/// Values greater than 1 are copied unchanged. Any other value has 256 added before the
	/// narrowing cast; for example, -1 becomes 255.
	/// </summary>
	public static byte[] ConvertSignedToBytes(sbyte[] values)
	{
		byte[] result = new byte[values.Length];
		for (int i = 0; i < values.Length; i++)
		{
			if (values[i] > 1)
			{
				result[i] = (byte)values[i];
			}
			else
			{
				// In the default unchecked context, 0 and 1 become 256 and 257, which the cast
				// truncates back to 0 and 1; -128 becomes 128.
				result[i] = (byte)(values[i] + 256);
			}
		}
		return result;
	}

	public static void PostPacketToMainThread(Packet packet)
	{
		if (Thread.CurrentThread.Name == PlatformInfo.mainThreadName)
		{
			GameClient2.ActiveHandler.HandlePacket(packet);
			return;
		}
		GameClient2.MainThreadQueue.Attach(packet);
	}
}
