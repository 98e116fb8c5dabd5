/*
 * Runs the safe-box window as four panels, one active at a time, switched by SetPanelVisible.
 * Opening always starts on the password panel with the three tab checkboxes hidden and disabled;
 * ShowDefaultPanel then shows the take-money panel and turns the tabs on. The checkbox handlers
 * switch panels only while the window is active and SafeBoxPwd is non-empty, and hiding the window
 * clears SafeBoxPwd. The InputMoney event opens the window with the input tip shown.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Safe-box window. Exactly one of the four panels is active at a time; the panel and checkbox
/// fields and the panel list are static, so they belong to the last initialised instance.
/// </summary>
public class UIFrmSafeBox : UIWindows
{
    public static string SafeBoxPwd = string.Empty;
    private static GameObject PanelInputPwd;
    public static GameObject PanelSaveMoney;
    private static GameObject PanelTakeMoney;
    private static GameObject PanelChangePwd;


    private static BoxCollider[] Checkbox = new BoxCollider[3];
    private static List<GameObject> panels = new List<GameObject>();
    /// <summary>
    /// Per instance, while the panels and checkboxes it fills are static.
    /// </summary>
    private bool IsInit;
    /// <summary>
    /// 初始化。
    /// </summary>
    public override void OnAwake()
    {
        base.OnAwake();
        Init();
    }

    private void Init()
    {
        if (IsInit == false)
        {
            // Subscribed once per instance and removed in OnDestroy.
            MessageLogic.event_InputMoney += new Event_InputMoney(MessageLogic_event_InputMoney);
            // Cleared first so a second instance's Init replaces the panels instead of adding four
            // more.
            panels.Clear();
            PanelInputPwd = transform.FindChild("PanelInputPwd").gameObject;
            panels.Add(PanelInputPwd);
            PanelSaveMoney = transform.FindChild("PanelSaveMoney").gameObject;
            panels.Add(PanelSaveMoney);
            PanelTakeMoney = transform.FindChild("PanelTakeMoney").gameObject;
            panels.Add(PanelTakeMoney);
            PanelChangePwd = transform.FindChild("PanelChangePwd").gameObject;
            panels.Add(PanelChangePwd);

            for (int i = 0; i < Checkbox.Length; i++)
            {
                // Children checkBox1 to checkBox3 land at indices 0 to 2; index 1 is the
                // take-money tab.
                Checkbox[i] = transform.FindChild("checkBox" + (i + 1)).GetComponent<BoxCollider>();
            }
            GameObject btnObj = transform.FindChild("btn_close").gameObject;
            UIEventListener listen = UIEventListener.Get(btnObj);
            listen.onClick = btn_close_OnClick;
            IsInit = true;
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // A new delegate for the same instance and method compares equal, so this removes the one
        // added in Init.
        MessageLogic.event_InputMoney -= new Event_InputMoney(MessageLogic_event_InputMoney);
    }

    private void MessageLogic_event_InputMoney()
    {
        UISafeboxInputPwd.SetLabelInputTipEnable(true);

        SetVisible(true, true);
    }

    private void Checkbox1OnCheck(bool ischeck)
    {
        Init();
        // Reacts only to the checked edge, so unchecking the other tabs does not switch panels.
        if (ischeck && this.gameObject.activeSelf == true && SafeBoxPwd != string.Empty)
        {
            SetPanelVisible(PanelSaveMoney, true);
            UISafeboxSaveMoney.SetShowFouce();
        }
    }

    private void Checkbox2OnCheck(bool ischeck)
    {
        Init();
        if (ischeck && this.gameObject.activeSelf == true && SafeBoxPwd != string.Empty)
        {
            SetPanelVisible(PanelTakeMoney, true);
            UISafeboxTakeMoney.SetShowFouce();
        }
    }

    private void Checkbox3OnCheck(bool ischeck)
    {
        Init();
        if (ischeck && this.gameObject.activeSelf == true && SafeBoxPwd != string.Empty)
        {
            SetPanelVisible(PanelChangePwd, true);
            UISafeboxChangePwd.SetShowFouce();
        }
    }


    /// <summary>
    /// 重写SetVisible函数。
    /// </summary>
    /// <param name="Show">是否显示</param>
    public override void SetVisible(bool Show, bool IsShowBack)
    {
        base.SetVisible(Show, IsShowBack);
        UIHall.SetBackgroundVisible(IsShowBack);

        Init();

        // Each open forces re-entry of the password: tabs hidden and their colliders disabled.
        if (Show)
        {
            SetPanelVisible(PanelInputPwd, true);
            for (int i = 0; i < Checkbox.Length; i++)
            {
                Checkbox[i].gameObject.SetActive(false);
            }
            UISafeboxInputPwd.SetShowFouce();
            setCheckEnable(false);
        }
        else
        {
            SafeBoxPwd = string.Empty;
        }
    }

    public static void setCheckEnable(bool enable)
    {
        for (int i = 0; i < Checkbox.Length; i++)
        {
            if (Checkbox[i] != null)
                Checkbox[i].enabled = enable;
        }
    }

    public static void ShowDefaultPanel()
    {
        SetPanelVisible(PanelTakeMoney, true);
        for (int i = 0; i < Checkbox.Length; i++)
        {
            Checkbox[i].gameObject.SetActive(true);
        }
        setCheckEnable(true);
        // Checks the take-money tab, matching the panel just shown; alpha 1 makes the check mark
        // visible at once.
        Checkbox[1].GetComponent<UICheckbox>().isChecked = true;
        Checkbox[1].GetComponent<UICheckbox>().checkSprite.alpha = 1f;
    }

    private static void SetPanelVisible(GameObject panel, bool Show)
    {
        // Only changes the active state when it differs; hiding a panel never activates another.
        if (panel.activeSelf != Show)
        {
            panel.SetActive(Show);
        }
        if (Show)
        {
            for (int i = 0; i < panels.Count; i++)
            {
                if (panels[i] != panel && panels[i].activeSelf == true)
                {
                    panels[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 取消开/关保险箱
    /// </summary>
    /// <param name="obj"></param>
    private void btn_close_OnClick(GameObject obj)
    {
        SetVisible(false, false);
    }
}
