/*
 * Drives the four betting pot displays. Each child pot0 to pot3 is wrapped in a Xiazulabel that
 * holds its labels and number display. Start loads the game strings, makes the first instance
 * Self, hides kaisi, builds the four wrappers in order and resets them. Setting Zhuangindex
 * renumbers each wrapper's bianhao and passes the change to every wrapper. The per-pot methods
 * then find their target by bianhao rather than by list position, and act only on the first match.
 * numberAni rolls a label from one number to another one digit at a time, starting from the
 * rightmost digit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class bdx_ShowXiazu : MonoBehaviour {
    private static bdx_ShowXiazu showxiazu;

    public static readonly Color32 bzjcol1 = new Color32(181, 242, 255, 225);
    public static readonly Color32 ezjcol1 = new Color32(37, 193, 234, 225);
    public static readonly Color32 efzjcol1 = new Color32(0, 0, 21, 225);
    public static readonly Color32 bzjcol2 = new Color32(255, 255, 0, 225);
    public static readonly Color32 ezjcol2 = new Color32(255, 255, 0, 225);
    public static readonly Color32 efzjcol2 = new Color32(51, 20, 0, 225);

    public static readonly Color32 bplaycol1 = new Color32(255, 255, 0, 225);
    public static readonly Color32 eplaycol1 = new Color32(255, 53, 0, 225);
    public static readonly Color32 efplcol1 = new Color32(51, 20, 0, 225);
    public static readonly Color32 bplaycol2 = new Color32(181, 242, 255, 225);
    public static readonly Color32 eplaycol2 = new Color32(37, 193, 234, 225);
    public static readonly Color32 efplcol2 = new Color32(0, 0, 21, 225);

    public static bdx_ShowXiazu Self
    {
        get { return showxiazu; }
    }

    public Transform kaisi;  
    /// <summary>
    /// Start fills this list in pot0 to pot3 order. The loops in huanZ index entries 0 to 3
    /// directly, so all four must be present.
    /// </summary>
    public List<Xiazulabel> AllLabel = new List<Xiazulabel>();

    private byte Zhuang;
    public byte Zhuangindex
    {
        set
        {
            Zhuang = value;
            huanZ(value);
        }
    }

    private void huanZ(byte zhuangjia)
    {
        if (zhuangjia == 0)
        {
            for (int index = 0; index < 4; index++)
            {
                // With Zhuangindex 0, each wrapper's bianhao equals its list position.
                AllLabel[index].bianhao = (byte)(index % 4);
            }           
        }
        else
        {
            for (int index = 0; index < 4; index++)
            {
                // Any other value shifts the numbers by two: positions 0, 1, 2 and 3 get bianhao
                // 2, 3, 0 and 1.
                AllLabel[index].bianhao = (byte)((index + 2) % 4);
            }
        }

        foreach (Xiazulabel xiazulabel in AllLabel)
        {
            xiazulabel.HuanZhuan(zhuangjia);
        }
    }
    
    void Start ()
    {
        bdx_GameString.Init();
        if (showxiazu == null)
        {
            showxiazu = this;
        }
        kaisi.gameObject.SetActive(false);

        string potStr = "pot";
        for (int i = 0; i < 4; i++)
        {
            Xiazulabel Onexiazu = new Xiazulabel();
            // Each pot child must contain allcoin, playcoin, and Diannum with Plane and Label
            // inside it, because the lookups below use the results without checks.
            Transform pot = this.transform.FindChild(potStr + i);
            
            Onexiazu.pot = pot;
            Onexiazu.Allcoin = pot.FindChild("allcoin").GetComponent<UILabel>();
            Onexiazu.Playcoin = pot.FindChild("playcoin").GetComponent<UILabel>();
            Onexiazu.Playanim = pot.FindChild("Diannum");
            Onexiazu.face = Onexiazu.Playanim.FindChild("Plane");
            Onexiazu.Diannum = Onexiazu.Playanim.FindChild("Label").GetComponentInChildren<UILabel>();
            AllLabel.Add(Onexiazu);
        }
        init();
	}

    public void init()
    {
        foreach (Xiazulabel xiazulabel in AllLabel)
        {
            xiazulabel.init();
        }
    }

    /// <summary>
    /// Resets only the first wrapper whose bianhao matches; if none matches, nothing changes.
    /// </summary>
    public void init(byte index)
    {
        foreach (Xiazulabel xiazulabel in AllLabel)
        {
            if (index == xiazulabel.bianhao)
            {
                xiazulabel.init();
                return;
            }
        }
    }   

    public void Showkaisi()
    {
        kaisi.gameObject.SetActive(true);
        bdx_SoundHelper.Self.PlaySound("kaisi", bdx_SoundType.playerSound);
    }

    public void Hidekaisi()
    {
        kaisi.gameObject.SetActive(false);
    }

    public void Allcoin(byte index, long allcoin)
    {
        foreach (Xiazulabel xiazulabel in AllLabel)
        {
            if (xiazulabel.bianhao == index)
            {
                // The wrapper is updated only when the new total differs from its stored allcoin.
                if (allcoin != xiazulabel.allcoin)
                {
                    xiazulabel.updateallCoin(allcoin);
                }
                return;
            }
        }
    }

    public void Leftcoin(byte index, long leftcoin)
    {
        foreach (Xiazulabel xiazulabel in AllLabel)
        {
            if (xiazulabel.bianhao == index)
            {
                xiazulabel.updateplayCoin(leftcoin);
                return;
            }
        }
    }

    public void ShowDiannum(byte index, string diannum)
    {
        foreach (Xiazulabel xiazulabel in AllLabel)
        {
            if (xiazulabel.bianhao == index)
            {
                xiazulabel.Show(diannum);
                return;
            }
        }
    }

    private IEnumerator numberAni(UILabel label, long num1, long num2, string Bstr, float time)
    {
        long beginNum = num1;
        long endNum = num2;
        string labelPrefix = Bstr;

        float maxNumTime = 0.4f;
        bool bPlaying = false;

        string str1 = num1.ToString();
        string str2 = num2.ToString();
        int len1 = str1.Length;
        int len2 = str2.Length;

        string tmpstr = string.Empty;
        int len0;
        // The shorter number is left-padded with zeros so both digit strings have the same length;
        // for example, 7 to 120 becomes 007 and 120.
        if (len1 > len2)
        {
            len0 = len1;
            for (int i = 0; i < len0 - len2; i++)
            {
                tmpstr += "0";
            }
            str2 = tmpstr + str2;
        }
        else
        {
            len0 = len2;
            for (int i = 0; i < len0 - len1; i++)
            {
                tmpstr += "0";
            }
            str1 = tmpstr + str1;
        }

        // The total time is split evenly across the digits; for example, 0.9 s over three digits
        // gives 0.3 s per digit.
        if (len0 > 0)
        {
            time /= len0;
        }
        else
        {
            time = 0.3f;
        }
        int[] bEachNum = new int[len0];
        int[] eEachNum = new int[len0];
        for (int i = 0; i < len0; i++)
        {
            bEachNum[i] = int.Parse((str1[i]).ToString());
        }
        for (int i = 0; i < len0; i++)
        {
            eEachNum[i] = int.Parse((str2[i]).ToString());
        }
        // Rolling starts at the rightmost digit and moves left.
        int currlen = len0 - 1;

        // If both numbers are equal, no rolling happens and the loop just waits out one digit's
        // share of the time.
        if (beginNum != endNum)
        {
            bPlaying = true;
        }
        float passTime = 0;
        float smoothval = 0;
        float midTime = Time.time;
        while (passTime < time)
        {
            passTime = Time.time - midTime;
            if (bPlaying)
            {
                string numStr = string.Empty;
                smoothval = passTime / time;
                if (passTime < time)
                {
                    // The digit is lerped from its start value up to its end value + 20, which
                    // cycles it about twice through 0 to 9. For example, 3 to 5 runs 3 up to 25
                    // and shows each value mod 10, with 0 drawn as 1.
                    int p = (int)Mathf.Lerp(bEachNum[currlen], eEachNum[currlen] + 20, smoothval);
                    p = p % 10;
                    if (p == 0)
                    {
                        p = 1;
                    }
                    // The rolling digit is swapped in only to build the text, and the stored start
                    // digit is then restored.
                    int tmpnum = bEachNum[currlen];
                    bEachNum[currlen] = p;
                    for (int i = 0; i < bEachNum.Length; i++)
                    {
                        numStr += bEachNum[i];
                    }
                    bEachNum[currlen] = tmpnum;
                }
                else
                {
                    // When a digit's time is up, it is fixed at its end value and the next digit
                    // to the left starts with a fresh timer.
                    bEachNum[currlen] = eEachNum[currlen];
                    currlen--;
                    if (currlen <= -1)
                    {
                        numStr = endNum.ToString();
                        bPlaying = false;
                    }
                    else
                    {
                        passTime = 0;
                        midTime = Time.time;
                        for (int i = 0; i < bEachNum.Length; i++)
                        {
                            numStr += bEachNum[i];
                        }
                    }
                    // Once the leftmost digit is reached, it gets maxNumTime of 0.4 s instead of
                    // the per-digit share.
                    if (currlen == 0)
                    {
                        time = maxNumTime;
                    }
                }
                // Parsing drops the padding zeros, so 007 is shown as 7 after the prefix.
                long showNum = long.Parse(numStr);
                label.text = labelPrefix + showNum;
            }
            // Yielding a number simply waits one frame; Unity ignores the value itself.
            yield return 2;
        }
        yield return 1;
    }
}
