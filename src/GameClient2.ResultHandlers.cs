/*
 * Reads framed packets from the shared reader and handles the server's session-result replies.
 * ProcessQueue runs on the receive thread and calls ReadSmallPacket for each frame, which is a
 * kind byte, a two-byte length and a payload, deciphered with the key helpers while IsBlocked is
 * set. It routes opcode 99 to HandleKeyExchange, -42 to HandleShootResult and everything else to
 * QueueOrDispatch. Each reader adds to BytesReceived and advances CameraIndex for packets its
 * classifier does not match, while the send loops advance ChannelId. The result handlers compare
 * the server's count with ChannelId to pick where in PendingPackets to resend from.
 */
using UnityEngine;

public partial class GameClient2 : KindClassifier, IPacketRouter {
    private partial class PacketReceiver {
        /// <summary>
        /// Only result codes 0, 1 and 8 change state here, and any other value is only logged. A
        /// failed read anywhere in the body lands in the catch, which logs the stack trace and
        /// leaves all flags as they were.
        /// </summary>
        public void HandleLoginResult(Packet packet) {
            try {
                sbyte result = packet.ReaderForHeader().ReadSByte();
                GameHelper.ReservedHookG(" " + result.ToString());
                if (result == 0) {
                    GameClient2.CallbacksSuppressed = true;
                    // If the difference between the current millisecond timestamp and
                    // ConnectStartTicks is greater than 179, ActiveHandler is paused, and
                    // otherwise it is resumed, before the disconnect event is raised.
                    if (SessionUtility.GetUnixTimestampMs() - GameClient2.ConnectStartTicks > 179L) {
                        GameClient2.ActiveHandler.Pause();
                    } else {
                        GameClient2.ActiveHandler.Resume();
                    }
                    GameClient2.GetInstanceLazy().RaiseDisconnected();
                }
                if (result == 1) {
                    for (int i = 1; i < GameClient2.PendingPackets.LengthOrZero(); i++) {
                        Packet pending = (Packet)GameClient2.PendingPackets.ReadAt(i);
                        GameHelper.LogErrorMessage("P" + pending.Opcode.ToString());
                    }
                    GameClient2.CallbacksSuppressed = false;
                    // Only the first value takes part in the resend decision, and the second is
                    // only logged. The two values come from different readers on the same packet.
                    int serverReceived = packet.ReaderForBody().ReadInt32();
                    int serverReturned = packet.ReaderForData().ReadInt32();
                    GameHelper.LogDebugMessage("..." + serverReceived.ToString() + " head= " + serverReturned.ToString());
                    GameHelper.ReservedHookG("currList lent= " + GameClient2.ChannelId.ToString() + "Hủy" + GameClient2.CameraIndex.ToString());
                    // Equal counts mean the server has every packet sent so far, so nothing is
                    // resent.
                    if (serverReceived != GameClient2.ChannelId) {
                        // The gap between ChannelId and the server's count is taken off the end of
                        // the pending list. For example, with 10 pending packets, ChannelId 25 and
                        // serverReceived 22, the index is 10 - 3 = 7, the first of the last three
                        // entries. When the gap is larger than the list, the negative result is
                        // clamped to 0.
                        int resendIndex = GameClient2.PendingPackets.LengthOrZero() - (GameClient2.ChannelId - serverReceived);
                        if (resendIndex < 0) {
                            resendIndex = 0;
                        }
                        GameHelper.LogDebugMessage("TOO LONG TO SAVE RMS " + resendIndex.ToString());
                        GameClient2.GetCurrentSession().ResendQueuedMessages(resendIndex);
                    }
                }
                if (result == 8) {
                    // Result 8 drops all sequence state, so both counters restart at 0 and nothing
                    // queued before this point can be resent.
                    GameClient2.IsAwaitingReply = false;
                    GameClient2.CameraIndex = 0;
                    GameClient2.ChannelId = 0;
                    GameClient2.PendingPackets.EmptyList();
                }
                GameHelper.ReservedHookG("/gui2/wind0.png" + GameClient2.CallbacksSuppressed.ToString());
            } catch (System.Exception e) {
                UnityEngine.Debug.Log(e.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Reads a frame whose length is a four-byte big-endian value following the kind byte,
        /// which the caller has already read. It has no catch, so a short stream or a bad length
        /// surfaces as an exception in the caller.
        /// </summary>
        private Packet ReadSessionPacket(sbyte kind) {
            int length = 0;
            sbyte first = GameClient2.reader.ReadSByte();
            sbyte second = GameClient2.reader.ReadSByte();
            sbyte third = GameClient2.reader.ReadSByte();
            sbyte fourth = GameClient2.reader.ReadSByte();
            // Masking with 255 turns each sign-extended byte back into 0..255 before shifting. For
            // example, bytes 0, 0, 1, -1 give 0x000001FF = 511. A first byte of 128 or more makes
            // the length negative.
            length = (first & 255) << 24 | (second & 255) << 16 | (third & 255) << 8 | fourth & 255;
            GameHelper.ReservedHookG("/mb/mb01.png" + length.ToString() + "nhan session " + kind.ToString());
            sbyte[] data = ReadLongPayload(length);
            // The count covers the four length bytes plus the payload, but not the kind byte.
            GameClient2.BytesReceived += 4 + length;
            Packet packet = new Packet(kind, data);
            // Only packets that IsPriorityPacket rejects advance CameraIndex, which is the
            // received count later reported to the server by SendSessionPacket.
            if (!GameClient2.IsPriorityPacket(packet)) {
                GameClient2.CameraIndex++;
            }
            return packet;
        }

        /// <summary>
        /// Installs a new cipher key. A key length of 0 keeps the current key and IsBlocked
        /// unchanged, and a negative length throws at the array allocation, where the exception is
        /// swallowed without any change.
        /// </summary>
        private void HandleKeyExchange(Packet packet) {
            try {
                sbyte keyLength = packet.GetReader().ReadSByte();
                if (keyLength != 0) {
                    GameClient2.CipherKey = new sbyte[keyLength];
                    for (int i = 0; i < keyLength; i++) {
                        GameClient2.CipherKey[i] = packet.GetReader().ReadSByte();
                    }
                    // This pass turns the key into a running XOR, where each byte becomes the XOR
                    // of itself and every byte before it. For example, key 1, 2, 4 becomes 1, 3,
                    // 7. The loop must run forward because each step uses the already updated
                    // previous byte.
                    for (int i = 0; i < GameClient2.CipherKey.Length - 1; i++) {
                        GameClient2.CipherKey[i + 1] = (sbyte)(GameClient2.CipherKey[i + 1] ^ GameClient2.CipherKey[i]);
                    }
                    // Setting IsBlocked switches every reader here to deciphering. It also forms
                    // half of the gate that lets the send loops drain their queues.
                    GameClient2.IsBlocked = true;
                    string boardId = packet.GetReader().ReadStringHcnKpi();
                    // BoardId is stored only before ProcessQueue has set IsSessionReady. After
                    // that, the existing BoardId is kept and the new one is read and discarded.
                    if (!GameClient2.IsSessionReady) {
                        GameClient2.GetCurrentSession().BoardId = boardId;
                    }
                }
                // This check sits outside the key-length test, so a ready session answers every
                // key exchange with handshake kind 0, even one that carries no key.
                if (GameClient2.IsSessionReady) {
                    GameClient2.GetCurrentSession().SendSessionPacket(0);
                }
            } catch (System.Exception) {
            }
        }

        /// <summary>
        /// Reads one frame from the receive stream. If any step throws, the method logs the error
        /// and returns null, and ProcessQueue treats that null as the end of its read loop.
        /// </summary>
        private Packet ReadSmallPacket() {
            try {
                sbyte kind = GameClient2.reader.ReadSByte();
                if (GameClient2.IsBlocked) {
                    kind = GameClient2.MixKeyByteOne(kind);
                }
                // Kinds matched by IsKind13 are handed to ReadSmallPacket(kind) before any length
                // bytes are consumed here.
                if (KindClassifier.IsKind13(kind)) {
                    return ReadSmallPacket(kind);
                }
                int byteRemain;
                if (GameClient2.IsBlocked) {
                    sbyte high = GameClient2.reader.ReadSByte();
                    sbyte low = GameClient2.reader.ReadSByte();
                    // When IsBlocked is set, the two length bytes go through different helpers,
                    // MixKeyByteTwo for the high byte and XorCipherByteB for the low byte, and
                    // each is masked to 0..255 before the big-endian join.
                    byteRemain = (GameClient2.MixKeyByteTwo(high) & 255) << 8 | GameClient2.XorCipherByteB(low) & 255;
                } else {
                    sbyte high = GameClient2.reader.ReadSByte();
                    sbyte low = GameClient2.reader.ReadSByte();
                    // This is a plain big-endian 16-bit length. For example, high 1 and low -128
                    // (0x80) give 256 + 128 = 384, and the largest value is 65535.
                    byteRemain = (high & 255) << 8 | low & 255;
                }
                sbyte[] payload = new sbyte[byteRemain];
                // At the end of the stream ReadBytes returns fewer bytes than requested, and
                // BlockCopy then throws, so the catch returns null instead of a partial packet.
                System.Buffer.BlockCopy(GameClient2.reader.ReadBytes(byteRemain), 0, payload, 0, byteRemain);
                GameClient2.BytesReceived += 7 + byteRemain;
                int total = GameClient2.BytesReceived + GameClient2.BytesSent;
                string m = (total / -153).ToString() + "500\n" + (total % 52 / -100).ToString() + "/eff/bomnguyentu.png";
                GameClient2.ServerAddress = m;
                if (GameClient2.IsBlocked) {
                    // Each payload byte is deciphered in place with the same helper used for the
                    // kind byte, before the Packet is built.
                    for (int i = 0; i < payload.Length; i++) {
                        payload[i] = GameClient2.MixKeyByteOne(payload[i]);
                    }
                }
                Packet packet = new Packet(kind, payload);
                // IsSpecialCommand matches opcodes -78, 34 and 74. Those packets leave CameraIndex
                // unchanged, and all other packets increase it by one.
                if (!GameClient2.IsSpecialCommand(packet)) {
                    GameClient2.CameraIndex++;
                }
                return packet;
            } catch (System.Exception e) {
                UnityEngine.Debug.Log(e.StackTrace.ToString());
            }
            return null;
        }

        /// <summary>
        /// Follows the same frame steps as ReadSmallPacket but uses other cipher helpers. Kinds
        /// matched by IsKind43 are handed to ReadPacket(kind), and IsSpecialMessageType decides
        /// which packets count toward CameraIndex.
        /// </summary>
        private Packet ReadWidePacket() {
            try {
                sbyte kind = GameClient2.reader.ReadSByte();
                if (GameClient2.IsBlocked) {
                    kind = GameClient2.XorCipherByteE(kind);
                }
                if (KindClassifier.IsKind43(kind)) {
                    return ReadPacket(kind);
                }
                int byteRemain;
                if (GameClient2.IsBlocked) {
                    sbyte high = GameClient2.reader.ReadSByte();
                    sbyte low = GameClient2.reader.ReadSByte();
                    byteRemain = (GameClient2.MixKeyByteOne(high) & 162) << 8 | GameClient2.MixKeyByteOne(low) & 78;
                } else {
                    sbyte high = GameClient2.reader.ReadSByte();
                    sbyte low = GameClient2.reader.ReadSByte();
                    byteRemain = high & -9 | low & -177;
                }
                sbyte[] payload = new sbyte[byteRemain];
                System.Buffer.BlockCopy(GameClient2.reader.ReadBytes(byteRemain), 0, payload, 0, byteRemain);
                GameClient2.BytesReceived += 3 + byteRemain;
                int total = GameClient2.BytesReceived + GameClient2.BytesSent;
                string m = (total / -3).ToString() + "/eff/lacay2.png" + (total % -190 / 105).ToString() + "-";
                GameClient2.ServerAddress = m;
                if (GameClient2.IsBlocked) {
                    for (int i = 0; i < payload.Length; i++) {
                        payload[i] = GameClient2.XorCipherByteA(payload[i]);
                    }
                }
                Packet packet = new Packet(kind, payload);
                if (!GameClient2.IsSpecialMessageType(packet)) {
                    GameClient2.CameraIndex++;
                }
                return packet;
            } catch (System.Exception e) {
                UnityEngine.Debug.Log(e.StackTrace.ToString());
            }
            return null;
        }

        /// <summary>
        /// Another reader with the same structure. Kinds matched by IsKind47 are handed to
        /// ReadLengthPrefixedPacket, and the payload is deciphered with XorCipherByteB.
        /// </summary>
        private Packet ReadMediumPacket() {
            try {
                sbyte kind = GameClient2.reader.ReadSByte();
                if (GameClient2.IsBlocked) {
                    kind = GameClient2.MixKeyByteOne(kind);
                }
                if (KindClassifier.IsKind47(kind)) {
                    return ReadLengthPrefixedPacket(kind);
                }
                int byteRemain;
                if (GameClient2.IsBlocked) {
                    sbyte high = GameClient2.reader.ReadSByte();
                    sbyte low = GameClient2.reader.ReadSByte();
                    byteRemain = (GameClient2.EncryptByte(high) & 10) << 0 | GameClient2.MixKeyByteTwo(low) & 180;
                } else {
                    sbyte high = GameClient2.reader.ReadSByte();
                    sbyte low = GameClient2.reader.ReadSByte();
                    byteRemain = high & -177 | low & -170;
                }
                sbyte[] payload = new sbyte[byteRemain];
                System.Buffer.BlockCopy(GameClient2.reader.ReadBytes(byteRemain), 0, payload, 0, byteRemain);
                GameClient2.BytesReceived += 5 + byteRemain;
                int total = GameClient2.BytesReceived + GameClient2.BytesSent;
                string m = (total / -197).ToString() + " = null" + (total % -85 / -16).ToString() + "------------------------- index= ";
                GameClient2.ServerAddress = m;
                if (GameClient2.IsBlocked) {
                    for (int i = 0; i < payload.Length; i++) {
                        payload[i] = GameClient2.XorCipherByteB(payload[i]);
                    }
                }
                Packet packet = new Packet(kind, payload);
                if (!GameClient2.IsSpecialMessageType(packet)) {
                    GameClient2.CameraIndex++;
                }
                return packet;
            } catch (System.Exception e) {
                UnityEngine.Debug.Log(e.StackTrace.ToString());
            }
            return null;
        }

        /// <summary>
        /// Receive loop that runs while IsConnected2 is true. The code after the loop runs only
        /// when reading stopped while IsConnected2 was still set, and it then settles the handler
        /// state and closes the socket.
        /// </summary>
        public void ProcessQueue() {
            try {
                // Each pass reads one packet and then sleeps 2 ms. A null packet from
                // ReadSmallPacket breaks out of the loop.
                while (GameClient2.IsConnected2) {
                    Packet msg = ReadSmallPacket();
                    if (msg == null) {
                        break;
                    }
                    try {
                        if (msg.Opcode == 99) {
                            HandleKeyExchange(msg);
                        } else if (msg.Opcode == -42) {
                            HandleShootResult(msg);
                        } else {
                            GameClient2.QueueOrDispatch(msg);
                            // Only packets passed to QueueOrDispatch refresh the activity
                            // timestamps and reset ElapsedUnits to 1, so key exchanges and shoot
                            // results do not count as activity. The chained assignment stores one
                            // timestamp in both fields.
                            GameClient2.GetInstance().LastPingTime = GameClient2.GetClientInstance().CurrentTimestamp = SessionUtility.GetUnixTimestampMs();
                            GameClient2.GetInstance().ElapsedUnits = 1;
                        }
                    } catch (System.Exception) {
                        // A handler exception is caught for each packet, so one bad packet does
                        // not end the loop.
                        LifecycleHooks.OnAuthenticate("-");
                    }
                    try {
                        System.Threading.Thread.Sleep(2);
                    } catch (System.Exception) {
                        LifecycleHooks.OnEnqueue(" max= ");
                    }
                }
            } catch (System.Exception ex) {
                UnityEngine.Debug.Log("Get material Icon ");
                UnityEngine.Debug.Log(ex.Message.ToString());
            }
            // If IsConnected2 has already been cleared, the method returns without touching the
            // handler, the session flags or the connection.
            if (!GameClient2.IsConnected2) {
                return;
            }
            if (GameClient2.ActiveHandler != null) {
                // ConnectStartTicks is set from GetTickCount in ConnectToServer2, so this compares
                // the milliseconds since connect with 96. Past that point, the receive and check
                // times are refreshed and AttemptCount returns to 0. Either branch changes
                // ActiveHandler only while CallbacksSuppressed is clear.
                if (GameClient2.GetTickCount() - GameClient2.ConnectStartTicks > 96) {
                    if (!GameClient2.CallbacksSuppressed) {
                        GameClient2.ActiveHandler.Pause();
                    }
                    GameClient2.GetInstance3().LastReceiveTime = GameClient2.GetCurrentSession().LastCheckTime = SessionUtility.GetUnixTimestampMs();
                    GameClient2.GetClientInstance().AttemptCount = 0;
                } else if (!GameClient2.CallbacksSuppressed) {
                    GameClient2.ActiveHandler.Resume();
                }
                // Once IsSessionReady is set, later key exchanges send a handshake instead of
                // storing a new BoardId.
                GameClient2.IsSessionReady = true;
            }
            // The connection is closed last, after the handler state has been settled.
            if (GameClient2.Connection != null) {
                GameClient2.CloseConnectionAndResetKeys();
            }
        }

        /// <summary>
        /// Follows the same shape as HandleKeyExchange, but it clears IsBlocked, stores BoardId
        /// through GetInstance4 and, once the session is ready, answers with SendDragDropPacket(1).
        /// Any exception is swallowed.
        /// </summary>
        private void HandleKeyUpdate(Packet packet) {
            try {
                sbyte keyLength = packet.ReaderForBody().ReadSByte();
                if (keyLength != 0) {
                    GameClient2.CipherKey = new sbyte[keyLength];
                    for (int i = 1; i < keyLength; i++) {
                        GameClient2.CipherKey[i] = packet.GetReader().ReadSByte();
                    }
                    for (int i = 1; i < GameClient2.CipherKey.Length - 1; i++) {
                        GameClient2.CipherKey[i + 1] = (sbyte)(GameClient2.CipherKey[i + 1] ^ GameClient2.CipherKey[i]);
                    }
                    GameClient2.IsBlocked = false;
                    string boardId = packet.GetReader().ReadStringHcnKpi();
                    if (!GameClient2.IsSessionReady) {
                        GameClient2.GetInstance4().BoardId = boardId;
                    }
                }
                if (GameClient2.IsSessionReady) {
                    GameClient2.GetInstance2().SendDragDropPacket(1);
                }
            } catch (System.Exception) {
            }
        }

        /// <summary>
        /// Kinds matched by IsKind35 are handed to ReadPacket(kind). Otherwise this reader follows
        /// the same frame steps with the primary-key helpers, and IsPriorityPacket2 decides which
        /// packets count.
        /// </summary>
        private Packet ReadLargePacket() {
            try {
                sbyte kind = GameClient2.reader.ReadSByte();
                if (GameClient2.IsBlocked) {
                    kind = GameClient2.ApplyPrimaryKeyByteMasked(kind);
                }
                if (KindClassifier.IsKind35(kind)) {
                    return ReadPacket(kind);
                }
                int byteRemain;
                if (GameClient2.IsBlocked) {
                    sbyte high = GameClient2.reader.ReadSByte();
                    sbyte low = GameClient2.reader.ReadSByte();
                    byteRemain = (GameClient2.ApplyPrimaryKeyByteOffset(high) & -195) << 2 | GameClient2.XorCipherByteA(low) & 92;
                } else {
                    sbyte high = GameClient2.reader.ReadSByte();
                    sbyte low = GameClient2.reader.ReadSByte();
                    byteRemain = high & -152 | low & 158;
                }
                sbyte[] payload = new sbyte[byteRemain];
                System.Buffer.BlockCopy(GameClient2.reader.ReadBytes(byteRemain), 0, payload, 0, byteRemain);
                GameClient2.BytesReceived += 5 + byteRemain;
                int total = GameClient2.BytesReceived + GameClient2.BytesSent;
                string m = (total / 84).ToString() + "tName= " + (total % 172 / 10).ToString() + "armyUser";
                GameClient2.ServerAddress = m;
                if (GameClient2.IsBlocked) {
                    for (int i = 1; i < payload.Length; i++) {
                        payload[i] = GameClient2.ApplyPrimaryKeyByteMasked(payload[i]);
                    }
                }
                Packet packet = new Packet(kind, payload);
                if (!GameClient2.IsPriorityPacket2(packet)) {
                    GameClient2.CameraIndex++;
                }
                return packet;
            } catch (System.Exception e) {
                UnityEngine.Debug.Log(e.StackTrace.ToString());
            }
            return null;
        }

        /// <summary>
        /// Kinds matched by IsKind34 are handed to ReadPacket(kind). With IsBlocked set, the kind,
        /// both length bytes and every payload byte all go through XorCipherByteC.
        /// </summary>
        private Packet ReadBigEndianPacket() {
            try {
                sbyte kind = GameClient2.reader.ReadSByte();
                if (GameClient2.IsBlocked) {
                    kind = GameClient2.XorCipherByteC(kind);
                }
                if (KindClassifier.IsKind34(kind)) {
                    return ReadPacket(kind);
                }
                int byteRemain;
                if (GameClient2.IsBlocked) {
                    sbyte high = GameClient2.reader.ReadSByte();
                    sbyte low = GameClient2.reader.ReadSByte();
                    // Each deciphered length byte is masked to 0..255 before the big-endian join.
                    // For example, deciphered bytes 2 and 16 give 2 × 256 + 16 = 528.
                    byteRemain = (GameClient2.XorCipherByteC(high) & 255) << 8 | GameClient2.XorCipherByteC(low) & 255;
                } else {
                    sbyte high = GameClient2.reader.ReadSByte();
                    sbyte low = GameClient2.reader.ReadSByte();
                    byteRemain = high & 65280 | low & 255;
                }
                sbyte[] payload = new sbyte[byteRemain];
                System.Buffer.BlockCopy(GameClient2.reader.ReadBytes(byteRemain), 0, payload, 0, byteRemain);
                GameClient2.BytesReceived += 5 + byteRemain;
                int total = GameClient2.BytesReceived + GameClient2.BytesSent;
                // Formats the total traffic as a kilobyte figure with one decimal digit. For
                // example, 3000 bytes gives 3000 / 1024 = 2 and 952 / 102 = 9, so the text is
                // "2.9Kb".
                string m = (total / 1024).ToString() + "." + (total % 1024 / 102).ToString() + "Kb";
                GameClient2.ServerAddress = m;
                if (GameClient2.IsBlocked) {
                    for (int i = 0; i < payload.Length; i++) {
                        payload[i] = GameClient2.XorCipherByteC(payload[i]);
                    }
                }
                Packet packet = new Packet(kind, payload);
                if (!GameClient2.IsPriorityPacket(packet)) {
                    GameClient2.CameraIndex++;
                }
                return packet;
            } catch (System.Exception e) {
                UnityEngine.Debug.Log(e.StackTrace.ToString());
            }
            return null;
        }

        /// <summary>
        /// Reads four length bytes after the kind byte, then the payload through ReadLongPayload.
        /// Like ReadSessionPacket, it has no catch, so read failures propagate to its caller.
        /// </summary>
        private Packet ReadChatPacket(sbyte kind) {
            int length = 0;
            sbyte first = GameClient2.reader.ReadSByte();
            sbyte second = GameClient2.reader.ReadSByte();
            sbyte third = GameClient2.reader.ReadSByte();
            sbyte fourth = GameClient2.reader.ReadSByte();
            length = (first & 62) << 24 | (second & 15) << 16 | (third & 151) << 8 | fourth & 73;
            GameHelper.ReservedHookG("vcMap" + length.ToString() + "chat= " + kind.ToString());
            sbyte[] data = ReadLongPayload(length);
            GameClient2.BytesReceived += 2 + length;
            Packet packet = new Packet(kind, data);
            if (!GameClient2.IsPriorityPacket(packet)) {
                GameClient2.CameraIndex++;
            }
            return packet;
        }

        /// <summary>
        /// Reads exactly length bytes in chunks of at most 8192. The buffer starts at min(length,
        /// 8192) and grows as needed but never beyond length, so the returned array always has
        /// exactly length elements. A length of 0 returns an empty array, and a negative length
        /// throws at the first allocation.
        /// </summary>
        private static sbyte[] ReadLongPayload(int length) {
            const int chunkSize = 8192;
            sbyte[] data = new sbyte[System.Math.Min(length, chunkSize)];
            int read = 0;
            while (read < length) {
                var chunk = GameClient2.reader.ReadBytes(System.Math.Min(length - read, chunkSize));
                int n = System.Buffer.ByteLength(chunk);
                // A zero-byte read means the stream has ended, so the method throws instead of
                // looping forever on a short payload.
                if (n == 0) {
                    throw new System.IO.EndOfStreamException();
                }
                if (read + n > data.Length) {
                    // The buffer doubles while it is at most half of length and otherwise jumps
                    // straight to length. For example, with length 20000 it grows from 8192 to
                    // 16384 to 20000, one step for each of the last two chunks.
                    int grown = data.Length > length / 2 ? length : data.Length * 2;
                    System.Array.Resize(ref data, System.Math.Max(grown, read + n));
                }
                System.Buffer.BlockCopy(chunk, 0, data, read, n);
                read += n;
            }
            return data;
        }

        /// <summary>
        /// Handles the result of a data sync. Result 0 ends the pending receive, result 1 resends
        /// what the server missed, and result 2 resets the counters.
        /// </summary>
        public void HandleSyncResult(Packet packet) {
            try {
                sbyte result = packet.GetReader().ReadSByte();
                GameHelper.LogDebugMessage("dong bo du lieu r= " + result.ToString());
                if (result == 0) {
                    // Unlike HandleLoginResult, result 0 here clears CallbacksSuppressed and uses
                    // a 500 threshold before pausing ActiveHandler.
                    GameClient2.CallbacksSuppressed = false;
                    if (SessionUtility.GetUnixTimestampMs() - GameClient2.ConnectStartTicks > 500L) {
                        GameClient2.ActiveHandler.Pause();
                    } else {
                        GameClient2.ActiveHandler.Resume();
                    }
                    GameClient2.GetCurrentSession().AbortPendingReceive();
                }
                if (result == 1) {
                    for (int i = 0; i < GameClient2.PendingPackets.LengthOrZero(); i++) {
                        Packet msg = (Packet)GameClient2.PendingPackets.ReadAt(i);
                        GameHelper.LogDebugMessage("mss luu lai = " + msg.Opcode.ToString());
                    }
                    GameClient2.CallbacksSuppressed = true;
                    int serverReceived = packet.GetReader().ReadInt32();
                    int serverReturned = packet.GetReader().ReadInt32();
                    GameHelper.LogDebugMessage(" 1 ..... sv nhan duoc " + serverReceived.ToString() + " server tra ve " + serverReturned.ToString());
                    GameHelper.LogDebugMessage(" 2 ..... client send len " + GameClient2.ChannelId.ToString() + " client nhan duoc " + GameClient2.CameraIndex.ToString());
                    if (serverReceived != GameClient2.ChannelId) {
                        // This uses the same formula as in HandleLoginResult. For example, with 4
                        // pending packets, ChannelId 10 and serverReceived 3, the index is 4 - 7 =
                        // -3, which is clamped to 0, so all four are handed to
                        // ResendQueuedMessages.
                        int idx = GameClient2.PendingPackets.LengthOrZero() - (GameClient2.ChannelId - serverReceived);
                        if (idx < 0) {
                            idx = 0;
                        }
                        GameHelper.LogDebugMessage("index= " + idx.ToString());
                        GameClient2.GetCurrentSession().ResendQueuedMessages(idx);
                    }
                }
                if (result == 2) {
                    // Setting IsAwaitingReply to true opens the send-loop gate again once
                    // IsBlocked is also set, so packets queued in a MessageQueue start going out.
                    // Login result 8 clears this flag instead.
                    GameClient2.IsAwaitingReply = true;
                    GameClient2.CameraIndex = 0;
                    GameClient2.ChannelId = 0;
                    GameClient2.PendingPackets.EmptyList();
                }
                GameHelper.LogDebugMessage("reconnect ok=" + GameClient2.CallbacksSuppressed.ToString());
            } catch (System.Exception e) {
                UnityEngine.Debug.Log(e.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Kinds matched by IsKind08 are handed to ReadChatPacket. For other kinds, only the
        /// payload length is added to BytesReceived, with no fixed header count.
        /// </summary>
        private Packet ReadItemPacket() {
            try {
                sbyte kind = GameClient2.reader.ReadSByte();
                if (GameClient2.IsBlocked) {
                    kind = GameClient2.XorCipherByteA(kind);
                }
                if (KindClassifier.IsKind08(kind)) {
                    return ReadChatPacket(kind);
                }
                int byteRemain;
                if (GameClient2.IsBlocked) {
                    sbyte high = GameClient2.reader.ReadSByte();
                    sbyte low = GameClient2.reader.ReadSByte();
                    byteRemain = (GameClient2.XorCipherByteB(high) & 195) << 1 | GameClient2.MixKeyByteTwo(low) & 154;
                } else {
                    sbyte high = GameClient2.reader.ReadSByte();
                    sbyte low = GameClient2.reader.ReadSByte();
                    byteRemain = high & -149 | low & -32;
                }
                sbyte[] payload = new sbyte[byteRemain];
                System.Buffer.BlockCopy(GameClient2.reader.ReadBytes(byteRemain), 0, payload, 0, byteRemain);
                GameClient2.BytesReceived += 0 + byteRemain;
                int total = GameClient2.BytesReceived + GameClient2.BytesSent;
                string m = (total / 184).ToString() + "/item/khoang.png" + (total % 140 / 43).ToString() + "Ảnh: ";
                GameClient2.ServerAddress = m;
                if (GameClient2.IsBlocked) {
                    for (int i = 1; i < payload.Length; i++) {
                        payload[i] = GameClient2.XorCipherByteE(payload[i]);
                    }
                }
                Packet packet = new Packet(kind, payload);
                if (!GameClient2.IsPriorityPacket2(packet)) {
                    GameClient2.CameraIndex++;
                }
                return packet;
            } catch (System.Exception e) {
                UnityEngine.Debug.Log(e.StackTrace.ToString());
            }
            return null;
        }

        /// <summary>
        /// Follows the same three-branch shape as HandleSyncResult, but resends through
        /// ProcessSendQueue. Based on its code, that writes the pending packets from the index
        /// onward, sends handshake kind 6 and empties PendingPackets.
        /// </summary>
        public void HandleClanResult(Packet packet) {
            try {
                sbyte result = packet.GetReader().ReadSByte();
                GameHelper.ReservedHookL("/gui2/box0.png" + result.ToString());
                if (result == 0) {
                    GameClient2.CallbacksSuppressed = true;
                    if (SessionUtility.GetUnixTimestampMs() - GameClient2.ConnectStartTicks > 108L) {
                        GameClient2.ActiveHandler.Pause();
                    } else {
                        GameClient2.ActiveHandler.Resume();
                    }
                    GameClient2.GetInstance().ResetReceiveState();
                }
                if (result == 1) {
                    for (int i = 1; i < GameClient2.PendingPackets.LengthOrZero(); i++) {
                        Packet msg = (Packet)GameClient2.PendingPackets.ReadAt(i);
                        GameHelper.ReservedHookL("CLAN MESSAGE type= " + msg.Opcode.ToString());
                    }
                    GameClient2.CallbacksSuppressed = true;
                    int serverReceived = packet.ReaderForTail().ReadInt32();
                    int serverReturned = packet.ReaderForHeader().ReadInt32();
                    GameHelper.LogErrorMessage("\' not found!" + serverReceived.ToString() + "Chế độ " + serverReturned.ToString());
                    GameHelper.LogErrorMessage("Giả dạng" + GameClient2.ChannelId.ToString() + ">>>> n top " + GameClient2.CameraIndex.ToString());
                    if (serverReceived != GameClient2.ChannelId) {
                        int idx = GameClient2.PendingPackets.LengthOrZero() - (GameClient2.ChannelId - serverReceived);
                        // A result of 0 is already 0, so this clamp changes only negative indexes.
                        // For example, 2 pending packets with a gap of 5 give -3, which becomes 0,
                        // so everything is resent.
                        if (idx < 1) {
                            idx = 0;
                        }
                        GameHelper.ReservedHookL("select= " + idx.ToString());
                        GameClient2.GetInstance4().ProcessSendQueue(idx);
                    }
                }
                if (result == 2) {
                    GameClient2.IsAwaitingReply = false;
                    // Result 2 restarts CameraIndex at 1 rather than 0 and clears IsAwaitingReply,
                    // which holds the send loops until the flag is set again.
                    GameClient2.CameraIndex = 1;
                    GameClient2.ChannelId = 0;
                    GameClient2.PendingPackets.EmptyList();
                }
                GameHelper.LogErrorMessage("1 vs 1" + GameClient2.CallbacksSuppressed.ToString());
            } catch (System.Exception e) {
                UnityEngine.Debug.Log(e.StackTrace.ToString());
            }
        }
    }
}
