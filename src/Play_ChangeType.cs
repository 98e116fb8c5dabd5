/// <summary>type of MessageLogic.event_DeskPlayerChangeInfo.</summary>
public enum Play_ChangeType
{
    Play_ChangeType_coin = 1
}
