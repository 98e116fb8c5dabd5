using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The award catalogue, one list per tab (AwardType = the coin the award is paid with), loaded
/// from the server's award list (2_61) after login; pictures download on demand.
/// Award list reply 2_61: int count, then per award: int id, byte tab, byte awardType,
/// long cost, string name (32), string picture URL (128).
/// </summary>
public static class Award
{
    public enum AwardType
    {
        coin = 0,
        gold = 1,
        Diamond = 2,
        ticket = 3,
    }

    /// <summary>Coin type each tab pays with (index of ConstString.CoinName).</summary>
    private static readonly int[] tabCoinType = new int[] { 0, 3, 1, 5 };

    public static event Event_AwardImg eventLoadImgFinish;
    public static List<GameAwards>[] awardCurrAwardArr = new List<GameAwards>[4];
    public static bool IsLoadXml;
    public static void askAwardList()
    {
        MessageLogic.event_MessageArrivaled -= MessageLogic_event_MessageArrivaled;
        MessageLogic.event_MessageArrivaled += MessageLogic_event_MessageArrivaled;
        UIHall.Send(61);
    }

    /// <summary>
    /// Asks the server for the player's balances (2_62), which come back as a coin change.
    /// </summary>
    public static void askGetUserInfo()
    {
        UIHall.Send(62);
    }

    private static void MessageLogic_event_MessageArrivaled(MessageDate msg)
    {
        if (msg.MessageCmd != 2 || msg.MessageSCmd != 61)
        {
            return;
        }
        for (int i = 0; i < awardCurrAwardArr.Length; i++)
        {
            awardCurrAwardArr[i] = new List<GameAwards>();
        }
        int count = msg.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            GameAwards a = new GameAwards();
            msg.ReadInt32(); // id
            int tab = msg.ReadByte();
            a.awardType = msg.ReadByte();
            long cost = msg.ReadInt64();
            a.strName = msg.ReadUTf8String(32).TrimEnd('\0');
            a.imgUrl = msg.ReadUTf8String(128).TrimEnd('\0');
            if (tab < awardCurrAwardArr.Length)
            {
                a.strCoin = cost + ConstString.CoinName[tabCoinType[tab]];
                awardCurrAwardArr[tab].Add(a);
            }
        }
        IsLoadXml = true;
    }

    /// <summary>
    /// Starts the picture's download once; eventLoadImgFinish tells the widgets when it is in.
    /// A failed download leaves the picture out (the name shows instead).
    /// </summary>
    public static void DownLoadAwardImg(GameAwards award)
    {
        if (award.image != null || award.imgLoading || string.IsNullOrEmpty(award.imgUrl))
        {
            return;
        }
        award.imgLoading = UIHall.Run(LoadImg(award));
    }

    private static IEnumerator LoadImg(GameAwards award)
    {
        WWW www = new WWW(award.imgUrl);
        yield return www;
        if (www.error == null)
        {
            award.image = www.texture;
            if (eventLoadImgFinish != null)
            {
                eventLoadImgFinish(award);
            }
        }
    }
}
