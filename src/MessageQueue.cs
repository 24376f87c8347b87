/*
 * Moves queued packets onto the connection from a set of worker loops and offers several methods
 * that append to the same queue. Each AddToQueue method puts a packet at the tail of Packets. Each
 * ProcessQueueLoop method runs while IsConnected2 holds. Whenever IsBlocked and IsAwaitingReply
 * are both true, it sends from index 0 until Packets is empty and removes each packet only after
 * it has been sent and logged. The loops differ only in the write method they call, the test that
 * decides whether ChannelId is incremented, the text they log, the LifecycleHooks method they
 * report to and the pause between passes, which runs from 0 to 8 ms. Failures inside a pass are
 * caught, and the loop goes on instead of ending.
 */
using System;
using System.Threading;
using UnityEngine;

public partial class GameClient2 : KindClassifier, IPacketRouter
{
    public partial class MessageQueue
    {
        /// <summary>
        /// Runs on the calling thread until IsConnected2 reads false at the top of a pass. It sends
        /// with WriteFramedMessage, counts in ChannelId the packets that IsPriorityPacket rejects,
        /// and pauses 5 ms between passes.
        /// </summary>
        public void ProcessQueueLoop01()
        {
            // IsConnected2 is checked only here, once per pass. A drain that has already begun
            // runs until the queue is empty, even if the flag turns false partway through.
            while (IsConnected2)
            {
                try
                {
                    // Both flags must be true before anything is sent. If either is false, the
                    // pass only sleeps, and added packets collect at the tail until a later pass
                    // finds both set.
                    if (IsBlocked && IsAwaitingReply)
                    {
                        // The flags are not checked again inside this loop. Once sending starts,
                        // it goes on until Count reaches zero, and that includes packets appended
                        // to the tail while it runs.
                        while (Packets.Count > 0)
                        {
                            // The head is read but not yet removed, so the packet stays queued
                            // until the send, the test and the log call have all finished.
                            var packet = Packets[0];
                            WriteFramedMessage(packet);
                            // Only the log line and ChannelId differ between the two branches.
                            if (!IsPriorityPacket(packet))
                            {
                                // Worked example: if three packets are queued and only the second
                                // passes IsPriorityPacket, one drain raises ChannelId by 2.
                                ChannelId++;
                                GameHelper.LogErrorMessage(".png" + packet.Opcode);
                            }
                            else
                            {
                                GameHelper.LogErrorMessage("REIEVE eff data" + packet.Opcode);
                            }
                            // Removal comes last. A throw from WriteFramedMessage,
                            // IsPriorityPacket or LogErrorMessage leaves this packet at index 0,
                            // and the next pass starts with it again.
                            Packets.RemoveAt(0);
                        }
                    }
                    try
                    {
                        // This pause runs on every pass, whether or not anything was sent. A
                        // packet added just after a drain waits out the rest of these 5 ms before
                        // the next pass can pick it up.
                        Thread.Sleep(5);
                    }
                    catch (Exception ex)
                    {
                        // Thread.Sleep throws if the thread is interrupted while it waits. That
                        // exception reaches OnPause as text, and the loop continues.
                        LifecycleHooks.OnPause(ex.ToString());
                    }
                }
                catch (Exception ex2)
                {
                    // Any other failure in the pass ends up here. Only a fixed line is logged, the
                    // pause for this pass is skipped, and the while condition is tested again
                    // straight away.
                    Debug.Log("giao dich action = ");
                }
            }
        }

        /// <summary>
        /// Works like ProcessQueueLoop01, but sends with WriteMessageWide.
        /// </summary>
        public void ProcessQueueLoop02()
        {
            // As in ProcessQueueLoop01, the connection flag is read only once per pass, so a drain
            // in progress finishes before this condition is seen again.
            while (IsConnected2)
            {
                try
                {
                    // Nothing leaves the queue unless both flags are set. Otherwise the pass does
                    // no more than the 4 ms pause below.
                    if (IsBlocked && IsAwaitingReply)
                    {
                        while (Packets.Count > 0)
                        {
                            var packet = Packets[0];
                            // If WriteMessageWide throws, Packets[0] is not removed and is retried
                            // on the next pass.
                            WriteMessageWide(packet);
                            if (!IsPriorityPacket(packet))
                            {
                                // ChannelId goes up only for packets that IsPriorityPacket
                                // rejects. For example, two such packets in one drain add 2.
                                ChannelId++;
                                GameHelper.ReservedHookG("save icon" + packet.Opcode);
                            }
                            else
                            {
                                GameHelper.LogDebugMessage("kéo thả" + packet.Opcode);
                            }
                            // Removal follows the log call, so a throw from ReservedHookG or
                            // LogDebugMessage also leaves the packet at the head for the next
                            // pass.
                            Packets.RemoveAt(0);
                        }
                    }
                    try
                    {
                        // The pause between passes is 4 ms, one less than in ProcessQueueLoop01.
                        Thread.Sleep(4);
                    }
                    catch (Exception ex)
                    {
                        // An interrupted sleep is reported to OnOpen as text, and the loop keeps
                        // running.
                        LifecycleHooks.OnOpen(ex.ToString());
                    }
                }
                catch (Exception ex2)
                {
                    // A failed send or log call lands here. The fixed line is logged, the sleep is
                    // skipped and the next pass begins at once.
                    Debug.Log("dis");
                }
            }
        }

        /// <summary>
        /// Appends at the tail. The packet goes out on a later pass, once a loop finds both gates
        /// open.
        /// </summary>
        public void AddToQueue01(Packet packet)
        {
            // The packet is appended as given, with no check, so adding the same packet twice
            // queues it twice and it goes out twice.
            Packets.Add(packet);
        }

        /// <summary>
        /// Runs the same drain pattern with WritePacket, but branches on IsSpecialMessageType.
        /// Packets it rejects raise ChannelId and are logged through ReservedHookG, and the rest go
        /// through ReservedHookL. It pauses 4 ms and reports an interrupted sleep to OnPartition.
        /// </summary>
        public void ProcessQueueLoop03()
        {
            while (IsConnected2)
            {
                try
                {
                    // Both flags gate the drain. While either one is false, queued packets stay in
                    // place and only the pause runs.
                    if (IsBlocked && IsAwaitingReply)
                    {
                        while (Packets.Count > 0)
                        {
                            var packet = Packets[0];
                            WritePacket(packet);
                            if (!IsSpecialMessageType(packet))
                            {
                                // This is counted for each packet IsSpecialMessageType rejects.
                                // Three rejected packets in one drain raise ChannelId by 3.
                                ChannelId++;
                                GameHelper.ReservedHookG("1 VS 1" + packet.Opcode);
                            }
                            else
                            {
                                GameHelper.ReservedHookL("12.0.800.200.-1.1" + packet.Opcode);
                            }
                            // Since this comes after WritePacket and the log call, a throw in
                            // either leaves the packet at index 0.
                            Packets.RemoveAt(0);
                        }
                    }
                    try
                    {
                        Thread.Sleep(4);
                    }
                    catch (Exception ex)
                    {
                        LifecycleHooks.OnPartition(ex.ToString());
                    }
                }
                catch (Exception ex2)
                {
                    // Catches failures from the send, the test or the log call. Only a fixed line
                    // is written, and the loop keeps going while IsConnected2 stays true.
                    Debug.Log("Chọn thành viên");
                }
            }
        }

        /// <summary>
        /// Does the same as AddToQueue01. The packet joins the tail, and whichever loop next finds
        /// both flags set sends it after everything already ahead of it.
        /// </summary>
        public void AddToQueue02(Packet packet)
        {
            Packets.Add(packet);
        }

        /// <summary>
        /// Like ProcessQueueLoop01, but sends with WriteMessageWide and sleeps 0 ms between passes.
        /// </summary>
        public void ProcessQueueLoop04()
        {
            while (IsConnected2)
            {
                try
                {
                    // A send happens only when both flags are true, as in the other loops.
                    if (IsBlocked && IsAwaitingReply)
                    {
                        while (Packets.Count > 0)
                        {
                            var packet = Packets[0];
                            WriteMessageWide(packet);
                            // Packets that IsPriorityPacket rejects are counted in ChannelId and
                            // logged with LogErrorMessage. The others go to ReservedHookL.
                            if (!IsPriorityPacket(packet))
                            {
                                ChannelId++;
                                GameHelper.LogErrorMessage("GameCanvas.panel.myMember " + packet.Opcode);
                            }
                            else
                            {
                                GameHelper.ReservedHookL("LOI NHAN  MESS THU 2" + packet.Opcode);
                            }
                            // Removal is the last step of each iteration, so any throw above keeps
                            // the packet at the head.
                            Packets.RemoveAt(0);
                        }
                    }
                    try
                    {
                        // Thread.Sleep(0) gives up only the rest of the current time slice, so
                        // this loop tests the flags again almost at once.
                        Thread.Sleep(0);
                    }
                    catch (Exception ex)
                    {
                        // An interrupted sleep is reported to OnClose as text.
                        LifecycleHooks.OnClose(ex.ToString());
                    }
                }
                catch (Exception ex2)
                {
                    Debug.Log("graphic");
                }
            }
        }

        /// <summary>
        /// Sends from the head until the queue is empty and counts the non-priority ones in ChannelId.
        /// It pauses 2 ms between passes.
        /// </summary>
        public void ProcessQueueLoop05()
        {
            while (IsConnected2)
            {
                try
                {
                    // With either flag false, no packet is sent and the pass moves straight to its
                    // 2 ms pause.
                    if (IsBlocked && IsAwaitingReply)
                    {
                        while (Packets.Count > 0)
                        {
                            var packet = Packets[0];
                            // If WritePacket throws, the packet stays at index 0 and is sent again
                            // on the next pass.
                            WritePacket(packet);
                            if (!IsPriorityPacket(packet))
                            {
                                // Worked example: if four packets are queued and IsPriorityPacket
                                // accepts only the first, this line runs three times and ChannelId
                                // rises by 3.
                                ChannelId++;
                                GameHelper.LogErrorMessage("/gui2/move.png" + packet.Opcode);
                            }
                            else
                            {
                                GameHelper.LogErrorMessage("isActive Missile = true" + packet.Opcode);
                            }
                            Packets.RemoveAt(0);
                        }
                    }
                    try
                    {
                        // The pause is 2 ms, so a packet added right after a drain is picked up
                        // about 2 ms later at the earliest.
                        Thread.Sleep(2);
                    }
                    catch (Exception ex)
                    {
                        // An interrupted sleep is passed to OnMigrate as text, and the loop
                        // continues.
                        LifecycleHooks.OnMigrate(ex.ToString());
                    }
                }
                catch (Exception ex2)
                {
                    Debug.Log("-");
                }
            }
        }

        /// <summary>
        /// Appends at the tail like the other AddToQueue methods. Packets go out in the order they
        /// were added.
        /// </summary>
        public void AddToQueue03(Packet packet)
        {
            Packets.Add(packet);
        }

        /// <summary>
        /// Sends with WriteMessageWide and branches on IsSpecialMessageType. Rejected packets raise
        /// ChannelId and are logged through ReservedHookL, and the rest through LogErrorMessage. It
        /// pauses 8 ms, the longest pause among these loops.
        /// </summary>
        public void ProcessQueueLoop06()
        {
            while (IsConnected2)
            {
                try
                {
                    if (IsBlocked && IsAwaitingReply)
                    {
                        while (Packets.Count > 0)
                        {
                            var packet = Packets[0];
                            WriteMessageWide(packet);
                            // IsSpecialMessageType is checked only after the send, so the test
                            // decides only the count and the log call, not whether the packet is
                            // sent.
                            if (!IsSpecialMessageType(packet))
                            {
                                ChannelId++;
                                GameHelper.ReservedHookL("/gui2/btn1right.png" + packet.Opcode);
                            }
                            else
                            {
                                GameHelper.LogErrorMessage("MEMBER CLAN " + packet.Opcode);
                            }
                            // Removal comes after the log call, so a throw in the send or logging
                            // retries this packet on the next pass.
                            Packets.RemoveAt(0);
                        }
                    }
                    try
                    {
                        Thread.Sleep(8);
                    }
                    catch (Exception ex)
                    {
                        // An interrupted sleep goes to OnMigrate, the same hook that
                        // ProcessQueueLoop05 uses.
                        LifecycleHooks.OnMigrate(ex.ToString());
                    }
                }
                catch (Exception ex2)
                {
                    Debug.Log("/gui2/item.png");
                }
            }
        }

        /// <summary>
        /// Appends at the tail with no check. The packet waits there until a loop finds both flags
        /// set.
        /// </summary>
        public void AddToQueue04(Packet packet)
        {
            Packets.Add(packet);
        }

        /// <summary>
        /// Sends with WriteLengthPrefixedPacket and branches on IsSpecialCommand. Packets it
        /// rejects raise ChannelId and are logged through ReservedHookG. It pauses 6 ms and reports
        /// an interrupted sleep to OnRegister.
        /// </summary>
        public void ProcessQueueLoop07()
        {
            while (IsConnected2)
            {
                try
                {
                    if (IsBlocked && IsAwaitingReply)
                    {
                        while (Packets.Count > 0)
                        {
                            var packet = Packets[0];
                            WriteLengthPrefixedPacket(packet);
                            // Here the test is IsSpecialCommand. Only packets it rejects advance
                            // ChannelId.
                            if (!IsSpecialCommand(packet))
                            {
                                ChannelId++;
                                GameHelper.ReservedHookG(" name= " + packet.Opcode);
                            }
                            else
                            {
                                GameHelper.LogErrorMessage(" ++++++++++++++++++++++++++++++++++++++++" + packet.Opcode);
                            }
                            // As in every loop, the head is removed only after all the steps above
                            // succeed.
                            Packets.RemoveAt(0);
                        }
                    }
                    try
                    {
                        Thread.Sleep(6);
                    }
                    catch (Exception ex)
                    {
                        LifecycleHooks.OnRegister(ex.ToString());
                    }
                }
                catch (Exception ex2)
                {
                    Debug.Log("   ");
                }
            }
        }

        /// <summary>
        /// Sends from the head with WriteFramedMessage and uses IsPriorityPacket2 to decide whether
        /// ChannelId is counted. It sleeps 0 ms, so it polls almost continuously.
        /// </summary>
        public void ProcessQueueLoop08()
        {
            while (IsConnected2)
            {
                try
                {
                    // While either flag is false, this 0 ms loop does nothing but yield and test
                    // them again.
                    if (IsBlocked && IsAwaitingReply)
                    {
                        while (Packets.Count > 0)
                        {
                            var packet = Packets[0];
                            // Removal follows the send. A throw here keeps Packets[0] queued so it
                            // can be retried.
                            WriteFramedMessage(packet);
                            // Packets that IsPriorityPacket2 rejects are counted. For example, two
                            // rejected packets and one accepted packet raise ChannelId by 2.
                            if (!IsPriorityPacket2(packet))
                            {
                                ChannelId++;
                                GameHelper.ReservedHookG("Cao" + packet.Opcode);
                            }
                            else
                            {
                                GameHelper.ReservedHookL("+" + packet.Opcode);
                            }
                            Packets.RemoveAt(0);
                        }
                    }
                    try
                    {
                        // A zero-length sleep only yields the time slice, so the loop runs again
                        // almost at once.
                        Thread.Sleep(0);
                    }
                    catch (Exception ex)
                    {
                        // An interrupted sleep is passed to OnMessageSent as text.
                        LifecycleHooks.OnMessageSent(ex.ToString());
                    }
                }
                catch (Exception ex2)
                {
                    // Failures inside the pass are logged as a fixed line, and the queue is left
                    // as it was.
                    Debug.Log("/eff/chuotbay.png");
                }
            }
        }

        /// <summary>
        /// Appends at the tail in the same way as AddToQueue01.
        /// </summary>
        public void AddToQueue05(Packet packet)
        {
            Packets.Add(packet);
        }

        /// <summary>
        /// Appends at the tail. Calling this and another AddToQueue method in turn keeps the calls'
        /// order in the queue.
        /// </summary>
        public void AddToQueue06(Packet packet)
        {
            Packets.Add(packet);
        }

        /// <summary>
        /// Sends from the head with WriteBatchPacket until the queue is empty. It pauses 6 ms and
        /// counts the non-priority packets in ChannelId.
        /// </summary>
        public void ProcessQueueLoop09()
        {
            while (IsConnected2)
            {
                try
                {
                    // Both flags must be set for the drain to run.
                    if (IsBlocked && IsAwaitingReply)
                    {
                        while (Packets.Count > 0)
                        {
                            var packet = Packets[0];
                            WriteBatchPacket(packet);
                            // The counted packets are the ones that IsSpecialMessageType rejects.
                            // Those raise ChannelId by one each.
                            if (!IsSpecialMessageType(packet))
                            {
                                ChannelId++;
                                GameHelper.LogErrorMessage("START ARMY" + packet.Opcode);
                            }
                            else
                            {
                                GameHelper.LogErrorMessage("userAo" + packet.Opcode);
                            }
                            // Removal comes after WriteBatchPacket and the log call, so a throw
                            // from either leaves this packet at the head.
                            Packets.RemoveAt(0);
                        }
                    }
                    try
                    {
                        Thread.Sleep(6);
                    }
                    catch (Exception ex)
                    {
                        // An interrupted sleep is reported to OnPartition as text.
                        LifecycleHooks.OnPartition(ex.ToString());
                    }
                }
                catch (Exception ex2)
                {
                    Debug.Log("/gui2/fog1.png");
                }
            }
        }

        /// <summary>
        /// Sends with WriteBatchPacket and branches on IsPriorityPacket. Both branches log through
        /// ReservedHookG, and only the rejected branch raises ChannelId. It pauses 2 ms and reports
        /// an interrupted sleep to OnPause.
        /// </summary>
        public void ProcessQueueLoop10()
        {
            while (IsConnected2)
            {
                try
                {
                    if (IsBlocked && IsAwaitingReply)
                    {
                        while (Packets.Count > 0)
                        {
                            var packet = Packets[0];
                            WriteBatchPacket(packet);
                            // A packet that IsPriorityPacket rejects adds one to ChannelId, and a
                            // packet it accepts leaves ChannelId unchanged.
                            if (!IsPriorityPacket(packet))
                            {
                                ChannelId++;
                                GameHelper.ReservedHookG("cmd do fire inventory" + packet.Opcode);
                            }
                            else
                            {
                                GameHelper.ReservedHookG("TYPE SHOOT= " + packet.Opcode);
                            }
                            // A throw above skips this removal, so the same packet is first in
                            // line on the next pass.
                            Packets.RemoveAt(0);
                        }
                    }
                    try
                    {
                        Thread.Sleep(2);
                    }
                    catch (Exception ex)
                    {
                        LifecycleHooks.OnPause(ex.ToString());
                    }
                }
                catch (Exception ex2)
                {
                    Debug.Log(" widtg= ");
                }
            }
        }

        /// <summary>
        /// Appends at the tail. The packet is sent only after every packet queued before it.
        /// </summary>
        public void AddToQueue07(Packet packet)
        {
            Packets.Add(packet);
        }

        /// <summary>
        /// Sends from the head with WriteFramedPacket until the queue is empty, with a 2 ms pause
        /// between passes.
        /// </summary>
        public void ProcessQueueLoop11()
        {
            while (IsConnected2)
            {
                try
                {
                    // Nothing is sent until both flags read true on the same pass.
                    if (IsBlocked && IsAwaitingReply)
                    {
                        while (Packets.Count > 0)
                        {
                            var packet = Packets[0];
                            WriteFramedPacket(packet);
                            // IsSpecialMessageType decides the count. Both branches log through
                            // ReservedHookL, so ChannelId is the only difference between them.
                            if (!IsSpecialMessageType(packet))
                            {
                                ChannelId++;
                                GameHelper.ReservedHookL("request list : page= " + packet.Opcode);
                            }
                            else
                            {
                                GameHelper.ReservedHookL("eff" + packet.Opcode);
                            }
                            Packets.RemoveAt(0);
                        }
                    }
                    try
                    {
                        // The 2 ms pause runs after each pass, including passes that sent nothing.
                        Thread.Sleep(2);
                    }
                    catch (Exception ex)
                    {
                        // An interrupted sleep is passed to OnRegister as text.
                        LifecycleHooks.OnRegister(ex.ToString());
                    }
                }
                catch (Exception ex2)
                {
                    Debug.Log(" angle= ");
                }
            }
        }

        /// <summary>
        /// Sends with WriteMessageWide and branches on IsSpecialMessageType. Rejected packets raise
        /// ChannelId and go to ReservedHookL, and the rest go to ReservedHookG. It pauses 6 ms and
        /// reports an interrupted sleep to OnMessageSent.
        /// </summary>
        public void ProcessQueueLoop12()
        {
            while (IsConnected2)
            {
                try
                {
                    if (IsBlocked && IsAwaitingReply)
                    {
                        while (Packets.Count > 0)
                        {
                            var packet = Packets[0];
                            WriteMessageWide(packet);
                            // The test runs after the send, so it changes only the counting and
                            // logging of a packet that has already been written.
                            if (!IsSpecialMessageType(packet))
                            {
                                ChannelId++;
                                GameHelper.ReservedHookL("d" + packet.Opcode);
                            }
                            else
                            {
                                GameHelper.ReservedHookG("Nhập số phòng" + packet.Opcode);
                            }
                            // Removal is last, so a packet whose send or log call throws is sent
                            // again from index 0.
                            Packets.RemoveAt(0);
                        }
                    }
                    try
                    {
                        Thread.Sleep(6);
                    }
                    catch (Exception ex)
                    {
                        LifecycleHooks.OnMessageSent(ex.ToString());
                    }
                }
                catch (Exception ex2)
                {
                    Debug.Log(" y=");
                }
            }
        }

        /// <summary>
        /// Appends at the tail, the same as the other AddToQueue methods.
        /// </summary>
        public void AddToQueue08(Packet packet)
        {
            Packets.Add(packet);
        }

        /// <summary>
        /// Sends with WritePacket and branches on IsPriorityPacket. Both branches log with
        /// LogErrorMessage, and only rejected packets raise ChannelId. It pauses 6 ms and reports
        /// an interrupted sleep to OnPause.
        /// </summary>
        public void ProcessQueueLoop13()
        {
            while (IsConnected2)
            {
                try
                {
                    if (IsBlocked && IsAwaitingReply)
                    {
                        while (Packets.Count > 0)
                        {
                            var packet = Packets[0];
                            WritePacket(packet);
                            if (!IsPriorityPacket(packet))
                            {
                                // For example, a drain of five packets in which IsPriorityPacket
                                // accepts two raises ChannelId by 3.
                                ChannelId++;
                                GameHelper.LogErrorMessage("action = " + packet.Opcode);
                            }
                            else
                            {
                                GameHelper.LogErrorMessage("Thoát" + packet.Opcode);
                            }
                            Packets.RemoveAt(0);
                        }
                    }
                    try
                    {
                        Thread.Sleep(6);
                    }
                    catch (Exception ex)
                    {
                        LifecycleHooks.OnPause(ex.ToString());
                    }
                }
                catch (Exception ex2)
                {
                    // A failure in the pass logs a fixed line here, and the head packet stays
                    // queued.
                    Debug.Log("*");
                }
            }
        }

        /// <summary>
        /// Appends at the tail. A packet added while a drain is running is sent in that same drain.
        /// </summary>
        public void AddToQueue09(Packet packet)
        {
            Packets.Add(packet);
        }

        /// <summary>
        /// Sends with WriteLengthPrefixedPacket and branches on IsPriorityPacket. Both branches log
        /// through ReservedHookL. It pauses 6 ms and reports an interrupted sleep to OnMigrate.
        /// </summary>
        public void ProcessQueueLoop14()
        {
            while (IsConnected2)
            {
                try
                {
                    if (IsBlocked && IsAwaitingReply)
                    {
                        while (Packets.Count > 0)
                        {
                            var packet = Packets[0];
                            WriteLengthPrefixedPacket(packet);
                            // Only packets that IsPriorityPacket rejects advance ChannelId.
                            if (!IsPriorityPacket(packet))
                            {
                                ChannelId++;
                                GameHelper.ReservedHookL("lastZoomlevel" + packet.Opcode);
                            }
                            else
                            {
                                GameHelper.ReservedHookL("END SHOOT" + packet.Opcode);
                            }
                            // A throw from the send or the log call skips this removal, and the
                            // packet is tried again.
                            Packets.RemoveAt(0);
                        }
                    }
                    try
                    {
                        Thread.Sleep(6);
                    }
                    catch (Exception ex)
                    {
                        LifecycleHooks.OnMigrate(ex.ToString());
                    }
                }
                catch (Exception ex2)
                {
                    Debug.Log("/music/");
                }
            }
        }

        /// <summary>
        /// Appends at the tail with no check on the packet.
        /// </summary>
        public void AddToQueue10(Packet packet)
        {
            Packets.Add(packet);
        }

        /// <summary>
        /// Sends from the head with WritePacket until the queue is empty, with a 5 ms pause between
        /// passes.
        /// </summary>
        public void ProcessQueueLoop15()
        {
            while (IsConnected2)
            {
                try
                {
                    if (IsBlocked && IsAwaitingReply)
                    {
                        while (Packets.Count > 0)
                        {
                            var packet = Packets[0];
                            WritePacket(packet);
                            // Packets that IsSpecialMessageType rejects raise ChannelId and are
                            // logged through ReservedHookL. The others go through ReservedHookG.
                            if (!IsSpecialMessageType(packet))
                            {
                                ChannelId++;
                                GameHelper.ReservedHookL("Trang" + packet.Opcode);
                            }
                            else
                            {
                                GameHelper.ReservedHookG("dataMap" + packet.Opcode);
                            }
                            Packets.RemoveAt(0);
                        }
                    }
                    try
                    {
                        // The pause is 5 ms, the same as in ProcessQueueLoop01.
                        Thread.Sleep(5);
                    }
                    catch (Exception ex)
                    {
                        // An interrupted sleep is passed to OnEncode. No other loop here uses that
                        // hook.
                        LifecycleHooks.OnEncode(ex.ToString());
                    }
                }
                catch (Exception ex2)
                {
                    Debug.Log(" tán gẫu");
                }
            }
        }

        /// <summary>
        /// Appends at the tail. The packet waits there until a loop finds both flags set.
        /// </summary>
        public void AddToQueue11(Packet packet)
        {
            Packets.Add(packet);
        }

        /// <summary>
        /// Sends with WriteFramedMessageCompact and branches on IsPriorityPacket. Rejected packets
        /// raise ChannelId and go to ReservedHookL, and the rest go to LogDebugMessage. It pauses 6
        /// ms and reports an interrupted sleep to OnMigrate.
        /// </summary>
        public void ProcessQueueLoop16()
        {
            while (IsConnected2)
            {
                try
                {
                    if (IsBlocked && IsAwaitingReply)
                    {
                        while (Packets.Count > 0)
                        {
                            var packet = Packets[0];
                            WriteFramedMessageCompact(packet);
                            if (!IsPriorityPacket(packet))
                            {
                                ChannelId++;
                                GameHelper.ReservedHookL(" " + packet.Opcode);
                            }
                            else
                            {
                                GameHelper.LogDebugMessage("/gui2/btn1left.png" + packet.Opcode);
                            }
                            // Removal after the send and log call keeps a failed packet at index 0
                            // for the next pass.
                            Packets.RemoveAt(0);
                        }
                    }
                    try
                    {
                        Thread.Sleep(6);
                    }
                    catch (Exception ex)
                    {
                        LifecycleHooks.OnMigrate(ex.ToString());
                    }
                }
                catch (Exception ex2)
                {
                    Debug.Log("/gui2/btn1mid.png");
                }
            }
        }

        /// <summary>
        /// Appends at the tail. Packets leave from the head in the order they were added.
        /// </summary>
        public void AddToQueue12(Packet packet)
        {
            Packets.Add(packet);
        }

        /// <summary>
        /// Sends with WriteLengthPrefixedPacket and branches on IsSpecialCommand. Both branches log
        /// through ReservedHookG. It pauses only 1 ms and reports an interrupted sleep to
        /// OnRegister.
        /// </summary>
        public void ProcessQueueLoop17()
        {
            while (IsConnected2)
            {
                try
                {
                    if (IsBlocked && IsAwaitingReply)
                    {
                        while (Packets.Count > 0)
                        {
                            var packet = Packets[0];
                            WriteLengthPrefixedPacket(packet);
                            // Each packet that IsSpecialCommand rejects adds one to ChannelId.
                            if (!IsSpecialCommand(packet))
                            {
                                ChannelId++;
                                GameHelper.ReservedHookG("Thấp" + packet.Opcode);
                            }
                            else
                            {
                                GameHelper.ReservedHookG("h" + packet.Opcode);
                            }
                            Packets.RemoveAt(0);
                        }
                    }
                    try
                    {
                        // At 1 ms, this loop checks the flags more often than every other loop
                        // with a nonzero pause.
                        Thread.Sleep(1);
                    }
                    catch (Exception ex)
                    {
                        LifecycleHooks.OnRegister(ex.ToString());
                    }
                }
                catch (Exception ex2)
                {
                    Debug.Log("armyUser");
                }
            }
        }

        /// <summary>
        /// Empties the queue from the head. It counts non-priority packets and pauses 8 ms.
        /// </summary>
        public void ProcessQueueLoop18()
        {
            while (IsConnected2)
            {
                try
                {
                    if (IsBlocked && IsAwaitingReply)
                    {
                        while (Packets.Count > 0)
                        {
                            var packet = Packets[0];
                            // The send comes first. The IsPriorityPacket test below only picks the
                            // count and the log call.
                            WriteFramedMessage(packet);
                            if (!IsPriorityPacket(packet))
                            {
                                ChannelId++;
                                GameHelper.ReservedHookL("itemVersion" + packet.Opcode);
                            }
                            else
                            {
                                GameHelper.LogErrorMessage("/eff/khoi.png" + packet.Opcode);
                            }
                            Packets.RemoveAt(0);
                        }
                    }
                    try
                    {
                        // The 8 ms pause matches ProcessQueueLoop06 and ProcessQueueLoop22.
                        Thread.Sleep(8);
                    }
                    catch (Exception ex)
                    {
                        // An interrupted sleep is passed to OnPartition as text.
                        LifecycleHooks.OnPartition(ex.ToString());
                    }
                }
                catch (Exception ex2)
                {
                    Debug.Log("notify all");
                }
            }
        }

        /// <summary>
        /// Sends with WritePacket and branches on IsSpecialMessageType. Rejected packets raise
        /// ChannelId and go to ReservedHookL, and the rest go to ReservedHookG. It pauses 5 ms and
        /// reports an interrupted sleep to OnMessageSent.
        /// </summary>
        public void ProcessQueueLoop19()
        {
            while (IsConnected2)
            {
                try
                {
                    if (IsBlocked && IsAwaitingReply)
                    {
                        while (Packets.Count > 0)
                        {
                            var packet = Packets[0];
                            WritePacket(packet);
                            if (!IsSpecialMessageType(packet))
                            {
                                ChannelId++;
                                GameHelper.ReservedHookL("/sound/" + packet.Opcode);
                            }
                            else
                            {
                                GameHelper.ReservedHookG(" require=" + packet.Opcode);
                            }
                            // Removal after logging means a throw in the send, the test or the log
                            // call leaves this packet at the head.
                            Packets.RemoveAt(0);
                        }
                    }
                    try
                    {
                        Thread.Sleep(5);
                    }
                    catch (Exception ex)
                    {
                        LifecycleHooks.OnMessageSent(ex.ToString());
                    }
                }
                catch (Exception ex2)
                {
                    Debug.Log("BOSS TYPE=================================");
                }
            }
        }

        /// <summary>
        /// Sends with WriteFramedMessageCompact and branches on IsSpecialCommand. Rejected packets
        /// raise ChannelId and go to ReservedHookG, and the rest go to ReservedHookL. It pauses 3
        /// ms and reports an interrupted sleep to OnPartition.
        /// </summary>
        public void ProcessQueueLoop20()
        {
            while (IsConnected2)
            {
                try
                {
                    if (IsBlocked && IsAwaitingReply)
                    {
                        while (Packets.Count > 0)
                        {
                            var packet = Packets[0];
                            WriteFramedMessageCompact(packet);
                            // For example, with two queued packets that IsSpecialCommand both
                            // rejects, ChannelId rises by 2 in one drain.
                            if (!IsSpecialCommand(packet))
                            {
                                ChannelId++;
                                GameHelper.ReservedHookG("+" + packet.Opcode);
                            }
                            else
                            {
                                GameHelper.ReservedHookL("vàng" + packet.Opcode);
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
                        LifecycleHooks.OnPartition(ex.ToString());
                    }
                }
                catch (Exception ex2)
                {
                    Debug.Log("dataPart");
                }
            }
        }

        /// <summary>
        /// Appends at the tail like every AddToQueue method.
        /// </summary>
        public void AddToQueue13(Packet packet)
        {
            Packets.Add(packet);
        }

        /// <summary>
        /// Appends at the tail. The packet is queued twice if it is added twice.
        /// </summary>
        public void AddToQueue14(Packet packet)
        {
            Packets.Add(packet);
        }

        /// <summary>
        /// Appends at the tail. Sending waits for a loop pass in which both flags are set.
        /// </summary>
        public void AddToQueue15(Packet packet)
        {
            Packets.Add(packet);
        }

        /// <summary>
        /// Appends at the tail in arrival order.
        /// </summary>
        public void AddToQueue16(Packet packet)
        {
            Packets.Add(packet);
        }

        /// <summary>
        /// Appends at the tail. Any running loop with both flags set picks it up in its current or
        /// next drain.
        /// </summary>
        public void AddToQueue17(Packet packet)
        {
            Packets.Add(packet);
        }

        /// <summary>
        /// Sends with WriteFramedMessageCompact and branches on IsPriorityPacket2. Both branches
        /// log with LogDebugMessage. It sleeps 0 ms and reports an interrupted sleep to OnRegister.
        /// </summary>
        public void ProcessQueueLoop21()
        {
            while (IsConnected2)
            {
                try
                {
                    if (IsBlocked && IsAwaitingReply)
                    {
                        while (Packets.Count > 0)
                        {
                            var packet = Packets[0];
                            WriteFramedMessageCompact(packet);
                            // Only packets that IsPriorityPacket2 rejects add one to ChannelId.
                            if (!IsPriorityPacket2(packet))
                            {
                                ChannelId++;
                                GameHelper.LogDebugMessage("/x" + packet.Opcode);
                            }
                            else
                            {
                                GameHelper.LogDebugMessage("/Small/Small" + packet.Opcode);
                            }
                            Packets.RemoveAt(0);
                        }
                    }
                    try
                    {
                        // Yields the time slice without waiting, so the flags are tested again
                        // almost at once.
                        Thread.Sleep(0);
                    }
                    catch (Exception ex)
                    {
                        LifecycleHooks.OnRegister(ex.ToString());
                    }
                }
                catch (Exception ex2)
                {
                    Debug.Log(": ");
                }
            }
        }

        /// <summary>
        /// Sends with WriteBatchPacket and branches on IsSpecialCommand. Both branches log through
        /// ReservedHookL. It pauses 8 ms and reports an interrupted sleep to OnRegister.
        /// </summary>
        public void ProcessQueueLoop22()
        {
            while (IsConnected2)
            {
                try
                {
                    if (IsBlocked && IsAwaitingReply)
                    {
                        while (Packets.Count > 0)
                        {
                            var packet = Packets[0];
                            WriteBatchPacket(packet);
                            // Packets that IsSpecialCommand rejects each raise ChannelId by one.
                            // The rest leave it unchanged.
                            if (!IsSpecialCommand(packet))
                            {
                                ChannelId++;
                                GameHelper.ReservedHookL("500\n" + packet.Opcode);
                            }
                            else
                            {
                                GameHelper.ReservedHookL(" body=" + packet.Opcode);
                            }
                            // As in every loop, removal is the last step, so a throw above keeps
                            // this packet at index 0.
                            Packets.RemoveAt(0);
                        }
                    }
                    try
                    {
                        // With an 8 ms pause, a packet added just after a drain can wait about
                        // that long before it is sent.
                        Thread.Sleep(8);
                    }
                    catch (Exception ex)
                    {
                        LifecycleHooks.OnRegister(ex.ToString());
                    }
                }
                catch (Exception ex2)
                {
                    // A failure anywhere in the pass logs a fixed line here, and the loop carries
                    // on while IsConnected2 is true.
                    Debug.Log("Lv ");
                }
            }
        }
    }
}
