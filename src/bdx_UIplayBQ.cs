/*
 * Shows the emote button panel only while the banker index is 0, and plays emote sprite
 * animations. The four click handlers send "1" to "4" as chat type 2. MessageLogic_event_Chat
 * plays an emote only for chat with type 3, type2 2 and frmId 0. Playanim places the sprite by
 * banker and loops its frames for about 2 s.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

/// <summary>
/// 玩家点击发表情处理
/// </summary>
public class bdx_UIplayBQ : MonoBehaviour 
{
	private Transform playbqMBan;
	private UISlicedSprite Showbqing;
	private static Dictionary<string ,int > el;
	private static bdx_UIplayBQ playbq = null;
	public static bdx_UIplayBQ Self
	{
		get {
			return playbq;
		}
	}
	
	/// <summary>
	/// 当前庄家位置！
	/// </summary>
	public byte Zhuangjia
	{
        // Reads the banker index from bdx_GameRun. The setter stores nothing: 0 shows the panel,
        // any other value hides it.
        get
        {
            return bdx_GameRun.Self.Zhuangindex; 
        }
		set{
			if (value == 0)
			{
				ShowBqmianb();
			}
			else
			{
				Hide();
			}
			
		}
	}

	void Start () 
	{
		if (playbq == null)
		{
			playbq = this;
		}
        // Both are static events, removed again in MessageLogic_event_ClearGame.
        MessageLogic.event_Chat += MessageLogic_event_Chat;
        MessageLogic.event_ClearGame += MessageLogic_event_ClearGame;

		
		// Children "Mban" and "ShowBq" must exist, or Start throws before Hide.
		playbqMBan = transform.FindChild("Mban");
		Showbqing = transform.FindChild("ShowBq").GetComponentInChildren<UISlicedSprite>();
		Showbqing.gameObject.SetActive(false);
		Hide();
	}

    void MessageLogic_event_ClearGame()
    {
        MessageLogic.event_Chat -= MessageLogic_event_Chat;
        MessageLogic.event_ClearGame -= MessageLogic_event_ClearGame;
    }
	void ShowBqmianb()
	{
			playbqMBan.gameObject.SetActive(true);
	}

	void Hide()
	{
		playbqMBan.gameObject.SetActive(false);
	}
	void MessageLogic_event_Chat(int type, int type2, int siteIndex, int frmId, string msg)
	{
		if (frmId == 0)
		{
			if (type == 3)
			{
				switch (type2) {
				case 2:
					if (msg != null)
					{
						PlayBq(msg);
					}
					break;
				default:
					break;
				}
			}
		}
	}
	/// <summary>
	/// 通过字符串播放表情，按钮通讯内容啊！.
	/// </summary>
	/// <param name="str">String.</param>
	public void PlayBq(string str)
	{
		float bofangTime = 2f;
		int Indexleng = 2;
		// Only "1" to "4" play. Any other text is ignored.
		switch (str) {
		case "1":
			PlayBQanim(1, Indexleng, bofangTime);
			break;
		case "2":
			PlayBQanim(2, Indexleng, bofangTime);
			break;
		case "3":
			PlayBQanim(3, Indexleng, bofangTime);
			break;
		case "4":
			PlayBQanim(4, Indexleng, bofangTime);
			break;		
		default:
			break;
		}
	}
	/// <summary>
	/// 播放表情对应动画.！
	/// </summary>
	/// <param name="index">Index.</param>
	/// <param name="leng">Leng.</param>
	/// <param name="time">Time.</param>
	private void PlayBQanim(byte index, int leng, float time)
	{
		StartCoroutine(Playanim(index, leng, time));
	}
	IEnumerator Playanim(byte index, int leng, float time)
	{
		// Banker index 1 puts the sprite at (-130, 240), any other index at (0, -180).
		if (Zhuangjia == 1)
		{
			Showbqing.transform.localPosition = new Vector3(-130	, 240, 0);
		}
		else
		{
			Showbqing.transform.localPosition = new Vector3(0	, -180, 0);
		}
		
		float usedTime = 0;
		float startTime = Time.time;
		int indx = 0;
		float pagtime = 0.2f;
		string name = "BQ_" + index + "_";
		// If an emote is already showing, it is hidden for 0.2 s and then shown again for the new
		// one.
		if (!Showbqing.gameObject.activeSelf)
		{
			Showbqing.gameObject.SetActive(true);
		}
		else
		{
			Showbqing.gameObject.SetActive(false);
			yield return new WaitForSeconds(pagtime);
			Showbqing.gameObject.SetActive(true);
		}
		// With leng 2 the frames alternate BQ_n_0 and BQ_n_1 every 0.2 s until 2 s have passed.
		// The loop stops early once the sprite is hidden.
		while (usedTime < time)
		{
			if (!Showbqing.gameObject.activeSelf)
			{
				break;
			}
			usedTime = Time.time - startTime;
			if (indx >= leng)
			{
				indx = 0;
			}
			Showbqing.spriteName = name + indx;
			indx++;
			yield return new WaitForSeconds(pagtime);
			
		}
		Showbqing.gameObject.SetActive(false);
		yield return 2;
		
	}
	void playBQ_1click()
	{
		string msg = "1";
		byte type = 2;
		int frmId = 0;
        // Sends type 2 with frmId 0.
        UIFrmChat.SendChatMsg(msg, type, frmId);
	}
	void playBQ_2click()
	{
		string msg = "2";
		byte type = 2;
		int frmId = 0;
        UIFrmChat.SendChatMsg(msg, type, frmId);
	}
	void playBQ_3click()
	{
		string msg = "3";
		byte type = 2;
		int frmId = 0;
        UIFrmChat.SendChatMsg(msg, type, frmId);
	}
	void playBQ_4click()
	{
		string msg = "4";
		byte type = 2;
		int frmId = 0;
        UIFrmChat.SendChatMsg(msg, type, frmId);
	}
}
