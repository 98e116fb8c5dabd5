/// <summary>Desk.DeskType: a coin room or a room-card room.</summary>
public enum DeskType
{
    normalDesk = 0,
    roomDesk = 1
}
