using UnityEngine;

/// <summary>
/// 庄闲离开游戏界面处理.
/// </summary>
public class bdx_UIdeskbutt : MonoBehaviour {
	public Transform[] butt;
	private static bdx_UIdeskbutt uideskbutt;
	public static bdx_UIdeskbutt Self
	{
		get{
			return uideskbutt;
		}
	}
	void Start () {
		// The first instance becomes the static Self; all buttons start hidden.
		if (uideskbutt == null)
		{
			uideskbutt = this;
		}
		Hide();
	}
	/// <summary>
	/// 隐藏！
	/// </summary>
	public  void Hide()
	{
		foreach (var item in butt)
		{
			item.gameObject.SetActive(false);
		}
	}

	public void Show()
	{
		foreach (var item in butt)
		{
			item.gameObject.SetActive(true);
		}
	}
    
    /// <summary>
    /// 离开游戏按钮 
    /// </summary>
	void butt_click()
	{
        // Sends the leave-desk and room messages first, then hides the buttons.
        MessageLogic.SendMsg_3_1((byte)CeMessage.NotReady, Desk.Deskid, 0);
        MessageLogic.SendMsg_2_11(bdx_CoinInout.Coin_Out, Room.currRoomInfo.roomIndex, 0, 0, 0, 0);
		Hide();
	}

}
