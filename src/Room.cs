using System.Collections.Generic;

/// <summary>
/// The room list from the server and its rules: who may enter which room, and the texts the room
/// slots show. A room is entered with the coins of its CoinType; the safe box (Player.m_Coin2)
/// counts only where the caller asks, since those coins must be taken out first.
/// </summary>
public static class Room
{
    public static List<RoomType> RoomList = new List<RoomType>();
    public static CurrRoomInfo currRoomInfo = new CurrRoomInfo();

    public static int GetIndesByRoomIndex(int roomIndex)
    {
        for (int i = 0; i < RoomList.Count; i++)
        {
            if (RoomList[i].RoomIndex == roomIndex)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// List index of the room shown in the given slot: slots hold the rooms with a non-negative
    /// RoomState in list order. -1 when the slot is empty.
    /// </summary>
    public static int GetIndexBySlot(List<RoomType> list, int slot)
    {
        for (int i = 0; list != null && i < list.Count; i++)
        {
            if (list[i].RoomState >= 0 && slot-- == 0)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Slot showing the room at the given list index, or -1 when that room is hidden.
    /// </summary>
    public static int GetSlotByIndex(List<RoomType> list, int index)
    {
        if (list == null || index < 0 || index >= list.Count || list[index].RoomState < 0)
        {
            return -1;
        }
        int slot = 0;
        for (int i = 0; i < index; i++)
        {
            if (list[i].RoomState >= 0)
            {
                slot++;
            }
        }
        return slot;
    }

    public static RoomType GetCurrRoomType()
    {
        if (currRoomInfo == null)
        {
            return null;
        }
        int i = GetIndesByRoomIndex(currRoomInfo.roomIndex);
        return i < 0 ? null : RoomList[i];
    }

    /// <summary>
    /// Enough coins to play there: at least the room's minimum (too many coins is no reason to
    /// top up).
    /// </summary>
    public static bool checkCanPlayGame(Player p, RoomType room)
    {
        return p != null && room != null && room.RoomState >= 0 && p.GetCoin(room.coinType) >= room.MinCoin;
    }

    public static bool checkCanEnterRoom(Player p, RoomType room)
    {
        return checkCanEnterRoom(p, room, false);
    }

    /// <summary>
    /// The coins lie within the room's limits. With withSafeBox the safe-box coins count too:
    /// what is missing can be taken out, and what is too much can be put in.
    /// </summary>
    public static bool checkCanEnterRoom(Player p, RoomType room, bool withSafeBox)
    {
        if (p == null || room == null || room.RoomState < 0)
        {
            return false;
        }
        long coin = p.GetCoin(room.coinType);
        if (withSafeBox)
        {
            return coin + p.m_Coin2 >= room.MinCoin;
        }
        return coin >= room.MinCoin && (room.MaxCoin <= 0 || coin <= room.MaxCoin);
    }

    public static string GetLimitDesc(RoomType room)
    {
        ConstStringTable s = ConstString.Constring;
        if (room.MaxCoin > 0)
        {
            return string.Format(s.strRoomLimit2, room.MinCoin, room.MaxCoin);
        }
        return string.Format(s.strRoomLimit1, room.MinCoin);
    }

    public static string GetRoomDiJingDes(RoomType room)
    {
        return string.Format(ConstString.Constring.strRoomDiJing, room.DiJing);
    }

    /// <summary>
    /// Why the player cannot enter, or else what the room offers (with the details of 2_12 once
    /// they have arrived).
    /// </summary>
    public static string GetRoomTip(Player p, RoomType room)
    {
        ConstStringTable s = ConstString.Constring;
        long coin = p.GetCoin(room.coinType);
        if (coin < room.MinCoin)
        {
            return string.Format(s.strRoomTip4, room.MinCoin);
        }
        if (room.MaxCoin > 0 && coin > room.MaxCoin)
        {
            return string.Format(s.strRoomTip5, room.MaxCoin);
        }
        string tip = string.Format(s.strRoomTip6, room.RoomName, room.DiJing);
        if (room.max_Dijing > 0)
        {
            tip += "\n" + string.Format(s.strRoomTip11, room.max_Dijing);
        }
        foreach (string d in new string[] { room.roomDesc1, room.roomDesc2, room.roomDesc3 })
        {
            string text = d == null ? string.Empty : d.TrimEnd('\0');
            if (text.Length > 0)
            {
                tip += "\n" + text;
            }
        }
        return tip;
    }
}
