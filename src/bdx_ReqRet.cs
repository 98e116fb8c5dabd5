/// <summary>
/// Result byte of the banker-queue reply 4_4.
/// </summary>
public static class bdx_ReqRet
{
    public const byte NLTROOM_SUCCESS = 1;
}
