/// <summary>
/// One player as the server describes him (the "P" layout of README "Messages"): ids, nick, head,
/// coins per coin type, win/lose counts, seat and state.
/// </summary>
public class Player
{
    /// <summary>Uid; above 2000000000 marks a bot.</summary>
    public int m_Uid;
    /// <summary>Nick as sent: a fixed 32-byte field that keeps its '\0' padding.</summary>
    public string Nick = string.Empty;
    public int TouX;
    public byte Usex;
    public int Title;
    public int chatLevel;
    public int playerType;
    /// <summary>Gold.</summary>
    public long m_Coin0;
    /// <summary>Coins in the safe box.</summary>
    public long m_Coin2;
    public long m_Coin3;
    /// <summary>Tickets.</summary>
    public long m_Coin5;
    /// <summary>Basis of the VIP level.</summary>
    public long m_Coin6;
    public long m_Coin7;
    public int GameWinNum;
    public int GameLoseNum;
    public int Ip;
    /// <summary>GameState / PlayerState value.</summary>
    public int State;
    public byte Siteid;
    public bool IsFull;
    /// <summary>Place in Desk.Players; 0 = the local player.</summary>
    public int PlayerIndex;

    public int Uid
    {
        get { return m_Uid; }
    }

    /// <summary>The nick without its padding.</summary>
    public string shortNick
    {
        get
        {
            if (Nick == null)
            {
                return string.Empty;
            }
            int end = Nick.IndexOf('\0');
            return end < 0 ? Nick : Nick.Substring(0, end);
        }
    }

    public string HeadImgName
    {
        get { return "head_" + TouX; }
    }

    /// <summary>The coins of one coin type (CurrRoomInfo.coinType); 0 for a type the player lacks.</summary>
    public long GetCoin(int coinType)
    {
        switch (coinType)
        {
            case 0: return m_Coin0;
            case 2: return m_Coin2;
            case 3: return m_Coin3;
            case 5: return m_Coin5;
            case 6: return m_Coin6;
            case 7: return m_Coin7;
        }
        return 0;
    }

    /// <summary>Reads the P layout into this object (kept, so every holder sees the new values).</summary>
    public Player Read(MessageDate m)
    {
        m_Uid = m.ReadInt32();
        Nick = m.ReadUTf8String(32);
        TouX = m.ReadInt32();
        Usex = m.ReadByte();
        Title = m.ReadInt32();
        chatLevel = m.ReadInt32();
        playerType = m.ReadInt32();
        m_Coin0 = m.ReadInt64();
        m_Coin2 = m.ReadInt64();
        m_Coin3 = m.ReadInt64();
        m_Coin5 = m.ReadInt64();
        m_Coin6 = m.ReadInt64();
        m_Coin7 = m.ReadInt64();
        GameWinNum = m.ReadInt32();
        GameLoseNum = m.ReadInt32();
        Ip = m.ReadInt32();
        State = m.ReadInt32();
        Siteid = m.ReadByte();
        IsFull = m.ReadByte() != 0;
        PlayerIndex = m.ReadByte();
        return this;
    }
}
