/*
 * Builds each client request to the game server as a Packet: the constructor argument picks the
 * opcode, the body is written field by field through WriterForData, and the packet is handed to
 * the IPacketRouter in connection, often followed by Flush. Every Send method uses that one
 * connection field, so a router must be set through SetConnection, AssignConnection or
 * BindConnection before any of them runs; GetInstance supplies the shared client. Several opcodes,
 * -98 above all, start with a sub-command byte that selects the action. Some bodies also change
 * shape with an action or type argument. Where RoutePacket sits inside the try block, routing
 * exceptions are caught along with write errors; where it sits after the block, they reach the
 * caller.
 */
using System;
using System.IO;
using UnityEngine;

public class GameClient
{
    /// <summary>
    /// Router that every Send method passes its finished packet to. It stays null until a
    /// connection setter assigns it. A Send call before then fails at RoutePacket: methods that
    /// route inside their try block catch the error, and the rest throw it to the caller.
    /// </summary>
    private IPacketRouter connection;
    /// <summary>
    /// Shared client created lazily by GetInstance. It is protected, so a subclass can place its
    /// own instance here before the first GetInstance call.
    /// </summary>
    protected static GameClient instance;


    public void SendRegister(string userName, string password, string extraInfo)
    {
        GameHelper.LogDebugMessage("Request Register " + extraInfo);
        try
        {
            // The opcode -71 body begins with userName and password as UTF-8 strings. RoutePacket
            // and Flush sit inside the same try block, so an IOException from any write means
            // nothing is routed.
            Packet packet = new Packet(-71);
            packet.WriterForData().WriteUtf8String(userName);
            packet.WriterForData().WriteUtf8String(password);
            // A null extraInfo is written as empty text rather than passed to the writer.
            packet.WriterForData().WriteUtf8String(extraInfo ?? string.Empty);
            if (extraInfo != null && !extraInfo.Equals(string.Empty))
            {
                packet.WriterForData().WriteUtf8String(extraInfo);
            }
            else
            {
                packet.WriterForData().WriteUtf8String(string.Empty);
            }
            this.connection.RoutePacket(packet);
            packet.Flush();
        }
        catch (IOException ex)
        {
        }
    }


    public void SendClanSlogan(sbyte action, short clanId, string text, sbyte value)
    {
        GameHelper.LogDebugMessage("get clan + " + clanId.ToString());
        Packet packet = null;
        try
        {
            packet = new Packet(-103);
            packet.WriterForData().WriteByte(action);
            // Actions 2 and 4 carry the clan id as a short followed by the slogan text; every
            // other action carries only the value byte. For example, action 2, clanId 15 sends 2,
            // 15 and the text, while action 1, value 3 sends just 1, 3.
            if (action == 2 || action == 4)
            {
                packet.WriterForData().WriteTruncatedInt16(clanId);
                packet.WriterForData().WriteUtf8String(text);
                GameHelper.LogDebugMessage("SEND SLOGAN= " + text);
            }
            else
            {
                packet.WriterForData().WriteByte(value);
            }
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            // Flush runs in finally, whether the writes and routing succeeded or threw.
            packet.Flush();
        }
    }


    public void SendChooseGun(sbyte gunIndex)
    {
        // Opcode 69 carries the gun index as one byte. Routing sits after the try block, so the
        // packet is routed even if the write threw.
        Packet packet = new Packet(69);
        try
        {
            packet.WriterForData().WriteByte(gunIndex);
        }
        catch (Exception ex)
        {
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
        GameHelper.LogDebugMessage("SendM chooseGun " + gunIndex.ToString());
    }


    public void RequestAllEmptyRooms()
    {
        // Type 0 makes SendEmptyRoomRequest write only the type byte, so the -1 room id and null
        // name never reach the packet. RequestDefaultEmptyRooms makes the identical call.
        this.SendEmptyRoomRequest(0, -1, null);
    }


    public void SendClanMemberAction(sbyte action, sbyte target, string text)
    {
        // The opcode 8 body is an action byte, a target byte, then the text. Routing happens after
        // the try block.
        Packet packet = new Packet(8);
        try
        {
            packet.WriterForData().WriteByte(action);
            packet.WriterForData().WriteByte(target);
            packet.WriterForData().WriteUtf8String(text);
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendCommand118()
    {
        // Opcode 118 with an empty body. Flush is not called after routing.
        Packet packet = new Packet(118);
        this.connection.RoutePacket(packet);
    }


    public void SendCommand88(sbyte value)
    {
        Packet packet = null;
        try
        {
            // Opcode 88 with a leading 1 followed by value. SendCommand88Zero sends the same
            // opcode with a single 0 in that first position instead.
            packet = new Packet(88);
            packet.WriterForData().WriteByte(1);
            packet.WriterForData().WriteByte(value);
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    public void SendClanMemberInfo(sbyte page, short clanId)
    {
        GameHelper.LogDebugMessage("get Clan member");
        // Opcode -105 here carries a page byte and then the clan id as a short. The int overload
        // of SendClanMemberInfo uses the same opcode with only a four-byte clan id, so the
        // overload a caller picks decides the layout that goes out.
        Packet packet = new Packet(-105);
        try
        {
            packet.WriterForData().WriteByte(page);
            packet.WriterForData().WriteTruncatedInt16(clanId);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        this.connection.RoutePacket(packet);
    }


    public void SendPlusIdAction(sbyte type, sbyte id)
    {
        GameHelper.LogDebugMessage("get +" + type.ToString() + " id= " + id.ToString());
        Packet packet = null;
        try
        {
            // Opcode -44 carries the type byte then the id byte. Routing is inside the try, so
            // routing exceptions are caught here too.
            packet = new Packet(-44);
            packet.WriterForData().WriteByte(type);
            packet.WriterForData().WriteByte(id);
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    public void SendFormulaRequest(sbyte id, sbyte action, sbyte option)
    {
        GameHelper.LogDebugMessage("get fomula");
        Packet packet = new Packet(-18);
        try
        {
            packet.WriterForData().WriteByte(id);
            packet.WriterForData().WriteByte(action);
            // The option byte is added only for action 2. For example, (id 5, action 2, option 1)
            // sends 5, 2, 1, while (5, 1, 1) sends just 5, 1.
            if (action == 2)
            {
                packet.WriterForData().WriteByte(option);
            }
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        this.connection.RoutePacket(packet);
    }


    public void SendLoginCredentials(string userName, string password, string version, sbyte type)
    {
        // The opcode 1 body is the user name, the password, the version text, then the type byte.
        // Routing and Flush are inside the try, so an IOException while writing means nothing is
        // sent, yet the debug line after the block still runs.
        Packet packet = new Packet(1);
        try
        {
            packet.WriterForData().WriteUtf8String(userName);
            packet.WriterForData().WriteUtf8String(password);
            packet.WriterForData().WriteUtf8String(version);
            packet.WriterForData().WriteByte(type);
            this.connection.RoutePacket(packet);
            packet.Flush();
        }
        catch (IOException ex)
        {
        }
        GameHelper.LogDebugMessage("SendM_LOGIN");
    }


    public void SendCommand0()
    {
        // Opcode 0 with an empty body, routed and then flushed.
        Packet packet = new Packet(0);
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendGuiVersion()
    {
        // Opcode 114 reports client state read from static members at call time:
        // PlatformInfo.clientType as a byte, UiDrawer.ScaleFactor as a byte and
        // GameBootstrap.ResourceVersion as text. A call made before those are set sends whatever
        // they hold at that moment.
        Packet packet = new Packet(114);
        try
        {
            packet.WriterForData().WriteByte(PlatformInfo.clientType);
            packet.WriterForData().WriteByte(UiDrawer.ScaleFactor);
            packet.WriterForData().WriteUtf8String(GameBootstrap.ResourceVersion);
            GameHelper.LogDebugMessage("----------------gui version " + GameBootstrap.ResourceVersion + " ,zoomlevel=" + UiDrawer.ScaleFactor.ToString());
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        this.connection.RoutePacket(packet);
    }


    /// <summary>
    /// The packet is routed and flushed before GameHelper.ReservedHookA runs.
    /// </summary>
    public void SendLeaveBoard()
    {
        // Opcode 15 with an empty body. SendCommand15 sends the same opcode but skips Flush, the
        // hook and the log line.
        Packet packet = new Packet(15);
        this.connection.RoutePacket(packet);
        packet.Flush();
        GameHelper.ReservedHookA();
        GameHelper.LogDebugMessage("GUI MESSAGE: LEAVE BOARD");
    }


    public void SendLogin2(string userName)
    {
        GameHelper.LogDebugMessage("Login 2 user= " + userName);
        Packet packet = null;
        try
        {
            // The opcode -58 body is the user name followed by a fixed byte 1.
            packet = new Packet(-58);
            packet.WriterForData().WriteUtf8String(userName);
            packet.WriterForData().WriteByte(1);
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    public void SendSkipTurn()
    {
        // While GameplayScreen.IsCursorVisible is true, nothing is sent or logged and the call
        // simply returns.
        if (!GameplayScreen.IsCursorVisible)
        {
            Packet packet = new Packet(49);
            this.connection.RoutePacket(packet);
            packet.Flush();
            GameHelper.LogDebugMessage("Send SkipTurn");
        }
    }


    public void SendCommandMinus108()
    {
        // Opcode -108 with no body. SendClanInfo uses the same opcode but adds a clan id short.
        Packet packet = new Packet(-108);
        this.connection.RoutePacket(packet);
    }


    public void SendPing()
    {
        GameHelper.LogDebugMessage("SEND PING " + -102);
        // Opcode -102 with an empty body, routed and flushed; the log line above prints this same
        // number.
        Packet packet = new Packet(-102);
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendLogout()
    {
        GameHelper.LogDebugMessage("LOGOUT");
        Packet packet = null;
        try
        {
            // Opcode 2 with an empty body. It is created and routed inside the try, so a failure
            // in either step is caught.
            packet = new Packet(2);
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    public void SendUseBodyItem(sbyte index)
    {
        GameHelper.LogDebugMessage(">> su dung item trong BODY tai vi tri " + index.ToString());
        // Opcode 26 is shared by three item-use senders. This one writes the slot index then 0,
        // SendBagItemUse writes the index then 1, and SendUseItem writes the index alone. The
        // trailing byte is what separates the body request from the bag request.
        Packet packet = new Packet(26);
        try
        {
            packet.WriterForData().WriteByte(index);
            packet.WriterForData().WriteByte(0);
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
        // MessageOverlay.BeginSourceTip runs after routing but before Flush. SendSellItem,
        // SendBagItemUse, SendMenuCommunicate, SendNameWithCommand3, SendEmptyRoomRequest and
        // SendFourIntCommand follow the same route, tip, flush order.
        MessageOverlay.BeginSourceTip();
        packet.Flush();
    }


    public void SendTextMessage(sbyte type, string text)
    {
        // A null text is replaced with empty text, so the packet always carries a string after the
        // type byte.
        if (text == null)
        {
            text = string.Empty;
        }
        Packet packet = new Packet(85);
        try
        {
            packet.WriterForData().WriteByte(type);
            packet.WriterForData().WriteUtf8String(text);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        this.connection.RoutePacket(packet);
    }


    public void SendChangeMap(sbyte mapId)
    {
        // Opcode 70 carries the map id byte. The log line runs only after routing and Flush have
        // returned.
        Packet packet = new Packet(70);
        try
        {
            packet.WriterForData().WriteByte(mapId);
        }
        catch (Exception ex)
        {
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
        GameHelper.LogDebugMessage("SendM ChangeMap " + mapId.ToString());
    }


    public void SendStringCommand3Alt(string text)
    {
        Packet packet = null;
        try
        {
            // Opcode -98 carries a sub-command: its first byte picks the action. Here it is
            // sub-command 3 followed by text. Other senders in this class use 0, 1, 2, 4, 5, 7, 8,
            // 9, 11, 12, 14 and 16 on the same opcode.
            packet = new Packet(-98);
            packet.WriterForData().WriteByte(3);
            packet.WriterForData().WriteUtf8String(text);
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    public void SendClanMessage(int type, string text, int clanId)
    {
        Packet packet = null;
        try
        {
            GameHelper.LogDebugMessage("CLAN MESSAGE type= " + type.ToString());
            packet = new Packet(-106);
            packet.WriterForData().WriteByte(type);
            // Type 0 adds the text and type 2 adds clanId as an int; any other type sends the type
            // byte alone. For example, type 2 with clanId 300 sends 2 followed by 300 as four
            // bytes, and the text is ignored.
            if (type == 0)
            {
                packet.WriterForData().WriteUtf8String(text);
            }
            if (type == 2)
            {
                packet.WriterForData().WriteInt32(clanId);
            }
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    public void SendCoinPurchase(string serial, string code, sbyte type)
    {
        // The opcode -62 body is the serial text, the code text, then the type byte. The two
        // possible log messages differ only in whether type is zero.
        Packet packet = new Packet(-62);
        try
        {
            packet.WriterForData().WriteUtf8String(serial);
            packet.WriterForData().WriteUtf8String(code);
            packet.WriterForData().WriteByte(type);
            GameHelper.LogDebugMessage((type != 0) ? "Nap ngoc" : "Nap vang");
        }
        catch (IOException ex)
        {
            ex.StackTrace.ToString();
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendCommandMinus4()
    {
        // Opcode -4 with an empty body, followed by Flush. SendPlainCommand sends the same opcode
        // without Flush.
        Packet packet = new Packet(-4);
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendCommand32(int id)
    {
        // Opcode 32 carries one four-byte int id.
        Packet packet = new Packet(32);
        try
        {
            packet.WriterForData().WriteInt32(id);
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendHoleMap(ObjectList holes)
    {
        Packet packet = new Packet(-92);
        try
        {
            GameHelper.LogDebugMessage("so lo duc " + holes.LengthOrZero().ToString());
            // The record count is written first from LengthOrZero, and the loop re-reads that
            // length on each pass. The list must keep its size while the packet is built, or the
            // count byte and the number of records written would disagree.
            packet.WriterForData().WriteByte(holes.LengthOrZero());
            for (int i = 0; i < holes.LengthOrZero(); i++)
            {
                // Each entry is cast to NumericRecord and adds three shorts then one byte. An
                // entry of another type throws InvalidCastException, which the IOException handler
                // does not catch, so the exception leaves the method before routing.
                NumericRecord record = (NumericRecord)holes.ReadAt(i);
                packet.WriterForData().WriteTruncatedInt16(record.FirstShort);
                packet.WriterForData().WriteTruncatedInt16(record.SecondShort);
                packet.WriterForData().WriteTruncatedInt16(record.ThirdShort);
                packet.WriterForData().WriteByte(record.SignedByteValue);
                GameHelper.LogDebugMessage(string.Concat(new object[]
                {
                    "da gui hole map ",
                    record.FirstShort,
                    " x= ",
                    record.SecondShort,
                    " y= ",
                    record.ThirdShort,
                    " type= ",
                    record.SignedByteValue
                }));
            }
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendSellItem(sbyte index)
    {
        GameHelper.LogDebugMessage(">> ban item tai vi tri " + index.ToString());
        // Opcode -48 carries only the slot index. BeginSourceTip is called between routing and
        // Flush.
        Packet packet = new Packet(-48);
        try
        {
            packet.WriterForData().WriteByte(index);
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
        MessageOverlay.BeginSourceTip();
        packet.Flush();
    }


    public void SendCommand16()
    {
        Packet packet = null;
        try
        {
            // Sub-command 16 on opcode -98 with no further fields. SendCommandSixteen is a
            // separate request on top-level opcode 16.
            packet = new Packet(-98);
            packet.WriterForData().WriteByte(16);
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    public void SetConnection(IPacketRouter router)
    {
        // Replaces the router used by every later Send call. AssignConnection and BindConnection
        // make exactly the same assignment, so whichever runs last wins.
        this.connection = router;
    }


    public void SendMaterialIcon(short id)
    {
        GameHelper.LogDebugMessage("get material icon " + id.ToString());
        // Opcode 126 carries the id as a short. No Flush follows routing.
        Packet packet = new Packet(126);
        try
        {
            packet.WriterForData().WriteTruncatedInt16(id);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        this.connection.RoutePacket(packet);
    }


    public void SendShopClanPage(sbyte page)
    {
        GameHelper.LogDebugMessage("shop clan page " + page.ToString());
        Packet packet = null;
        try
        {
            // Opcode -118 carries the page byte. It is routed inside the try and flushed in
            // finally.
            packet = new Packet(-118);
            packet.WriterForData().WriteByte(page);
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    /// <summary>
    /// Accepts a value and does nothing with it. HandleIntNoOp and HandleIntNoOpAlt are likewise
    /// empty.
    /// </summary>
    public void EmptyHandler(sbyte value)
    {
    }


    public void SendCommand7()
    {
        Packet packet = null;
        try
        {
            // Sub-command 7 on opcode -98, with nothing after the selector byte.
            packet = new Packet(-98);
            packet.WriterForData().WriteByte(7);
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    public void SendNameWithCommand3(string name)
    {
        // Opcode -28 is shared with SendEmptyRoomRequest, whose leading byte is a request type.
        // This method writes 3 in that position followed by the name. SendEmptyRoomRequest adds no
        // field of its own for type 3.
        Packet packet = new Packet(-28);
        try
        {
            packet.WriterForData().WriteByte(3);
            packet.WriterForData().WriteUtf8String(name);
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
        MessageOverlay.BeginSourceTip();
        packet.Flush();
    }


    public void SendBoolInt(bool flag, int id)
    {
        // The opcode 78 body is the flag written as a bool, then id as an int.
        Packet packet = new Packet(78);
        try
        {
            packet.WriterForData().WriteBool(flag);
            packet.WriterForData().WriteInt32(id);
        }
        catch (Exception ex)
        {
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendBoardListRequest(sbyte boardId)
    {
        // Opcode 7 carries the board id. SendBoardListById logs the same text but uses opcode -29,
        // so the log line alone does not tell the two apart.
        Packet packet = new Packet(7);
        try
        {
            packet.WriterForData().WriteByte(boardId);
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
        GameHelper.LogDebugMessage("SendM RequestBoardList BID: " + boardId.ToString());
    }


    public void SendBoolOption80(sbyte id, bool enabled)
    {
        // The opcode 80 body is the id byte, then enabled written as a bool.
        Packet packet = new Packet(80);
        try
        {
            packet.WriterForData().WriteByte(id);
            packet.WriterForData().WriteBool(enabled);
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendCommandMinus6()
    {
        // Opcode -6 with an empty body, routed and flushed.
        Packet packet = new Packet(-6);
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendShootResult()
    {
        // Same gate as SendSkipTurn: while GameplayScreen.IsCursorVisible is true, nothing is
        // logged or sent.
        if (!GameplayScreen.IsCursorVisible)
        {
            GameHelper.LogDebugMessage("SHOOT RESULT");
            Packet packet = new Packet(23);
            this.connection.RoutePacket(packet);
            packet.Flush();
        }
    }


    public void SendStringCommand9(string text)
    {
        // Opcode 9 carries a single UTF-8 string.
        Packet packet = new Packet(9);
        try
        {
            packet.WriterForData().WriteUtf8String(text);
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendListPage(sbyte type, int page)
    {
        GameHelper.LogDebugMessage("request list : page= " + page.ToString());
        // The opcode -14 body is the type byte, then page, an int, written through WriteByte.
        // SendListPageRequest sends a page alone on opcode 30.
        Packet packet = new Packet(-14);
        try
        {
            packet.WriterForData().WriteByte(type);
            packet.WriterForData().WriteByte(page);
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendBagItemUse(sbyte index)
    {
        GameHelper.LogDebugMessage(">> su dung item trong BAG tai vi tri " + index.ToString());
        // Opcode 26 with a trailing 1, where SendUseBodyItem writes 0 in that position.
        Packet packet = new Packet(26);
        try
        {
            packet.WriterForData().WriteByte(index);
            packet.WriterForData().WriteByte(1);
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
        MessageOverlay.BeginSourceTip();
        packet.Flush();
    }
    public void SendForgetPassword(string userName)
    {
        // A null user name is replaced with empty text before it is written.
        if (userName == null)
        {
            userName = string.Empty;
        }
        Packet packet = new Packet(-61);
        try
        {
            packet.WriterForData().WriteUtf8String(userName);
        }
        catch (Exception ex)
        {
            // A write failure here is reported through LifecycleHooks.OnLoad with the exception
            // text, and the packet is still routed afterwards.
            LifecycleHooks.OnLoad("forgetPass: " + ex.ToString());
        }
        this.connection.RoutePacket(packet);
    }


    public void SendMapGui(sbyte mapId)
    {
        // Opcode 75 carries a map id byte. The packet is routed, then flushed.
        Packet packet = new Packet(75);
        GameHelper.LogDebugMessage("gui map " + mapId.ToString());
        try
        {
            packet.WriterForData().WriteByte(mapId);
        }
        catch (IOException ex)
        {
            ex.StackTrace.ToString();
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendBoardListById(sbyte boardId)
    {
        // Opcode -29 carries the board id byte.
        Packet packet = new Packet(-29);
        try
        {
            packet.WriterForData().WriteByte(boardId);
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
        GameHelper.LogDebugMessage("SendM RequestBoardList BID: " + boardId.ToString());
    }


    public void SendFireShot(sbyte bulletType, short x, short y, short angle, sbyte force, sbyte force2, sbyte shootCount)
    {
        // The opcode 22 shot body is: bullet type, then x, y and angle as shorts, then the force
        // byte, an optional force2 byte, then shootCount. SendFireWithForce builds the same body
        // under opcode 84.
        Packet packet = new Packet(22);
        try
        {
            packet.WriterForData().WriteByte(bulletType);
            packet.WriterForData().WriteTruncatedInt16(x);
            packet.WriterForData().WriteTruncatedInt16(y);
            packet.WriterForData().WriteTruncatedInt16(angle);
            packet.WriterForData().WriteByte(force);
            // force2 is written only when Projectile.IsTimedShot accepts the bullet type. For
            // other types the body is one byte shorter, and shootCount follows force directly.
            if (Projectile.IsTimedShot(bulletType))
            {
                packet.WriterForData().WriteByte(force2);
            }
            packet.WriterForData().WriteByte(shootCount);
        }
        catch (Exception ex)
        {
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
        // The log line prints force2 whether or not it was written.
        GameHelper.LogDebugMessage("SendWait_Fire bull: " + bulletType.ToString() + " nShoot: " + shootCount.ToString() + " force2= " + force2.ToString() + " X= " + x.ToString() + " Y= " + y.ToString() + " angle= " + angle.ToString());
    }


    public void SendCommandMinus43()
    {
        // Opcode -43 with no body. SendIntCommand43 and SendTabPage put one and two bytes,
        // respectively, on the same opcode.
        Packet packet = new Packet(-43);
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendShopEquipRequest()
    {
        GameHelper.LogDebugMessage("request shop equip");
        // Opcode -33 with an empty body. SendShopEquip logs the same text but uses opcode 103.
        Packet packet = new Packet(-33);
        this.connection.RoutePacket(packet);
    }


    public void SendCommandMinus19()
    {
        // Opcode -19 with an empty body and no Flush.
        Packet packet = new Packet(-19);
        this.connection.RoutePacket(packet);
    }


    public void SendCoordinateArrays(sbyte count, int[] xs, int[] ys)
    {
        Packet packet = new Packet(79);
        try
        {
            // count is written first, then count pairs of x and y ints, read by index from xs and
            // ys. Both arrays need at least count entries. For example, with count 3 and an xs of
            // length 2, the third read throws, the catch absorbs it, and the packet goes out with
            // count 3 but only two pairs.
            packet.WriterForData().WriteByte(count);
            for (int i = 0; i < (int)count; i++)
            {
                GameHelper.LogDebugMessage("x= " + xs[i].ToString());
                packet.WriterForData().WriteInt32(xs[i]);
                packet.WriterForData().WriteInt32(ys[i]);
            }
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendStringCommand54(string text)
    {
        // Opcode 54 carries one string.
        Packet packet = new Packet(54);
        try
        {
            packet.WriterForData().WriteUtf8String(text);
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendPlainCommand()
    {
        // Opcode -4, as in SendCommandMinus4, but with no Flush.
        Packet packet = new Packet(-4);
        this.connection.RoutePacket(packet);
    }


    public void SendBuyItem(sbyte type, short itemId, sbyte quantity)
    {
        GameHelper.LogDebugMessage("Buy Item id" + itemId.ToString());
        // The opcode 72 body is the type byte, the item id as a short, then the quantity byte.
        // BeginSourceTip follows routing, and no Flush is called.
        Packet packet = new Packet(72);
        try
        {
            packet.WriterForData().WriteByte(type);
            packet.WriterForData().WriteTruncatedInt16(itemId);
            packet.WriterForData().WriteByte(quantity);
        }
        catch (Exception ex)
        {
        }
        this.connection.RoutePacket(packet);
        MessageOverlay.BeginSourceTip();
    }


    public void SendPositionGui(short x, short y)
    {
        // A packet is sent only when no cursor is visible and Character.IsScrolling is false;
        // otherwise the call does nothing.
        if (!GameplayScreen.IsCursorVisible && !Character.IsScrolling)
        {
            Packet packet = new Packet(53);
            try
            {
                packet.WriterForData().WriteTruncatedInt16(x);
                packet.WriterForData().WriteTruncatedInt16(y);
            }
            catch (Exception ex)
            {
                ex.StackTrace.ToString();
            }
            this.connection.RoutePacket(packet);
            packet.Flush();
        }
    }


    public void SendCreateCharacter(string name, short head, short leg, short body, short wing, short weapon, short backpack)
    {
        GameHelper.LogDebugMessage("CREATE CHAR");
        // The opcode -99 body is the name, then six appearance shorts in fixed order: head, leg,
        // body, wing, weapon, backpack. All six share one type, so swapping two arguments at a
        // call site swaps those slots in the packet without any compile error.
        Packet packet = new Packet(-99);
        try
        {
            packet.WriterForData().WriteUtf8String(name);
            packet.WriterForData().WriteTruncatedInt16(head);
            packet.WriterForData().WriteTruncatedInt16(leg);
            packet.WriterForData().WriteTruncatedInt16(body);
            packet.WriterForData().WriteTruncatedInt16(wing);
            packet.WriterForData().WriteTruncatedInt16(weapon);
            packet.WriterForData().WriteTruncatedInt16(backpack);
            GameHelper.LogDebugMessage(string.Concat(new object[]
            {
                "name= ",
                name,
                " head",
                head,
                " leg ",
                leg,
                " body",
                body,
                " wing",
                wing,
                "weapon ",
                weapon,
                " balo ",
                backpack
            }));
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    public void AssignConnection(IPacketRouter router)
    {
        // Same assignment as SetConnection.
        this.connection = router;
    }


    public void SendCommand119()
    {
        Packet packet = null;
        try
        {
            // Opcode 119 with an empty body, created and routed inside the try.
            packet = new Packet(119);
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    public void SendPlayerAction2(sbyte type, sbyte id)
    {
        GameHelper.LogDebugMessage("get +" + type.ToString() + " id= " + id.ToString());
        Packet packet = null;
        try
        {
            // Opcode -47 carries the type and id bytes. SendMenuCommunicate uses the same opcode
            // with a single byte, so the body length differs between the two.
            packet = new Packet(-47);
            packet.WriterForData().WriteByte(type);
            packet.WriterForData().WriteByte(id);
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    public void SendStartGame()
    {
        GameHelper.LogDebugMessage("gui start game");
        // Opcode 20 with an empty body, routed and flushed after the log line.
        Packet packet = new Packet(20);
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendIntCommand43(int value)
    {
        // Opcode -43 with value written through WriteByte. The same opcode also carries the
        // two-byte SendTabPage body and the empty SendCommandMinus43 body.
        Packet packet = new Packet(-43);
        try
        {
            packet.WriterForData().WriteByte(value);
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendCommand40()
    {
        // Opcode 40 with an empty body, routed and flushed.
        Packet packet = new Packet(40);
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendMoneyDeposit(sbyte type, int amount)
    {
        GameHelper.LogDebugMessage("Gop tien " + type.ToString() + " soluong= " + amount.ToString());
        // The opcode -21 body is the type byte, then amount as a four-byte int.
        Packet packet = new Packet(-21);
        try
        {
            packet.WriterForData().WriteByte(type);
            packet.WriterForData().WriteInt32(amount);
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendGuiAction(sbyte action, int value)
    {
        GameHelper.LogDebugMessage("GUI + " + action.ToString());
        // The opcode -2 body is the action byte, then value as an int. No Flush follows routing.
        Packet packet = new Packet(-2);
        try
        {
            packet.WriterForData().WriteByte(action);
            packet.WriterForData().WriteInt32(value);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        this.connection.RoutePacket(packet);
    }


    public void SendTwoStringsAlt(string first, string second)
    {
        // Opcode 81 carries two strings in argument order. The packet is routed even if a write
        // threw.
        Packet packet = new Packet(81);
        try
        {
            packet.WriterForData().WriteUtf8String(first);
            packet.WriterForData().WriteUtf8String(second);
        }
        catch (Exception ex)
        {
        }
        this.connection.RoutePacket(packet);
    }


    public void SendEquipChange(int[] ids)
    {
        GameHelper.LogDebugMessage("CHANGE EQUIP");
        // Opcode 102 carries the ids back to back as ints, with no count field in front of them;
        // three ids give three ints and nothing else. A null array throws inside the try, the
        // catch absorbs it, and an empty body is routed.
        Packet packet = new Packet(102);
        try
        {
            for (int i = 0; i < ids.Length; i++)
            {
                packet.WriterForData().WriteInt32(ids[i]);
                GameHelper.LogDebugMessage("qweqwdasdsad= " + ids[i].ToString());
            }
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        this.connection.RoutePacket(packet);
    }


    public void SendMenuChoice(bool accept, sbyte menuId)
    {
        Packet packet = null;
        try
        {
            packet = new Packet(-98);
            packet.WriterForData().WriteByte(14);
            // The packet carries sub-command 14, then 4 for accept or 5 for refuse, then the menu
            // id. For example, accept true with menuId 2 gives 14, 4, 2. SendBoolOption14 uses 1
            // and 2 in that slot, while SendCommand14Zero and SendCommand14Three send 0 and 3 with
            // no menu id.
            packet.WriterForData().WriteByte((!accept) ? 5 : 4);
            packet.WriterForData().WriteByte(menuId);
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    public void SendRequestData()
    {
        GameHelper.LogDebugMessage("REQUEST DATA");
        // Opcode -38 with an empty body. SendRequestDataAlt logs the same text but sends -31.
        Packet packet = new Packet(-38);
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void RequestDefaultEmptyRooms()
    {
        // Same call as RequestAllEmptyRooms, giving a one-byte body of 0 on opcode -28.
        this.SendEmptyRoomRequest(0, -1, null);
    }


    public void SendInviteAction(sbyte action, int playerId, int clanId, int code)
    {
        GameHelper.LogDebugMessage(string.Concat(new object[]
        {
            "invite action = ",
            action.ToString(),
            "layerid= ",
            playerId.ToString(),
            " clanID= ",
            clanId.ToString(),
            " code= ",
            code.ToString()
        }));
        Packet packet = null;
        try
        {
            packet = new Packet(-111);
            packet.WriterForData().WriteByte(action);
            // Action 0 adds playerId, and actions 1 and 2 add clanId then code; any other action
            // sends just the action byte. For example, action 1 with clanId 7 and code 99 sends 1,
            // 7, 99, with both ints four bytes wide.
            if (action == 0)
            {
                packet.WriterForData().WriteInt32(playerId);
            }
            if (action == 1 || action == 2)
            {
                packet.WriterForData().WriteInt32(clanId);
                packet.WriterForData().WriteInt32(code);
            }
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    public void SendLoadDataOk()
    {
        GameHelper.LogDebugMessage("loadDataOk");
        // Opcode -37 with an empty body, routed and flushed.
        Packet packet = new Packet(-37);
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendCommandZero()
    {
        Packet packet = null;
        try
        {
            // Sub-command 0 on opcode -98, with nothing after it.
            packet = new Packet(-98);
            packet.WriterForData().WriteByte(0);
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }




    public void SendFireWithForce(sbyte bulletType, short x, short y, short angle, sbyte force, sbyte force2, sbyte shootCount)
    {
        // Opcode 84 uses the same field layout as SendFireShot, including the force2 byte that
        // only timed shots carry. Its log line leaves out the coordinates.
        Packet packet = new Packet(84);
        try
        {
            packet.WriterForData().WriteByte(bulletType);
            packet.WriterForData().WriteTruncatedInt16(x);
            packet.WriterForData().WriteTruncatedInt16(y);
            packet.WriterForData().WriteTruncatedInt16(angle);
            packet.WriterForData().WriteByte(force);
            if (Projectile.IsTimedShot(bulletType))
            {
                packet.WriterForData().WriteByte(force2);
            }
            packet.WriterForData().WriteByte(shootCount);
        }
        catch (Exception ex)
        {
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
        GameHelper.LogDebugMessage("SendWait_Fire bull: " + bulletType.ToString() + " nShoot: " + shootCount.ToString() + " force2= " + force2.ToString());
    }


    public void SendCommand1()
    {
        Packet packet = null;
        try
        {
            // Sub-command 1 on opcode -98, with nothing after it.
            packet = new Packet(-98);
            packet.WriterForData().WriteByte(1);
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    public void SendStringCommand47(string text)
    {
        // Opcode 47 carries one string. No Flush follows routing.
        Packet packet = new Packet(47);
        try
        {
            packet.WriterForData().WriteUtf8String(text);
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
    }


    public void SendStringCommand18(string text)
    {
        // Opcode 18 carries one string, routed and flushed.
        Packet packet = new Packet(18);
        try
        {
            packet.WriterForData().WriteUtf8String(text);
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendCommand5()
    {
        Packet packet = null;
        try
        {
            // Sub-command 5 on opcode -98, with nothing after it.
            packet = new Packet(-98);
            packet.WriterForData().WriteByte(5);
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    public void SendCommand39()
    {
        // Opcode 39 with an empty body, routed and flushed.
        Packet packet = new Packet(39);
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendCommand17()
    {
        // Opcode 17 with an empty body. SendCommand17Arrays uses the same opcode with a type byte
        // first.
        Packet packet = new Packet(17);
        this.connection.RoutePacket(packet);
    }


    public void SendTraining()
    {
        GameHelper.LogDebugMessage("send Training");
        // Opcode 83 with an empty body, routed and flushed.
        Packet packet = new Packet(83);
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendCommand14Zero()
    {
        Packet packet = null;
        try
        {
            // Sub-command 14 followed by 0, with no menu id.
            packet = new Packet(-98);
            packet.WriterForData().WriteByte(14);
            packet.WriterForData().WriteByte(0);
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    public void SendCommandOne(sbyte value)
    {
        // Opcode -46 carries 1, then value. SendCommand46 sends the same opcode with just 0.
        Packet packet = new Packet(-46);
        try
        {
            packet.WriterForData().WriteByte(1);
            packet.WriterForData().WriteByte(value);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        this.connection.RoutePacket(packet);
    }


    public void SendMenuCommunicate(sbyte index)
    {
        GameHelper.LogDebugMessage(">> Gui menu giao tiep");
        // Opcode -47 carries a single index byte. The packet is routed, then BeginSourceTip runs,
        // then Flush.
        Packet packet = new Packet(-47);
        try
        {
            packet.WriterForData().WriteByte(index);
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
        MessageOverlay.BeginSourceTip();
        packet.Flush();
    }


    public void SendIntString(int id, string text)
    {
        // The opcode 5 body is the id as an int, then the text.
        Packet packet = new Packet(5);
        try
        {
            packet.WriterForData().WriteInt32(id);
            packet.WriterForData().WriteUtf8String(text);
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendFriend(sbyte action, int playerId)
    {
        GameHelper.LogDebugMessage("FRIEND");
        Packet packet = new Packet(29);
        try
        {
            packet.WriterForData().WriteByte(action);
            // playerId follows only for actions 1 and 2. Action 0, for example, sends just the
            // action byte.
            if (action == 1 || action == 2)
            {
                packet.WriterForData().WriteInt32(playerId);
            }
        }
        catch (Exception ex)
        {
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendProviderGui(sbyte providerId)
    {
        GameHelper.LogDebugMessage("gui provider= " + providerId.ToString());
        // Opcode 58 carries the provider id. It is not flushed.
        Packet packet = new Packet(58);
        try
        {
            packet.WriterForData().WriteByte(providerId);
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
    }


    public void SendCommandMinus114()
    {
        // Opcode -114 with an empty body.
        Packet packet = new Packet(-114);
        this.connection.RoutePacket(packet);
    }


    public void SendIntCommand33(int value)
    {
        // Opcode 33 writes value as a four-byte int. SendIntCommand31 and SendIntCommand56 instead
        // pass their int to WriteByte.
        Packet packet = new Packet(33);
        try
        {
            packet.WriterForData().WriteInt32(value);
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendEffectId(short id)
    {
        GameHelper.LogDebugMessage("gui eff id");
        Packet packet = null;
        try
        {
            // Opcode -112 carries the id as a short.
            packet = new Packet(-112);
            packet.WriterForData().WriteTruncatedInt16(id);
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }
    public void BindConnection(IPacketRouter router)
    {
        // A third setter with the same effect as SetConnection.
        this.connection = router;
    }


    public void SendCommand88Zero()
    {
        Packet packet = null;
        try
        {
            // Opcode 88 with a single 0 byte, where SendCommand88 writes 1 and a value.
            packet = new Packet(88);
            packet.WriterForData().WriteByte(0);
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    public void SendSearchClan(string name)
    {
        GameHelper.LogDebugMessage("send SEARCH CLAN " + name);
        Packet packet = null;
        try
        {
            // Opcode -113 carries the search text.
            packet = new Packet(-113);
            packet.WriterForData().WriteUtf8String(name);
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    public void SendCommand28(sbyte value)
    {
        // Opcode 28 carries one byte, routed and flushed.
        Packet packet = new Packet(28);
        try
        {
            packet.WriterForData().WriteByte(value);
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendThreeStrings(string first, string second, string third)
    {
        // Opcode 77 carries three strings in argument order.
        Packet packet = new Packet(77);
        try
        {
            packet.WriterForData().WriteUtf8String(first);
            packet.WriterForData().WriteUtf8String(second);
            packet.WriterForData().WriteUtf8String(third);
        }
        catch (IOException ex)
        {
            ex.StackTrace.ToString();
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendGetMission(sbyte type, sbyte id)
    {
        GameHelper.LogDebugMessage("Get mission");
        Packet packet = new Packet(-23);
        try
        {
            packet.WriterForData().WriteByte(type);
            // The id byte is added only for type 1. For example, (1, 4) sends 1, 4, while (0, 4)
            // sends just 0.
            if (type == 1)
            {
                packet.WriterForData().WriteByte(id);
            }
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendCommand14Three()
    {
        Packet packet = null;
        try
        {
            // Sub-command 14 followed by 3, with no menu id.
            packet = new Packet(-98);
            packet.WriterForData().WriteByte(14);
            packet.WriterForData().WriteByte(3);
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    public static GameClient GetInstance()
    {
        // Creates the shared client on the first call and returns the same object on every later
        // call. The new client has no router until a connection setter is called on it.
        if (GameClient.instance == null)
        {
            GameClient.instance = new GameClient();
        }
        return GameClient.instance;
    }


    public void SendCommand15()
    {
        // Opcode 15, as in SendLeaveBoard, but without Flush, the hook or the log line.
        Packet packet = new Packet(15);
        this.connection.RoutePacket(packet);
    }


    public void SendIntCommand31(int value)
    {
        // Opcode 31 with value written through WriteByte.
        Packet packet = new Packet(31);
        try
        {
            packet.WriterForData().WriteByte(value);
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendBoolOption14(bool accept, sbyte menuId)
    {
        Packet packet = null;
        try
        {
            packet = new Packet(-98);
            packet.WriterForData().WriteByte(14);
            // accept true writes 1 and false writes 2, between sub-command 14 and the menu id. For
            // example, (false, 6) gives 14, 2, 6.
            packet.WriterForData().WriteByte((!accept) ? 2 : 1);
            packet.WriterForData().WriteByte(menuId);
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    public void SendCommand99()
    {
        // Opcode 99 with an empty body, not flushed.
        Packet packet = new Packet(99);
        this.connection.RoutePacket(packet);
    }


    public void SendCommandMinus117()
    {
        // Opcode -117 with an empty body, not flushed.
        Packet packet = new Packet(-117);
        this.connection.RoutePacket(packet);
    }


    public void SendCommand2Coords(int x, int y)
    {
        Packet packet = null;
        try
        {
            // Sub-command 2 followed by x and y, both ints passed to WriteTruncatedInt16.
            packet = new Packet(-98);
            packet.WriterForData().WriteByte(2);
            packet.WriterForData().WriteTruncatedInt16(x);
            packet.WriterForData().WriteTruncatedInt16(y);
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    public void SendCreateRoom(string first, string second, sbyte value, string third)
    {
        // The opcode 87 body is two strings, then value written through WriteSByte rather than
        // WriteByte, then a third string.
        Packet packet = new Packet(87);
        try
        {
            packet.WriterForData().WriteUtf8String(first);
            packet.WriterForData().WriteUtf8String(second);
            packet.WriterForData().WriteSByte(value);
            packet.WriterForData().WriteUtf8String(third);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        this.connection.RoutePacket(packet);
    }


    public void SendRequestItem()
    {
        GameHelper.LogDebugMessage("REQUEST ITEM");
        // Opcode -32 with an empty body, routed and flushed.
        Packet packet = new Packet(-32);
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendSetMoney(int amount)
    {
        GameHelper.LogDebugMessage("set money " + amount.ToString());
        // Opcode 19 carries amount as a four-byte int.
        Packet packet = new Packet(19);
        try
        {
            packet.WriterForData().WriteInt32(amount);
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendFourBytes(sbyte action, sbyte first, sbyte second, sbyte third)
    {
        Packet packet = new Packet(-3);
        try
        {
            packet.WriterForData().WriteByte(action);
            // Only action 1 carries the three extra bytes. For any other action the packet holds
            // the action byte alone, and first, second and third are not written.
            if (action == 1)
            {
                packet.WriterForData().WriteByte(first);
                packet.WriterForData().WriteByte(second);
                packet.WriterForData().WriteByte(third);
            }
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        this.connection.RoutePacket(packet);
    }


    public void HandleIntNoOp(int value)
    {
    }


    public void SendUseItem(sbyte index)
    {
        // Opcode 26 with only the index, one byte shorter than the body and bag variants.
        Packet packet = new Packet(26);
        try
        {
            packet.WriterForData().WriteByte(index);
        }
        catch (Exception ex)
        {
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
        GameHelper.LogDebugMessage("SendM UseITEM " + index.ToString());
    }


    public void HandleIntNoOpAlt(int value)
    {
    }


    public void SendClanInfo(short clanId)
    {
        GameHelper.LogDebugMessage("get Clan Info");
        // Opcode -108 carries the clan id as a short. It is not flushed.
        Packet packet = new Packet(-108);
        try
        {
            packet.WriterForData().WriteTruncatedInt16(clanId);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        this.connection.RoutePacket(packet);
    }


    public void SendLeaveClan()
    {
        GameHelper.LogDebugMessage("LEAVE CLAN");
        Packet packet = null;
        try
        {
            // Opcode -109 with an empty body, routed inside the try.
            packet = new Packet(-109);
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    /// <summary>
    /// Creates a client with no router. GetInstance calls this on first use.
    /// </summary>
    public GameClient()
    {
    }


    public void SendCommandNeg126(int value)
    {
        Packet packet = null;
        try
        {
            // Opcode -126 carries one four-byte int.
            packet = new Packet(-126);
            packet.WriterForData().WriteInt32(value);
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    public void SendTradeOffer(DataRecord record)
    {
        Packet packet = new Packet(41);
        try
        {
            // The opcode 41 body is taken from the record: Label, Offset as a byte, Priority as an
            // int, then Comment and Caption. A null record throws NullReferenceException, which
            // the IOException handler does not catch, so nothing is routed.
            packet.WriterForData().WriteUtf8String(record.Label);
            packet.WriterForData().WriteByte(record.Offset);
            packet.WriterForData().WriteInt32(record.Priority);
            packet.WriterForData().WriteUtf8String(record.Comment);
            packet.WriterForData().WriteUtf8String(record.Caption);
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendStringLog(string text)
    {
        // Opcode 127 carries one string, which is logged before it is written.
        Packet packet = new Packet(127);
        try
        {
            GameHelper.LogDebugMessage("string = " + text);
            packet.WriterForData().WriteUtf8String(text);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        this.connection.RoutePacket(packet);
    }


    public void SendCommandSixteen()
    {
        // Opcode 16 with no body. SendBoolCommand16 adds a bool on the same opcode.
        Packet packet = new Packet(16);
        this.connection.RoutePacket(packet);
    }


    public void SendBackgroundRequest()
    {
        GameHelper.LogDebugMessage("REQUEST BACK GROUND");
        // Opcode -55 with an empty body, routed and flushed.
        Packet packet = new Packet(-55);
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendChangeMode(sbyte mode)
    {
        Packet packet = new Packet(73);
        try
        {
            packet.WriterForData().WriteByte(mode);
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
        // Mode 0 is logged as TEAM_MODE and any nonzero mode as FREE_MODE. The byte written is
        // mode itself.
        GameHelper.LogDebugMessage("GUI M - CHANGE_MODE: " + ((mode != 0) ? "FREE_MODE" : "TEAM_MODE"));
    }


    public void SendStringCommand41(string text)
    {
        // Opcode -41 carries a string. SendRequestIcon puts a short on the same opcode.
        Packet packet = new Packet(-41);
        try
        {
            packet.WriterForData().WriteUtf8String(text);
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
    }


    public void SendBullId(short id)
    {
        GameHelper.LogDebugMessage("GET BULL ID " + id.ToString());
        Packet packet = null;
        try
        {
            // Opcode -40 carries the id as a short.
            packet = new Packet(-40);
            packet.WriterForData().WriteTruncatedInt16(id);
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    public void SendCommandTwoBytes(sbyte action, sbyte first, sbyte second)
    {
        Packet packet = new Packet(-12);
        try
        {
            packet.WriterForData().WriteByte(action);
            // Action 1 adds first and second; any other action sends only the action byte.
            if (action == 1)
            {
                packet.WriterForData().WriteByte(first);
                packet.WriterForData().WriteByte(second);
            }
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        this.connection.RoutePacket(packet);
    }


    public void SendNineStrings(string first, string second, string third, string fourth, string fifth, string sixth, string seventh, string eighth, string ninth)
    {
        Packet packet = null;
        try
        {
            // Opcode 43 carries nine strings in argument order. SendShortCommand43 uses the same
            // opcode with a single short.
            packet = new Packet(43);
            packet.WriterForData().WriteUtf8String(first);
            packet.WriterForData().WriteUtf8String(second);
            packet.WriterForData().WriteUtf8String(third);
            packet.WriterForData().WriteUtf8String(fourth);
            packet.WriterForData().WriteUtf8String(fifth);
            packet.WriterForData().WriteUtf8String(sixth);
            packet.WriterForData().WriteUtf8String(seventh);
            packet.WriterForData().WriteUtf8String(eighth);
            packet.WriterForData().WriteUtf8String(ninth);
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    public void SendTwoBytes(sbyte action, sbyte index)
    {
        Packet packet = null;
        try
        {
            // Opcode -91 carries the action byte, then the index byte.
            packet = new Packet(-91);
            packet.WriterForData().WriteByte(action);
            packet.WriterForData().WriteByte(index);
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    public void SendClanMemberInfo(int clanId)
    {
        GameHelper.LogDebugMessage("MEMBER CLAN " + clanId.ToString());
        Packet packet = null;
        try
        {
            // This int overload sends opcode -105 with the clan id as four bytes and no page byte.
            packet = new Packet(-105);
            packet.WriterForData().WriteInt32(clanId);
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    public void SendFourIntCommand(int first, int second, int third, int fourth)
    {
        Packet packet = new Packet(-65);
        try
        {
            packet.WriterForData().WriteByte(first);
            // A -1 in second, third or fourth leaves that byte out, and the later bytes move up.
            // For example, (3, -1, 5, -1) sends 3, 5, the same body as (3, 5, -1, -1). first is
            // written in every case.
            if (second != -1)
            {
                packet.WriterForData().WriteByte(second);
            }
            if (third != -1)
            {
                packet.WriterForData().WriteByte(third);
            }
            if (fourth != -1)
            {
                packet.WriterForData().WriteByte(fourth);
            }
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
        MessageOverlay.BeginSourceTip();
        packet.Flush();
    }


    public void SendConfirmMenu(sbyte menuId)
    {
        GameHelper.LogDebugMessage("confirme menu=" + menuId.ToString());
        Packet packet = null;
        try
        {
            packet = new Packet(-98);
            // Sub-command 12 then the menu id. SendCommand12 uses sub-command 12 with three bytes
            // after it instead of one.
            packet.WriterForData().WriteByte(12);
            packet.WriterForData().WriteByte(menuId);
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    public void SendBuyGun(sbyte gunId, sbyte type)
    {
        // Opcode 74 carries the gun id, then the type. It is not flushed.
        Packet packet = new Packet(74);
        try
        {
            packet.WriterForData().WriteByte(gunId);
            packet.WriterForData().WriteByte(type);
        }
        catch (Exception ex)
        {
        }
        this.connection.RoutePacket(packet);
        GameHelper.LogDebugMessage("SendM BuyGun " + gunId.ToString());
    }


    public void SendTop(sbyte type)
    {
        // Opcode -57 is routed with no body, then flushed.
        Packet packet = new Packet(-57);
        this.connection.RoutePacket(packet);
        packet.Flush();
        GameHelper.LogDebugMessage("SendM TOP: " + type.ToString());
    }


    public void SendRequestBig()
    {
        GameHelper.LogDebugMessage("REQUEST BIG");
        // Opcode -60 with an empty body, routed and flushed.
        Packet packet = new Packet(-60);
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendIntCommand56(int value)
    {
        // Opcode 56 with value written through WriteByte. It is not flushed.
        Packet packet = new Packet(56);
        try
        {
            packet.WriterForData().WriteByte(value);
        }
        catch (Exception ex)
        {
        }
        this.connection.RoutePacket(packet);
    }


    public void SendRulet(sbyte value)
    {
        // Opcode 110 carries one byte and is not flushed.
        Packet packet = new Packet(110);
        try
        {
            packet.WriterForData().WriteByte(value);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        this.connection.RoutePacket(packet);
        GameHelper.LogDebugMessage("SEND RULET");
    }


    public void SendProviderAgent()
    {
        GameHelper.LogDebugMessage("get provider and agent");
        // Opcode -26 with an empty body, not flushed.
        Packet packet = new Packet(-26);
        this.connection.RoutePacket(packet);
    }


    public void SendShortCommand38(short value)
    {
        // Opcode 38 carries a short, routed and flushed.
        Packet packet = new Packet(38);
        try
        {
            packet.WriterForData().WriteTruncatedInt16(value);
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendGuiMove(short x, short y)
    {
        // Opcode 21 carries x then y as shorts. The packet is routed even if a write threw.
        Packet packet = new Packet(21);
        try
        {
            packet.WriterForData().WriteTruncatedInt16(x);
            packet.WriterForData().WriteTruncatedInt16(y);
        }
        catch (Exception ex)
        {
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
        GameHelper.LogDebugMessage("GUI MOVE: x=" + x.ToString() + " y=" + y.ToString());
    }


    public void SendRequestIcon(int id)
    {
        Packet packet = null;
        try
        {
            GameHelper.LogDebugMessage("REQUEST ICON " + id.ToString());
            // Opcode -41 with id, an int, written through WriteTruncatedInt16. RequestIcon sends
            // its icon requests on opcode 115 instead and checks a local cache first.
            packet = new Packet(-41);
            packet.WriterForData().WriteTruncatedInt16(id);
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    public void SendTradeAction(sbyte action, int playerId, sbyte index, int quantity)
    {
        GameHelper.LogDebugMessage("giao dich action = " + action.ToString());
        Packet packet = null;
        try
        {
            packet = new Packet(-98);
            // Sub-command 9, then the action. Actions 0 and 1 add playerId, action 2 adds index
            // and quantity, and action 4 adds index alone; other actions stop after the action
            // byte. For example, action 2 with index 3 and quantity 50 gives 9, 2, 3, 50, with 50
            // as a four-byte int.
            packet.WriterForData().WriteByte(9);
            packet.WriterForData().WriteByte(action);
            if (action == 0 || action == 1)
            {
                packet.WriterForData().WriteInt32(playerId);
            }
            if (action == 2)
            {
                GameHelper.LogDebugMessage("gui len indxe =" + index.ToString() + " num= " + quantity.ToString());
                packet.WriterForData().WriteByte(index);
                packet.WriterForData().WriteInt32(quantity);
            }
            if (action == 4)
            {
                packet.WriterForData().WriteByte(index);
            }
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    public void SendCommandMinus119()
    {
        // Opcode -119 with an empty body, not flushed.
        Packet packet = new Packet(-119);
        this.connection.RoutePacket(packet);
    }


    public void SendCommand36(string text)
    {
        // Opcode 36 carries one string, routed and flushed.
        Packet packet = new Packet(36);
        try
        {
            packet.WriterForData().WriteUtf8String(text);
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendUserAoBool(sbyte value)
    {
        // Opcode 90 carries one byte and is not flushed.
        Packet packet = new Packet(90);
        try
        {
            packet.WriterForData().WriteByte(value);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        this.connection.RoutePacket(packet);
        GameHelper.LogDebugMessage("userAo");
    }


    public void SendRequestDataAlt()
    {
        GameHelper.LogDebugMessage("REQUEST DATA");
        // Opcode -31, logged with the same text as SendRequestData, which sends -38.
        Packet packet = new Packet(-31);
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendJoinClan(int clanId, sbyte type)
    {
        GameHelper.LogDebugMessage("JOIN CLAN " + clanId.ToString());
        Packet packet = null;
        try
        {
            // Opcode -104 carries the clan id as an int, then the type byte.
            packet = new Packet(-104);
            packet.WriterForData().WriteInt32(clanId);
            packet.WriterForData().WriteByte(type);
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    public void SendEmptyRoomRequest(sbyte type, sbyte roomId, string name)
    {
        GameHelper.LogDebugMessage("request empty room");
        Packet packet = new Packet(-28);
        try
        {
            packet.WriterForData().WriteByte(type);
            // Type 1 adds roomId and type 2 adds name; type 0 and any other type send only the
            // type byte. For example, type 2 sends 2 then the name, and roomId is left out.
            if (type == 1)
            {
                packet.WriterForData().WriteByte(roomId);
            }
            if (type == 2)
            {
                packet.WriterForData().WriteUtf8String(name);
            }
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
        // BeginSourceTip runs between routing and Flush.
        MessageOverlay.BeginSourceTip();
        packet.Flush();
    }


    public void SendCommand12(int first, int second, int third)
    {
        Packet packet = null;
        try
        {
            // Sub-command 12 followed by three bytes taken from the int arguments.
            packet = new Packet(-98);
            packet.WriterForData().WriteByte(12);
            packet.WriterForData().WriteByte(first);
            packet.WriterForData().WriteByte(second);
            packet.WriterForData().WriteByte(third);
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    public void SendListPageRequest(int page)
    {
        GameHelper.LogDebugMessage("request list : page= " + page.ToString());
        // Opcode 30 with page written through WriteByte.
        Packet packet = new Packet(30);
        try
        {
            packet.WriterForData().WriteByte(page);
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendCommand71()
    {
        // Opcode 71 with an empty body, routed and flushed.
        Packet packet = new Packet(71);
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendCommand4Value(sbyte value)
    {
        Packet packet = null;
        try
        {
            // Sub-command 4, then value.
            packet = new Packet(-98);
            packet.WriterForData().WriteByte(4);
            packet.WriterForData().WriteByte(value);
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    public void SendCommand17Arrays(sbyte type, sbyte count, int[] ids, sbyte[] values)
    {
        Packet packet = new Packet(17);
        try
        {
            // Type 0 writes the type, the count, then count pairs of an int id and a byte value;
            // type 1 writes only the type. Any other type writes nothing, so an empty opcode 17
            // body goes out, the same packet SendCommand17 sends. For type 0, ids and values each
            // need at least count entries.
            if (type == 0)
            {
                packet.WriterForData().WriteByte(type);
                packet.WriterForData().WriteByte(count);
                GameHelper.LogDebugMessage("Num= " + count.ToString());
                for (int i = 0; i < (int)count; i++)
                {
                    packet.WriterForData().WriteInt32(ids[i]);
                    packet.WriterForData().WriteByte(values[i]);
                    GameHelper.LogDebugMessage("ID= " + ids[i].ToString());
                }
            }
            if (type == 1)
            {
                packet.WriterForData().WriteByte(type);
            }
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        this.connection.RoutePacket(packet);
    }


    public void SendLuckyGift(sbyte id)
    {
        GameHelper.LogDebugMessage("Send Lucky Gift");
        // Opcode -17 carries the id byte.
        Packet packet = new Packet(-17);
        try
        {
            packet.WriterForData().WriteByte(id);
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendNpcId(int npcId)
    {
        GameHelper.LogDebugMessage("npc id" + npcId.ToString());
        Packet packet = null;
        try
        {
            // Sub-command 11, then npcId, an int, written through WriteTruncatedInt16.
            packet = new Packet(-98);
            packet.WriterForData().WriteByte(11);
            packet.WriterForData().WriteTruncatedInt16(npcId);
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    public void SendShopEquip()
    {
        GameHelper.LogDebugMessage("request shop equip");
        // Opcode 103 with an empty body, not flushed.
        Packet packet = new Packet(103);
        this.connection.RoutePacket(packet);
    }


    public void SendStringCommand123(string text)
    {
        // Opcode 123 carries one string.
        Packet packet = new Packet(123);
        try
        {
            packet.WriterForData().WriteUtf8String(text);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        this.connection.RoutePacket(packet);
    }


    public void SendBoolCommand16(bool flag)
    {
        // Opcode 16 carries a bool, routed and flushed.
        Packet packet = new Packet(16);
        try
        {
            packet.WriterForData().WriteBool(flag);
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendSevenSlots(ItemInfo2[] slots)
    {
        Packet packet = new Packet(-66);
        try
        {
            // Exactly seven shorts are written, whatever the array length: a filled slot sends its
            // Owner.Id and a null slot sends -1. An array shorter than seven throws
            // IndexOutOfRangeException, which the IOException handler does not catch, so nothing
            // is routed and the exception reaches the caller after the finally block.
            for (int i = 0; i < 7; i++)
            {
                if (slots[i] != null)
                {
                    packet.WriterForData().WriteTruncatedInt16(slots[i].Owner.Id);
                }
                else
                {
                    packet.WriterForData().WriteTruncatedInt16(-1);
                }
            }
            this.connection.RoutePacket(packet);
            packet.Flush();
        }
        catch (IOException ex)
        {
        }
        finally
        {
            packet.Flush();
        }
        GameHelper.LogDebugMessage("SendM_Ghep hoc");
    }


    public void SendRemoteClan(int playerId, sbyte role)
    {
        GameHelper.LogDebugMessage("REMOTE CLAN id = " + playerId.ToString() + " role= " + role.ToString());
        Packet packet = null;
        try
        {
            // Opcode -110 carries playerId as an int, then the role byte.
            packet = new Packet(-110);
            packet.WriterForData().WriteInt32(playerId);
            packet.WriterForData().WriteByte(role);
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    public void SendDuration(sbyte type, int id)
    {
        GameHelper.LogDebugMessage("Gia han");
        // Opcode -25 carries the type byte, then id as an int.
        Packet packet = new Packet(-25);
        try
        {
            packet.WriterForData().WriteByte(type);
            packet.WriterForData().WriteInt32(id);
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
    }


    public void SendPairArray(sbyte type, int[] ids, short id, sbyte quantity)
    {
        Packet packet = new Packet(104);
        try
        {
            packet.WriterForData().WriteByte(type);
            // Type 1 writes the array length, then each id as an int; type 0 writes id as a short
            // and quantity as a byte; any other type sends only the type byte. For type 1, ids
            // must be non-null, and its Length goes through WriteByte.
            if (type == 1)
            {
                packet.WriterForData().WriteByte(ids.Length);
                for (int i = 0; i < ids.Length; i++)
                {
                    packet.WriterForData().WriteInt32(ids[i]);
                }
            }
            if (type == 0)
            {
                packet.WriterForData().WriteTruncatedInt16(id);
                packet.WriterForData().WriteByte(quantity);
            }
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        this.connection.RoutePacket(packet);
    }


    public void SendKick(int playerId)
    {
        // Opcode 11 carries playerId as an int.
        Packet packet = new Packet(11);
        try
        {
            packet.WriterForData().WriteInt32(playerId);
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
        packet.Flush();
        GameHelper.LogDebugMessage("SendM Kick: ID" + playerId.ToString());
    }


    public void SendShortCommand115(short value)
    {
        // Opcode -115 carries a short and is not flushed.
        Packet packet = new Packet(-115);
        try
        {
            packet.WriterForData().WriteTruncatedInt16(value);
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
    }


    public void SendCommand8(int first, int second)
    {
        Packet packet = null;
        try
        {
            // Sub-command 8, then first written as a byte.
            packet = new Packet(-98);
            packet.WriterForData().WriteByte(8);
            packet.WriterForData().WriteByte(first);
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    public void RequestIcon(short iconId)
    {
        // Ids 0 and -1 return at once, with no cache lookup and no request.
        if (iconId == 0 || iconId == -1)
        {
            return;
        }
        // If GameMain.DataStore already holds the icon, it is passed with its id to
        // ServerMessageHandler.OnDetailRequest and no packet is built. Only a cache miss reaches
        // the opcode 115 request below.
        if (GameMain.DataStore.HasIcon(iconId))
        {
            GameHelper.LogDebugMessage("tim thay icon");
            Texture2 icon = GameMain.DataStore.GetIcon(iconId);
            ServerMessageHandler.GetInstance().OnDetailRequest(iconId, icon);
            return;
        }
        GameHelper.LogDebugMessage("request icon");
        Packet packet = new Packet(115);
        try
        {
            packet.WriterForData().WriteTruncatedInt16(iconId);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        this.connection.RoutePacket(packet);
    }


    public void SendTabPage(sbyte tab, sbyte page)
    {
        GameHelper.LogDebugMessage("request tab " + tab.ToString() + " page= " + page.ToString());
        // Opcode -43 carries the tab, then the page. BeginSourceTip runs inside the try after
        // routing, so a routing exception skips it, while Flush runs in finally either way.
        Packet packet = new Packet(-43);
        try
        {
            packet.WriterForData().WriteByte(tab);
            packet.WriterForData().WriteByte(page);
            this.connection.RoutePacket(packet);
            MessageOverlay.BeginSourceTip();
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    public void SendCommandMinus67()
    {
        Packet packet = null;
        try
        {
            // Opcode -67 with an empty body, created and routed inside the try.
            packet = new Packet(-67);
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    public void SendShortCommand43(short value)
    {
        // Opcode 43 carries a short and is not flushed.
        Packet packet = new Packet(43);
        try
        {
            packet.WriterForData().WriteTruncatedInt16(value);
        }
        catch (IOException ex)
        {
        }
        this.connection.RoutePacket(packet);
    }


    public void SendCommand121Byte(sbyte value)
    {
        Packet packet = null;
        try
        {
            // Opcode 121 carries one byte.
            packet = new Packet(121);
            packet.WriterForData().WriteByte(value);
            this.connection.RoutePacket(packet);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        finally
        {
            packet.Flush();
        }
    }


    public void SendCommand46()
    {
        // Opcode -46 carries a single 0. BeginSourceTip follows routing, and no Flush is called.
        Packet packet = new Packet(-46);
        try
        {
            packet.WriterForData().WriteByte(0);
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        this.connection.RoutePacket(packet);
        MessageOverlay.BeginSourceTip();
    }
}
