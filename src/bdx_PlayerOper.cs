using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 每个玩家的操作器！
/// </summary>
public class bdx_PlayerOper
{
    /// <summary>
    /// 每个下注区牌数量2.
    /// </summary>
    public const int cnOpersiteNum = 2;

	/// <summary>
	/// 坐位置！
	/// </summary>
	public byte Oper;

	/// <summary>
	/// 点数处理！
	/// </summary>
	public byte diannum;
	
	/// <summary>
	/// 点的信息！
	/// </summary>
	public string Diannum;
	
	/// <summary>
	/// 牌对象数组！
	/// </summary>
	public bdx_Majiang[] paiArr = new bdx_Majiang[cnOpersiteNum];
    

    /// <summary>
    /// 初始化.
    /// </summary>
	public void Init()
	{
		foreach (var item in paiArr)
		{
			item.Init();
		}
	}

    /// <summary>
    /// 断线重连后数据处理！检查庄家下注区是否存在牌，有的话打开！
    /// </summary>
    /// <param name="val"></param>
	public void ReConnect(List<byte> val)
	{
		for (int i = 0; i < cnOpersiteNum; i++)
		{
			paiArr[i].Visible = true;
			// val[0] is the seat code and the cards start at index 1. A value of 0 leaves that
			// card visible but not turned.
			if (val[i + 1] != 0)
			{
				paiArr[i].PaiVal = val[i + 1];
				paiArr[i].TurnRound = true;
			}
		}
	}
    /// <summary>
    /// 派发牌动作！所有下注区牌移动到指定坐标并翻开！
    /// </summary>
    /// <param name="pos"></param>
	public void mjmoveto(List<Transform> pos)
	{
		int index = 0;
		foreach (var itm in paiArr)
		{
			itm.Visible = true;
			// Card i moves to pos[i], so pos needs at least two entries.
			itm.MoveTo(pos[index], itm.transform, 0.3f);
			index++;
		}
	}
    /// <summary>
    /// 翻牌动作！
    /// </summary>
    /// <param name="paizhi"></param>
	public void fanpai(List<byte> paizhi)
	{
		for (int i = 0; i < cnOpersiteNum; i++)
		{
			// Sets the values only; the caller plays the flip animation.
			paiArr[i].PaiVal = paizhi[i];
		}
	}
}
