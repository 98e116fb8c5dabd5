/// <summary>
/// An amount of one coin type (entry fees, match prizes, the game-count prize).
/// </summary>
public class MatchCoin
{
    public int coinType;
    public long coinNum;
}
