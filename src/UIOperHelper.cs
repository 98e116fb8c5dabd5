/*
 * Shows the mahjong operation buttons (chi, peng, gang, hu, pass, liangdao), lays them out and
 * turns clicks into messages sent through GameMsg.SendMsg_4_21. CheckOper starts a coroutine that
 * waits for MJHelper.IsAskingHu to clear, then reads the shared MJHelper.CurrOper list and either
 * shows buttons or sends pass. The button handlers filter CurrOper by operation type: a single
 * match is sent at once, while several matches open a tile panel whose tiles carry their CurrOper
 * index in Owner, so the Majiang click handler can send the chosen entry. The component also
 * drives the per-player "can hu" panels of winning tiles and the liangdao/anpu flow, which
 * recolors and enables hand tiles through GameRun state. Start must run first because it builds
 * every cached array and subscribes the static events that ClearGame removes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UIOperHelper : MonoBehaviour
{
    /// <summary>
    /// Singleton backing field; only the first Start assigns it, so Self is null before any Start
    /// has run and later instances never replace it.
    /// </summary>
    private static UIOperHelper self = null;
    public static UIOperHelper Self
    {
        get
        {
            return self;
        }
    }
    /// <summary>
    /// Slots used by the code: 0 chi, 1 peng, 2 gang, 3 hu, 4 pass, 5 chi/peng/gang tile panel, 6
    /// liangdao, 7 liang tile panel, 8 shown during the liang/anpu flow. ShowOper places slots 0 to
    /// 4 and 6.
    /// </summary>
    public Transform[] OperBtns;
    /// <summary>
    /// Slots 0 to 2 are per-player toggle buttons; slots 3 to 5 are the matching winning-tile
    /// panels, each with Majiang children, back1/back2 sprites and a UITweener.
    /// </summary>
    public Transform[] CanhuBtns;
    /// <summary>
    /// One image per player, shown together with that player's can-hu button.
    /// </summary>
    public Transform[] Imgni;
    public UILabel zhaHuAni;

    /// <summary>
    /// 吃碰杠选牌
    /// </summary>
    private Majiang[] operPaiArr;

    /// <summary>
    /// 亮牌选牌
    /// </summary>
    private Majiang[] operLiangPaiArr;

    /// <summary>
    /// 提示是否要选择操作的牌
    /// </summary>
    public UILabel LiangLabel;

    /// <summary>
    /// 亮牌、暗扑确定按钮
    /// </summary>
    public GameObject quedingBtn;

    /// <summary>
    /// One tweener per can-hu panel. Play(true) runs it forward and Play(false) runs it in reverse;
    /// the canhu click handlers alternate the two.
    /// </summary>
    private UITweener[] frmtweenerani = new UITweener[3];

    /// <summary>
    /// Panel positions and scales captured in Start, so Init can restore them for a new round.
    /// </summary>
    private Vector3[] vecbtn = new Vector3[3];
    private Vector3[] scabtn = new Vector3[3];
    /// <summary>
    /// Winning tile values per player. ShowcanhuBtn stores the caller's list itself, not a copy, so
    /// the Sort in ShowhuSelect and the Clear in Init also change the caller's list.
    /// </summary>
    public List<byte>[] Allhuarr = new List<byte>[3];
    /// <summary>
    /// Per-player toggle state for the canhu click handlers; Init sets every entry back to false.
    /// </summary>
    private bool[] iscanhu = new bool[3];
    /// <summary>
    /// 背景
    /// </summary>
    private UISprite[] operKuangArr = new UISprite[2];
    /// <summary>
    /// Frame sprites (back1, back2) of the liang tile panel; ShowOperSelect(List&lt;byte&gt;)
    /// scales them to fit.
    /// </summary>
    private UISprite[] operLiangKuangArr = new UISprite[2];
    /// <summary>
    /// Majiang children of each can-hu panel. ShowhuSelect needs at least as many as there are
    /// winning tiles.
    /// </summary>
    private List<Majiang>[] hupaiArr = new List<Majiang>[3];
    /// <summary>
    /// Frame sprites of each can-hu panel, in the order back1, back2.
    /// </summary>
    private List<UISprite>[] hukuangArr = new List<UISprite>[3];
   
    /// <summary>
    /// 每个按钮出现的间隔
    /// </summary>
    private readonly Vector3 Offset = new Vector3(-80, 0, 0);
    /// <summary>
    /// Copied from CheckOper's argument. It decides whether pass (OPER_GUO) goes to the server on
    /// pass, on timeout, when nothing can be done, or after a false win leaves no options.
    /// </summary>
    private bool flgSendGuo = false;

    /// <summary>
    /// Caching happens before Hide and before the events are subscribed, so the handlers never find
    /// the arrays empty. FindChild throws if a back1 or back2 child is missing.
    /// </summary>
    void Start()
    {
        UIPad.initScreenEvents += UIPad_initScreenEvents;
        if (self == null)
        {
            self = this;
        }
        // The chi panel needs three Majiang children per chi option, because ShowOperSelect fills
        // idxs.Count * 3 slots.
        operPaiArr = OperBtns[5].GetComponentsInChildren<Majiang>();
        operKuangArr[0] = OperBtns[5].FindChild("back1").GetComponent<UISprite>();
        operKuangArr[1] = OperBtns[5].FindChild("back2").GetComponent<UISprite>();
        
        operLiangPaiArr = OperBtns[7].GetComponentsInChildren<Majiang>();
        operLiangKuangArr[0] = OperBtns[7].FindChild("back1").GetComponent<UISprite>();
        operLiangKuangArr[1] = OperBtns[7].FindChild("back2").GetComponent<UISprite>();
        for (int i = 0; i < 3; i++)
        {
            hupaiArr[i] = new List<Majiang>();
            hukuangArr[i] = new List<UISprite>();
            Majiang[] arr = CanhuBtns[i + 3].GetComponentsInChildren<Majiang>();
            for (int j = 0; j < arr.Length; j++)
            {
                hupaiArr[i].Add(arr[j]);
            }
            hukuangArr[i].Add(CanhuBtns[i + 3].FindChild("back1").GetComponent<UISprite>());
            hukuangArr[i].Add(CanhuBtns[i + 3].FindChild("back2").GetComponent<UISprite>());
            // Each panel's tween is set to its reversed end and the panel hidden, so every player
            // starts with nothing shown.
            frmtweenerani[i] = CanhuBtns[i + 3].GetComponent<UITweener>();
            frmtweenerani[i].Play(false);
            CanhuBtns[i + 3].gameObject.SetActive(false);                                         
            CanhuBtns[i].gameObject.SetActive(false);
        }
        zhaHuAni.gameObject.SetActive(false);
        for (int i = 0; i < 3; i++)
        {
            Allhuarr[i] = new List<byte>();
            vecbtn[i] = CanhuBtns[i+3].localPosition;
            scabtn[i] = CanhuBtns[i + 3].localScale;
        }
        // These events are static, so they hold this instance until MessageLogic_event_ClearGame
        // removes the handlers.
        Majiang.uipaiClick += Majiang_paiClick;
        Majiang.uipaiMouseIn += Majiang_uipaiMouseIn;
        Majiang.uipaiMouseOut += Majiang_uipaiMouseOut;
        MessageLogic.event_ClearGame += MessageLogic_event_ClearGame;
        Hide();
    }

    /// <summary>
    /// Removes every handler Start added, this one included. The singleton field is left set.
    /// </summary>
    void MessageLogic_event_ClearGame()
    {
        UIPad.initScreenEvents -= UIPad_initScreenEvents;
        Majiang.uipaiClick -= Majiang_paiClick;
        Majiang.uipaiMouseIn -= Majiang_uipaiMouseIn;
        Majiang.uipaiMouseOut -= Majiang_uipaiMouseOut;
        MessageLogic.event_ClearGame -= MessageLogic_event_ClearGame;
    }

    /// <summary>
    /// Scales the whole operation UI for wide screens (1.5) and 4:3 screens (1.2). Any other screen
    /// type keeps the current scale.
    /// </summary>
    void UIPad_initScreenEvents(ScreenType stype)
    {
        switch (stype)
        {
            case ScreenType.Maybe_16x9:
            case ScreenType.Maybe_5x3:
            case ScreenType.Maybe_16x10:
            case ScreenType.Maybe_3x2:
                 this.transform.localScale = new Vector3(1.5f, 1.5f,1.5f);
                break;
            case ScreenType.Maybe_4x3:
                this.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                break;
        }
    }

    /// <summary>
    /// Per-round reset. Clearing Allhuarr also empties the lists that callers passed to
    /// ShowcanhuBtn, since the same list objects are held. Clearing it also lets ShowcanhuBtn
    /// accept new winning tiles.
    /// </summary>
    public void Init()
    {      
        foreach (Majiang mj in operLiangPaiArr)
        {
            mj.ISelected = false;
        }
        foreach (Transform trans in CanhuBtns)
        {
            trans.gameObject.SetActive(false);
        }
        for (int i = 0; i < 3; i++)
        {
            frmtweenerani[i].Reset();
            Allhuarr[i].Clear();
            Imgni[i].gameObject.SetActive(false);
            CanhuBtns[i+3].localPosition = vecbtn[i];
            CanhuBtns[i+3].localScale = scabtn[i];
            iscanhu[i] = false;
        }
    }


    /// <summary>
    /// mj.Owner is the CurrOper index written by ShowOperSelect. The chosen entry's operation and
    /// tile are sent, its highlight in the hand is removed, and the buttons and countdown are
    /// hidden.
    /// </summary>
    void Majiang_paiClick(Majiang mj)
    {
        GameMsg.Self.SendMsg_4_21(MJHelper.CurrOper[mj.Owner].Oper, MJHelper.CurrOper[mj.Owner].Pai);
        GameRun.Self.playerHandsPai.FindOperPaiChangecol(MJHelper.CurrOper[mj.Owner].Pai, MJHelper.CurrOper[mj.Owner].Oper, false);
        Hide();
        UIDaojishi.Self.Hide();
    }


    /// <summary>
    /// Hovering a panel tile highlights the hand tiles that its CurrOper entry would use.
    /// </summary>
    void Majiang_uipaiMouseIn(Majiang mj)
    {
        GameRun.Self.playerHandsPai.FindOperPaiChangecol(MJHelper.CurrOper[mj.Owner].Pai, MJHelper.CurrOper[mj.Owner].Oper, true);
    }

    void Majiang_uipaiMouseOut(Majiang mj)
    {
        // The highlight stays while the tile value is in Anpu or while Liangdao[0] is set, so
        // hovering does not undo that coloring.
        if (!GameRun.Self.Anpu.Contains(mj.PaiVal)&&!GameRun.Self.Liangdao[0])
        {
            GameRun.Self.playerHandsPai.FindOperPaiChangecol(MJHelper.CurrOper[mj.Owner].Pai, MJHelper.CurrOper[mj.Owner].Oper, false);
        }
    }



    /// <summary>
    /// 出现可操作界面
    /// </summary>
    public void CheckOper(bool flgdachu)
    {
        // Runs as a coroutine so the wait on IsAskingHu does not block the frame.
        StartCoroutine(checkOper(flgdachu));
    }

    /// <summary>
    /// When the countdown runs out it acts as a pass click. That click does nothing unless the pass
    /// button (slot 4) is visible.
    /// </summary>
    public void DaojishiOver()
    {
        sm_guo_click();
    }

    /// <summary>
    /// Yielding any value that is not a Unity instruction waits one frame. The loop waits until the
    /// hu query ends, then waits one more frame before reading CurrOper.
    /// </summary>
    IEnumerator checkOper(bool flgdachu)
    {
        while (MJHelper.IsAskingHu)
            yield return 3;
        yield return 3;
        flgSendGuo = flgdachu;
        List<OPERRet> ret = MJHelper.CurrOper;
        if (ret.Count > 0)
        {
            ShowOper(ret);
            // The operation countdown (type 1, which sm_guo_click checks) starts only when the
            // player cannot discard now.
            if (!GameRun.Self.playerHandsPai.CanChupai)
            {
                UIDaojishi.Self.ShowOper(1, 8);
            }
        }
        else//不可操作
        {
            // With no options, pass is sent only when the caller asked for it through flgdachu.
            if (flgSendGuo)
                GameMsg.Self.SendMsg_4_21(PaiOper.OPER_GUO, 0);
        }
    }

    /// <summary>
    /// 显示按钮
    /// </summary>
    void ShowOper(List<OPERRet> ret)
    {
        // Flags indexed like OperBtns. Slot 4 (pass) is set for any non-empty list, and slot 8 is
        // never set here, so OperBtns[8] is always hidden by ShowOper.
        bool[] arr = new bool[9];
        if (ret.Count > 0)
        {
            // One click sound plays for any list with options; a hu option adds its own sound.
            bdx_SoundHelper.Self.PlaySound("btnChi", bdx_SoundType.uiSound);
            arr[4] = true;
            foreach (OPERRet opr in ret)//出现可执行的操作按钮
            {
                switch (opr.Oper)
                {
                    case PaiOper.OPER_CHI_L:
                    case PaiOper.OPER_CHI_M:
                    case PaiOper.OPER_CHI_R:
                        arr[0] = true;
                        break;
                    case PaiOper.OPER_PENG:
                        arr[1] = true;
                        break;
                    case PaiOper.OPER_MGANG:
                    case PaiOper.OPER_BGANG:
                    case PaiOper.OPER_AGANG:
                    case PaiOper.OPER_PIZI:
                    case PaiOper.OPER_LAIZIG:
                        arr[2] = true;
                        break;
                    case PaiOper.OPER_BUHUA:
                        break;
                    case PaiOper.OPER_TING:
                        break;
                    case PaiOper.OPER_JIABEI:
                        break;
                    case PaiOper.OPER_HU:
                        bdx_SoundHelper.Self.PlaySound("btnHu", bdx_SoundType.uiSound);
                        arr[3] = true;
                        break;
                    case PaiOper.OPER_LIANGDAO:
                        arr[6] = true;
                        break;
                    default:
                        break;
                }
            }
            int num = 0;
            // Buttons are placed right to left, 80 units apart. Example: PENG and HU give pass at
            // 0, hu at -80 and peng at -160; liangdao, if present, takes the next slot at -240.
            for (int i = 4; i > -1; i--)
            {
                if (arr[i])
                {
                    OperBtns[i].localPosition = Offset * (num++);
                    OperBtns[i].gameObject.SetActive(true);
                }
            }

            if (arr[6])
                       {
                           OperBtns[6].localPosition = Offset * (num++);
                           OperBtns[6].gameObject.SetActive(true);
                       }
            OperBtns[8].gameObject.SetActive(arr[8]);
        }
    }

    /// <summary>
    /// 隐藏所有操作
    /// </summary>
    public void Hide()
    {
        // Deactivates every slot, tile panels included. The can-hu buttons, LiangLabel and
        // quedingBtn are left unchanged.
        foreach (Transform trans in OperBtns)
        {
            trans.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 亮倒时显示操作
    /// </summary>
    public void ShowTingBtn(bool ting)
    {
        OperBtns[6].gameObject.SetActive(ting);
    }

    public void ShowcanhuBtn(bool canhu,byte playerIndex,List<byte> huarr)
    {
        // Only the first non-empty list for a player is taken. While Allhuarr already holds tiles,
        // later calls with canhu true do nothing until Init clears it.
        if (canhu)
        {
            if(Allhuarr[playerIndex].Count==0)
            {
                Allhuarr[playerIndex] = huarr;
                StartCoroutine(playcanhuBtnani(playerIndex));
            }
        }
        else
        {
            // Hiding keeps the stored tiles, so a later canhu true call is still ignored.
            CanhuBtns[playerIndex].gameObject.SetActive(false);
            CanhuBtns[playerIndex+3].gameObject.SetActive(false);
        }
    }

    IEnumerator playcanhuBtnani(byte playerIndex)
    {
        // For the local player the panel opens at once without being filled; sm_canhu0_click fills
        // it on the first click.
        if (0 == playerIndex)//自己手牌
        {
            CanhuBtns[playerIndex + 3].gameObject.SetActive(true);                 
            frmtweenerani[playerIndex].Play(true);
            Imgni[playerIndex].gameObject.SetActive(true);
            CanhuBtns[playerIndex].gameObject.SetActive(true);
        }
        else if (1 == playerIndex)
        {
            // Other players' panels are filled first, and their button and image appear after 1.5
            // seconds.
            ShowhuSelect(Allhuarr[1],1);
            yield return new WaitForSeconds(1.5f);
            Imgni[playerIndex].gameObject.SetActive(true);
            frmtweenerani[playerIndex].Play(true);
            CanhuBtns[playerIndex].gameObject.SetActive(true);
        }
        else if (2 == playerIndex)
        {
            ShowhuSelect(Allhuarr[2],2);
            yield return new WaitForSeconds(1.5f);
            Imgni[playerIndex].gameObject.SetActive(true);
            frmtweenerani[playerIndex].Play(true);
            CanhuBtns[playerIndex].gameObject.SetActive(true);
        }
        else
        {
            yield return new WaitForSeconds(1.5f);
            Imgni[playerIndex].gameObject.SetActive(true);
            frmtweenerani[playerIndex].Play(true);
            CanhuBtns[playerIndex].gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// First click fills the panel and reverses the tween; the next click plays it forward again.
    /// iscanhu tracks which one comes next.
    /// </summary>
    void sm_canhu0_click()
    {
        if (!iscanhu[0])
        {
            ShowhuSelect(Allhuarr[0], 0);
            frmtweenerani[0].Play(false);
            iscanhu[0] = true;
        }
        else
        {
            frmtweenerani[0].Play(true);
            iscanhu[0] = false;
        }
    }
    void sm_canhu1_click()
    {
        if (!iscanhu[1])
        {
            ShowhuSelect(Allhuarr[1], 1);
            frmtweenerani[1].Play(false);
            iscanhu[1] = true;
        }
        else
        {
            frmtweenerani[1].Play(true);
            iscanhu[1] = false;
        }
    }
    void sm_canhu2_click()
    {
        if (!iscanhu[2])
        {
            ShowhuSelect(Allhuarr[2], 2);
            frmtweenerani[2].Play(false);
            iscanhu[2] = true;
        }
        else
        {
            iscanhu[2] = false;
            frmtweenerani[2].Play(true);
        }
    }

    /// <summary>
    /// Collects every chi variant. More than one opens the tile panel for a choice, exactly one is
    /// sent at once, and none does nothing.
    /// </summary>
    void sm_chi_click()
    {
        List<OPERRet> ret = MJHelper.CurrOper;
        if (ret.Count > 0)
        {
            List<int> idxs = new List<int>();//会出现次数
            for (int i = 0; i < ret.Count; i++)
            {
                if (ret[i].Oper == PaiOper.OPER_CHI_L || ret[i].Oper == PaiOper.OPER_CHI_M || ret[i].Oper == PaiOper.OPER_CHI_R)
                {
                    idxs.Add(i);
                }
            }

            if (idxs.Count > 1)
            {
                ShowOperSelect(idxs, true);
            }
            else if (idxs.Count == 1)
            {
                GameRun.Self.playerHandsPai.FindPaiHuanyuan();
                GameMsg.Self.SendMsg_4_21(ret[idxs[0]].Oper, ret[idxs[0]].Pai);
                Hide();
            }
        }
    }

    /// <summary>
    /// Sends only the first peng entry. The buttons and countdown are hidden even when no peng
    /// entry exists.
    /// </summary>
    void sm_peng_click()
    {
        List<OPERRet> ret = MJHelper.CurrOper;
        if (ret.Count > 0)
        {
            for (int i = 0; i < ret.Count; i++)
            {
                if (ret[i].Oper == PaiOper.OPER_PENG)
                {
                    GameRun.Self.playerHandsPai.FindPaiHuanyuan();
                    GameMsg.Self.SendMsg_4_21(ret[i].Oper, ret[i].Pai);
                    break;
                }
            }
        }
        Hide();
        UIDaojishi.Self.Hide();
    }

    /// <summary>
    /// All five gang kinds share one button and the same choose-or-send rule as chi.
    /// </summary>
    void sm_gang_click()
    {
        List<OPERRet> ret = MJHelper.CurrOper;
        if (ret.Count > 0)
        {
            List<int> idxs = new List<int>();
            for (int i = 0; i < ret.Count; i++)
            {
                if (ret[i].Oper == PaiOper.OPER_LAIZIG || ret[i].Oper == PaiOper.OPER_BGANG || ret[i].Oper == PaiOper.OPER_AGANG || ret[i].Oper == PaiOper.OPER_PIZI || ret[i].Oper == PaiOper.OPER_MGANG)
                {
                    idxs.Add(i);
                }
            }
            if (idxs.Count > 1)
            {
                ShowOperSelect(idxs, false);
            }
            else if (idxs.Count == 1)
            {
                GameRun.Self.playerHandsPai.FindPaiHuanyuan();
                GameMsg.Self.SendMsg_4_21(ret[idxs[0]].Oper, ret[idxs[0]].Pai);
                Hide();
                UIDaojishi.Self.Hide();
            }
        }
    }

    void sm_hu_click()
    {
        List<OPERRet> ret = MJHelper.CurrOper;

        // Set only when a hu entry was found and MJHelper.flgIsZahu is on. In that case no hu
        // message is sent and the animation plays instead.
        bool flgZahu=false;
        if (ret.Count > 0)
        {
            for (int i = 0; i < ret.Count; i++)
            {
                if (ret[i].Oper == PaiOper.OPER_HU)
                {
                    if (!MJHelper.flgIsZahu)
                    {
                        GameMsg.Self.SendMsg_4_21(ret[i].Oper, ret[i].Pai);
                    }
                    else
                    {
                        zhaHuAni.gameObject.SetActive(true);
                        StartCoroutine(playZhahuAni());
                        flgZahu = true;
                    }
                    break;
                }
            }
        }
        Hide();
        UIDaojishi.Self.Hide();
        // After a false win, the win's entry is dropped from the shared CurrOper list so the same
        // win is not offered again. If nothing remains, pass is sent as in checkOper; otherwise
        // the rest is shown again.
        if (flgZahu)
        {
            // flgZahu is set only after finding a hu entry, so FindIndex returns a valid index
            // here.
            int huIdx = ret.FindIndex(o => o.Oper == PaiOper.OPER_HU);
            ret.RemoveAt(huIdx);
            if (ret.Count == 0)
            {
                if (flgSendGuo)
                    GameMsg.Self.SendMsg_4_21(PaiOper.OPER_GUO, 0);
                UIDaojishi.Self.Hide();
            }
            else
                ShowOper(ret);
        }
    }

    void sm_guo_click()
    {
        // Pass acts only while the pass button is shown, which keeps a countdown timeout from
        // sending pass when no options are up.
        if (OperBtns[4].gameObject.activeSelf)//过的内容是否显示
        {
            // Passing on a discard that the player could win on clears GameRun.canhu.
            if (MJHelper.dianpao)
            {
                GameRun.Self.canhu = false;
            }
            if (UIDaojishi.Self.currOperType == 1)
            {
                UIDaojishi.Self.Hide();
            }
            if (flgSendGuo)
            {
                GameMsg.Self.SendMsg_4_21(PaiOper.OPER_GUO, 0);
            }

            // Undoes the liang/anpu selection: re-enables and recolors the visible hand tiles,
            // clears every selection, leaves canliangdao, and runs ShowOper again with the current
            // list.
            if (GameRun.Self.canliangdao)//亮权牌后点击　过　还原
            {
                GameRun.Self.isliangpaiing = false;
                GameRun.Self.isAnpuing = false;
                foreach (Majiang mj in GameRun.Self.playerHandsPai.MyPaiArr)
                {
                    if (mj.Visible)
                    {
                        mj.EventsEnable = true;
                        mj.ReColor();
                    }
                    if (mj.ISelected)
                        mj.ISelected = false;
                }
                foreach (Majiang mj in operLiangPaiArr)
                {
                    mj.ISelected = false;
                }
                GameRun.Self.canliangdao = false;
                List<OPERRet> ret = MJHelper.CurrOper;
                ShowOper(ret);
            }

            Hide();
            UIDaojishi.Self.Hide();
        }
    }
    #region 鼠标划过按钮事件
    /// <summary>
    /// Highlights hand tiles only when exactly one chi variant exists. With several variants, the
    /// panel tiles do the highlighting.
    /// </summary>
    void sm_chi_MouseIn()
    {
        List<OPERRet> ret = MJHelper.CurrOper;
        if (ret.Count > 0)
        {
            List<int> idxs = new List<int>();//会出现次数
            for (int i = 0; i < ret.Count; i++)
            {
                if (ret[i].Oper == PaiOper.OPER_CHI_L || ret[i].Oper == PaiOper.OPER_CHI_M || ret[i].Oper == PaiOper.OPER_CHI_R)
                {
                    idxs.Add(i);
                }
            }

            if (idxs.Count == 1)
            {
                GameRun.Self.playerHandsPai.FindOperPaiChangecol(ret[idxs[0]].Pai, ret[idxs[0]].Oper,true);
            }
        }
    }

    /// <summary>
    /// Unlike chi and gang, this highlights the tiles of every peng entry.
    /// </summary>
    void sm_peng_MouseIn()
    {
        List<OPERRet> ret = MJHelper.CurrOper;
        if (ret.Count > 0)
        {
            for (int i = 0; i < ret.Count; i++)
            {
                if (ret[i].Oper == PaiOper.OPER_PENG)
                {
                    GameRun.Self.playerHandsPai.FindOperPaiChangecol(ret[i].Pai, ret[i].Oper,true);
                }
            }
        }
    }

    void sm_gang_MouseIn()
    {
        List<OPERRet> ret = MJHelper.CurrOper;
        if (ret.Count > 0)
        {
            List<int> idxs = new List<int>();
            for (int i = 0; i < ret.Count; i++)
            {
                if (ret[i].Oper == PaiOper.OPER_LAIZIG || ret[i].Oper == PaiOper.OPER_BGANG || ret[i].Oper == PaiOper.OPER_AGANG || ret[i].Oper == PaiOper.OPER_PIZI || ret[i].Oper == PaiOper.OPER_MGANG)
                {
                    idxs.Add(i);
                }
            }
            if (idxs.Count == 1)
            {
                GameRun.Self.playerHandsPai.FindOperPaiChangecol(ret[idxs[0]].Pai, ret[idxs[0]].Oper,true);
            }
        }
    }

    /// <summary>
    /// Any button mouse-out restores the normal coloring of the whole hand.
    /// </summary>
    void sm_Btn_MouseOut()
    {
        GameRun.Self.playerHandsPai.FindPaiHuanyuan();
    }

    /// <summary>
    /// 亮牌按钮
    /// </summary>
    void sm_Liang_click()
    {
        // Starts liangdao. The liangdao button is hidden, and slot 8 comes back in either branch
        // below.
        GameRun.Self.isliangpaiing = true;
        OperBtns[6].gameObject.SetActive(false);
        OperBtns[8].gameObject.SetActive(false);
        //显示可暗扑
        if (GameRun.Self.canAnpu.Count > 0)
        {
            GameRun.Self.isAnpuing = true;
            foreach (Majiang mj in GameRun.Self.playerHandsPai.MyPaiArr)
            {
                if (mj.Visible)
                {
                    mj.EventsEnable = false;
                    mj.ChangeColor(PaiArr.col_Tingpai);
                    if (GameRun.Self.canAnpu.Contains(mj.PaiVal))
                    {
                        mj.EventsEnable = true;
                        mj.ReColor();
                    }
                }
            }
            OperBtns[8].gameObject.SetActive(true);
            LiangLabel.text = GameString.cnString.Liang_xuanze;
            LiangLabel.gameObject.SetActive(true);
            quedingBtn.gameObject.SetActive(true);
        }
        else//设置亮倒过后的操作
        {
            // Without anpu candidates, the tiles in Ancandachu are enabled and pre-selected and
            // all others are greyed; no confirm button is shown.
            foreach (Majiang mj in GameRun.Self.playerHandsPai.MyPaiArr)
            {
                if (mj.Visible)
                {
                    if (!GameRun.Self.Ancandachu.Contains(mj.PaiVal))
                    {
                        mj.EventsEnable = false;
                        mj.ChangeColor(PaiArr.col_Tingpai);
                    }
                    else
                    {
                        mj.EventsEnable = true;
                        mj.ISelected = true;
                    }
                }
            }
            OperBtns[8].gameObject.SetActive(true);
            LiangLabel.text = GameString.cnString.Liang_dachu;
            LiangLabel.gameObject.SetActive(true);
            quedingBtn.gameObject.SetActive(false);
        }
        // Hides chi, peng, gang and hu; pass stays visible.
        for (int i = 0; i < 4; i++)
        {
            OperBtns[i].gameObject.SetActive(false);
        }
    }
    void sm_AnpuQueding_click()
    {
        // Hide clears every slot, so slot 8 is turned back on afterwards. CheckAnpuafter runs
        // before Anpuenable, once isAnpuing is false.
        Hide();
        OperBtns[8].gameObject.SetActive(true);
        LiangLabel.text = GameString.cnString.Liang_dachu;
        LiangLabel.gameObject.SetActive(true);
        GameRun.Self.isAnpuing = false;
        GameRun.Self.mjHelper.CheckAnpuafter();
        GameRun.Self.playerHandsPai.Anpuenable();
    }
    void sm_AnpuQuxiao_click()
    {
        // Each anpu choice is undone through AnpupaiClick(value, false). Every enabled visible
        // tile is then greyed, and only the Ancandachu values are re-enabled.
        GameRun.Self.isAnpuing = false;
        OperBtns[8].gameObject.SetActive(false);
        foreach (byte value in GameRun.Self.Anpu)
        {
            GameRun.Self.playerHandsPai.AnpupaiClick(value, false);
        }
        foreach (Majiang mj in GameRun.Self.playerHandsPai.MyPaiArr)
        {
            if (mj.Visible)
            {
                if (mj.EventsEnable)
                {
                    mj.EventsEnable = false;
                    mj.ChangeColor(PaiArr.col_Tingpai);
                }
                if (GameRun.Self.Ancandachu.Contains(mj.PaiVal))
                {
                    mj.EventsEnable = true;
                    mj.ReColor();
                }
            }
        }
        // Cleared after the loop, because clearing a List while a foreach runs over it throws
        // InvalidOperationException.
        GameRun.Self.Anpu.Clear();
    }
    #endregion

    public void ShowLiangdao()
    {
    }

    /// <summary>
    /// 显示亮牌选择牌的界面
    /// </summary>
    void ShowOperSelect(List<byte> idxs)
    {
        // Values are sorted, and each liang tile gets its value both as PaiVal and as Owner.
        idxs.Sort();
        float gap = 45;
        float gapltrb = 5;

        for (int i = 0; i < 3; i++)
        {
            OperBtns[i].gameObject.SetActive(false);
        }
        //显示选牌区
        HideOperSelect();
        OperBtns[7].gameObject.SetActive(false);
        foreach (Majiang mj in operLiangPaiArr)
        {
            mj.Visible = false;
        }
        float x = 0;
        if (idxs.Count > 0)
        {
            // Tiles go right to left from x = -40, 50 apart; slot 0 ends up leftmost with the
            // smallest value. Example: two values put slot 1 at -40 and slot 0 at -90, x ends at
            // -140, and the frames become 130x90 and 110x70.
            int indx = idxs.Count - 1;
            x = -40;
            for (int i = 0; i < idxs.Count; i++)
            {
                operLiangPaiArr[indx].transform.localPosition = new Vector3(x, 0, 0);
                operLiangPaiArr[indx--].Visible = true;
                x -= (gap + gapltrb);
            }
            for (int i = 0; i < idxs.Count; i++)
            {
                operLiangPaiArr[i].PaiVal = idxs[i];
                operLiangPaiArr[i].Owner = idxs[i];
            }
            OperBtns[7].gameObject.SetActive(true);
            operLiangKuangArr[0].transform.localScale = new Vector3(-x-10, 90, 1);
            operLiangKuangArr[0].transform.gameObject.SetActive(true);
            operLiangKuangArr[1].transform.localScale = new Vector3(-x - 30, 70, 1);
            operLiangKuangArr[1].transform.gameObject.SetActive(true);

            // Adds 15 to the countdown while the player chooses.
            UIDaojishi.Self.ShowOperAddTime(15);
        }

    }

    void ShowhuSelect(List<byte> hupai,byte playerIndex)
    {
        // Sorts in place, which also reorders the list stored in Allhuarr.
        hupai.Sort();
        float gap = 45;
        float gapltrb = 5;
        float x = 0;
        int numcard = hupai.Count;
        int indx = hupai.Count - 1;
        CanhuBtns[playerIndex + 3].gameObject.SetActive(false);
        float[] hupos = new float[numcard];
        // Tiles are centered on 0 and spaced 50 apart. Example: 3 tiles give betw 50 and positions
        // -50, 0 and 50.
        float betw = indx * (gap + gapltrb) / 2;
        for (int i = 0; i < hupai.Count; i++)
        {
            hupos[i] = i * (gap + gapltrb) - betw;
        }
        x = -40;
        foreach (Majiang mj in hupaiArr[playerIndex])
        {
            mj.Visible = false;
        }
        // Slot n-1-i receives hupai[i] at hupos[i]. x only sizes the frame: width 30 + 50n, so 3
        // tiles give 180x90 and 160x70.
        for (int i = 0; i < hupai.Count; i++)
        {
            hupaiArr[playerIndex][indx].transform.localPosition = new Vector3(hupos[i], 0, 0);
            hupaiArr[playerIndex][indx].PaiVal = hupai[i];
            hupaiArr[playerIndex][indx--].Visible = true;
            x -= (gap + gapltrb);
        }
        CanhuBtns[playerIndex + 3].gameObject.SetActive(true);
        hukuangArr[playerIndex][0].transform.localScale = new Vector3(-x - 10, 90, 1);
        hukuangArr[playerIndex][0].transform.gameObject.SetActive(true);
        hukuangArr[playerIndex][1].transform.localScale = new Vector3(-x - 30, 70, 1);
        hukuangArr[playerIndex][1].transform.gameObject.SetActive(true);
    }

    /// <summary>
    /// 显示吃碰杠选牌
    /// </summary>
    void ShowOperSelect(List<int> idxs, bool isChi)
    {
        // Lays out one choice per CurrOper index in idxs, writing the index into Owner for
        // Majiang_paiClick.
        float gap = 45;
        float gapltrb = 5;
       
        for (int i = 0; i < 3; i++)
        {
            OperBtns[i].gameObject.SetActive(false);
        }
        //显示单选的牌
        HideOperSelect();

        List<OPERRet> ret = MJHelper.CurrOper;
        foreach (Majiang mj in operPaiArr)
        {
            mj.Visible = false;
        }
        float x = 0;
        if (isChi)//吃
        {
            // Chi: three tiles per option, 45 apart, with 5 more between options, filled from the
            // highest slot leftwards. Example: two options put slots 5..3 at -40, -85, -130 and
            // slots 2..0 at -180, -225, -270, x ends at -320, and the frame width is 310.
            int indx = idxs.Count * 3 - 1;
            x = -40;
            for (int j = 0; j < idxs.Count; j++)
            {
                for (int k = 0; k < 3; k++)
                {
                    operPaiArr[indx].transform.localPosition = new Vector3(x, 0, 0);
                    operPaiArr[indx--].Visible = true;
                    x -= gap;
                }
                x -= gapltrb;
            }

            for (int j = 0; j < idxs.Count; j++)
            {
                // A chi entry's Pai is the lowest tile of the run, so the run is Pai, Pai+1,
                // Pai+2; option 0 takes slots 0 to 2 and is drawn leftmost.
                byte val = ret[idxs[j]].Pai;
                operPaiArr[j * 3].PaiVal = val;
                operPaiArr[j * 3].Owner = (byte)idxs[j];

                operPaiArr[j * 3 + 1].PaiVal = (byte)(val + 1);
                operPaiArr[j * 3 + 1].Owner = (byte)idxs[j];

                operPaiArr[j * 3 + 2].PaiVal = (byte)(val + 2);
                operPaiArr[j * 3 + 2].Owner = (byte)idxs[j];
            }
        }
        else
        {
            // Gang: one tile per option, 50 apart, with the same right-to-left order as the liang
            // panel.
            int indx = idxs.Count - 1;
            x = -40;
            for (int i = 0; i < idxs.Count; i++)
            {
                operPaiArr[indx].transform.localPosition = new Vector3(x, 0, 0);
                operPaiArr[indx--].Visible = true;
                x -= (gap + gapltrb);
            }

            for (int i = 0; i < idxs.Count; i++)
            {
                operPaiArr[i].PaiVal = ret[idxs[i]].Pai;
                operPaiArr[i].Owner = (byte)idxs[i];
            }
        }
        OperBtns[5].gameObject.SetActive(true);
        operKuangArr[0].transform.localScale = new Vector3(-x-10, 90, 1);
        operKuangArr[0].gameObject.SetActive(true);
        operKuangArr[1].transform.localScale = new Vector3(-x-30, 70, 1);
        operKuangArr[1].gameObject.SetActive(true);
        // Adds 5 to the countdown while the player chooses.
        UIDaojishi.Self.ShowOperAddTime(5);

    }
    private void HideOperSelect()
    {
        OperBtns[5].gameObject.SetActive(false);
    }

    /// <summary>
    /// Over 1.5 seconds of scaled time, moves the label from y 40 to y 250 and fades both gradient
    /// colors to alpha 0, then hides it.
    /// </summary>
    IEnumerator playZhahuAni()
    {
        float passTime = 0;
        float beginTime = Time.time;
        float exptime = 1.5f; //持续时间
        Vector3 begpos = new Vector3(-60f, 40f, 0f);
        Vector3 endpos =new Vector3(-60f, 250f, 0f);


        Color bcol = new Color32(255,177,0,255);
        Color ecol = new Color32(255,177,0, 0);

        Color bcol2 = new Color32(255, 27, 0, 255);
        Color ecol2 = new Color32(255, 27, 0, 0);

        while (passTime < exptime)
        {
            passTime = Time.time - beginTime;
            // Color.Lerp and Vector3.Lerp clamp t to 1, so a last frame past 1.5 seconds still
            // lands exactly on the end values.
            float tmpval = passTime / exptime;
            
            zhaHuAni.transform.localPosition = Vector3.Lerp(begpos, endpos, tmpval);
            zhaHuAni.bColor = Color.Lerp(bcol, ecol, tmpval);
            zhaHuAni.eColor = Color.Lerp(bcol2, ecol2, tmpval);
            yield return 3;
        }
        zhaHuAni.gameObject.SetActive(false);
    }
}
