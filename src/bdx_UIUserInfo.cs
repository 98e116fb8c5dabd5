/*
 * Fills and toggles the ZJ panel for seat 1, the My panel for the local seat 0, and a detail frame
 * for seat 0. Start caches every label and sprite by child name, hides all three panels and sets
 * Zhuangindex to 1, so Start must run before any Show method. ShowUserInfo reads seat 0 from Desk,
 * caches its room-currency coin in allcoin and fills the detail frame. GenxinCoin then lowers that
 * cached figure by each amount. The marker objects in tesubiaozi are switched by Zhuangindex and
 * showtesubiaozi, and two click handlers send game messages through bdx_GameMsg.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 玩家信息UI显示
/// </summary>
public class bdx_UIUserInfo : MonoBehaviour
{
    private UILabel ZJName;
    private UILabel ZJcoin;
    private UISprite ZJLVim;
    private UISprite zjbackImg;
    private UISprite ZJ_Head;
    private List<UISprite> zjInfo_Icon = new List<UISprite>();
    private Transform Zjtran;

    private UILabel myName;
    private UILabel mycoin;
    private UISprite myLVim;
    private UISprite my_Head;
    private UISprite mybackImg;
    private UISprite lightImg;
    private TweenColor colorAni;
    private Collider enableCollider;

    private Transform mytran;

    //路径细现
    private UILabel uInfo_Name;
    private UILabel uInfo_Coin;
    private UILabel uInfo_Quan;
    private UISprite uInfo_Head;
    private UISprite uInfo_Viplv;
    private UILabel uInfo_id;
    private List<UISprite> myInfo_Icon = new List<UISprite>();
    private Transform frm;

    public Transform[] tesubiaozi;

    /// <summary>
    /// Running coin total for seat 0. ShowUserInfo sets it and GenxinCoin lowers it.
    /// </summary>
    private long allcoin;
    /// <summary>
    /// Stored by Zhuangindex and read by Showzj, which shows the ZJ panel only while it is 1.
    /// </summary>
    private byte Zhuang;

    private bool Showxianxi = false;


    /// <summary>
    /// 全局引用
    /// </summary>
    #region
    private static bdx_UIUserInfo self = null;
    #endregion

    public byte Zhuangindex
    {
        set
        {
            // Value 1 hides all three markers. Value 0 shows the first two and leaves the third as
            // it was. Other values are stored with no visible change.
            Zhuang = value;

            if (value == 1)
            {
                tesubiaozi[0].gameObject.SetActive(false);
                tesubiaozi[1].gameObject.SetActive(false);
                tesubiaozi[2].gameObject.SetActive(false);
            }
            else if (value == 0)
            {
                tesubiaozi[0].gameObject.SetActive(true);
                tesubiaozi[1].gameObject.SetActive(true);
            }
        }
    }

    public void showtesubiaozi(byte type)
    {
        // Only type 2 acts, showing the third marker; setting Zhuangindex to 1 hides it again.
        if (type == 2)
        {
            tesubiaozi[2].gameObject.SetActive(true);
        }
    }

    //跟庄
    void jixudanzjclick()
    {
        bdx_GameMsg.Self.SendMsg_4_5(1);
    }

    #region 继承方法
    public static bdx_UIUserInfo Self
    {
        get { return self; }
    }

    // Use this for initialization
    void Start()
    {
        if (self == null)
        {
            self = this;
        }

        // Runs before the panels are cached. The setter only touches tesubiaozi, a public array
        // that has to be filled before Start.
        Zhuangindex = 1;

        //庄家部分信息显示
        Zjtran = transform.FindChild("ZJ");


        ZJName = Zjtran.FindChild("lbName").GetComponent<UILabel>();
        ZJcoin = Zjtran.FindChild("lbCoin").GetComponent<UILabel>();
        ZJ_Head = Zjtran.FindChild("headimg").GetComponent<UISprite>();
        ZJLVim = Zjtran.FindChild("lvimg").GetComponent<UISprite>();
        zjbackImg = Zjtran.FindChild("back").GetComponent<UISprite>();

        // Five level icons, lvico0 to lvico4; ShowZjInfo indexes them 0 to 4.
        zjInfo_Icon = new List<UISprite>();
        for (int i = 0; i < 5; i++)
        {
            UISprite icon = Zjtran.FindChild("lvico" + i.ToString()).GetComponent<UISprite>();
            zjInfo_Icon.Add(icon);
        }
        Zjtran.gameObject.SetActive(false);

        mytran = transform.FindChild("My");
        myName = mytran.FindChild("name").GetComponent<UILabel>();
        mycoin = mytran.FindChild("coin").GetComponent<UILabel>();
        my_Head = mytran.FindChild("headimg").GetComponent<UISprite>();
        myLVim = mytran.FindChild("lvImg").GetComponent<UISprite>();
        mybackImg = mytran.FindChild("back").GetComponent<UISprite>();
        lightImg = mytran.FindChild("light").GetComponent<UISprite>();
        colorAni = lightImg.GetComponent<TweenColor>();
        enableCollider = mytran.collider;
        mytran.gameObject.SetActive(false);

        frm = transform.FindChild("mydetail");
        uInfo_id = frm.FindChild("lbid").GetComponent<UILabel>();
        uInfo_Name = frm.FindChild("lbName").GetComponent<UILabel>();
        uInfo_Coin = frm.FindChild("lbCoin").GetComponent<UILabel>();
        uInfo_Quan = frm.FindChild("lbQuan").GetComponent<UILabel>();
        uInfo_Head = frm.FindChild("headimg").GetComponent<UISprite>();
        uInfo_Viplv = frm.FindChild("lvimg").GetComponent<UISprite>();
        myInfo_Icon = new List<UISprite>();
        for (int i = 0; i < 5; i++)
        {
            UISprite icon = frm.FindChild("lvico" + i.ToString()).GetComponent<UISprite>();
            myInfo_Icon.Add(icon);
        }

        HideFrm();
    }

    private void HideFrm()
    {
        frm.gameObject.SetActive(false);
    }
    #endregion

    public void HideZj()
    {
        Zjtran.gameObject.SetActive(false);
    }

    public void Showzj()
    {
        if (Zhuang == 1)
        {
            Zjtran.gameObject.SetActive(true);
        }
    }

    private void ShowFrm()
    {
        frm.gameObject.SetActive(true);
    }

    /// <summary>
    /// 显示庄家信息（昵称、金钱、头像、VIP等级）
    /// </summary>
    public void ShowZjInfo()
    {
        // Seat 1's m_Coin6 drives the VIP sprite and the icon count, while the coin label shows
        // m_Coin0.
        long allCoin = Desk.Players[1].m_Coin6;

        ZJName.text = Desk.Players[1].shortNick;
        ZJcoin.text = Desk.Players[1].m_Coin0.ToString();
        ZJ_Head.spriteName = Desk.Players[1].HeadImgName + "_1";

        int viplevel = GameSDK.GetVipLevelByCoin6(allCoin);

        // The icon count runs from 1 to 5 for a non-negative level. Level 7 gives 7 % 5 + 1 = 3,
        // so icons 0 to 2 show ico0 and icons 3 and 4 show ico6.
        int getIcon = (GameSDK.GetVIPLevel(allCoin) % 5) + 1;
        ZJLVim.spriteName = "lv" + viplevel.ToString();
        string iconame = "ico0";
        for (int i = 0; i < getIcon; i++)
        {
            zjInfo_Icon[i].spriteName = iconame;
        }

        for (int i = getIcon; i < 5; i++)
        {
            zjInfo_Icon[i].spriteName = "ico6";
        }

        Zjtran.gameObject.SetActive(true);
    }

    public void GenxinCoin(int coin)
    {
        // The main label is lowered cumulatively: with allcoin at 1000, amounts 100 and then 50
        // show 900 and then 850. The detail label subtracts each amount from m_Coin0 alone, so it
        // reflects only the latest amount unless Desk updates m_Coin0.
        var myall = allcoin - coin;
        mycoin.text = myall.ToString();

        var danconly = Desk.Players[0].m_Coin0 - coin;
        uInfo_Coin.text = danconly.ToString();
        allcoin -= coin;
    }

    public void ShowUserInfo()
    {
        long allCoin = Desk.Players[0].m_Coin6;

        myName.text = Desk.Players[0].shortNick;
        my_Head.spriteName = Desk.Players[0].HeadImgName + "_1";
        // The main label and allcoin use the current room's coin type, whereas the detail frame
        // shows m_Coin0 and m_Coin5.
        mycoin.text = Desk.Players[0].GetCoin(Room.currRoomInfo.coinType).ToString();

        allcoin = Desk.Players[0].GetCoin(Room.currRoomInfo.coinType);
        uInfo_Head.spriteName = Desk.Players[0].HeadImgName;

        myLVim.spriteName = "lv" + GameSDK.GetVipLevelByCoin6(allCoin).ToString();
        mytran.gameObject.SetActive(true);

        // Refreshes the detail frame's contents without showing it; user_click toggles whether it
        // is visible.
        showUserInfoFrm();
    }

    private void showUserInfoFrm()
    {
        long allCoin = Desk.Players[0].m_Coin6;

        uInfo_id.text = string.Format("ID:{0}", Desk.Players[0].Uid);
        uInfo_Name.text = Desk.Players[0].shortNick;
        uInfo_Coin.text = Desk.Players[0].m_Coin0.ToString();
        uInfo_Quan.text = Desk.Players[0].m_Coin5.ToString();
        uInfo_Head.spriteName = Desk.Players[0].HeadImgName;

        int viplevel = GameSDK.GetVipLevelByCoin6(allCoin);

        int getIcon = (GameSDK.GetVIPLevel(allCoin) % 5) + 1;
        uInfo_Viplv.spriteName = "lv" + viplevel.ToString();
        string iconame = "ico0";
        for (int i = 0; i < getIcon; i++)
        {
            myInfo_Icon[i].spriteName = iconame;
        }

        for (int i = getIcon; i < 5; i++)
        {
            myInfo_Icon[i].spriteName = "ico6";
        }
    }

    void user_click()
    {
        // Showxianxi starts false and Start hides the frame, so the first click shows it.
        if (Showxianxi)
        {
            Showxianxi = false;
            HideFrm();
        }
        else
        {
            Showxianxi = true;
            ShowFrm();
        }
    }

    void xiazhuanclick()
    {
        byte potno = 2;
        bdx_GameMsg.Self.SendMsg_4_4(potno, 0);
    }
}
