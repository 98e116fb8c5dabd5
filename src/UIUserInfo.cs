/*
 * Manages the three seats' name tags and hover info panels. Start caches each seat's child widgets
 * under user0..2 and frm0..2, hides them all, and subscribes to screen-type and game-clear events;
 * the first instance becomes Self. ShowUserInfo fills a seat's tag and panel from Desk.Players and
 * enables its collider, and HideUser reverses that. The NGUI-bound handlers open or close panels
 * on hover and click.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIUserInfo : MonoBehaviour
{
    /// <summary>
    /// Only the first instance to reach Start is kept; later instances still subscribe to the
    /// events but don't replace it.
    /// </summary>
    static UIUserInfo self = null;
    public static UIUserInfo Self
    {
        get { return self; }
    }
    //用户名，和背景
    UILabel[] userNames = new UILabel[3];
    UISprite[] backImg = new UISprite[3];
    /// <summary>
    /// Enabled only while the seat is shown; sm_click_user uses it to choose which panels to open.
    /// </summary>
    Collider[] enableCollider = new Collider[3];

    //详细信息
    UILabel[] uInfo_Name = new UILabel[3];
    UILabel[] uInfo_Coin = new UILabel[3];
    UILabel[] uInfo_Quan = new UILabel[3];
    UISprite[] uInfo_Head = new UISprite[3];
    UISprite[] uInfo_Viplv = new UISprite[3];
    UILabel[] uInfo_id = new UILabel[3];

    List<UISprite>[] uInfo_Icon = new List<UISprite>[3];
    private Transform[] frm=new Transform[3];//详细信息框
     
        void Start()
    {
        // Both handlers are removed in MessageLogic_event_ClearGame; until that runs, the events
        // keep a reference to this component.
        UIPad.initScreenEvents += UIPad_initScreenEvents;
        MessageLogic.event_ClearGame += MessageLogic_event_ClearGame;
        if (self == null) self = this; //赋值实例

        for (int i = 0; i < 3; i++)
        {
            // A missing child makes FindChild return null, and the following lookup then throws.
            Transform t = transform.FindChild("user" + i); //姓名背景
            userNames[i] = t.FindChild("name").GetComponent<UILabel>();  //姓名
            backImg[i] = t.FindChild("back").GetComponent<UISprite>();  //背景
            enableCollider[i] = t.collider;
            userNames[i].enabled = false;
            backImg[i].enabled = false;
            enableCollider[i].enabled = false;

        }

        for (byte i = 0; i < 3; i++)
        {
            frm[i] = transform.FindChild("frm" + i); //玩家详细信息  0代表自己，1，2代表顺时针方向其他玩家
            uInfo_id[i] = frm[i].FindChild("lbid").GetComponent<UILabel>();     //id
            uInfo_Name[i] = frm[i].FindChild("lbName").GetComponent<UILabel>();     //姓名
            uInfo_Coin[i] = frm[i].FindChild("lbCoin").GetComponent<UILabel>();     //金币
            uInfo_Quan[i] = frm[i].FindChild("lbQuan").GetComponent<UILabel>();     //奖券
            uInfo_Head[i] = frm[i].FindChild("headimg").GetComponent<UISprite>();   //头像
            uInfo_Viplv[i] = frm[i].FindChild("lvimg").GetComponent<UISprite>();    //vip等级
            uInfo_Icon[i] = new List<UISprite>();
            // Each panel has five icon sprites, lvico0..4, which showUserInfoFrm indexes 0..4.
            for (int j = 0; j < 5; j++)
            {
                UISprite us = frm[i].FindChild("lvico" + j).GetComponent<UISprite>();   //vip图标
                uInfo_Icon[i].Add(us);
            }
            //隐藏悬浮窗口
            HideFrm(i);
        }
    }

    void MessageLogic_event_ClearGame()
    {
        UIPad.initScreenEvents-=UIPad_initScreenEvents;
        MessageLogic.event_ClearGame-=MessageLogic_event_ClearGame;
    }
    /// <summary>
    /// Wide screen types enlarge the whole widget by a quarter, 4:3 restores normal scale, and any
    /// other type leaves the scale unchanged.
    /// </summary>
    void UIPad_initScreenEvents(ScreenType stype)
    {
        switch (stype)
        {
            case ScreenType.Maybe_16x9:
            case ScreenType.Maybe_5x3:
            case ScreenType.Maybe_16x10:
            case ScreenType.Maybe_3x2:
            transform.localScale = new Vector3(1.25f, 1.25f, 1.25f);
   			break;
			case ScreenType.Maybe_4x3:
			transform.localScale = new Vector3(1f, 1f, 1f);
    		break;
        }
    }
    void HideFrm(byte playerIndex)
    {
        frm[playerIndex].gameObject.SetActive(false);
    }
    void ShowFrm(byte playerIndex)
    {
        frm[playerIndex].gameObject.SetActive(true);
    }

    //公开方法：初始化、，，
    public void Init()
    {
    }
    /// <summary>
    /// 显示指定座位的玩家信息
    /// </summary>
    /// <param name="playerIdx"></param>
    public void ShowUserInfo(byte playerIdx)
    {
        long coin=Desk.Players[playerIdx].m_Coin6;
        // The tag uses NGUI color markup for two segments: the nickname, then the coin amount for
        // the room's coin type.
        userNames[playerIdx].text = string.Format("[f0f0f0]{0}[-]   [f8AA00]{1}[-]", Desk.Players[playerIdx].shortNick,Desk.Players[playerIdx].GetCoin(Room.currRoomInfo.coinType));
  
        userNames[playerIdx].enabled = true;
        backImg[playerIdx].enabled = true;
        enableCollider[playerIdx].enabled = true;
        // The background is stretched to the measured text width plus 20, at a fixed height of 20;
        // a 120-wide text gives a 140 by 20 background.
        float length = 0f;
        Bounds bou = NGUIMath.CalculateRelativeWidgetBounds(userNames[playerIdx].transform.parent, userNames[playerIdx].transform);
        length += bou.size.x + 20f;
        backImg[playerIdx].transform.localScale = new Vector3(length, 20, 1f);
        showUserInfoFrm(playerIdx);
    }
    public void HideUser(byte playerIdx)
    {
        userNames[playerIdx].enabled = false;
        backImg[playerIdx].enabled = false;
        enableCollider[playerIdx].enabled = false;
        HideFrm(playerIdx);
        // Also closes seat 0's panel, because sm_click_user reads frm[0] to decide whether a click
        // hides or shows; after this, the next click shows panels again.
        if (frm[0].gameObject.activeSelf)
        {
            HideFrm(0);
        }
    }
    //内部方法：显示详细信息窗口、然后是对应控件的点击函数
    void showUserInfoFrm(byte playerIdx)
    {
        long coin=Desk.Players[playerIdx].m_Coin6;
        uInfo_id[playerIdx].text = string.Format("ID:{0}", Desk.Players[playerIdx].Uid);
        uInfo_Name[playerIdx].text = Desk.Players[playerIdx].shortNick;
        uInfo_Coin[playerIdx].text = Desk.Players[playerIdx].m_Coin0.ToString();
        uInfo_Quan[playerIdx].text=Desk.Players[playerIdx].m_Coin5.ToString();
        uInfo_Head[playerIdx].spriteName = Desk.Players[playerIdx].HeadImgName;

        // Filled icons number the VIP level modulo 5 plus 1, so one to five for a non-negative
        // level. For example, level 7 gives three ico0 icons and two ico6. The level sprite comes
        // from a separate call on the same coin value.
        int v = GameSDK.GetVipLevelByCoin6(coin);
        int ico = GameSDK.GetVIPLevel(coin) % 5 + 1;
        uInfo_Viplv[playerIdx].spriteName = "lv" + v;
        string str = "ico0";
        for (int i = 0; i < ico; i++)
        {
            uInfo_Icon[playerIdx][i].spriteName = str;
        }
        for (int i = ico; i < 5; i++)
        {
            uInfo_Icon[playerIdx][i].spriteName = "ico6";
        }

    }
    //NGUI 绑定的函数。
    void sm_mousein_user0()
    {
        ShowFrm(0);
    }
    void sm_mousein_user1()
    {
        ShowFrm(1);
    }
    void sm_mousein_user2()
    {
        ShowFrm(2);
    }
    void sm_mousein_user3()
    {
        ShowFrm(3);
    }
    void sm_mouseout_user0()
    {
        HideFrm(0);
    }
    void sm_mouseout_user1()
    {
        HideFrm(1);
    }
    void sm_mouseout_user2()
    {
        HideFrm(2);
    }
    void sm_mouseout_user3()
    {
        HideFrm(3);
    }
    /// <summary>
    /// Uses seat 0's panel as the toggle state: if it is open, every panel closes; otherwise only
    /// seats whose tag collider is enabled open.
    /// </summary>
    void sm_click_user()
    {
        if (frm[0].gameObject.activeSelf)
        {
            for (byte i = 0; i < 3; i++)
                HideFrm(i);
        }
        else
        {
            for (byte i = 0; i < 3; i++)
                if(enableCollider[i].enabled)
                    ShowFrm(i);
        }
    }
}
