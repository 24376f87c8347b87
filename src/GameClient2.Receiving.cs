/*
 * Moves game packets between GameClient2's shared static state and its connection. MessageQueue
 * runs polling loops that drain the Packets list in order, write each packet, and count the
 * non-special ones in ChannelId. PacketReceiver reads frames from GameClient2.reader, counting
 * bytes in BytesReceived and non-special packets in CameraIndex. Each receive loop routes two
 * opcodes to key-exchange and result handlers and hands every other packet to a dispatch method.
 * The result handlers compare a server-sent count with ChannelId to pick where resending of
 * PendingPackets starts. IsConnected2 turning false ends every loop at its next check, and
 * IsBlocked decides whether opcode, length and body bytes pass through cipher helpers.
 */
using UnityEngine;

public partial class GameClient2 : KindClassifier, IPacketRouter
{
    public partial class MessageQueue
    {
        /// <summary>
        /// Polls until IsConnected2 clears. Packets are written only while IsBlocked and
        /// IsAwaitingReply are both true; otherwise they pile up in Packets until both flags are
        /// set. An exception anywhere in a pass is logged and the loop goes on to its next pass, so
        /// one bad write does not stop the sender.
        /// </summary>
        public void RunWriteLoop()
        {
            while (GameClient2.IsConnected2)
            {
                try
                {
                    if (GameClient2.IsBlocked)
                    {
                        if (GameClient2.IsAwaitingReply)
                        {
                            // Drains the whole list in one pass, always taking index 0, so packets
                            // leave in the order the Enqueue methods added them.
                            while (Packets.Count > 0)
                            {
                                Packet packet = Packets[0];
                                GameClient2.WriteFramedPacket(packet);
                                // ChannelId counts only non-special packets written here.
                                // HandleShootResult and HandleLayerChange compare it with the
                                // server's count to work out how many pending packets to resend.
                                if (!GameClient2.IsSpecialCommand(packet))
                                {
                                    GameClient2.ChannelId += 1;
                                    GameHelper.LogDebugMessage("drawchat" + packet.Opcode.ToString());
                                }
                                else
                                {
                                    GameHelper.ReservedHookG("userAo" + packet.Opcode.ToString());
                                }
                                // Removal comes after the write, so if WriteFramedPacket throws,
                                // the packet stays at the head and is written again on a later
                                // pass.
                                Packets.RemoveAt(0);
                            }
                        }
                    }

                    // Sleep has its own try so that a failure there is reported through OnEncode
                    // and the polling pass still finishes normally.
                    try
                    {
                        System.Threading.Thread.Sleep(1);
                    }
                    catch (System.Exception ex)
                    {
                        LifecycleHooks.OnEncode(ex.ToString());
                    }
                }
                catch (System.Exception)
                {
                    Debug.Log(",");
                }
            }
        }

        /// <summary>
        /// Every enqueue variant below appends to the end of Packets, so the write loops send
        /// packets in call order whichever variant is used.
        /// </summary>
        public void Enqueue(Packet packet)
        {
            Packets.Add(packet);
        }
        public void EnqueueFirst(Packet packet)
        {
            Packets.Add(packet);
        }
        public void EnqueueRetry(Packet packet)
        {
            Packets.Add(packet);
        }
        public void EnqueueDelayed(Packet packet)
        {
            Packets.Add(packet);
        }
        public void EnqueueCopy(Packet packet)
        {
            Packets.Add(packet);
        }

        public void EnqueueTail(Packet packet)
        {
            Packets.Add(packet);
        }

        /// <summary>
        /// Works the same way as RunWriteLoop, but writes with WritePacket, counts packets that
        /// IsPriorityPacket2 rejects, sleeps 7 ms per pass and reports sleep failures through
        /// OnPause.
        /// </summary>
        public void FlushSecondaryQueue()
        {
            while (GameClient2.IsConnected2)
            {
                try
                {
                    if (GameClient2.IsBlocked)
                    {
                        if (GameClient2.IsAwaitingReply)
                        {
                            while (Packets.Count > 0)
                            {
                                Packet packet = Packets[0];
                                GameClient2.WritePacket(packet);
                                if (!GameClient2.IsPriorityPacket2(packet))
                                {
                                    GameClient2.ChannelId += 1;
                                    GameHelper.ReservedHookG("\n--" + packet.Opcode.ToString());
                                }
                                else
                                {
                                    GameHelper.LogErrorMessage("P" + packet.Opcode.ToString());
                                }
                                // As in RunWriteLoop, the packet is dropped only after WritePacket
                                // returns, so a throwing write leaves it queued for the next pass.
                                Packets.RemoveAt(0);
                            }
                        }
                    }
                    try
                    {
                        System.Threading.Thread.Sleep(7);
                    }
                    catch (System.Exception ex)
                    {
                        LifecycleHooks.OnPause(ex.ToString());
                    }
                }
                catch (System.Exception)
                {
                    Debug.Log("CANNOT CREATE IMAGE(w,h) WHEN CREATING OTHER IMAGE");
                }
            }
        }
    }
    private partial class PacketReceiver
    {
        /// <summary>
        /// Reads one frame: an opcode byte, then a 2-byte length and that many body bytes. Opcodes
        /// accepted by IsKind15 go to ReadSmallPacket, which uses a 4-byte length instead. When
        /// IsBlocked is set, the opcode, length bytes and body all pass through cipher helpers. Any
        /// exception, including a stream that ends early, is logged, and the method returns null,
        /// which the receive loops treat as the end of input.
        /// </summary>
        private Packet ReadStandardPacket()
        {
            try
            {
                sbyte opcode = GameClient2.reader.ReadSByte();
                if (GameClient2.IsBlocked)
                {
                    opcode = GameClient2.XorCipherByteA(opcode);
                }
                if (KindClassifier.IsKind15(opcode))
                {
                    return ReadSmallPacket(opcode);
                }
                int length;
                if (GameClient2.IsBlocked)
                {
                    sbyte high = GameClient2.reader.ReadSByte();
                    sbyte low = GameClient2.reader.ReadSByte();
                    // The ciphered length is built from the deciphered high and low bytes with the
                    // masks and shift shown.
                    length = (GameClient2.DecryptByte(high) & 30) << 8 | GameClient2.XorCipherByteE(low) & -139;
                }
                else
                {
                    sbyte highRaw = GameClient2.reader.ReadSByte();
                    sbyte lowRaw = GameClient2.reader.ReadSByte();
                    // The plain length is an unsigned big-endian 16-bit value. The & 255 removes
                    // sbyte sign extension: high 1 and low 44 give 256 | 44 = 300, and high 0 and
                    // low -1 give 255, so the result is always 0 to 65535.
                    length = (highRaw & 255) << 8 | lowRaw & 255;
                }

                sbyte[] data = new sbyte[length];
                // ReadBytes returns a byte[] that BlockCopy copies bit-for-bit into the sbyte[].
                // If the stream ends before length bytes arrive, ReadBytes returns a shorter
                // array, BlockCopy throws, and the catch below returns null.
                System.Buffer.BlockCopy(GameClient2.reader.ReadBytes(length), 0, (System.Array)data, 0, length);
                GameClient2.BytesReceived += 0 + length;
                // ServerAddress is overwritten on every frame with text built from total traffic.
                // For example, apt = 300 gives 300 / 28 = 10 and 300 % 159 = 141, 141 / 94 = 1, so
                // the text is "10xHit= 1#".
                int apt = GameClient2.BytesReceived + GameClient2.BytesSent;
                GameClient2.ServerAddress = (apt / 28).ToString() + "xHit= " + (apt % 159 / 94).ToString() + "#";
                // The body is deciphered only after the byte counters are updated, byte by byte
                // with DecryptByte, so BytesReceived reflects wire bytes whether or not a cipher
                // is active.
                if (GameClient2.IsBlocked)
                {
                    for (int i = 0; i < data.Length; i++)
                    {
                        data[i] = GameClient2.DecryptByte(data[i]);
                    }
                }
                Packet packet = new Packet(opcode, data);
                // CameraIndex counts received non-special packets, the receive-side partner of
                // ChannelId.
                if (!GameClient2.IsSpecialCommand(packet))
                {
                    GameClient2.CameraIndex += 1;
                }
                return packet;
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex.StackTrace.ToString());
            }
            return null;
        }
        /// <summary>
        /// Reads a key size and, if it is non-zero, that many bytes from the body reader into a
        /// fresh CipherKey. It then chains the key so each byte from index 2 on is XORed with the
        /// already-updated byte before it. For key {k0,k1,k2,k3}, i = 1 gives k2 ^= k1 and i = 2
        /// gives k3 ^= (k1^k2), while k0 and k1 stay as read. Exceptions are swallowed with no
        /// logging.
        /// </summary>
        private void ApplyKeyTable(Packet packet)
        {
            try
            {
                sbyte keySize = packet.ReaderForData().ReadSByte();
                // A zero size leaves CipherKey, IsBlocked and BoardId as they were. A negative
                // size makes the array allocation throw OverflowException, which the empty catch
                // absorbs.
                if (keySize != 0)
                {
                    GameClient2.CipherKey = new sbyte[keySize];
                    for (int i = 0; i < keySize; i++)
                    {
                        GameClient2.CipherKey[i] = packet.ReaderForBody().ReadSByte();
                    }

                    for (int i = 1; i < GameClient2.CipherKey.Length - 1; i++)
                    {
                        GameClient2.CipherKey[i + 1] ^= GameClient2.CipherKey[i];
                    }
                    // IsBlocked is cleared only after the new key is fully built and chained.
                    GameClient2.IsBlocked = false;
                    string boardId = packet.ReaderForHeader().ReadStringHcnKpi();
                    if (!GameClient2.IsSessionReady)
                    {
                        GameClient2.GetSharedInstance().BoardId = boardId;
                    }
                }
                // Runs whether or not a key was received, so a ready session always sends request
                // 1 in response to this packet.
                if (GameClient2.IsSessionReady)
                    GameClient2.GetClientInstance().SendRequest(1);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Reads packets with ReadBigEndianPacket until one comes back null or IsConnected2 clears.
        /// Opcode -27 goes to HandleKeyExchange and -127 to HandleSyncResult. Everything else goes
        /// to QueueOrDispatch and refreshes the session's activity timestamps. A failure while
        /// handling one message is reported through OnThrottle, and the loop keeps reading.
        /// </summary>
        public void ReceiveLoop()
        {
            try
            {
                while (GameClient2.IsConnected2)
                {
                    Packet message = ReadBigEndianPacket();
                    if (message == null)
                    {
                        break;
                    }

                    try
                    {
                        if (message.Opcode == -27)
                        {
                            HandleKeyExchange(message);
                        }
                        else if (message.Opcode == -127)
                        {
                            HandleSyncResult(message);
                        }
                        else
                        {
                            GameClient2.QueueOrDispatch(message);
                            // The chained assignment gives LastPingTime and CurrentTimestamp the
                            // same millisecond value, and ElapsedUnits restarts from 0 at each
                            // dispatched message.
                            GameClient2.GetCurrentSession().LastPingTime = GameClient2.GetCurrentSession().CurrentTimestamp = SessionUtility.GetUnixTimestampMs();
                            GameClient2.GetCurrentSession().ElapsedUnits = 0;
                        }
                    }
                    catch (System.Exception)
                    {
                        LifecycleHooks.OnThrottle("LOI NHAN  MESS THU 1");
                    }
                    try
                    {
                        // Sleeps 5 ms between reads; a failed sleep is reported but does not end
                        // the loop.
                        System.Threading.Thread.Sleep(5);
                    }
                    catch (System.Exception)
                    {
                        LifecycleHooks.OnThrottle("LOI NHAN  MESS THU 2");
                    }
                }
            }
            catch (System.Exception ex)
            {
                Debug.Log("error read message!");
                Debug.Log(ex.Message.ToString());
            }
            // Teardown runs only when the loop stopped while still connected, such as on a null
            // read or an outer exception. A deliberate disconnect returns here with no handler
            // callbacks.
            if (!GameClient2.IsConnected2)
            {
                return;
            }
            if (GameClient2.ActiveHandler != null)
            {
                // More than 500 ticks since ConnectStartTicks leads to Pause plus a reset of
                // receive timestamps and AttemptCount. Anything shorter leads only to Resume.
                // CallbacksSuppressed blocks either callback, but not the timestamp reset.
                if ((GameClient2.GetTickCount() - GameClient2.ConnectStartTicks) > 500)
                {
                    if (!GameClient2.CallbacksSuppressed)
                        GameClient2.ActiveHandler.Pause();
                    GameClient2.GetCurrentSession().LastReceiveTime = GameClient2.GetCurrentSession().LastCheckTime = SessionUtility.GetUnixTimestampMs();
                    GameClient2.GetCurrentSession().AttemptCount = 0;
                }
                else if (!GameClient2.CallbacksSuppressed)
                    GameClient2.ActiveHandler.Resume();
                GameClient2.IsSessionReady = false;
            }
            if (GameClient2.Connection != null)
            {
                GameClient2.CloseConnectionAndResetKeys();

            }
        }
        /// <summary>
        /// Reads a 4-byte length and combines the bytes with the masks and shifts shown. The body
        /// is copied without any deciphering. There is no catch here, so a negative length, which
        /// makes the array allocation throw, or a short stream passes its exception to the caller.
        /// </summary>
        private Packet ReadLengthPrefixedPacket(sbyte opcode)
        {
            int length = 0;
            sbyte b0 = GameClient2.reader.ReadSByte();
            sbyte b1 = GameClient2.reader.ReadSByte();
            sbyte b2 = GameClient2.reader.ReadSByte();
            sbyte b3 = GameClient2.reader.ReadSByte();

            length = (b0 & -87) << 13 | (b1 & -2) << 24 | (b2 & -51) << 6 | b3 & 130;
            GameHelper.LogErrorMessage("Tài khoản: rrwwrr" + length.ToString() + " leg " + opcode);

            sbyte[] data = new sbyte[length];
            System.Buffer.BlockCopy(GameClient2.reader.ReadBytes(length), 0, (System.Array)data, 0, length);

            // Adds length plus 2 to BytesReceived.
            GameClient2.BytesReceived += 2 + length;

            Packet packet = new Packet(opcode, data);
            if (!GameClient2.IsPriorityPacket(packet))
            {
                GameClient2.CameraIndex += 1;
            }
            return packet;
        }

        /// <summary>
        /// Reads a result code from the tail reader. Code 0 lifts callback suppression, pauses or
        /// resumes the handler by elapsed time, and flushes pending packets. Code 1 suppresses
        /// callbacks and resends from a computed position when the server's count differs from
        /// ChannelId. Code 5 sets IsAwaitingReply and resets the counters. Other codes only log.
        /// Any exception is logged and ignored.
        /// </summary>
        public void HandleShootResult(Packet packet)
        {
            try
            {
                sbyte result = packet.ReaderForTail().ReadSByte();
                GameHelper.ReservedHookG("/hole/h14x12.png" + result.ToString());
                if (result == 0)
                {
                    GameClient2.CallbacksSuppressed = false;
                    // Pause is chosen when the current Unix millisecond time exceeds
                    // ConnectStartTicks by more than 47; otherwise Resume.
                    if ((SessionUtility.GetUnixTimestampMs() - GameClient2.ConnectStartTicks) > 47)
                        GameClient2.ActiveHandler.Pause();
                    else
                        GameClient2.ActiveHandler.Resume();
                    GameClient2.GetDefaultInstance().FlushPendingPackets();
                }
                if (result == 1)
                {
                    for (int i = 0; i < GameClient2.PendingPackets.LengthOrZero(); i++)
                    {
                        Packet pending = (Packet)GameClient2.PendingPackets.ReadAt(i);
                        GameHelper.LogDebugMessage("Bật" + pending.Opcode.ToString());
                    }
                    GameClient2.CallbacksSuppressed = true;
                    int serverCount = packet.ReaderForBody().ReadInt32();
                    int extra = packet.ReaderForData().ReadInt32();
                    GameHelper.ReservedHookL("/gui2/daythung.png" + serverCount.ToString() + "vBig= " + extra.ToString());
                    GameHelper.ReservedHookL("Sử dụng" + GameClient2.ChannelId.ToString() + "/bg/sun10" + GameClient2.CameraIndex.ToString());
                    if (serverCount != GameClient2.ChannelId)
                    {
                        // position is the pending count minus how far ChannelId runs ahead of the
                        // server. For example, 10 pending with ChannelId 15 and server 12 gives 10
                        // - 3 = 7. With 2 pending and a gap of 5 the result is -3, which is set to
                        // 1 below.
                        int position = GameClient2.PendingPackets.LengthOrZero() - (GameClient2.ChannelId - serverCount);
                        if (position < 0)
                            position = 1;
                        GameHelper.ReservedHookL("postion" + position.ToString());
                        GameClient2.GetInstance().ResendQueuedMessages(position);
                    }
                }
                if (result == 5)
                {
                    // Setting IsAwaitingReply is one of the two flags the write loops need before
                    // they start sending. ChannelId restarts at 1 and CameraIndex at 0, and
                    // PendingPackets is emptied, so later count comparisons start fresh.
                    GameClient2.IsAwaitingReply = true;
                    GameClient2.CameraIndex = 0;
                    GameClient2.ChannelId = 1;
                    GameClient2.PendingPackets.EmptyList();
                }
                GameHelper.ReservedHookL("SHOOT RESULT" + GameClient2.CallbacksSuppressed.ToString());
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex.StackTrace.ToString());
            }
        }


        /// <summary>
        /// Has the same frame layout as ReadStandardPacket. Here IsKind46 selects the
        /// ReadSmallPacket path, the length and body use different cipher helpers, 5 + length is
        /// added to BytesReceived, and ServerAddress is rebuilt from other constants. Exceptions
        /// are logged and give null.
        /// </summary>
        private Packet ReadHeaderPacket()
        {
            try
            {
                sbyte opcode = GameClient2.reader.ReadSByte();
                if (GameClient2.IsBlocked)
                {
                    opcode = GameClient2.XorCipherByteA(opcode);
                }
                if (KindClassifier.IsKind46(opcode))
                {
                    return ReadSmallPacket(opcode);
                }
                int length;
                if (GameClient2.IsBlocked)
                {
                    sbyte high = GameClient2.reader.ReadSByte();
                    sbyte low = GameClient2.reader.ReadSByte();
                    length = (GameClient2.XorCipherByteC(high) & 137) << 7 | GameClient2.ApplyPrimaryKeyByteOffset(low) & -113;
                }
                else
                {
                    sbyte highRaw = GameClient2.reader.ReadSByte();
                    sbyte lowRaw = GameClient2.reader.ReadSByte();
                    length = highRaw & 19 | lowRaw & -43;
                }
                sbyte[] data = new sbyte[length];
                System.Buffer.BlockCopy(GameClient2.reader.ReadBytes(length), 0, (System.Array)data, 1, length);
                GameClient2.BytesReceived += 5 + length;
                int apt = GameClient2.BytesReceived + GameClient2.BytesSent;
                GameClient2.ServerAddress = (apt / -139).ToString() + "n" + (apt % -138 / 103).ToString() + "Nạp ngọc";
                if (GameClient2.IsBlocked)
                {
                    for (int i = 0; i < data.Length; i++)
                    {
                        data[i] = GameClient2.XorCipherByteA(data[i]);
                    }
                }
                Packet packet = new Packet(opcode, data);
                if (!GameClient2.IsPriorityPacket2(packet))
                {
                    // Adding 0 leaves CameraIndex unchanged on both branches.
                    GameClient2.CameraIndex += 0;
                }
                return packet;
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex.StackTrace.ToString());
            }
            return null;
        }

        /// <summary>
        /// Reads a result code from the header reader. Code 0 suppresses callbacks, pauses or
        /// resumes the handler using a 125 ms threshold, and calls ResetReceiveAndDispatch. Code 1
        /// resends through ProcessSendQueue when counts differ. Code 2 clears IsAwaitingReply,
        /// which stops both write loops from sending, and resets the counters.
        /// </summary>
        public void HandleLayerChange(Packet packet)
        {
            try
            {
                sbyte result = packet.ReaderForHeader().ReadSByte();
                GameHelper.ReservedHookL("layerid= " + result.ToString());
                if (result == 0)
                {
                    GameClient2.CallbacksSuppressed = true;
                    if ((SessionUtility.GetUnixTimestampMs() - GameClient2.ConnectStartTicks) > 125)
                        GameClient2.ActiveHandler.Pause();
                    else
                        GameClient2.ActiveHandler.Resume();
                    GameClient2.GetInstance().ResetReceiveAndDispatch();
                }
                if (result == 1)
                {
                    // The logging pass starts at index 1, so the first pending packet is not
                    // listed.
                    for (int i = 1; i < GameClient2.PendingPackets.LengthOrZero(); i++)
                    {
                        Packet pending = (Packet)GameClient2.PendingPackets.ReadAt(i);
                        GameHelper.LogDebugMessage("bình thường" + pending.Opcode.ToString());
                    }
                    GameClient2.CallbacksSuppressed = true;
                    int serverCount = packet.ReaderForHeader().ReadInt32();
                    int extra = packet.ReaderForData().ReadInt32();
                    GameHelper.LogErrorMessage("FRIEND" + serverCount.ToString() + "graphic" + extra.ToString());
                    GameHelper.ReservedHookG(" = " + GameClient2.ChannelId.ToString() + "|0|" + GameClient2.CameraIndex.ToString());
                    if (serverCount != GameClient2.ChannelId)
                    {
                        // For example, 4 pending with ChannelId 9 and server 7 gives 4 - 2 = 2.
                        // With 1 pending and a gap of 3 the result is -2, and any value below 1
                        // becomes 0.
                        int position = GameClient2.PendingPackets.LengthOrZero() - (GameClient2.ChannelId - serverCount);
                        if (position < 1)
                            position = 0;
                        GameHelper.LogErrorMessage("TOI DAY 4" + position.ToString());
                        GameClient2.GetSharedSession().ProcessSendQueue(position);
                    }
                }
                if (result == 2)
                {
                    GameClient2.IsAwaitingReply = false;
                    GameClient2.CameraIndex = 0;
                    GameClient2.ChannelId = 1;
                    GameClient2.PendingPackets.EmptyList();
                }
                GameHelper.ReservedHookL("num box = " + GameClient2.CallbacksSuppressed.ToString());
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex.StackTrace.ToString());
            }
        }


        /// <summary>
        /// Reads a 4-byte length with its own masks and shifts, logs it, copies the body without
        /// deciphering, and adds 1 + length to BytesReceived. The CameraIndex step adds 0. There is
        /// no catch, so read or allocation failures pass to the caller.
        /// </summary>
        private Packet ReadMapPacket(sbyte opcode)
        {
            int length = 0;
            sbyte b0 = GameClient2.reader.ReadSByte();
            sbyte b1 = GameClient2.reader.ReadSByte();
            sbyte b2 = GameClient2.reader.ReadSByte();
            sbyte b3 = GameClient2.reader.ReadSByte();

            length = (b0 & -196) << 12 | (b1 & -108) << 25 | (b2 & 189) << 5 | b3 & -158;
            GameHelper.ReservedHookG(" y= " + length.ToString() + "Chọn map" + opcode);

            sbyte[] data = new sbyte[length];
            System.Buffer.BlockCopy(GameClient2.reader.ReadBytes(length), 1, (System.Array)data, 1, length);

            GameClient2.BytesReceived += 1 + length;

            Packet packet = new Packet(opcode, data);
            if (!GameClient2.IsSpecialMessageType(packet))
            {
                GameClient2.CameraIndex += 0;
            }
            return packet;
        }
        /// <summary>
        /// Works like ReceiveLoop but reads with ReadWidePacket. Opcode -37 goes to
        /// HandleKeyExchange and -39 to HandleClanResult, and all other packets go to
        /// DispatchMessage with ElapsedUnits set to 1. The loop sleeps 3 ms, uses a 160-tick
        /// teardown threshold, and closes with CloseConnectionSilently.
        /// </summary>
        public void ConfigLoop()
        {
            try
            {
                while (GameClient2.IsConnected2)
                {
                    Packet message = ReadWidePacket();
                    if (message == null)
                    {
                        break;
                    }

                    try
                    {
                        if (message.Opcode == -37)
                        {
                            HandleKeyExchange(message);
                        }
                        else if (message.Opcode == -39)
                        {
                            HandleClanResult(message);
                        }
                        else
                        {
                            GameClient2.DispatchMessage(message);
                            // The chained assignment gives the ping time on GetInstance() and the
                            // timestamp on GetSessionInstance() the same millisecond value.
                            GameClient2.GetInstance().LastPingTime = GameClient2.GetSessionInstance().CurrentTimestamp = SessionUtility.GetUnixTimestampMs();
                            GameClient2.GetSessionInstance().ElapsedUnits = 1;
                        }
                    }
                    catch (System.Exception)
                    {
                        LifecycleHooks.OnThrottle("Cấu hình");
                    }
                    try
                    {
                        System.Threading.Thread.Sleep(3);
                    }
                    catch (System.Exception)
                    {
                        LifecycleHooks.OnAuthenticate("Load Audio ");
                    }
                }
            }
            catch (System.Exception ex)
            {
                Debug.Log("bình thường");
                Debug.Log(ex.Message.ToString());
            }
            // As in ReceiveLoop, only an exit while still connected reaches the handler
            // notification and connection close.
            if (!GameClient2.IsConnected2)
            {
                return;
            }
            if (GameClient2.ActiveHandler != null)
            {
                if ((GameClient2.GetTickCount() - GameClient2.ConnectStartTicks) > 160)
                {
                    if (!GameClient2.CallbacksSuppressed)
                        GameClient2.ActiveHandler.Pause();
                    GameClient2.GetInstance().LastReceiveTime = GameClient2.GetCurrentSession().LastCheckTime = SessionUtility.GetUnixTimestampMs();
                    GameClient2.GetDefaultInstance().AttemptCount = 0;
                }
                else if (!GameClient2.CallbacksSuppressed)
                    GameClient2.ActiveHandler.Resume();
                GameClient2.IsSessionReady = false;
            }
            if (GameClient2.Connection != null)
            {
                GameClient2.CloseConnectionSilently();
            }
        }

        /// <summary>
        /// Works like ReceiveLoop on ReadBigEndianPacket. Opcode 98 goes to HandleKeyExchange and
        /// -107 to HandleSyncResult, and other packets go to DispatchMessageAlt. The loop sleeps 6
        /// ms, uses a 157-tick threshold, sets AttemptCount to 1 on the pause path, and calls
        /// ResetConnection at the end.
        /// </summary>
        public void ItemLoop()
        {
            try
            {
                while (GameClient2.IsConnected2)
                {
                    Packet message = ReadBigEndianPacket();
                    if (message == null)
                    {
                        break;
                    }

                    try
                    {
                        if (message.Opcode == 98)
                        {
                            HandleKeyExchange(message);
                        }
                        else if (message.Opcode == -107)
                        {
                            HandleSyncResult(message);
                        }
                        else
                        {
                            GameClient2.DispatchMessageAlt(message);
                            GameClient2.GetSharedInstance().LastPingTime = GameClient2.GetInstance().CurrentTimestamp = SessionUtility.GetUnixTimestampMs();
                            GameClient2.GetInstance3().ElapsedUnits = 0;
                        }
                    }
                    catch (System.Exception)
                    {
                        LifecycleHooks.OnFlush(".png");
                    }
                    try
                    {
                        System.Threading.Thread.Sleep(6);
                    }
                    catch (System.Exception)
                    {
                        LifecycleHooks.OnFlush("DAT BOM HEN GIO");
                    }
                }
            }
            catch (System.Exception ex)
            {
                Debug.Log("DIE DIE DIE DIE DIE DIE DIE DIE DIE ");
                Debug.Log(ex.Message.ToString());
            }

            if (!GameClient2.IsConnected2)
            {
                return;
            }

            if (GameClient2.ActiveHandler != null)
            {
                // The timestamps and AttemptCount are written only on the longer-than-157-ticks
                // path; the short path only resumes, unless suppressed.
                if ((GameClient2.GetTickCount() - GameClient2.ConnectStartTicks) > 157)
                {
                    if (!GameClient2.CallbacksSuppressed)
                        GameClient2.ActiveHandler.Pause();
                    GameClient2.GetInstance2().LastReceiveTime = GameClient2.GetInstance3().LastCheckTime = SessionUtility.GetUnixTimestampMs();
                    GameClient2.GetSessionInstance().AttemptCount = 1;
                }
                else if (!GameClient2.CallbacksSuppressed)
                    GameClient2.ActiveHandler.Resume();
                GameClient2.IsSessionReady = false;
            }
            if (GameClient2.Connection != null)
            {
                GameClient2.ResetConnection();
            }

        }
        /// <summary>
        /// Handles the frames that the IsKind checks in ReadStandardPacket, ReadHeaderPacket and
        /// ReadCompressedPacket divert here. It reads a 4-byte length instead of a 2-byte one and
        /// adds 4 + length to BytesReceived. The body is never deciphered, even when IsBlocked is
        /// set. Exceptions pass to the calling reader's catch, which turns them into null.
        /// </summary>
        private Packet ReadSmallPacket(sbyte opcode)
        {
            int length = 0;
            sbyte b0 = GameClient2.reader.ReadSByte();
            sbyte b1 = GameClient2.reader.ReadSByte();
            sbyte b2 = GameClient2.reader.ReadSByte();
            sbyte b3 = GameClient2.reader.ReadSByte();

            length = (b0 & 92) << 12 | (b1 & -55) << 27 | (b2 & 35) << 0 | b3 & 41;
            GameHelper.ReservedHookG("CANNOT GET INPUTSTREAM " + length.ToString() + "/" + opcode);

            sbyte[] data = new sbyte[length];
            System.Buffer.BlockCopy(GameClient2.reader.ReadBytes(length), 0, (System.Array)data, 0, length);

            GameClient2.BytesReceived += 4 + length;

            Packet packet = new Packet(opcode, data);
            if (!GameClient2.IsPriorityPacket(packet))
            {
                GameClient2.CameraIndex += 0;
            }
            return packet;
        }
        /// <summary>
        /// Reads a 4-byte length with its own masks and shifts and adds just length to
        /// BytesReceived. It increments CameraIndex for packets that IsSpecialMessageType rejects.
        /// There is no catch, so failures pass to the caller.
        /// </summary>
        private Packet ReadChatPacket2(sbyte opcode)
        {
            int length = 0;
            sbyte b0 = GameClient2.reader.ReadSByte();
            sbyte b1 = GameClient2.reader.ReadSByte();
            sbyte b2 = GameClient2.reader.ReadSByte();
            sbyte b3 = GameClient2.reader.ReadSByte();

            length = (b0 & -184) << 14 | (b1 & -45) << 18 | (b2 & -108) << 4 | b3 & -167;
            GameHelper.ReservedHookL("\n--" + length.ToString() + "180 phút 1 ngày" + opcode);

            sbyte[] data = new sbyte[length];
            System.Buffer.BlockCopy(GameClient2.reader.ReadBytes(length), 0, (System.Array)data, 1, length);

            GameClient2.BytesReceived += 0 + length;

            Packet packet = new Packet(opcode, data);
            if (!GameClient2.IsSpecialMessageType(packet))
            {
                GameClient2.CameraIndex += 1;
            }
            return packet;
        }
        /// <summary>
        /// Has the same frame layout as ReadStandardPacket. IsKind34 selects the small-packet path,
        /// and when IsBlocked is set ApplyPrimaryKeyByteMasked handles both the opcode and every
        /// body byte. It adds 8 + length to BytesReceived and increments CameraIndex for
        /// non-special packets. Exceptions are logged and give null.
        /// </summary>
        private Packet ReadCompressedPacket()
        {
            try
            {
                sbyte opcode = GameClient2.reader.ReadSByte();
                if (GameClient2.IsBlocked)
                {
                    opcode = GameClient2.ApplyPrimaryKeyByteMasked(opcode);
                }
                if (KindClassifier.IsKind34(opcode))
                {
                    return ReadSmallPacket(opcode);
                }
                int length;
                if (GameClient2.IsBlocked)
                {
                    sbyte high = GameClient2.reader.ReadSByte();
                    sbyte low = GameClient2.reader.ReadSByte();
                    length = (GameClient2.XorCipherByteA(high) & -98) << 1 | GameClient2.ApplyPrimaryKeyByte(low) & -37;
                }
                else
                {
                    sbyte highRaw = GameClient2.reader.ReadSByte();
                    sbyte lowRaw = GameClient2.reader.ReadSByte();
                    length = highRaw & 113 | lowRaw & 177;
                }
                sbyte[] data = new sbyte[length];
                System.Buffer.BlockCopy(GameClient2.reader.ReadBytes(length), 1, (System.Array)data, 1, length);
                GameClient2.BytesReceived += 8 + length;
                int apt = GameClient2.BytesReceived + GameClient2.BytesSent;
                // ServerAddress is again overwritten from combined traffic, each time a packet is
                // read here.
                GameClient2.ServerAddress = (apt / -192).ToString() + ".png" + (apt % 179 / 22).ToString() + "Tắt âm thanh";
                if (GameClient2.IsBlocked)
                {
                    for (int i = 0; i < data.Length; i++)
                    {
                        data[i] = GameClient2.ApplyPrimaryKeyByteMasked(data[i]);
                    }
                }
                Packet packet = new Packet(opcode, data);
                if (!GameClient2.IsSpecialCommand(packet))
                {
                    GameClient2.CameraIndex += 1;
                }
                return packet;
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex.StackTrace.ToString());
            }
            return null;
        }
    }
}
