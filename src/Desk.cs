/// <summary>
/// The desk the local player sits at. Players[0] is the local player; the betting table puts its
/// banker in Players[1].
/// </summary>
public static class Desk
{
    public const int SeatCount = 4;

    public static Player[] Players = NewPlayers();
    public static byte DeskType;
    /// <summary>Uid of a room-card room's owner.</summary>
    public static int Owner;
    public static int Deskid;
    public static int BaseRate;
    /// <summary>Set by event_Desk 1/2 (arrived) and cleared by 4 (left).</summary>
    public static bool InDesk;

    public static bool IsInDesk()
    {
        return InDesk;
    }

    /// <summary>Seat index seen from the local player: 0 = own seat, then onwards round the desk.</summary>
    public static byte GetPlayerIndexBySiteId(byte siteId)
    {
        return (byte)((siteId - Players[0].Siteid + SeatCount) % SeatCount);
    }

    public static Player[] NewPlayers()
    {
        Player[] players = new Player[SeatCount];
        for (int i = 0; i < players.Length; i++)
        {
            players[i] = new Player();
            players[i].PlayerIndex = i;
        }
        return players;
    }
}
