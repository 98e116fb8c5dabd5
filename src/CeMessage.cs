/// <summary>First argument of MessageLogic.SendMsg_3_1: 1 = sit/ready, 2 = stand up (as the betting table's literals).</summary>
public enum CeMessage
{
    Ready = 1,
    NotReady = 2
}
