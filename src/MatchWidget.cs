/*
 * Displays one match row and keeps it current while it is shown. InitWidgetEvent subscribes
 * UpdateMatch to the match's event_matchInfo, sets the badge and icon, draws the row once and
 * starts a one-second loop. The loop refreshes the countdown on every tick and sends a refresh
 * request on every 60th tick. A null match passed to UpdateMatch destroys the row, and OnDestroy
 * removes the subscription. A click forwards the bound match to event_OnClick listeners.
 */
using UnityEngine;
using System.Collections;

public class MatchWidget : MonoBehaviour
{
	public UISprite         spriteState;
	public UISprite         spriteIco;
	public UILabel          lableMatchName;
	public UILabel          lableBegin;
	public UILabel          lableApplyNum;
	public UILabel          lableState;
	public UILabel          lableLeftTime;
    public UISprite         spriteMatch;
    public UISprite         spriteMatchState;

    public UICheckbox Checkbox;
    public UIDragPanelContents Droppanle;

	/// <summary>
	/// Indexed by SetMatchWidgetIco, which only ever picks 0 (free) or 2 (hot).
	/// </summary>
	private readonly string[] spriteStateName = new string[3]
	                         {
								"img_matchfree",
                                "img_matchchoose" ,
                                "img_matchhot",
		};
	private readonly string[] spriteIcoName = new string[3]
	                         {
                                "img_matchIco1",
                                "img_matchIco2",
                                "img_matchIco3",
		};
	
	public GameMatchInfo matchinfo;
    private const float MinUpdateTime = 5f;
    /// <summary>
    /// Number of one-second ticks between refresh requests in ApplyUpdateMatchInfo.
    /// </summary>
    private const float MaxUpdateTime = 60f;
	private bool IsInitEvent = false;
	
	public event matchWitchOnClick event_OnClick;

	private void UpdateMatch(GameMatchInfo match)//更改面板，每隔一段时间刷新一下比赛报名人数等等
	{
		// A null payload from the match event removes this row from the list.
		if (match == null)
		{
			Destroy(gameObject);
		}
		else
		{
			matchinfo = match;

            // Type 4 matches show the maximum player count in place of a start time.
            if (match.match_type == 4)
            {
                lableBegin.text = ConstString.Constring.strBiSaiRenShu+ " : "+ match.match_maxnum.ToString();
            }
            else
            {
                lableBegin.text = GameSDK.GetDateTimeString(MessageLogic.Time_Server.ToString(), match.btime.ToString());
            }

			lableApplyNum.text = match.applyNum.ToString() + ConstString.Constring.strJiZhan;
			lableMatchName.text = matchinfo.matchName;

			spriteMatchState.enabled = (match.PlayerState == 1);
            // An applied match shows its applied mark in place of the free or hot badge.
            if (match.PlayerState == 1)
            {
                spriteState.enabled = false;
            }

            //updata MatchMore
			if (UIFrmMatchMore.matchinfo == match)
			{
				UIFrmMatchMore.ShowMatchMoreInfo(match);
			}
		}
	}
	
	public void InitWidgetEvent(GameMatchInfo match)
	{
		// Guards against a second subscription and a second refresh loop if the row is initialised
		// again.
		if(!IsInitEvent)
		{
			matchinfo = match;
			matchinfo.event_matchInfo += UpdateMatch;
            
            //为checkbox添加radiobutton组件
            Checkbox.radioButtonRoot = this.transform.parent;

			SetMatchWidgetIco(match);
			UpdateMatch(match);
			StartCoroutine(ApplyUpdateMatchInfo());
			IsInitEvent = true;
		}
	}

    /// <summary>
    /// //重新打开该面板时需要调用，因为面板只是取消而隐藏，而此时getwidget的时候匹配的StartCoroutine
    /// 参数false则被删掉了
    /// </summary>
    public void AddStartCoroutine()
    {
        // Unity stops coroutines when the object is deactivated. Calling this while the loop is
        // still running starts a second loop.
        StartCoroutine(ApplyUpdateMatchInfo());
    }

	private void SetMatchWidgetIco(GameMatchInfo match)
	{
		// Starts as the free badge. Any positive entry cost switches to -1 (no badge), unless
		// players have applied, which gives 2. For example, a cost of 100 with applyNum 3 gives
		// the hot badge.
		int Index = 0;
		for (int i = 0; i < match.applyMoney.Count; i++)
		{
			if (match.applyMoney[i].coinNum > 0)
			{
				Index = -1;
				break;
			}
		}
		if (Index == -1 && match.applyNum > 0)
		{
			Index = 2;
		}
		
		if (Index > -1)
		{
			spriteState.spriteName = spriteStateName[Index];
			spriteState.enabled = true;
		}
		else
		{
			spriteState.enabled = false;
		}
		
		// coin0Total sums type 0 prizes and coin5Total sums type 5 prizes, across both the normal and the extra
		// first-place awards.
		long coin0Total = 0;
		long coin5Total = 0;
		for (int i = 0; i < match.Award.Count; i++)
		{
			if (match.Award[i].coinType == 0)
			{
				coin0Total += match.Award[i].coinNum;
			}
			if (match.Award[i].coinType == 5)
			{
				coin5Total += match.Award[i].coinNum;
			}
		}

		for (int i = 0; i < match.extraFirstAward.Count; i++)
		{
			if (match.extraFirstAward[i].coinType == 0)
			{
				coin0Total += match.extraFirstAward[i].coinNum;
			}
			if (match.extraFirstAward[i].coinType == 5)
			{
				coin5Total += match.extraFirstAward[i].coinNum;
			}
		}

		// Any type 5 prize wins over the amount rule; for example, coin0Total = 250000 with coin5Total = 0 picks
		// the second icon.
		if (coin5Total > 0)
		{
			spriteIco.spriteName = spriteIcoName[2];
			match.spriteICO = spriteIcoName[2];
		}
		else if (coin0Total > 200000)
		{
			spriteIco.spriteName = spriteIcoName[1];
			match.spriteICO = spriteIcoName[1];
		}
		else
		{
			spriteIco.spriteName = spriteIcoName[0];
			match.spriteICO = spriteIcoName[0];
		}

		if (match.PlayerState == 1)
		{
						spriteState.enabled = false;
		}
	}
	
	public void OnClick()
	{
		if (event_OnClick != null && matchinfo != null)
		{
			event_OnClick(matchinfo);
		}
	}
	
	private IEnumerator ApplyUpdateMatchInfo()
	{
		int Count = 0;
		// Count % 60f is zero at ticks 0, 60, 120 and so on, so the first request goes out at once
		// and later ones about every minute. The loop ends once matchinfo becomes null.
		while (matchinfo != null)
		{
			if (Count % MaxUpdateTime == 0)
			{
				SendUpdate();
			}
			UpdateLeftTime();
			
			yield return new WaitForSeconds(1);
			Count++;
		}
	}
	
	private void UpdateLeftTime()
	{
		if (matchinfo != null)
		{
            if (matchinfo.match_type != 4)
            {
                // Seconds until the start. The countdown shows only when the start is in the
                // future and less than a day away.
                int tm = matchinfo.btime - MessageLogic.Time_Server;
                if (tm > 0 && tm < 86400)
                {
                    if (!lableLeftTime.enabled)
                    {
                        lableLeftTime.enabled = true;
                    }
                    lableLeftTime.text = ConstString.Constring.strJuLiKaiSai + " : " + GetBtimeStr(tm);
                }
                else
                {
                    lableLeftTime.enabled = false;
                }
            }
            else
            {
				lableLeftTime.enabled = false;
            }
		}
	}
	
	private void SendUpdate()
	{
		if (matchinfo != null)
		{
			MessageLogic.SendMsg_2_21(matchinfo.match_type, matchinfo.bsIndex, matchinfo.matchId);
		}
	}

	private void OnDestroy()
	{
		if (matchinfo != null)
		{
			matchinfo.event_matchInfo -= UpdateMatch;
		}
	}
	
	private string GetBtimeStr(int tm)
	{
		// Uses only the largest whole unit, rounded down. For example, 3725 s gives 1 hour, 125 s
		// gives 2 minutes and 45 s gives 45 seconds. Zero gives an empty string.
		int count = tm / 3600;
		if (count > 0)
		{
			return count + ConstString.Constring.strXiaoShi;
		}

		count = tm / 60;
		if (count > 0)
		{
			return count + ConstString.Constring.strFen;
		}

		count = tm % 60;
		if (count > 0)
		{
			return count + ConstString.Constring.strMiao;
		}

		return string.Empty;
	}
}
