/*
 * Drives the client side of a betting table. It reacts to pot mouse events and MessageLogic desk
 * messages, turns server replies (the G_ methods) into updates on desk tiles, chips, countdown and
 * player panels, and sends requests through bdx_GameMsg. G_xiazu opens betting, G_playerxiazu and
 * G_xaizuupdate apply bet results and totals, and G_xaizuupdate with type 0 closes betting.
 * G_suangfen settles the round, and its coroutine resets the state to Init. Shared state sits in
 * currGameState, Zhuang, the per-pot playpotcoin array and the Xiazu, allowxiazu and haveXiazhu
 * flags, and G_indesk rebuilds all of it when a player joins a round in progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class bdx_GameRun : MonoBehaviour
{
    /// <summary>
    /// Set to the first instance that runs Start; later instances leave it unchanged, and the desk
    /// message handlers return early while it is still null.
    /// </summary>
    private static bdx_GameRun self = null;

    /// <summary>
    /// Both are components on this same GameObject, fetched in Start; Zhuangindex, G_Init and
    /// dealing use them, so they must exist before those run.
    /// </summary>
    private bdx_DeskPai playerDeskPai;
    private bdx_Xiazupai playerXiazuPai;
    //玩家下注筹码
    private bdx_UIcmbutt cm = null;

    //筹码边框颜色
    public Material deskMian;

    //总下注金额
    private long Zjallcoin = 0;

    public bdx_UIcmbutt CM
    {
        get { return cm; }
        set { cm = value; }
    }

    //庄家id
    public int zjid = 0;

    //玩家已经下注
    private bool haveXiazhu = false;

    //确认庄家是否允许下注
    private bool allowxiazu=true;

    //玩家下注限额
    private long dzmenkan;
    public long Dzmenkan
    {
        get { return dzmenkan; }
        set { dzmenkan = value; }
    }

    /// <summary>
    /// Betting-open flag; Jcmousestat and Updatexiazu loop only while it is true and end at their
    /// next check after it turns false.
    /// </summary>
    private bool Xiazu = false;
    public bool xiazu
    {
        get { return Xiazu; }
        // Each true assignment starts a new Jcmousestat loop; false hides the countdown and leaves
        // both polling loops to stop on their own.
        set
        {
            Xiazu = value;
            if (value)
            {
                StartCoroutine(Jcmousestat());
            }
            else
            {
                bdx_UIDaojishi.Self.Hide();
            }
        }
    }

    /// <summary>
    /// Set by a pot click and cleared on mouse up; together with mousedowntime it tells Jcmousestat
    /// how long the button has been held.
    /// </summary>
    private bool Mousedown = false;
    private float mousedowntime = 0f;

    public static bdx_GameRun Self
    {
        get
        {
            return self;
        }
    }

    /// <summary>
    /// Each handler added here is removed in MessageLogic_event_ClearGame; the desk colour handler
    /// is added 0.2 s later by add_Event but is removed in the same place.
    /// </summary>
    private void Start()
    {

        if (self==null)
        {
            self = this;
        }

        playerDeskPai = GetComponent<bdx_DeskPai>();
        playerXiazuPai = GetComponent<bdx_Xiazupai>();

        bdx_Pot.PotClick += new bdx_PotEvents(Pot_caiClick);
        bdx_Pot.PotMouseUp += new bdx_PotEvents(Pot_caiMouseUp);
        bdx_Pot.PotMouseIn += new bdx_PotEvents(Pot_caiMouseIn);
        bdx_Pot.PotMouseOut += new bdx_PotEvents(Pot_caiMouseOut);


        MessageLogic.event_Desk += new Event_Desk(MessageLogic_event_Desk);
        MessageLogic.event_DeskPlayerChangeInfo += new Event_Player_Change(MessageLogic_event_DeskPlayerChangeInfo);
        deskMian.color = new Color32(164, 96, 255, 255);


        start_add_event();

        MessageLogic.event_ClearGame += new Event_Function(MessageLogic_event_ClearGame);

    }

    IEnumerator laterInit()
    {
        yield return 1;

        UIPad.ReSize();
    }

    /// <summary>
    /// Removing a new delegate for the same method and target detaches the one added in Start, so a
    /// cleared game stops getting pot and desk events.
    /// </summary>
    void MessageLogic_event_ClearGame()
    {
        bdx_Pot.PotClick -= new bdx_PotEvents(Pot_caiClick);
        bdx_Pot.PotMouseUp -= new bdx_PotEvents(Pot_caiMouseUp);
        bdx_Pot.PotMouseIn -= new bdx_PotEvents(Pot_caiMouseIn);
        bdx_Pot.PotMouseOut -= new bdx_PotEvents(Pot_caiMouseOut);

        MessageLogic.event_Desk -= new Event_Desk(MessageLogic_event_Desk);
        MessageLogic.event_DeskPlayerChangeInfo -= new Event_Player_Change(MessageLogic_event_DeskPlayerChangeInfo);

        MessageLogic.event_ClearGame -= new Event_Function(MessageLogic_event_ClearGame);

        MessageLogic.event_ChangeDeskColor -= new Event_ChangeDeskColor(MessageLogic_event_ChangeDeskColor);

      
    }

    void start_add_event()
    {
        StartCoroutine(add_Event());
    }

    IEnumerator add_Event()
    {
        yield return new WaitForSeconds(0.2f);

        MessageLogic.event_ChangeDeskColor += new Event_ChangeDeskColor(MessageLogic_event_ChangeDeskColor);
    }

    void MessageLogic_event_ChangeDeskColor(byte type, int index)
    {
    }

    void MessageLogic_event_DeskPlayerChangeInfo(Player p, int type)
    {
        if (self == null)
        {
            return;
        }

        if (type != 21)
        {
            bdx_UIUserInfo.Self.ShowUserInfo();
        }

    }

    void MessageLogic_event_Desk(int type, string desc)
    {
     

        if (self==null)
        {
            return;
        }
        // Only types 1 and 4 act: 1 sends SendMsg_4_2, and 4 resets the table through G_Init,
        // hides the helper panels, drops the selected chip and stops the timed loop in
        // bdx_JiQrenfahua.
        switch (type)
        {
            // 到达游戏等待继续 。。。
            case 1:
                bdx_GameMsg.Self.SendMsg_4_2();

                break;
            // 进入游戏
            case 2:

                break;
            // 退出游戏
            case 4:

                G_Init();
                bdx_UIbuttHelper.Self.Hide();

                bdx_Prop.Self.Hidedaoju();

                cm = null;

                bdx_CMhelper.Self.Hide();

                bdx_Zjliebiao.Self.Hide();

                bdx_JiQrenfahua.Self.QiDong = false;

                break;
            // 显示聊天信息
            case 5:

                break;  
        }
    }

    //庄家操作
    void Pot_caiClick(bdx_Pot cai)
    {
        // A click sends at most one bet: it needs Zhuang of 1, betting open, a chip selected and
        // no request pending; allowxiazu stays false until G_playerxiazu handles the reply,
        // whatever its result.
        if (Zhuang == 1 && Xiazu && cm != null && allowxiazu)
        {
            //操作下注请求条件
            bdx_GameMsg.Self.SendMsg_4_13(cai.Potbianhao, CM.val, CM.cmbianhao);

            allowxiazu = false;
        }

        // Recorded on every click, even one that sent no bet, so holding the button can still
        // start the repeat in Jcmousestat.
        mousedowntime = Time.time;
        Mousedown = true;

    }


    void Pot_caiMouseUp(bdx_Pot cai)
    {
      
        Mousedown = false;
    }


    //按下带进入的时候  循环改变状态
    IEnumerator Jcmousestat()
    {

        float passtime=0;

        // Checked every frame: after more than 0.2 s pressed, with a chip selected, a pot under
        // the pointer and no request pending, it sends a bet for the hovered pot and waits 0.2 s,
        // so a long press repeats bets paced by that wait and by the server reply.
        while (Xiazu)
        {
            if (Mousedown)
            {
                passtime = Time.time - mousedowntime;

                if (passtime > 0.2f)
                {
                    if (cm != null)
                    {
                        if (pot != null)
                        {
                            if (allowxiazu)
                            {
                                bdx_GameMsg.Self.SendMsg_4_13(pot.Potbianhao, CM.val, CM.cmbianhao);

                                allowxiazu = false;

                                yield return new WaitForSeconds(0.2f);
                            }
                            else
                            {
                                // Yielding a plain value waits one frame, so each failed condition
                                // is retried on the next frame.
                                yield return 2;
                            }
                        }
                        else
                        {
                            yield return 2;
                        }
                    }
                    else
                    {
                        yield return 2;
                    }

                }
                else
                {
                    yield return 2;
                }
            }
            else
            {
                yield return 2;
            }
        }

        yield return 2;
    }
    /// <summary>
    /// Pot under the pointer, set on mouse enter and cleared on leave; the repeat loop bets on this
    /// pot, not on the one first clicked.
    /// </summary>
    bdx_Pot pot;
    void Pot_caiMouseIn(bdx_Pot cai)
    {
        pot = cai;

        cai.isxuanzhong = true;
    }
    void Pot_caiMouseOut(bdx_Pot cai)
    {
        pot = null;

        cai.isxuanzhong = false;
    }


    public int CurrGameState
    {
        get { return currGameState; }
    }
    int currGameState=bdx_GameState.Init;


    //玩家坐的位置 0默认值（坐下庄） 1是第一个坐的玩家  2是第二个坐的玩家      
    private byte Zhuang = 1;
    public byte Zhuangindex
    {
        get { return Zhuang; }
        set
        {
            // Pushes the new index to every dependent panel and dereferences playerDeskPai and
            // playerXiazuPai, so it must not run before Start; setting 0 also drops the selected
            // chip, which blocks both bet paths.
            Zhuang = value;

            playerDeskPai.Zhuangindex = value;
            playerXiazuPai.Zhuangindex = value;

            bdx_UIDaojishi.Self.Zhuangindex = value;

            bdx_CMhelper.Self.Zhuangindex = value;

            bdx_ShowXiazu.Self.Zhuangindex = value;

            bdx_Prop.Self.Zhuangindex = value;

            bdx_UIUserInfo.Self.Zhuangindex = value;

            bdx_Zjliebiao.Self.Zhuangindex = value;

            bdx_UIplayBQ.Self.Zhuangjia = value;
            if(value==0)
            {
                cm = null;
            }

        }
    }


    //局数统计..主要用于算封洗牌,
    public byte Zbureau = 1;


    /// <summary>
    /// The player's own stake per pot, indexed pot number minus 1, because pots in messages start
    /// at 1 and index 0 in bdx_ShowXiazu calls carries the totals.
    /// </summary>
    long[] playpotcoin = new long[bdx_MajiangRule.potNum];

    //初始化牌面
    public void G_Init()
    {
        // Clears stakes and tiles and returns to Init; the Xiazu and haveXiazhu flags are left as
        // they are.
        for(int i=0;i<bdx_MajiangRule.potNum;i++)
        {
            playpotcoin[i] = 0;
        }

        playerDeskPai.Init();
        playerXiazuPai.Init();

        bdx_CMhelper.Self.init();

        currGameState = bdx_GameState.Init;
    }



    /// <summary>
    /// Rebuilds the table from a server snapshot. With zhuang_uid 0 it only shows the desk button
    /// and side panels; otherwise Zhuangindex becomes 0 when the uid matches Desk.Players[0].Uid,
    /// else 1, and tiles, bets, countdown and currGameState are restored.
    /// </summary>
    public void G_indesk(long zjmenkan, byte state, int zhuang_uid, byte junum,
        List<byte>[] xzpai, byte alltime, byte lefttime, long zjallcoin, long leftjzcoin, List<long>[] pool)
    {
        bool showxzpai = true;

        //判断是 自己是否坐庄
        if(zhuang_uid==0)
        {
            bdx_UIdeskbutt.Self.Show();

            showxzpai = false;
        }
        else if(zhuang_uid==Desk.Players[0].Uid)
        {
            Zhuangindex = 0;
        }
        else
        {
            Zhuangindex = 1;
        }

        bdx_GameMsg.Self.SendMsg_4_33();
        bdx_GameMsg.Self.SendMsg_4_32();

        bdx_CMhelper.Self.showpot();
        bdx_Zjliebiao.Self.showliebiao();
        bdx_Prop.Self.showdaoju();
        bdx_GameMsg.Self.SendMsg_4_4(0, 0);

        //记录局数
        Zbureau = junum;

        //坐下设置庄家免佣金
        bdx_Zjliebiao.Self.zjmenkan = zjmenkan;

        bdx_JiQrenfahua.Self.QiDong = true ;



        if(showxzpai)
        {

            int ziSize=xzpai.Length;

            if(state<bdx_GameState.SEND_TARGET_CARD)
            {
                ziSize=0;
            }


            // Desk tiles left: 40 minus 8 per junum and 2 per entry in xzpai. With junum 2 and
            // four entries that is 40 - (16 + 8) = 16; before SEND_TARGET_CARD the entries count
            // as zero, which gives 24.
            int showpaiNum = (40 - (junum * 8 +
                (ziSize * 2)));

            playerDeskPai.ReConnect(Zhuang, showpaiNum);
            playerXiazuPai.ReConnect(xzpai);
            
            // A positive lefttime resumes the countdown from alltime and lefttime, and the polling
            // coroutine restarts only when leftjzcoin is also positive.
            if(lefttime>0)
            {
				
                // Through the property, so the hold-to-repeat loop (Jcmousestat) starts with the
                // countdown and polling.
                xiazu = true;

                bdx_UIDaojishi.Self.ShowOper(alltime, lefttime);

                if (leftjzcoin > 0)
                {
                    StartCoroutine(Updatexiazu());
                }

                bdx_ShowXiazu.Self.Allcoin(0, zjallcoin);
                bdx_ShowXiazu.Self.Leftcoin(0, leftjzcoin);

            }

            // pool[i][0] goes to Allcoin and pool[i][1] is the player's stake; pool must have no
            // more entries than potNum, and any positive stake marks the player as having bet.
            int getL = pool.Length;
            
            for (int i = 0; i < getL; i++)
            {
                
                //计算合计下注金钱
                bdx_ShowXiazu.Self.Allcoin((byte)(i + 1), pool[i][0]);
                bdx_ShowXiazu.Self.Leftcoin((byte)(i + 1), pool[i][1]);
                playpotcoin[i] = pool[i][1];
                haveXiazhu |= pool[i][1] > 0;
                
                //显示下注区域各个下注筹码
                bdx_CMhelper.Self.showcm((byte)(i + 1), pool[i][0], pool[i][1], false);
            }

            

            // States before SEND_TARGET_CARD clear the hands. WAIT_TO_SUANFEN resumes as betting,
            // WAIT_TO_SHUIPAO clears bets and moves to G_RESET, and the listed dealing states keep
            // the current state.
            if (state < bdx_GameState.SEND_TARGET_CARD)
            {
                playerXiazuPai.Init();
                currGameState = bdx_GameState.Init;
            }
            else
            {
                switch (state)
                {
                    case bdx_GameState.WAIT_TO_SUANFEN:

                        currGameState = bdx_GameState.G_XIAZU;

                        break;
                    case bdx_GameState.RESET:
                    case bdx_GameState.JIPAIQI:
                    case bdx_GameState.SEND_CARD_BACK:
                    case bdx_GameState.S_FAPAI:

                        break;

                    case bdx_GameState.WAIT_TO_SHUIPAO:

                        playerXiazuPai.Init();

                        bdx_ShowXiazu.Self.init();
                        bdx_CMhelper.Self.init();

                        currGameState = bdx_GameState.G_RESET;
                        break;
                }
            }

            MessageLogic.OnGameStart();
        }

      

    }


    public void G_xinliebiao(byte ret, byte type, byte myset, List<bdx_Zjmember> zjliebiao)
    {

        // The list is refreshed in every case; success changes the button only for SUANYUANSHA and
        // YUANSHA, and failure plays the animation only for SUANYUANSHA.
        if(ret==bdx_ReqRet.NLTROOM_SUCCESS)
        {
            if (type == bdx_LbType.SUANYUANSHA)
            {
                bdx_Zjliebiao.Self.ZjShuang();

                bdx_Zjliebiao.Self.Showbutt = false;
            }
            else if (type == bdx_LbType.YUANSHA)
            {
                bdx_Zjliebiao.Self.Showbutt = true;
            }
        }
        else
        {

            if (type == bdx_LbType.SUANYUANSHA)
            {
                bdx_Zjliebiao.Self.playtianim();
            }
        }

        bdx_Zjliebiao.Self.Genxin(zjliebiao);
    }



    public void G_ShangZhuang( byte playerindex,  byte jun)
    {
        // The desk button is hidden before Zhuangindex changes; a nonzero index shows the leave
        // button and the seat info, while index 0 hides both.
        bdx_UIdeskbutt.Self.Hide();
        Zhuangindex = playerindex;

        //设置玩家信息
        if (playerindex!=0)
        {


            bdx_UIUserInfo.Self.ShowZjInfo();

            bdx_UIbuttHelper.Self.ShowBtnLeave(true);
        }
        else
        {

            bdx_UIbuttHelper.Self.ShowBtnLeave(false);
            bdx_UIUserInfo.Self.HideZj();
        }


        bdx_UIbuttHelper.Self.playcm(Desk.Players[0].GetCoin(Room.currRoomInfo.coinType),Zhuang);
    }



    //游戏开始 发送骰子
    public void G_Gamego(byte gamenum, long allxzcoin, List<byte> szi)
    {
        MessageLogic.OnGameStart();

        if (Zhuangindex!=0)
        {
            bdx_UIbuttHelper.Self.ShowBtnLeave(true);
        }
        else
        {
            bdx_UIbuttHelper.Self.ShowBtnLeave(false);
        }

        


        Zbureau = gamenum;


        // gamenum 0 resets the table and plays the opening animation; every call then moves the
        // state to G_XIAZU.
        if (gamenum == 0)
        {
            G_Init();

            StartCoroutine(Szhuanganim(Zhuang));
        }
        currGameState = bdx_GameState.G_XIAZU;

        // szi must hold at least one value. The deal order rotates from the first die, so saizi 6
        // gives 2, 3, 0, 1.
        byte saizi = szi[0];
        List<byte> fapaiindex = new List<byte>();

        for (int i = 0; i < 4; i++)
        {
            //发牌的顺序index;
            byte index = (byte)((saizi + i) % 4);

            fapaiindex.Add(index);
        }

        bdx_UISuanfen.Self.init();

        // Kept so that G_xiazu can show the overall total once betting opens.
        Zjallcoin = allxzcoin;

        StartCoroutine(XiazuAnim(saizi, 4, fapaiindex));
    }

    /// <summary>
    /// Opens betting for time seconds. The xiazu setter also starts the held-button repeat loop.
    /// </summary>
    public void G_xiazu(byte time)
    {

        xiazu = true;
        allowxiazu = true;

        bdx_UIbuttHelper.Self.Showtishi();

        bdx_UIDaojishi.Self.ShowOper(time, time);

        bdx_ShowXiazu.Self.Allcoin(0, Zjallcoin);

        StartCoroutine(Updatexiazu());
    }


    //玩家自己下注  发送有人下注
    public void G_playerxiazu(byte type, byte pot, int val, byte coinunit, long potallcoin, long leftcoin)
    {
        // On success the first bet hides the leave button, and val is added to the stake at pot
        // minus 1, so pot must be between 1 and potNum.
        if (type == bdx_PlayerXiazhuType.SUCCESS)
        {

            if (!haveXiazhu)
            {
                bdx_UIbuttHelper.Self.ShowBtnLeave(false);

                haveXiazhu = true;
            }

            playpotcoin[(byte)(pot - 1)] += val;


            bdx_ShowXiazu.Self.Leftcoin(pot, val);
            bdx_ShowXiazu.Self.Allcoin(pot, potallcoin);

            bdx_ShowXiazu.Self.Leftcoin(0, leftcoin);

            bdx_UIUserInfo.Self.GenxinCoin(val);

            bdx_CMhelper.Self.playcm(pot, coinunit);

        }
        else if (type == bdx_PlayerXiazhuType.TIAN)
        {
            bdx_UIbuttHelper.Self.playtianim();
        }

        // Runs for every reply, so a failed or rejected bet still unlocks the next request.
        allowxiazu = true;
    }


    public void G_xaizuupdate(byte type, long leftcoin, List<long> potcoin)
    {

        // Type 0 closes betting, which hides the countdown and ends both polling loops.
        if (type == 0)
        {
            xiazu = false;
        }

        bdx_ShowXiazu.Self.Leftcoin(0, leftcoin);

        byte getLen = (byte)potcoin.Count;
        for (byte pot = 0; pot < getLen; pot++)
        {

            bdx_ShowXiazu.Self.Allcoin((byte)(pot+1), potcoin[pot]);

            bdx_CMhelper.Self.showcm((byte)(pot + 1), potcoin[pot], playpotcoin[pot], true);

        }

    }

    public void G_fanpai(List<byte>[] xiazupai)
    {

        bdx_UIbuttHelper.Self.Hidetishi();

        playerXiazuPai.Fanpai(xiazupai);
    }


    public void G_suangfen(byte potnum, List<long>[] allpotzj, List<long>[] playallpotzj)
    {

        // The settlement runs in Suanfenamin, which also returns the state to Init at its end.
        MessageLogic.OnGameOver_NoTick();

        StartCoroutine(Suanfenamin(potnum, allpotzj, playallpotzj));
    }


    public void G_ZJxzhuang(byte type)
    {
        G_Init();

        bdx_UIUserInfo.Self.HideZj();

        bdx_Prop.Self.showanniu(false);

        bdx_UIUserInfo.Self.showtesubiaozi(type);
    }



    public void G_jidan(byte type, int coin)
    {
        if (type == bdx_JDType.SENDWINCOIN)
        {
            bdx_UIUserInfo.Self.GenxinCoin(coin);
        }
    }


    /// <summary>
    /// Plays the start sound and shows the desk tiles one second later.
    /// </summary>
    IEnumerator Szhuanganim(byte zhuang)
    {

        bdx_SoundHelper.Self.PlaySound("begin", bdx_SoundType.deskSound);

        yield return new WaitForSeconds(1f);

        playerDeskPai.Show();

        yield return new WaitForSeconds(0.2f);
    }


    IEnumerator Updatexiazu()
    {

        // The int overload gives 0 to 199 and the division is integer, so the first request waits
        // 0 s or 1 s, each about half the time; after that it sends one SendMsg_4_22 per second
        // while betting is open.
        float delay = Random.Range(0, 200) / 100;

        yield return new WaitForSeconds(delay);


        while (Xiazu)
        {
            bdx_GameMsg.Self.SendMsg_4_22();

            yield return new WaitForSeconds(1);
        }
        yield return 1;
    }


    /// <summary>
    /// After the dice (1 s wait, 1.4 s roll) it deals num hands of two desk tiles in index order,
    /// 0.4 s apart, so index needs at least num entries. It then shows the Showkaisi display for 2
    /// s and, after a 0 s or 1 s random delay, sends SendMsg_4_4.
    /// </summary>
    IEnumerator XiazuAnim(byte saizi, int num, List<byte> index)
    {

        yield return new WaitForSeconds(1f);

        bdx_Saizi.Self.Play(saizi, 0, 1.1f);

        bdx_SoundHelper.Self.PlaySound("saizi", bdx_SoundType.deskSound);

        yield return new WaitForSeconds(1.4f);

        int i = 0;
        while (i < num)
        {
            List<Transform> pos = new List<Transform>();

            //随机发2张牌
            pos = playerDeskPai.Fapai(2);

            playerXiazuPai.Fapai(index[i], pos);


            yield return new WaitForSeconds(0.2f);

            bdx_SoundHelper.Self.PlaySound("daopai", bdx_SoundType.deskSound);
            yield return new WaitForSeconds(0.2f);
            i++;

        }

        bdx_ShowXiazu.Self.Showkaisi();

        yield return new WaitForSeconds(1f);

        bdx_SoundHelper.Self.PlaySound("pessXz", bdx_SoundType.playerSound);
        yield return new WaitForSeconds(1f);

        bdx_ShowXiazu.Self.Hidekaisi();


        float delay = Random.Range(0, 200) / 100;

        yield return new WaitForSeconds(delay);

        //结束动画函数s  自己判断时间
        bdx_GameMsg.Self.SendMsg_4_4(0, 0);
    }



    /// <summary>
    /// allpotzj needs at least three entries and also potnum entries; the first value of each is
    /// cast to the byte type passed per pot. Afterwards it clears hands, bets and chips, sends
    /// SendMsg_4_3 and SendMsg_3_5(1), waits 0 s or 1 s, sends SendMsg_4_4, and only then clears
    /// haveXiazhu and returns to Init.
    /// </summary>
    IEnumerator Suanfenamin(byte potnum, List<long>[] allpotzj, List<long>[] playallpotzj)
    {

        yield return new WaitForSeconds(1f);

        bdx_UISuanfen.Self.showefit((byte)allpotzj[0][0], (byte)allpotzj[1][0], (byte)allpotzj[2][0], transform);
        yield return new WaitForSeconds(1f);

        int i = 0;

        while (i < potnum)
        {
            byte potindex = (byte)(i + 1);
            byte type = (byte)allpotzj[i][0];

            bdx_CMhelper.Self.Suanfen(potindex, type);

            i++;

        }

        bdx_SoundHelper.Self.PlaySound("numAdd", bdx_SoundType.deskSound);

        yield return new WaitForSeconds(1f);

        bdx_UISuanfen.Self.Suanfenfeixi(allpotzj, playallpotzj, Zhuang);

        playerXiazuPai.ZhuanjiShow();

        playerXiazuPai.Init();

        bdx_ShowXiazu.Self.init();
        bdx_CMhelper.Self.init();

        bdx_GameMsg.Self.SendMsg_4_3();

        MessageLogic.SendMsg_3_5(1);


        float delay = Random.Range(0, 200) / 100;

        yield return new WaitForSeconds(delay);

        bdx_GameMsg.Self.SendMsg_4_4(0, 0);


        haveXiazhu = false;
        currGameState = bdx_GameState.Init;

    }


    //判断当前玩家是否有进行游戏
    public bool getUserIngame()
    {
        bool ret = false;

        // True when the player holds index 0 or has a stake this round; LeaveRoom does nothing in
        // either case.
        if (Zhuangindex == 0 || haveXiazhu)
        {
            ret = true;
        }

        return ret;
    }

    public void LeaveRoom()
    {
        if (!getUserIngame())
        {

            for (int i = 0; i < bdx_MajiangRule.potNum; i++)
            {
                playpotcoin[i] = 0;
            }

            playerDeskPai.Init();
            playerXiazuPai.Init();


            
            // Deactivating and reactivating stops coroutines on that object's behaviours and runs
            // their OnDisable and OnEnable before init.
            bdx_CMhelper.Self.gameObject.SetActive(false);
            bdx_CMhelper.Self.gameObject.SetActive(true);



            bdx_CMhelper.Self.init();
            bdx_ShowXiazu.Self.init();
            bdx_Saizi.Self.Hide();
            bdx_UIUserInfo.Self.HideZj();
            
            bdx_UIDaojishi.Self.Hide();
            bdx_CameraAni.Self.PlayN2F(0.1f);

            currGameState = bdx_GameState.Init;

            MessageLogic.OnSuanFenOver();

            MessageLogic.SendMsg_2_11(bdx_CoinInout.Coin_Out, Room.currRoomInfo.roomIndex , 0, 0, 0, 0);
        }
    }


    


}

/// <summary>
/// cnString stays null until Init runs.
/// </summary>
public class bdx_GameString
{
    public static bdx_CNString cnString;


    /// <summary>
    /// 初始化在退出进入大厅的时候做一次
    /// </summary>
    public static void Init()
    {
        // The asset text is deserialized into a new bdx_CNString that replaces any earlier table.
        TextAsset text = HallResHelper.LoadTexgAsset("Chinese/bdx_gameString");

        cnString = XMlDesSer.XmlDeserialize<bdx_CNString>(text.text);
    }

}
/// <summary>
/// Public string fields filled by XMlDesSer.XmlDeserialize in bdx_GameString.Init.
/// </summary>
public class bdx_CNString
{
    public string Sf_dian;
    public string Sf_tiangang;
    public string Sf_baozi;
    public string Sf_bao;
    public string Sf_gang;
    public string Sf_fllow;
    public string Sf_egg;
    public string Sf_town;



    public string Tp_Jbi;
    public string Tp_Propjg;
    public string Tp_paidui;
    public string Tp_likai;
    public string Tp_propegg;
    public string Tp_propflow;
    public string Tp_Need;
    public string Tp_Yishan;
  

}
