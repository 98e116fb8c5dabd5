/*
 * Shows a played-games counter and, through a one-second timer, a 30-minute online countdown that
 * enables a prize button at the end. Prize and reply subscriptions exist only off pads when
 * Cost_PlayGame is positive, and login only when HallConfig also enables the window; the clear
 * event is always subscribed. Awake keeps the label's design text in desc and the counter is
 * rebuilt as num/Cost_PlayGame followed by desc.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIFrmTimePrize : UIWindows
{
    private UIImageButton btn;
    private UILabel LabelDesc;
    private UILabel LabelMoney;

    private string desc;
    /// <summary>
    /// Seconds counted by DoTimer; 1800 marks the end of the countdown.
    /// </summary>
    private int OnLineTime = 0;
    private UITweener Tween;

    /// <summary>
    /// 领取奖励后。
    /// </summary>
	public static event Event_Prize ShowEvent_Prize;

    /// <summary>
    /// 重写Awake函数。
    /// </summary>
    public override void OnAwake()
    {
        base.OnAwake();
        if (GameSDK.IsPad() == false) {
            if (GameConfig.Cost_PlayGame > 0)
            {
                MessageLogic.event_DecodeMsg_2_50 += new Event_DecodeMsg_2_50(MessageLogic_event_DecodeMsg_2_50);
                MessageLogic.event_Prize += new Event_Prize(MessageLogic_event_Prize);

                if (HallConfig.UIFrmTimePrize_Enable)
                {
                    MessageLogic.event_LoginGame += new Event_LoginGame(MessageLogic_event_LoginGame);
                }
            }
        }
        MessageLogic.event_ClearGame += new Event_Function(MessageLogic_event_ClearGame);

        btn = transform.FindChild("btn").GetComponent<UIImageButton>();
        btn.IsEnable = false;
        btn.GetComponent<BoxCollider>().enabled = false;
        Tween = btn.transform.GetComponent<TweenScale>();
        Tween.enabled = false;
        LabelDesc = transform.FindChild("Label").GetComponent<UILabel>();
        // The label's design text is kept as the suffix for every later counter and countdown
        // text.
        desc = LabelDesc.text;
        LabelDesc.text = string.Empty;

        LabelMoney = transform.FindChild("LabelMoney").GetComponent<UILabel>();
        LabelMoney.text = string.Empty;
        LabelMoney.enabled = false;


        UIEventListener listen = UIEventListener.Get(btn.gameObject);
        listen.onClick = btn_OnClick;
        // The window starts hidden until a successful login shows it.
        SetVisible(false, false);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Removing a handler that was never added leaves the event unchanged, so all four are
        // removed regardless of the platform checks in OnAwake.
        MessageLogic.event_DecodeMsg_2_50 -= new Event_DecodeMsg_2_50(MessageLogic_event_DecodeMsg_2_50);
        MessageLogic.event_Prize -= new Event_Prize(MessageLogic_event_Prize);
        MessageLogic.event_LoginGame -= new Event_LoginGame(MessageLogic_event_LoginGame);
        MessageLogic.event_ClearGame -= new Event_Function(MessageLogic_event_ClearGame);
    }

    void MessageLogic_event_Prize(int type, int num)
    {

        // Example: Cost_PlayGame 5 and num 3 give "3/5" followed by desc.
        LabelDesc.text = num + "/" + GameConfig.Cost_PlayGame + desc;

        // Only an exact match triggers, so a count above the cost sends nothing; 2 is passed both
        // to request 2/50 and to ShowEvent_Prize.
        if (num == GameConfig.Cost_PlayGame)
        {
            MessageLogic.SendMsg_2_50(2);

            if (ShowEvent_Prize != null)
                ShowEvent_Prize(2, num);
        }
    }

    private void MessageLogic_event_ClearGame()
    {
        OnLineTime = 0;

        SetVisible(false, false);
    }

    private void MessageLogic_event_LoginGame(int ret, Player p)
    {
        if (ret == 1)
        {
            OnLineTime = 0;
            SetVisible(true, true);
            LabelDesc.text = "0/" + GameConfig.Cost_PlayGame + desc;
        }
    }
    /// <summary>
    /// 重写SetVisible函数。
    /// </summary>
    /// <param name="Show">是否显示</param>
    public override void SetVisible(bool Show, bool IsShowBack)
    {
        base.SetVisible(Show, IsShowBack);
        if (Show)
        {
        }
    }

    void MessageLogic_event_DecodeMsg_2_50(int type, List<MatchCoin> list)
    {
        // Reply type 2 resets the counter text to zero played games.
        if (type == 2)
        {
            LabelDesc.text = "0/" + GameConfig.Cost_PlayGame + desc;
        }
    }


    /// <summary>
    /// 领取奖励
    /// </summary>
    /// <param name="obj"></param>
    private void btn_OnClick(GameObject obj)
    {
    }

    private void ShowPrize()
    {
        // Started by name, so renaming IEShowPrize breaks this call without a compile error.
        StartCoroutine("IEShowPrize");
    }

    private IEnumerator IEShowPrize()
    {
        LabelMoney.enabled = true;

        yield return new WaitForSeconds(3.0f);

        // The money label shows for three seconds, then the online time restarts from zero.
        LabelMoney.enabled = false;
        OnLineTime = 0;
    }

    private IEnumerator TimerOne()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            // One tick per second until the coroutine is stopped.
            DoTimer();
        }
    }
    
    private void DoTimer()
    {
        OnLineTime++;
        if (OnLineTime < 1800)
        {
            // Shows the remaining seconds; after the first tick that is GetTime2(1799).
            LabelDesc.text = GameSDK.GetTime2(1800 - OnLineTime);
        }
        // Only the exact value 1800 enables the button and starts the tween; later ticks change
        // nothing until OnLineTime is reset.
        if (OnLineTime == 1800)
        {
            btn.IsEnable = true;
            btn.GetComponent<BoxCollider>().enabled = true;
            LabelDesc.text = desc;
            Tween.enabled = true;
        }
    }


}
