// Stands in for the game server's betting table (bdx): the desk snapshot, chip table, prop prices,
// banker queue, and the rounds on timers: banker, dice and deal from a shuffled wall, timed betting
// against the player's coins, reveal, and each pot settled against the banker by the tiles' points.
using System;
using System.Collections.Generic;

public partial class StandInServer
{
    /// <summary>Multiplies every round phase (tests shorten the rounds with it).</summary>
    public static double TableTimeScale = 1.0;
    public const double BankerDelay = 2, DealTime = 8, RevealDelay = 1, RevealTime = 11, NextRoundDelay = 6;

    /// <summary>A banker or a queued applicant that is not the player (uid above 2e9).</summary>
    public class BotData
    {
        public int Uid;
        public string Nick = "";
        public int TouX = 1;
        public long Coin0, Coin6;
    }

    /// <summary>data.json "table".</summary>
    public class TableData
    {
        public long Threshold = 50000;
        public byte BetSeconds = 10;
        public List<int[]> Chips = new List<int[]>();
        public int[] Prices = { 500, 1000, 2000 };
        public List<BotData> Bots = new List<BotData>();
        public int[] BotBets = { 100, 500, 1000 };
        /// <summary>What a bot banker says when betting opens, one a round in turn.</summary>
        public string[] Lines = { };
    }

    public TableData Table;
    /// <summary>Server state byte of 4_2 (bdx_GameState values).</summary>
    public byte TableState = bdx_GameState.Init;
    public Session TableSession;
    public BotData Banker;
    public bool PlayerIsBanker;
    public readonly List<BotData> Queue = new List<BotData>();
    public bool PlayerQueued, StepDown;
    public byte Round;
    public readonly long[] PotTotal = new long[3], PlayerStake = new long[3];
    /// <summary>Tiles by seat code: 0 the banker's hand, 1..3 the pots.</summary>
    public readonly byte[][] Hands = new byte[4][];
    private readonly List<byte> wall = new List<byte>();
    private bool tableRunning;
    private DateTime betEnd;

    partial void HandleTable(Session s, MessageDate m)
    {
        if (Table == null)
        {
            Table = Load("table", new TableData());
            // the bank stays empty until the first round takes a bot from the queue
            Queue.AddRange(Table.Bots);
        }
        if (m.MessageCmd == 3)
        {
            if (m.MessageSCmd == 1)
            {
                // 1 sits down (ready), 2 stands up from the desk
                byte type = m.ReadByte();
                User.State = type == 1 ? GameState.GameState_Prepare : GameState.GameState_Desk;
                PlayerQueued &= type == 1;
                TableSession = type == 1 ? s : null;
                SendPlayerChange(s, 1);
            }
            return;
        }
        switch (m.MessageSCmd)
        {
            case 1:
                MessageDate ready = Msg(4, 1);
                ready.WriteDate(User.Siteid);
                ready.WriteDate(m.ReadByte());
                s.Send(ready);
                break;
            case 2:
                TableSession = s;
                SendSnapshot(s);
                SendPlayerChange(s, 1);
                if (!tableRunning)
                {
                    tableRunning = true;
                    Later(BankerDelay, NextRound);
                }
                break;
            case 3:
                SendBanker(s);
                break;
            case 4:
                QueueRequest(s, m.ReadByte());
                break;
            case 5:
                // the banker stays: a step-down asked for is called off (4_5 back would clear his table)
                StepDown &= !(PlayerIsBanker && m.ReadByte() == 1);
                break;
            case 13:
                Bet(s, m.ReadByte(), m.ReadInt32(), m.ReadByte());
                break;
            case 22:
                // a player who left gets "closed" and nothing to draw, so his polling ends
                s.Send(Totals(Seated));
                break;
            case 30:
                ThrowProp(s, m.ReadByte());
                break;
            case 32:
                MessageDate prices = Msg(4, 32);
                prices.WriteDate((byte)Table.Prices.Length);
                for (int i = 0; i < Table.Prices.Length; i++)
                {
                    prices.WriteDate((byte)i);
                    prices.WriteDate(Table.Prices[i]);
                }
                s.Send(prices);
                break;
            case 33:
                MessageDate chips = Msg(4, 33);
                chips.WriteDate((byte)Table.Chips.Count);
                foreach (int[] row in Table.Chips)
                {
                    chips.WriteDate(row[0]);
                    chips.WriteDate(row[1]);
                    chips.WriteDate((byte)row[2]);
                    chips.WriteDate((byte)row[3]);
                    chips.WriteDate((byte)row[4]);
                }
                chips.WriteDate(User.Coin3);
                s.Send(chips);
                break;
        }
    }

    private void Later(double seconds, Action a)
    {
        After(seconds * TableTimeScale, a);
    }

    /// <summary>The player sits at the table: joined it (4_2) and still in the room (the hall's HallRoom).</summary>
    private bool Seated
    {
        get { return TableSession != null && HallRoom >= 0; }
    }

    private void ToTable(MessageDate m)
    {
        if (Seated)
        {
            TableSession.Send(m);
        }
    }

    private long BankerCoins
    {
        get { return PlayerIsBanker ? User.Coin0 : Banker == null ? 0 : Banker.Coin0; }
    }

    private long BankerLeft
    {
        get { return BankerCoins - PotTotal[0] - PotTotal[1] - PotTotal[2]; }
    }

    private bool Betting
    {
        get { return TableState == bdx_GameState.SEND_TARGET_CARD; }
    }

    /// <summary>4_2: the desk as it stands, so a player joining mid-round sees its tiles, bar and stakes.</summary>
    public void SendSnapshot(Session s)
    {
        MessageDate m = Msg(4, 2);
        m.WriteDate(Table.Threshold);
        m.WriteDate(TableState);
        m.WriteDate(PlayerIsBanker ? User.Uid : Banker == null ? 0 : Banker.Uid);
        m.WriteDate(Round);
        bool dealt = TableState >= bdx_GameState.SEND_TARGET_CARD && TableState != bdx_GameState.WAIT_TO_SHUIPAO;
        bool shown = TableState == bdx_GameState.WAIT_TO_SUANFEN;
        m.WriteDate((byte)(dealt ? 4 : 0));
        for (int seat = 0; dealt && seat < 4; seat++)
        {
            m.WriteDate((byte)seat);
            m.WriteDate(shown ? Hands[seat][0] : (byte)0);
            m.WriteDate(shown ? Hands[seat][1] : (byte)0);
        }
        int left = Betting ? Math.Max(1, (int)(betEnd - DateTime.Now).TotalSeconds) : 0;
        m.WriteDate(Table.BetSeconds);
        m.WriteDate((byte)left);
        m.WriteDate(BankerCoins);
        m.WriteDate(BankerLeft);
        m.WriteDate((byte)3);
        for (int p = 0; p < 3; p++)
        {
            m.WriteDate(PotTotal[p]);
            m.WriteDate(PlayerStake[p]);
        }
        s.Send(m);
        if (Banker != null || PlayerIsBanker)
        {
            SendBanker(s);
        }
    }

    /// <summary>4_3: the banker's record.</summary>
    public void SendBanker(Session s)
    {
        MessageDate m = Msg(4, 3);
        m.WriteDate((byte)(PlayerIsBanker ? User.Siteid : 1));
        if (PlayerIsBanker)
        {
            PlayerData p = User;
            WriteBanker(m, p.Uid, p.Nick, p.TouX, p.Coin0, p.Coin5, p.Coin3, p.Coin6, p.Wins, p.Losses);
        }
        else if (Banker != null)
        {
            WriteBanker(m, Banker.Uid, Banker.Nick, Banker.TouX, Banker.Coin0, 0, 0, Banker.Coin6, 0, 0);
        }
        else
        {
            WriteBanker(m, 0, "", 0, 0, 0, 0, 0, 0, 0);
        }
        s.Send(m);
    }

    private static void WriteBanker(MessageDate m, int uid, string nick, int touX, long c0, long c5, long c3, long c6, int wins, int losses)
    {
        m.WriteDate(uid);
        m.WriteDate(nick, 32);
        m.WriteDate(touX);
        m.WriteDate((byte)1);
        m.WriteDate(0);
        m.WriteDate(0);
        m.WriteDate(0);
        m.WriteDate(c0);
        m.WriteDate(c5);
        m.WriteDate(c3);
        m.WriteDate(c6);
        m.WriteDate(wins);
        m.WriteDate(losses);
        m.WriteDate(0L);
        m.WriteDate(0);
    }

    /// <summary>4_4 request: 0 the list, 1 apply (coins above the threshold), 2 cancel (a banker steps down).</summary>
    private void QueueRequest(Session s, byte type)
    {
        byte ret = 1;
        if (type == bdx_LbType.SUANYUANSHA)
        {
            ret = (byte)(!PlayerQueued && !PlayerIsBanker && User.Coin0 > Table.Threshold ? 1 : 0);
            PlayerQueued |= ret == 1;
        }
        else if (type == bdx_LbType.YUANSHA)
        {
            StepDown = PlayerIsBanker;
            ret = (byte)(PlayerQueued || PlayerIsBanker ? 1 : 0);
            PlayerQueued = false;
        }
        MessageDate m = Msg(4, 4);
        m.WriteDate(ret);
        m.WriteDate(type);
        m.WriteDate((byte)0);
        m.WriteDate((byte)(Queue.Count + (PlayerQueued ? 1 : 0)));
        foreach (BotData b in Queue)
        {
            m.WriteDate(b.Nick, 32);
            m.WriteDate(b.Uid);
            m.WriteDate(b.Coin0);
        }
        if (PlayerQueued)
        {
            m.WriteDate(User.Nick, 32);
            m.WriteDate(User.Uid);
            m.WriteDate(User.Coin0);
        }
        s.Send(m);
    }

    /// <summary>The next round: a new banker if due, then dice and the deal (a new wall on round 0).</summary>
    public void NextRound()
    {
        bool playerTakes = PlayerQueued && User.Coin0 > Table.Threshold;
        bool due = PlayerIsBanker ? StepDown || User.Coin0 <= Table.Threshold : Banker == null || Banker.Coin0 <= Table.Threshold;
        if (due || playerTakes)
        {
            if (PlayerIsBanker && Seated)
            {
                MessageDate back = Msg(4, 5);
                back.WriteDate((byte)2);
                TableSession.Send(back);
            }
            if (Banker != null)
            {
                Queue.Add(Banker);
            }
            PlayerIsBanker = playerTakes;
            PlayerQueued = false;
            StepDown = false;
            Banker = playerTakes ? null : TakeBot();
            Round = 0;
            if (Seated)
            {
                SendBanker(TableSession);
            }
        }
        if (Round == 0)
        {
            wall.Clear();
            for (int i = 0; i < 40; i++)
            {
                wall.Add(i < 36 ? (byte)(32 + i / 4) : (byte)7);
            }
            for (int i = wall.Count - 1; i > 0; i--)
            {
                int j = Rng.Next(i + 1);
                byte t = wall[i];
                wall[i] = wall[j];
                wall[j] = t;
            }
        }
        byte d1 = (byte)Rng.Next(1, 7), d2 = (byte)Rng.Next(1, 7);
        // the hands are dealt from the wall in the order the client deals them: from seat die 1 on
        for (int i = 0; i < 4; i++)
        {
            Hands[(d1 + i) % 4] = new byte[] { wall[0], wall[1] };
            wall.RemoveRange(0, 2);
        }
        Array.Clear(PotTotal, 0, 3);
        Array.Clear(PlayerStake, 0, 3);
        TableState = bdx_GameState.S_FAPAI;
        MessageDate m = Msg(4, 11);
        m.WriteDate(Round);
        m.WriteDate(BankerCoins);
        m.WriteDate((byte)2);
        m.WriteDate(d1);
        m.WriteDate(d2);
        ToTable(m);
        Later(DealTime, OpenBetting);
    }

    private BotData TakeBot()
    {
        BotData b = Queue.Count > 0 ? Queue[0] : Table.Bots[0];
        Queue.Remove(b);
        if (b.Coin0 <= Table.Threshold)
        {
            b.Coin0 = Table.Threshold * 20;
        }
        return b;
    }

    private void OpenBetting()
    {
        TableState = bdx_GameState.SEND_TARGET_CARD;
        betEnd = DateTime.Now.AddSeconds(Table.BetSeconds * TableTimeScale);
        MessageDate m = Msg(4, 12);
        m.WriteDate((byte)0);
        m.WriteDate(Table.BetSeconds);
        ToTable(m);
        if (Banker != null && Table.Lines.Length > 0)
        {
            // the bot banker's chat line shows in his bubble
            ToTable(MoreChat(1, 1, 0, Banker.Uid, Banker.Nick, Table.Lines[Round % Table.Lines.Length]));
        }
        for (int i = 1; i < Table.BetSeconds; i++)
        {
            Later(i, BotBet);
        }
        Later(Table.BetSeconds, CloseBetting);
    }

    /// <summary>Other players' bets: a chip on a random pot, while the banker covers it.</summary>
    private void BotBet()
    {
        int pot = Rng.Next(3);
        int val = Table.BotBets[Rng.Next(Table.BotBets.Length)];
        if (Betting && BankerLeft >= val)
        {
            PotTotal[pot] += val;
        }
    }

    /// <summary>4_13: accepted while betting is open, the player is not the banker, and both the player's
    /// coins and the banker's cover hold it; past them it is refused (TIAN). The stake leaves the coins at once (3_3).</summary>
    private void Bet(Session s, byte pot, int val, byte coinunit)
    {
        byte type = 0;
        if (Betting && !PlayerIsBanker && pot >= 1 && pot <= 3 && val > 0)
        {
            type = val <= User.Coin0 && val <= BankerLeft ? bdx_PlayerXiazhuType.SUCCESS : bdx_PlayerXiazhuType.TIAN;
        }
        if (type == bdx_PlayerXiazhuType.SUCCESS)
        {
            PotTotal[pot - 1] += val;
            PlayerStake[pot - 1] += val;
            User.Coin0 -= val;
        }
        MessageDate m = Msg(4, 13);
        m.WriteDate(type);
        m.WriteDate(pot);
        m.WriteDate(val);
        m.WriteDate(coinunit);
        m.WriteDate(pot >= 1 && pot <= 3 ? PotTotal[pot - 1] : 0L);
        m.WriteDate(BankerLeft);
        s.Send(m);
        if (type == bdx_PlayerXiazhuType.SUCCESS)
        {
            SendPlayerChange(s, 1);
        }
    }

    /// <summary>4_22: 1 while betting is open, 0 after; the pot totals and the banker's cover left (zeros
    /// for a player not at the table).</summary>
    private MessageDate Totals(bool seated)
    {
        MessageDate m = Msg(4, 22);
        m.WriteDate((byte)(Betting && seated ? 1 : 0));
        m.WriteDate((byte)3);
        for (int p = 0; p < 3; p++)
        {
            m.WriteDate(seated ? PotTotal[p] : 0L);
        }
        m.WriteDate(seated ? BankerLeft : 0L);
        return m;
    }

    private void CloseBetting()
    {
        TableState = bdx_GameState.SEND_CARD_BACK;
        ToTable(Totals(true));
        Later(RevealDelay, Reveal);
    }

    private void Reveal()
    {
        TableState = bdx_GameState.WAIT_TO_SUANFEN;
        MessageDate m = Msg(4, 23);
        m.WriteDate((byte)4);
        for (int seat = 0; seat < 4; seat++)
        {
            m.WriteDate((byte)seat);
            m.WriteDate(Hands[seat][0]);
            m.WriteDate(Hands[seat][1]);
        }
        ToTable(m);
        Later(RevealTime, Settle);
    }

    /// <summary>The point rule bdx_Xiazupai shows: a pair 12, a 2 with an 8 11, else the sum mod 10
    /// (tile 32..40 is 1..9, tile 7 is 10).</summary>
    public static int Points(byte a, byte b)
    {
        int x = a > 31 ? a - 31 : a == 7 ? 10 : 0, y = b > 31 ? b - 31 : b == 7 ? 10 : 0;
        if (x == y)
        {
            return 12;
        }
        return x + y == 10 && (x == 2 || y == 2) ? 11 : (x + y) % 10;
    }

    /// <summary>4_50: each pot against the banker (a tie goes to the banker), paid one to one; then the
    /// player's rows, seen from the player (1 = won), and the new coins (3_3).</summary>
    private void Settle()
    {
        int bank = Points(Hands[0][0], Hands[0][1]);
        long net = 0, bankerNet = 0;
        bool[] potWins = new bool[3];
        MessageDate m = Msg(4, 50);
        m.WriteDate((byte)3);
        for (int p = 0; p < 3; p++)
        {
            potWins[p] = Points(Hands[p + 1][0], Hands[p + 1][1]) > bank;
            bankerNet += potWins[p] ? -PotTotal[p] : PotTotal[p];
            m.WriteDate((byte)(potWins[p] ? 2 : 1));
            m.WriteDate(PotTotal[p]);
            m.WriteDate(PotTotal[p]);
        }
        m.WriteDate((byte)3);
        for (int p = 0; p < 3; p++)
        {
            bool won = PlayerIsBanker ? !potWins[p] : potWins[p] && PlayerStake[p] > 0;
            long amount = PlayerIsBanker ? PotTotal[p] : PlayerStake[p];
            net += won ? amount : -amount;
            m.WriteDate((byte)(won ? 1 : 2));
            m.WriteDate(amount);
            m.WriteDate(amount);
        }
        ToTable(m);
        if (PlayerIsBanker)
        {
            net = bankerNet;
        }
        else if (Banker != null)
        {
            Banker.Coin0 += bankerNet;
        }
        // the stakes were taken when placed: they come back with the winnings
        long back = net + PlayerStake[0] + PlayerStake[1] + PlayerStake[2];
        User.Coin0 += back;
        User.Wins += net > 0 ? 1 : 0;
        User.Losses += net < 0 ? 1 : 0;
        if (Seated && back != 0)
        {
            SendPlayerChange(TableSession, 1);
        }
        TableState = bdx_GameState.WAIT_TO_SHUIPAO;
        Round = (byte)((Round + 1) % 5);
        Later(NextRoundDelay, NextRound);
    }

    /// <summary>4_30: a prop's price is taken from the player's coins, and its throw shown to the desk (4_31).</summary>
    private void ThrowProp(Session s, byte type)
    {
        int price = type < Table.Prices.Length ? Table.Prices[type] : 0;
        bool paid = price > 0 && User.Coin0 >= price;
        MessageDate m = Msg(4, 30);
        m.WriteDate(paid ? bdx_JDType.SENDWINCOIN : (byte)0);
        m.WriteDate((byte)0);
        m.WriteDate(paid ? price : 0);
        s.Send(m);
        if (paid)
        {
            User.Coin0 -= price;
            MessageDate thrown = Msg(4, 31);
            thrown.WriteDate(type);
            thrown.WriteDate(User.Nick, 32);
            Broadcast(thrown);
            SendPlayerChange(s, 1);
        }
    }
}
