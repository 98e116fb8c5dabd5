/// <summary>
/// The player's progress on one achievement (2_60): which one, and the count reached.
/// </summary>
public class achieve
{
    public int id;
    public int val;
}
