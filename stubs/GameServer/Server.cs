// Stands in for the game server: a plain console server on loopback that serves one player (the
// host), holds him, his rooms and the other areas' data in data.json beside it, answers each request
// from that state and runs the table on timers. Protocol: README "Messages".
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

public partial class StandInServer
{
    /// <summary>One client connection.</summary>
    public class Session
    {
        public readonly int Id;
        private readonly TcpClient client;
        private readonly NetworkStream stream;
        private readonly object writeLock = new object();

        public Session(int id, TcpClient client)
        {
            Id = id;
            this.client = client;
            stream = client.GetStream();
        }

        public Stream Stream
        {
            get { return stream; }
        }

        public void Send(MessageDate m)
        {
            byte[] bytes = m.ToBytes();
            lock (writeLock)
            {
                try
                {
                    stream.Write(bytes, 0, bytes.Length);
                }
                catch (Exception)
                {
                    // the client is gone; its reader ends the session
                }
            }
        }

        public void Close()
        {
            client.Close();
        }
    }

    /// <summary>The player (data.json "player"): his record, coins and what the login tells the client.</summary>
    public class PlayerData
    {
        public int Uid = 10001;
        public string Nick = "player";
        public int TouX = 1, Title, ChatLevel, PlayerType, Ip, State;
        public byte Usex = 1, Siteid;
        public long Coin0, Coin2, Coin3, Coin5, Coin6, Coin7;
        public int Wins, Losses;
        public bool IsFull;
        /// <summary>Games counted toward the game-count prize since the last claim.</summary>
        public int Played;
        public bool Trial;
        public int LoginState = 3;
        public int RoomPanelOpt;
        public string RoomPanelTitle = "", RoomPanelUrl = "";
        public bool HideInputPanel, TimePrize;
        /// <summary>The player's sound settings (effects, music), sent after the login.</summary>
        public bool Sound = true, Music = true;
        public int GameId = 1;

        public long GetCoin(int coinType)
        {
            switch (coinType)
            {
                case 0: return Coin0;
                case 2: return Coin2;
                case 3: return Coin3;
                case 5: return Coin5;
                case 6: return Coin6;
                case 7: return Coin7;
            }
            return 0;
        }
    }

    /// <summary>One room (data.json "rooms"): the ROOM row of 2_1.</summary>
    public class RoomData
    {
        public int RoomIndex, RoomId, RoomState, RoomPower = 1, IsFengDing = 1, CoinType;
        public string RoomName = "";
        public bool IsCreate;
        public long MinCoin, MaxCoin, DiJing;
    }

    public static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions
    {
        IncludeFields = true,
        PropertyNameCaseInsensitive = true
    };

    /// <summary>Held while a message or a timer is handled: handlers need no locks of their own.</summary>
    public readonly object Lock = new object();
    public readonly Random Rng;
    /// <summary>The whole data file; each area reads its own keys.</summary>
    public readonly JsonElement Data;
    /// <summary>The one player this server serves.</summary>
    public PlayerData User;
    public List<RoomData> Rooms;
    public readonly List<Session> Sessions = new List<Session>();
    /// <summary>Sees each request before it is handled (tests).</summary>
    public Action<Session, MessageDate> Received;
    /// <summary>Console output of what happens (null = quiet).</summary>
    public Action<string> Log;

    private readonly int requestedPort;
    private TcpListener listener;
    private readonly List<Timer> timers = new List<Timer>();
    private int nextSessionId;
    private volatile bool stopped;

    public StandInServer(int port, int seed, string dataPath)
    {
        requestedPort = port;
        Rng = new Random(seed);
        Data = JsonDocument.Parse(File.ReadAllText(dataPath)).RootElement.Clone();
        User = Load("player", new PlayerData());
        Rooms = Load("rooms", new List<RoomData>());
    }

    public int Port { get; private set; }

    /// <summary>The data file's key read as a T; fallback when it is missing.</summary>
    private T Load<T>(string key, T fallback)
    {
        JsonElement e;
        return Data.TryGetProperty(key, out e) ? e.Deserialize<T>(JsonOptions) : fallback;
    }
    partial void OnLogin(Session s);
    partial void OnDisconnect(Session s);
    partial void HandleHall(Session s, MessageDate m);
    partial void HandleTable(Session s, MessageDate m);

    public void Start()
    {
        listener = new TcpListener(IPAddress.Loopback, requestedPort);
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        Thread accept = new Thread(AcceptLoop);
        accept.IsBackground = true;
        accept.Start();
    }

    public void Stop()
    {
        stopped = true;
        if (listener != null)
        {
            listener.Stop();
        }
        lock (Lock)
        {
            foreach (Timer t in timers)
            {
                t.Dispose();
            }
            timers.Clear();
            foreach (Session s in Sessions)
            {
                s.Close();
            }
            Sessions.Clear();
        }
    }

    private void AcceptLoop()
    {
        while (!stopped)
        {
            TcpClient client;
            try
            {
                client = listener.AcceptTcpClient();
            }
            catch (Exception)
            {
                return;
            }
            client.NoDelay = true;
            Session s = new Session(Interlocked.Increment(ref nextSessionId), client);
            Thread reader = new Thread(() => ReadLoop(s));
            reader.IsBackground = true;
            reader.Start();
        }
    }

    private void ReadLoop(Session s)
    {
        Run(() =>
        {
            Sessions.Add(s);
            Say("session " + s.Id + " connected");
            SendLogin(s);
            SendRoomList(s);
            OnLogin(s);
        });
        try
        {
            MessageDate m;
            while ((m = MessageDate.ReadFrom(s.Stream)) != null)
            {
                MessageDate msg = m;
                Run(() => Dispatch(s, msg));
            }
        }
        catch (Exception)
        {
        }
        Run(() =>
        {
            Sessions.Remove(s);
            Say("session " + s.Id + " closed");
            OnDisconnect(s);
        });
    }

    /// <summary>Runs an action under the lock, as messages and timers are; an exception is logged, not fatal.</summary>
    public void Run(Action a)
    {
        lock (Lock)
        {
            if (stopped)
            {
                return;
            }
            try
            {
                a();
            }
            catch (Exception e)
            {
                Say("error: " + e);
            }
        }
    }

    /// <summary>Runs the action once after the delay, under the lock.</summary>
    public Timer After(double seconds, Action a)
    {
        Timer t = new Timer(_ => Run(a), null, Timeout.Infinite, Timeout.Infinite);
        lock (Lock)
        {
            timers.Add(t);
        }
        t.Change((int)(seconds * 1000), Timeout.Infinite);
        return t;
    }

    public void Broadcast(MessageDate m)
    {
        foreach (Session s in Sessions)
        {
            s.Send(m);
        }
    }

    public void Say(string text)
    {
        if (Log != null)
        {
            Log(text);
        }
    }

    private void Dispatch(Session s, MessageDate m)
    {
        Say("<- " + m.MessageCmd + "_" + m.MessageSCmd + " (" + m.Length + " bytes)" + (m.Length > 0 ? ": " + BitConverter.ToString(m.ToBytes(), 4) : ""));
        if (Received != null)
        {
            Received(s, m);
            m.ResetRead();
        }
        switch (m.MessageCmd)
        {
            case 2:
                HandleHall(s, m);
                break;
            // table requests (4) and the round count (3_5) come only from a player in a room: the
            // tutorial's scripted round sends them from the hall. The totals poll (4_22) is answered,
            // so a player who left during betting is told it closed and stops polling.
            case 3:
                if (m.MessageSCmd == 5 && HallRoom >= 0 && m.ReadInt32() == 1)
                {
                    // a round was scored: it counts toward the game-count prize
                    User.Played++;
                    SendPrize(s, 1, User.Played);
                }
                m.ResetRead();
                HandleTable(s, m);
                break;
            case 4:
                if (HallRoom >= 0 || m.MessageSCmd == 22)
                {
                    HandleTable(s, m);
                }
                break;
            case 5:
                if (m.MessageSCmd == 1)
                {
                    RelayChat(m.ReadByte(), m.ReadInt32(), m.ReadUTf8String(128).TrimEnd('\0'));
                }
                break;
        }
    }

    public static MessageDate Msg(byte cmd, byte scmd)
    {
        return new MessageDate(cmd, scmd);
    }

    /// <summary>Writes the P layout of a player.</summary>
    public static void WritePlayer(MessageDate m, PlayerData p, byte playerIndex)
    {
        m.WriteDate(p.Uid);
        m.WriteDate(p.Nick, 32);
        m.WriteDate(p.TouX);
        m.WriteDate(p.Usex);
        m.WriteDate(p.Title);
        m.WriteDate(p.ChatLevel);
        m.WriteDate(p.PlayerType);
        m.WriteDate(p.Coin0);
        m.WriteDate(p.Coin2);
        m.WriteDate(p.Coin3);
        m.WriteDate(p.Coin5);
        m.WriteDate(p.Coin6);
        m.WriteDate(p.Coin7);
        m.WriteDate(p.Wins);
        m.WriteDate(p.Losses);
        m.WriteDate(p.Ip);
        m.WriteDate(p.State);
        m.WriteDate(p.Siteid);
        m.WriteDate((byte)(p.IsFull ? 1 : 0));
        m.WriteDate(playerIndex);
    }

    public void SendLogin(Session s)
    {
        PlayerData p = User;
        MessageDate m = Msg(1, 1);
        m.WriteDate(1);
        WritePlayer(m, p, 0);
        m.WriteDate(p.LoginState);
        m.WriteDate((byte)(p.Trial ? 1 : 0));
        m.WriteDate((int)DateTimeOffset.UtcNow.ToUnixTimeSeconds());
        m.WriteDate(p.RoomPanelOpt);
        m.WriteDate(p.RoomPanelTitle, 128);
        m.WriteDate(p.RoomPanelUrl, 128);
        m.WriteDate((byte)(p.HideInputPanel ? 1 : 0));
        m.WriteDate((byte)(p.TimePrize ? 1 : 0));
        m.WriteDate(p.GameId);
        s.Send(m);
        for (int type = 1; type <= 2; type++)
        {
            MessageDate sound = Msg(1, 3);
            sound.WriteDate(type);
            sound.WriteDate((byte)((type == 1 ? p.Sound : p.Music) ? 1 : 0));
            sound.WriteDate(BitConverter.SingleToInt32Bits(1f));
            s.Send(sound);
        }
    }

    public void SendRoomList(Session s)
    {
        MessageDate m = Msg(2, 1);
        m.WriteDate((byte)Rooms.Count);
        foreach (RoomData r in Rooms)
        {
            m.WriteDate(r.RoomIndex);
            m.WriteDate(r.RoomId);
            m.WriteDate(r.RoomName, 32);
            m.WriteDate(r.RoomState);
            m.WriteDate(r.RoomPower);
            m.WriteDate(r.IsFengDing);
            m.WriteDate((byte)(r.IsCreate ? 1 : 0));
            m.WriteDate(r.CoinType);
            m.WriteDate(r.MinCoin);
            m.WriteDate(r.MaxCoin);
            m.WriteDate(r.DiJing);
        }
        s.Send(m);
    }

    /// <summary>event_Desk: 1 arrived, 2 game entered, 4 left, 5 chat.</summary>
    public void SendDesk(Session s, int type, string desc)
    {
        MessageDate m = Msg(3, 2);
        m.WriteDate(type);
        m.WriteDate(desc, 128);
        s.Send(m);
    }

    /// <summary>event_DeskPlayerChangeInfo for the session's own player (type 1 = coins).</summary>
    public void SendPlayerChange(Session s, int type)
    {
        MessageDate m = Msg(3, 3);
        WritePlayer(m, User, 0);
        m.WriteDate(type);
        s.Send(m);
    }

    public void SendPrize(Session s, int type, int num)
    {
        MessageDate m = Msg(2, 51);
        m.WriteDate(type);
        m.WriteDate(num);
        s.Send(m);
    }

    /// <summary>A chat line from the player to everyone: event_Chat (5_2) and event_MoreChat (5_3).</summary>
    public void RelayChat(byte type2, int frmId, string text)
    {
        PlayerData p = User;
        MessageDate chat = Msg(5, 2);
        chat.WriteDate(3);
        chat.WriteDate((int)type2);
        chat.WriteDate((int)p.Siteid);
        chat.WriteDate(frmId);
        chat.WriteDate(text, 128);
        Broadcast(chat);
        Broadcast(MoreChat(type2, p.Siteid, frmId, p.Uid, p.Nick, text));
    }

    /// <summary>event_MoreChat (5_3): the nick goes as its padded 32-byte field, as bdx_ChatBoxex cuts it at '\0'.</summary>
    private static MessageDate MoreChat(int type2, int siteid, int frmId, int uid, string nick, string text)
    {
        int pad = Math.Max(0, 32 - Encoding.UTF8.GetByteCount(nick));
        MessageDate m = Msg(5, 3);
        m.WriteDate(3);
        m.WriteDate(type2);
        m.WriteDate(siteid);
        m.WriteDate(frmId);
        m.WriteDate(uid);
        m.WriteDate("[ffff00]" + nick + new string('\0', pad) + "[-]" + text, 128);
        return m;
    }
}
