/*
 * The new password is checked locally before anything is sent, and the current password comes from
 * UIFrmSafeBox.SafeBoxPwd. sentPwd holds the sent value until the 2_43 reply arrives. Only a reply
 * of 1 copies it into SafeBoxPwd, so later safe-box requests use it. Any reply clears both inputs.
 */
using UnityEngine;

/// <summary>
/// The safe box's change-password panel: the new password twice (typed through NewPwd and
/// AgainPwd); OK sends 2_43 (s32 current password, s32 new one). The reply (2_43: u8 ret, 1 =
/// changed, 2 = the current password is wrong) is shown, and the window keeps the new password.
/// </summary>
public class UISafeboxChangePwd : MonoBehaviour
{
    private static UISafeboxChangePwd self;

    private UILabel InputNew;
    private UILabel InputAgain;
    private UILabel LabelMsg;
    /// <summary>
    /// The password sent with the last 2_43, kept because the reply carries only the result byte.
    /// </summary>
    private string sentPwd;

    void Awake()
    {
        self = this;
        InputNew = transform.FindChild("InputNew").GetComponent<UILabel>();
        InputAgain = transform.FindChild("InputAgain").GetComponent<UILabel>();
        LabelMsg = transform.FindChild("LabelMsg").GetComponent<UILabel>();
        UIEventListener.Get(transform.FindChild("btnOk").gameObject).onClick = btnOk_OnClick;
        MessageLogic.event_MessageArrivaled += MessageLogic_event_MessageArrivaled;
    }

    void OnDestroy()
    {
        MessageLogic.event_MessageArrivaled -= MessageLogic_event_MessageArrivaled;
    }

    /// <summary>
    /// Clears both inputs and the message. Awake must have run first, since it sets self.
    /// </summary>
    public static void SetShowFouce()
    {
        self.InputNew.text = string.Empty;
        self.InputAgain.text = string.Empty;
        self.LabelMsg.text = string.Empty;
    }

    private void NewPwd(object text)
    {
        InputNew.text = text.ToString();
    }

    private void AgainPwd(object text)
    {
        InputAgain.text = text.ToString();
    }

    private void btnOk_OnClick(GameObject obj)
    {
        // An empty new password or a mismatch sends nothing: "abc" and "abd" only show the differ
        // message.
        if (InputNew.text.Length == 0 || InputNew.text != InputAgain.text)
        {
            LabelMsg.text = ConstString.Constring.strSafePwdDiffer;
            return;
        }
        sentPwd = InputNew.text;
        MessageDate msg = new MessageDate();
        MessageManage.InitMessageHead(msg, 2, 43);
        // Both passwords go as fixed 32-byte fields, the current one first.
        msg.WriteDate(UIFrmSafeBox.SafeBoxPwd, 32);
        msg.WriteDate(sentPwd, 32);
        MessageManage.SendMessage(msg);
    }

    private void MessageLogic_event_MessageArrivaled(MessageDate msg)
    {
        if (msg.MessageCmd != 2 || msg.MessageSCmd != 43)
        {
            return;
        }
        // Any byte other than 1 counts as a wrong current password, and SafeBoxPwd keeps its old
        // value.
        if (msg.ReadByte() == 1)
        {
            UIFrmSafeBox.SafeBoxPwd = sentPwd;
            LabelMsg.text = ConstString.Constring.strSafePwdChanged;
        }
        else
        {
            LabelMsg.text = ConstString.Constring.strSafePwdWrong;
        }
        InputNew.text = string.Empty;
        InputAgain.text = string.Empty;
    }
}
