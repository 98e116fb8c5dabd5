using UnityEngine;

/// <summary>
/// The safe box's password panel. OK sends the password (2_40: s32 password); the reply (2_40:
/// u8 ret, 1 = right, 2 = wrong) opens the safe box on its default panel or says the password is
/// wrong. The host types into the input through Pwd.
/// </summary>
public class UISafeboxInputPwd : MonoBehaviour
{
    private static UISafeboxInputPwd self;

    private UILabel LabelInputTip;
    private UILabel InputPwd;
    private UILabel LabelMsg;
    private string sentPwd = string.Empty;

    void Awake()
    {
        self = this;
        LabelInputTip = transform.FindChild("LabelInputTip").GetComponent<UILabel>();
        InputPwd = transform.FindChild("InputPwd").GetComponent<UILabel>();
        LabelMsg = transform.FindChild("LabelMsg").GetComponent<UILabel>();
        LabelInputTip.text = ConstString.Constring.strSafeInputTip;
        LabelInputTip.enabled = false;
        UIEventListener.Get(transform.FindChild("btnOk").gameObject).onClick = btnOk_OnClick;
        MessageLogic.event_MessageArrivaled += MessageLogic_event_MessageArrivaled;
    }

    void OnDestroy()
    {
        MessageLogic.event_MessageArrivaled -= MessageLogic_event_MessageArrivaled;
    }

    /// <summary>
    /// The tip asking for the password, shown when the server opened the safe box.
    /// </summary>
    public static void SetLabelInputTipEnable(bool enable)
    {
        self.LabelInputTip.enabled = enable;
    }

    /// <summary>
    /// Focus on the empty password input.
    /// </summary>
    public static void SetShowFouce()
    {
        self.InputPwd.text = string.Empty;
        self.LabelMsg.text = string.Empty;
    }

    private void Pwd(object text)
    {
        InputPwd.text = text.ToString();
    }

    private void btnOk_OnClick(GameObject obj)
    {
        sentPwd = InputPwd.text;
        MessageDate msg = new MessageDate();
        MessageManage.InitMessageHead(msg, 2, 40);
        msg.WriteDate(sentPwd, 32);
        MessageManage.SendMessage(msg);
    }

    private void MessageLogic_event_MessageArrivaled(MessageDate msg)
    {
        if (msg.MessageCmd != 2 || msg.MessageSCmd != 40)
        {
            return;
        }
        if (msg.ReadByte() == 1)
        {
            LabelInputTip.enabled = false;
            InputPwd.text = string.Empty;
            UIFrmSafeBox.SafeBoxPwd = sentPwd;
            UIFrmSafeBox.ShowDefaultPanel();
            UISafeboxTakeMoney.SetShowFouce();
        }
        else
        {
            InputPwd.text = string.Empty;
            LabelMsg.text = ConstString.Constring.strSafePwdWrong;
        }
    }
}
