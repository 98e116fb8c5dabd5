/*
 * Drives the settlement view: per-seat coin change labels, round effects and a scrolling history
 * list of three-pot results. showefit is the per-round entry. When all three pots share one value
 * it spawns a timed effect, with sound for values 1 and 2 and a lightning burst for 1. Then, if
 * the player is at a desk, it appends a history row via AddZhanji. AddZhanji names rows by the
 * counter ToZj and GetHide trims the oldest by FromZj, so the two counters together index the live
 * rows. Suanfenfeixi sums signed pot amounts into one or two labels through Showaddcoin, and init
 * hides those labels again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class bdx_UISuanfen : MonoBehaviour
{
    public GameObject zhuanjiTmp;
    public UIGrid grid;
    public GameObject[] effteo;
    public Transform[] dfieopos;
    public Transform sanguang;
    public UIScrollBar bar;
    public TweenTransform Zjmianban;
    private bool iszjshow = false;

    /// <summary>
    /// One floating coin label per seat, index 0 and 1. Start finds them under the children play0
    /// and play1, and Showaddcoin uses them.
    /// </summary>
    private Transform[] labelanim = new Transform[2];
    /// <summary>
    /// Start and end gradient colours for a gain; the two fields after it are the colours for a
    /// loss.
    /// </summary>
    private Color32 bwindefen = new Color32(255, 177, 0, 255);
    private Color32 ewindefen = new Color32(255, 241, 0, 255);
    private Color32 blosedefen = new Color32(0, 202, 255, 255);
    private Color32 elosedefen = new Color32(114, 202, 255, 255);
    private Transform zjmianban;
    /// <summary>
    /// FromZj is the name of the oldest row still in the grid, and ToZj is the name the next row
    /// will get; their difference is the live row count.
    /// </summary>
    private int FromZj = 0;
    private int ToZj = 0;
    private int Zhanjileng = 20;

    /// <summary>
    /// 全局引用
    /// </summary>
    #region
    private static bdx_UISuanfen suanfrnAnim = null;
    public static bdx_UISuanfen Self
    {
        get { return suanfrnAnim; }
    }
    #endregion
    #region 继承方法

    // Use this for initialization
    void Start()
    {
        if (suanfrnAnim == null)
        {
            suanfrnAnim = this;
        }

        // The loop bound 2 matches the size of labelanim.
        string pbstr = "play";
        for (int i = 0; i < 2; i++)
        {
            Transform parent = transform.FindChild(pbstr + i.ToString());

            labelanim[i] = parent.FindChild("labelanim");
            labelanim[i].gameObject.SetActive(false);
        }

        zjmianban = transform.FindChild("Zhanji");
        zjmianban.gameObject.SetActive(false);
    }
    #endregion

    public void init()
    {
        foreach (var item in labelanim)
        {
            item.gameObject.SetActive(false);
        }
    }

    public void Hidezji()
    {
    }

    private void GetHide()
    {
        // Keeps at most Zhanjileng + 1 rows in the grid. With Zhanjileng 20, adding row 21 gives
        // ToZj 22 and FromZj 0, so row "0" is destroyed and FromZj becomes 1. Only one row is
        // removed per call.
        if ((ToZj - FromZj) > Zhanjileng)
        {
            GameObject gjcube = grid.transform.FindChild(FromZj.ToString()).gameObject;
            // Taken out of the grid at once, as its destruction waits for the frame's end.
            gjcube.transform.parent = null;
            Destroy(gjcube);
            FromZj++;
        }
    }

    public void Show(byte[] zhanj)
    {

    }

    private string[] zhuanhuan(byte[] zhanj)
    {
        // Maps each byte to display text. 0 to 9 become their digits, 11 and 12 become the two
        // strings from bdx_GameString, and 10 or any value above 12 leaves that entry null. For
        // {3, 11, 12} the result is {"3", Sf_gang text, Sf_bao text}.
        int len = zhanj.Length;
        string[] zj = new string[len];

        for (int i = 0; i < len; i++)
        {
            if (zhanj[i] > 9)
            {
                if (zhanj[i] == 11)
                {
                    zj[i] = bdx_GameString.cnString.Sf_gang;
                }
                else if (zhanj[i] == 12)
                {
                    zj[i] = bdx_GameString.cnString.Sf_bao;
                }
            }
            else
            {
                zj[i] = zhanj[i].ToString();
            }
        }

        return zj;
    }

    /// <summary>
    /// 添加战绩
    /// </summary>
    private void AddZhanji(byte pot1, byte pot2, byte pot3)
    {
        // The first row opens the history panel and plays its tween in the direction of iszjshow,
        // which stays false until Zj_click flips it. Later rows skip this while the panel stays
        // active.
        if (!zjmianban.gameObject.activeSelf)
        {
            zjmianban.gameObject.SetActive(true);
            Zjmianban.Play(iszjshow);
        }

        GameObject wz = Instantiate(zhuanjiTmp) as GameObject;
        // The name is set before ToZj is incremented, so the first row is "0", matching FromZj in
        // GetHide.
        wz.name = ToZj.ToString();
        wz.transform.parent = grid.transform;
        wz.transform.localScale = new Vector3(1, 1, 1);

        UISlicedSprite tian = wz.transform.FindChild("tian").GetComponent<UISlicedSprite>();
        UISlicedSprite di = wz.transform.FindChild("di").GetComponent<UISlicedSprite>();
        UISlicedSprite ren = wz.transform.FindChild("ren").GetComponent<UISlicedSprite>();

        // Each pot gets the lose sprite for value 1 and the win sprite for any other value,
        // including 0.
        if (pot1 == 1)
        {
            tian.spriteName = "lose";
        }
        else
        {
            tian.spriteName = "win";
        }

        if (pot2 == 1)
        {
            di.spriteName = "lose";
        }
        else
        {
            di.spriteName = "win";
        }

        if (pot3 == 1)
        {
            ren.spriteName = "lose";
        }
        else
        {
            ren.spriteName = "win";
        }

        // Incremented before GetHide, so the count includes the new row when the limit is checked.
        ToZj++;
        GetHide();

        // Asks the grid to lay out again after the added and possibly removed rows.
        grid.repositionNow = true;

        // Once there are more than six rows, the list is scrolled to its end so the newest row is
        // in view. This happens in a coroutine after a 0.1 s wait.
        if (ToZj > 6)
        {
            StartCoroutine(Szhuanganim());
        }
    }

    IEnumerator Szhuanganim()
    {
        yield return new WaitForSeconds(0.1f);
        bar.scrollValue = 1;
    }

    public void showefit(byte pot1, byte pot2, byte pot3, Transform tran)
    {
        // Index stays 0 when all three pots agree on a value other than 1 or 2, so effteo[0] is
        // spawned without a sound in that case. Mixed results spawn no effect.
        int index = 0;
        if (pot1 == pot2 && pot1 == pot3)
        {
            if (pot1 == 1)
            {
                index = 0;
                //特殊播放声音
                bdx_SoundHelper.Self.PlaySound("tongsha", bdx_SoundType.playerSound);
                showshandian();
            }
            else if (pot1 == 2)
            {
                index = 1;
                bdx_SoundHelper.Self.PlaySound("tongpei", bdx_SoundType.playerSound);
            }
            GameObject efc = Instantiate(effteo[index], tran.position, tran.rotation) as GameObject;
            // The effect removes itself after 1.5 s.
            Destroy(efc, 1.5f);
        }

        // History rows are added only at a desk, whether or not an effect played.
        if (Desk.IsInDesk())
        {
            AddZhanji(pot1, pot2, pot3);
        }

    }

    //频闪点射击声音+特效
    private void showshandian()
    {
        // Needs dfieopos to hold at least three points. Each copy of effteo[2] is removed after
        // 0.5 s.
        for (int i = 0; i < 3; i++)
        {
            GameObject wz = Instantiate(effteo[2], dfieopos[i].position, dfieopos[i].rotation) as GameObject;
            Destroy(wz, 0.5f);
        }

        bdx_SoundHelper.Self.PlaySound("effDianpao", bdx_SoundType.deskSound);

        sanguang.animation.Play("tongsha_lighting_shanguang");
    }

    /// <summary>
    /// 显示金币增减动画
    /// </summary>
    /// <param name="allpotzj">全局注分信息</param>
    /// <param name="playallpotzj">当前玩家注分信息</param>
    /// <param name="zj">当前玩家的ID，用来判断是否显示好友的注分情况</param>
    public void Suanfenfeixi(List<long>[] allpotzj, List<long>[] playallpotzj, byte zj)
    {
        // Each list is read as [0], a flag where 1 adds and anything else subtracts, and [2], an
        // amount. With zj 0, only playallpotzj is summed, into seat 0; otherwise allpotzj is also
        // summed, into seat 1. For entries {1,_,300} and {2,_,100} the sum is 200, shown as +200.
        // playallpotzj must have at least as many entries as allpotzj, since both are walked with
        // its length.
        int len = allpotzj.Length;
        long myallpot = 0;
        long zallpot = 0;

        if (zj == 0)
        {
            for (int i = 0; i < len; i++)
            {
                if (playallpotzj[i][0] == 1)
                {
                    zallpot += playallpotzj[i][2];
                }
                else
                {
                    zallpot -= playallpotzj[i][2];
                }
            }

            // A sum of 0 takes the loss branch, but Showaddcoin then shows nothing.
            if (zallpot > 0)
            {
                Showaddcoin(0, zallpot, true);
            }
            else
            {
                Showaddcoin(0, System.Math.Abs(zallpot), false);
            }
        }
        else
        {
            for (int i = 0; i < len; i++)
            {
                if (allpotzj[i][0] == 1)
                {
                    myallpot += allpotzj[i][2];
                }
                else
                {
                    myallpot -= allpotzj[i][2];
                }

                if (playallpotzj[i][0] == 1)
                {
                    zallpot += playallpotzj[i][2];
                }
                else
                {
                    zallpot -= playallpotzj[i][2];
                }
            }


            if (zallpot > 0)
            {
                Showaddcoin(0, zallpot, true);
            }
            else
            {
                Showaddcoin(0, System.Math.Abs(zallpot), false);
            }
            if (myallpot > 0)
            {
                Showaddcoin(1, myallpot, true);
            }
            else
            {
                Showaddcoin(1, System.Math.Abs(myallpot), false);
            }

        }

    }

    private void Showaddcoin(byte playindex, long coin, bool iswin)
    {
        // A zero amount leaves the label as it was, neither shown nor updated.
        if (coin != 0)
        {
            labelanim[playindex].gameObject.SetActive(true);
            UILabel lb = labelanim[playindex].FindChild("Label").GetComponent<UILabel>();

            if (iswin)
            {
                lb.text = "+" + coin.ToString();
                lb.bColor = bwindefen;
                lb.eColor = ewindefen;
            }
            else
            {
                lb.text = "-" + coin.ToString();
                lb.bColor = blosedefen;
                lb.eColor = elosedefen;
            }
        }
    }

    void Zj_click()
    {
        // Flips iszjshow and plays the panel tween toward the new state.
        if (iszjshow)
        {
            iszjshow = false;
            Zjmianban.Play(iszjshow);
        }
        else
        {
            iszjshow = true;
            Zjmianban.Play(iszjshow);
        }
    }
}
