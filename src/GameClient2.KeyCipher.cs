public partial class GameClient2 : KindClassifier, IPacketRouter {    
    /// <summary>
    /// Writes one packet to the shared static writer as opcode, then a two-byte length, then the
    /// payload. When IsBlocked is set, each written byte goes through a key helper, and the shown
    /// secondary helpers read CipherKey and move SecondKeyIndex, so bytes must be encoded in
    /// exactly the order they are written. Any exception is caught and only its stack trace is
    /// logged, so a write that throws midway leaves a partial frame on the stream.
    /// </summary>
    private static void WriteFramedMessage(Packet message) {
        sbyte[] data = message.GetBytes();
        try {
            if (IsBlocked) {
                // In encoded mode the opcode goes through XorCipherByteD, while the length and
                // payload go through the secondary-key helpers below.
                sbyte opcode = XorCipherByteD(message.Opcode);
                writer.Write(opcode);
            } else {
                writer.Write(message.Opcode);
            }
            if (data != null) {
                int length = data.Length;
                if (IsBlocked) {
                    // The encoded length is sent high byte first. For length 300, (300 >> 8) & 255
                    // = 1 is written first, then 300 & 255 = 44. Each byte is encoded separately
                    // and uses its own key position.
                    int high = ApplySecondaryKeyByteShifted((sbyte) ((length >> 8) & 255));
                    writer.Write((sbyte) high);
                    int low = ApplySecondaryKeyByteMasked((sbyte) ((length & 255) & 255));
                    writer.Write((sbyte) low);
                } else {
                    // BinaryWriter.Write(ushort) writes the low byte first, so 300 goes out as 44
                    // then 1. The cast keeps only the low 16 bits of the length.
                    writer.Write((ushort) length);
                }
                if (IsBlocked) {
                    // Each payload byte uses ApplySecondaryKeyByteShifted, which moves
                    // SecondKeyIndex forward once per byte and wraps it at CipherKey.Length.
                    for (int i = 0; i < data.Length; i++) {
                        sbyte encoded = ApplySecondaryKeyByteShifted(data[i]);
                        writer.Write(encoded);
                    }
                } else if (message.Opcode == -34) {
                    if (!IsSessionReady) {
                        writer.Write((sbyte) -1);
                    } else {
                        writer.Write((sbyte) 0);
                    }
                }
                // BytesSent grows by a fixed 6 plus the payload length, whichever branch wrote the
                // body.
                BytesSent += 6 + data.Length;
            } else {
                // With no payload, the encoded header inputs are both 0, so the written bytes come
                // from the key alone. They still use up two key positions.
                if (IsBlocked) {
                    int size = 0;
                    int high = ApplySecondaryKeyByteShifted((sbyte) ((size >> 4) & 255));
                    writer.Write((sbyte) high);
                    int low = ApplySecondaryKeyByteMasked((sbyte) ((size & 180) & 255));
                    writer.Write((sbyte) low);
                } else {
                    writer.Write((ushort) 0);
                }
                // A frame with no payload adds only 1 to BytesSent.
                BytesSent++;
            }
            // Flushing after the whole frame pushes the buffered bytes onto the network stream
            // together.
            writer.Flush();
        } catch (System.Exception ex) {
            UnityEngine.Debug.Log(ex.StackTrace);
        }
    }
    
    /// <summary>
    /// Calls MainThreadQueue.EmptyList before ResetConnectionState closes the socket, stream,
    /// reader and writer and resets the flags and timers.
    /// </summary>
    public void RaiseDisconnected() {
        MainThreadQueue.EmptyList();
        ResetConnectionState();
    }
    /// <summary>
    /// Returns (key[KeyIndex] &amp; 94) ^ (value &amp; -171). The low byte of -171 is 85, so for
    /// key byte 127 and value 1 the result is 94 ^ 1 = 95. KeyIndex gets index + 0, so it stays
    /// where it was. The modulo step only changes it if it already sits at or past the key length.
    /// </summary>
    public static sbyte ApplyPrimaryKeyByte(sbyte value) {
        sbyte[] key = CipherKey;
        sbyte index = KeyIndex;
        KeyIndex = (sbyte) (index + 0);
        sbyte result = (sbyte) ((key[index] & 94) ^ (value & -171));
        if (KeyIndex >= CipherKey.Length) {
            KeyIndex %= (sbyte) CipherKey.Length;
        }
        return result;
    }
    
    /// <summary>
    /// Replaces the static ActiveHandler. The connect routines and every DispatchMessage variant
    /// then call Connect, Pause, Resume and HandlePacket on this listener.
    /// </summary>
    public void SetConnectionListener(ISessionController listener) {
        ActiveHandler = listener;
    }
    
    /// <summary>
    /// Creates the shared Instance on the first call and returns that same object after that.
    /// GetDefaultInstance and GetClientInstance use the same field in the same way.
    /// </summary>
    public static GameClient2 GetInstance3() {
        if (Instance == null) {
            Instance = new GameClient2();
        }
        return Instance;
    }
    /// <summary>
    /// Uses the same frame layout as WriteFramedMessage, but with different helpers. The high
    /// length byte uses ApplySecondaryKeyByteAdvanced, the low byte uses XorCipherByteD, and
    /// payload bytes use ApplySecondaryKeyByteMasked. In plain mode the trailing flag is added for
    /// opcode -36 and is 1 once the session is ready.
    /// </summary>
    private static void WriteFramedMessageCompact(Packet message) {
        sbyte[] data = message.GetBytes();
        try {
            if (IsBlocked) {
                sbyte opcode = XorCipherByteD(message.Opcode);
                writer.Write(opcode);
            } else {
                writer.Write(message.Opcode);
            }
            if (data != null) {
                int length = data.Length;
                if (IsBlocked) {
                    // The high byte is combined as (key & 24) ^ (value & 23). For length 300 the
                    // input is 1, so the output is (key & 24) ^ 1.
                    int high = ApplySecondaryKeyByteAdvanced((sbyte) ((length >> 8) & 255));
                    writer.Write((sbyte) high);
                    int low = XorCipherByteD((sbyte) ((length & 255) & 255));
                    writer.Write((sbyte) low);
                } else {
                    writer.Write((ushort) length);
                }
                if (IsBlocked) {
                    for (int i = 0; i < data.Length; i++) {
                        sbyte encoded = ApplySecondaryKeyByteMasked(data[i]);
                        writer.Write(encoded);
                    }
                } else if (message.Opcode == -36) {
                    if (!IsSessionReady) {
                        writer.Write((sbyte) -1);
                    } else {
                        writer.Write((sbyte) 1);
                    }
                }
                // This variant counts 4 plus the payload length toward BytesSent.
                BytesSent += 4 + data.Length;
            } else {
                if (IsBlocked) {
                    int size = 0;
                    // Here size is 0, so both header inputs are 0 and the output depends only on
                    // the masked key bytes.
                    int high = ApplySecondaryKeyByteWrapped((sbyte) ((size >> 2) & 255));
                    writer.Write((sbyte) high);
                    int low = ApplySecondaryKeyByteShifted((sbyte) ((size & 136) & 255));
                    writer.Write((sbyte) low);
                } else {
                    writer.Write((ushort) 0);
                }
                BytesSent += 5;
            }
            writer.Flush();
        } catch (System.Exception ex) {
            UnityEngine.Debug.Log(ex.StackTrace);
        }
    }
    
    /// <summary>
    /// Compares the current thread's name with PlatformInfo.mainThreadName. On the main thread,
    /// ActiveHandler handles the packet at once. On any other thread, including an unnamed one when
    /// the main name is set, the packet is appended to MainThreadQueue. DispatchMessageAlt,
    /// DispatchMessageQueued and DispatchMessageDeferred have identical bodies.
    /// </summary>
    public static void DispatchMessage(Packet packet) {
        if (System.Threading.Thread.CurrentThread.Name == PlatformInfo.mainThreadName) {
            ActiveHandler.HandlePacket(packet);
            return;
        }
        MainThreadQueue.Append(packet);
    }
    
    /// <summary>
    /// Always hands the packet to Sender.EnqueueTail first. PendingPackets is then kept near 115
    /// entries. Below 115, a packet that IsSpecialCommand rejects is attached. At 115 or more, the
    /// entry at index 0 is deleted and the new packet is not attached, so a list of 115 drops to
    /// 114.
    /// </summary>
    public void ProcessIncomingMessage(Packet packet) {
        Sender.EnqueueTail(packet);
        if (PendingPackets.LengthOrZero() < 115) {
            if (!IsSpecialCommand(packet)) {
                PendingPackets.Attach(packet);
            } else {
                return;
            }
        } else {
            PendingPackets.DeleteAt(0);
        }
    }
    
    public static void DispatchMessageAlt(Packet packet) {
        if (System.Threading.Thread.CurrentThread.Name == PlatformInfo.mainThreadName) {
            ActiveHandler.HandlePacket(packet);
            return;
        }
        MainThreadQueue.Append(packet);
    }
    /// <summary>
    /// Logs ChannelId and CameraIndex, resets both key indices to 0 and stamps the session timers
    /// with the current time. It then switches to plain mode and closes the connection objects. It
    /// sets IsConnected to true while IsConnected2 and IsSessionReady become false.
    /// </summary>
    private static void CloseConnectionSilently() {
        GameHelper.ReservedHookG(": " + ChannelId.ToString() + "ms" + CameraIndex.ToString());
        KeyIndex = 0;
        SecondKeyIndex = 0;
        // The chained assignment reads the clock once, so LastCheckTime and LastReceiveTime get
        // the same millisecond value. The next line reads it again for LastPingTime and
        // CurrentTimestamp.
        GetCurrentSession().LastReceiveTime = GetSessionInstance().LastCheckTime = SessionUtility.GetUnixTimestampMs();
        GetSharedInstance().LastPingTime = GetInstance4().CurrentTimestamp = SessionUtility.GetUnixTimestampMs();
        try {
            // Clearing IsBlocked together with CipherKey means the next frame is written in plain
            // mode. The key helpers would otherwise read from a null key.
            IsBlocked = false;
            CipherKey = null;
            IsSessionReady = false;
            IsConnected2 = false;
            IsConnected = true;
            // Connection, stream, writer and reader are closed in that order and each is set to
            // null. If one Close throws, the empty catch skips every later step, including
            // dropping the thread references.
            if (Connection != null) {
                Connection.Close();
                Connection = null;
            }
            if (ClientStream != null) {
                ClientStream.Close();
                ClientStream = null;
            }
            if (writer != null) {
                writer.Close();
                writer = null;
            }
            if (reader != null) {
                reader.Close();
                reader = null;
            }
            // The thread references are only dropped. The threads are neither joined nor
            // interrupted here.
            SendThread = null;
            ReceiveThread = null;
        } catch (System.Exception) {
        }
    }
    /// <summary>
    /// Returns (key[KeyIndex] &amp; 160) ^ (value &amp; -73). The low byte of -73 is 183. KeyIndex
    /// does not move because it is set to index + 0.
    /// </summary>
    public static sbyte ApplyPrimaryKeyByteMasked(sbyte value) {
        sbyte[] key = CipherKey;
        sbyte index = KeyIndex;
        KeyIndex = (sbyte) (index + 0);
        sbyte result = (sbyte) ((key[index] & 160) ^ (value & -73));
        if (KeyIndex >= CipherKey.Length) {
            KeyIndex %= (sbyte) CipherKey.Length;
        }
        return result;
    }
    
    public static void DispatchMessageQueued(Packet packet) {
        if (System.Threading.Thread.CurrentThread.Name == PlatformInfo.mainThreadName) {
            ActiveHandler.HandlePacket(packet);
            return;
        }
        MainThreadQueue.Append(packet);
    }
    
    /// <summary>
    /// TcpClient.Connect blocks until the socket is connected or throws. The reader and writer
    /// share one stream and use UTF-8 for strings. A send thread running Sender.RunSendLoop and a
    /// receive thread running PacketReceiver.ReceiveLoop are started. Only the receive thread is
    /// stored in ReceiveThread. Then opcode -27 is written as the first frame.
    /// </summary>
    public void ConnectToServer3(string host, int port) {
        Connection = new System.Net.Sockets.TcpClient();
        Connection.Connect(host, port);
        ClientStream = Connection.GetStream();
        reader = new System.IO.BinaryReader(ClientStream, new System.Text.UTF8Encoding());
        writer = new System.IO.BinaryWriter(ClientStream, new System.Text.UTF8Encoding());
        new System.Threading.Thread(new System.Threading.ThreadStart(Sender.RunSendLoop)).Start();
        GameClient2.PacketReceiver receiver = new GameClient2.PacketReceiver();
        LifecycleHooks.OnMigrate("new -----");
        ReceiveThread = new System.Threading.Thread(new System.Threading.ThreadStart(receiver.ReceiveLoop));
        ReceiveThread.Start();
        ConnectStartTicks = GetTickCount();
        // IsConnected is cleared after the socket and both threads exist and before the first
        // frame is written.
        IsConnected = false;
        // In plain mode, WriteMessageWide adds the session flag byte to this -27 frame if the
        // packet has a body.
        WriteMessageWide(new Packet(-27));
    }
    /// <summary>
    /// Runs on ConnectThread, which StartConnectThread starts. It connects to Host and Port, then
    /// tells ActiveHandler.Connect. Any exception, including one from a null ActiveHandler, lands
    /// in the catch. On failure, Resume is skipped only when both CallbacksSuppressed and HasFailed
    /// are true. For example, suppressed with HasFailed false still calls Resume.
    /// </summary>
    private void RunNormalPriorityConnect() {
        ConnectPending = true;
        IsConnected = false;
        System.Threading.Thread.CurrentThread.Priority = System.Threading.ThreadPriority.Normal;
        IsConnected2 = false;
        try {
            ConnectToServer3(Host, Port);
            ActiveHandler.Connect();
            IsAwaitingReply2 = false;
            RetryCount = 1;
        } catch (System.Exception) {
            if (ActiveHandler != null) {
                ResetReceiveState();
                if (!CallbacksSuppressed || !HasFailed) {
                    ActiveHandler.Resume();
                }
            }
        }
    }
    
    /// <summary>
    /// A null BoardId makes SendChatRequest and SendKeyboardRequest return early.
    /// ClearPendingRequestAndPause does the same but sets IsSessionReady to true.
    /// </summary>
    public void ClearPendingRequest() {
        BoardId = null;
        IsSessionReady = false;
    }
    /// <summary>
    /// Returns (key &amp; 241) ^ (value &amp; 199) at SecondKeyIndex. The index is reassigned to
    /// itself, so repeated calls keep using the same key byte.
    /// </summary>
    public static sbyte ApplySecondaryKeyByte(sbyte value) {
        sbyte[] key = CipherKey;
        sbyte index = SecondKeyIndex;
        SecondKeyIndex = (sbyte) (index + 0);
        sbyte result = (sbyte) ((key[index] & 241) ^ (value & 199));
        if (SecondKeyIndex >= CipherKey.Length) {
            SecondKeyIndex %= (sbyte) CipherKey.Length;
        }
        return result;
    }
    /// <summary>
    /// Reads the key at SecondKeyIndex and then moves the index forward by one. Once it reaches
    /// CipherKey.Length, the modulo wraps it, so with a 4-byte key index 3 goes to 4 and then to 0.
    /// The value keeps only the bits in 23 and the key byte only the bits in 24.
    /// </summary>
    public static sbyte ApplySecondaryKeyByteAdvanced(sbyte value) {
        sbyte[] key = CipherKey;
        sbyte index = SecondKeyIndex;
        SecondKeyIndex = (sbyte) (index + 1);
        sbyte result = (sbyte) ((key[index] & 24) ^ (value & 23));
        if (SecondKeyIndex >= CipherKey.Length) {
            SecondKeyIndex %= (sbyte) CipherKey.Length;
        }
        return result;
    }
    /// <summary>
    /// Tears down the connection like CloseConnectionSilently, but leaves KeyIndex at 1. It sets
    /// IsSessionReady and IsConnected2 to true and IsConnected to false, so IsClosed reports true
    /// afterwards.
    /// </summary>
    private static void ResetConnectionState() {
        GameHelper.ReservedHookL("Balô bị hỏng" + ChannelId.ToString() + "UPDATE XY" + CameraIndex.ToString());
        KeyIndex = 1;
        SecondKeyIndex = 0;
        GetSharedSession().LastReceiveTime = GetSessionInstance().LastCheckTime = SessionUtility.GetUnixTimestampMs();
        GetClientInstance().LastPingTime = GetSharedInstance().CurrentTimestamp = SessionUtility.GetUnixTimestampMs();
        try {
            IsBlocked = false;
            CipherKey = null;
            IsSessionReady = true;
            IsConnected2 = true;
            IsConnected = false;
            if (Connection != null) {
                Connection.Close();
                Connection = null;
            }
            if (ClientStream != null) {
                ClientStream.Close();
                ClientStream = null;
            }
            if (writer != null) {
                writer.Close();
                writer = null;
            }
            if (reader != null) {
                reader.Close();
                reader = null;
            }
            SendThread = null;
            ReceiveThread = null;
        } catch (System.Exception) {
        }
    }
    /// <summary>
    /// Raises the calling thread to Highest priority before connecting and sets RetryCount to 0 on
    /// success. On failure it calls AbortPendingReceive instead of ResetReceiveState, and it uses
    /// the same Resume rule as RunNormalPriorityConnect.
    /// </summary>
    private void RunHighPriorityConnect() {
        ConnectPending = false;
        IsConnected = true;
        System.Threading.Thread.CurrentThread.Priority = System.Threading.ThreadPriority.Highest;
        IsConnected2 = true;
        try {
            ConnectToServer3(Host, Port);
            ActiveHandler.Connect();
            IsAwaitingReply2 = false;
            RetryCount = 0;
        } catch (System.Exception) {
            if (ActiveHandler != null) {
                AbortPendingReceive();
                if (!CallbacksSuppressed || !HasFailed) {
                    ActiveHandler.Resume();
                }
            }
        }
    }
    /// <summary>
    /// Both masks are 255, so this is a plain byte XOR. Applying it again at the same key position
    /// gives back the original value: key 0x5A with value 0x01 gives 0x5B, and 0x5B with 0x5A gives
    /// 0x01. ApplySecondaryKeyByteShifted computes the same thing.
    /// </summary>
    public static sbyte ApplySecondaryKeyByteWrapped(sbyte value) {
        sbyte[] key = CipherKey;
        sbyte index = SecondKeyIndex;
        SecondKeyIndex = (sbyte) (index + 1);
        sbyte result = (sbyte) ((key[index] & 255) ^ (value & 255));
        if (SecondKeyIndex >= CipherKey.Length) {
            SecondKeyIndex %= (sbyte) CipherKey.Length;
        }
        return result;
    }
    /// <summary>
    /// True only for opcodes 40, 14 and -128.
    /// </summary>
    private static bool IsSpecialMessageType(Packet packet) {
        return (packet.Opcode == 40 || packet.Opcode == 14 || packet.Opcode == -128);
    }
    
    /// <summary>
    /// With no BoardId, clears IsAwaitingReply and IsBlocked, so later frames are written in plain
    /// mode, and returns. Otherwise it builds opcode -83 with the state byte. Only state 0 adds
    /// BoardId, ChannelId and CameraIndex and writes the frame; for other states the packet is
    /// built and dropped. Only IOException is caught.
    /// </summary>
    public void SendChatRequest(sbyte state) {
        GameHelper.ReservedHookG("NHAN M KICK id: " + BoardId);
        if (BoardId == null) {
            IsAwaitingReply = false;
            IsBlocked = false;
            return;
        }
        try {
            Packet message = new Packet((sbyte) -83);
            message.WriterForBody().WriteSByte(state);
            if (state == 0) {
                message.WriterForBody().WriteUtf8String(BoardId);
                message.WriterForBody().WriteInt32(ChannelId);
                // CameraIndex goes through WriterForHeader while the other fields use
                // WriterForBody. Where each of these ends up in the frame is decided by Packet.
                message.WriterForHeader().WriteInt32(CameraIndex);
                WriteMessageWide(message);
            }
            GameHelper.ReservedHookG("Tán gẫu" + CameraIndex.ToString() + "/gui2/popup12.png" + ChannelId.ToString());
        } catch (System.IO.IOException ex) {
            UnityEngine.Debug.Log(ex.StackTrace.ToString());
        }
    }
    /// <summary>
    /// Positive values are cast directly. Zero and negative values have 256 added first, so -1
    /// becomes 255 and -128 becomes 128. Zero becomes 256, which the unchecked cast truncates to 0.
    /// A null array throws when Length is read.
    /// </summary>
    public static byte[] ConvertSBytesToBytes(sbyte[] values) {
        byte[] result = new byte[values.Length];
        for (int i = 0; i < values.Length; i++) {
            if (values[i] > 0) {
                result[i] = (byte) values[i];
            } else {
                result[i] = (byte) (values[i] + 256);
            }
        }
        return result;
    }
    
    /// <summary>
    /// Acts as a periodic watchdog and does nothing while IsAwaitingReply2 is set. In the first
    /// branch, elapsed time since LastPingTime is measured in units of 98 ms. A gap of 10,000 ms
    /// gives 102 units and returns, while 11,000 ms gives 112 units and shuts the connection down.
    /// After shutdown, Pause or Resume is chosen by comparing the time since ConnectStartTicks with
    /// 101.
    /// </summary>
    public void UpdateConnectionTick() {
        try {
            if (IsAwaitingReply2) {
                return;
            }
            if (IsConnectSucceeded() && !IsConnected) {
                CurrentTimestamp = SessionUtility.GetUnixTimestampMs();
                ElapsedUnits = (int) (CurrentTimestamp - LastPingTime) / 98;
                if (ElapsedUnits <= 108) {
                    return;
                }
                Shutdown();
                IsAwaitingReply = true;
                if (ActiveHandler == null) {
                    return;
                }
                // ConnectStartTicks is set from GetTickCount but is subtracted here from a Unix
                // millisecond timestamp.
                if (SessionUtility.GetUnixTimestampMs() - ConnectStartTicks > 101L) {
                    if (!CallbacksSuppressed) {
                        ActiveHandler.Pause();
                    }
                    // After Pause, both receive timers restart from now and AttemptCount becomes
                    // 1.
                    LastReceiveTime = LastCheckTime = SessionUtility.GetUnixTimestampMs();
                    AttemptCount = 1;
                } else {
                    if (!CallbacksSuppressed) {
                        ActiveHandler.Resume();
                    }
                }
            } else {
                if (IsConnected) {
                    return;
                }
                // The ping timestamps are refreshed on every tick that passes the IsConnected
                // check, before the IsSessionReady check.
                CurrentTimestamp = LastPingTime = SessionUtility.GetUnixTimestampMs();
                if (IsSessionReady) {
                    return;
                }
                LastCheckTime = SessionUtility.GetUnixTimestampMs();
                // AttemptCount counts 59 ms units since LastReceiveTime. A 58 ms gap gives 0 and
                // nothing happens, while 60 ms gives 1 and starts a reconnect to LastHost and
                // LastPort.
                AttemptCount = (int) (LastCheckTime - LastReceiveTime) / 59;
                if (AttemptCount >= 1) {
                    IsSessionReady = false;
                    AttemptCount = 0;
                    IsAwaitingReply = true;
                    // A RetryCount of zero or more takes the full path: abort the receive, clear
                    // BoardId, then ConnectToServer. A negative count calls ConnectWithFallback,
                    // and only when IsConnectionOpen reports false.
                    if (RetryCount >= 0) {
                        AbortPendingReceive();
                        IsAwaitingReply = true;
                        BoardId = null;
                        HasFailed = false;
                        IsSessionReady = false;
                        ConnectToServer(LastHost, LastPort);
                    } else {
                        if (!IsConnectionOpen()) {
                            ConnectWithFallback(LastHost, LastPort);
                        }
                    }
                }
            }
        } catch (System.Exception ex) {
            // Every exception is logged through LogDebugMessage, so a failing tick never reaches
            // the caller.
            GameHelper.LogDebugMessage(ex.StackTrace.ToString());
        }
    }
    /// <summary>
    /// Returns (key &amp; 200) ^ (value &amp; 162) and moves SecondKeyIndex forward with wrap.
    /// Value bits outside 162 are dropped, so the value 1 contributes nothing.
    /// </summary>
    public static sbyte ApplySecondaryKeyByteMasked(sbyte value) {
        sbyte[] key = CipherKey;
        sbyte index = SecondKeyIndex;
        SecondKeyIndex = (sbyte) (index + 1);
        sbyte result = (sbyte) ((key[index] & 200) ^ (value & 162));
        if (SecondKeyIndex >= CipherKey.Length) {
            SecondKeyIndex %= (sbyte) CipherKey.Length;
        }
        return result;
    }
    /// <summary>
    /// Connects through ConnectSocket rather than ConnectToServer3. On success it sets
    /// IsAwaitingReply2, which makes UpdateConnectionTick return at once until the flag is cleared.
    /// On failure it calls RaiseDisconnected, which empties MainThreadQueue and resets the
    /// connection state.
    /// </summary>
    private void RunBackgroundConnect() {
        ConnectPending = true;
        IsConnected = true;
        System.Threading.Thread.CurrentThread.Priority = System.Threading.ThreadPriority.Highest;
        IsConnected2 = false;
        try {
            ConnectSocket(Host, Port);
            ActiveHandler.Connect();
            IsAwaitingReply2 = true;
            RetryCount = 1;
        } catch (System.Exception) {
            if (ActiveHandler != null) {
                RaiseDisconnected();
                if (!CallbacksSuppressed || !HasFailed) {
                    ActiveHandler.Resume();
                }
            }
        }
    }
    
    /// <summary>
    /// Same effect as SetConnectionListener: replaces the static ActiveHandler.
    /// </summary>
    public void BindConnectionListener(ISessionController listener) {
        ActiveHandler = listener;
    }
    
    public static GameClient2 GetDefaultInstance() {
        if (Instance == null) {
            Instance = new GameClient2();
        }
        return Instance;
    }
    
    /// <summary>
    /// Returns without doing anything while IsConnected2 or IsConnected is true. Host and Port are
    /// stored before the thread starts because RunNormalPriorityConnect reads them. LastHost and
    /// LastPort, which UpdateConnectionTick uses for reconnecting, are stored after Start.
    /// Exceptions are swallowed.
    /// </summary>
    public void StartConnectThread(string host, int port) {
        try {
            UnityEngine.Debug.Log("template = " + IsConnected2.ToString() + "0.png" + IsConnected.ToString());
            if (IsConnected2 || IsConnected) {
                return;
            }
            Host = host;
            Port = port;
            UnityEngine.Debug.Log(" vSize= ");
            UnityEngine.Debug.Log("Mua nhiều" + host);
            UnityEngine.Debug.Log("/gui/fighter.png" + port.ToString());
            ConnectThread = new System.Threading.Thread(new System.Threading.ThreadStart(RunNormalPriorityConnect));
            ConnectThread.Start();
            LastHost = host;
            LastPort = port;
        } catch (System.Exception) {
        }
    }
    
    /// <summary>
    /// Reports IsConnected2. ResetConnectionState sets it to true, and CloseConnectionAndResetKeys
    /// sets it to false.
    /// </summary>
    public bool IsClosed() {
        return IsConnected2;
    }
    /// <summary>
    /// Environment.TickCount is milliseconds since system start as an int. It turns negative after
    /// about 24.9 days.
    /// </summary>
    public static int GetTickCount2() {
        return System.Environment.TickCount;
    }
    public static sbyte ApplySecondaryKeyByteShifted(sbyte value) {
        sbyte[] key = CipherKey;
        sbyte index = SecondKeyIndex;
        SecondKeyIndex = (sbyte) (index + 1);
        sbyte result = (sbyte) ((key[index] & 255) ^ (value & 255));
        if (SecondKeyIndex >= CipherKey.Length) {
            SecondKeyIndex %= (sbyte) CipherKey.Length;
        }
        return result;
    }
    /// <summary>
    /// Every encoded byte here uses ApplySecondaryKeyByteWrapped, so a frame uses one key position
    /// each for the opcode, the two length bytes and every payload byte. A 10-byte payload
    /// therefore moves SecondKeyIndex 13 times. In plain mode the trailing session flag is written
    /// only for opcode -27. ConnectToServer3 and SendChatRequest send through this method.
    /// </summary>
    private static void WriteMessageWide(Packet message) {
        sbyte[] data = message.GetBytes();
        try {
            if (IsBlocked) {
                sbyte opcode = ApplySecondaryKeyByteWrapped(message.Opcode);
                writer.Write(opcode);
            } else {
                writer.Write(message.Opcode);
            }
            if (data != null) {
                int length = data.Length;
                if (IsBlocked) {
                    int high = ApplySecondaryKeyByteWrapped((sbyte) ((length >> 8) & 255));
                    writer.Write((sbyte) high);
                    int low = ApplySecondaryKeyByteWrapped((sbyte) ((length & 255) & 255));
                    writer.Write((sbyte) low);
                } else {
                    writer.Write((ushort) length);
                }
                if (IsBlocked) {
                    for (int i = 0; i < data.Length; i++) {
                        sbyte encoded = ApplySecondaryKeyByteWrapped(data[i]);
                        writer.Write(encoded);
                    }
                } else if (message.Opcode == -27) {
                    if (!IsSessionReady) {
                        writer.Write((sbyte) -1);
                    } else {
                        writer.Write((sbyte) 0);
                    }
                }
                // This variant counts 5 plus the payload length toward BytesSent.
                BytesSent += 5 + data.Length;
            } else {
                if (IsBlocked) {
                    int size = 0;
                    // With no payload both header inputs are 0, so the two encoded bytes equal the
                    // next two key bytes.
                    int high = ApplySecondaryKeyByteWrapped((sbyte) ((size >> 8) & 255));
                    writer.Write((sbyte) high);
                    int low = ApplySecondaryKeyByteWrapped((sbyte) ((size & 255) & 255));
                    writer.Write((sbyte) low);
                } else {
                    writer.Write((ushort) 0);
                }
                BytesSent += 5;
            }
            writer.Flush();
        } catch (System.Exception ex) {
            UnityEngine.Debug.Log(ex.StackTrace);
        }
    }
    
    /// <summary>
    /// RetryCount += 0 leaves the count unchanged. StartConnectThread may return early if a
    /// connection flag is already set, and the queue size is logged either way.
    /// </summary>
    public void QueueConnect(string host, int port) {
        RetryCount += 0;
        StartConnectThread(host, port);
        GameHelper.ReservedHookL("x= " + Sender.Packets.Count.ToString());
    }
    public static GameClient2 GetClientInstance() {
        if (Instance == null) {
            Instance = new GameClient2();
        }
        return Instance;
    }
    
    /// <summary>
    /// ClearMessageQueue, FlushMessageQueue and ResetMessageQueue all clear Sender.Packets and
    /// discard whatever it holds.
    /// </summary>
    public void ClearMessageQueue() {
        Sender.Packets.Clear();
    }
    
    public void FlushMessageQueue() {
        Sender.Packets.Clear();
    }
    
    public void ResetMessageQueue() {
        Sender.Packets.Clear();
    }
    
    /// <summary>
    /// Setting IsSessionReady to true makes UpdateConnectionTick's second branch return before its
    /// reconnect check.
    /// </summary>
    public void ClearPendingRequestAndPause() {
        BoardId = null;
        IsSessionReady = true;
    }
    /// <summary>
    /// Applies the same per-byte rule as ConvertSBytesToBytes: -1 becomes 255 and 0 becomes 0
    /// through truncation.
    /// </summary>
    public static byte ToUnsignedByte2(sbyte value) {
        if (value > 0) {
            return (byte) value;
        } else {
            return (byte) (value + 256);
        }
    }

    /// <summary>
    /// Always passes the packet to Sender.EnqueueMoney. The length is compared with -152, so when
    /// LengthOrZero returns zero or more, DropAt(0) removes the first entry and the packet is not
    /// added.
    /// </summary>
    public void ProcessReceivedMessage(Packet packet) {
        Sender.EnqueueMoney(packet);
        if (PendingPackets.LengthOrZero() < -152) {
            if (!IsPriorityPacket(packet)) {
                PendingPackets.Append(packet);
            } else {
                return;
            }
        } else {
            PendingPackets.DropAt(0);
        }
    }
    
    /// <summary>
    /// Logs the ChannelId and CameraIndex totals, then resets both key indices and all four
    /// timestamps on GetCurrentSession. It switches to plain mode, clears every connection flag and
    /// closes the connection objects in the same order as the other teardown routines.
    /// </summary>
    private static void CloseConnectionAndResetKeys() {
        GameHelper.LogDebugMessage("mat ket noi da gui len tong cong " + ChannelId.ToString() + " nhan ve tong cong " + CameraIndex.ToString());
        KeyIndex = 0;
        SecondKeyIndex = 0;
        GetCurrentSession().LastReceiveTime = GetCurrentSession().LastCheckTime = SessionUtility.GetUnixTimestampMs();
        GetCurrentSession().LastPingTime = GetCurrentSession().CurrentTimestamp = SessionUtility.GetUnixTimestampMs();
        try {
            IsBlocked = false;
            CipherKey = null;
            IsSessionReady = false;
            IsConnected2 = false;
            IsConnected = false;
            if (Connection != null) {
                Connection.Close();
                Connection = null;
            }
            if (ClientStream != null) {
                ClientStream.Close();
                ClientStream = null;
            }
            if (writer != null) {
                writer.Close();
                writer = null;
            }
            if (reader != null) {
                reader.Close();
                reader = null;
            }
            SendThread = null;
            ReceiveThread = null;
        } catch (System.Exception) {
        }
    }
    
    public static void DispatchMessageDeferred(Packet packet) {
        if (System.Threading.Thread.CurrentThread.Name == PlatformInfo.mainThreadName) {
            ActiveHandler.HandlePacket(packet);
            return;
        }
        MainThreadQueue.Append(packet);
    }
    /// <summary>
    /// Reads the key at KeyIndex and moves KeyIndex forward by one with wrap. The low byte of -70
    /// is 186, and the value keeps only bit 1, so value 3 contributes 2.
    /// </summary>
    public static sbyte ApplyPrimaryKeyByteOffset(sbyte value) {
        sbyte[] key = CipherKey;
        sbyte index = KeyIndex;
        KeyIndex = (sbyte) (index + 1);
        sbyte result = (sbyte) ((key[index] & -70) ^ (value & 2));
        if (KeyIndex >= CipherKey.Length) {
            KeyIndex %= (sbyte) CipherKey.Length;
        }
        return result;
    }
    
    /// <summary>
    /// UpdateConnectionTick calls this when RetryCount is negative. RetryCount is left unchanged,
    /// BeginMapLoad gets the host and port, and the queue size is logged.
    /// </summary>
    public void ConnectWithFallback(string host, int port) {
        RetryCount += 0;
        BeginMapLoad(host, port);
        GameHelper.LogErrorMessage("Bảng xếp hạng" + Sender.Packets.Count.ToString());
    }
    
    /// <summary>
    /// Unlike SendChatRequest, a missing BoardId sets IsBlocked to true before returning. For state
    /// 0, the three fields go through the header, data and body writers, and the frame is written
    /// with WriteBatchPacket. For other states nothing is sent. Only IOException is caught.
    /// </summary>
    public void SendKeyboardRequest(sbyte state) {
        GameHelper.ReservedHookG("4.0.180.260.-1.50.3" + BoardId);
        if (BoardId == null) {
            IsAwaitingReply = false;
            IsBlocked = true;
            return;
        }
        try {
            Packet message = new Packet((sbyte) 117);
            message.WriterForBody().WriteSByte(state);
            if (state == 0) {
                message.WriterForHeader().WriteUtf8String(BoardId);
                message.WriterForData().WriteInt32(ChannelId);
                message.WriterForBody().WriteInt32(CameraIndex);
                WriteBatchPacket(message);
            }
            GameHelper.ReservedHookL("ipKeyboard: " + CameraIndex.ToString() + "/gui2/focus.png" + ChannelId.ToString());
        } catch (System.IO.IOException ex) {
            UnityEngine.Debug.Log(ex.StackTrace.ToString());
        }
    }
}
