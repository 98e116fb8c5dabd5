/// <summary>
/// Table rules: the number of betting pots, numbered 1..potNum on the wire.
/// </summary>
public static class bdx_MajiangRule
{
    public const int potNum = 3;
}
