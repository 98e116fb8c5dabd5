// Stands in for the game server's hall: rooms (enter, leave, details), the safe box, relief, the
// game-count prize, the award catalogue, achievements and matches, from data.json ("awards",
// "achievements", "matches", "safebox") and the player state of Server.cs.
// Hall messages beyond README "Messages" (all cmd 2): 2_12 room details (sent after login),
// 2_21 S→C match info, 2_30 S→C relief result, 2_40 password check, 2_41 deposit, 2_42 withdraw,
// 2_43 change password, 2_60 C→S achievements request, 2_61 award list, 2_62 balances (reply 3_3).
using System;
using System.Collections.Generic;
using System.Text.Json;

public partial class StandInServer
{
    public class CoinData
    {
        public int CoinType;
        public long CoinNum;
    }

    public class AwardItem
    {
        public int Id, Tab, Type;
        public long Cost;
        public string Name = "", Img = "";
    }

    /// <summary>data.json "awards": the catalogue, the game-count prize and the relief rule.</summary>
    public class AwardsData
    {
        public int Games = 5;
        public List<CoinData> GamePrize = new List<CoinData>();
        public long ReliefBelow = 1000, ReliefCoins = 5000, ReliefTickets = 1;
        public List<AwardItem> Items = new List<AwardItem>();
    }

    /// <summary>data.json "achievements": progress is the player's wins, games or gold ("of"), or a kept val.</summary>
    public class AchieveData
    {
        public int Id, Val;
        public string Of = "";
    }

    /// <summary>data.json "matches": startIn is seconds after the server started.</summary>
    public class MatchData
    {
        public int Type, BsIndex, Id, StartIn, ApplyNum, MaxNum, Applied;
        public string Name = "";
        public List<CoinData> Fee = new List<CoinData>(), Award = new List<CoinData>(), Extra = new List<CoinData>();
    }

    public AwardsData Awards;
    public List<AchieveData> Achievements;
    public List<MatchData> Matches;
    public string SafePwd = "";
    /// <summary>RoomIndex of the room the player is in; -1 in the hall.</summary>
    public int HallRoom = -1;
    private Session hallSession;
    private int hallStart;
    private bool hallLoaded;

    private void LoadHall()
    {
        if (hallLoaded)
        {
            return;
        }
        hallLoaded = true;
        Awards = Load("awards", new AwardsData());
        Achievements = Load("achievements", new List<AchieveData>());
        Matches = Load("matches", new List<MatchData>());
        JsonElement box;
        if (Data.TryGetProperty("safebox", out box) && box.TryGetProperty("password", out box))
        {
            SafePwd = box.GetString();
        }
        hallStart = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    /// <summary>After the room list: the game count (2_51) and each room's details (2_12), worked out from its row.</summary>
    partial void OnLogin(Session s)
    {
        LoadHall();
        if (User.Played > 0)
        {
            // the games already counted toward the game-count prize (the login shows 0)
            SendPrize(s, 1, User.Played);
        }
        foreach (RoomData r in Rooms)
        {
            MessageDate m = Msg(2, 12);
            m.WriteDate(r.RoomIndex);
            m.WriteDate((byte)(r.RoomPower * 10));
            for (int i = 0; i < 8; i++)
            {
                m.WriteDate((byte)0);
            }
            m.WriteDate(r.MaxCoin > 0 ? "准入 " + r.MinCoin + " - " + r.MaxCoin + " 金币" : "准入 " + r.MinCoin + " 金币以上", 128);
            m.WriteDate("每局底注 " + r.DiJing + " 金币", 128);
            m.WriteDate(r.IsFengDing == 0 ? "输赢不封顶" : "输赢封顶", 128);
            s.Send(m);
        }
    }

    partial void HandleHall(Session s, MessageDate m)
    {
        LoadHall();
        switch (m.MessageSCmd)
        {
            case 3:
                m.ReadInt32();
                User.IsFull = m.ReadInt32() == 0;
                break;
            case 11: EnterOrLeave(s, m.ReadByte(), m.ReadInt32()); break;
            case 21: SendMatches(s, m.ReadInt32(), m.ReadInt32(), m.ReadInt32()); break;
            case 30: Relief(s); break;
            case 40: s.Send(Reply(40, (byte)(m.ReadUTf8String(32).TrimEnd('\0') == SafePwd ? 1 : 2))); break;
            case 41:
            case 42: SafeMove(s, m.MessageSCmd, m.ReadUTf8String(32).TrimEnd('\0'), m.ReadInt64()); break;
            case 43: ChangePwd(s, m.ReadUTf8String(32).TrimEnd('\0'), m.ReadUTf8String(32).TrimEnd('\0')); break;
            case 50: ClaimPrize(s, m.ReadInt32()); break;
            case 60: SendAchievements(s); break;
            case 61: SendAwards(s); break;
            case 62: SendPlayerChange(s, 1); break;
        }
    }

    private static MessageDate Reply(byte scmd, byte ret)
    {
        MessageDate r = Msg(2, scmd);
        r.WriteDate(ret);
        return r;
    }

    /// <summary>
    /// opt 1 enters (refused when the room is hidden, unknown, taken already or the coins do not
    /// fit), opt 2 leaves (3 only cancels a ready); the reply is followed by the desk arrival (3_2 type 1) or the
    /// departure (3_2 type 4).
    /// </summary>
    private void EnterOrLeave(Session s, byte opt, int roomIndex)
    {
        RoomData room = Rooms.Find(r => r.RoomIndex == roomIndex);
        string refusal = null;
        if (opt == 1)
        {
            long coin = room == null ? 0 : User.GetCoin(room.CoinType);
            if (room == null || room.RoomState < 0)
            {
                refusal = "房间不存在";
            }
            else if (HallRoom >= 0)
            {
                refusal = "您已经在房间里了";
            }
            else if (coin < room.MinCoin)
            {
                refusal = "金币不足 " + room.MinCoin + "，不能进入" + room.RoomName;
            }
            else if (room.MaxCoin > 0 && coin > room.MaxCoin)
            {
                refusal = "金币超过 " + room.MaxCoin + "，不能进入" + room.RoomName;
            }
        }
        MessageDate m = Msg(2, 11);
        m.WriteDate(refusal == null ? 1 : 2);
        m.WriteDate((int)opt);
        m.WriteDate(roomIndex);
        m.WriteDate(room == null ? 0 : room.CoinType);
        m.WriteDate(room == null ? 0 : room.RoomId);
        m.WriteDate((byte)0);
        m.WriteDate(0);
        m.WriteDate(room == null ? 0 : (int)room.DiJing);
        m.WriteDate(refusal ?? "", 128);
        if (opt == 2 && HallRoom >= 0)
        {
            // the coins the table left (props are paid without a 3_3): the hall judges its rooms by them
            SendPlayerChange(s, 1);
        }
        s.Send(m);
        if (refusal != null)
        {
            return;
        }
        bool enter = opt == 1;
        if (opt > 2 || (!enter && HallRoom < 0))
        {
            return;
        }
        HallRoom = enter ? roomIndex : -1;
        hallSession = enter ? s : null;
        SendDesk(s, enter ? 1 : 4, "");
    }

    /// <summary>The seated session is gone: the player leaves the room and the table (a banker steps down).</summary>
    partial void OnDisconnect(Session s)
    {
        if (s == hallSession)
        {
            HallRoom = -1;
            hallSession = null;
        }
        if (s == TableSession)
        {
            TableSession = null;
            PlayerQueued = false;
            StepDown |= PlayerIsBanker;
        }
    }

    /// <summary>matchId 0 asks for every match, else for that one (exists 0 when it is gone).</summary>
    private void SendMatches(Session s, int type, int bsIndex, int matchId)
    {
        foreach (MatchData d in Matches)
        {
            if (matchId == 0 || (d.Type == type && d.BsIndex == bsIndex && d.Id == matchId))
            {
                s.Send(MatchMsg(d.Type, d.BsIndex, d.Id, d));
            }
        }
        if (matchId != 0 && !Matches.Exists(d => d.Type == type && d.BsIndex == bsIndex && d.Id == matchId))
        {
            s.Send(MatchMsg(type, bsIndex, matchId, null));
        }
    }

    private MessageDate MatchMsg(int type, int bsIndex, int id, MatchData d)
    {
        MessageDate m = Msg(2, 21);
        m.WriteDate(type);
        m.WriteDate(bsIndex);
        m.WriteDate(id);
        m.WriteDate((byte)(d == null ? 0 : 1));
        if (d != null)
        {
            m.WriteDate(hallStart + d.StartIn);
            m.WriteDate(d.ApplyNum);
            m.WriteDate(d.MaxNum);
            m.WriteDate((byte)d.Applied);
            m.WriteDate(d.Name, 32);
            foreach (List<CoinData> list in new List<CoinData>[] { d.Fee, d.Award, d.Extra })
            {
                m.WriteDate((byte)list.Count);
                foreach (CoinData c in list)
                {
                    m.WriteDate(c.CoinType);
                    m.WriteDate(c.CoinNum);
                }
            }
        }
        return m;
    }

    /// <summary>Relief: below the threshold and with the tickets it costs, coins are given (2_30: u8 ret 1 given / 2 coins still enough / 3 no tickets, i64 coins given).</summary>
    private void Relief(Session s)
    {
        byte ret = User.Coin0 >= Awards.ReliefBelow ? (byte)2 : User.Coin5 < Awards.ReliefTickets ? (byte)3 : (byte)1;
        MessageDate m = Reply(30, ret);
        m.WriteDate(ret == 1 ? Awards.ReliefCoins : 0L);
        if (ret == 1)
        {
            User.Coin0 += Awards.ReliefCoins;
            User.Coin5 -= Awards.ReliefTickets;
        }
        s.Send(m);
        if (ret == 1)
        {
            SendPlayerChange(s, 1);
        }
    }

    /// <summary>Deposit (41) or withdraw (42): refused on a wrong password (2) or an amount that is not there (3).</summary>
    private void SafeMove(Session s, byte scmd, string pwd, long amount)
    {
        long from = scmd == 41 ? User.Coin0 : User.Coin2;
        byte ret = pwd != SafePwd ? (byte)2 : (amount <= 0 || amount > from) ? (byte)3 : (byte)1;
        if (ret == 1)
        {
            long sign = scmd == 41 ? 1 : -1;
            User.Coin0 -= sign * amount;
            User.Coin2 += sign * amount;
        }
        MessageDate m = Reply(scmd, ret);
        m.WriteDate(User.Coin0);
        m.WriteDate(User.Coin2);
        s.Send(m);
        if (ret == 1)
        {
            SendPlayerChange(s, 1);
        }
    }

    private void ChangePwd(Session s, string oldPwd, string newPwd)
    {
        bool ok = oldPwd == SafePwd && newPwd.Length > 0;
        if (ok)
        {
            SafePwd = newPwd;
        }
        s.Send(Reply(43, (byte)(ok ? 1 : 2)));
    }

    /// <summary>Type 2 claims the game-count prize once enough games were counted: the prize is paid, the count starts again.</summary>
    private void ClaimPrize(Session s, int type)
    {
        if (type != 2 || User.Played < Awards.Games)
        {
            return;
        }
        User.Played -= Awards.Games;
        MessageDate m = Msg(2, 50);
        m.WriteDate(type);
        m.WriteDate((byte)Awards.GamePrize.Count);
        foreach (CoinData c in Awards.GamePrize)
        {
            m.WriteDate(c.CoinType);
            m.WriteDate(c.CoinNum);
            if (c.CoinType == 0)
            {
                User.Coin0 += c.CoinNum;
            }
            else if (c.CoinType == 5)
            {
                User.Coin5 += c.CoinNum;
            }
        }
        s.Send(m);
        SendPlayerChange(s, 1);
    }

    private void SendAchievements(Session s)
    {
        MessageDate m = Msg(2, 60);
        m.WriteDate((byte)Achievements.Count);
        foreach (AchieveData a in Achievements)
        {
            long val = a.Of == "wins" ? User.Wins : a.Of == "games" ? User.Wins + User.Losses : a.Of == "coins" ? User.Coin0 : a.Val;
            m.WriteDate(a.Id);
            m.WriteDate((int)Math.Min(val, int.MaxValue));
        }
        s.Send(m);
    }

    private void SendAwards(Session s)
    {
        MessageDate m = Msg(2, 61);
        m.WriteDate(Awards.Items.Count);
        foreach (AwardItem a in Awards.Items)
        {
            m.WriteDate(a.Id);
            m.WriteDate((byte)a.Tab);
            m.WriteDate((byte)a.Type);
            m.WriteDate(a.Cost);
            m.WriteDate(a.Name, 32);
            m.WriteDate(a.Img, 128);
        }
        s.Send(m);
    }
}
