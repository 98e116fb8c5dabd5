/// <summary>
/// Player.State as the betting table reads it (compared directly with the int, so constants).
/// </summary>
public static class GameState
{
    /// <summary>At the desk, not yet seated for a round.</summary>
    public const int GameState_Desk = 1;
    /// <summary>Ready for the next round.</summary>
    public const int GameState_Prepare = 2;
}
