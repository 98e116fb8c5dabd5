/*
 * Holds the hall's texts as XML deserialization fills them: the XmlRoot attribute names the root
 * element, and each public field takes the child element of the same name. ConstString loads it
 * once and hands out CoinName, coinScale and DuanYuList through its own properties.
 */
using System.Xml.Serialization;

/// <summary>
/// The hall's string table (Chinese/constString): one element per text, plus the coin names, the
/// unit suffixes and the bots' phrases. Texts with {0}/{1} are format strings.
/// </summary>
[XmlRoot("ConstString")]
public class ConstStringTable
{
    public string strBiSaiRenShu;
    public string strJiZhan;
    public string strJuLiKaiSai;
    public string strXiaoShi;
    public string strFen;
    public string strMiao;
    public string strToday;
    public string strTomorrow;
    public string strRoomTip1;
    public string strRoomTip2;
    public string strRoomTip3;
    public string strRoomTip4;
    public string strRoomTip5;
    public string strRoomTip6;
    public string strRoomTip7;
    public string strRoomTip8;
    public string strRoomTip9;
    public string strRoomTip10;
    public string strRoomTip11;
    public string strRoomLimit1;
    public string strRoomLimit2;
    public string strRoomDiJing;
    public string strReliefOk;
    public string strReliefNo;
    public string strSafeInputTip;
    public string strSafePwdWrong;
    public string strSafeCoin;
    public string strSafeBoxCoin;
    public string strSafeAmountBad;
    public string strSafeDone;
    public string strSafeAmountOver;
    public string strSafePwdDiffer;
    public string strSafePwdChanged;
    public string strMatchFee;
    public string strMatchAward;
    /// <summary>
    /// Indexed by coin type. Award maps its four tabs to types 0, 3, 1 and 5, so the table needs at
    /// least six names, or pricing a tab 3 award fails.
    /// </summary>
    public string[] CoinName;
    public string[] coinScale;
    public DuanYuTable DuanYuList;
}
