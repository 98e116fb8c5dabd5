/// <summary>
/// The hall's texts, loaded once from the string table Chinese/constString on first use.
/// </summary>
public static class ConstString
{
    private static ConstStringTable table;

    public static ConstStringTable Constring
    {
        get
        {
            if (table == null)
            {
                table = XMlDesSer.XmlDeserialize<ConstStringTable>(HallResHelper.LoadTexgAsset("Chinese/constString").text);
            }
            return table;
        }
    }

    /// <summary>Name of each coin type, by type.</summary>
    public static string[] CoinName
    {
        get { return Constring.CoinName; }
    }

    /// <summary>Unit suffix by power of ten (index 4 and 8 are used).</summary>
    public static string[] coinScale
    {
        get { return Constring.coinScale; }
    }

    /// <summary>Chat phrases of the table's bots.</summary>
    public static DuanYuTable DuanYuList
    {
        get { return Constring.DuanYuList; }
    }
}
