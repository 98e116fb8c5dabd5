/// <summary>opt of MessageLogic.SendMsg_2_11 beside 1 = enter and 2 = leave.</summary>
public enum PDKMessage
{
    CancelReady = 3
}
