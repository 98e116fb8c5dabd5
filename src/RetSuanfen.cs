/*
 * Turns the three hand-flag bit masks of one seat into display data for a three-seat result.
 * Sethutype, called per seat index 0..2, builds that seat's list of hand names and matching
 * multipliers. It records self-draw, discard-win and other flags in shared fields, picks a sound
 * id, and adds the product of the multipliers to the seat's total. AllAddAniString must run after
 * Sethutype for the same index, because the per-seat lists are only created there; it copies the
 * pairs into ani0 and ani1 as a name and an "X" plus multiplier string.
 */
using UnityEngine;
using System.Collections.Generic;

public class RetSuanfen
{
    //预定义牌型
    private const long HFO_WIN = (1L << 15);			//平胡
    private const long HFO_FYS = (1L << 6);			//风一色 
    private const long HFO_QQR = (1L << 5);			//抢暗杠
    private const long HFO_JYS = (1L << 4);			//碰碰胡
    private const long HFO_HUANZ = (1L << 14);				//还原支
    private const long HFO_SYQD = (1L << 11);				//三元七对
    private const long HFO_SLQD = (1L << 10);				//双龙七对
    private const long HFO_LQD = (1L << 9);				//龙七对
    private const long HFO_DSY = (1L << 8);					//大三元
    private const long HFO_XSY = (1L << 3);					//小三元
    private const long HFO_PPH = (1L << 2);					//碰碰胡
    private const long HFO_QD = (1L << 1);				//七对
    private const long HFO_PH = (1L << 0);				//平胡
    private const long HFO_SLQD1 = (1L << 13);			//双龙七对逢谷返加单倍积分
    private const long HFO_LQD1 = (1L << 12);				//龙七对逢谷返加单倍积分

    //糊牌类型
    private const long YINGHU = 0x80000000L;
    private const long ZIMO = 0x40000000L;
    private const long DIANPAO = 0x20000000L;
    private const long GANGKAI = 0x10000000L;
    private const long HAIDILAO = 0x08000000L;
    private const long QIANGGANG = 0x04000000L;
    private const long BUHUA = 0x02000000L;
    private const long MENQING = 0x01000000L;
    private const long KWX = 0x00800000L;
    private const long M4G1 = 0x00400000L;
    private const long A4G1 = 0x00200000L;
    private const long SZY1 = 0x00100000L;
    private const long GANGPAO = 0x00080000L;
    private const long A4G12 = 0x00040000L;
    private const long A4G13 = 0x00020000L;
    private const long LIANGD = 0x00001000L;
    private const long M4G12 = 0x00002000L;
    private const long M4G13 = 0x00004000L;

    /// <summary>
    /// Bit 0, the same value as HFO_PH; Sethutype tests it in hutype1 for the single-suit entry,
    /// and also in hutype0 next to HFO_WIN when deciding the plain-win fallback.
    /// </summary>
    private const long HFO_QYS = (1L << 0);//清一色

    //亮杠类型
    private const long LIANGANG1 = (1L << 0);
    private const long LIANGANG2 = (1L << 4);
    private const long LIANGANG3 = (1L << 8);
    private const long LIANGANG4 = (1L << 12);

    public List<int> WinerIndex = new List<int>();
    /// <summary>
    /// Parallel per-seat lists: entry i of huname is a name and entry i of hufanshu its multiplier;
    /// the array slots stay null until Sethutype runs for that seat.
    /// </summary>
    public  List<string>[] huname = new List<string>[3];
    public List<byte>[] hufanshu = new List<byte>[3];
    /// <summary>
    /// Sum, over Sethutype calls, of each call's multiplier product for the seat; nothing here
    /// resets it, so two calls for one seat add twice.
    /// </summary>
    public int[] Allfanshu = new int[3];
    public int fangjiandijing;
    public bool[] isfengding = new bool[3];
    public bool ishuangzhuang;
    public long[] gangfen = new long[3];
    public long[] hupai = new long[3];
    public int caifubeilv;
    public int daipiao;
    public long[] piaoFen = new long[3];
    /// <summary>
    /// Sethutype doesn't reset this, so a call that matches no sound check keeps the value left by
    /// an earlier call for any seat.
    /// </summary>
    public int huSoundId = 58; //默认为胡牌

    public bool isdianpao;
    /// <summary>
    /// Seat index of the self-drawing winner; 4 lies outside seats 0..2 and stays until a ZIMO or
    /// GANGKAI bit is seen.
    /// </summary>
    public byte zimo =4;//无人自摸
    public byte dianpao=4;//无人被炮
    public byte Baohuseat;
    public long[] defen = new long[3];
    public byte[] piaoCount = new byte[3];//飘的分数
    public int fengdinglevel;//封顶级别
    public bool[] isliangdao = new bool[3];
    public byte[] liangdaobyte = new byte[3];
    public string[] userNames = new string[3];

    /// <summary>
    /// Animation strings appended by AddAniString, kept the same length so index i of each belongs
    /// together; created for all three seats here and never cleared.
    /// </summary>
    public List<string>[] ani0 = new List<string>[3];
    public List<string>[] ani1 = new List<string>[3];

    public RetSuanfen()
    {

        for (int i = 0; i < 3; i++)
        {
            ani0[i] = new List<string>();
            ani1[i] = new List<string>();
        }
    }

    /// <summary>
    /// Replaces huname and hufanshu for this seat, so a repeated call discards the seat's earlier
    /// names; the other shared fields are only ever set, never cleared.
    /// </summary>
    public void Sethutype(long hutype0, long hutype1, long hutype2,byte index)
    {
        huname [index] =new List<string>();
        hufanshu [index] = new List<byte>();
        // Once set, this stays true for the object's life.
        if ((hutype0 & HFO_HUANZ) > 0)
        {
            ishuangzhuang = true;
        }

        // Entries are appended in the order of these checks, so the display order follows the
        // blocks, not the size of the multiplier.
        if ((hutype0 & HFO_PPH) > 0)
        {
            huname [index].Add(GameString.cnString.Hu_PengPengHu);
            hufanshu [index].Add(2);
        }
        if ((hutype1 & HFO_QYS) > 0)
        {
            huname [index].Add(GameString.cnString.Hu_QingYiSe);
            hufanshu [index].Add(4);
        }

        if ((hutype0 & HFO_QD) > 0)
        {
            huname [index].Add(GameString.cnString.Hu_QiDui);
            hufanshu [index].Add(4);
        }
        if ((hutype0 & HFO_XSY) > 0)
        {
            huname [index].Add(GameString.cnString.Hu_XiaoSanYuan);
            hufanshu [index].Add(4);
        }

        if ((hutype0 & HFO_DSY) > 0)
        {
            huname [index].Add(GameString.cnString.Hu_DaSanYuan);
            hufanshu [index].Add(8);
        }

        if ((hutype0 & HFO_SYQD) > 0)
        {
            huname [index].Add(GameString.cnString.Hu_SanYuan+GameString.cnString.Hu_QiDui);
            hufanshu [index].Add(16);
        }

        if ((hutype0 & HFO_SLQD) > 0)
        {
            huname [index].Add(GameString.cnString.Hu_Shuang+ GameString.cnString.Hu_Long + GameString.cnString.Hu_QiDui);
            hufanshu [index].Add(16);
        }
        if ((hutype0 & HFO_LQD) > 0)
        {
            huname [index].Add(GameString.cnString.Hu_Long+ GameString.cnString.Hu_QiDui);
            hufanshu [index].Add(8);
        }
        // ZIMO and DIANPAO add no entry; they only record how the hand was won.
        if ((hutype1 & ZIMO) > 0)
        {
            zimo = index;
        }
		if((hutype1&DIANPAO)>0)
        {
            isdianpao=true;
		}
        // The kong multiplier comes from the highest LIANGANG bit in hutype2: LIANGANG4 gives 16,
        // LIANGANG3 8, LIANGANG2 4, anything else 2. For example, hutype2 = 0x110 has bits 4 and
        // 8, so 8 is used. This win also counts as a self-draw for zimo.
        if ((hutype1 & GANGKAI) > 0)
        {
            huname [index].Add(GameString.cnString.Hu_GangKai);
			if((hutype2&LIANGANG4)>0)
            {
                hufanshu [index].Add(16);
			}
			else if((hutype2&LIANGANG3)>0)
            {
                hufanshu [index].Add(8);
			}
			else if((hutype2&LIANGANG2)>0)
            {
                hufanshu [index].Add(4);
			}
			else 
            {
                hufanshu [index].Add(2);
			}
            zimo = index;
        }
        // Uses the same multiplier ladder, but marks a discard win instead of a self-draw.
        if ((hutype1 & QIANGGANG) > 0)
        {
            huname [index].Add(GameString.cnString.Hu_QiangGang);
			if((hutype2&LIANGANG4)>0)
            {
                hufanshu [index].Add(16);
			}
			else if((hutype2&LIANGANG3)>0)
            {
                hufanshu [index].Add(8);
			}
			else if((hutype2&LIANGANG2)>0)
            {
                hufanshu [index].Add(4);
			}
			else 
            {
                hufanshu [index].Add(2);
			}
			isdianpao=true;
        }
        if ((hutype1 & KWX) > 0)
        {
            huname [index].Add(GameString.cnString.Hu_KaWuXing);
            hufanshu [index].Add(2);
        }

        // Each level is its own bit and adds its own entry; with M4G1 and M4G12 both set, the seat
        // gets entries 2 and 4, whose product is 8.
        if ((hutype1 & M4G1) > 0)
        {
            huname [index].Add(GameString.cnString.Hu_Ming+ GameString.cnString.Hu_SiGuiYi);
            hufanshu [index].Add(2);
        }
        if ((hutype1 & M4G12) > 0)
        {
            huname [index].Add(GameString.cnString.Hu_Ming + GameString.cnString.Hu_SiGuiYi);
            hufanshu [index].Add(4);
        }
        if ((hutype1 & M4G13) > 0)
        {
            huname [index].Add(GameString.cnString.Hu_Ming + GameString.cnString.Hu_SiGuiYi);
            hufanshu [index].Add(6);
        }
		if ((hutype1 & A4G1) > 0)
        {
            huname [index].Add(GameString.cnString.Hu_An + GameString.cnString.Hu_SiGuiYi);
            hufanshu [index].Add(4);
        }
		if ((hutype1 & A4G12) > 0)
        {
            huname [index].Add(GameString.cnString.Hu_An + GameString.cnString.Hu_SiGuiYi);
            hufanshu [index].Add(8);
        }
		if ((hutype1 & A4G13) > 0)
        {
            huname [index].Add(GameString.cnString.Hu_An + GameString.cnString.Hu_SiGuiYi);
            hufanshu [index].Add(12);
        }
        // Only marks the seat in isliangdao; no entry is added.
        if ((hutype1 & LIANGD) > 0)
        {
			isliangdao[index]=true;
        }
        if ((hutype1 & SZY1) > 0)
        {
            huname [index].Add(GameString.cnString.Hu_ShouZhuaYi);
            hufanshu [index].Add(4);
        }
        // Same multiplier ladder as above, and again a discard win.
        if ((hutype1 & GANGPAO) > 0)
        {
            huname [index].Add(GameString.cnString.Hu_GangShangPao);
			if((hutype2&LIANGANG4)>0)
            {
                hufanshu [index].Add(16);
			}
			else if((hutype2&LIANGANG3)>0)
            {
                hufanshu [index].Add(8);
			}
			else if((hutype2&LIANGANG2)>0)
            {
                hufanshu [index].Add(4);
			}
			else 
            {
                hufanshu [index].Add(2);
			}
			isdianpao=true;
        }

        // Plain-win entry with multiplier 1, added only when no named entry came before, so a win
        // carrying only ZIMO, DIANPAO or LIANGD bits still shows one line; the second test reads
        // bit 0 of hutype0.
        if ((hutype0 & HFO_WIN) > 0 || (hutype0 & HFO_QYS) > 0)
        {
            if (huname [index].Count == 0)
            {
				huSoundId = 70;
                huname [index].Add(GameString.cnString.Hu_PiHu);
                hufanshu [index].Add(1);
            }
        }

        //杠开
        if ((hutype1 & GANGKAI) > 0)
        {
            // Each later matching check overwrites huSoundId, so precedence runs upward from the
            // last block: grand-three beats small-three, single-suit, KWX, seven-pairs, pong-pong
            // and the kong sounds, and 70 survives only when none match.
            huSoundId = 77;
        }

        //杠炮
        if ((hutype1 & GANGPAO) > 0)
        {
            huSoundId = 78;
        }

        //碰碰胡
        if ((hutype0 & HFO_PPH) > 0)
        {
            huSoundId = 71;
        }

        // All four seven-pair variants share one sound.
        if ((hutype0 & HFO_QD) > 0 || (hutype0 & HFO_SYQD) > 0 || (hutype0 & HFO_SLQD) > 0 || (hutype0 & HFO_LQD) > 0)
        {
            huSoundId = 76;
        }

        //卡五星
        if ((hutype1 & KWX) > 0)
        {
            huSoundId = 73;
        }

        //清一色
        if ((hutype1 & HFO_QYS) > 0)
        {
            huSoundId = 72;
        }

        //小三元
        if ((hutype0 & HFO_XSY) > 0)
        {
            huSoundId = 75;
        }

        //大三元
        if ((hutype0 & HFO_DSY) > 0)
        {
            huSoundId = 74;
        }

        // The seat's multiplier is the product of all entries, starting from 1; for example,
        // pong-pong 2 and single-suit 4 give 8, which sets isfengding when fengdinglevel is 8 or
        // less. An empty list leaves fan0 at 1: Allfanshu skips it, but the cap test still
        // compares it.
        int fan0 = 1;
        foreach (byte f0 in hufanshu [index])
        {
            fan0 *= f0;
        }
        if (fan0 >= fengdinglevel)
        {
            isfengding[index] = true;
        }
        if(hufanshu[index].Count>0)
        {
            Allfanshu[index]+=fan0;
        }
    }

    //追加动作
    public void AllAddAniString(byte index)
    {
        // Needs Sethutype for this index first, or huname[index] is null. It appends only when
        // both lists have the same nonzero length, and each call appends again, so two calls
        // duplicate the strings.
        if (huname [index].Count == hufanshu [index].Count && huname [index].Count > 0)
        {
            for (int i = 0; i < huname [index].Count; i++)
            {
                AddAniString(index, huname [index] [i], hufanshu [index] [i]);
            }
        }
    }
    public void AddAniString(byte index, string huname, byte fanshu)
    {
        // A multiplier below 1 still appends a pair of empty strings so ani0 and ani1 stay
        // aligned; otherwise a multiplier of 4 becomes "X4".
        if (fanshu < 1)
        {
            ani0[index].Add(string.Empty);
            ani1[index].Add(string.Empty);
        }
        else
        {
            ani0[index].Add(huname);
            ani1[index].Add("X" + fanshu.ToString());
        }
    }

}
