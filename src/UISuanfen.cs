/*
 * Drives the end-of-round score panel for three seats. Start caches the labels, sprites and five
 * "UIhu" rows under each of "user0" to "user2", subscribes to MessageLogic and UIPad events and
 * plays the frame tween in reverse. ShowSuanfen starts playSuanfenAni, which blanks the panel,
 * fills every seat from a RetSuanfen and counts each final score up through numberAni. After a
 * fixed wait it closes the frame and chooses between sending GameMsg 4_100, sending a Ready
 * message or showing the ready button. flgHaveZhanji and currFrmState are shared with
 * MessageLogic_event_Score, so the frame can't be toggled before the first score sequence ends or
 * while one is running.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UISuanfen : PaiArr
{
	/// <summary>
	/// The first instance to run Start is kept; later instances leave it unchanged.
	/// </summary>
	private static UISuanfen self = null;
	public static UISuanfen Self
	{
		get
		{
			return self;	
		}
	}

	/// <summary>
	/// Filled in Start from the "gangfen" child of each entry of the public use array, so use needs
	/// three assigned transforms.
	/// </summary>
	private UILabel[] gangfen = new UILabel[3];
	
	//上一局中的牌，牌就不需要更改
	private List<Majiang> handarr = new List<Majiang>();
	private List<Majiang> cpgarr = new List<Majiang>();
	private List<Majiang> buhuarr = new List<Majiang>();

	#region new


	
	private UIPanel frmPanel;
	private UILabel HuName;


	private UILabel[] userName = new UILabel[3];

	
	/// <summary>
	/// For each seat, the rows UIhu0 to UIhu4 and their Label0/Label1. Indexes match sf.ani0[i] and
	/// sf.ani1[i], so those lists must have at most five entries.
	/// </summary>
	private List<Transform>[] aniItems = new List<Transform>[3];
	private List<UILabel>[] anilb0 = new List<UILabel>[3];
	private List<UILabel>[] anilb1 = new List<UILabel>[3];
	public Transform[] use = new Transform[3];
	
	private UISprite[] imgbaopai = new UISprite[3];//包牌标志
	private UISprite[] imgfengding = new UISprite[3];//封顶标志

	private UILabel[] piaoval = new UILabel[3];//飘数
	private UILabel[] zimo = new UILabel[3];//自摸，放炮，包牌(最后上家放炮的)

	private Transform[] liangdao = new Transform[3];//玩家亮倒
	private UILabel[] liangdaoname = new UILabel[3];
	private UILabel[] liangdaoval = new UILabel[3];
	
	private UILabel[] labelpaixing = new UILabel[3];


	private Transform[] qian_hu = new Transform[3];
	private UILabel[] huname = new UILabel[3];
	private UILabel[] huval = new UILabel[3];

	private Transform[] qian_piao = new Transform[3];
	private UILabel[] q_piaoname = new UILabel[3];
	private UILabel[] q_piaoval = new UILabel[3];

	private Transform[] qian_gang = new Transform[3];
	private UILabel[] q_gangname = new UILabel[3];
	private UILabel[] q_gangval = new UILabel[3];
	private UILabel[] defen = new UILabel[3];

	private UILabel Caifu;
	private UILabel fangjiandijing;

	public Transform XXX;

	/// <summary>
	/// Checked at the end of playSuanfenAni, and only when Desk.IsInDesk() is true, to decide
	/// whether GameMsg 4_100 is sent.
	/// </summary>
	public bool needSend4_100;

	/// <summary>
	/// 是否有算分动画
	/// </summary>
	private bool flgHaveZhanji;

	/// <summary>
	/// Played forward when a score sequence starts, then flipped by MessageLogic_event_Score.
	/// </summary>
	private UITweener frmAniItween;//框架动画
	/// <summary>
	/// Direction for the next MessageLogic_event_Score call: it is false right after playSuanfenAni
	/// opens the frame, so the next toggle plays the tween in reverse and sets this to true.
	/// </summary>
	private bool currFrmState;//框架状态

	public Transform Centertrans;

#endregion

	/// <summary>
	/// Removes all three handlers that Start attached, including this one, so after a ClearGame the
	/// panel no longer reacts to score or screen events.
	/// </summary>
	void MessageLogic_event_ClearGame()
	{
		UIPad.initScreenEvents -= UIPad_initScreenEvents;
		MessageLogic.event_Score -= MessageLogic_event_Score;
		MessageLogic.event_ClearGame -= MessageLogic_event_ClearGame;				
	}
	
	void UIPad_initScreenEvents (ScreenType stype)
	{
		// Wide ratios scale Centertrans to 1.2 and 4x3 scales it to 0.8; any other ScreenType
		// leaves the current scale as it is.
		switch(stype)
		{
			case ScreenType.Maybe_16x9:
			case ScreenType.Maybe_5x3:
			case ScreenType.Maybe_16x10:
			case ScreenType.Maybe_3x2:
			Centertrans.localScale = new Vector3(1.2f,1.2f,1.2f);
			break;
			
			case ScreenType.Maybe_4x3:
			Centertrans.localScale = new Vector3(0.8f,0.8f,0.8f);
			break;
		}
	}
	
 
    #region 界面事件
	void Start()
	{
		// GameString is initialised before anything reads cnString, which playSuanfenAni does for
		// nearly every label.
		GameString.Init ();

		if(self == null)
		{
			self = this;	
		}
		
		UIPad.initScreenEvents += UIPad_initScreenEvents;

		Caifu = transform.FindChild("caifu").GetComponent<UILabel>();
		fangjiandijing = transform.FindChild("fangjiandijing").GetComponent<UILabel>();

		Transform[] tmpuser = new Transform[3];
		// Fills tmpuser with "user0", "user1" and "user2". Every child name looked up below must
		// exist under each of them, or the chained GetComponent call throws.
		FindTransform(tmpuser);
		for (int i = 0; i < tmpuser.Length; i ++)
		{

			gangfen[i] = use[i].FindChild("gangfen").GetComponent<UILabel>();

			imgbaopai[i] = tmpuser[i].FindChild("imgBaohu").GetComponent<UISprite>();
			imgfengding[i] = tmpuser[i].FindChild("fengding").GetComponent<UISprite>();

			userName[i] = tmpuser[i].FindChild("lbname").GetComponent<UILabel>();
			piaoval[i] = tmpuser[i].FindChild("lbpiaoval").GetComponent<UILabel>();
			zimo[i] = tmpuser[i].FindChild("lbzimo").GetComponent<UILabel>();
			liangdao[i] = tmpuser[i].FindChild("liangdao").GetComponent<Transform>();
			liangdaoname[i] = liangdao[i].FindChild("Label0").GetComponent<UILabel>();
			liangdaoval[i] = liangdao[i].FindChild("Label1").GetComponent<UILabel>();



			qian_hu[i] = tmpuser[i].FindChild("q_hu").GetComponent<Transform>();
			huname[i] = qian_hu[i].FindChild("Label0").GetComponent<UILabel>();
			huval[i] = qian_hu[i].FindChild("Label1").GetComponent<UILabel>();

			qian_piao[i] = tmpuser[i].FindChild("q_piao").GetComponent<Transform>();
			q_piaoname[i] = qian_piao[i].FindChild("Label0").GetComponent<UILabel>();
			q_piaoval[i] = qian_piao[i].FindChild("Label1").GetComponent<UILabel>();

			qian_gang[i] = tmpuser[i].FindChild("q_gang").GetComponent<Transform>();
			q_gangname[i] = qian_gang[i].FindChild("Label0").GetComponent<UILabel>();
			q_gangval[i] = qian_gang[i].FindChild("Label1").GetComponent<UILabel>();
			defen[i] = tmpuser[i].FindChild("lbdefen").GetComponent<UILabel>();

			Transform[] tmpAni = new Transform[5];
			aniItems[i] = new List<Transform>();
			anilb0[i] = new List<UILabel>();
			anilb1[i] = new List<UILabel>();

			for (int j = 0; j < tmpAni.Length; j ++)
			{
				string itemName = "UIhu"+j.ToString();

				tmpAni[j] = tmpuser[i].FindChild(itemName).GetComponent<Transform>();
				aniItems[i].Add(tmpAni[j]);

				UILabel tmpLabel0 = aniItems[i][j].FindChild("Label0").GetComponent<UILabel>();
				anilb0[i].Add(tmpLabel0);

				UILabel tmpLabel1 = aniItems[i][j].FindChild("Label1").GetComponent<UILabel>();
				anilb1[i].Add(tmpLabel1);
			}
		}

		frmPanel = transform.GetComponent<UIPanel>();
		frmAniItween = transform.GetComponent<UITweener>();
		// Hides any tiles already collected in the three lists.
		foreach (Majiang item in handarr)
		{
			item.Visible = false;
		}
		foreach (Majiang item in cpgarr)
		{
			item.Visible = false;
		}
		foreach (Majiang item in buhuarr)
		{
			item.Visible = false;
		}
		
		// Played in reverse at startup; playSuanfenAni later plays it forward to open the frame.
		frmAniItween.Play(false);
		
		//玩家算分时,按动画播放
		MessageLogic.event_Score += MessageLogic_event_Score;
		MessageLogic.event_ClearGame += MessageLogic_event_ClearGame;
	}

	
	/// <summary>
	/// Does nothing until flgHaveZhanji is set at the end of a score sequence. After that, each
	/// call plays the tween in the direction currFrmState holds and then flips it, so calls
	/// alternate reverse, forward, reverse. The bool argument is not read.
	/// </summary>
	void MessageLogic_event_Score(bool boo)
	{
		if (flgHaveZhanji)
		{
			frmAniItween.Play(currFrmState);
			currFrmState = !currFrmState;
		}

	}


	/// <summary>
	/// Acts only when currFrmState is false, that is, when the next toggle would play the tween in
	/// reverse. The click can close the frame but never reopen it.
	/// </summary>
	void sm_close_click()
	{
		if(currFrmState == false)
		{
			MessageLogic_event_Score(false);
		}
	}

	#endregion
	
	/// <summary>
	/// Appends every Majiang found under the named child without clearing list first, so a second
	/// call with the same list duplicates entries.
	/// </summary>
	private void FindTransform(string name,List<Majiang> list)
	{
		Transform parentTr = transform.FindChild(name).GetComponent<Transform>();
		Majiang[] childsTr = parentTr.GetComponentsInChildren<Majiang>();
		
		foreach (Majiang item in childsTr)
		{
			list.Add(item);
		}
	}
	
	/// <summary>
	/// Sets tmp[i] to the child named "user"+i for each slot, so the array length decides how many
	/// seats are looked up.
	/// </summary>
	private void FindTransform(Transform[] tmp)
	{
		for (int i = 0; i < tmp.Length; i++)
		{
			string itemName = "user"+i.ToString();

			tmp[i] = transform.FindChild(itemName).GetComponent<Transform>();
		}
		
	}


    /// <summary>
    /// Resets TurnRound on the cpgarr tiles, then runs the score sequence as a coroutine, so this
    /// method returns at once.
    /// </summary>
    public void ShowSuanfen(RetSuanfen sf, bool isHuangzhuang)
	{
		foreach (Majiang item in cpgarr)
		{
			item.TurnRound = false;
		}
		StartCoroutine(playSuanfenAni(sf,isHuangzhuang));
	}

	
	private IEnumerator playSuanfenAni(RetSuanfen sf, bool isHuangzhuang)
	{
		// Opens the frame and sets currFrmState to false so a later toggle reverses it. Setting
		// flgHaveZhanji to false stops MessageLogic_event_Score from toggling during the sequence.
		frmAniItween.Play(true);
		currFrmState = false;

		flgHaveZhanji = false;


		// Every per-seat widget is hidden or blanked before the 0.3 s pause, so values from the
		// previous round never show next to the new ones.
		foreach (List<Transform> item in aniItems)
		{
			foreach (Transform trans in item)
			{
				trans.gameObject.SetActive(false);
			}
		}

		foreach (UILabel item in userName)
		{
			item.text = string.Empty;
		}
		foreach (UISprite item in imgfengding)
		{
			item.gameObject.SetActive(false);
		}
		foreach (UISprite item in imgbaopai)
		{
			item.gameObject.SetActive(false);
		}

		foreach (UILabel item in zimo)
		{
			item.gameObject.SetActive(false);
		}
		foreach (Transform item in liangdao)
		{
			item.gameObject.SetActive(false);
		}
		foreach (Transform item in qian_piao)
		{
			item.gameObject.SetActive(false);
		}
		foreach (Transform item in qian_hu)
		{
			item.gameObject.SetActive(false);
		}
		foreach (Transform item in qian_gang)
		{
			item.gameObject.SetActive(false);
		}
		foreach (UILabel item in defen)
		{
			item.text = string.Empty;
		}

		yield return new WaitForSeconds(0.3f);

		Caifu.text = GameString.cnString.Sf_cfbl+":"+sf.caifubeilv.ToString()+GameString.cnString.Sf_bei;
		fangjiandijing.text = GameString.cnString.Sf_dijin+":"+sf.fangjiandijing.ToString();

    	// In the seat loop, bc/ec start as the win pair and switch to the lose pair when
    	// sf.hupai[i] is not positive. For example, hupai 0 or -8 gives the name, piao and zimo
    	// labels the defen lose colors.
    	for (int i = 0; i < 3; i++)
    	{
    		Color32 bc = bwindefen;
    		Color32 ec = ewindefen;
    		bool isWinner = false;
			
			if(sf.hupai[i] > 0)
			{
				isWinner = true;
			}
			if(!isWinner)
    		{
    			bc = blosedefen;
    			ec = elosedefen;
    		}
			userName[i].bColor = bc;
			userName[i].eColor = ec;
    		userName[i].text = sf.userNames[i];


			
			byte piaopaicount = sf.piaoCount[i];
			if(piaopaicount >0)
			{
				piaoval[i].text = GameString.cnString.Sf_piao +" "+ piaopaicount.ToString();
			}
			else
			{
				piaoval[i].text = GameString.cnString.Sf_bupiao;
			}
			
			piaoval[i].gameObject.SetActive(true);
			piaoval[i].bColor = bc;
			piaoval[i].eColor = ec;

			// Outside huangzhuang, a seat that matches sf.zimo gets the zimo text, and a seat that
			// matches only sf.dianpao gets the fangcong text instead.
			if(sf.ishuangzhuang==false)
			{
				if(sf.zimo == i)
	    		{
	    			zimo[i].text = GameString.cnString.Sf_zimo;
					zimo[i].bColor = bc;
					zimo[i].eColor = ec;
	    			zimo[i].gameObject.SetActive(true);
	    		}
	    		else if (sf.dianpao == i)
	    		{
	    			zimo[i].text = GameString.cnString.Sf_fangcong;
					zimo[i].bColor = bc;
					zimo[i].eColor = ec;
					zimo[i].gameObject.SetActive(true);
					
					// The dianpao seat gets the imgbaopai mark if any seat with a positive hupai
					// also has isliangdao set; the loop stops at the first match.
					for (int j = 0; j < 3; j ++)
					{
						if (sf.hupai[j] > 0 && sf.isliangdao[j] )
						{
							imgbaopai[i].gameObject.SetActive(true);
							break;
						}
					}
	    		}
				
	    		if(sf.isliangdao[i])
	    		{
	    			liangdao[i].gameObject.SetActive(true);
					liangdaoname[i].bColor = bc;
					liangdaoname[i].eColor = ec;
					liangdaoval[i].bColor = bc;
					liangdaoval[i].eColor = ec;
	    		}

	    		// Only winning seats show their UIhu rows here. An empty ani0 entry leaves its row
	    		// hidden, so an empty entry at index 1 shows rows 0 and 2 with a gap between them.
	    		if (isWinner)
	    		{
		    		for (int j = 0; j < sf.ani0[i].Count; j++)
		    		{
						if (!sf.ani0[i][j].Equals(string.Empty))
						{
							aniItems[i][j].gameObject.SetActive(true);
							anilb0[i][j].text = sf.ani0[i][j];
							anilb0[i][j].bColor = blosekaikou;
							anilb0[i][j].eColor = elosekaikou;
							
							anilb1[i][j].text = sf.ani1[i][j];
							anilb1[i][j].bColor = blosekaikou;
							anilb1[i][j].eColor = elosekaikou;
							
							aniItems[i][j].animation.Play();
							aniItems[i][j].animation["uiSuanfen"].speed = 1.0f;
						}
		    		}
	    		}
			}
			else
			{
				if(sf.isliangdao[i])
	    		{
	    			liangdao[i].gameObject.SetActive(true);
					liangdaoname[i].bColor = bc;
					liangdaoname[i].eColor = ec;
					liangdaoval[i].bColor = bc;
					liangdaoval[i].eColor = ec;
	    		}
				zimo[i].text = GameString.cnString.Sf_chajiao;
				zimo[i].bColor = bc;
				zimo[i].eColor = ec;
    			zimo[i].gameObject.SetActive(true);

				for (int j = 0; j < sf.ani0[i].Count; j++)
				{
					if (!sf.ani0[i][j].Equals(string.Empty))
					{
						aniItems[i][j].gameObject.SetActive(true);
						anilb0[i][j].text = sf.ani0[i][j];
						anilb0[i][j].bColor = blosekaikou;
						anilb0[i][j].eColor = elosekaikou;
						
						anilb1[i][j].text = sf.ani1[i][j];
						anilb1[i][j].bColor = blosekaikou;
						anilb1[i][j].eColor = elosekaikou;
						
						aniItems[i][j].animation.Play();
						aniItems[i][j].animation["uiSuanfen"].speed = 1.0f;
					}
				}
			}
    		 


    		// Colors reset to the win pair before each score line, and each line switches to the
    		// lose pair only when its own value is negative. For example, hupai -8 with piaoFen 2
    		// shows -8 in lose colors and 2 in win colors.
    		bc = bwindefen;
    		ec = ewindefen;

    		if(sf.hupai[i]!=0)
    		{
    			qian_hu[i].gameObject.SetActive(true);

				// In a huangzhuang round, the hupai label text depends on whether
				// sf.liangdaobyte[i] is 1.
				if(sf.ishuangzhuang==false)
				{
	    			huname[i].text = GameString.cnString.Sf_huqian;
				}
				else
				{
					if(sf.liangdaobyte[i] == 1)
					{
						huname[i].text = GameString.cnString.Hu_LiangDao;
					}
					else
					{
						huname[i].text = GameString.cnString.Sf_baozhuang;
					}

				}
    			huval[i].text = sf.hupai[i].ToString();
    			if(sf.hupai[i]<0)
    			{
		    		bc = blosedefen;
    				ec = elosedefen;
    			}
    			huname[i].bColor = bc;
    			huname[i].eColor = ec;
    			huval[i].bColor = bc;
    			huval[i].eColor = ec;

    		}

    		bc = bwindefen;
    		ec = ewindefen;
    		if(sf.piaoFen[i]!=0)
    		{
    			qian_piao[i].gameObject.SetActive(true);
    			q_piaoname[i].text = GameString.cnString.Sf_piaoqian;
    			q_piaoval[i].text = sf.piaoFen[i].ToString();

				if(sf.piaoFen[i]<0)
    			{
		    		bc = blosedefen;
    				ec = elosedefen;
    			}
    			q_piaoname[i].bColor = bc;
    			q_piaoname[i].eColor = ec;
    			q_piaoval[i].bColor = bc;
    			q_piaoval[i].eColor = ec;
    		}

    		bc = bwindefen;
    		ec = ewindefen;
    		if(sf.gangfen[i]!=0)
    		{
    			qian_gang[i].gameObject.SetActive(true);
    			q_gangname[i].text = GameString.cnString.Sf_gangqian;
    			q_gangval[i].text = sf.gangfen[i].ToString();
    			if(sf.gangfen[i]<0)
    			{
		    		bc = blosedefen;
    				ec = elosedefen;
    			}
    			q_gangname[i].bColor = bc;
    			q_gangname[i].eColor = ec;
    			q_gangval[i].bColor = bc;
    			q_gangval[i].eColor = ec;
    		}
    		
    		// The fengding mark is shown only outside huangzhuang rounds.
    		if(sf.isfengding[i] && sf.ishuangzhuang == false)
    		{
    			imgfengding[i].gameObject.SetActive(true);
    		}
    	}

		// After 0.5 s the counting sound plays once for all three seats, while their defen
		// counters run side by side for 2.2 s.
		yield return new WaitForSeconds(0.5f);
		bdx_SoundHelper.Self.PlaySound("numAdd", bdx_SoundType.effectSound);

		for (int i = 0; i < 3; i ++)
		{
			// A score of 0 takes the else branch with a "-" prefix, but numberAni never writes
			// when the begin and end values are equal, so the label keeps the empty text set
			// above.
			if (sf.defen[i] > 0)
			{
				StartCoroutine (numberAni(defen[i],0,sf.defen[i],"+",2.2f));
				defen[i].bColor = bwindefen;
				defen[i].eColor = ewindefen;
			}
			else
			{
				StartCoroutine (numberAni(defen[i],0,Math.Abs(sf.defen[i]),"-",2.2f));
				defen[i].bColor = blosedefen;
				defen[i].eColor = elosedefen;
			}
		}
		
		// The 7 s wait outlasts the 2.2 s counters. Then flgHaveZhanji is set, and
		// MessageLogic_event_Score plays the tween in reverse, because currFrmState was false, and
		// flips currFrmState to true.
		yield return new WaitForSeconds(7);

		flgHaveZhanji = true;
		MessageLogic_event_Score(false);
		// Inside a desk, the only possible action is sending GameMsg 4_100. Otherwise, a
		// G_SuanFenOverState of 8 sends a Ready message; failing that, a 0 from
		// MessageLogic.OnGameOver shows the ready button.
		if (Desk.IsInDesk() == true)
		{
			if (needSend4_100)//更新金币并返回匹配场
			{
				GameMsg.Self.SendMsg_4_100();
            }
		}
		else
		{
			if (MessageLogic.G_SuanFenOverState == 8)
			{
				//这里要求再摸一次牌
				MessageLogic.SendMsg_3_1((byte)CeMessage.Ready, 0, 0);
			}
            else if (MessageLogic.OnGameOver() == 0)
            {
                UIMainOper.Self.ShowGameOper((int)OperType.SHOW_READY_BTN);
            }			
		}
		// G_Init and OnSuanFenOver run on every path, after the branch above.
		GameRun.Self.G_Init();
		MessageLogic.OnSuanFenOver();
		
		bdx_SoundHelper.Self.SetSmoothSound(bdx_SoundType.backSound,1.0f,100);
    }

	/// <summary>
	/// Counts label from beginNum to endNum one digit at a time, lowest digit first. Both numbers
	/// are zero-padded to the same length len0, and time is split evenly across the digits, except
	/// that the leading digit gets maxNumTime. Each frame, the current digit shows Lerp(begin,
	/// end+20, t) % 10, with 0 shown as 1, so it cycles about twice. When its time runs out it is
	/// fixed to the end digit, and the timer restarts for the next digit.
	/// </summary>
	private IEnumerator numberAni(UILabel label, long beginNum, long endNum, string prefix, float time)
	{
		float maxNumTime = 0.4f;
		
		bool bPlayer = false;

		//比较长的补0-》12或者+12
		
		string str1 = beginNum.ToString();
		string str2 = endNum.ToString();
		int len1 = str1.Length;
		int len2 = str2.Length;
		string tmpstr = string.Empty;
		int len0;
		
		// For example, 0 to 35 pads str1 to "00", giving len0 2 and time 2.2 / 2 = 1.1 s per
		// digit.
		if (len1 > len2)
		{
			len0 = len1;
			for (int i = 0; i < len0 - len2; i ++)
			{
				tmpstr += "0";
			}
			str2 = tmpstr + str2;
		}
		else
		{
			len0 = len2;
			for (int i = 0; i < len0 - len1; i ++)
			{
				tmpstr += "0";
			}
			str1 = tmpstr + str1;
		}
		
		if (len0 > 0)
		{
			time = time / len0;
		}
		else
		{
			time = 0.3f;
		}
		
		int[] bEachNum = new int[len0];
		int[] eEachNum = new int[len0];
		
		for (int i = 0; i < len0; i ++)
		{
			bEachNum[i] = int.Parse(str1[i].ToString());
		}
		for (int i = 0; i < len0; i ++)
		{
			eEachNum[i] = int.Parse(str2[i].ToString());
		}
		
		// currlen starts at the rightmost digit. For 0 to 35, the units digit spins for 1.1 s and
		// settles to show 05, that is +5. currlen then becomes 0 and time drops to 0.4 s for the
		// tens digit, after which the label shows endNum, +35.
		int currlen = len0 - 1;
		// Equal values leave bPlayer false, so the loop only waits out time and never touches the
		// label.
		if (beginNum != endNum)
		{
			bPlayer = true;
		}
		
		float passTime = 0;
		float smoothval = 0;
		
		float midTime = Time.time;
		while (passTime < time)
		{
			passTime = Time.time - midTime;
			if (bPlayer == true)
			{
				string numStr = string.Empty;
				smoothval = passTime / time;
				if (passTime < time)
				{
					// tmp is only a display value. bEachNum[currlen] is restored right after the
					// string is built, so the lerp always starts from the original digit.
					int tmp = (int)Mathf.Lerp(bEachNum[currlen],eEachNum[currlen]+20,smoothval);
					tmp = tmp%10;
					if (tmp == 0)
					{
						tmp = 1;
					}
					int tmpnum = bEachNum[currlen];
					bEachNum[currlen] = tmp;
					for (int i = 0; i < bEachNum.Length; i ++)
					{
						numStr += bEachNum[i];
					}
					bEachNum[currlen] = tmpnum;
				}
				else
				{
					
					bEachNum[currlen] = eEachNum[currlen];
					currlen --;
					// After the leading digit settles, the full endNum is shown and bPlayer stops
					// further updates. passTime is not reset on this path, so the while loop ends
					// at its next check.
					if (currlen <= -1)
					{
						numStr = endNum.ToString();
						bPlayer = false;
					}
					else
					{
						passTime = 0;
						midTime = Time.time;
						for (int i = 0; i < bEachNum.Length; i ++)
						{
							numStr += bEachNum[i];
						}
					}


					if (currlen == 0)
					{
						time = maxNumTime;
					}
					
				}

				// Parsing drops leading zeros, so the padded "05" is shown as 5.
				long showNum = long.Parse(numStr);
				label.text = prefix+showNum.ToString();
				
			}
			// Unity treats a yielded value that is not a YieldInstruction as a wait of one frame,
			// so the label updates once per frame.
			yield return 2;
		}
		yield return 1;
	}

	
	/// <summary>
	/// 设置背景颜色
	/// </summary>
	/// <param name="index"></param>
	public void SetBackColor(int index)
	{
		// The same index is applied to hand, cpg and buhua tiles alike.
		foreach (Majiang item in handarr)
		{
			item.BackColorIndex = index;
		}
		
		foreach (Majiang item in cpgarr)
		{
			item.BackColorIndex = index;
		}
		
		foreach (Majiang item in buhuarr)
		{
			item.BackColorIndex = index;
		}
	}

    #region 算分时的颜色设置


	/// <summary>
	/// Colors come in b/e pairs that are set together as a label's bColor and eColor.
	/// </summary>
	Color32 bloseColor = new Color32(131, 239, 255, 255);
	Color32 eloseColor = new Color32(0, 83, 251, 255);
	//胡的颜色
	Color32 bhuColor = new Color32(255, 219, 0, 255);
	Color32 ehuColor = new Color32(228, 104, 20, 255);
	//玩家姓名的颜色
	Color32 bwinnick = new Color32(183, 254, 255,255);
	Color32 ewinnick = new Color32(183, 255, 255,255);
	//基本牌型颜色
	Color32 bwinjiben = new Color32(249,255,29,255);
	Color32 ewinjiben = new Color32(255,91,0,255);
	//开口牌型颜色
	Color32 bwinkaikou = new Color32(255,244,55,255);
	Color32 ewinkaikou = new Color32(255,155,0,255);
	//闭口牌型颜色
	Color32 bwinchumen = new Color32(255, 251, 0, 255);
	Color32 ewinchumen = new Color32(255, 91, 0, 255);
	//输赢颜色
	Color32 bwindefen = new Color32(255,177,0,255);
	Color32 ewindefen = new Color32(255,241,0,255);

	


	//玩家姓名的颜色
	Color32 blosenick = new Color32(183, 254, 255, 255);
	Color32 elosenick = new Color32(183, 255, 255,255);
	//基本牌型颜色
	Color32 blosejiben = new Color32(207, 251, 255, 255);
	Color32 elosejiben = new Color32(86,255,255,255);
	//开口牌型颜色
	Color32 blosekaikou = new Color32(207, 251, 255, 255);
	Color32 elosekaikou = new Color32(86, 255, 255, 255);
	//闭口牌型颜色
	Color32 blosechumen = new Color32(0, 169, 255, 255);
	Color32 elosechumen = new Color32(0, 95, 255, 255);
	//输赢颜色
	Color32 blosedefen = new Color32(0, 202, 255, 255);
	Color32 elosedefen = new Color32(114, 202, 255, 255);
    #endregion
}
