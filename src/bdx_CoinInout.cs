/// <summary>
/// Direction byte of request 2_11: leaving a room takes the coins out of it.
/// </summary>
public static class bdx_CoinInout
{
    public const byte Coin_Out = 2;
}
