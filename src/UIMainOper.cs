/*
 * Manages four buttons, indexed 0 begin, 1 ready, 2 leave and 3 cancel auto, which ShowGameOper
 * shows in sets by type while the login state is manual. Clicks send ready, not-ready or
 * cancel-ready messages chosen by player 0's state and the desk type, then call Hide, which also
 * clears UIDaojishi's auto state and stops its countdown. The panel scales itself on screen events
 * and unsubscribes on game clear or destroy.
 */
using UnityEngine;

public class UIMainOper : MonoBehaviour
{
	/// <summary>
	/// Sizes both arrays; Start fills them in the same order, so each button index matches its
	/// label index.
	/// </summary>
	private const int cnButtonNum = 4;

    private UIImageButton[] AllBtn = new UIImageButton[cnButtonNum];
    private UILabel[] allBtnLabel = new UILabel[cnButtonNum];

    private static UIMainOper self=null;
    public static UIMainOper Self
    {
         get { return self; }
       
    }
	void Start () {
        UIPad.initScreenEvents += UIPad_initScreenEvents;
        if (self == null)
        {
            self = this;
        }
		AllBtn[0] = transform.FindChild ("btnBegin").GetComponent<UIImageButton> ();
		AllBtn[1] = transform.FindChild ("btnReady").GetComponent<UIImageButton> ();
		AllBtn[2] = transform.FindChild ("btnLeave").GetComponent<UIImageButton> ();
		AllBtn[3] = transform.FindChild ("btnUnAuto").GetComponent<UIImageButton> ();

		int n = 0;
		foreach (UIImageButton b in AllBtn) {
			allBtnLabel[n] = b.GetComponentInChildren<UILabel> ();
			b.gameObject.SetActive(false);
			n ++ ;
		} 

		MessageLogic.event_ClearGame += MessageLogic_event_ClearGame;
	}

	void OnDestroy ()
	{
		// Unsubscribes on destroy so the static events keep no handler for a destroyed panel.
		MessageLogic_event_ClearGame ();
	}

	/// <summary>
	/// Both handlers are removed here, so game clear, or the panel's end, detaches this panel from
	/// screen and clear events.
	/// </summary>
	void MessageLogic_event_ClearGame ()
	{	
        UIPad.initScreenEvents -= UIPad_initScreenEvents;
		MessageLogic.event_ClearGame -= MessageLogic_event_ClearGame;
	}
	
	void UIPad_initScreenEvents (ScreenType stype)
	{
		switch (stype) {
			
		case ScreenType.Maybe_16x9:
		case ScreenType.Maybe_5x3:
		case ScreenType.Maybe_16x10:
		case ScreenType.Maybe_3x2:
			
			// Wide ratios get 1.5 and 4:3 gets 1.2; other screen types keep the current scale.
			transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
			break;
			
		case ScreenType.Maybe_4x3:
			transform.localScale = new Vector3 (1.2f, 1.2f,1.2f);
			break;
			
		default:
			break;
		}
	}
   

	//按钮显示规则  1:(开始 or 退出桌子) 2:(准备，离开(退出桌子 or 更换桌子)) 3:(取消托管)
    public void ShowGameOper(byte type)
    {
		// Outside manual login state, every type hides the panel instead.
		if (MessageLogic.m_LoginState == (byte)LoginState.Manual) {	
			
			if (type == 1) {
				if(Desk.DeskType==(byte)DeskType.roomDesk){//房卡房
					allBtnLabel[0].text = GameString.cnString.btn_QuitDesk;
				}else{
					allBtnLabel[0].text = GameString.cnString.btn_Start;
				}
				AllBtn[0].gameObject.SetActive (true);
				AllBtn[1].gameObject.SetActive (false);
				AllBtn[2].gameObject.SetActive (false);
				AllBtn[3].gameObject.SetActive (false);
			}
			else if (type == 2) {
				if(Desk.DeskType==(byte)DeskType.roomDesk){//房卡房
					allBtnLabel[2].text=GameString.cnString.btn_QuitDesk;
				}else{//非房卡房
					allBtnLabel[2].text=GameString.cnString.btn_ChangeDesk;
				}
				AllBtn[0].gameObject.SetActive (false);
				AllBtn[1].gameObject.SetActive (true);
				AllBtn[2].gameObject.SetActive (true);
				AllBtn[3].gameObject.SetActive (false);
				
				// Only gold desks, or room-card desks where player 0 is not the owner, get a
				// 10-second ready countdown; when it runs out, UIDaojishi cancels readiness and
				// calls back with type 1.
				if(Desk.DeskType==(byte)DeskType.normalDesk ||Desk.Owner!=Desk.Players[0].Uid ){
					UIDaojishi.Self.ShowOper (3, 10);
				}
			}
			else if (type == 3) {
				AllBtn[0].gameObject.SetActive (false);
				AllBtn[1].gameObject.SetActive (false);
				AllBtn[2].gameObject.SetActive (false);
				AllBtn[3].gameObject.SetActive (true);
			}
		}else {
			Hide();
		}
    }

    //关闭
    public void Hide()
    {
		foreach(UIImageButton b in AllBtn){
			if(b.gameObject.activeSelf){
				b.gameObject.SetActive(false);
			}
		}
		// Clearing auto state also restarts UIDaojishi's count of expiries toward switching on
		// auto state.
		UIDaojishi.Self.ISAutoState = false;
		UIDaojishi.Self.Hide ();
	}


	void sm_Begin_Click()
	{
		if(MessageLogic.m_LoginState == (int)LoginState.Manual){
			if (Desk.Players[0].State==(int)PlayerState.Idle) {//在空闲状态才能发消息
                MessageLogic.SendMsg_3_1((byte)CeMessage.Ready,0,0);
			}else if(Desk.Players[0].State!=(int)PlayerState.Match){//非连赛状态
				if(Desk.DeskType==(byte)DeskType.normalDesk){//金币房
					GameMsg.Self.SendMsg_4_1(true);
				}else{//房卡房退出桌子
					// On a room-card desk a non-idle player leaves by sending not-ready, then
					// cancel-ready for the current room index.
					MessageLogic.SendMsg_3_1((byte)CeMessage.NotReady,0,0);
					MessageLogic.SendMsg_2_11((byte)PDKMessage.CancelReady,Room.currRoomInfo.roomIndex,0,0,0,0);
				}
			}
		}
		Hide();
	}
	//牌局开始时 开始
	void sm_Ready_Click()
	{
		if (MessageLogic.m_LoginState == (int)LoginState.Manual) {
			if (Desk.Players[0].State==(int)PlayerState.Idle) {//在空闲状态才能发消息
				MessageLogic.SendMsg_3_1((byte)CeMessage.Ready,0,0);
			}else if(Desk.Players[0].State!=(int)PlayerState.Match){//非连赛状态
				// The desk type is not checked here, so any non-idle player outside match state
				// sends SendMsg_4_1(true).
				GameMsg.Self.SendMsg_4_1(true);
			}
		}
		Hide();
	}
	//换桌 退赛
	void sm_Leave_Click()
	{
		if (MessageLogic.m_LoginState == (int)LoginState.Manual) {
            if (Desk.Players[0].State != (int)PlayerState.Idle) {//非空闲状态退出桌子发空闲消息
                //空闲消息
                MessageLogic.SendMsg_3_1((byte)CeMessage.NotReady,0,0);
                if(Desk.DeskType==(byte)DeskType.normalDesk){//金币房 服务器没有响应消息
                      // On a gold desk, not-ready is followed at once by ready.
                      MessageLogic.SendMsg_3_1((byte)CeMessage.Ready, 0, 0);
                }else{//房卡房发取消准备消息
                	MessageLogic.SendMsg_2_11((byte)PDKMessage.CancelReady,Room.currRoomInfo.roomIndex,0,0,0,0);
                }
            } else if(Desk.Players[0].State == (int)PlayerState.Idle){//空闲状态
					MessageLogic.SendMsg_3_1((byte)CeMessage.Ready, 0, 0);
			}
		}
		Hide();
	}

	//取消托管
	void sm_UnAuto_Click()
	{
		// Unlike Hide, this leaves any running countdown in place.
		foreach(UIImageButton b in AllBtn){
			if(b.gameObject.activeSelf){
				b.gameObject.SetActive(false);
			}
		}
		UIDaojishi.Self.ISAutoState = false;
	}
}
