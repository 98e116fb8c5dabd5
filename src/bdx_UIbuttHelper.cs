/*
 * Drives the three chip (bet amount) buttons of the betting panel. Start builds the chip table,
 * finds the buttons and subscribes to their static click and hover events. Getcmpeizhi or playcm
 * then picks which three chip indices fit the local player's coins, shows or hides the panel by
 * banker index, and writes sprite names and values into the buttons. Clicking a button stores it
 * as bdx_GameRun.Self.CM, the chip in use. Alpha-fade coroutines show hint labels, and
 * GetCoinNumStr shortens large amounts.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

/// <summary>
/// 押注按钮UI.
/// </summary>
public class bdx_UIbuttHelper : MonoBehaviour
{
    public const int butnum = 3;
	public Transform Tishi_0;
	public UILabel Tishi_1;
	public UILabel Tishi_2;
	/// <summary>
	/// Upper coin bound of the last matching row in playcm; ui_cm3click shows it in its hint.
	/// </summary>
	private long indexCm = 0;
	private static bdx_UIbuttHelper UIbutt = null;
	public static bdx_UIbuttHelper Self {
		get {
			return UIbutt;
		}
	}
        
	/// <summary>
	/// Banker index last handled by playcm. Starting at 10, and going back to 10 in Hide, makes the
	/// next playcm always update panel visibility.
	/// </summary>
	private byte zhuanjia = 10;
	/// <summary>
	/// True while the Tishi_2 fade runs, so playtianim can't start a second one.
	/// </summary>
	private bool AnimKG = false;
    
    /// <summary>
    /// 筹码配置.
    /// </summary>
    List<int>[] cmpeizhi = new List<int>[8];
	private List<bdx_UIcmbutt> Cmbutton = new List<bdx_UIcmbutt>();
    
    /// <summary>
    /// 写入筹码搭配:最小值,最大值,对应筹码1，2，3！
    /// </summary>
	private void WriteCm()
	{
        // Each row is min coin, max coin, then three chip indices for cmval. A max of 0 means no
        // upper bound.
        cmpeizhi[0] = new List<int>();
        cmpeizhi[0].Add(0);
        cmpeizhi[0].Add(50000);
        cmpeizhi[0].Add(1);
        cmpeizhi[0].Add(3);
        cmpeizhi[0].Add(4);
        
        cmpeizhi[1] = new List<int>();
        cmpeizhi[1].Add(50000);
        cmpeizhi[1].Add(100000);
        cmpeizhi[1].Add(2);
        cmpeizhi[1].Add(4);
        cmpeizhi[1].Add(6);
        
        cmpeizhi[2] = new List<int>();
        cmpeizhi[2].Add(100000);
        cmpeizhi[2].Add(200000);
        cmpeizhi[2].Add(4);
        cmpeizhi[2].Add(6);
        cmpeizhi[2].Add(8);
        
        cmpeizhi[3] = new List<int>();
        cmpeizhi[3].Add(200000);
        cmpeizhi[3].Add(500000);
        cmpeizhi[3].Add(6);
        cmpeizhi[3].Add(8);
        cmpeizhi[3].Add(9);
        
        cmpeizhi[4] = new List<int>();
        cmpeizhi[4].Add(500000);
        cmpeizhi[4].Add(1000000);
        cmpeizhi[4].Add(7);
        cmpeizhi[4].Add(9);
        cmpeizhi[4].Add(10);
        
        cmpeizhi[5] = new List<int>();
        cmpeizhi[5].Add(1000000);
        cmpeizhi[5].Add(2000000);
        cmpeizhi[5].Add(9);
        cmpeizhi[5].Add(11);
        cmpeizhi[5].Add(12);
        cmpeizhi[7] = cmpeizhi[5]; // keeps this row: the next one reuses index 5
        
        cmpeizhi[5] = new List<int>();
        cmpeizhi[5].Add(2000000);
        cmpeizhi[5].Add(5000000);
        cmpeizhi[5].Add(10);
        cmpeizhi[5].Add(12);
        cmpeizhi[5].Add(13);
        
        cmpeizhi[6] = new List<int>();
        cmpeizhi[6].Add(5000000);
        cmpeizhi[6].Add(0);
        cmpeizhi[6].Add(12);
        cmpeizhi[6].Add(13);
        cmpeizhi[6].Add(0);
	}
	/// <summary>
	/// 显示与隐藏离开按钮
	/// </summary>
	/// <param name="val"></param>
	public void ShowBtnLeave(bool val)
	{
		// BtnLeaveRoom is set on the component, not found here.
		BtnLeaveRoom.SetActive(val);
	}
	void Start()
	{
        // The first instance becomes the static Self; later instances do not replace it.
        if (UIbutt == null)
        {
            UIbutt = this;
        }
        
		// The table must exist before any playcm; Getcmpeizhi may replace it later.
		WriteCm();
        string name = "cmbutt";
        for (int i = 0; i < butnum; i++)
        {
            // Children must be named cmbutt0, cmbutt1 and cmbutt2, each with a bdx_UIcmbutt below
            // it.
            var tmpcmbutt =  transform.FindChild(name + i.ToString()).GetComponentInChildren<bdx_UIcmbutt>();
            if (i != butnum - 1)
            {
                // bdx_UIcmbutt raises click and hover events only when eventmouse is true, so the
                // third button never reacts to the mouse.
                tmpcmbutt.eventmouse = true;
            }
            else
            {
                tmpcmbutt.eventmouse = false;
            }
            Cmbutton.Add(tmpcmbutt);
        }

		// The events are static and shared by every chip button, so they are removed again on
		// event_ClearGame.
		bdx_UIcmbutt.uiCmClick += ui_caiClick;
		bdx_UIcmbutt.uiCmMouseIn += ui_caiMousein;
		bdx_UIcmbutt.uiCmMouseOut += ui_caiMouseout;
		
        MessageLogic.event_ClearGame += MessageLogic_event_ClearGame;
        // The panel stays hidden until playcm receives banker index 1.
        gameObject.SetActive(false);
    }

    void MessageLogic_event_ClearGame()
    {
		bdx_UIcmbutt.uiCmClick -= ui_caiClick;
		bdx_UIcmbutt.uiCmMouseIn -= ui_caiMousein;
		bdx_UIcmbutt.uiCmMouseOut -= ui_caiMouseout;

        MessageLogic.event_ClearGame -= MessageLogic_event_ClearGame;
    }
    #region  显示与隐藏
    /// <summary>
    /// 显示提示.
    /// </summary>
	public void Showtishi()
	{
	}
    /// <summary>
    /// 隐藏底注提示.
    /// </summary>
	public void Hidetishi()
	{
	}
    
    /// <summary>
    /// 获取配置筹码设置.
    /// </summary>
    /// <param name="peizhi">Peizhi.</param>
	public void Getcmpeizhi(List<int>[] peizhi)
	{
        cmpeizhi = peizhi;
		// Picks chips from the local player's coins in the room's coin type and the current banker
		// index, then selects a default chip.
		playcm(Desk.Players[0].GetCoin(Room.currRoomInfo.coinType), bdx_GameRun.Self.Zhuangindex);
        jianceCm();
	}
    /// <summary>
    /// 隐藏UI筹码面板.
    /// </summary>
	public void Hide()
	{
        gameObject.SetActive(false);
		zhuanjia = 10;
	}
    #endregion 显示与隐藏


    public void playcm(long coin, byte zjindex)
    {
        byte[] cmindex = new byte[butnum];

        // Every row is checked, and a later match overwrites an earlier one. Example with WriteCm:
        // coin 1500000 matches only row 7 (1000000 to 2000000), giving chips 9, 11, 12 and indexCm
        // 2000000. Coin 0 matches no row, since the bounds test is strictly greater than min, so
        // all three indices stay 0.
        foreach (var value in cmpeizhi)
        {
            if (value != null)
            {
                int min = value[0];
                int max = value[1];
                if (max != 0)
                {
                    if (coin > min && coin <= max)
                    {
                        cmindex[0] = (byte)value[2];
                        cmindex[1] = (byte)value[3];
                        cmindex[2] = (byte)value[4];
                        indexCm = max;
                    }
                }
                else
                {
                    if (coin > min)
                    {
                        cmindex[0] = (byte)value[2];
                        cmindex[1] = (byte)value[3];
                        cmindex[2] = (byte)value[4];
                    }
                }
            }
            else
            {
                // A null row resets the chips to 1, 2, 3, overwriting any match from an earlier
                // row.
                cmindex[0] = 1;
                cmindex[1] = 2;
                cmindex[2] = 3;
            }
        }
        // Visibility changes only when the banker index differs from the last call. Index 1 shows
        // the panel, hides the hover hint and clears every selection. Any other index hides it.
        if (zhuanjia != zjindex)
        {
            zhuanjia = zjindex;
            if (zjindex == 1)
            {
                gameObject.SetActive(true);
                Tishi_0.gameObject.SetActive(false);
                foreach (var item in Cmbutton)
                {
                    item.ISelected = false;
                }
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
        string name = "cm";
        for (byte i = 0; i < butnum; i++)
        {
            Cmbutton[i].cmbianhao = cmindex[i];
            // Index 0 hides the chip image and disables its collider, so it can't be clicked. The
            // third chip of the open-ended row is 0.
            if (cmindex[i] == 0)
            {
                Cmbutton[i].face.enabled = false;
                Cmbutton[i].coder.enabled = false;
            }
            else
            {
                Cmbutton[i].face.enabled = true;
                Cmbutton[i].coder.enabled = true;
                // The sprite is "cm" plus the index, for example "cm12"; val is set from cmval.
                Cmbutton[i].face.spriteName = name + cmindex[i].ToString();
                Cmbutton[i].val = cmval(cmindex[i]);
            }
        }
    }

    /// <summary>
    /// Maps chip index 1–13 to its bet value, for example 13 gives 200000. Any other index gives 0.
    /// </summary>
    public int cmval(byte index)
    {
        int val = 0;
        switch (index)
        {
            case 1:
                val = 10;
                break;
            case 2:
                val = 20;
                break;
            case 3:
                val = 50;
                break;
            case 4:
                val = 100;
                break;
            case 5:
                val = 200;
                break;
            case 6:
                val = 500;
                break;
            case 7:
                val = 1000;
                break;
            case 8:
                val = 2000;
                break;
            case 9:
                val = 5000;
                break;
            case 10:
                val = 10000;
                break;
            case 11:
                val = 20000;
                break;
            case 12:
                val = 50000;
                break;
            case 13:
                val = 200000;
                break;
            default:
                break;
        }
        return val;
    }

    /// <summary>
    /// 当前未选中筹码时，选中第二个筹码！
    /// </summary>
    void jianceCm()
    {
        if (bdx_GameRun.Self.CM == null)
        {
            // Defaults to the middle button. Cmbutton must already be filled by Start.
            ui_caiClick(Cmbutton[1]);
        }
    }
    /// <summary>
    /// 筹码按钮按下事件.
    /// </summary>
    /// <param name="uicm"></param>
	void ui_caiClick(bdx_UIcmbutt uicm)
	{
        // Clears every button before selecting the clicked one, so exactly one shows the selection
        // effect.
        bdx_GameRun.Self.CM = uicm;
        foreach (var item in Cmbutton)
        {
            item.ISelected = false;
        }
        uicm.ISelected = true;
	}

    /// <summary>
    /// 鼠标浮动于筹码.
    /// </summary>
    /// <param name="uicm"></param>
	void ui_caiMousein(bdx_UIcmbutt uicm)
	{
		Tishi_0.gameObject.SetActive(true);
	}

    /// <summary>
    /// 鼠标移开筹码.
    /// </summary>
    /// <param name="uicm"></param>
	void ui_caiMouseout(bdx_UIcmbutt uicm)
	{
		Tishi_0.gameObject.SetActive(false);
	}

    /// <summary>
    /// 按下第三个筹码按钮.
    /// </summary>
	void ui_cm3click()
	{
		// The hint text embeds indexCm shortened by GetCoinNumStr.
		Tishi_1.text = bdx_GameString.cnString.Tp_Need + GetCoinNumStr(indexCm) + bdx_GameString.cnString.Tp_Jbi + bdx_GameString.cnString.Tp_Yishan;
		float time = 0.5f;
		float stoptime = 2f;
		StartCoroutine(playanim(time, stoptime, Tishi_1));
	}
	
	public void playtianim()
	{
		if (!AnimKG)
		{
			AnimKG = true;
			float time = 0.5f;
			float stoptime = 2f;
			StartCoroutine(playanim(time, stoptime, Tishi_2));
		}
	}
	/// <summary>
	/// Fades the label's gradient alpha from 0 to 1 over time, holds for stoptime, then fades back
	/// to 0, about 3 s with the values used here. Yielding 2 waits one frame.
	/// </summary>
	IEnumerator playanim(float time, float stoptime, UILabel tishi)
	{
		float val = 0;
		float smoothval = 0;
		float bTime = Time.time;
		while (val < time)
		{
			val = Time.time - bTime;
			// val can pass time on the last frame; Mathf.Lerp clamps the fraction to 1.
			smoothval = val / time;
			tishi.bColor = new Color(tishi.bColor.r, tishi.bColor.g, tishi.bColor.b, Mathf.Lerp(0f, 1f, smoothval));
			tishi.eColor = new Color(tishi.eColor.r, tishi.eColor.g, tishi.eColor.b, Mathf.Lerp(0f, 1f, smoothval));
			
			yield return 2;
		}
		yield return new WaitForSeconds(stoptime);
		
		val = 0;
		smoothval = 0;
		bTime = Time.time;
		while (val < time)
		{
			val = Time.time - bTime;
			smoothval = val / time;
			tishi.bColor = new Color(tishi.bColor.r, tishi.bColor.g, tishi.bColor.b, Mathf.Lerp(1f, 0f, smoothval));
			tishi.eColor = new Color(tishi.eColor.r, tishi.eColor.g, tishi.eColor.b, Mathf.Lerp(1f, 0f, smoothval));
			
			yield return 2;
		}
		// Cleared only after the fade-out, so playtianim ignores calls during the whole 3 s.
		AnimKG = false;
	}
    
    /// <summary>
    /// 获取货币string结果！
    /// </summary>
    /// <returns>The coin number string.</returns>
    /// <param name="num">Number.</param>
	public string GetCoinNumStr(long num)
	{
		string result = string.Empty;
		long val = num;
		// Whole units only, truncated: 150000000 gives 1 plus coinScale[8], 2000000 gives 200 plus
		// coinScale[4], 9999 stays "9999". A negative amount gives an empty string.
		if (val >= 100000000)
		{
			long value = val / 100000000;
			result = value + ConstString.coinScale[8];
		}
		else if (val >= 10000)
		{
			long value = val / 10000;
			result = value + ConstString.coinScale[4];
		}
		else 
			if (val > 0)
		{
			result = val.ToString();
		}
		if (num == 0)
		{
			result = "0";
		}
		return result;
    }
    

	private void Congzhi()
	{
		Debug.Log("sample1dao");
		// Toggles the "InputMoney" window to the opposite of its current visibility.
		UIWindows.SetWindowsVisible("InputMoney",!UIWindows.ListWindows["InputMoney"].IsVisible);
	}

	public GameObject BtnLeaveRoom;
}
