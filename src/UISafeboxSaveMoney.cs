using UnityEngine;

/// <summary>
/// The safe box's deposit panel: the pocket and safe-box balances, an amount input (typed
/// through Amount) and OK, which sends 2_41 (s32 password, i64 amount). The reply (2_41: u8 ret,
/// 1 = done, 2 = wrong password, 3 = the amount is not there; i64 pocket, i64 safe box) is shown.
/// The withdraw panel is the same with 2_42.
/// </summary>
public class UISafeboxSaveMoney : MonoBehaviour
{
    private static UISafeboxSaveMoney self;

    private UILabel LabelCoin;
    private UILabel LabelSafe;
    private UILabel InputMoney;
    private UILabel LabelMsg;

    protected virtual byte Scmd
    {
        get { return 41; }
    }

    void Awake()
    {
        OnAwake();
        LabelCoin = transform.FindChild("LabelCoin").GetComponent<UILabel>();
        LabelSafe = transform.FindChild("LabelSafe").GetComponent<UILabel>();
        InputMoney = transform.FindChild("InputMoney").GetComponent<UILabel>();
        LabelMsg = transform.FindChild("LabelMsg").GetComponent<UILabel>();
        UIEventListener.Get(transform.FindChild("btnOk").gameObject).onClick = btnOk_OnClick;
        MessageLogic.event_MessageArrivaled += MessageLogic_event_MessageArrivaled;
    }

    protected virtual void OnAwake()
    {
        self = this;
    }

    void OnDestroy()
    {
        MessageLogic.event_MessageArrivaled -= MessageLogic_event_MessageArrivaled;
    }

    public static void SetShowFouce()
    {
        self.Focus();
    }

    /// <summary>
    /// An empty input, and the balances as the client knows them.
    /// </summary>
    protected void Focus()
    {
        InputMoney.text = string.Empty;
        LabelMsg.text = string.Empty;
        ShowCoins(Desk.Players[0].m_Coin0, Desk.Players[0].m_Coin2);
    }

    private void ShowCoins(long coin, long safe)
    {
        LabelCoin.text = string.Format(ConstString.Constring.strSafeCoin, coin);
        LabelSafe.text = string.Format(ConstString.Constring.strSafeBoxCoin, safe);
    }

    private void Amount(object text)
    {
        InputMoney.text = text.ToString();
    }

    private void btnOk_OnClick(GameObject obj)
    {
        long amount;
        if (!long.TryParse(InputMoney.text, out amount) || amount <= 0)
        {
            LabelMsg.text = ConstString.Constring.strSafeAmountBad;
            return;
        }
        MessageDate msg = new MessageDate();
        MessageManage.InitMessageHead(msg, 2, Scmd);
        msg.WriteDate(UIFrmSafeBox.SafeBoxPwd, 32);
        msg.WriteDate(amount);
        MessageManage.SendMessage(msg);
    }

    private void MessageLogic_event_MessageArrivaled(MessageDate msg)
    {
        if (msg.MessageCmd != 2 || msg.MessageSCmd != Scmd)
        {
            return;
        }
        int ret = msg.ReadByte();
        long coin = msg.ReadInt64();
        long safe = msg.ReadInt64();
        ShowCoins(coin, safe);
        InputMoney.text = string.Empty;
        ConstStringTable s = ConstString.Constring;
        LabelMsg.text = ret == 1 ? s.strSafeDone : (ret == 2 ? s.strSafePwdWrong : s.strSafeAmountOver);
    }
}
