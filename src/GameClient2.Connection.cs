/*
 * Maintains a TCP game connection and moves packets between it and the session handler. A connect
 * routine opens the socket, wraps one stream in a BinaryReader and a BinaryWriter, starts a send
 * thread and a receive thread, and writes an opening packet. Outgoing frames are an opcode, a
 * two-byte length and then body bytes. While IsBlocked is set, each of those bytes passes through
 * a key transform that advances a shared index into CipherKey, so writes must happen in the same
 * order on both ends. Incoming packets reach ActiveHandler directly on the main thread, or through
 * MainThreadQueue from other threads. UpdateConnectionState polls timestamps to pause, resume or
 * restart connecting, and ResetConnection tears all of this down.
 */
using System;
using System.Text;
using UnityEngine;
using System.IO;
using System.Net.Sockets;

public partial class GameClient2 : KindClassifier, IPacketRouter
{
    /// <summary>
    /// The current thread's name is compared with PlatformInfo.mainThreadName to choose a path. On
    /// the main thread the handler runs at once. Any other thread, such as the receive thread,
    /// appends the packet to MainThreadQueue, and one of the drain methods later handles it on the
    /// main thread.
    /// </summary>
    public static void DispatchPacket2(Packet packet)
    {
        if (System.Threading.Thread.CurrentThread.Name == PlatformInfo.mainThreadName)
        {
            ActiveHandler.HandlePacket(packet);
        }
        else
        {
            MainThreadQueue.Append(packet);
        }
    }
    public void ResetSendBuffer()
    {
        // Drops outgoing packets that Sender has queued but not yet written. Nothing resends them
        // unless they are also held in PendingPackets.
        Sender.Packets.Clear();
    }
    public void ClearBoardAndReady()
    {
        // IsSessionReady sets the marker byte that the frame writers add for their special
        // opcodes. It also makes the idle branch of UpdateConnectionState return early.
        BoardId = null;
        IsSessionReady = true;
    }

    private static void WriteLengthPrefixedPacket(Packet packet)
    {
        // Frame layout is opcode, then length, then body. The key transforms consume key positions
        // in exactly that order, so reordering these writes would shift every later byte against
        // the key.
        sbyte[] body = packet.GetBufferBytes();
        try
        {
            if (IsBlocked)
            {
                // In blocked mode the opcode is transformed first, so it uses the key position
                // that follows the previous frame's last byte.
                sbyte opcode = ApplySecondaryKeyByteShifted(packet.Opcode);
                writer.Write(opcode);
            }
            else
            {
                writer.Write(packet.Opcode);
            }
            if (body != null)
            {
                // Length is split into a high and a low byte. For a 300-byte body, high = 300 >> 8
                // = 1 and low = 300 & 255 = 44. In plain mode the ushort write is little-endian,
                // so the wire gets 44 and then 1.
                int length = body.Length;
                if (IsBlocked)
                {
                    int high = ApplySecondaryKeyByteMasked((sbyte)(length >> 8));
                    writer.Write((sbyte)high);
                    int low = ApplySecondaryKeyByteWrapped((sbyte)(length & 255));
                    writer.Write((sbyte)low);
                }
                else
                {
                    // The ushort cast keeps only the low 16 bits, so lengths above 65535 wrap.
                    writer.Write((ushort)length);
                }
                if (IsBlocked)
                {
                    // Each body byte consumes one key position, so a 300-byte body advances the
                    // index 300 times.
                    for (int i = 0; i < body.Length; i++)
                    {
                        sbyte encoded = ApplySecondaryKeyByteMasked(body[i]);
                        writer.Write(encoded);
                    }
                }
                else if (packet.Opcode == 70)
                {
                    // For opcode 70 in plain mode, one marker byte follows the length: -1 while
                    // the session is not ready, 1 once it is.
                    if (!IsSessionReady)
                    {
                        writer.Write((sbyte)(-1));
                    }
                    else
                    {
                        writer.Write((sbyte)1);
                    }
                }
                // BytesSent is a running total: a fixed amount per frame plus the body length.
                BytesSent = BytesSent + 4 + body.Length;
            }
            else
            {
                if (IsBlocked)
                {
                    // A null body is sent as a zero length with no body bytes.
                    int emptyLength = 0;
                    int high = ApplySecondaryKeyByteAdvanced((sbyte)(emptyLength >> 2));
                    writer.Write((sbyte)high);
                    int low = ApplySecondaryKeyByteAdvanced((sbyte)(emptyLength & -157));
                    writer.Write((sbyte)low);
                }
                else
                {
                    writer.Write((ushort)0);
                }
                BytesSent += 3;
            }
            // Flush pushes the buffered bytes to the network stream. Any exception from the writes
            // or the flush is only logged as a stack trace, and the caller is not told.
            writer.Flush();
        }
        catch (Exception ex)
        {
            Debug.Log(ex.StackTrace);
        }
    }
    public void RetryConnect(string host, int port)
    {
        // RetryCount is incremented even when BeginConnect does nothing because a connect flag is
        // already set. The log line adds the number of packets still waiting in Sender.
        RetryCount++;
        BeginConnect(host, port);
        GameHelper.LogErrorMessage("/mb/mb00.png" + Sender.Packets.Count);
    }

    public void ConnectAndStart(string host, int port)
    {
        // TcpClient.Connect blocks the calling thread until it connects or throws. Callers run
        // this on a connect thread, so a failure reaches their catch block.
        Connection = new TcpClient();
        Connection.Connect(host, port);
        ClientStream = Connection.GetStream();
        // Reader and writer share one stream. Both must exist before the threads start and before
        // the opening packet is written.
        reader = new BinaryReader(ClientStream, new UTF8Encoding());
        writer = new BinaryWriter(ClientStream, new UTF8Encoding());
        new System.Threading.Thread(new System.Threading.ThreadStart(Sender.RunPlayerLoop)).Start();
        PacketReceiver receiver = new PacketReceiver();
        LifecycleHooks.OnPause(" boardName= ");
        ReceiveThread = new System.Threading.Thread(new System.Threading.ThreadStart(receiver.ConfigLoop));
        ReceiveThread.Start();
        // ConnectStartTicks is later compared in UpdateConnectionState to decide between pausing
        // and resuming the handler.
        ConnectStartTicks = GetTickCount();
        IsConnected = true;
        // The first packet sent on a new connection has opcode -42.
        WriteMessageWide(new Packet(-42));
    }

    /// <summary>
    /// Same frame layout as WriteLengthPrefixedPacket, but with different transforms for each field
    /// and with opcode 87 getting the ready marker byte in plain mode.
    /// </summary>
    private static void WriteBatchPacket(Packet packet)
    {
        sbyte[] body = packet.GetBytes();
        try
        {
            if (IsBlocked)
            {
                // Opcode and body go through different transform functions. Any change here must
                // match how the peer decodes each field.
                sbyte opcode = ApplySecondaryKeyByteAdvanced(packet.Opcode);
                writer.Write(opcode);
            }
            else
            {
                writer.Write(packet.Opcode);
            }
            if (body != null)
            {
                int length = body.Length;
                if (IsBlocked)
                {
                    int high = ApplySecondaryKeyByteShifted((sbyte)(length >> 8));
                    writer.Write((sbyte)high);
                    int low = ApplySecondaryKeyByteAdvanced((sbyte)(length & 255));
                    writer.Write((sbyte)low);
                }
                else
                {
                    writer.Write((ushort)length);
                }
                if (IsBlocked)
                {
                    for (int i = 0; i < body.Length; i++)
                    {
                        sbyte encoded = ApplySecondaryKeyByte(body[i]);
                        writer.Write(encoded);
                    }
                }
                else if (packet.Opcode == 87)
                {
                    if (!IsSessionReady)
                    {
                        writer.Write((sbyte)(-1));
                    }
                    else
                    {
                        writer.Write((sbyte)1);
                    }
                }
                // Adds a different fixed overhead than the other writers, plus the body length.
                BytesSent = BytesSent + 5 + body.Length;
            }
            else
            {
                if (IsBlocked)
                {
                    int emptyLength = 0;
                    int high = ApplySecondaryKeyByteAdvanced((sbyte)(emptyLength >> 6));
                    writer.Write((sbyte)high);
                    // The empty-length low byte uses XorCipherByteD, which advances SecondKeyIndex
                    // rather than KeyIndex.
                    int low = XorCipherByteD((sbyte)(emptyLength & -69));
                    writer.Write((sbyte)low);
                }
                else
                {
                    writer.Write((ushort)0);
                }
                BytesSent += 2;
            }
            writer.Flush();
        }
        catch (Exception ex)
        {
            Debug.Log(ex.StackTrace);
        }
    }
    /// <summary>
    /// Every packet goes to Sender. PendingPackets also keeps a copy for ResendQueuedMessages,
    /// capped at 200 entries. With 199 held, a normal packet is attached and the count becomes 200.
    /// The next packet finds 200, removes the oldest at index 0 and is not attached itself, which
    /// leaves 199.
    /// </summary>
    public void RoutePacket(Packet packet)
    {
        Sender.EnqueueAngle(packet);
        if (PendingPackets.LengthOrZero() < 200)
        {
            // Priority opcodes are sent but never kept for resending.
            if (!IsPriorityPacket(packet))
            {
                PendingPackets.Attach(packet);
                return;
            }
        }
        else
        {
            PendingPackets.DeleteAt(0);
        }
    }
    public bool GetIsConnected()
    {
        // Reports IsConnected2, the flag the connect threads set, not IsConnected.
        return IsConnected2;
    }

    /// <summary>
    /// Shares the frame layout of the other writers. Opcode 30 gets the ready marker in plain mode,
    /// and an empty body is sent with length 1.
    /// </summary>
    private static void WriteFramedPacket(Packet packet)
    {
        sbyte[] body = packet.GetBufferBytes();
        try
        {
            if (IsBlocked)
            {
                sbyte opcode = ApplySecondaryKeyByteShifted(packet.Opcode);
                writer.Write(opcode);
            }
            else
            {
                writer.Write(packet.Opcode);
            }
            if (body != null)
            {
                int length = body.Length;
                if (IsBlocked)
                {
                    int high = ApplySecondaryKeyByteMasked((sbyte)(length >> 1));
                    writer.Write((sbyte)high);
                    int low = ApplySecondaryKeyByteAdvanced((sbyte)(length & 22));
                    writer.Write((sbyte)low);
                }
                else
                {
                    writer.Write((ushort)length);
                }
                if (IsBlocked)
                {
                    for (int i = 1; i < body.Length; i++)
                    {
                        sbyte encoded = ApplySecondaryKeyByte(body[i]);
                        writer.Write(encoded);
                    }
                }
                else if (packet.Opcode == 30)
                {
                    if (!IsSessionReady)
                    {
                        writer.Write((sbyte)(-1));
                    }
                    else
                    {
                        writer.Write((sbyte)1);
                    }
                }
                // Adds a per-frame overhead that differs from the other writers, plus the body
                // length.
                BytesSent = BytesSent + 2 + body.Length;
            }
            else
            {
                if (IsBlocked)
                {
                    int emptyLength = 1;
                    int high = XorCipherByteD((sbyte)(emptyLength >> 3));
                    writer.Write((sbyte)high);
                    int low = ApplySecondaryKeyByteWrapped((sbyte)(emptyLength & 131));
                    writer.Write((sbyte)low);
                }
                else
                {
                    writer.Write((ushort)1);
                }
                BytesSent += 7;
            }
            writer.Flush();
        }
        catch (Exception ex)
        {
            Debug.Log(ex.StackTrace);
        }
    }
    public bool GetIsConnectedState()
    {
        return IsConnected2;
    }
    /// <summary>
    /// Runs on a connect thread. It sets IsConnected2 before connecting, so BeginConnect refuses to
    /// start a second attempt while this one runs.
    /// </summary>
    private void RunConnectThread2()
    {
        ConnectPending = true;
        IsConnected = false;
        System.Threading.Thread.CurrentThread.Priority = System.Threading.ThreadPriority.Lowest;
        IsConnected2 = true;
        try
        {
            // On success the handler is told and RetryCount goes back to 1. Any exception from the
            // socket or from Connect jumps to the catch block.
            ConnectSocket(Host, Port);
            ActiveHandler.Connect();
            IsAwaitingReply2 = false;
            RetryCount = 1;
        }
        catch (Exception)
        {
            if (ActiveHandler != null)
            {
                FlushPendingPackets();
                // Resume is skipped only when callbacks are suppressed and HasFailed is also set.
                // Either one alone still lets the handler resume.
                if (!CallbacksSuppressed || !HasFailed)
                {
                    ActiveHandler.Resume();
                }
            }
        }
    }
    public void ReconnectWithLog(string host, int port)
    {
        // Starts a retry thread instead of going through BeginConnect, so the flag checks in
        // BeginConnect do not apply here.
        RetryCount++;
        StartRetryThread(host, port);
        GameHelper.ReservedHookL("Cao" + Sender.Packets.Count);
    }
    public void ConnectQuiet(string host, int port)
    {
        // Adding zero leaves RetryCount unchanged. This is a connect attempt that does not count
        // as a retry.
        RetryCount += 0;
        BeginConnect(host, port);
        GameHelper.LogErrorMessage("x" + Sender.Packets.Count);
    }


    /// <summary>
    /// Main-thread drain for packets queued by DispatchPacket2, taken from the head. A packet is
    /// removed only after HandlePacket returns, so one that throws stays at the head.
    /// </summary>
    public static void DrainReceiveQueue()
    {
        while (MainThreadQueue.ReportedCount() > 0)
        {
            Packet packet = (Packet)MainThreadQueue.GetItemAt(0);
            // While GameClient3.IsLoaded is set the drain stops and leaves the queue untouched for
            // a later call.
            if (GameClient3.IsLoaded)
            {
                break;
            }
            // A null entry is removed and ends this drain, even if more packets follow it.
            if (packet == null)
            {
                MainThreadQueue.DeleteAt(0);
                return;
            }
            ActiveHandler.HandlePacket(packet);
            MainThreadQueue.TrimAt(0);
        }
    }
    /// <summary>
    /// Differs from ConnectAndStart in its send and receive loops. It also leaves IsConnected false
    /// and sends opcode 98 as its opening packet.
    /// </summary>
    public void ConnectAndStartSend(string host, int port)
    {
        Connection = new TcpClient();
        Connection.Connect(host, port);
        ClientStream = Connection.GetStream();
        reader = new BinaryReader(ClientStream, new UTF8Encoding());
        writer = new BinaryWriter(ClientStream, new UTF8Encoding());
        new System.Threading.Thread(new System.Threading.ThreadStart(Sender.RunIndexLoop)).Start();
        PacketReceiver receiver = new PacketReceiver();
        LifecycleHooks.OnPause("SendM TOP: ");
        ReceiveThread = new System.Threading.Thread(new System.Threading.ThreadStart(receiver.ConfigLoop));
        ReceiveThread.Start();
        ConnectStartTicks = GetTickCount3();
        IsConnected = false;
        WriteMessageWide(new Packet(98));
    }

    /// <summary>
    /// Creates the shared instance on the first call and returns that same object on every later
    /// call. GetInstanceLazy does the same.
    /// </summary>
    public static GameClient2 GetInstance4()
    {
        if (Instance == null)
        {
            Instance = new GameClient2();
        }
        return Instance;
    }
    public void ConnectAndLogDay(string host, int port)
    {
        RetryCount++;
        StartConnectThread(host, port);
        GameHelper.LogDebugMessage("TOI DAY 1" + Sender.Packets.Count);
    }
    public void SetListener(ISessionController listener)
    {
        ActiveHandler = listener;
    }
    /// <summary>
    /// Writes held packets from startIndex to the end, then sends a session packet.
    /// </summary>
    public void ResendQueuedMessages(int startIndex)
    {
        try
        {
            for (int i = startIndex; i < PendingPackets.LengthOrZero(); i++)
            {
                Packet packet = (Packet)PendingPackets.ReadAt(i);
                WriteMessageWide(packet);
                GameHelper.LogDebugMessage("gui lai message " + packet.Opcode);
            }
            SendSessionPacket(2);
        }
        catch (Exception ex)
        {
            GameHelper.LogDebugMessage(ex.StackTrace.ToString());
        }
        // PurgeAll sits outside the try block, so every held packet is dropped whether or not the
        // resend succeeded, including those before startIndex.
        PendingPackets.PurgeAll();
    }
    /// <summary>
    /// Drain variant that also halts while GameClient3.IsLoaded is set and stops at the first null
    /// entry.
    /// </summary>
    public static void DrainReceiveQueueFromZero()
    {
        while (MainThreadQueue.ItemTotal() > 0)
        {
            Packet packet = (Packet)MainThreadQueue.FetchAt(1);
            if (GameClient3.IsLoaded)
            {
                break;
            }
            if (packet == null)
            {
                MainThreadQueue.ExcludeAt(0);
                return;
            }
            ActiveHandler.HandlePacket(packet);
            MainThreadQueue.DiscardAt(0);
        }
    }
    public static GameClient2 GetInstanceLazy()
    {
        if (Instance == null)
        {
            Instance = new GameClient2();
        }
        return Instance;
    }
    /// <summary>
    /// Starts a connect thread only when IsConnected2 and IsConnected are both false, so calls made
    /// while a connection is active or pending are ignored.
    /// </summary>
    public void BeginConnect(string host, int port)
    {
        try
        {
            UnityEngine.Debug.Log("connect ...!" + IsConnected2 + "  ::  " + IsConnected);
            if (!IsConnected2 && !IsConnected)
            {
                // Host and Port are stored before the thread starts. The connect routines shown
                // here read them.
                this.Host = host;
                this.Port = port;
                UnityEngine.Debug.Log("connecting...!");
                UnityEngine.Debug.Log("host: " + host);
                UnityEngine.Debug.Log("port: " + port);
                ConnectThread = new System.Threading.Thread(new System.Threading.ThreadStart(RunHighPriorityConnect));
                ConnectThread.Start();
                // LastHost and LastPort are what UpdateConnectionState reconnects to after a
                // timeout.
                LastHost = host;
                LastPort = port;
            }
        }
        catch (Exception)
        {
        }
    }
    public void SetLeaveBoardId(string boardId)
    {
        this.BoardId = boardId;
        GameHelper.LogErrorMessage("<< LeaveBoard ID : " + boardId);
    }
    /// <summary>
    /// Reads the key byte at KeyIndex, then moves the index forward and wraps it at the key length.
    /// With a key of length 4 and KeyIndex 3, it reads key[3] and KeyIndex becomes 4 and then 0.
    /// Because &amp; binds tighter than ^, the result is (key &amp; mask) ^ (value &amp; mask).
    /// </summary>
    public static sbyte XorCipherByteA(sbyte value)
    {
        sbyte[] key = CipherKey;
        sbyte index = KeyIndex;
        KeyIndex = (sbyte)(index + 1);
        sbyte result = (sbyte)(key[index] & 177 ^ value & 48);
        if (KeyIndex >= CipherKey.Length)
        {
            KeyIndex %= (sbyte)CipherKey.Length;
        }
        return result;
    }
    /// <summary>
    /// The connect thread variants call this. It uses the ItemLoop receive loop and sends opcode
    /// -67 through the compact framed writer.
    /// </summary>
    public void ConnectSocket(string host, int port)
    {
        Connection = new TcpClient();
        Connection.Connect(host, port);
        ClientStream = Connection.GetStream();
        reader = new BinaryReader(ClientStream, new UTF8Encoding());
        writer = new BinaryWriter(ClientStream, new UTF8Encoding());
        new System.Threading.Thread(new System.Threading.ThreadStart(Sender.RunRoleLoop)).Start();
        PacketReceiver receiver = new PacketReceiver();
        LifecycleHooks.OnPartition("/gui2/btn0right.png");
        ReceiveThread = new System.Threading.Thread(new System.Threading.ThreadStart(receiver.ItemLoop));
        ReceiveThread.Start();
        ConnectStartTicks = GetTickCount();
        IsConnected = true;
        WriteFramedMessageCompact(new Packet(-67));
    }

    /// <summary>
    /// Shares KeyIndex with the A, C and E transforms, so mixing them in one frame advances a
    /// single shared position.
    /// </summary>
    public static sbyte XorCipherByteB(sbyte value)
    {
        sbyte[] key = CipherKey;
        sbyte index = KeyIndex;
        KeyIndex = (sbyte)(index + 1);
        sbyte result = (sbyte)(key[index] & -135 ^ value & 179);
        if (KeyIndex >= CipherKey.Length)
        {
            KeyIndex %= (sbyte)CipherKey.Length;
        }
        return result;
    }

    public static sbyte XorCipherByteC(sbyte value)
    {
        sbyte[] key = CipherKey;
        sbyte index = KeyIndex;
        KeyIndex = (sbyte)(index + 1);
        // Both masks keep all eight bits, so this is a plain key XOR. For key byte 15 and value
        // 51, the result is 15 ^ 51 = 60. Applying it again with the same key byte gives back 51.
        sbyte result = (sbyte)(key[index] & 255 ^ value & 255);
        if (KeyIndex >= CipherKey.Length)
        {
            KeyIndex %= (sbyte)CipherKey.Length;
        }
        return result;
    }
    public void ConnectWithExitLog(string host, int port)
    {
        RetryCount++;
        StartConnectThread(host, port);
        GameHelper.ReservedHookG("Thoát" + Sender.Packets.Count);
    }
    /// <summary>
    /// Writes held packets from startIndex, then sends a chat request. Afterwards every held packet
    /// is wiped, whatever the outcome.
    /// </summary>
    public void ProcessBoardPackets(int startIndex)
    {
        try
        {
            for (int i = startIndex; i < PendingPackets.ItemTotal(); i++)
            {
                Packet packet = (Packet)PendingPackets.FetchAt(i);
                WritePacket(packet);
                GameHelper.ReservedHookL("userAo" + packet.Opcode);
            }
            SendChatRequest(3);
        }
        catch (Exception ex)
        {
            GameHelper.LogDebugMessage(ex.StackTrace.ToString());
        }
        PendingPackets.Wipe();
    }
    /// <summary>
    /// Loops only while more than one item is queued, so a single remaining packet is left for a
    /// later call.
    /// </summary>
    public static void DrainReceiveQueueSkipOne()
    {
        while (MainThreadQueue.Quantity() > 1)
        {
            Packet packet = (Packet)MainThreadQueue.PeekAt(1);
            if (GameClient3.IsLoaded)
            {
                break;
            }
            if (packet == null)
            {
                MainThreadQueue.DropAt(0);
                return;
            }
            ActiveHandler.HandlePacket(packet);
            MainThreadQueue.DiscardAt(0);
        }
    }
    public void ClearBoardAndSetReady()
    {
        BoardId = null;
        IsSessionReady = true;
    }

    /// <summary>
    /// These opcodes are left out of PendingPackets in RoutePacket.
    /// </summary>
    private static bool IsPriorityPacket(Packet packet)
    {
        return packet.Opcode == -27 || (packet.Opcode == -127 || packet.Opcode == -102);
    }
    /// <summary>
    /// Maps each signed value to its 0 to 255 form. For example, 5 stays 5, -1 becomes 255 and -128
    /// becomes 128. Zero takes the +256 path, and 256 cast to byte is 0. A null array throws on
    /// values.Length.
    /// </summary>
    public static byte[] ToUnsignedBytes(sbyte[] values)
    {
        byte[] result = new byte[values.Length];
        for (int i = 0; i < values.Length; i++)
        {
            if (values[i] > 0)
            {
                result[i] = (byte)values[i];
            }
            else
            {
                result[i] = (byte)(values[i] + 256);
            }
        }
        return result;
    }
    /// <summary>
    /// Positive values pass through. Zero and negatives are shifted by 256 before the cast, so -1
    /// becomes 255.
    /// </summary>
    public static byte ToUnsignedByte(sbyte value)
    {
        if (value > 0)
        {
            return (byte)value;
        }
        return (byte)(value + 256);
    }
    private static void ResetConnection()
    {
        // Both key indices restart at 1, so the next key stream starts from the same position on
        // both ends.
        GameHelper.ReservedHookG("eff" + ChannelId + "Main Camera" + CameraIndex);
        KeyIndex = 1;
        SecondKeyIndex = 1;
        // The chained assignments stamp the receive and check times, and the ping and current
        // times, with one fresh timestamp each. This restarts the timeout arithmetic in
        // UpdateConnectionState.
        GetCurrentSession().LastReceiveTime = GetInstance2().LastCheckTime = SessionUtility.GetUnixTimestampMs();
        GetInstanceLazy().LastPingTime = GetInstanceLazy().CurrentTimestamp = SessionUtility.GetUnixTimestampMs();
        try
        {
            IsBlocked = true;
            // After this, CipherKey is null and IsBlocked is true. A new key must be assigned
            // before the next blocked write, or the transforms' key[index] lookup throws.
            CipherKey = null;
            IsSessionReady = false;
            IsConnected2 = true;
            IsConnected = false;
            // Closes the connection, then the stream, then the writer, then the reader. Because
            // the catch block swallows errors, a close that throws leaves the later fields
            // unchanged.
            if (Connection != null)
            {
                Connection.Close();
                Connection = null;
            }
            if (ClientStream != null)
            {
                ClientStream.Close();
                ClientStream = null;
            }
            if (writer != null)
            {
                writer.Close();
                writer = null;
            }
            if (reader != null)
            {
                reader.Close();
                reader = null;
            }
            // Only the thread references are cleared. Nothing here stops those threads.
            SendThread = null;
            ReceiveThread = null;
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Reconnect variant. It connects with ConnectAndStart, raises a disconnect on failure, and
    /// resets RetryCount to 0 on success.
    /// </summary>
    private void RunReconnectThread()
    {
        ConnectPending = true;
        IsConnected = true;
        System.Threading.Thread.CurrentThread.Priority = System.Threading.ThreadPriority.AboveNormal;
        IsConnected2 = true;
        try
        {
            ConnectAndStart(Host, Port);
            ActiveHandler.Connect();
            IsAwaitingReply2 = false;
            RetryCount = 0;
        }
        catch (Exception)
        {
            if (ActiveHandler != null)
            {
                // The disconnect is raised before the handler may resume, so listeners see it
                // first.
                RaiseDisconnected();
                if (!CallbacksSuppressed || !HasFailed)
                {
                    ActiveHandler.Resume();
                }
            }
        }
    }
    public void SetBoardIdWithError(string boardId)
    {
        this.BoardId = boardId;
        GameHelper.ReservedHookG("CANNOT GET INPUTSTREAM " + boardId);
    }
    public void FlushSendBuffer()
    {
        Sender.Packets.Clear();
    }
    /// <summary>
    /// Meant to be polled. The first branch runs while a connect is flagged but IsConnected is
    /// still false, and checks how long since the last ping. The other branch handles idle timeouts
    /// when not in that state.
    /// </summary>
    public void UpdateConnectionState()
    {
        try
        {
            if (IsAwaitingReply2)
            {
                return;
            }
            if (GetIsConnectedState() && !IsConnected)
            {
                CurrentTimestamp = SessionUtility.GetUnixTimestampMs();
                // The cast applies to the difference before the division. A gap of 100 gives 25
                // and returns; a gap of 120 gives 30 and carries on.
                ElapsedUnits = (int)(CurrentTimestamp - LastPingTime) / 4;
                if (ElapsedUnits <= 28)
                {
                    return;
                }
                ResetReceiveAndDispatch();
                IsAwaitingReply = true;
                if (ActiveHandler == null)
                {
                    return;
                }
                // If the connect started more than 69 units ago, the handler is paused and the
                // timers restart. Otherwise it is resumed, unless callbacks are suppressed.
                if (SessionUtility.GetUnixTimestampMs() - ConnectStartTicks > 69L)
                {
                    if (!CallbacksSuppressed)
                    {
                        ActiveHandler.Pause();
                    }
                    LastReceiveTime = LastCheckTime = SessionUtility.GetUnixTimestampMs();
                    AttemptCount = 1;
                }
                else if (!CallbacksSuppressed)
                {
                    ActiveHandler.Resume();
                }
            }
            else
            {
                if (IsConnected)
                {
                    return;
                }
                // Refreshing LastPingTime here keeps the first branch's timer from counting time
                // spent in this state.
                CurrentTimestamp = LastPingTime = SessionUtility.GetUnixTimestampMs();
                if (IsSessionReady)
                {
                    return;
                }
                LastCheckTime = SessionUtility.GetUnixTimestampMs();
                // AttemptCount is the receive gap halved, so any gap of 2 or more reaches the
                // reconnect logic.
                AttemptCount = (int)(LastCheckTime - LastReceiveTime) / 2;
                if (AttemptCount >= 1)
                {
                    IsSessionReady = true;
                    AttemptCount = 1;
                    IsAwaitingReply = true;
                    // After two or more retries, pending packets are flushed, the board is
                    // cleared, HasFailed is set and a new connect thread targets the last host.
                    // Otherwise a counted retry starts only when IsConnected2 is false.
                    if (RetryCount >= 2)
                    {
                        FlushPendingPackets();
                        IsAwaitingReply = false;
                        BoardId = null;
                        HasFailed = true;
                        IsSessionReady = false;
                        StartConnectThread(LastHost, LastPort);
                    }
                    else if (!GetIsConnected())
                    {
                        ConnectWithExitLog(LastHost, LastPort);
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
    /// Uses SecondKeyIndex, separate from KeyIndex, so calls here do not shift the position used by
    /// the A, B, C and E transforms.
    /// </summary>
    public static sbyte XorCipherByteD(sbyte value)
    {
        sbyte[] key = CipherKey;
        sbyte index = SecondKeyIndex;
        SecondKeyIndex = (sbyte)(index + 1);
        sbyte result = (sbyte)(key[index] & 93 ^ value & -161);
        if (SecondKeyIndex >= CipherKey.Length)
        {
            SecondKeyIndex %= (sbyte)CipherKey.Length;
        }
        return result;
    }
    public void DiscardSendBuffer()
    {
        Sender.Packets.Clear();
    }
    /// <summary>
    /// Retry variant. It clears IsConnected2 while it runs, so BeginConnect's flag check no longer
    /// reflects this attempt.
    /// </summary>
    private void RunRetryThread()
    {
        ConnectPending = false;
        IsConnected = true;
        System.Threading.Thread.CurrentThread.Priority = System.Threading.ThreadPriority.Normal;
        IsConnected2 = false;
        try
        {
            ConnectSocket(Host, Port);
            ActiveHandler.Connect();
            IsAwaitingReply2 = false;
            RetryCount = 1;
        }
        catch (Exception)
        {
            if (ActiveHandler != null)
            {
                FlushPendingPackets();
                if (!CallbacksSuppressed || !HasFailed)
                {
                    ActiveHandler.Resume();
                }
            }
        }
    }
    /// <summary>
    /// Head-first drain. Both the peek and the removals act on index 0.
    /// </summary>
    public static void DrainReceiveQueueHead()
    {
        while (MainThreadQueue.ReportedCount() > 0)
        {
            Packet packet = (Packet)MainThreadQueue.PeekAt(0);
            if (GameClient3.IsLoaded)
            {
                break;
            }
            if (packet == null)
            {
                MainThreadQueue.TrimAt(0);
                return;
            }
            ActiveHandler.HandlePacket(packet);
            MainThreadQueue.DiscardAt(0);
        }
    }
    public void ConnectUnsentLog(string host, int port)
    {
        // Counts as a retry, and logs the number of messages still waiting in Sender.
        RetryCount++;
        BeginConnect(host, port);
        GameHelper.LogDebugMessage("message chưa gửi = " + Sender.Packets.Count);
    }
    public static sbyte XorCipherByteE(sbyte value)
    {
        sbyte[] key = CipherKey;
        sbyte index = KeyIndex;
        KeyIndex = (sbyte)(index + 1);
        sbyte result = (sbyte)(key[index] & -162 ^ value & 105);
        if (KeyIndex >= CipherKey.Length)
        {
            KeyIndex %= (sbyte)CipherKey.Length;
        }
        return result;
    }
    public static void DrainReceiveQueueIdle()
    {
        while (MainThreadQueue.ReportedCount() > 0)
        {
            Packet packet = (Packet)MainThreadQueue.FetchAt(1);
            if (GameClient3.IsLoaded)
            {
                break;
            }
            if (packet == null)
            {
                MainThreadQueue.EraseAt(0);
                return;
            }
            ActiveHandler.HandlePacket(packet);
            MainThreadQueue.DropAt(1);
        }
    }
    public void SetBoardIdLog(string boardId)
    {
        this.BoardId = boardId;
        GameHelper.ReservedHookG("  ---------------" + boardId);
    }
    public void Shutdown()
    {
        // The queue is emptied first, so no packet received earlier reaches the handler after the
        // connection is torn down.
        MainThreadQueue.EmptyList();
        ResetConnection();
    }
}
