/*
 * Gives four seats two cards each under KeyPoint, and maps seats to seat codes (Oper) by banker.
 * It deals, restores after reconnect, and reveals one seat at a time, scoring each pair with
 * Suandian (number) and Suandiannum (text). The Oper codes set by Zhuangindex decide which
 * bdx_PlayerOper answers a seat code in Fapai, ReConnect and FanpaiAnim. Zhuangindex must
 * therefore be set after Start has added the four seats.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

/// <summary>
/// 两张牌对象.
/// </summary>
public class bdx_Xiazupai : bdx_PaiArr 
{
	private const int cnLayerNum = 2;		//两张牌！
	
	/// <summary>
	/// 庄家！
	/// </summary>
	private byte Zhuang;
	/// <summary>
	/// 对应的四个玩家！
	/// </summary>
	private List<bdx_PlayerOper> AllOper = new List<bdx_PlayerOper>();
	
	/// <summary>
	/// 所有牌的偏移位置记录.
	/// </summary>
	private Vector3[] allPaiPos = new Vector3[cnLayerNum];

	/// <summary>
	/// 庄家！
	/// </summary>
	public byte Zhuangindex
	{
		// Write-only: stores the banker and renumbers the seats at once.
		set { Zhuang = value; huanZ(value);}
	}
	
	/// <summary>
	/// 换庄.
	/// </summary>
	/// <param name="zhuangjia">Zhuangjia.</param>
	private void huanZ (byte zhuangjia){
		// Banker 0 gives the seats codes 0, 1, 2, 3. Any other banker shifts them by two, to 2, 3,
		// 0, 1; for example seat 3 gets (3+2)%4 = 1.
		if (zhuangjia == 0) {
			for (int i = 0; i < 4; i++) {
				AllOper[i].Oper = (byte)(i%4);
			}
		}else {
			for (int i = 0; i < 4; i++) {
				AllOper[i].Oper = (byte)((i+2)%4);
			}
		}
	}
	
	void Start () 
	{
		InitAllPos();
		for (int ilay = 0; ilay < 4; ilay++)
		{
			AllOper.Add(new bdx_PlayerOper());
			for (int i = 0; i < cnLayerNum; i++)
			{
				// PrefPai and KeyPoint are inherited; KeyPoint needs at least four entries.
				GameObject tmpPai = Instantiate(PrefPai) as GameObject;
				tmpPai.transform.parent = KeyPoint[ilay];
				tmpPai.transform.localPosition = allPaiPos[i];
				tmpPai.transform.localScale = new Vector3(1, 1, 1);
				tmpPai.transform.localRotation = Quaternion.identity;
				bdx_Majiang bhmj = tmpPai.GetComponent<bdx_Majiang>();
				// The starting local position is stored in the card before it is hidden.
				bhmj.LocalPos = bhmj.transform.localPosition;
				bhmj.AddAni("mjFanpaiAni");
				bhmj.Visible = false;
				AllOper[ilay].paiArr[i] = bhmj;
			}
		}
	}
	
	/// <summary>
	/// 初始化所有位置信息！.
	/// </summary>
	void InitAllPos()
	{
		for (int i = 0; i < cnLayerNum; i++)
		{
			// Card i sits at xoffset times i, plus a random shift of up to 0.03 times zoffset
			// either way.
			allPaiPos[i] = xoffset * i;
			allPaiPos[i] += zoffset * Random.Range(-1f, 1f) * 0.03f;
		}
	}
	
	/// <summary>
	/// 初始化.
	/// </summary>
	public void Init()
	{
		foreach (var item in AllOper)
		{
			item.Init();
		}
	}

	/// <summary>
	/// 发牌!根据位置拨放！
	/// </summary>
	/// <param name="index">Index.</param>
	/// <param name="pos">Pos.</param>
	public void Fapai(byte index, List<Transform> pos)
	{

		foreach (var itm in AllOper)
		{
			// Matches by seat code, not list position. A code no seat holds deals nothing.
			if (itm.Oper == index)
			{
				itm.mjmoveto(pos);				
			}
		}
	}
	
	/// <summary>
	/// 断线重连后，牌处理.
	/// </summary>
	/// <param name="xzpai">Xzpai.</param>
	public void ReConnect(List<byte>[] xzpai)
	{
		// Each row is seat code, card 1, card 2. Points are shown only when both cards are
		// nonzero; item.ReConnect still shows whatever cards are present.
		int lengpai = xzpai.Length;
		for (int i = 0; i < lengpai; i++)
		{
			foreach (var item in AllOper)
			{
				if (xzpai[i][0] == item.Oper)
				{
					List<byte>  tmp = new List<byte>();
					if (xzpai[i][1] != 0 && xzpai[i][2] != 0)
					{
						tmp.Add(xzpai[i][1]);
						tmp.Add(xzpai[i][2]);
						item.diannum = Suandian(tmp);
						item.Diannum = Suandiannum(tmp);
						bdx_ShowXiazu.Self.ShowDiannum(item.Oper, item.Diannum);
					}
					item.ReConnect(xzpai[i]);
				}
			}
		}
	}

	/// <summary>
	/// 逐个翻开所有玩家的两张牌！
	/// </summary>
	public void Fanpai(List<byte>[] xiazupai)
	{
		StartCoroutine(FanpaiAnim(xiazupai));
	}
    
    
    /// <summary>
    /// 下注区下注两张牌的数字！
    /// </summary>
    /// <param name="pai"></param>
    /// <returns></returns>
	string Suandiannum(List<byte> pai)
	{
		string result;
		// Same rules as Suandian, given as text: a pair gives Sf_baozi, the 2 and 8 case gives
		// Sf_tiangang, else the point plus Sf_dian.
		byte paiA = Zhuanhuipaizi(pai[0]);
		byte paiB = Zhuanhuipaizi(pai[1]);
		if (paiA == paiB)
		{
			result = bdx_GameString.cnString.Sf_baozi;
			return result;
		}
		else
			if (paiA + paiB == 10)
		{
			if (paiA == 2 || paiB == 2)
			{
				result = bdx_GameString.cnString.Sf_tiangang;
				return result;
			}
		}
			
		result = ((byte)((paiA + paiB) % 10)).ToString() + bdx_GameString.cnString.Sf_dian;
		return result;
	}
    /// <summary>
    /// 下注区下注两张牌的数字判断！
    /// </summary>
    /// <param name="pai"></param>
    /// <returns></returns>
	byte Suandian(List<byte> pai)
	{
		// Example: cards mapping to 5 and 8 give (5+8)%10 = 3. A pair gives 12, a 2 with an 8
		// gives 11. Two cards that both map to 0 count as a pair.
		byte result;
		byte paiA = Zhuanhuipaizi(pai[0]);
		byte paiB = Zhuanhuipaizi(pai[1]);
		if (paiA == paiB)
		{
			result = 12;
			return result;
		}
		else
			if (paiA + paiB == 10)
		{
			if (paiA == 2 || paiB == 2)
			{
				result = 11;
				return result;
			}
		}
		result = (byte)((paiA + paiB) % 10);
        return result;
	}

    /// <summary>
    /// 服务器牌转换下注区参数！
    /// </summary>
    /// <param name="val"></param>
    /// <returns></returns>
	byte Zhuanhuipaizi(byte val)
	{
		// Values above 31 lose 31, so 35 gives 4. 7 gives 10, and any other value gives 0.
		byte result = 0;
		if (val > 31)
		{
			result = (byte)(val - 31);
		}
		else if (val == 7)
		{
			result = 10;
		}
		return result;
	}

    /// <summary>
    /// 下注区翻牌动画逻辑.
    /// </summary>
    /// <param name="xiazupai"></param>
    /// <returns></returns>
	IEnumerator FanpaiAnim(List<byte>[] xiazupai)
	{
        // Hides the banker info and items and plays the camera move, then waits 0.5 s.
        bdx_UIUserInfo.Self.HideZj();

        bdx_CameraAni.Self.Playanim();
        bdx_Prop.Self.Hidedaoju();
        yield return new WaitForSeconds(0.5f);

		// Reveals seat codes 1, 2 and 3 in that order. The row of xiazupai is taken by seat code,
		// so it needs at least four rows. Each card takes 0.7 s, followed by the point sound and
		// text.
		int index = 1;
		while (index < 4)
		{

			foreach (var tmp in AllOper)
			{
				if (tmp.Oper == index)
				{
					tmp.fanpai(xiazupai[index]);
					tmp.Diannum = Suandiannum(xiazupai[index]);
					tmp.diannum = Suandian(xiazupai[index]);
					foreach (var mj in tmp.paiArr)
					{
						mj.animation.Play("mjFanpaiAni");
                        mj.animation["mjFanpaiAni"].speed = 1.2f;
                        yield return new WaitForSeconds(0.4f);
						bdx_SoundHelper.Self.PlaySound("fanpai", bdx_SoundType.deskSound);
						yield return new WaitForSeconds(0.3f);
					}
					// The sound name is the point number as text, for example "12" for a pair.
					bdx_SoundHelper.Self.PlaySound( tmp.diannum.ToString(), bdx_SoundType.playerSound);
					bdx_ShowXiazu.Self.ShowDiannum(tmp.Oper, tmp.Diannum);
					yield return new WaitForSeconds(0.3f);
				}
			}
            yield return new WaitForSeconds(0.6f);
            index++;
        }
		// Seat code 0 is revealed last, then the camera returns and the hidden UI comes back.
		foreach (var tmp in AllOper)
		{
			if (tmp.Oper == 0)
			{
				tmp.fanpai(xiazupai[0]);
				tmp.Diannum = Suandiannum(xiazupai[0]);
				tmp.diannum = Suandian(xiazupai[0]);
				foreach (var mj in tmp.paiArr)
				{
					mj.animation.Play("mjFanpaiAni");
                    mj.animation["mjFanpaiAni"].speed = 1.2f;
                    yield return new WaitForSeconds(0.4f);
					bdx_SoundHelper.Self.PlaySound("fanpai", bdx_SoundType.deskSound);
					yield return new WaitForSeconds(0.3f);
				}
				bdx_SoundHelper.Self.PlaySound(tmp.diannum.ToString(), bdx_SoundType.playerSound);
				bdx_ShowXiazu.Self.ShowDiannum(tmp.Oper, tmp.Diannum);
			}
		}
		yield return new WaitForSeconds(0.5f);
		bdx_CameraAni.Self.DPlayanim();
        yield return new WaitForSeconds(0.5f);

        bdx_UIUserInfo.Self.Showzj();
        bdx_Prop.Self.showdaoju();
	}

	/// <summary>
	/// 庄家上庄.
	/// </summary>
	public void ZhuanjiShow()
	{

	}
    
    /// <summary>
    /// 设置下注区背景对应下注位置颜色！
    /// </summary>
    /// <param name="index"></param>
	public void SetBackColor(int index)
	{
		foreach (var itm in AllOper)
		{
			foreach (var mj in itm.paiArr)
			{
				// Sets the back color index on all eight cards.
				mj.BackColorIndex = index;
			}
		}
	}

	/// <summary>
	/// 本局开始！
	/// </summary>
	public void Benjuend()
	{
		// Resets every seat through bdx_PlayerOper.Init, which runs Init on each card.
		Init();
	}

}
