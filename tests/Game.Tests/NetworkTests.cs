/*
 * Tests the client's message layer against a local server that each test starts fresh. The
 * constructor resets the engine loop, starts the server from a data file and connects
 * MessageManage to the port the server reports; Dispose undoes both. Pump plays the per-frame role
 * by feeding queued messages to MessageLogic until a condition holds. The first three tests go
 * over the socket and check that events fire with the server's data. The rest build MessageDate
 * buffers in memory to check the fixed-width string layout and the length-prefixed framing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Xunit;

// The network part: login and a request/reply through the stand-in server, and the rules of the
// wire form (fixed-width strings, framing across reads).
public class NetworkTests : IDisposable
{
    private readonly StandInServer server;

    public NetworkTests()
    {
        UnityEngine.EngineLoop.Reset();
        server = new StandInServer(0, 1, Path.Combine(AppContext.BaseDirectory, "data.json"));
        server.Start();
        // The client connects to server.Port as read after Start, not to the constructor's first
        // argument.
        MessageManage.Connect("127.0.0.1", server.Port);
    }

    public void Dispose()
    {
        MessageManage.Close();
        server.Stop();
    }

    // hands queued messages to MessageLogic, as GameStart does each frame, until done() or 5 s
    private static void Pump(Func<bool> done)
    {
        DateTime end = DateTime.Now.AddSeconds(5);
        // done() is asked again after the loop, so a timeout fails the test with "timed out"
        // rather than returning quietly.
        while (!done() && DateTime.Now < end)
        {
            MessageDate m;
            // Every queued message is dispatched before done() is checked again, so several
            // replies that arrive together are all handled in order.
            while (MessageManage.TryGetMessage(out m))
            {
                MessageLogic.getInstance().OnMessage(m);
            }
            Thread.Sleep(5);
        }
        Assert.True(done(), "timed out");
    }

    [Fact]
    public void LoginReachesEventAndFillsLocalPlayer()
    {
        int ret = 0;
        Player got = null;
        Event_LoginGame h = (r, p) => { ret = r; got = p; };
        MessageLogic.event_LoginGame += h;
        try
        {
            // The test sends nothing itself; the login reply has to follow from the connection
            // made in the constructor.
            Pump(() => got != null);
        }
        finally
        {
            // The event is static, so the handler is removed even on failure; otherwise it would
            // keep firing in later tests.
            MessageLogic.event_LoginGame -= h;
        }
        StandInServer.PlayerData u = server.User;
        Assert.Equal(1, ret);
        Assert.Same(Desk.Players[0], got);
        Assert.Equal(u.Uid, Desk.Players[0].Uid);
        Assert.Equal(u.Nick, Desk.Players[0].shortNick);
        Assert.Equal(u.Coin0, Desk.Players[0].GetCoin(0));
        Assert.Equal(u.Coin2, Desk.Players[0].m_Coin2);
        Assert.Equal(u.Wins, Desk.Players[0].GameWinNum);
        Assert.Equal(u.LoginState, MessageLogic.m_LoginState);
        Assert.Equal(u.Trial, MessageLogic.IsTryPlayer());
    }

    [Fact]
    public void RequestArrivesIntactAndReplyRaisesItsEvent()
    {
        List<string> received = new List<string>();
        server.Received = (s, m) =>
        {
            if (m.MessageCmd == 2 && m.MessageSCmd == 21)
            {
                received.Add("2_21 " + m.ReadInt32() + " " + m.ReadInt32() + " " + m.ReadInt32() + " " + m.Remaining);
            }
            if (m.MessageCmd == 3 && m.MessageSCmd == 5)
            {
                received.Add("3_5 " + m.ReadInt32() + " " + m.Remaining);
            }
        };
        int played = server.User.Played;
        bool arrived = false;
        int prizeType = 0, prizeNum = 0;
        Event_MessageArrivaled raw = m => arrived |= m.MessageCmd == 2 && m.MessageSCmd == 51;
        Event_Prize prize = (t, n) => { prizeType = t; prizeNum = n; };
        MessageLogic.event_MessageArrivaled += raw;
        MessageLogic.event_Prize += prize;
        server.Run(() => server.HallRoom = 0); // rounds are counted only in a room
        try
        {
            MessageLogic.SendMsg_2_21(4, -7, 123456789);
            MessageLogic.SendMsg_3_5(1);
            // The 3_5 request leads to the prize reply. Waiting on a nonzero count assumes the
            // prize number is never 0.
            Pump(() => prizeNum != 0);
        }
        finally
        {
            MessageLogic.event_MessageArrivaled -= raw;
            MessageLogic.event_Prize -= prize;
        }
        // A Remaining of 0 shows that each body held exactly the values written: 12 bytes for 2_21
        // and 4 bytes for 3_5.
        Assert.Equal(new[] { "2_21 4 -7 123456789 0", "3_5 1 0" }, received.ToArray());
        Assert.True(arrived);
        Assert.Equal(1, prizeType);
        // The server counts the round, so the prize number is the earlier Played plus one: Played
        // 5 gives 6.
        Assert.Equal(played + 1, prizeNum);
    }

    [Fact]
    public void ChatRelayKeepsThePaddedNickTheDeskCompares()
    {
        string line = null;
        Event_MoreChat h = (type, type2, site, frm, uid, pmsg) => line = pmsg;
        MessageLogic.event_MoreChat += h;
        try
        {
            // This waits for login to fill Players[0], so the relayed chat carries this player's
            // nick.
            Pump(() => Desk.Players[0].Uid != 0);
            MessageDate m = new MessageDate(5, 1);
            m.WriteDate((byte)1);
            m.WriteDate(0);
            m.WriteDate("hello", 128);
            MessageManage.SendMessage(m);
            Pump(() => line != null);
        }
        finally
        {
            MessageLogic.event_MoreChat -= h;
        }
        // bdx_ChatBoxex: name between "]" and "[-]", cut at '\0', against Players[0].Nick cut at '\0'
        string name = line.Substring(line.IndexOf("]") + 1);
        // The nick is padded with '\0' to a fixed width, so both sides are cut at the first '\0'
        // before they are compared.
        name = name.Substring(0, name.IndexOf('\0'));
        string own = Desk.Players[0].Nick.Substring(0, Desk.Players[0].Nick.IndexOf('\0'));
        Assert.Equal(own, name);
        Assert.EndsWith("[-]hello", line);
    }

    [Fact]
    public void FixedWidthStringIsPaddedOrCutAtAWholeCharacter()
    {
        MessageDate m = new MessageDate(9, 9);
        m.WriteDate("ab", 4);
        m.WriteDate("xy\u20ac", 4); // the euro sign takes 3 bytes: only "xy" fits
        m.WriteDate("toolong", 3);
        m.WriteDate(-2L);
        // The length is 19. "ab" is padded to 4 bytes. "xy" plus the 3-byte euro sign would need 5
        // bytes, so the euro is dropped whole and "xy" is padded to 4. "toolong" is cut to 3
        // bytes. The long takes 8.
        Assert.Equal(4 + 4 + 3 + 8, m.Length);
        Assert.Equal("ab\0\0", m.ReadUTf8String(4));
        Assert.Equal("xy\0\0", m.ReadUTf8String(4));
        Assert.Equal("too", m.ReadUTf8String(3));
        Assert.Equal(-2L, m.ReadInt64());
        // All 19 bytes have been read, so a further read throws rather than returning 0.
        Assert.Throws<InvalidOperationException>(() => m.ReadByte());
    }

    private static byte[] Frames(params MessageDate[] msgs)
    {
        MemoryStream all = new MemoryStream();
        foreach (MessageDate m in msgs)
        {
            byte[] b = m.ToBytes();
            all.Write(b, 0, b.Length);
        }
        return all.ToArray();
    }

    private static MessageDate Sample(byte scmd, int v)
    {
        MessageDate m = new MessageDate(4, scmd);
        m.WriteDate(v);
        m.WriteDate("n", 32);
        return m;
    }

    [Fact]
    public void TwoMessagesInOneReadAreTwoMessages()
    {
        byte[] bytes = Frames(Sample(13, 500), Sample(22, -1));
        // The two-byte little-endian prefix gives 38: one byte each for cmd and scmd, 4 for the
        // int and 32 for the string. The prefix does not count itself.
        Assert.Equal(2 + 4 + 32, bytes[0] | bytes[1] << 8); // cmd, scmd, body
        MemoryStream s = new MemoryStream(bytes);
        MessageDate a = MessageDate.ReadFrom(s), b = MessageDate.ReadFrom(s);
        Assert.Equal(13, a.MessageSCmd);
        Assert.Equal(500, a.ReadInt32());
        Assert.Equal(22, b.MessageSCmd);
        Assert.Equal(-1, b.ReadInt32());
        Assert.Equal(32, b.Remaining);
        // A stream that ends cleanly between messages yields null.
        Assert.Null(MessageDate.ReadFrom(s));
    }

    // gives at most two bytes a read, as a slow connection would
    private class TrickleStream : MemoryStream
    {
        public TrickleStream(byte[] b) : base(b) { }
        public override int Read(byte[] buffer, int offset, int count)
        {
            // Capping each read at 2 bytes forces ReadFrom to loop until the prefix and the body
            // are complete.
            return base.Read(buffer, offset, Math.Min(count, 2));
        }
    }

    [Fact]
    public void MessageSplitAcrossReadsIsJoined()
    {
        TrickleStream s = new TrickleStream(Frames(Sample(50, 123456), Sample(2, 7)));
        MessageDate a = MessageDate.ReadFrom(s);
        Assert.Equal(123456, a.ReadInt32());
        Assert.Equal("n", a.ReadUTf8String(32).TrimEnd('\0'));
        Assert.Equal(7, MessageDate.ReadFrom(s).ReadInt32());
        // a stream that ends inside a message is an error, not a short message
        byte[] cut = Frames(Sample(1, 1));
        // Dropping the last byte leaves the body one byte short.
        Array.Resize(ref cut, cut.Length - 1);
        Assert.Throws<EndOfStreamException>(() => MessageDate.ReadFrom(new TrickleStream(cut)));
    }
}
