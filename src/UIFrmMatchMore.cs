/*
 * Fills the match-details window from a GameMatchInfo. ShowMatchMoreInfo keeps the match in
 * matchinfo, writes five labels through Set and opens the window. The close button clears
 * matchinfo again and hides the window.
 */
using UnityEngine;

/// <summary>
/// A match's details: name, start, entrants, entry fee and prizes (opened by a click on its row,
/// refreshed by the row while open).
/// </summary>
public class UIFrmMatchMore : UIWindows
{
    public static GameMatchInfo matchinfo;
    private static UIFrmMatchMore self;

    public override void OnAwake()
    {
        self = this;
        base.OnAwake();
        UIEventListener.Get(transform.FindChild("btnClose").gameObject).onClick = btnClose_OnClick;
    }

    public static void ShowMatchMoreInfo(GameMatchInfo match)
    {
        matchinfo = match;
        ConstStringTable s = ConstString.Constring;
        self.Set("LabelName", match.matchName);
        // Match type 4 shows the entrant cap in place of a start time. Other types format btime
        // against the server time.
        self.Set("LabelBegin", match.match_type == 4 ? s.strBiSaiRenShu + " : " + match.match_maxnum : GameSDK.GetDateTimeString(MessageLogic.Time_Server.ToString(), match.btime.ToString()));
        self.Set("LabelApply", match.applyNum + s.strJiZhan);
        self.Set("LabelFee", s.strMatchFee + Coins(match.applyMoney));
        self.Set("LabelAward", s.strMatchAward + Coins(match.Award) + Coins(match.extraFirstAward));
        self.SetVisible(true, false);
    }

    /// <summary>
    /// Joins each entry as a space, its count and its coin type's name, so 500 of type 0 gives "
    /// 500" followed by that name. An empty list gives an empty string.
    /// </summary>
    private static string Coins(System.Collections.Generic.List<MatchCoin> list)
    {
        string text = string.Empty;
        foreach (MatchCoin c in list)
        {
            text += " " + c.coinNum + ConstString.CoinName[c.coinType];
        }
        return text;
    }

    private void Set(string child, string text)
    {
        transform.FindChild(child).GetComponent<UILabel>().text = text;
    }

    private void btnClose_OnClick(GameObject obj)
    {
        matchinfo = null;
        SetVisible(false, false);
    }
}
