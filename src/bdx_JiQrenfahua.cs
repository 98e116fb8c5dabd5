/*
 * Runs a timed loop while QiDong is true: every 0 to 5 seconds it calls Reanfhua, which at random
 * shows a prop with a nickname from bdx_Zjliebiao or plays an emote, depending on the seat index
 * read from bdx_GameRun. bdx_GameRun switches the loop on in G_indesk and off on desk message type
 * 4.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class bdx_JiQrenfahua : MonoBehaviour {

    const string color_otherNick = "5aaec9";

    /// <summary>
    /// Set to the first instance that runs Start; zhuangjiaindex also needs bdx_GameRun.Self to be
    /// set.
    /// </summary>
    private static bdx_JiQrenfahua jiqren = null;
    public static bdx_JiQrenfahua Self
    {
        get { return jiqren; }
    }

    private bool qidong = false;
    public bool QiDong
    {
        get
        {
            return qidong;
        }
        set
        {
            // Setting true (again) restarts the one chatter loop.
            qidong = value;
            if (qidong)
            {
                Qidong();
            }
        }
    }

    //触发发话的概率
    int AllRatio = 50;

    //其中属性播报的概率
    int P_Ratio = 20;


    byte zhuangjiaindex
    {
        get
        {
            return bdx_GameRun.Self.Zhuangindex;
        }
    }

    // Use this for initialization
    void Start()
    {


        if(jiqren == null)
        {
            jiqren = this;
        }
    }



    public void Reanfhua()
    {

        // Half the calls do nothing. Of the rest, 20% go to ReadBQing when zhuangjiaindex is 1,
        // unless the next roll is above 80, and to Readdaoj otherwise; the other 80% call Readdaoj
        // when the roll is above 20.
        int pro = Random.Range(0, 100);

        if (pro < AllRatio)
        {
            int ppro = Random.Range(0, 100);

            if (ppro < P_Ratio)
            {
                if (zhuangjiaindex == 1)
                {
                    //当庄为机器人
                    if (Random.Range(0,100)>80)
                    {

                    }
                    else
                    {
                        ReadBQing();
                    }
                    
                }
                else
                {
                    Readdaoj();
                }
            }
            else if (Random.Range(0, 100) > 20)
            {
                Readdaoj();
            }
           
           


        }

    }

    void Readdaoj()
    {

        //获得赢的玩家昵称
        string name = bdx_Zjliebiao.Self.ReadGetjiqiren();

        // A returned "0" skips the prop; otherwise propType is 0, 1 or 2.
        if (name != "0")
        {
          

            byte propType = (byte)(Random.Range(0, 100) % 3);

            bdx_Prop.Self.showprop(propType, name);

        }
    }


    void Readduanyu()
    {
        int l = ConstString.DuanYuList.duanyu.Count;

        //获得赢的玩家昵称
        string nick = bdx_Zjliebiao.Self.ReadGetjiqiren();

        if (nick != "0")
        {
            //取值段
            int index = 1;
            int se = Random.Range(0, 100) % l;
            if (se > 0)
            {
                index = se;
            }


            string duanyu = ConstString.DuanYuList.duanyu[index].duanyu;

            string ss = "[" + color_otherNick + "]" + nick + ":[-]" + duanyu;

           UIFrmChatBtns.ChatList.Add(ss);

        }
    }


    void ReadBQing()
    {
        if (zhuangjiaindex == 1 && Desk.Players[1].m_Uid>2000000000)
        {
            // Emote number from 1 to 4, passed as a string.
            byte bqNum = (byte)(Random.Range(0, 100) % 4 + 1);

            bdx_UIplayBQ.Self.PlayBq(bqNum.ToString());
        }


      

    }

    void Reazhuangjiafahua()
    {

        if (zhuangjiaindex == 1 && Desk.Players[1].m_Uid > 2000000000)
        {
            int l = ConstString.DuanYuList.duanyu.Count;

            string nick = Desk.Players[1].Nick;

            string duanyu = ConstString.DuanYuList.duanyu[0].duanyu;

            string ss = "[" + color_otherNick + "]" + nick + ":[-]" + duanyu;

            UIFrmChatBtns.ChatList.Add(ss);

            bdx_ChatBoxex.Self.ShowChatBox(3, 3, 0, 0,0, ss);

        }


       
    }

    void Qidong()
    {
        StopAllCoroutines();
        StartCoroutine(Szhuanganim());
    }


    IEnumerator Szhuanganim()
    {
        // If QiDong turns false during the wait, Reanfhua still runs once more before the loop
        // ends.
        while(qidong)
        {
            if(!qidong)
            {
                break;
            }

            float time = Random.Range(0, 5.0f);

            yield return new WaitForSeconds(time);

            Reanfhua();
        }

        yield return 2;

    }



}
