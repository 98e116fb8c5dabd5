/// <summary>
/// Reply type of a bet (4_13): accepted, or refused because it is more than the player's coins.
/// </summary>
public static class bdx_PlayerXiazhuType
{
    public const byte SUCCESS = 1;
    public const byte TIAN = 2;
}
