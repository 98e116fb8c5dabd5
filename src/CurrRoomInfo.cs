/// <summary>
/// The room the local player is in, from the server's reply to an accepted 2_11 enter: which room
/// (sent back when leaving or cancelling) and which of the player's coins the room plays with.
/// </summary>
public class CurrRoomInfo
{
    public int roomIndex;
    public int coinType;
}
