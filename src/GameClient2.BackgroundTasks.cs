/*
 * Runs background threads that read length-framed packets from the static GameClient2 reader and
 * poll connection state on fixed timers. ReceiveLoop2 takes packets one at a time while
 * IsConnected2 holds, passes opcodes 72 and 86 to its own handlers and routes all others to the
 * main thread. When the loop ends, it pauses or resumes the active handler and closes the
 * connection. ReadPacket and ReadBody turn a 4-byte big-endian length and its body into a Packet,
 * and ReadKeyTable installs the cipher key. Each BackgroundTasks loop sleeps, makes one
 * GameClient2 call and logs failures without leaving. The state involved is static on GameClient2
 * and shared by these threads.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;
using UnityEngine;
public partial class GameClient2 : KindClassifier, IPacketRouter
{
    private partial class PacketReceiver
    {
        /// <summary>
        /// Loops until IsConnected2 turns false or ReadMediumPacket returns null. A failure while
        /// handling one packet is logged and the loop goes on to the next, but a failure in the
        /// read itself ends the loop through the outer catch. The 8 ms sleep spaces successive
        /// reads.
        /// </summary>
        public void ReceiveLoop2()
        {
            try
            {
                while (GameClient2.IsConnected2)
                {
                    Packet packet = this.ReadMediumPacket();
                    if (packet == null)
                    {
                        break;
                    }
                    try
                    {
                        if (packet.Opcode == 72)
                        {
                            this.HandleKeyExchange(packet);
                        }
                        else if (packet.Opcode == 86)
                        {
                            this.HandleSyncResult(packet);
                        }
                        else
                        {
                            GameClient2.RouteToMainThread(packet);
                            // Only routed packets refresh LastPingTime and CurrentTimestamp (Unix
                            // milliseconds) and zero ElapsedUnits; opcodes 72 and 86 leave them as
                            // they were.
                            GameClient2.GetSharedInstance().LastPingTime = GameClient2.GetSessionInstance().CurrentTimestamp = SessionUtility.GetUnixTimestampMs();
                            GameClient2.GetSharedInstance().ElapsedUnits = 0;
                        }
                    }
                    catch (Exception)
                    {
                        LifecycleHooks.OnRetry("mss luu lai = ");
                    }
                    try
                    {
                        Thread.Sleep(8);
                    }
                    catch (Exception)
                    {
                        LifecycleHooks.OnSubscribe("GUI M - CHANGE_MODE: ");
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.Log(" gift Y= ");
                Debug.Log(ex.Message.ToString());
            }
            // With IsConnected2 already false, the method returns without touching the handler or
            // closing Connection.
            if (!GameClient2.IsConnected2)
            {
                return;
            }
            if (GameClient2.ActiveHandler != null)
            {
                // Example: with ConnectStartTicks 1000, a tick count of 1200 gives 200 > 141, so
                // the handler is paused, both timestamps are reset and AttemptCount restarts at 1;
                // at 1100 (100) it is resumed instead. CallbacksSuppressed skips only the Pause
                // and Resume calls, not the bookkeeping.
                if (GameClient2.GetTickCount2() - GameClient2.ConnectStartTicks > 141)
                {
                    if (!GameClient2.CallbacksSuppressed)
                    {
                        GameClient2.ActiveHandler.Pause();
                    }
                    GameClient2.GetInstance4().LastReceiveTime = GameClient2.GetInstance2().LastCheckTime = SessionUtility.GetUnixTimestampMs();
                    GameClient2.GetSessionInstance().AttemptCount = 1;
                }
                else if (!GameClient2.CallbacksSuppressed)
                {
                    GameClient2.ActiveHandler.Resume();
                }
                // Set in both branches, so a later ReadKeyTable keeps the old BoardId and sends
                // the chat request.
                GameClient2.IsSessionReady = true;
            }
            if (GameClient2.Connection != null)
            {
                GameClient2.CloseConnectionSilently();
            }
        }
        /// <summary>
        /// Builds a Packet for an opcode the caller already read. Four signed bytes are masked to
        /// 0..255 and joined big-endian, so 0, 0, 1, 2 give 258. A first byte of 128 or more sets
        /// the sign bit and makes the size negative, which throws IOException before any body is
        /// read.
        /// </summary>
        private Packet ReadPacket(sbyte opcode)
        {
            int num = 0;
            sbyte b0 = GameClient2.reader.ReadSByte();
            sbyte b = GameClient2.reader.ReadSByte();
            sbyte b2 = GameClient2.reader.ReadSByte();
            sbyte b3 = GameClient2.reader.ReadSByte();
            num = ((int)(b0 & byte.MaxValue) << 24 | (int)(b & byte.MaxValue) << 16 | (int)(b2 & byte.MaxValue) << 8 | (int)(b3 & byte.MaxValue));
            GameHelper.LogDebugMessage("----------SIZE = " + num.ToString() + "      " + opcode.ToString());
            if (num < 0)
            {
                throw new IOException("Invalid packet size: " + num.ToString());
            }
            byte[] body = PacketReceiver.ReadBody(num);
            sbyte[] array = new sbyte[num];
            // BlockCopy copies raw bytes, so a body byte of 255 becomes sbyte -1.
            Buffer.BlockCopy(body, 0, array, 0, num);
            // Counts the four length bytes plus one: 5 + 258 = 263 for the example above.
            GameClient2.BytesReceived += 5 + num;
            Packet packet = new Packet(opcode, array);
            // CameraIndex rises once for each packet that IsPriorityPacket rejects.
            if (!GameClient2.IsPriorityPacket(packet))
            {
                GameClient2.CameraIndex++;
            }
            return packet;
        }
        /// <summary>
        /// Gathers exactly length bytes in reads of at most 65536, each asking only for the
        /// remainder: 150000 takes 65536, 65536, then 18928 if every read comes back full. A short
        /// read adds just what arrived, and an empty or null read throws EndOfStreamException. A
        /// length of 0 returns an empty array without reading.
        /// </summary>
        private static byte[] ReadBody(int length)
        {
            using (MemoryStream buffer = new MemoryStream())
            {
                while (buffer.Length < length)
                {
                    int chunk = (int)Math.Min(65536L, length - buffer.Length);
                    byte[] part = GameClient2.reader.ReadBytes(chunk);
                    if (part == null || part.Length == 0)
                    {
                        throw new EndOfStreamException();
                    }
                    buffer.Write(part, 0, part.Length);
                }
                return buffer.ToArray();
            }
        }
        /// <summary>
        /// Reads a key length, that many key bytes and a board id string. ReaderForBody,
        /// ReaderForData and ReaderForTail all return the same reader, so these reads follow one
        /// another. Every exception is swallowed, including a negative length failing the array
        /// allocation, and assignments already made stay in place.
        /// </summary>
        private void ReadKeyTable(Packet packet)
        {
            try
            {
                sbyte keyLength = packet.ReaderForBody().ReadSByte();
                if (keyLength != 0)
                {
                    GameClient2.CipherKey = new sbyte[(int)keyLength];
                    for (int i = 0; i < (int)keyLength; i++)
                    {
                        GameClient2.CipherKey[i] = packet.ReaderForData().ReadSByte();
                    }
                    // Chains XOR from the third byte on, each byte using its already updated
                    // predecessor: a, b, c, d becomes a, b, c^b, d^c^b. Keys of one or two bytes
                    // stay as read.
                    for (int j = 1; j < GameClient2.CipherKey.Length - 1; j++)
                    {
                        GameClient2.CipherKey[j + 1] ^= GameClient2.CipherKey[j];
                    }
                    // Reached only for a non-zero length; a zero length skips the key, this flag
                    // and the board id.
                    GameClient2.IsBlocked = true;
                    string boardId = packet.ReaderForTail().ReadStringHcnKpi();
                    if (!GameClient2.IsSessionReady)
                    {
                        GameClient2.GetClientInstance().BoardId = boardId;
                    }
                }
                // Runs whether or not a key was read, so a zero-length table still sends
                // SendChatRequest(1) once the session is ready.
                if (GameClient2.IsSessionReady)
                {
                    GameClient2.GetCurrentSession().SendChatRequest(1);
                }
            }
            catch (Exception)
            {
            }
        }
    }
    /// <summary>
    /// Thread bodies that never return. Each sleeps first and then makes its call, so the first
    /// call comes one interval after start and each period is the sleep plus the call's own time.
    /// Exceptions are logged with their stack trace and the loop carries on.
    /// </summary>
    private class BackgroundTasks
    {
        /// <summary>
        /// 117 ms; the only loop here that targets GetSharedInstance.
        /// </summary>
        public void RunPlayerStateLoop()
        {
            while (true)
            {
                try
                {
                    Thread.Sleep(117);
                    GameClient2.GetSharedInstance().TickReconnect();
                }
                catch (Exception ex)
                {
                    GameHelper.LogDebugMessage("Dưới 18 tuổi" + ex.StackTrace.ToString());
                }
            }
        }

        /// <summary>
        /// 99 ms; the same call also runs on GetInstance4, GetCurrentSession and GetSessionInstance
        /// in other loops.
        /// </summary>
        public void RunGameHubLoop()
        {
            while (true)
            {
                try
                {
                    Thread.Sleep(99);
                    GameClient2.GetClientInstance2().UpdateConnectionTick();
                }
                catch (Exception ex)
                {
                    GameHelper.LogDebugMessage("Chơi mới" + ex.StackTrace.ToString());
                }
            }
        }

        /// <summary>
        /// 182 ms; RunEmptyRoomLoop makes this same call every 163 ms.
        /// </summary>
        public void RunFriendLoop()
        {
            while (true)
            {
                try
                {
                    Thread.Sleep(182);
                    GameClient2.GetInstance3().PollConnectionState();
                }
                catch (Exception ex)
                {
                    GameHelper.ReservedHookL("FRIEND" + ex.StackTrace.ToString());
                }
            }
        }

        /// <summary>
        /// 179 ms; RunMenuLoop makes this same call every 5 ms.
        /// </summary>
        public void RunProviderLoop()
        {
            while (true)
            {
                try
                {
                    Thread.Sleep(179);
                    GameClient2.GetCurrentSession().TickReconnect();
                }
                catch (Exception ex)
                {
                    GameHelper.LogErrorMessage("gui provider= " + ex.StackTrace.ToString());
                }
            }
        }

        /// <summary>
        /// 155 ms; the only loop calling PollLongReconnect on GetSessionInstance.
        /// </summary>
        public void RunRequestListLoop()
        {
            while (true)
            {
                try
                {
                    Thread.Sleep(155);
                    GameClient2.GetSessionInstance().PollLongReconnect();
                }
                catch (Exception ex)
                {
                    GameHelper.ReservedHookG("request list : page= " + ex.StackTrace.ToString());
                }
            }
        }

        /// <summary>
        /// 134 ms, on the instance whose LastReceiveTime ReceiveLoop2 sets on exit.
        /// </summary>
        public void RunSceneLoop()
        {
            while (true)
            {
                try
                {
                    Thread.Sleep(134);
                    GameClient2.GetInstance4().UpdateConnectionTick();
                }
                catch (Exception ex)
                {
                    GameHelper.LogErrorMessage(": " + ex.StackTrace.ToString());
                }
            }
        }

        /// <summary>
        /// 123 ms; RunConnectionCheckLoop repeats this call every 3000 ms.
        /// </summary>
        public void RunShowOkLoop()
        {
            while (true)
            {
                try
                {
                    Thread.Sleep(123);
                    GameClient2.GetCurrentSession().PollLongReconnect();
                }
                catch (Exception ex)
                {
                    GameHelper.ReservedHookG("show ok" + ex.StackTrace.ToString());
                }
            }
        }

        /// <summary>
        /// 41 ms; RunBackLayerLoop drives PollReconnect on the same GetDefaultInstance.
        /// </summary>
        public void RunInventoryLoop()
        {
            while (true)
            {
                try
                {
                    Thread.Sleep(41);
                    GameClient2.GetDefaultInstance().TickReconnect();
                }
                catch (Exception ex)
                {
                    GameHelper.ReservedHookL(")" + ex.StackTrace.ToString());
                }
            }
        }

        /// <summary>
        /// 115 ms, pairing with RunInventoryLoop on GetDefaultInstance.
        /// </summary>
        public void RunBackLayerLoop()
        {
            while (true)
            {
                try
                {
                    Thread.Sleep(115);
                    GameClient2.GetDefaultInstance().PollReconnect();
                }
                catch (Exception ex)
                {
                    GameHelper.ReservedHookL("/gui2/lineBack2.png" + ex.StackTrace.ToString());
                }
            }
        }

        /// <summary>
        /// Slowest loop, with 3000 ms between calls.
        /// </summary>
        public void RunConnectionCheckLoop()
        {
            while (true)
            {
                try
                {
                    Thread.Sleep(3000);
                    GameClient2.GetCurrentSession().PollLongReconnect();
                }
                catch (Exception ex)
                {
                    GameHelper.LogDebugMessage("check Connection FAILED " + ex.StackTrace.ToString());
                }
            }
        }

        /// <summary>
        /// 129 ms, on the instance whose LastCheckTime ReceiveLoop2 sets on exit.
        /// </summary>
        public void RunTickLoop()
        {
            while (true)
            {
                try
                {
                    Thread.Sleep(129);
                    GameClient2.GetInstance2().UpdateConnectionState();
                }
                catch (Exception ex)
                {
                    GameHelper.LogDebugMessage("DIE DIE DIE DIE DIE DIE DIE DIE DIE " + ex.StackTrace.ToString());
                }
            }
        }

        /// <summary>
        /// 163 ms; shares its call with RunFriendLoop.
        /// </summary>
        public void RunEmptyRoomLoop()
        {
            while (true)
            {
                try
                {
                    Thread.Sleep(163);
                    GameClient2.GetInstance3().PollConnectionState();
                }
                catch (Exception ex)
                {
                    GameHelper.ReservedHookG("voi rong " + ex.StackTrace.ToString());
                }
            }
        }

        /// <summary>
        /// 138 ms; five other loops also drive GetCurrentSession, each with a different interval.
        /// </summary>
        public void RunAchievementLoop()
        {
            while (true)
            {
                try
                {
                    Thread.Sleep(138);
                    GameClient2.GetCurrentSession().UpdateConnectionState();
                }
                catch (Exception ex)
                {
                    GameHelper.ReservedHookL("Thành tích" + ex.StackTrace.ToString());
                }
            }
        }

        /// <summary>
        /// 194 ms; the only loop reaching GetInstanceLazy.
        /// </summary>
        public void RunItemLoop()
        {
            while (true)
            {
                try
                {
                    Thread.Sleep(194);
                    GameClient2.GetInstanceLazy().PollReconnect();
                }
                catch (Exception ex)
                {
                    GameHelper.LogErrorMessage("/item/khien.png" + ex.StackTrace.ToString());
                }
            }
        }

        /// <summary>
        /// 45 ms for this UpdateConnectionTick target.
        /// </summary>
        public void RunPollLoop()
        {
            while (true)
            {
                try
                {
                    Thread.Sleep(45);
                    GameClient2.GetCurrentSession().UpdateConnectionTick();
                }
                catch (Exception ex)
                {
                    GameHelper.LogErrorMessage("    " + ex.StackTrace.ToString());
                }
            }
        }

        /// <summary>
        /// Fastest loop: a 5 ms sleep gives roughly 200 calls a second when the call is quick.
        /// </summary>
        public void RunMenuLoop()
        {
            while (true)
            {
                try
                {
                    Thread.Sleep(5);
                    GameClient2.GetCurrentSession().TickReconnect();
                }
                catch (Exception ex)
                {
                    GameHelper.LogDebugMessage("vMenu" + ex.StackTrace.ToString());
                }
            }
        }

        /// <summary>
        /// 149 ms, on the instance whose CurrentTimestamp and AttemptCount ReceiveLoop2 also
        /// writes.
        /// </summary>
        public void RunWorldLoop()
        {
            while (true)
            {
                try
                {
                    Thread.Sleep(149);
                    GameClient2.GetSessionInstance().UpdateConnectionTick();
                }
                catch (Exception ex)
                {
                    GameHelper.LogErrorMessage(": " + ex.StackTrace.ToString());
                }
            }
        }
    }
}
