/// <summary>
/// One room of the server's room list. RoomState below 0 hides the room from the list; the coin
/// limits decide who may enter (MaxCoin 0 = no upper limit). roomDesc1..3 and max_Dijing arrive
/// later with the room details (2_12).
/// </summary>
public class RoomType
{
    public int RoomIndex;
    public int RoomId;
    public string RoomName = string.Empty;
    public int RoomState;
    public int RoomPower = 1;
    public int IsFengDing = 1;
    public bool IsCreate;
    public int coinType;
    public long MinCoin;
    public long MaxCoin;
    public long DiJing;

    public string roomDesc1 = string.Empty;
    public string roomDesc2 = string.Empty;
    public string roomDesc3 = string.Empty;
    public byte max_Dijing;
}
