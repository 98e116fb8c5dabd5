/*
 * Shows the operation buttons for the local seat's pre-game step and turns their clicks into desk
 * messages. Start caches four buttons by child name and hides them. ShowGameOper then picks which
 * subset is visible from a type code, but only while the login state is PLAYING; otherwise it
 * hides everything. Each click handler checks the state of the player at seat index 0, sends the
 * matching message and ends with Hide, which also hides the countdown started with type 2. Self is
 * set by the first instance to run Start, so it stays null until then.
 */
using UnityEngine;
public class bdx_UIMainOper : MonoBehaviour
{
    #region 成员变量
    /// <summary>
    /// Size of AllBtn. Start fills the slots in the order begin, ready, leave, unauto, and
    /// ShowGameOper addresses them by these indexes.
    /// </summary>
    const int cnButtonNum = 4;
    private UIImageButton[] AllBtn = new UIImageButton[cnButtonNum];
    #endregion
    #region 成员方法
    #endregion

    #region 单例模式
    private static bdx_UIMainOper self = null;
    public static bdx_UIMainOper Self
    {
        get { return self; }
    }
    #endregion
    #region 继承方法

    void Start()
    {
        // Only the first instance to start becomes Self. A later instance still works through its
        // own fields but can't be reached through Self.
        if (self == null)
        {
            self = this;
        }
        // Each of the four names must exist under this transform; a missing child leaves nothing
        // to call GetComponent on.
        AllBtn[0] = transform.FindChild("btnBegin").GetComponent<UIImageButton>();
        AllBtn[1] = transform.FindChild("btnReady").GetComponent<UIImageButton>();
        AllBtn[2] = transform.FindChild("btnLeave").GetComponent<UIImageButton>();
        AllBtn[3] = transform.FindChild("btnUnAuto").GetComponent<UIImageButton>();

        foreach (var btn in AllBtn)
        {
            btn.gameObject.SetActive(false);
        }
    }
    #endregion
    /// <summary>
    /// 显示相应的选项
    /// </summary>
    /// <param name="type"></param>
    public void ShowGameOper(byte type)
    {
        // Type 1 shows only begin, 2 shows ready and leave, and 3 shows only unauto; any other
        // type changes nothing. Outside PLAYING the call hides all buttons instead.
        if (MessageLogic.m_LoginState == cg.loginState.PLAYING)
        {
            if (type == 1)
            {//开始
                AllBtn[0].gameObject.SetActive(true);
                AllBtn[1].gameObject.SetActive(false);
                AllBtn[2].gameObject.SetActive(false);
                AllBtn[3].gameObject.SetActive(false);
            }
            else if (type == 2)
            {//准备、离开
                AllBtn[0].gameObject.SetActive(false);
                AllBtn[1].gameObject.SetActive(true);
                AllBtn[2].gameObject.SetActive(true);
                AllBtn[3].gameObject.SetActive(false);

                // The countdown is started only together with the ready/leave pair, and Hide stops
                // it again.
                bdx_UIDaojishi.Self.ShowOper(3f, 10f);
            }
            else if (type == 3)
            {//取消
                AllBtn[0].gameObject.SetActive(false);
                AllBtn[1].gameObject.SetActive(false);
                AllBtn[2].gameObject.SetActive(false);
                AllBtn[3].gameObject.SetActive(true);
            }
        }
        else
        {
            Hide();
        }
    }
    /// <summary>
    /// 隐藏功能选项
    /// </summary>
    public void Hide()
    {
        // Only active buttons are switched off, but the countdown is hidden on every call, even
        // when no button was shown.
        foreach (var btn in AllBtn)
        {
            if (btn.gameObject.activeSelf)
            {
                btn.gameObject.SetActive(false);
            }
        }
        bdx_UIDaojishi.Self.Hide();
    }
    #region 监听事件
    /// <summary>
    /// 开始按钮
    /// </summary>
    void sm_Begin_Click()
    {
        if (MessageLogic.m_LoginState == cg.loginState.PLAYING)
        {
            // At the desk, seat 0 sends Ready. In any state other than desk or prepare,
            // SendMsg_4_1(true) goes out instead. When already prepared, nothing is sent.
            if (Desk.Players[0].State == GameState.GameState_Desk)
            {//上桌
                MessageLogic.SendMsg_3_1((byte)CeMessage.Ready, 0, 0);
            }
            else if (Desk.Players[0].State != GameState.GameState_Prepare)
            {//没准备
                bdx_GameMsg.Self.SendMsg_4_1(true);
            }
        }
        Hide();
    }
    void sm_Ready_Click()
    {
        if (MessageLogic.m_LoginState == cg.loginState.PLAYING)
        {
            if (Desk.Players[0].State == GameState.GameState_Desk)
            {//上桌
                MessageLogic.SendMsg_3_1((byte)CeMessage.Ready, 0, 0);
            }
            else if (Desk.Players[0].State != GameState.GameState_Prepare)
            {//没准备
                bdx_GameMsg.Self.SendMsg_4_1(true);
            }
        }
        Hide();
    }
    void sm_Leave_Click()
    {
        if (MessageLogic.m_LoginState == cg.loginState.PLAYING)
        {
            // Away from the desk, NotReady is sent and then Ready, in that order; at the desk only
            // Ready is sent. The two branches between them cover every state.
            if (Desk.Players[0].State != GameState.GameState_Desk)
            {//下桌
                MessageLogic.SendMsg_3_1((byte)CeMessage.NotReady, 0, 0);
                MessageLogic.SendMsg_3_1((byte)CeMessage.Ready, 0, 0);
            }
            else if (Desk.Players[0].State == GameState.GameState_Desk)
            {//上桌
                MessageLogic.SendMsg_3_1((byte)CeMessage.Ready, 0, 0);
            }
        }
        Hide();
    }
    void sm_UnAuto_Click()
    {
        // Only hides the buttons and the countdown; no message is sent.
        Hide();
    }
    #endregion
}
