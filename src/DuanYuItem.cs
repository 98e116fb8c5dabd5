/// <summary>
/// One chat phrase.
/// </summary>
public class DuanYuItem
{
    public string duanyu;
}
