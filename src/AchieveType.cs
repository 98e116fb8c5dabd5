/// <summary>
/// One level of an achievement from Chinese/achieveConfig: reached at need (index 1, 2, ... by
/// need; index 0 = the first level, not yet reached), its name, its description ('*' stands for
/// the player's count) and its prize (coin type and amount).
/// </summary>
public class AchieveType
{
    public int id;
    public int index;
    public int need;
    public string strName;
    public string strDesc;
    public int PrizeType;
    public int PrizeVal;
}
