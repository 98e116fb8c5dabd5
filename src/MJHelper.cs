using System.Collections.Generic;

/// <summary>
/// The rule helper's state that the claim buttons read: the operations open to the local player
/// now, and the flags of a pending or false win.
/// </summary>
public class MJHelper
{
    public static List<OPERRet> CurrOper = new List<OPERRet>();

    /// <summary>
    /// A win query is still out; the buttons wait for it.
    /// </summary>
    public static bool IsAskingHu;

    /// <summary>
    /// The offered win is a false one: choosing it only shows the false-win notice.
    /// </summary>
    public static bool flgIsZahu;

    /// <summary>
    /// The offer comes from another player's discard, so passing it gives up winning on it.
    /// </summary>
    public static bool dianpao;

    /// <summary>
    /// After the concealed triplets (GameRun.Anpu) are confirmed, their tiles stay hidden and can
    /// no longer be discarded, so they leave the discard candidates.
    /// </summary>
    public void CheckAnpuafter()
    {
        GameRun run = GameRun.Self;
        run.Ancandachu.RemoveAll(v => run.Anpu.Contains((byte)v));
    }
}
