using System.Collections.Generic;

/// <summary>
/// One match the server offers, kept up to date by the hall's match message: 2_21 asked with
/// matchId 0 lists every match, asked for one match it refreshes that one. Reply 2_21: i32
/// match_type, i32 bsIndex, i32 matchId, bool exists, then when it exists i32 btime (server
/// seconds), i32 applyNum, i32 match_maxnum, u8 PlayerState (1 = applied), s32 name and three
/// coin lists (entry fee, prizes, extra first prize), each u8 n, n×{i32 coinType, i64 coinNum}.
/// </summary>
public class GameMatchInfo
{
    public static List<GameMatchInfo> Matches = new List<GameMatchInfo>();
    /// <summary>A match the hall has not seen before.</summary>
    public static event Event_MatchInfo event_matchAdded;

    /// <summary>The match changed; null when it is gone.</summary>
    public event Event_MatchInfo event_matchInfo;

    public int match_type;
    public int bsIndex;
    public int matchId;
    public int match_maxnum;
    public int btime;
    public int applyNum;
    public string matchName = string.Empty;
    public int PlayerState;
    public List<MatchCoin> applyMoney = new List<MatchCoin>();
    public List<MatchCoin> Award = new List<MatchCoin>();
    public List<MatchCoin> extraFirstAward = new List<MatchCoin>();
    public string spriteICO;

    /// <summary>
    /// Forgets the matches and asks for the list again (after a login).
    /// </summary>
    public static void askMatchList()
    {
        Matches.Clear();
        MessageLogic.event_MessageArrivaled -= MessageLogic_event_MessageArrivaled;
        MessageLogic.event_MessageArrivaled += MessageLogic_event_MessageArrivaled;
        MessageLogic.SendMsg_2_21(0, 0, 0);
    }

    private static void MessageLogic_event_MessageArrivaled(MessageDate msg)
    {
        if (msg.MessageCmd != 2 || msg.MessageSCmd != 21)
        {
            return;
        }
        int type = msg.ReadInt32();
        int bs = msg.ReadInt32();
        int id = msg.ReadInt32();
        GameMatchInfo match = Matches.Find(m => m.match_type == type && m.bsIndex == bs && m.matchId == id);
        if (msg.ReadByte() == 0)
        {
            if (match != null)
            {
                Matches.Remove(match);
                match.Changed(null);
            }
            return;
        }
        bool isNew = match == null;
        if (isNew)
        {
            match = new GameMatchInfo();
            match.match_type = type;
            match.bsIndex = bs;
            match.matchId = id;
        }
        match.btime = msg.ReadInt32();
        match.applyNum = msg.ReadInt32();
        match.match_maxnum = msg.ReadInt32();
        match.PlayerState = msg.ReadByte();
        match.matchName = msg.ReadUTf8String(32).TrimEnd('\0');
        match.applyMoney = ReadCoins(msg);
        match.Award = ReadCoins(msg);
        match.extraFirstAward = ReadCoins(msg);
        if (isNew)
        {
            Matches.Add(match);
            if (event_matchAdded != null)
            {
                event_matchAdded(match);
            }
        }
        else
        {
            match.Changed(match);
        }
    }

    private static List<MatchCoin> ReadCoins(MessageDate msg)
    {
        List<MatchCoin> list = new List<MatchCoin>();
        for (int n = msg.ReadByte(); n > 0; n--)
        {
            MatchCoin c = new MatchCoin();
            c.coinType = msg.ReadInt32();
            c.coinNum = msg.ReadInt64();
            list.Add(c);
        }
        return list;
    }

    private void Changed(GameMatchInfo match)
    {
        if (event_matchInfo != null)
        {
            event_matchInfo(match);
        }
    }
}
