/*
 * Runs one countdown at a time: ShowOper starts a coroutine that fills the cover sprite, announces
 * each of the last five whole seconds, and then acts on the operation code when time runs out;
 * Hide ends it early, and repeated expiries switch the player into auto state.
 */
using UnityEngine;
using System.Collections;

public class UIDaojishi : MonoBehaviour
{
	public UIFilledSprite cover;
	public UILabel zi;

	private bool flgAni = false;
	private float ExpAniTime = 1f;
	private static UIDaojishi self = null;

	private bool isAutoState = false;

	/// <summary>
	/// Writing this also resets the expiry counter, so the count toward auto state restarts
	/// whenever auto state is set or cleared.
	/// </summary>
	public bool ISAutoState {
		set {
			Daojishi2Auto = 0;
			isAutoState = value;
		}
	}
	

	public static UIDaojishi Self {
		get {
			return self;
		}
		
	}

	void Start ()
	{
		if (self == null) {
			self = this;
		}
		gameObject.SetActive (false);
	}
	int Daojishi2Auto = 0;
	
	public void ShowOper (byte oper, float tm)
	{
		// A request made while a countdown is running is ignored rather than restarting it.
		if (!flgAni) {
			gameObject.SetActive (true);
			zi.gameObject.SetActive(false);
			flgAni = true;
			ExpAniTime = tm;
			currOperType=oper;
			StartCoroutine (playAni(oper));
		}
	}
	public byte currOperType=0;
	public void ShowOperAddTime(float tm){
		// Extra time lengthens the running countdown.
		if (flgAni) {
			ExpAniTime+=tm;
		}
	}

	public void Hide ()
	{
		if (flgAni) {
			gameObject.SetActive (false);
			flgAni = false;
		}
	}

	private float getExpAnitime ()
	{
		// In auto state the loop ends after one second, while the fill and the seconds display
		// still use the full time.
		if (isAutoState) {
			return 1f;
		}
		return ExpAniTime;
	}
	
	IEnumerator playAni (byte oper)
	{
		float begTime = Time.time;
		float deltTime = 0;
		float smoothval = 0;
		int lastTime=0;
		while (deltTime < getExpAnitime() && flgAni) {
			deltTime = Time.time - begTime;
			smoothval = deltTime / ExpAniTime;
			// Adding 1 before truncating gives the current whole second: with 10 seconds and 5.2
			// elapsed this is 5, so labels appear from 5 down to 1.
			int leftTime = (int)(ExpAniTime-deltTime+1);
			cover.fillAmount = smoothval;
			if(leftTime<6&&leftTime!=lastTime){
				zi.text=leftTime.ToString();
				zi.gameObject.SetActive(true);
				zi.gameObject.animation.Play();
				bdx_SoundHelper.Self.PlaySound("second",bdx_SoundType.uiSound);
				lastTime = leftTime;
			}
			yield return 3;
		}
		// Checked again because Hide may have cleared flgAni during the last frame.
		if (flgAni) {
			switch (oper) {
			case 1:
				UIOperHelper.Self.DaojishiOver ();
				//自动出牌结束 所有牌恢复 取消换牌准备
				GameRun.Self.playerHandsPai.FindPaiHuanyuan();
				break;
			case 2:
				GameRun.Self.DaojishiOver ();
				//自动出牌结束 所有牌恢复 取消换牌准备
				GameRun.Self.playerHandsPai.FindPaiHuanyuan();
				break;
			//准备倒计时时间到 强制取消准备
            case 3:
				if(Desk.Players[0].State!=(byte)PlayerState.Idle){ 
					if(Desk.DeskType==(byte)DeskType.normalDesk){//金币房
						MessageLogic.SendMsg_3_1((byte)CeMessage.NotReady,0,0);
					}else if(Desk.DeskType==(byte)DeskType.roomDesk &&Desk.Owner!=Desk.Players[0].Uid){//房卡房
							MessageLogic.SendMsg_3_1((byte)CeMessage.NotReady,0,0);
							MessageLogic.SendMsg_2_11((byte)PDKMessage.CancelReady,Room.currRoomInfo.roomIndex,0,0,0,0);
					}
				}
				UIMainOper.Self.ShowGameOper(1);
				break;
			//检测 " 飘 不飘 " 选择是否倒计时结束 如果有倒计时 代替选不飘 点击
			case 5:
				if(UIFrmPiao.Self.gameObject.activeSelf){
					UIFrmPiao.Self.sm_btn0_click();
				}
				break;
			}
			if(!isAutoState){//显示自动信号
				Daojishi2Auto++;
				// The second expiry without a reset turns on auto state, unless player 0's
				// Liangdao flag is set.
				if(Daojishi2Auto >1 && !GameRun.Self.Liangdao[0]){
					ISAutoState = true;
					UIMainOper.Self.ShowGameOper(3);
				}
			}
			Hide();
		}
	}
}
