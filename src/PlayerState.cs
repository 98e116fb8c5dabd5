/// <summary>
/// Player.State as the mahjong table reads it: Idle (at the desk, not ready) has the value of
/// GameState.GameState_Desk.
/// </summary>
public enum PlayerState
{
    Idle = 1,
    Match = 4
}
