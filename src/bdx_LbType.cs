/// <summary>
/// Request type of the banker queue (4_4): 1 applies to be banker, 2 cancels; 0 only asks for the list.
/// </summary>
public static class bdx_LbType
{
    public const byte SUANYUANSHA = 1;
    public const byte YUANSHA = 2;
}
