/// <summary>
/// Reply type of a prop throw (4_30): the prop's price was taken from the thrower's coins.
/// </summary>
public static class bdx_JDType
{
    public const byte SENDWINCOIN = 1;
}
